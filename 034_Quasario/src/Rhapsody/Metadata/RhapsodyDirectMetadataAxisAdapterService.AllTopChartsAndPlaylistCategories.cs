/*
 * Exposes chart and playlist-category operations of a SOAP RPC metadata service as methods on one
 * client proxy class. The blocking form of each operation puts its arguments into an object array
 * in wire order, passes that array and the operation name to the base Invoke, and casts the first
 * returned element to the result type. The Begin/End pair splits the same request across the
 * IAsyncResult pattern. The Async overloads go through InvokeAsync and report back through a
 * per-operation callback field, built lazily, that raises the matching Completed event. All forms
 * share the base class's Url, Credentials and Timeout, and forward the cobrand id, rights filter
 * key and developer key unchanged.
 */
namespace Quasario.Rhapsody.Metadata {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Passes a null user state, so the UserState in the completion event is null and cannot be
        /// used to tell overlapping getAllTopAlbums calls apart.
        /// </summary>
        public void getAllTopAlbumsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopAlbumsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Returns without waiting for the reply. userState is handed back unchanged in the
        /// completion event args, and it is also the token that the base CancelAsync takes to
        /// cancel this particular call.
        /// </summary>
        public void getAllTopAlbumsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The SendOrPostCallback is built on the first call and cached in this field, so later
            // calls reuse the same delegate. Without the null check the code would still work, but
            // it would allocate a new delegate on every call.
            if ((this.getAllTopAlbumsOperationCompleted == null)) {
                this.getAllTopAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopAlbumsOperationCompleted);
            }
            // InvokeAsync sends the request in the background and posts the cached callback to the
            // synchronization context captured when the call began, so a UI caller's handler runs
            // on its own thread. The arguments are matched by position, so the array order must
            // match the parameter order of the getAllTopAlbums method of this class.
            this.InvokeAsync("getAllTopAlbums", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopAlbumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs through the posted callback. If no handler is subscribed, the result, any Error and
        /// the Cancelled flag are all discarded, so a failed call produces no visible failure.
        /// </summary>
        private void OngetAllTopAlbumsOperationCompleted(object arg) {
            if ((this.getAllTopAlbumsCompleted != null)) {
                // The cast holds because the base class passes an InvokeCompletedEventArgs to the
                // callback it was given.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies Results, Error, Cancelled and UserState into the operation's own event
                // args. Handlers should check Error and Cancelled before reading the result,
                // because a failed or cancelled call has no usable return value.
                this.getAllTopAlbumsCompleted(this, new getAllTopAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Marks the method as an RPC-style SOAP call with an empty SOAPAction. Both the request
        /// and the response wrappers live in the urn:rhapsodydirectmetadata namespace. The return
        /// attribute names the response part that the serializer reads the result from.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopArtistsForGenreReturn")]
        public LiteArtistMetadataList getAllTopArtistsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Blocks until the response arrives or the base Timeout expires. A SOAP fault or a
            // transport failure is thrown as an exception rather than returned. The four parts are
            // serialized in this order, and Invoke pairs them with the method's parameters by
            // position.
            object[] results = this.Invoke("getAllTopArtistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The reply has one return part, so results[0] is the whole answer. A null part comes
            // back as null, and an element of another type throws InvalidCastException.
            return ((LiteArtistMetadataList)(results[0]));
        }

        /// <summary>
        /// Starts the same request as getAllTopArtistsForGenre but returns at once. callback is
        /// invoked when the call completes, and asyncState is exposed as the AsyncState of the
        /// returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetAllTopArtistsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopArtistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BegingetAllTopArtistsForGenre. It waits if the
        /// call has not finished yet, rethrows any fault the call hit, and then casts the single
        /// return part exactly as the blocking form does.
        /// </summary>
        public LiteArtistMetadataList EndgetAllTopArtistsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that forwards a null userState, so completions of several
        /// concurrent genre queries carry no distinguishing token.
        /// </summary>
        public void getAllTopArtistsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopArtistsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Uses the same lazy-callback and InvokeAsync steps as the album operation. genreId
        /// travels as the first part, ahead of the three shared parts.
        /// </summary>
        public void getAllTopArtistsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopArtistsForGenreOperationCompleted == null)) {
                this.getAllTopArtistsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopArtistsForGenreOperationCompleted);
            }
            this.InvokeAsync("getAllTopArtistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopArtistsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised from the posted callback. Because the handler check happens at completion time, a
        /// handler subscribed after the call started still receives the result.
        /// </summary>
        private void OngetAllTopArtistsForGenreOperationCompleted(object arg) {
            if ((this.getAllTopArtistsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event args are built from the four fields of the base args. The sender is
                // this proxy, so one handler can serve several proxy instances.
                this.getAllTopArtistsForGenreCompleted(this, new getAllTopArtistsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same SOAP settings as the genre variant. Only the operation name and the response part
        /// name getAllTopArtistsReturn differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopArtistsReturn")]
        public LiteArtistMetadataList getAllTopArtists(string cobrandId, long filterRightsKey, string developerKey) {
            // Sends three parts without a genre id: cobrandId, then filterRightsKey as a 64-bit
            // integer, then developerKey. The order must stay in step with the method signature.
            object[] results = this.Invoke("getAllTopArtists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the same list type as the per-genre query, so callers can handle both
            // results with one code path.
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Request parameters for the Begin call come first, then callback and asyncState, which
        /// stay on the client and are never sent.
        /// </summary>
        public System.IAsyncResult BegingetAllTopArtists(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopArtists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Calling this with an IAsyncResult from a different Begin method mismatches the
        /// operation, so each End method must be paired with its own Begin method.
        /// </summary>
        public LiteArtistMetadataList EndgetAllTopArtists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState to the full overload.
        /// </summary>
        public void getAllTopArtistsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopArtistsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Builds the getAllTopArtists callback once and reuses it, then queues the three-part
        /// request.
        /// </summary>
        public void getAllTopArtistsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopArtistsOperationCompleted == null)) {
                this.getAllTopArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopArtistsOperationCompleted);
            }
            this.InvokeAsync("getAllTopArtists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopArtistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Only raises getAllTopArtistsCompleted, so handlers attached to other operations' events
        /// never see this result.
        /// </summary>
        private void OngetAllTopArtistsOperationCompleted(object arg) {
            if ((this.getAllTopArtistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopArtistsCompleted(this, new getAllTopArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the per-genre station query. The result is read from the
        /// getAllTopRadioStationsForGenreReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopRadioStationsForGenreReturn")]
        public LiteStationMetadataList getAllTopRadioStationsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // genreId goes first, followed by the three shared parts, and the order must match the
            // parameter list. Null strings are passed on to the serializer unchanged, with no
            // check here.
            object[] results = this.Invoke("getAllTopRadioStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The return part is cast to LiteStationMetadataList rather than to one of the artist
            // or track list types.
            return ((LiteStationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the per-genre station query. The returned IAsyncResult must later
        /// be passed to EndgetAllTopRadioStationsForGenre.
        /// </summary>
        public System.IAsyncResult BegingetAllTopRadioStationsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopRadioStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request started by the matching Begin call has finished, then rethrows
        /// any failure or casts the station list.
        /// </summary>
        public LiteStationMetadataList EndgetAllTopRadioStationsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteStationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState, so the completion event cannot identify which of several
        /// concurrent genre queries it belongs to.
        /// </summary>
        public void getAllTopRadioStationsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopRadioStationsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Creates the station-for-genre callback on first use and starts the four-part request
        /// through InvokeAsync.
        /// </summary>
        public void getAllTopRadioStationsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopRadioStationsForGenreOperationCompleted == null)) {
                this.getAllTopRadioStationsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopRadioStationsForGenreOperationCompleted);
            }
            this.InvokeAsync("getAllTopRadioStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopRadioStationsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// If no handler is attached when the reply arrives, the station list is dropped.
        /// </summary>
        private void OngetAllTopRadioStationsForGenreOperationCompleted(object arg) {
            if ((this.getAllTopRadioStationsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopRadioStationsForGenreCompleted(this, new getAllTopRadioStationsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the station chart that has no genre filter. The result comes from the
        /// getAllTopRadioStationsReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopRadioStationsReturn")]
        public LiteStationMetadataList getAllTopRadioStations(string cobrandId, long filterRightsKey, string developerKey) {
            // Sends the three shared parts only. filterRightsKey is a long, so a value such as 0
            // is still sent as an explicit part rather than omitted.
            object[] results = this.Invoke("getAllTopRadioStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the single return part to a station list, so null stays null.
            return ((LiteStationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// APM start of the unfiltered station chart. Pair the result with
        /// EndgetAllTopRadioStations.
        /// </summary>
        public System.IAsyncResult BegingetAllTopRadioStations(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopRadioStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the reply if needed, rethrows any failure the call hit, and casts the result.
        /// </summary>
        public LiteStationMetadataList EndgetAllTopRadioStations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteStationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut for the full overload.
        /// </summary>
        public void getAllTopRadioStationsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopRadioStationsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Lazy callback creation, then the three-part InvokeAsync call.
        /// </summary>
        public void getAllTopRadioStationsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopRadioStationsOperationCompleted == null)) {
                this.getAllTopRadioStationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopRadioStationsOperationCompleted);
            }
            this.InvokeAsync("getAllTopRadioStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopRadioStationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatches the completion to getAllTopRadioStationsCompleted only when a handler is
        /// attached.
        /// </summary>
        private void OngetAllTopRadioStationsOperationCompleted(object arg) {
            if ((this.getAllTopRadioStationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopRadioStationsCompleted(this, new getAllTopRadioStationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the per-artist track chart. The result is read from the
        /// getAllTopTracksForArtistReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopTracksForArtistReturn")]
        public LiteTrackMetadataList getAllTopTracksForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // artistId is sent as the first part, in the slot that the genre-based operations use
            // for genreId.
            object[] results = this.Invoke("getAllTopTracksForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Tracks come back as LiteTrackMetadataList, the same type that the genre and
            // unfiltered track charts return.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start. The four request parts are sent in the same order as in the blocking
        /// call.
        /// </summary>
        public System.IAsyncResult BegingetAllTopTracksForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopTracksForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the per-artist request and applies the same single-part cast.
        /// </summary>
        public LiteTrackMetadataList EndgetAllTopTracksForArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState.
        /// </summary>
        public void getAllTopTracksForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopTracksForArtistAsync(artistId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Caches the per-artist callback on first use and queues the request with artistId first.
        /// </summary>
        public void getAllTopTracksForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopTracksForArtistOperationCompleted == null)) {
                this.getAllTopTracksForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopTracksForArtistOperationCompleted);
            }
            this.InvokeAsync("getAllTopTracksForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopTracksForArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// The completion is ignored unless getAllTopTracksForArtistCompleted has a subscriber.
        /// </summary>
        private void OngetAllTopTracksForArtistOperationCompleted(object arg) {
            if ((this.getAllTopTracksForArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopTracksForArtistCompleted(this, new getAllTopTracksForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the per-genre track chart, which reads the
        /// getAllTopTracksForGenreReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopTracksForGenreReturn")]
        public LiteTrackMetadataList getAllTopTracksForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // genreId first, then the shared parts. The operation name string must match this
            // method's name for Invoke to find its SOAP mapping.
            object[] results = this.Invoke("getAllTopTracksForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the single return part to a track list.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// APM start of the per-genre track chart.
        /// </summary>
        public System.IAsyncResult BegingetAllTopTracksForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopTracksForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching Begin call to finish, then casts the result or rethrows.
        /// </summary>
        public LiteTrackMetadataList EndgetAllTopTracksForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut.
        /// </summary>
        public void getAllTopTracksForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopTracksForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Same lazy-callback pattern, keyed to this operation's own field, so callbacks are never
        /// shared across operations.
        /// </summary>
        public void getAllTopTracksForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopTracksForGenreOperationCompleted == null)) {
                this.getAllTopTracksForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopTracksForGenreOperationCompleted);
            }
            this.InvokeAsync("getAllTopTracksForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopTracksForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAllTopTracksForGenreCompleted with the copied base args.
        /// </summary>
        private void OngetAllTopTracksForGenreOperationCompleted(object arg) {
            if ((this.getAllTopTracksForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopTracksForGenreCompleted(this, new getAllTopTracksForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the unfiltered track chart, which reads the getAllTopTracksReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopTracksReturn")]
        public LiteTrackMetadataList getAllTopTracks(string cobrandId, long filterRightsKey, string developerKey) {
            // Three shared parts only, in cobrandId, filterRightsKey, developerKey order.
            object[] results = this.Invoke("getAllTopTracks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the same track list type as the filtered charts.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// APM start of the unfiltered track chart.
        /// </summary>
        public System.IAsyncResult BegingetAllTopTracks(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopTracks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks on the outstanding call if needed, then casts the track list.
        /// </summary>
        public LiteTrackMetadataList EndgetAllTopTracks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut.
        /// </summary>
        public void getAllTopTracksAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopTracksAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Lazy callback, then the three-part InvokeAsync call.
        /// </summary>
        public void getAllTopTracksAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopTracksOperationCompleted == null)) {
                this.getAllTopTracksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopTracksOperationCompleted);
            }
            this.InvokeAsync("getAllTopTracks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopTracksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the unfiltered track chart.
        /// </summary>
        private void OngetAllTopTracksOperationCompleted(object arg) {
            if ((this.getAllTopTracksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopTracksCompleted(this, new getAllTopTracksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the category listing. The result is read from the
        /// getPlaylistCategoriesReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaylistCategoriesReturn")]
        public string[] getPlaylistCategories(string developerKey) {
            // Only the developer key is sent. Unlike every other operation here, no cobrand id or
            // rights filter key goes with this request.
            object[] results = this.Invoke("getPlaylistCategories", new object[] {
                        developerKey});
            // The return part is cast straight to string[]. Whether an empty listing arrives as a
            // zero-length array or as null depends on the reply, so callers should handle both.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// APM start of the one-part request.
        /// </summary>
        public System.IAsyncResult BegingetPlaylistCategories(string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPlaylistCategories", new object[] {
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the category request and returns the names array, or rethrows any failure.
        /// </summary>
        public string[] EndgetPlaylistCategories(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut.
        /// </summary>
        public void getPlaylistCategoriesAsync(string developerKey) {
            this.getPlaylistCategoriesAsync(developerKey, null);
        }
        
        /// <summary>
        /// Caches the category callback on first use and queues the single-part request.
        /// </summary>
        public void getPlaylistCategoriesAsync(string developerKey, object userState) {
            if ((this.getPlaylistCategoriesOperationCompleted == null)) {
                this.getPlaylistCategoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaylistCategoriesOperationCompleted);
            }
            this.InvokeAsync("getPlaylistCategories", new object[] {
                        developerKey}, this.getPlaylistCategoriesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getPlaylistCategoriesCompleted when a handler is attached.
        /// </summary>
        private void OngetPlaylistCategoriesOperationCompleted(object arg) {
            if ((this.getPlaylistCategoriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPlaylistCategoriesCompleted(this, new getPlaylistCategoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the paged playlist query within one category. The result comes from the
        /// getTopPlaylistsForPlaylistCategoryReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopPlaylistsForPlaylistCategoryReturn")]
        public LitePlaylistMetadataList getTopPlaylistsForPlaylistCategory(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // start and end are sent as two int parts exactly as given, with no check here that
            // start is not above end or that either is non-negative. For start 0 and end 9, the
            // numbers 0 and 9 go out, and the service decides which range they select. The
            // category string comes first.
            object[] results = this.Invoke("getTopPlaylistsForPlaylistCategory", new object[] {
                        category,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the single return part to the playlist list type.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Same six request parts as the blocking call, with callback and asyncState appended for
        /// the client side only.
        /// </summary>
        public System.IAsyncResult BegingetTopPlaylistsForPlaylistCategory(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopPlaylistsForPlaylistCategory", new object[] {
                        category,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the paged category query and applies the same cast.
        /// </summary>
        public LitePlaylistMetadataList EndgetTopPlaylistsForPlaylistCategory(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut that keeps the start and end arguments in place.
        /// </summary>
        public void getTopPlaylistsForPlaylistCategoryAsync(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTopPlaylistsForPlaylistCategoryAsync(category, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Lazy callback, then the six-part request. Swapping start and end here would silently
        /// request a different range.
        /// </summary>
        public void getTopPlaylistsForPlaylistCategoryAsync(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getTopPlaylistsForPlaylistCategoryOperationCompleted == null)) {
                this.getTopPlaylistsForPlaylistCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopPlaylistsForPlaylistCategoryOperationCompleted);
            }
            this.InvokeAsync("getTopPlaylistsForPlaylistCategory", new object[] {
                        category,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopPlaylistsForPlaylistCategoryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the paged category query.
        /// </summary>
        private void OngetTopPlaylistsForPlaylistCategoryOperationCompleted(object arg) {
            if ((this.getTopPlaylistsForPlaylistCategoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTopPlaylistsForPlaylistCategoryCompleted(this, new getTopPlaylistsForPlaylistCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the unpaged category query, which reads the
        /// getAllTopPlaylistsForPlaylistCategoryReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopPlaylistsForPlaylistCategoryReturn")]
        public LitePlaylistMetadataList getAllTopPlaylistsForPlaylistCategory(string category, string cobrandId, long filterRightsKey, string developerKey) {
            // Like the paged form but without start and end, so the request has four parts.
            object[] results = this.Invoke("getAllTopPlaylistsForPlaylistCategory", new object[] {
                        category,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the return part to the same playlist list type that the paged form returns.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// APM start of the unpaged category query.
        /// </summary>
        public System.IAsyncResult BegingetAllTopPlaylistsForPlaylistCategory(string category, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopPlaylistsForPlaylistCategory", new object[] {
                        category,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the unpaged category query, rethrowing any failure or casting the result.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllTopPlaylistsForPlaylistCategory(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut.
        /// </summary>
        public void getAllTopPlaylistsForPlaylistCategoryAsync(string category, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopPlaylistsForPlaylistCategoryAsync(category, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Lazy callback, then the four-part InvokeAsync call.
        /// </summary>
        public void getAllTopPlaylistsForPlaylistCategoryAsync(string category, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllTopPlaylistsForPlaylistCategoryOperationCompleted == null)) {
                this.getAllTopPlaylistsForPlaylistCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopPlaylistsForPlaylistCategoryOperationCompleted);
            }
            this.InvokeAsync("getAllTopPlaylistsForPlaylistCategory", new object[] {
                        category,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopPlaylistsForPlaylistCategoryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAllTopPlaylistsForPlaylistCategoryCompleted when a handler is attached.
        /// </summary>
        private void OngetAllTopPlaylistsForPlaylistCategoryOperationCompleted(object arg) {
            if ((this.getAllTopPlaylistsForPlaylistCategoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTopPlaylistsForPlaylistCategoryCompleted(this, new getAllTopPlaylistsForPlaylistCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the paged per-genre playlist query, which reads the
        /// getTopPlaylistsForGenreReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopPlaylistsForGenreReturn")]
        public LitePlaylistMetadataList getTopPlaylistsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // genreId is followed by start and end, both passed unchecked in the same way as the
            // category variant, and then by the shared parts.
            object[] results = this.Invoke("getTopPlaylistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the return part to a playlist list.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// APM start of the paged per-genre query.
        /// </summary>
        public System.IAsyncResult BegingetTopPlaylistsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopPlaylistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the paged per-genre query.
        /// </summary>
        public LitePlaylistMetadataList EndgetTopPlaylistsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut.
        /// </summary>
        public void getTopPlaylistsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTopPlaylistsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Lazy callback, then the six-part request.
        /// </summary>
        public void getTopPlaylistsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getTopPlaylistsForGenreOperationCompleted == null)) {
                this.getTopPlaylistsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopPlaylistsForGenreOperationCompleted);
            }
            this.InvokeAsync("getTopPlaylistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopPlaylistsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the paged per-genre query.
        /// </summary>
        private void OngetTopPlaylistsForGenreOperationCompleted(object arg) {
            if ((this.getTopPlaylistsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTopPlaylistsForGenreCompleted(this, new getTopPlaylistsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC settings for the unpaged per-genre playlist query, which reads the
        /// getAllTopPlaylistsForGenreReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopPlaylistsForGenreReturn")]
        public LitePlaylistMetadataList getAllTopPlaylistsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Sends genreId and the three shared parts and blocks until the reply arrives or the
            // Timeout expires.
            object[] results = this.Invoke("getAllTopPlaylistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the single return part to a playlist list. A null part yields null.
            return ((LitePlaylistMetadataList)(results[0]));
        }
    }
}
