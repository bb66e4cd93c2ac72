namespace Quasario.Rhapsody.Metadata {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // The class attributes stand once, on the piece in the .Designer.cs file.
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The order is track id, developer key, co-brand id, rights filter. The IAsyncResult
        /// returned here must be passed to EndgetLiteTrack.
        /// </summary>
        public System.IAsyncResult BegingetLiteTrack(string trackId, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLiteTrack", new object[] {
                        trackId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }

        /// <summary>
        /// The reply is a single LiteTrackMetadata, not an array. The cast fails if the reply holds
        /// an array or another type.
        /// </summary>
        public LiteTrackMetadata EndgetLiteTrack(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata)(results[0]));
        }

        public void getLiteTrackAsync(string trackId, string developerKey, string cobrandId, long filterRightsKey) {
            // This passes a null user state, so UserState cannot tell this getLiteTrack completion
            // apart from others.
            this.getLiteTrackAsync(trackId, developerKey, cobrandId, filterRightsKey, null);
        }

        public void getLiteTrackAsync(string trackId, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // The callback is built on the first background call and reused for every later
            // getLiteTrack call on this client.
            if ((this.getLiteTrackOperationCompleted == null)) {
                this.getLiteTrackOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLiteTrackOperationCompleted);
            }
            this.InvokeAsync("getLiteTrack", new object[] {
                        trackId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getLiteTrackOperationCompleted, userState);
        }

        private void OngetLiteTrackOperationCompleted(object arg) {
            // Handlers run only if the delegate field is set. Otherwise the result and any error
            // are lost.
            if ((this.getLiteTrackCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLiteTrackCompletedEventHandlerDelegate(this, new getLiteTrackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRightsDescriptionReturn")]
        public string[] getRightsDescription(long rightsFlags, string developerKey) {
            // Here the rights flags come first and the developer key last. The order must match
            // the operation's parameters.
            object[] results = this.Invoke("getRightsDescription", new object[] {
                        rightsFlags,
                        developerKey});
            // The reply holds one value. The cast fails if it is not a string array.
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetRightsDescription(long rightsFlags, string developerKey, System.AsyncCallback callback, object asyncState) {
            // The order is the same as the synchronous getRightsDescription.
            return this.BeginInvoke("getRightsDescription", new object[] {
                        rightsFlags,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndgetRightsDescription(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here and not in BegingetRightsDescription.
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void getRightsDescriptionAsync(long rightsFlags, string developerKey) {
            // This passes a null user state, so UserState cannot separate overlapping calls.
            this.getRightsDescriptionAsync(rightsFlags, developerKey, null);
        }
        
        /// <remarks/>
        public void getRightsDescriptionAsync(long rightsFlags, string developerKey, object userState) {
            if ((this.getRightsDescriptionOperationCompleted == null)) {
                // The callback is built on the first background call and reused afterwards.
                this.getRightsDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRightsDescriptionOperationCompleted);
            }
            this.InvokeAsync("getRightsDescription", new object[] {
                        rightsFlags,
                        developerKey}, this.getRightsDescriptionOperationCompleted, userState);
        }
        
        private void OngetRightsDescriptionOperationCompleted(object arg) {
            // Handlers run only if the delegate field is set. Error, Cancelled and UserState are
            // passed through unchanged.
            if ((this.getRightsDescriptionCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRightsDescriptionCompletedEventHandlerDelegate(this, new getRightsDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRightsFlagsKeyReturn")]
        public Map getRightsFlagsKey(string developerKey) {
            // The developer key is the only argument.
            object[] results = this.Invoke("getRightsFlagsKey", new object[] {
                        developerKey});
            // The reply is cast to Map, and the cast fails if the service returns another type.
            return ((Map)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetRightsFlagsKey(string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRightsFlagsKey", new object[] {
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public Map EndgetRightsFlagsKey(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here and not in BegingetRightsFlagsKey.
            object[] results = this.EndInvoke(asyncResult);
            return ((Map)(results[0]));
        }
        
        /// <remarks/>
        public void getRightsFlagsKeyAsync(string developerKey) {
            this.getRightsFlagsKeyAsync(developerKey, null);
        }
        
        /// <remarks/>
        public void getRightsFlagsKeyAsync(string developerKey, object userState) {
            if ((this.getRightsFlagsKeyOperationCompleted == null)) {
                this.getRightsFlagsKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRightsFlagsKeyOperationCompleted);
            }
            this.InvokeAsync("getRightsFlagsKey", new object[] {
                        developerKey}, this.getRightsFlagsKeyOperationCompleted, userState);
        }
        
        private void OngetRightsFlagsKeyOperationCompleted(object arg) {
            if ((this.getRightsFlagsKeyCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRightsFlagsKeyCompletedEventHandlerDelegate(this, new getRightsFlagsKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImageCategoriesReturn")]
        public string[] getImageCategories(string developerKey) {
            object[] results = this.Invoke("getImageCategories", new object[] {
                        developerKey});
            // The reply holds one value. The cast fails if it is not a string array.
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetImageCategories(string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImageCategories", new object[] {
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndgetImageCategories(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void getImageCategoriesAsync(string developerKey) {
            this.getImageCategoriesAsync(developerKey, null);
        }
        
        /// <remarks/>
        public void getImageCategoriesAsync(string developerKey, object userState) {
            if ((this.getImageCategoriesOperationCompleted == null)) {
                this.getImageCategoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImageCategoriesOperationCompleted);
            }
            this.InvokeAsync("getImageCategories", new object[] {
                        developerKey}, this.getImageCategoriesOperationCompleted, userState);
        }
        
        private void OngetImageCategoriesOperationCompleted(object arg) {
            if ((this.getImageCategoriesCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getImageCategoriesCompletedEventHandlerDelegate(this, new getImageCategoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getVersionStringReturn")]
        public string getVersionString(string developerKey) {
            object[] results = this.Invoke("getVersionString", new object[] {
                        developerKey});
            // The reply holds one value. The cast fails if it is not a string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetVersionString(string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getVersionString", new object[] {
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndgetVersionString(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getVersionStringAsync(string developerKey) {
            this.getVersionStringAsync(developerKey, null);
        }
        
        /// <remarks/>
        public void getVersionStringAsync(string developerKey, object userState) {
            if ((this.getVersionStringOperationCompleted == null)) {
                this.getVersionStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVersionStringOperationCompleted);
            }
            this.InvokeAsync("getVersionString", new object[] {
                        developerKey}, this.getVersionStringOperationCompleted, userState);
        }
        
        private void OngetVersionStringOperationCompleted(object arg) {
            if ((this.getVersionStringCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getVersionStringCompletedEventHandlerDelegate(this, new getVersionStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getGenreReturn")]
        public GenreMetadata getGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // The key is last, as with getPlaylists: genre id, co-brand id, rights filter, key.
            // genreId and cobrandId are both strings, so swapping them compiles.
            object[] results = this.Invoke("getGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The reply is a single GenreMetadata, not an array.
            return ((GenreMetadata)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public GenreMetadata EndgetGenre(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here.
            object[] results = this.EndInvoke(asyncResult);
            return ((GenreMetadata)(results[0]));
        }
        
        /// <remarks/>
        public void getGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // This passes a null user state, so UserState cannot separate overlapping getGenre
            // calls.
            this.getGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getGenreOperationCompleted == null)) {
                // The callback is built on the first background getGenre call and reused
                // afterwards.
                this.getGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetGenreOperationCompleted);
            }
            this.InvokeAsync("getGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getGenreOperationCompleted, userState);
        }
        
        private void OngetGenreOperationCompleted(object arg) {
            // Handlers run only if the delegate field is set. Check Error and Cancelled before
            // reading the result.
            if ((this.getGenreCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getGenreCompletedEventHandlerDelegate(this, new getGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRootGenreReturn")]
        public GenreMetadata getRootGenre(string cobrandId, long filterRightsKey, string developerKey) {
            // This takes no genre id. The order is co-brand id, rights filter, key, the same tail
            // as getGenre.
            object[] results = this.Invoke("getRootGenre", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The reply is a single GenreMetadata, and the cast fails on any other type.
            return ((GenreMetadata)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetRootGenre(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRootGenre", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public GenreMetadata EndgetRootGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GenreMetadata)(results[0]));
        }
        
        /// <remarks/>
        public void getRootGenreAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getRootGenreAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getRootGenreAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getRootGenreOperationCompleted == null)) {
                this.getRootGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootGenreOperationCompleted);
            }
            this.InvokeAsync("getRootGenre", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getRootGenreOperationCompleted, userState);
        }
        
        private void OngetRootGenreOperationCompleted(object arg) {
            // This reads the getRootGenreCompleted event itself and not a separate delegate field.
            // With no subscriber, the result and any error are dropped.
            if ((this.getRootGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRootGenreCompleted(this, new getRootGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnTracksReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnTracks(string[] trackIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey) {
            // The order is seeds, banned tracks, banned artists, key, co-brand id, rights filter.
            // The three arrays are all string[], so swapping the banned lists still compiles and
            // bans the wrong kind of id.
            object[] results = this.Invoke("getInstantPlaylistBasedOnTracks", new object[] {
                        trackIds,
                        bannedtrackIds,
                        bannedartistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnTracks(string[] trackIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getInstantPlaylistBasedOnTracks", new object[] {
                        trackIds,
                        bannedtrackIds,
                        bannedartistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnTracks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnTracksAsync(string[] trackIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getInstantPlaylistBasedOnTracksAsync(trackIds, bannedtrackIds, bannedartistIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnTracksAsync(string[] trackIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getInstantPlaylistBasedOnTracksOperationCompleted == null)) {
                this.getInstantPlaylistBasedOnTracksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnTracksOperationCompleted);
            }
            // The order must stay the same as the synchronous getInstantPlaylistBasedOnTracks.
            this.InvokeAsync("getInstantPlaylistBasedOnTracks", new object[] {
                        trackIds,
                        bannedtrackIds,
                        bannedartistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnTracksOperationCompleted, userState);
        }
        
        private void OngetInstantPlaylistBasedOnTracksOperationCompleted(object arg) {
            // This reads the getInstantPlaylistBasedOnTracksCompleted event itself. With no
            // subscriber, the outcome is dropped.
            if ((this.getInstantPlaylistBasedOnTracksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getInstantPlaylistBasedOnTracksCompleted(this, new getInstantPlaylistBasedOnTracksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.WebMethodAttribute(MessageName="getInstantPlaylistBasedOnTracks1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnTracksReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnTracks(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey) {
            // Invoke gets the message name getInstantPlaylistBasedOnTracks1, not the C# name,
            // because two overloads share the name getInstantPlaylistBasedOnTracks. The plain name
            // would address the six-argument operation.
            object[] results = this.Invoke("getInstantPlaylistBasedOnTracks1", new object[] {
                        trackIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnTracks1(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            // This uses the same message name as the four-argument synchronous overload. The plain
            // name would start the six-argument operation.
            return this.BeginInvoke("getInstantPlaylistBasedOnTracks1", new object[] {
                        trackIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnTracks1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnTracks1Async(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getInstantPlaylistBasedOnTracks1Async(trackIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnTracks1Async(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getInstantPlaylistBasedOnTracks1OperationCompleted == null)) {
                this.getInstantPlaylistBasedOnTracks1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnTracks1OperationCompleted);
            }
            // The message name with the 1 selects the four-argument operation. Keep it in step
            // with the synchronous overload.
            this.InvokeAsync("getInstantPlaylistBasedOnTracks1", new object[] {
                        trackIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnTracks1OperationCompleted, userState);
        }
        
        private void OngetInstantPlaylistBasedOnTracks1OperationCompleted(object arg) {
            // This reads the getInstantPlaylistBasedOnTracks1Completed event itself. With no
            // subscriber, the outcome is dropped.
            if ((this.getInstantPlaylistBasedOnTracks1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getInstantPlaylistBasedOnTracks1Completed(this, new getInstantPlaylistBasedOnTracks1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnArtistsReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnArtists(string[] artistIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey) {
            // The order is the same as the track-based six-argument call, with artist ids as the
            // seeds. A swap between the banned track and artist arrays compiles unnoticed.
            object[] results = this.Invoke("getInstantPlaylistBasedOnArtists", new object[] {
                        artistIds,
                        bannedtrackIds,
                        bannedartistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnArtists(string[] artistIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getInstantPlaylistBasedOnArtists", new object[] {
                        artistIds,
                        bannedtrackIds,
                        bannedartistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnArtists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnArtistsAsync(string[] artistIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getInstantPlaylistBasedOnArtistsAsync(artistIds, bannedtrackIds, bannedartistIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnArtistsAsync(string[] artistIds, string[] bannedtrackIds, string[] bannedartistIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getInstantPlaylistBasedOnArtistsOperationCompleted == null)) {
                this.getInstantPlaylistBasedOnArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnArtistsOperationCompleted);
            }
            // The order must stay the same as the synchronous getInstantPlaylistBasedOnArtists.
            this.InvokeAsync("getInstantPlaylistBasedOnArtists", new object[] {
                        artistIds,
                        bannedtrackIds,
                        bannedartistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnArtistsOperationCompleted, userState);
        }
        
        private void OngetInstantPlaylistBasedOnArtistsOperationCompleted(object arg) {
            // This reads the getInstantPlaylistBasedOnArtistsCompleted event itself. With no
            // subscriber, the outcome is dropped.
            if ((this.getInstantPlaylistBasedOnArtistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getInstantPlaylistBasedOnArtistsCompleted(this, new getInstantPlaylistBasedOnArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.WebMethodAttribute(MessageName="getInstantPlaylistBasedOnArtists1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnArtistsReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnArtists(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey) {
            // Invoke gets the message name getInstantPlaylistBasedOnArtists1 because two overloads
            // share the C# name. The plain name would address the six-argument operation.
            object[] results = this.Invoke("getInstantPlaylistBasedOnArtists1", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnArtists1(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            // This uses the same message name as the four-argument synchronous overload, not the
            // six-argument one.
            return this.BeginInvoke("getInstantPlaylistBasedOnArtists1", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnArtists1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnArtists1Async(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getInstantPlaylistBasedOnArtists1Async(artistIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnArtists1Async(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getInstantPlaylistBasedOnArtists1OperationCompleted == null)) {
                this.getInstantPlaylistBasedOnArtists1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnArtists1OperationCompleted);
            }
            // The message name with the 1 selects the four-argument operation. Keep it in step
            // with the synchronous overload.
            this.InvokeAsync("getInstantPlaylistBasedOnArtists1", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnArtists1OperationCompleted, userState);
        }
        
        private void OngetInstantPlaylistBasedOnArtists1OperationCompleted(object arg) {
            // This reads the getInstantPlaylistBasedOnArtists1Completed event itself. With no
            // subscriber, the outcome is dropped.
            if ((this.getInstantPlaylistBasedOnArtists1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getInstantPlaylistBasedOnArtists1Completed(this, new getInstantPlaylistBasedOnArtists1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnTopTracksReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnTopTracks(string developerKey, string cobrandId, long filterRightsKey) {
            // This takes no ids. Unlike getRootGenre, the developer key comes first here: key,
            // co-brand id, rights filter.
            object[] results = this.Invoke("getInstantPlaylistBasedOnTopTracks", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The cast fails if the reply is not a LiteTrackMetadata array.
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnTopTracks(string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getInstantPlaylistBasedOnTopTracks", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnTopTracks(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here and not in the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnTopTracksAsync(string developerKey, string cobrandId, long filterRightsKey) {
            // This passes a null user state, so UserState cannot separate overlapping calls.
            this.getInstantPlaylistBasedOnTopTracksAsync(developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <remarks/>
        public void getInstantPlaylistBasedOnTopTracksAsync(string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getInstantPlaylistBasedOnTopTracksOperationCompleted == null)) {
                // The callback is built on the first background call and reused afterwards.
                this.getInstantPlaylistBasedOnTopTracksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnTopTracksOperationCompleted);
            }
            this.InvokeAsync("getInstantPlaylistBasedOnTopTracks", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnTopTracksOperationCompleted, userState);
        }
        
        private void OngetInstantPlaylistBasedOnTopTracksOperationCompleted(object arg) {
            // This reads the getInstantPlaylistBasedOnTopTracksCompleted event itself. With no
            // subscriber, the outcome is dropped.
            if ((this.getInstantPlaylistBasedOnTopTracksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getInstantPlaylistBasedOnTopTracksCompleted(this, new getInstantPlaylistBasedOnTopTracksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnTopArtistsReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnTopArtists(string developerKey, string cobrandId, long filterRightsKey) {
            // This uses the same order as getInstantPlaylistBasedOnTopTracks: key, co-brand id,
            // rights filter.
            object[] results = this.Invoke("getInstantPlaylistBasedOnTopArtists", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The cast fails if the reply is not a LiteTrackMetadata array.
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnTopArtists(string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getInstantPlaylistBasedOnTopArtists", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnTopArtists(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any error of the call here and not in the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
    }
}
