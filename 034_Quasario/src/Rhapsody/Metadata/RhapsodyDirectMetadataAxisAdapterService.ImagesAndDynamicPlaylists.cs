/*
 * Exposes a remote SOAP metadata service as a client proxy for album and artist images, dynamic
 * playlists, similar albums, and hot artists and genres. Each operation goes through the
 * SoapHttpClientProtocol base class in up to three calling styles. The blocking method packs its
 * arguments into an object array, calls Invoke with the operation name and casts the first result
 * element. The Begin/End pair splits that same exchange around an IAsyncResult. The ...Async
 * method starts it through InvokeAsync with a lazily created per-operation SendOrPostCallback
 * field, whose On...Completed handler raises the matching ...Completed event.
 */
namespace Quasario.Rhapsody.Metadata {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Event-based entry point for the artist image list. It returns as soon as the request is
        /// queued, and the outcome arrives later through getImagesForArtistCompleted. The userState
        /// object is carried through unchanged and comes back in the event arguments, which lets a
        /// caller running several of these requests at once tell the replies apart.
        /// </summary>
        public void getImagesForArtistAsync(string artistId, string developerKey, string cobrandId, object userState) {
            // The completion delegate is built on first use and kept in a field, so later calls
            // reuse one SendOrPostCallback instead of allocating a new one each time. It must be
            // set before InvokeAsync below, because it is the only route back into
            // OngetImagesForArtistOperationCompleted.
            if ((this.getImagesForArtistOperationCompleted == null)) {
                this.getImagesForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImagesForArtistOperationCompleted);
            }
            // The array is positional: artistId, developerKey and cobrandId become the first,
            // second and third RPC parameters. InvokeAsync posts the completion through the
            // synchronization context captured at this call, so on a UI thread the handler runs
            // back on that thread.
            this.InvokeAsync("getImagesForArtist", new object[] {
                        artistId,
                        developerKey,
                        cobrandId}, this.getImagesForArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the asynchronous call ends, whether it succeeded, failed or was cancelled. It
        /// turns the base class's general InvokeCompletedEventArgs into this operation's own event
        /// arguments.
        /// </summary>
        private void OngetImagesForArtistOperationCompleted(object arg) {
            // With no subscriber, the result and any error are dropped and nothing is thrown, so a
            // caller that never handles the event never sees a failure.
            if ((this.getImagesForArtistCompleted != null)) {
                // The cast holds because this method is registered only as the InvokeAsync
                // callback, and InvokeAsync hands that callback an InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed across in that order. The raw
                // Results array goes along untouched, with no typed result taken out of it here.
                this.getImagesForArtistCompleted(this, new getImagesForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call for all images of one album. The RPC attributes place request and response
        /// in the service's RPC namespace. The return attribute names the response element the
        /// value is read from, so it has to match what the service sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImagesForAlbumReturn")]
        public ImageMetadata[] getImagesForAlbum(string albumId, string developerKey, string cobrandId) {
            // Invoke sends the request and blocks until the response is parsed, so a SOAP fault or
            // transport failure surfaces here as an exception rather than as a return value.
            // albumId, developerKey and cobrandId go out as parameters one, two and three.
            object[] results = this.Invoke("getImagesForAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId});
            // The operation's return value is the first element of the results array. If that
            // element is null, the cast passes it through as null, because casting a null
            // reference to ImageMetadata[] succeeds.
            return ((ImageMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same exchange without blocking and returns the IAsyncResult at once. The
        /// callback fires when the response is in, and asyncState is exposed as the result's
        /// AsyncState. Each Begin call pairs with one EndgetImagesForAlbum call on the returned
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetImagesForAlbum(string albumId, string developerKey, string cobrandId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImagesForAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the call started by BegingetImagesForAlbum if it has not finished yet, then
        /// unpacks results[0] the same way the blocking method does. Failures from the request are
        /// thrown here, not from Begin.
        /// </summary>
        public ImageMetadata[] EndgetImagesForAlbum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ImageMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starts the call with a null userState. The outcome is still reported through
        /// getImagesForAlbumCompleted.
        /// </summary>
        public void getImagesForAlbumAsync(string albumId, string developerKey, string cobrandId) {
            this.getImagesForAlbumAsync(albumId, developerKey, cobrandId, null);
        }
        
        public void getImagesForAlbumAsync(string albumId, string developerKey, string cobrandId, object userState) {
            // The field belongs to this operation alone, so album-image completions never reach
            // another operation's event.
            if ((this.getImagesForAlbumOperationCompleted == null)) {
                this.getImagesForAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImagesForAlbumOperationCompleted);
            }
            this.InvokeAsync("getImagesForAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId}, this.getImagesForAlbumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the finished album-image request to getImagesForAlbumCompleted with this proxy
        /// as sender, so one handler can serve several proxy instances.
        /// </summary>
        private void OngetImagesForAlbumOperationCompleted(object arg) {
            if ((this.getImagesForAlbumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getImagesForAlbumCompleted(this, new getImagesForAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking request for the full dynamic playlist list. Unlike the image operations, it
        /// takes cobrandId first and developerKey last, with filterRightsKey between them.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllDynamicPlaylistsReturn")]
        public LitePlaylistMetadataList getAllDynamicPlaylists(string cobrandId, long filterRightsKey, string developerKey) {
            // developerKey and cobrandId are both strings, so swapping them in this array would
            // still compile yet send each value in the other's slot. filterRightsKey is boxed as a
            // long and sent as it is.
            object[] results = this.Invoke("getAllDynamicPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The result is a single LitePlaylistMetadataList object rather than an array, taken
            // straight from results[0].
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of getAllDynamicPlaylists. It sends the same three values in the same
        /// order as the blocking call.
        /// </summary>
        public System.IAsyncResult BegingetAllDynamicPlaylists(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllDynamicPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult that BegingetAllDynamicPlaylists returned, and it rethrows
        /// any failure from that request.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllDynamicPlaylists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        public void getAllDynamicPlaylistsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllDynamicPlaylistsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getAllDynamicPlaylistsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback field is filled only while still null, so the first call creates the
            // delegate and later calls reuse it.
            if ((this.getAllDynamicPlaylistsOperationCompleted == null)) {
                this.getAllDynamicPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllDynamicPlaylistsOperationCompleted);
            }
            this.InvokeAsync("getAllDynamicPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllDynamicPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAllDynamicPlaylistsCompleted only when a handler is attached. Error and
        /// Cancelled are passed along so the handler can check them before it trusts the result.
        /// </summary>
        private void OngetAllDynamicPlaylistsOperationCompleted(object arg) {
            if ((this.getAllDynamicPlaylistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllDynamicPlaylistsCompleted(this, new getAllDynamicPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged form of the dynamic playlist query. start and end reach the service unchanged, so
        /// this method never checks their range or whether end is below start. For example, start 0
        /// and end 9 are sent as the first two RPC parameters, followed by cobrandId,
        /// filterRightsKey and developerKey.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDynamicPlaylistsReturn")]
        public LitePlaylistMetadataList getDynamicPlaylists(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Five positional values, with the two ints leading, exactly as in the method's
            // parameter list.
            object[] results = this.Invoke("getDynamicPlaylists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of the paged query. It sends the same five values in the same order,
        /// and the base class keeps the callback and state with the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetDynamicPlaylists(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDynamicPlaylists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a BegingetDynamicPlaylists call and returns its list, or throws that request's
        /// error.
        /// </summary>
        public LitePlaylistMetadataList EndgetDynamicPlaylists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        public void getDynamicPlaylistsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getDynamicPlaylistsAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Because userState comes back in the completion arguments, a caller fetching several
        /// pages at once can pass something like the start index here to match each reply to its
        /// page.
        /// </summary>
        public void getDynamicPlaylistsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getDynamicPlaylistsOperationCompleted == null)) {
                this.getDynamicPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDynamicPlaylistsOperationCompleted);
            }
            this.InvokeAsync("getDynamicPlaylists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getDynamicPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Repackages the paged query's outcome for getDynamicPlaylistsCompleted subscribers. If
        /// nobody has subscribed, the outcome is discarded.
        /// </summary>
        private void OngetDynamicPlaylistsOperationCompleted(object arg) {
            if ((this.getDynamicPlaylistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDynamicPlaylistsCompleted(this, new getDynamicPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking request that returns an AlphaIndex. It takes the same three arguments, in the
        /// same order, as getAllDynamicPlaylists.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfAllDynamicPlaylistsReturn")]
        public AlphaIndex getIndexOfAllDynamicPlaylists(string cobrandId, long filterRightsKey, string developerKey) {
            // cobrandId, filterRightsKey and developerKey go out in that order.
            object[] results = this.Invoke("getIndexOfAllDynamicPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The AlphaIndex return value is the first results element.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Starts the AlphaIndex request without blocking. The pending call is identified by the
        /// returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetIndexOfAllDynamicPlaylists(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getIndexOfAllDynamicPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the index request completes, if it has not already, then unpacks the
        /// AlphaIndex.
        /// </summary>
        public AlphaIndex EndgetIndexOfAllDynamicPlaylists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlphaIndex)(results[0]));
        }
        
        public void getIndexOfAllDynamicPlaylistsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getIndexOfAllDynamicPlaylistsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based start of the index request. Its completion flows through
        /// getIndexOfAllDynamicPlaylistsOperationCompleted to
        /// getIndexOfAllDynamicPlaylistsCompleted.
        /// </summary>
        public void getIndexOfAllDynamicPlaylistsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getIndexOfAllDynamicPlaylistsOperationCompleted == null)) {
                this.getIndexOfAllDynamicPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfAllDynamicPlaylistsOperationCompleted);
            }
            this.InvokeAsync("getIndexOfAllDynamicPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getIndexOfAllDynamicPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the index request's outcome to getIndexOfAllDynamicPlaylistsCompleted
        /// subscribers, if there are any.
        /// </summary>
        private void OngetIndexOfAllDynamicPlaylistsOperationCompleted(object arg) {
            if ((this.getIndexOfAllDynamicPlaylistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIndexOfAllDynamicPlaylistsCompleted(this, new getIndexOfAllDynamicPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking request for all albums similar to albumId. The order here is albumId,
        /// developerKey, cobrandId, filterRightsKey, which differs from the playlist operations, so
        /// each array has to be checked against its own signature.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllSimilarAlbumsForAlbumReturn")]
        public LiteAlbumMetadataList getAllSimilarAlbumsForAlbum(string albumId, string developerKey, string cobrandId, long filterRightsKey) {
            // Four positional values. The long filterRightsKey comes last here, unlike its middle
            // position in the playlist and hot-list operations.
            object[] results = this.Invoke("getAllSimilarAlbumsForAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The similar albums come back as one LiteAlbumMetadataList taken from results[0].
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the similar-album request. The callback and asyncState follow the
        /// four service arguments.
        /// </summary>
        public System.IAsyncResult BegingetAllSimilarAlbumsForAlbum(string albumId, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllSimilarAlbumsForAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BegingetAllSimilarAlbumsForAlbum and surfaces any fault from that request.
        /// </summary>
        public LiteAlbumMetadataList EndgetAllSimilarAlbumsForAlbum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getAllSimilarAlbumsForAlbumAsync(string albumId, string developerKey, string cobrandId, long filterRightsKey) {
            this.getAllSimilarAlbumsForAlbumAsync(albumId, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// The four values are queued in the same order as the blocking call, and the completion is
        /// routed through getAllSimilarAlbumsForAlbumOperationCompleted.
        /// </summary>
        public void getAllSimilarAlbumsForAlbumAsync(string albumId, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getAllSimilarAlbumsForAlbumOperationCompleted == null)) {
                this.getAllSimilarAlbumsForAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSimilarAlbumsForAlbumOperationCompleted);
            }
            this.InvokeAsync("getAllSimilarAlbumsForAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getAllSimilarAlbumsForAlbumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the similar-album outcome to getAllSimilarAlbumsForAlbumCompleted, with Error set
        /// instead of a result when the call failed.
        /// </summary>
        private void OngetAllSimilarAlbumsForAlbumOperationCompleted(object arg) {
            if ((this.getAllSimilarAlbumsForAlbumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllSimilarAlbumsForAlbumCompleted(this, new getAllSimilarAlbumsForAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged form of the similar-album query. start and end sit between albumId and
        /// developerKey, giving six positional RPC parameters.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSimilarAlbumsForAlbumReturn")]
        public LiteAlbumMetadataList getSimilarAlbumsForAlbum(string albumId, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            // For albumId "a", start 10 and end 19, the array is ["a", 10, 19, developerKey,
            // cobrandId, filterRightsKey], in exactly the signature's order.
            object[] results = this.Invoke("getSimilarAlbumsForAlbum", new object[] {
                        albumId,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The page comes back as the same LiteAlbumMetadataList type as the unpaged query.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of the paged similar-album query. The six service values precede
        /// callback and asyncState.
        /// </summary>
        public System.IAsyncResult BegingetSimilarAlbumsForAlbum(string albumId, int start, int end, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSimilarAlbumsForAlbum", new object[] {
                        albumId,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a BegingetSimilarAlbumsForAlbum call and returns its page.
        /// </summary>
        public LiteAlbumMetadataList EndgetSimilarAlbumsForAlbum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getSimilarAlbumsForAlbumAsync(string albumId, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            this.getSimilarAlbumsForAlbumAsync(albumId, start, end, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// The shared callback is created once and then reused by every later call of this
        /// operation.
        /// </summary>
        public void getSimilarAlbumsForAlbumAsync(string albumId, int start, int end, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getSimilarAlbumsForAlbumOperationCompleted == null)) {
                this.getSimilarAlbumsForAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSimilarAlbumsForAlbumOperationCompleted);
            }
            this.InvokeAsync("getSimilarAlbumsForAlbum", new object[] {
                        albumId,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getSimilarAlbumsForAlbumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the paged similar-album outcome on to getSimilarAlbumsForAlbumCompleted
        /// subscribers.
        /// </summary>
        private void OngetSimilarAlbumsForAlbumOperationCompleted(object arg) {
            if ((this.getSimilarAlbumsForAlbumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSimilarAlbumsForAlbumCompleted(this, new getSimilarAlbumsForAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches one artist image selected by imageCategoryId. This overload keeps the plain
        /// operation name, while the size-based overload further down is sent under a different
        /// message name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImageForArtistReturn")]
        public ImageMetadata getImageForArtist(string artistId, string imageCategoryId, string developerKey, string cobrandId) {
            // artistId, imageCategoryId, developerKey and cobrandId are sent in that order.
            object[] results = this.Invoke("getImageForArtist", new object[] {
                        artistId,
                        imageCategoryId,
                        developerKey,
                        cobrandId});
            // A single ImageMetadata is cast from results[0], not an array as in
            // getImagesForAlbum.
            return ((ImageMetadata)(results[0]));
        }
        
        /// <summary>
        /// Starts the category-based artist image request without blocking.
        /// </summary>
        public System.IAsyncResult BegingetImageForArtist(string artistId, string imageCategoryId, string developerKey, string cobrandId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImageForArtist", new object[] {
                        artistId,
                        imageCategoryId,
                        developerKey,
                        cobrandId}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the category-based request. Its IAsyncResult must come from
        /// BegingetImageForArtist, not from the size-based Begin method.
        /// </summary>
        public ImageMetadata EndgetImageForArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ImageMetadata)(results[0]));
        }
        
        public void getImageForArtistAsync(string artistId, string imageCategoryId, string developerKey, string cobrandId) {
            this.getImageForArtistAsync(artistId, imageCategoryId, developerKey, cobrandId, null);
        }
        
        /// <summary>
        /// Event-based start of the category-based artist image request. It reports through
        /// getImageForArtistCompleted.
        /// </summary>
        public void getImageForArtistAsync(string artistId, string imageCategoryId, string developerKey, string cobrandId, object userState) {
            if ((this.getImageForArtistOperationCompleted == null)) {
                this.getImageForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImageForArtistOperationCompleted);
            }
            this.InvokeAsync("getImageForArtist", new object[] {
                        artistId,
                        imageCategoryId,
                        developerKey,
                        cobrandId}, this.getImageForArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getImageForArtistCompleted for the category-based overload only. The size-based
        /// overload has its own event.
        /// </summary>
        private void OngetImageForArtistOperationCompleted(object arg) {
            if ((this.getImageForArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getImageForArtistCompleted(this, new getImageForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Second C# overload of getImageForArtist. MessageName gives it the wire name
        /// getImageForArtist1, so the service sees two distinct operations, while the response
        /// element keeps the name getImageForArtistReturn.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="getImageForArtist1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImageForArtistReturn")]
        public ImageMetadata getImageForArtist(string artistId, int height, int width, int defineAction, string developerKey, string cobrandId) {
            // Invoke is given the message name getImageForArtist1, so the request goes out as that
            // operation. height, width and defineAction follow artistId, in signature order.
            object[] results = this.Invoke("getImageForArtist1", new object[] {
                        artistId,
                        height,
                        width,
                        defineAction,
                        developerKey,
                        cobrandId});
            // The result is cast to ImageMetadata just as in the category-based overload, since
            // both return the same element type.
            return ((ImageMetadata)(results[0]));
        }
        
        /// <summary>
        /// The Begin, End and Async members for this overload carry the 1 suffix, and all of them
        /// send the getImageForArtist1 message.
        /// </summary>
        public System.IAsyncResult BegingetImageForArtist1(string artistId, int height, int width, int defineAction, string developerKey, string cobrandId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImageForArtist1", new object[] {
                        artistId,
                        height,
                        width,
                        defineAction,
                        developerKey,
                        cobrandId}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a BegingetImageForArtist1 call and returns the single image.
        /// </summary>
        public ImageMetadata EndgetImageForArtist1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ImageMetadata)(results[0]));
        }
        
        public void getImageForArtist1Async(string artistId, int height, int width, int defineAction, string developerKey, string cobrandId) {
            this.getImageForArtist1Async(artistId, height, width, defineAction, developerKey, cobrandId, null);
        }
        
        /// <summary>
        /// Uses its own getImageForArtist1OperationCompleted field and getImageForArtist1Completed
        /// event, separate from the category-based overload, so completions of the two overloads
        /// never mix.
        /// </summary>
        public void getImageForArtist1Async(string artistId, int height, int width, int defineAction, string developerKey, string cobrandId, object userState) {
            if ((this.getImageForArtist1OperationCompleted == null)) {
                this.getImageForArtist1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImageForArtist1OperationCompleted);
            }
            this.InvokeAsync("getImageForArtist1", new object[] {
                        artistId,
                        height,
                        width,
                        defineAction,
                        developerKey,
                        cobrandId}, this.getImageForArtist1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the size-based artist image outcome to getImageForArtist1Completed.
        /// </summary>
        private void OngetImageForArtist1OperationCompleted(object arg) {
            if ((this.getImageForArtist1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getImageForArtist1Completed(this, new getImageForArtist1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches one album image selected by imageCategoryId. It has the same shape as the
        /// category-based artist overload, with albumId in first position.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImageForAlbumReturn")]
        public ImageMetadata getImageForAlbum(string albumId, string imageCategoryId, string developerKey, string cobrandId) {
            // albumId, imageCategoryId, developerKey and cobrandId are sent in that order.
            object[] results = this.Invoke("getImageForAlbum", new object[] {
                        albumId,
                        imageCategoryId,
                        developerKey,
                        cobrandId});
            return ((ImageMetadata)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the category-based album image request.
        /// </summary>
        public System.IAsyncResult BegingetImageForAlbum(string albumId, string imageCategoryId, string developerKey, string cobrandId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImageForAlbum", new object[] {
                        albumId,
                        imageCategoryId,
                        developerKey,
                        cobrandId}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the category-based album request and rethrows its error, if any.
        /// </summary>
        public ImageMetadata EndgetImageForAlbum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ImageMetadata)(results[0]));
        }
        
        public void getImageForAlbumAsync(string albumId, string imageCategoryId, string developerKey, string cobrandId) {
            this.getImageForAlbumAsync(albumId, imageCategoryId, developerKey, cobrandId, null);
        }
        
        /// <summary>
        /// Routes completion through getImageForAlbumOperationCompleted to
        /// getImageForAlbumCompleted.
        /// </summary>
        public void getImageForAlbumAsync(string albumId, string imageCategoryId, string developerKey, string cobrandId, object userState) {
            if ((this.getImageForAlbumOperationCompleted == null)) {
                this.getImageForAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImageForAlbumOperationCompleted);
            }
            this.InvokeAsync("getImageForAlbum", new object[] {
                        albumId,
                        imageCategoryId,
                        developerKey,
                        cobrandId}, this.getImageForAlbumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getImageForAlbumCompleted for the category-based album overload only.
        /// </summary>
        private void OngetImageForAlbumOperationCompleted(object arg) {
            if ((this.getImageForAlbumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getImageForAlbumCompleted(this, new getImageForAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Size-based album overload. MessageName sends it as getImageForAlbum1, while it still
        /// reads the getImageForAlbumReturn element.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="getImageForAlbum1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImageForAlbumReturn")]
        public ImageMetadata getImageForAlbum(string albumId, int height, int width, int defineAction, string developerKey, string cobrandId) {
            // The name passed to Invoke matches the MessageName above, and the six values follow
            // the signature order.
            object[] results = this.Invoke("getImageForAlbum1", new object[] {
                        albumId,
                        height,
                        width,
                        defineAction,
                        developerKey,
                        cobrandId});
            return ((ImageMetadata)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of getImageForAlbum1, with the same six values followed by callback
        /// and state.
        /// </summary>
        public System.IAsyncResult BegingetImageForAlbum1(string albumId, int height, int width, int defineAction, string developerKey, string cobrandId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImageForAlbum1", new object[] {
                        albumId,
                        height,
                        width,
                        defineAction,
                        developerKey,
                        cobrandId}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a BegingetImageForAlbum1 call and returns the single image.
        /// </summary>
        public ImageMetadata EndgetImageForAlbum1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ImageMetadata)(results[0]));
        }
        
        public void getImageForAlbum1Async(string albumId, int height, int width, int defineAction, string developerKey, string cobrandId) {
            this.getImageForAlbum1Async(albumId, height, width, defineAction, developerKey, cobrandId, null);
        }
        
        /// <summary>
        /// Has a completion field and event of its own, distinct from the category-based album
        /// overload.
        /// </summary>
        public void getImageForAlbum1Async(string albumId, int height, int width, int defineAction, string developerKey, string cobrandId, object userState) {
            if ((this.getImageForAlbum1OperationCompleted == null)) {
                this.getImageForAlbum1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetImageForAlbum1OperationCompleted);
            }
            this.InvokeAsync("getImageForAlbum1", new object[] {
                        albumId,
                        height,
                        width,
                        defineAction,
                        developerKey,
                        cobrandId}, this.getImageForAlbum1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the size-based album image outcome to getImageForAlbum1Completed subscribers.
        /// </summary>
        private void OngetImageForAlbum1OperationCompleted(object arg) {
            if ((this.getImageForAlbum1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getImageForAlbum1Completed(this, new getImageForAlbum1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking request that returns an array of LiteArtistMetadata. It takes cobrandId,
        /// filterRightsKey and developerKey in the same order as the playlist operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHotArtistsReturn")]
        public LiteArtistMetadata[] getHotArtists(string cobrandId, long filterRightsKey, string developerKey) {
            object[] results = this.Invoke("getHotArtists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The array in results[0] is returned as it is, and a null element stays null.
            return ((LiteArtistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starts the hot-artist request without blocking.
        /// </summary>
        public System.IAsyncResult BegingetHotArtists(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getHotArtists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BegingetHotArtists and returns the artist array.
        /// </summary>
        public LiteArtistMetadata[] EndgetHotArtists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadata[])(results[0]));
        }
        
        public void getHotArtistsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getHotArtistsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based start of the hot-artist request, reported through getHotArtistsCompleted.
        /// </summary>
        public void getHotArtistsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getHotArtistsOperationCompleted == null)) {
                this.getHotArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHotArtistsOperationCompleted);
            }
            this.InvokeAsync("getHotArtists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getHotArtistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getHotArtistsCompleted with the raw results and any error or cancellation flag.
        /// </summary>
        private void OngetHotArtistsOperationCompleted(object arg) {
            if ((this.getHotArtistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHotArtistsCompleted(this, new getHotArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking request that returns an array of LiteGenreMetadata, with the same three
        /// arguments and order as getHotArtists.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHotGenresReturn")]
        public LiteGenreMetadata[] getHotGenres(string cobrandId, long filterRightsKey, string developerKey) {
            // cobrandId, filterRightsKey and developerKey are sent as the three RPC parameters.
            object[] results = this.Invoke("getHotGenres", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteGenreMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starts the hot-genre request without blocking.
        /// </summary>
        public System.IAsyncResult BegingetHotGenres(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getHotGenres", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes BegingetHotGenres and returns the genre array.
        /// </summary>
        public LiteGenreMetadata[] EndgetHotGenres(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteGenreMetadata[])(results[0]));
        }
        
        public void getHotGenresAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getHotGenresAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The callback field is created on first use and then reused, like those of the other
        /// operations.
        /// </summary>
        public void getHotGenresAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getHotGenresOperationCompleted == null)) {
                this.getHotGenresOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHotGenresOperationCompleted);
            }
            this.InvokeAsync("getHotGenres", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getHotGenresOperationCompleted, userState);
        }
        
        /// <summary>
        /// Last completion handler. Like the others, it drops the outcome when
        /// getHotGenresCompleted has no subscribers.
        /// </summary>
        private void OngetHotGenresOperationCompleted(object arg) {
            if ((this.getHotGenresCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHotGenresCompleted(this, new getHotGenresCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
