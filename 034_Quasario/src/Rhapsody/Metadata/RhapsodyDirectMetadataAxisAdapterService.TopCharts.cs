/*
 * Sends chart queries for albums, artists, radio stations and tracks to a SOAP service, through
 * the request machinery of the SoapHttpClientProtocol base class. Each query comes in up to four
 * forms: a blocking call, a Begin/End pair built on IAsyncResult, and an event-based Async method
 * plus the private handler that raises its completion event. Every form packs its arguments into
 * an object array in signature order and names the remote operation by a string, and the base
 * class builds the RPC-style request from them. The typed list is read from the first element of
 * the reply. The event-based form keeps one SendOrPostCallback field per operation, created on
 * first use and reused by later calls; getAllTopAlbums, the last operation, has only the blocking
 * and Begin/End forms.
 */
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.CodeDom.Compiler;

namespace Quasario.Rhapsody.Metadata {
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// The empty string is the SOAP action, and both namespaces put the request and response
        /// elements in urn:rhapsodydirectmetadata. The return attribute on the next line names the
        /// element that carries the result. These names are part of the wire format and must match
        /// what the service expects and sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopAlbumsForGenreReturn")]
        public LiteAlbumMetadataList getTopAlbumsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Invoke blocks until the reply arrives and matches the array to this method's
            // parameters by position, so the order must stay genreId, start, end, cobrandId,
            // filterRightsKey, developerKey. The name string has to match this method's name,
            // because Invoke uses it to find the attribute metadata above. A SOAP fault from the
            // server surfaces as an exception, not as a return value.
            object[] results = this.Invoke("getTopAlbumsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // results holds the return value at index 0 and any out values after it. A null return
            // passes through the cast as null; a value of another type throws
            // InvalidCastException.
            return ((LiteAlbumMetadataList)(results[0]));
        }

        /// <summary>
        /// Starts the same request without blocking the caller. callback runs when the request
        /// finishes, and the returned IAsyncResult must be passed to EndgetTopAlbumsForGenre to get
        /// the list or the error.
        /// </summary>
        public System.IAsyncResult BegingetTopAlbumsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopAlbumsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteAlbumMetadataList EndgetTopAlbumsForGenre(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and rethrows any exception it hit,
            // so failures of the Begin call appear here rather than in BegingetTopAlbumsForGenre.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }

        public void getTopAlbumsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Passes null as userState, so the completion event reports null in UserState and
            // overlapping calls cannot be told apart by it.
            this.getTopAlbumsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopAlbumsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is built once and kept in the field, so every later call on this
            // instance reuses it. The base class posts it through the synchronization context
            // captured when InvokeAsync runs, which in a UI application puts the completion back
            // on the calling thread.
            if ((this.getTopAlbumsForGenreOperationCompleted == null)) {
                this.getTopAlbumsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopAlbumsForGenreOperationCompleted);
            }
            // userState travels with the request and comes back in the completion arguments. It is
            // also the token that the base class's CancelAsync uses to find this request.
            this.InvokeAsync("getTopAlbumsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopAlbumsForGenreOperationCompleted, userState);
        }

