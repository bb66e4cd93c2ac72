/*
 * Turns remote SOAP RPC operations for instant playlists, artist and album lookups, track searches
 * and stations into ordinary C# methods on a SoapHttpClientProtocol client. Each operation packs
 * its arguments into an object array in signature order and passes it, together with the
 * operation's name string, to the base class. The base class serializes the request, sends it and
 * returns an object array whose first element is cast to the declared result type. Operations come
 * in up to three calling styles: blocking Invoke, the Begin/End pair, and an event-based Async
 * form. In the Async form, a per-operation SendOrPostCallback field is created on first use and
 * routes completion to the matching Completed event.
 */
namespace Quasario.Rhapsody.Metadata {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.CodeDom.Compiler;


    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Convenience overload that forwards with a null userState. Completion still raises the
        /// same event, but its UserState is null, so a handler cannot tell overlapping calls apart
        /// by state.
        /// </summary>
        public void getInstantPlaylistBasedOnTopArtistsAsync(string developerKey, string cobrandId, long filterRightsKey) {
            this.getInstantPlaylistBasedOnTopArtistsAsync(developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Starts the top-artists playlist request without blocking the caller. The completion
        /// delegate is stored in a field on first use and reused afterwards, so every async call of
        /// this operation finishes through the one private handler below. The three arguments go
        /// into the array in signature order. The base class maps them by position, so reordering
        /// the array would send values under the wrong SOAP parameter names.
        /// </summary>
        public void getInstantPlaylistBasedOnTopArtistsAsync(string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Lazy creation: the delegate is built once per client instance and then shared by all
            // later async calls of this operation.
            if ((this.getInstantPlaylistBasedOnTopArtistsOperationCompleted == null)) {
                this.getInstantPlaylistBasedOnTopArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnTopArtistsOperationCompleted);
            }
            // userState rides along with the request and comes back unchanged in the completion
            // arguments. It is also the value HttpWebClientProtocol.CancelAsync matches when
            // cancelling a pending call.
            this.InvokeAsync("getInstantPlaylistBasedOnTopArtists", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnTopArtistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the base class posts completion through the SendOrPostCallback, under the
        /// event-based async pattern's captured synchronization context. If nothing is subscribed
        /// to the Completed event, the results, error and cancellation flag are dropped without any
        /// signal.
        /// </summary>
        private void OngetInstantPlaylistBasedOnTopArtistsOperationCompleted(object arg) {
            if ((this.getInstantPlaylistBasedOnTopArtistsCompleted != null)) {
                // The base class supplies an InvokeCompletedEventArgs as the callback argument.
                // Its Results array is handed on as it is, together with Error, Cancelled and
                // UserState, so any typed access to the result happens in the event-args class,
                // not here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The client itself is passed as sender, so one handler subscribed to several
                // client instances can tell which one finished.
                this.getInstantPlaylistBasedOnTopArtistsCompleted(this, new getInstantPlaylistBasedOnTopArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Blocking call: Invoke serializes the developer key, cobrand id and filter rights key as
        /// RPC parameters in the namespace named here, waits for the reply, and throws if the
        /// service answers with a SOAP fault. The return attribute names the response element that
        /// becomes results[0]. Trace: three arguments become an object[3], the reply becomes an
        /// object[] whose element 0 is cast to LiteTrackMetadata[].
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getInstantPlaylistBasedOnTopAlbumsReturn")]
        public LiteTrackMetadata[] getInstantPlaylistBasedOnTopAlbums(string developerKey, string cobrandId, long filterRightsKey) {
            // The operation string must equal this method's name exactly. The base class looks up
            // the parameter and return serialization metadata by that name, so renaming one
            // without the other fails at run time rather than at compile time.
            object[] results = this.Invoke("getInstantPlaylistBasedOnTopAlbums", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // If the return element deserializes to null, the cast passes the null through, so
            // callers should check before indexing the playlist array.
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starting half of the Begin/End pattern: the request is sent in the background, callback
        /// fires when it finishes, and asyncState is exposed on the returned IAsyncResult. The
        /// result or exception is only obtained by passing that same IAsyncResult to
        /// EndgetInstantPlaylistBasedOnTopAlbums.
        /// </summary>
        public System.IAsyncResult BegingetInstantPlaylistBasedOnTopAlbums(string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getInstantPlaylistBasedOnTopAlbums", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows any fault or transport error
        /// it hit. Otherwise it yields the same results array as the blocking Invoke, so index 0
        /// again holds the playlist.
        /// </summary>
        public LiteTrackMetadata[] EndgetInstantPlaylistBasedOnTopAlbums(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState; completion is reported through
        /// getInstantPlaylistBasedOnTopAlbumsCompleted.
        /// </summary>
        public void getInstantPlaylistBasedOnTopAlbumsAsync(string developerKey, string cobrandId, long filterRightsKey) {
            this.getInstantPlaylistBasedOnTopAlbumsAsync(developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based form of the top-albums request. It returns at once; the outcome, including
        /// any exception, only reaches the caller through the Completed event's Error, Cancelled
        /// and result data.
        /// </summary>
        public void getInstantPlaylistBasedOnTopAlbumsAsync(string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Built on the first async call and kept for reuse; the field is specific to this
            // operation, so each operation keeps its own completion path.
            if ((this.getInstantPlaylistBasedOnTopAlbumsOperationCompleted == null)) {
                this.getInstantPlaylistBasedOnTopAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInstantPlaylistBasedOnTopAlbumsOperationCompleted);
            }
            // The array must list the arguments in the same order as the blocking method's
            // parameters, because the base class serializes them by position against that method's
            // metadata.
            this.InvokeAsync("getInstantPlaylistBasedOnTopAlbums", new object[] {
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getInstantPlaylistBasedOnTopAlbumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to subscribers. With no subscriber, a failed call is silently ignored
        /// because Error is never surfaced anywhere else.
        /// </summary>
        private void OngetInstantPlaylistBasedOnTopAlbumsOperationCompleted(object arg) {
            if ((this.getInstantPlaylistBasedOnTopAlbumsCompleted != null)) {
                // Cast of the posted argument; the base class supplies this type for InvokeAsync
                // completions.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getInstantPlaylistBasedOnTopAlbumsCompleted(this, new getInstantPlaylistBasedOnTopAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Finds one artist by its name. The name comes first, followed by the three access
        /// arguments shared by most operations here: developer key, cobrand id and the 64-bit
        /// filter rights key. Throws on a SOAP fault; a null result is passed through by the cast
        /// below.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getArtistByNameReturn")]
        public ArtistMetadata getArtistByName(string name, string developerKey, string cobrandId, long filterRightsKey) {
            // Four elements in signature order: name at index 0, developerKey at 1, cobrandId at 2
            // and filterRightsKey at 3.
            object[] results = this.Invoke("getArtistByName", new object[] {
                        name,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Element 0 is the deserialized getArtistByNameReturn element cast to ArtistMetadata.
            return ((ArtistMetadata)(results[0]));
        }
        
        /// <summary>
        /// Starts the name lookup in the background; asyncState is carried on the IAsyncResult for
        /// the callback's use and does not travel in the request.
        /// </summary>
        public System.IAsyncResult BegingetArtistByName(string name, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getArtistByName", new object[] {
                        name,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BegingetArtistByName. It blocks until the call
        /// ends and rethrows its error.
        /// </summary>
        public ArtistMetadata EndgetArtistByName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ArtistMetadata)(results[0]));
        }
        
        /// <summary>
        /// Overload with a null userState; the result arrives through getArtistByNameCompleted.
        /// </summary>
        public void getArtistByNameAsync(string name, string developerKey, string cobrandId, long filterRightsKey) {
            this.getArtistByNameAsync(name, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Non-blocking name lookup. The first call creates the shared completion delegate; every
        /// call sends the same four-element array as the blocking form.
        /// </summary>
        public void getArtistByNameAsync(string name, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getArtistByNameOperationCompleted == null)) {
                this.getArtistByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistByNameOperationCompleted);
            }
            // userState identifies this particular call in the completion arguments and for
            // CancelAsync.
            this.InvokeAsync("getArtistByName", new object[] {
                        name,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getArtistByNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked on completion; passes the raw results, error, cancellation flag and user state
        /// to getArtistByNameCompleted subscribers, if any.
        /// </summary>
        private void OngetArtistByNameOperationCompleted(object arg) {
            if ((this.getArtistByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistByNameCompleted(this, new getArtistByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches the lighter artist record for one artist id, using the same four-argument layout
        /// as the name lookup with the id in place of the name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLiteArtistReturn")]
        public LiteArtistMetadata getLiteArtist(string artistId, string developerKey, string cobrandId, long filterRightsKey) {
            // Element order follows the signature: artistId, developerKey, cobrandId,
            // filterRightsKey.
            object[] results = this.Invoke("getLiteArtist", new object[] {
                        artistId,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Cast of the single returned element; a null element stays null.
            return ((LiteArtistMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background start of the single-artist fetch; pair it with EndgetLiteArtist on the
        /// returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetLiteArtist(string artistId, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLiteArtist", new object[] {
                        artistId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion if needed, rethrows any call failure, and returns element 0 as
        /// LiteArtistMetadata.
        /// </summary>
        public LiteArtistMetadata EndgetLiteArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getLiteArtistAsync(string artistId, string developerKey, string cobrandId, long filterRightsKey) {
            this.getLiteArtistAsync(artistId, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based single-artist fetch. The completion delegate is created once and then
        /// reused; the result is delivered through getLiteArtistCompleted.
        /// </summary>
        public void getLiteArtistAsync(string artistId, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getLiteArtistOperationCompleted == null)) {
                this.getLiteArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLiteArtistOperationCompleted);
            }
            this.InvokeAsync("getLiteArtist", new object[] {
                        artistId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getLiteArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion data to subscribers of getLiteArtistCompleted; does nothing when
        /// none are attached.
        /// </summary>
        private void OngetLiteArtistOperationCompleted(object arg) {
            if ((this.getLiteArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLiteArtistCompleted(this, new getLiteArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch form of the lite artist fetch. The whole id array is one RPC parameter. Whether
        /// the returned array matches the requested ids in order or length is decided by the
        /// service, since nothing here compares them.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLiteArtistsReturn")]
        public LiteArtistMetadata[] getLiteArtists(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey) {
            // The string[] goes in as a single element, not spread out. For example, artistIds
            // holding two ids gives an object array of length 4: {string[2], developerKey,
            // cobrandId, filterRightsKey}.
            object[] results = this.Invoke("getLiteArtists", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Element 0 is cast to the typed array; a null element gives a null array, so check
            // before iterating.
            return ((LiteArtistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Background batch fetch; the same four-element layout with the id array at index 0.
        /// </summary>
        public System.IAsyncResult BegingetLiteArtists(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLiteArtists", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any failure of the batch call and returns the typed array from element 0.
        /// </summary>
        public LiteArtistMetadata[] EndgetLiteArtists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getLiteArtistsAsync(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getLiteArtistsAsync(artistIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based batch fetch. It shares one lazily created completion delegate across calls
        /// and reports through getLiteArtistsCompleted.
        /// </summary>
        public void getLiteArtistsAsync(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getLiteArtistsOperationCompleted == null)) {
                this.getLiteArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLiteArtistsOperationCompleted);
            }
            // The caller's array object is placed in the request as given; later changes to it
            // while the call is pending are not guarded against here.
            this.InvokeAsync("getLiteArtists", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getLiteArtistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the completion data to getLiteArtistsCompleted subscribers; with none attached,
        /// results and errors are discarded.
        /// </summary>
        private void OngetLiteArtistsOperationCompleted(object arg) {
            if ((this.getLiteArtistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLiteArtistsCompleted(this, new getLiteArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches the lighter album record for one album id; the argument layout mirrors
        /// getLiteArtist.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLiteAlbumReturn")]
        public LiteAlbumMetadata getLiteAlbum(string albumId, string developerKey, string cobrandId, long filterRightsKey) {
            // Order: albumId, developerKey, cobrandId, filterRightsKey, matching the parameter
            // list position by position.
            object[] results = this.Invoke("getLiteAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Element 0 cast to LiteAlbumMetadata; null passes through.
            return ((LiteAlbumMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background start; keep the returned IAsyncResult for EndgetLiteAlbum.
        /// </summary>
        public System.IAsyncResult BegingetLiteAlbum(string albumId, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLiteAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Begin call, rethrowing its error if it failed.
        /// </summary>
        public LiteAlbumMetadata EndgetLiteAlbum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getLiteAlbumAsync(string albumId, string developerKey, string cobrandId, long filterRightsKey) {
            this.getLiteAlbumAsync(albumId, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based single-album fetch; the completion delegate is built on the first call and
        /// reused.
        /// </summary>
        public void getLiteAlbumAsync(string albumId, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getLiteAlbumOperationCompleted == null)) {
                this.getLiteAlbumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLiteAlbumOperationCompleted);
            }
            this.InvokeAsync("getLiteAlbum", new object[] {
                        albumId,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getLiteAlbumOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays to getLiteAlbumCompleted subscribers, if any.
        /// </summary>
        private void OngetLiteAlbumOperationCompleted(object arg) {
            if ((this.getLiteAlbumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLiteAlbumCompleted(this, new getLiteAlbumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch album fetch: the id array travels as one parameter, and the service decides the
        /// size and order of the returned array.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLiteAlbumsReturn")]
        public LiteAlbumMetadata[] getLiteAlbums(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey) {
            // Example: three album ids give {string[3], developerKey, cobrandId, filterRightsKey},
            // an object array of length 4.
            object[] results = this.Invoke("getLiteAlbums", new object[] {
                        albumIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // A null return element becomes a null array.
            return ((LiteAlbumMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Background batch fetch with the same four-element layout.
        /// </summary>
        public System.IAsyncResult BegingetLiteAlbums(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLiteAlbums", new object[] {
                        albumIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns element 0 of the completed call as LiteAlbumMetadata[], or rethrows its failure.
        /// </summary>
        public LiteAlbumMetadata[] EndgetLiteAlbums(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getLiteAlbumsAsync(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getLiteAlbumsAsync(albumIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based batch album fetch reporting through getLiteAlbumsCompleted.
        /// </summary>
        public void getLiteAlbumsAsync(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getLiteAlbumsOperationCompleted == null)) {
                this.getLiteAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLiteAlbumsOperationCompleted);
            }
            this.InvokeAsync("getLiteAlbums", new object[] {
                        albumIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getLiteAlbumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes completion data on; nothing happens without a subscriber.
        /// </summary>
        private void OngetLiteAlbumsOperationCompleted(object arg) {
            if ((this.getLiteAlbumsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLiteAlbumsCompleted(this, new getLiteAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Looks up a track by album name and track name, then the three access arguments. The two
        /// names are positional, so swapping albumName and trackName at a call site still compiles
        /// but sends the wrong values.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackByAlbumTrackNamesReturn")]
        public TrackMetadata getTrackByAlbumTrackNames(string albumName, string trackName, string developerKey, string cobrandId, long filterRightsKey) {
            // Five elements: albumName 0, trackName 1, developerKey 2, cobrandId 3,
            // filterRightsKey 4.
            object[] results = this.Invoke("getTrackByAlbumTrackNames", new object[] {
                        albumName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Element 0 cast to TrackMetadata; null when the element deserializes to null.
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background form with the same five arguments, followed by the callback and the state
        /// object.
        /// </summary>
        public System.IAsyncResult BegingetTrackByAlbumTrackNames(string albumName, string trackName, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTrackByAlbumTrackNames", new object[] {
                        albumName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the Begin call, returning the track or rethrowing the error.
        /// </summary>
        public TrackMetadata EndgetTrackByAlbumTrackNames(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getTrackByAlbumTrackNamesAsync(string albumName, string trackName, string developerKey, string cobrandId, long filterRightsKey) {
            this.getTrackByAlbumTrackNamesAsync(albumName, trackName, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based form; the shared completion delegate is created lazily and the result is
        /// reported through getTrackByAlbumTrackNamesCompleted.
        /// </summary>
        public void getTrackByAlbumTrackNamesAsync(string albumName, string trackName, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getTrackByAlbumTrackNamesOperationCompleted == null)) {
                this.getTrackByAlbumTrackNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackByAlbumTrackNamesOperationCompleted);
            }
            this.InvokeAsync("getTrackByAlbumTrackNames", new object[] {
                        albumName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getTrackByAlbumTrackNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to subscribers, if any.
        /// </summary>
        private void OngetTrackByAlbumTrackNamesOperationCompleted(object arg) {
            if ((this.getTrackByAlbumTrackNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackByAlbumTrackNamesCompleted(this, new getTrackByAlbumTrackNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as the album-based track lookup, but the first name is the artist's; both are
        /// strings, so the compiler cannot catch a mix-up between the two lookups.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackByArtistTrackNamesReturn")]
        public TrackMetadata getTrackByArtistTrackNames(string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey) {
            // Five elements: artistName, trackName, developerKey, cobrandId, filterRightsKey.
            object[] results = this.Invoke("getTrackByArtistTrackNames", new object[] {
                        artistName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Cast of element 0; null passes through.
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background start; pair it with EndgetTrackByArtistTrackNames.
        /// </summary>
        public System.IAsyncResult BegingetTrackByArtistTrackNames(string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTrackByArtistTrackNames", new object[] {
                        artistName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and returns element 0 as TrackMetadata, or rethrows its failure.
        /// </summary>
        public TrackMetadata EndgetTrackByArtistTrackNames(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getTrackByArtistTrackNamesAsync(string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey) {
            this.getTrackByArtistTrackNamesAsync(artistName, trackName, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based lookup reporting through getTrackByArtistTrackNamesCompleted.
        /// </summary>
        public void getTrackByArtistTrackNamesAsync(string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getTrackByArtistTrackNamesOperationCompleted == null)) {
                this.getTrackByArtistTrackNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackByArtistTrackNamesOperationCompleted);
            }
            this.InvokeAsync("getTrackByArtistTrackNames", new object[] {
                        artistName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getTrackByArtistTrackNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes completion data on to subscribers.
        /// </summary>
        private void OngetTrackByArtistTrackNamesOperationCompleted(object arg) {
            if ((this.getTrackByArtistTrackNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackByArtistTrackNamesCompleted(this, new getTrackByArtistTrackNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Narrows the track search with album, artist and track names together. All three are
        /// strings in a fixed order before the access arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackByAlbumArtistTrackNamesReturn")]
        public TrackMetadata getTrackByAlbumArtistTrackNames(string albumName, string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey) {
            // Six elements: albumName 0, artistName 1, trackName 2, developerKey 3, cobrandId 4,
            // filterRightsKey 5.
            object[] results = this.Invoke("getTrackByAlbumArtistTrackNames", new object[] {
                        albumName,
                        artistName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Element 0 cast to TrackMetadata.
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background start with the same six arguments.
        /// </summary>
        public System.IAsyncResult BegingetTrackByAlbumArtistTrackNames(string albumName, string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTrackByAlbumArtistTrackNames", new object[] {
                        albumName,
                        artistName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call, rethrowing any error.
        /// </summary>
        public TrackMetadata EndgetTrackByAlbumArtistTrackNames(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getTrackByAlbumArtistTrackNamesAsync(string albumName, string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey) {
            this.getTrackByAlbumArtistTrackNamesAsync(albumName, artistName, trackName, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based form; its completion delegate is built once per client.
        /// </summary>
        public void getTrackByAlbumArtistTrackNamesAsync(string albumName, string artistName, string trackName, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getTrackByAlbumArtistTrackNamesOperationCompleted == null)) {
                this.getTrackByAlbumArtistTrackNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackByAlbumArtistTrackNamesOperationCompleted);
            }
            this.InvokeAsync("getTrackByAlbumArtistTrackNames", new object[] {
                        albumName,
                        artistName,
                        trackName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getTrackByAlbumArtistTrackNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to getTrackByAlbumArtistTrackNamesCompleted subscribers.
        /// </summary>
        private void OngetTrackByAlbumArtistTrackNamesOperationCompleted(object arg) {
            if ((this.getTrackByAlbumArtistTrackNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackByAlbumArtistTrackNamesCompleted(this, new getTrackByAlbumArtistTrackNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Picks a track by its index within an album, given the album and artist names. trackIndex
        /// is sent as an int without any range check here, so zero, negative or too-large values
        /// reach the service unchanged, and the service decides what they mean.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackByAlbumArtistNamesTrackIndexReturn")]
        public TrackMetadata getTrackByAlbumArtistNamesTrackIndex(string albumName, string artistName, int trackIndex, string developerKey, string cobrandId, long filterRightsKey) {
            // trackIndex is boxed at index 2 between the two names and the access arguments. For
            // example, ("A", "B", 3, key, cobrand, filter) gives a six-element array with the
            // boxed int 3 at position 2.
            object[] results = this.Invoke("getTrackByAlbumArtistNamesTrackIndex", new object[] {
                        albumName,
                        artistName,
                        trackIndex,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Element 0 cast to TrackMetadata; null passes through.
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background start with the same six arguments, including the boxed index.
        /// </summary>
        public System.IAsyncResult BegingetTrackByAlbumArtistNamesTrackIndex(string albumName, string artistName, int trackIndex, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTrackByAlbumArtistNamesTrackIndex", new object[] {
                        albumName,
                        artistName,
                        trackIndex,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the Begin call, returning the track or rethrowing the error.
        /// </summary>
        public TrackMetadata EndgetTrackByAlbumArtistNamesTrackIndex(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TrackMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getTrackByAlbumArtistNamesTrackIndexAsync(string albumName, string artistName, int trackIndex, string developerKey, string cobrandId, long filterRightsKey) {
            this.getTrackByAlbumArtistNamesTrackIndexAsync(albumName, artistName, trackIndex, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based form reporting through getTrackByAlbumArtistNamesTrackIndexCompleted.
        /// </summary>
        public void getTrackByAlbumArtistNamesTrackIndexAsync(string albumName, string artistName, int trackIndex, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            if ((this.getTrackByAlbumArtistNamesTrackIndexOperationCompleted == null)) {
                this.getTrackByAlbumArtistNamesTrackIndexOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackByAlbumArtistNamesTrackIndexOperationCompleted);
            }
            this.InvokeAsync("getTrackByAlbumArtistNamesTrackIndex", new object[] {
                        albumName,
                        artistName,
                        trackIndex,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getTrackByAlbumArtistNamesTrackIndexOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the raw completion data on to subscribers, if any.
        /// </summary>
        private void OngetTrackByAlbumArtistNamesTrackIndexOperationCompleted(object arg) {
            if ((this.getTrackByAlbumArtistNamesTrackIndexCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackByAlbumArtistNamesTrackIndexCompleted(this, new getTrackByAlbumArtistNamesTrackIndexCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches one station by id. Its parameter order differs from the other operations:
        /// cobrandId and filterRightsKey come before developerKey. Argument lists copied from the
        /// other calls here would therefore put the developer key and cobrand id in each other's
        /// slots.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStationReturn")]
        public StationMetadata getStation(string stationId, string cobrandId, long filterRightsKey, string developerKey) {
            // developerKey is last, at index 3, following this method's own signature rather than
            // the layout the other operations use.
            object[] results = this.Invoke("getStation", new object[] {
                        stationId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Element 0 cast to StationMetadata; null passes through.
            return ((StationMetadata)(results[0]));
        }
        
        /// <summary>
        /// Background start using the station-specific order, followed by the callback and the
        /// state object.
        /// </summary>
        public System.IAsyncResult BegingetStation(string stationId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getStation", new object[] {
                        stationId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call, returning the station or rethrowing the failure.
        /// </summary>
        public StationMetadata EndgetStation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadata)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState, keeping the station-specific argument order.
        /// </summary>
        public void getStationAsync(string stationId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getStationAsync(stationId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based station fetch. The delegate is created on first use, and the array repeats
        /// the signature order with developerKey last.
        /// </summary>
        public void getStationAsync(string stationId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getStationOperationCompleted == null)) {
                this.getStationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStationOperationCompleted);
            }
            this.InvokeAsync("getStation", new object[] {
                        stationId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getStationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion to getStationCompleted subscribers; with none attached, the result and
        /// any error are dropped.
        /// </summary>
        private void OngetStationOperationCompleted(object arg) {
            if ((this.getStationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStationCompleted(this, new getStationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