        private void OngetTopAlbumsForGenreOperationCompleted(object arg) {
            // The event is raised only when something has subscribed. With no subscriber, the
            // result of the call, including any error, is dropped without notice.
            if ((this.getTopAlbumsForGenreCompleted != null)) {
                // arg is the InvokeCompletedEventArgs that the base class hands to the callback
                // registered in getTopAlbumsForGenreAsync, so this cast matches what InvokeAsync
                // delivers.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on unchanged, so a handler
                // should check Error and Cancelled before it relies on the result.
                this.getTopAlbumsForGenreCompleted(this, new getTopAlbumsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same RPC settings as the genre-filtered album query; only the operation name and the
        /// return element name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopAlbumsReturn")]
        public LiteAlbumMetadataList getTopAlbums(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // This operation has no genre filter, so the array has five elements. For example,
            // start 0 and end 9 produce {0, 9, cobrandId, filterRightsKey, developerKey}. Both
            // ints are sent as given, with no check here that either is non-negative or that start
            // is not past end.
            object[] results = this.Invoke("getTopAlbums", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the same LiteAlbumMetadataList type as getTopAlbumsForGenre, read from index
            // 0 of the reply.
            return ((LiteAlbumMetadataList)(results[0]));
        }

        /// <summary>
        /// asyncState is stored on the returned IAsyncResult for the callback to read back. It is
        /// separate from the userState used by the event-based form.
        /// </summary>
        public System.IAsyncResult BegingetTopAlbums(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopAlbums", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteAlbumMetadataList EndgetTopAlbums(System.IAsyncResult asyncResult) {
            // Calling this before the request has finished blocks the caller until the reply is
            // in, and any error from the request is rethrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }

        public void getTopAlbumsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Overload with no user state; it forwards to the overload below with null.
            this.getTopAlbumsAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopAlbumsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Created on the first call only, so all getTopAlbumsAsync requests on this instance
            // share one delegate and are told apart only by their userState.
            if ((this.getTopAlbumsOperationCompleted == null)) {
                this.getTopAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopAlbumsOperationCompleted);
            }
            // The argument order here must match the blocking getTopAlbums, because the base class
            // maps the array by position onto that method's parameters.
            this.InvokeAsync("getTopAlbums", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopAlbumsOperationCompleted, userState);
        }

        private void OngetTopAlbumsOperationCompleted(object arg) {
            // Raises getTopAlbumsCompleted only when there is a subscriber; otherwise the
            // completed call's result is discarded.
            if ((this.getTopAlbumsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results in the typed event arguments, so subscribers can read the
                // album list without indexing into the object array themselves.
                this.getTopAlbumsCompleted(this, new getTopAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Queries artists rather than albums, but the request has the same shape as the genre
        /// album query: genre first, then the range, then the three shared values.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopArtistsForGenreReturn")]
        public LiteArtistMetadataList getTopArtistsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Six elements in signature order; genreId must stay first, because the array is
            // matched to the parameters by position.
            object[] results = this.Invoke("getTopArtistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The reply is cast to LiteArtistMetadataList; a null result passes through as null.
            return ((LiteArtistMetadataList)(results[0]));
        }

        /// <summary>
        /// Non-blocking form of getTopArtistsForGenre. Pair every call with
        /// EndgetTopArtistsForGenre, which is where the result and any exception come out.
        /// </summary>
        public System.IAsyncResult BegingetTopArtistsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopArtistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteArtistMetadataList EndgetTopArtistsForGenre(System.IAsyncResult asyncResult) {
            // Waits for completion if needed and rethrows the request's exception, if there was
            // one.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }

        public void getTopArtistsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with a null userState.
            this.getTopArtistsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopArtistsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The SendOrPostCallback is built once per instance and then reused by every later
            // getTopArtistsForGenreAsync call.
            if ((this.getTopArtistsForGenreOperationCompleted == null)) {
                this.getTopArtistsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopArtistsForGenreOperationCompleted);
            }
            // Completion is posted to OngetTopArtistsForGenreOperationCompleted through the stored
            // delegate, with userState carried alongside.
            this.InvokeAsync("getTopArtistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopArtistsForGenreOperationCompleted, userState);
        }

        private void OngetTopArtistsForGenreOperationCompleted(object arg) {
            // With no subscriber to getTopArtistsForGenreCompleted, errors from the request go
            // unobserved.
            if ((this.getTopArtistsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are copied as received, so subscribers must inspect them
                // before they use the artist list.
                this.getTopArtistsForGenreCompleted(this, new getTopArtistsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Unfiltered artist chart: the same RPC settings, with the reply read from the
        /// getTopArtistsReturn element.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopArtistsReturn")]
        public LiteArtistMetadataList getTopArtists(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Five elements, with start and end first because there is no genre argument. The
            // order must match the parameter list of getTopArtists.
            object[] results = this.Invoke("getTopArtists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Cast to LiteArtistMetadataList, the same type as the genre-filtered artist query.
            return ((LiteArtistMetadataList)(results[0]));
        }

        /// <summary>
        /// Begins the unfiltered artist query. asyncState is handed back on the IAsyncResult that
        /// the callback receives.
        /// </summary>
        public System.IAsyncResult BegingetTopArtists(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopArtists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteArtistMetadataList EndgetTopArtists(System.IAsyncResult asyncResult) {
            // Blocks until the request is done and rethrows its error, if any.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }

        public void getTopArtistsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Null user state; completion events from this overload carry null in UserState.
            this.getTopArtistsAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopArtistsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazy creation of the shared completion delegate, so no delegate is built per call
            // after the first.
            if ((this.getTopArtistsOperationCompleted == null)) {
                this.getTopArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopArtistsOperationCompleted);
            }
            // The operation name string must match getTopArtists, because the base class looks up
            // the method metadata by that name.
            this.InvokeAsync("getTopArtists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopArtistsOperationCompleted, userState);
        }

        private void OngetTopArtistsOperationCompleted(object arg) {
            // The event is raised only when subscribed; the cast below assumes the argument came
            // from InvokeAsync.
            if ((this.getTopArtistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds getTopArtistsCompletedEventArgs from the base-class arguments without
                // altering any of the four values.
                this.getTopArtistsCompleted(this, new getTopArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Radio-station chart per genre; the reply element is getTopRadioStationsForGenreReturn in
        /// the same namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopRadioStationsForGenreReturn")]
        public LiteStationMetadataList getTopRadioStationsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Six elements: genreId, start, end, cobrandId, filterRightsKey, developerKey, in the
            // same positions as the other genre-filtered queries.
            object[] results = this.Invoke("getTopRadioStationsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The reply is cast to LiteStationMetadataList, the list type used for both station
            // queries.
            return ((LiteStationMetadataList)(results[0]));
        }

        /// <summary>
        /// Non-blocking form; EndgetTopRadioStationsForGenre must receive the IAsyncResult returned
        /// here.
        /// </summary>
        public System.IAsyncResult BegingetTopRadioStationsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopRadioStationsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteStationMetadataList EndgetTopRadioStationsForGenre(System.IAsyncResult asyncResult) {
            // Rethrows any failure of the request and otherwise returns the station list from
            // index 0.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteStationMetadataList)(results[0]));
        }

        public void getTopRadioStationsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with null userState.
            this.getTopRadioStationsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopRadioStationsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Built once and stored, so repeated getTopRadioStationsForGenreAsync calls share the
            // completion delegate.
            if ((this.getTopRadioStationsForGenreOperationCompleted == null)) {
                this.getTopRadioStationsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopRadioStationsForGenreOperationCompleted);
            }
            // userState comes back in the completion event and can be passed to CancelAsync to
            // cancel this request.
            this.InvokeAsync("getTopRadioStationsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopRadioStationsForGenreOperationCompleted, userState);
        }

        private void OngetTopRadioStationsForGenreOperationCompleted(object arg) {
            // Does nothing when no handler is attached to getTopRadioStationsForGenreCompleted.
            if ((this.getTopRadioStationsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed arguments keep the raw results array, so the station list stays at
                // index 0 behind them.
                this.getTopRadioStationsForGenreCompleted(this, new getTopRadioStationsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Unfiltered station chart with the same RPC attribute values as the other queries.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopRadioStationsReturn")]
        public LiteStationMetadataList getTopRadioStations(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Five elements in signature order, starting with start and end because there is no
            // genre argument.
            object[] results = this.Invoke("getTopRadioStations", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts index 0 to LiteStationMetadataList; a null reply stays null.
            return ((LiteStationMetadataList)(results[0]));
        }

        /// <summary>
        /// Begins the unfiltered station query; callback and asyncState behave as in the other
        /// Begin methods.
        /// </summary>
        public System.IAsyncResult BegingetTopRadioStations(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopRadioStations", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteStationMetadataList EndgetTopRadioStations(System.IAsyncResult asyncResult) {
            // Waits for the reply if it is still pending and surfaces any exception from the
            // request.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteStationMetadataList)(results[0]));
        }

        public void getTopRadioStationsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Convenience overload with null userState.
            this.getTopRadioStationsAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopRadioStationsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // One delegate per instance for this operation, created on first use.
            if ((this.getTopRadioStationsOperationCompleted == null)) {
                this.getTopRadioStationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopRadioStationsOperationCompleted);
            }
            // The arguments must stay in the same order as in getTopRadioStations, because the
            // base class matches them by position.
            this.InvokeAsync("getTopRadioStations", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopRadioStationsOperationCompleted, userState);
        }

        private void OngetTopRadioStationsOperationCompleted(object arg) {
            // Raises getTopRadioStationsCompleted only when at least one handler is attached.
            if ((this.getTopRadioStationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results, Error, Cancelled and UserState unchanged in the typed event
                // arguments.
                this.getTopRadioStationsCompleted(this, new getTopRadioStationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Track chart for one artist; it is the only query here that takes artistId together with
        /// a range.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopTracksForArtistReturn")]
        public LiteTrackMetadataList getTopTracksForArtist(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // artistId comes first, then start and end, so the six elements line up with the
            // parameters of getTopTracksForArtist.
            object[] results = this.Invoke("getTopTracksForArtist", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns LiteTrackMetadataList, the list type shared by all three track queries.
            return ((LiteTrackMetadataList)(results[0]));
        }

        /// <summary>
        /// Non-blocking form; the result and any error are collected by EndgetTopTracksForArtist.
        /// </summary>
        public System.IAsyncResult BegingetTopTracksForArtist(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopTracksForArtist", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteTrackMetadataList EndgetTopTracksForArtist(System.IAsyncResult asyncResult) {
            // Blocks if the request is unfinished and rethrows its exception.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }

        public void getTopTracksForArtistAsync(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Passes null as userState.
            this.getTopTracksForArtistAsync(artistId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopTracksForArtistAsync(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Reuses the stored completion delegate after the first call on this instance.
            if ((this.getTopTracksForArtistOperationCompleted == null)) {
                this.getTopTracksForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopTracksForArtistOperationCompleted);
            }
            // The completion is routed through the stored delegate to
            // OngetTopTracksForArtistOperationCompleted, which raises the public event.
            this.InvokeAsync("getTopTracksForArtist", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopTracksForArtistOperationCompleted, userState);
        }

        private void OngetTopTracksForArtistOperationCompleted(object arg) {
            // Skips raising the event when there are no subscribers, so the result is lost in that
            // case.
            if ((this.getTopTracksForArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get the same error and cancellation flags the base class reported.
                this.getTopTracksForArtistCompleted(this, new getTopTracksForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Track chart per genre; the reply element is getTopTracksForGenreReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopTracksForGenreReturn")]
        public LiteTrackMetadataList getTopTracksForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Six elements in signature order, with genreId first like the other genre-filtered
            // queries.
            object[] results = this.Invoke("getTopTracksForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the reply at index 0 to LiteTrackMetadataList.
            return ((LiteTrackMetadataList)(results[0]));
        }

        /// <summary>
        /// Begins the genre track query; hand the returned IAsyncResult to EndgetTopTracksForGenre.
        /// </summary>
        public System.IAsyncResult BegingetTopTracksForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopTracksForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteTrackMetadataList EndgetTopTracksForGenre(System.IAsyncResult asyncResult) {
            // Surfaces the result or the request's exception.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }

        public void getTopTracksForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with null userState.
            this.getTopTracksForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopTracksForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Creates the completion delegate on the first call and keeps it for every later call.
            if ((this.getTopTracksForGenreOperationCompleted == null)) {
                this.getTopTracksForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopTracksForGenreOperationCompleted);
            }
            // userState identifies this request in the completion event and to CancelAsync.
            this.InvokeAsync("getTopTracksForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopTracksForGenreOperationCompleted, userState);
        }

        private void OngetTopTracksForGenreOperationCompleted(object arg) {
            // Only raises getTopTracksForGenreCompleted when it has subscribers.
            if ((this.getTopTracksForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the four completion values into the typed track event arguments.
                this.getTopTracksForGenreCompleted(this, new getTopTracksForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Unfiltered track chart with the same RPC settings as the other queries.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopTracksReturn")]
        public LiteTrackMetadataList getTopTracks(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Five elements, start and end first. Both ints go to the server unchanged, with no
            // range check here.
            object[] results = this.Invoke("getTopTracks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Cast to LiteTrackMetadataList; a null reply passes through.
            return ((LiteTrackMetadataList)(results[0]));
        }

        /// <summary>
        /// Non-blocking form; the callback runs when the reply arrives.
        /// </summary>
        public System.IAsyncResult BegingetTopTracks(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopTracks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteTrackMetadataList EndgetTopTracks(System.IAsyncResult asyncResult) {
            // Returns the track list or rethrows the failure of the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }

        public void getTopTracksAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Null user state overload.
            this.getTopTracksAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getTopTracksAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily built delegate, shared by all getTopTracksAsync calls on this instance.
            if ((this.getTopTracksOperationCompleted == null)) {
                this.getTopTracksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopTracksOperationCompleted);
            }
            // The argument order must match the parameters of getTopTracks.
            this.InvokeAsync("getTopTracks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopTracksOperationCompleted, userState);
        }

        private void OngetTopTracksOperationCompleted(object arg) {
            // With no handler attached, the completion is ignored.
            if ((this.getTopTracksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the results for subscribers of getTopTracksCompleted without changing
                // them.
                this.getTopTracksCompleted(this, new getTopTracksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Album query for one artist without start or end parameters, so the request carries no
        /// range at all.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopAlbumsForArtistReturn")]
        public LiteAlbumMetadataList getAllTopAlbumsForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // Only four elements: artistId, cobrandId, filterRightsKey, developerKey. Adding a
            // range would require matching parameters on this method.
            object[] results = this.Invoke("getAllTopAlbumsForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the same LiteAlbumMetadataList type as the ranged album queries.
            return ((LiteAlbumMetadataList)(results[0]));
        }

        /// <summary>
        /// Non-blocking form of getAllTopAlbumsForArtist, with the same four arguments before
        /// callback and asyncState.
        /// </summary>
        public System.IAsyncResult BegingetAllTopAlbumsForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopAlbumsForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteAlbumMetadataList EndgetAllTopAlbumsForArtist(System.IAsyncResult asyncResult) {
            // Blocks until completion if needed and rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }

        public void getAllTopAlbumsForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with null userState.
            this.getAllTopAlbumsForArtistAsync(artistId, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getAllTopAlbumsForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate field for this operation is filled on first use and reused after that.
            if ((this.getAllTopAlbumsForArtistOperationCompleted == null)) {
                this.getAllTopAlbumsForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopAlbumsForArtistOperationCompleted);
            }
            // Four arguments in the same order as the blocking method, followed by the shared
            // delegate and userState.
            this.InvokeAsync("getAllTopAlbumsForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopAlbumsForArtistOperationCompleted, userState);
        }

        private void OngetAllTopAlbumsForArtistOperationCompleted(object arg) {
            // Raises getAllTopAlbumsForArtistCompleted only when there are subscribers.
            if ((this.getAllTopAlbumsForArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the base-class values through unchanged in the typed arguments.
                this.getAllTopAlbumsForArtistCompleted(this, new getAllTopAlbumsForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Album query for a genre without start or end parameters, the genre counterpart of
        /// getAllTopAlbumsForArtist.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopAlbumsForGenreReturn")]
        public LiteAlbumMetadataList getAllTopAlbumsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Four elements, with genreId first and no range values.
            object[] results = this.Invoke("getAllTopAlbumsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts index 0 of the reply to LiteAlbumMetadataList.
            return ((LiteAlbumMetadataList)(results[0]));
        }

        /// <summary>
        /// Begins the request without blocking; finish it with EndgetAllTopAlbumsForGenre.
        /// </summary>
        public System.IAsyncResult BegingetAllTopAlbumsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopAlbumsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteAlbumMetadataList EndgetAllTopAlbumsForGenre(System.IAsyncResult asyncResult) {
            // Rethrows the request's exception or returns the album list.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }

        public void getAllTopAlbumsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Null userState overload.
            this.getAllTopAlbumsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }

        public void getAllTopAlbumsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // One completion delegate per instance for this operation, created on first use.
            if ((this.getAllTopAlbumsForGenreOperationCompleted == null)) {
                this.getAllTopAlbumsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopAlbumsForGenreOperationCompleted);
            }
            // userState is returned with the completion and identifies the request to CancelAsync.
            this.InvokeAsync("getAllTopAlbumsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopAlbumsForGenreOperationCompleted, userState);
        }

        private void OngetAllTopAlbumsForGenreOperationCompleted(object arg) {
            // Without subscribers the completion is discarded.
            if ((this.getAllTopAlbumsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies Results, Error, Cancelled and UserState into the typed arguments
                // unchanged.
                this.getAllTopAlbumsForGenreCompleted(this, new getAllTopAlbumsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The narrowest query here: no artist, genre or range, only the three values every
        /// operation in this class sends.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopAlbumsReturn")]
        public LiteAlbumMetadataList getAllTopAlbums(string cobrandId, long filterRightsKey, string developerKey) {
            // Three elements, cobrandId, filterRightsKey and developerKey, in signature order.
            object[] results = this.Invoke("getAllTopAlbums", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns LiteAlbumMetadataList from index 0 of the reply.
            return ((LiteAlbumMetadataList)(results[0]));
        }

        /// <summary>
        /// Non-blocking form. This operation has no event-based Async method, so Begin/End is the
        /// only way to call it without blocking.
        /// </summary>
        public System.IAsyncResult BegingetAllTopAlbums(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopAlbums", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }

        public LiteAlbumMetadataList EndgetAllTopAlbums(System.IAsyncResult asyncResult) {
            // Waits for the reply if needed and rethrows any error the request raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
    }
}
