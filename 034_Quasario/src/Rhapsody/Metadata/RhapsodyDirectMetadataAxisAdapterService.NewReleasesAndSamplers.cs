/*
 * Client-side SOAP RPC calls to a remote metadata service for new-release albums, genre and artist
 * track samplers, genre artist lists and an index filtered by priority, and new-release artists.
 * Each remote operation appears in three forms that share one wire name: a blocking call through
 * Invoke, a Begin/End pair on the IAsyncResult pattern, and an event-based Async method whose
 * reply comes back through a private On...Completed handler. The event-based path keeps one lazily
 * created SendOrPostCallback per operation in an instance field. Its handler wraps the base
 * class's InvokeCompletedEventArgs in an operation-specific args object and raises the matching
 * Completed event. Arguments travel as positional object arrays whose order must match the
 * declaring method's parameter list.
 */
namespace Quasario.Rhapsody.Metadata {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion handler for the event-based getAllNewReleases call; the base class posts it
        /// back on the context captured when that call started, and if nothing is subscribed to
        /// getAllNewReleasesCompleted the reply, including any error, is discarded.
        /// </summary>
        private void OngetAllNewReleasesOperationCompleted(object arg) {
            if ((this.getAllNewReleasesCompleted != null)) {
                // The cast holds because callbacks handed to InvokeAsync receive
                // InvokeCompletedEventArgs: Results carries the decoded return values, Error the
                // exception of a failed call, and Cancelled whether CancelAsync stopped it.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy and all four values are forwarded unchanged, so
                // subscribers must check Error and Cancelled before using the returned data.
                this.getAllNewReleasesCompleted(this, new getAllNewReleasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The empty action string sends an empty SOAPAction header; RPC style wraps the parameters
        /// in an element named after the method in the urn:rhapsodydirectmetadata namespace and
        /// expects the reply in that namespace too.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getNewReleasesForGenreReturn")]
        public LiteAlbumMetadataList getNewReleasesForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The string must equal this method's name, because Invoke looks up the parameter and
            // return mapping through the proxy method of that name and its attributes; renaming
            // one without the other breaks the call. The array is positional and must follow the
            // parameter list order.
            object[] results = this.Invoke("getNewReleasesForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // results[0] is the single return part named by the return attribute above; a SOAP
            // fault or a transport failure throws out of Invoke first, so this cast only runs on a
            // decoded reply.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns at once; callback runs when it
        /// finishes and asyncState is exposed through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetNewReleasesForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Shares the wire name and argument order of the blocking method, so a change to
            // either must be made in both places.
            return this.BeginInvoke("getNewReleasesForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BegingetNewReleasesForGenre; it blocks if the request is
        /// still running and rethrows any fault or transport error raised by it, so skipping this
        /// call leaves failures unseen.
        /// </summary>
        public LiteAlbumMetadataList EndgetNewReleasesForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload with a null userState; the base class keys pending event-based
        /// calls by their state object, so calls that should overlap need distinct states through
        /// the overload below.
        /// </summary>
        public void getNewReleasesForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getNewReleasesForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based form: returns at once and later raises getNewReleasesForGenreCompleted
        /// through the handler below; userState is handed back in the event args so overlapping
        /// calls can be told apart.
        /// </summary>
        public void getNewReleasesForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is built on first use and kept in the field, so each later call reuses
            // the same instance pointing at OngetNewReleasesForGenreOperationCompleted.
            if ((this.getNewReleasesForGenreOperationCompleted == null)) {
                this.getNewReleasesForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNewReleasesForGenreOperationCompleted);
            }
            // The callback passed here is that cached delegate, not caller code: the reply flows
            // base class, then handler, then the Completed event.
            this.InvokeAsync("getNewReleasesForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getNewReleasesForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once the request ends, on the context captured at call time; with no subscriber the
        /// outcome, errors included, is dropped.
        /// </summary>
        private void OngetNewReleasesForGenreOperationCompleted(object arg) {
            if ((this.getNewReleasesForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState pass unchanged into the typed args for
                // this operation.
                this.getNewReleasesForGenreCompleted(this, new getNewReleasesForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same RPC settings as the paged genre call; only the operation name and the return part
        /// name change.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllNewReleasesForGenreReturn")]
        public LiteAlbumMetadataList getAllNewReleasesForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // The name string ties the request to this method's mapping; the array must keep the
            // four values in signature order.
            object[] results = this.Invoke("getAllNewReleasesForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Reads the part named getAllNewReleasesForGenreReturn; faults throw from Invoke
            // before the cast.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the same four-parameter request; pair it with
        /// EndgetAllNewReleasesForGenre to get the list or the error.
        /// </summary>
        public System.IAsyncResult BegingetAllNewReleasesForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllNewReleasesForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request started by the matching Begin call completes and rethrows its
        /// failure if there was one.
        /// </summary>
        public LiteAlbumMetadataList EndgetAllNewReleasesForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut; see the userState overload for running several of these calls at
        /// once.
        /// </summary>
        public void getAllNewReleasesForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllNewReleasesForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Returns immediately; the result arrives through getAllNewReleasesForGenreCompleted
        /// together with the given userState.
        /// </summary>
        public void getAllNewReleasesForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily creates and caches the completion delegate so repeated calls reuse one
            // instance.
            if ((this.getAllNewReleasesForGenreOperationCompleted == null)) {
                this.getAllNewReleasesForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllNewReleasesForGenreOperationCompleted);
            }
            // Same wire name and argument order as the blocking form, with the cached delegate as
            // the completion callback.
            this.InvokeAsync("getAllNewReleasesForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllNewReleasesForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the base class completion to the typed event; nothing is raised when no handler
        /// is attached.
        /// </summary>
        private void OngetAllNewReleasesForGenreOperationCompleted(object arg) {
            if ((this.getAllNewReleasesForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the raw completion values into
                // getAllNewReleasesForGenreCompletedEventArgs without inspecting them.
                this.getAllNewReleasesForGenreCompleted(this, new getAllNewReleasesForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// RPC call in the shared namespace; its reply part is getTracksForGenreSamplerReturn and
        /// it decodes to a track list rather than an album list.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTracksForGenreSamplerReturn")]
        public LiteTrackMetadataList getTracksForGenreSampler(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Six positional arguments, in signature order; moving start and end would shift every
            // later value onto the wrong part name.
            object[] results = this.Invoke("getTracksForGenreSampler", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The single return part is cast to the track list type declared on this method.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Begin half of the sampler call; the request is sent without waiting and completion is
        /// signalled through callback and the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetTracksForGenreSampler(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTracksForGenreSampler", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call begun with BegingetTracksForGenreSampler, blocking if needed and
        /// rethrowing any fault from the server.
        /// </summary>
        public LiteTrackMetadataList EndgetTracksForGenreSampler(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the full overload.
        /// </summary>
        public void getTracksForGenreSamplerAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTracksForGenreSamplerAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based sampler request; the track list is delivered later through
        /// getTracksForGenreSamplerCompleted.
        /// </summary>
        public void getTracksForGenreSamplerAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // First call creates the delegate; every later call reuses it.
            if ((this.getTracksForGenreSamplerOperationCompleted == null)) {
                this.getTracksForGenreSamplerOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTracksForGenreSamplerOperationCompleted);
            }
            // Queues the request with the cached delegate; userState is stored with the pending
            // call and returned in the completion.
            this.InvokeAsync("getTracksForGenreSampler", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTracksForGenreSamplerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the sampler call; dropped silently when nobody listens.
        /// </summary>
        private void OngetTracksForGenreSamplerOperationCompleted(object arg) {
            if ((this.getTracksForGenreSamplerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed along as is, so a failed call still raises the
                // event with the failure set.
                this.getTracksForGenreSamplerCompleted(this, new getTracksForGenreSamplerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged variant of the genre sampler using the getAllTracksForGenreSamplerReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTracksForGenreSamplerReturn")]
        public LiteTrackMetadataList getAllTracksForGenreSampler(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // The array follows the parameter order exactly, as Invoke maps values by position
            // onto the method's declared parameters.
            object[] results = this.Invoke("getAllTracksForGenreSampler", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the return part to the track list type of this method.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start with the same four arguments; the outcome is collected by
        /// EndgetAllTracksForGenreSampler.
        /// </summary>
        public System.IAsyncResult BegingetAllTracksForGenreSampler(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTracksForGenreSampler", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks for and returns the track list, or rethrows the call's exception.
        /// </summary>
        public LiteTrackMetadataList EndgetAllTracksForGenreSampler(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-state overload; overlapping calls need distinct states.
        /// </summary>
        public void getAllTracksForGenreSamplerAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTracksForGenreSamplerAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Returns at once; the list arrives through getAllTracksForGenreSamplerCompleted with
        /// userState echoed back.
        /// </summary>
        public void getAllTracksForGenreSamplerAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Caches the delegate on first use.
            if ((this.getAllTracksForGenreSamplerOperationCompleted == null)) {
                this.getAllTracksForGenreSamplerOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTracksForGenreSamplerOperationCompleted);
            }
            // Same four positional values as the blocking form, plus the cached completion
            // delegate.
            this.InvokeAsync("getAllTracksForGenreSampler", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTracksForGenreSamplerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event only when a subscriber exists.
        /// </summary>
        private void OngetAllTracksForGenreSamplerOperationCompleted(object arg) {
            if ((this.getAllTracksForGenreSamplerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results unchanged in the operation's own args type.
                this.getAllTracksForGenreSamplerCompleted(this, new getAllTracksForGenreSamplerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Artist-based sampler call; the first parameter is an artist id where the genre samplers
        /// take a genre id.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTracksForArtistSamplerReturn")]
        public LiteTrackMetadataList getTracksForArtistSampler(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // artistId leads the array, then start, end and the keys; the order must match the
            // signature.
            object[] results = this.Invoke("getTracksForArtistSampler", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the decoded getTracksForArtistSamplerReturn part as a track list.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the artist sampler request.
        /// </summary>
        public System.IAsyncResult BegingetTracksForArtistSampler(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTracksForArtistSampler", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request begun above and surfaces any error as an exception.
        /// </summary>
        public LiteTrackMetadataList EndgetTracksForArtistSampler(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shortcut that supplies a null userState.
        /// </summary>
        public void getTracksForArtistSamplerAsync(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTracksForArtistSamplerAsync(artistId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based artist sampler; completion is reported through
        /// getTracksForArtistSamplerCompleted.
        /// </summary>
        public void getTracksForArtistSamplerAsync(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Creates the completion delegate once and keeps it in the field for reuse.
            if ((this.getTracksForArtistSamplerOperationCompleted == null)) {
                this.getTracksForArtistSamplerOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTracksForArtistSamplerOperationCompleted);
            }
            // Queues the six positional values with the cached delegate and the caller's
            // userState.
            this.InvokeAsync("getTracksForArtistSampler", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTracksForArtistSamplerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted completion for the artist sampler; ignored when no handler is attached.
        /// </summary>
        private void OngetTracksForArtistSamplerOperationCompleted(object arg) {
            if ((this.getTracksForArtistSamplerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards results, error, cancel flag and state unchanged.
                this.getTracksForArtistSamplerCompleted(this, new getTracksForArtistSamplerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged artist sampler reading the getAllTracksForArtistSamplerReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTracksForArtistSamplerReturn")]
        public LiteTrackMetadataList getAllTracksForArtistSampler(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // Positional arguments in signature order.
            object[] results = this.Invoke("getAllTracksForArtistSampler", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the single return part to the track list type.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start; finish it with EndgetAllTracksForArtistSampler.
        /// </summary>
        public System.IAsyncResult BegingetAllTracksForArtistSampler(string artistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTracksForArtistSampler", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion and rethrows any failure of the call.
        /// </summary>
        public LiteTrackMetadataList EndgetAllTracksForArtistSampler(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-state overload.
        /// </summary>
        public void getAllTracksForArtistSamplerAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTracksForArtistSamplerAsync(artistId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based form; the result arrives through getAllTracksForArtistSamplerCompleted.
        /// </summary>
        public void getAllTracksForArtistSamplerAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily builds the shared completion delegate.
            if ((this.getAllTracksForArtistSamplerOperationCompleted == null)) {
                this.getAllTracksForArtistSamplerOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTracksForArtistSamplerOperationCompleted);
            }
            // Queues the four values with the cached delegate.
            this.InvokeAsync("getAllTracksForArtistSampler", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTracksForArtistSamplerOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler; no event fires without a subscriber.
        /// </summary>
        private void OngetAllTracksForArtistSamplerOperationCompleted(object arg) {
            if ((this.getAllTracksForArtistSamplerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw completion values through to the typed args.
                this.getAllTracksForArtistSamplerCompleted(this, new getAllTracksForArtistSamplerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns an artist list, read from the getArtistsForGenreByPriorityReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getArtistsForGenreByPriorityReturn")]
        public LiteArtistMetadataList getArtistsForGenreByPriority(string genreId, int priority, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            // The array mirrors that differing order; since developerKey and cobrandId are both
            // strings, swapping them here would compile and send each value under the other's
            // name.
            object[] results = this.Invoke("getArtistsForGenreByPriority", new object[] {
                        genreId,
                        priority,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Casts the return part to the artist list type.
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the same seven arguments in the same order, then callback and state.
        /// </summary>
        public System.IAsyncResult BegingetArtistsForGenreByPriority(string genreId, int priority, int start, int end, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            // Keep this array in step with the blocking form's order, including the
            // developerKey-first placement.
            return this.BeginInvoke("getArtistsForGenreByPriority", new object[] {
                        genreId,
                        priority,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and rethrows any server or transport error.
        /// </summary>
        public LiteArtistMetadataList EndgetArtistsForGenreByPriority(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Supplies a null userState to the full overload.
        /// </summary>
        public void getArtistsForGenreByPriorityAsync(string genreId, int priority, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            this.getArtistsForGenreByPriorityAsync(genreId, priority, start, end, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based form; the artist list arrives through getArtistsForGenreByPriorityCompleted.
        /// </summary>
        public void getArtistsForGenreByPriorityAsync(string genreId, int priority, int start, int end, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Creates the completion delegate once per proxy instance.
            if ((this.getArtistsForGenreByPriorityOperationCompleted == null)) {
                this.getArtistsForGenreByPriorityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsForGenreByPriorityOperationCompleted);
            }
            // Same seven positional values as the blocking call, plus the cached delegate and
            // userState.
            this.InvokeAsync("getArtistsForGenreByPriority", new object[] {
                        genreId,
                        priority,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getArtistsForGenreByPriorityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted completion; dropped when unsubscribed.
        /// </summary>
        private void OngetArtistsForGenreByPriorityOperationCompleted(object arg) {
            if ((this.getArtistsForGenreByPriorityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the four completion values unchanged.
                this.getArtistsForGenreByPriorityCompleted(this, new getArtistsForGenreByPriorityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns an AlphaIndex instead of a list, read from the
        /// getIndexOfArtistsForGenreByPriorityReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfArtistsForGenreByPriorityReturn")]
        public AlphaIndex getIndexOfArtistsForGenreByPriority(string genreId, int priority, string developerKey, string cobrandId, long filterRightsKey) {
            // Five positional arguments in that same order.
            object[] results = this.Invoke("getIndexOfArtistsForGenreByPriority", new object[] {
                        genreId,
                        priority,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Casts the single return part to AlphaIndex.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the index request.
        /// </summary>
        public System.IAsyncResult BegingetIndexOfArtistsForGenreByPriority(string genreId, int priority, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getIndexOfArtistsForGenreByPriority", new object[] {
                        genreId,
                        priority,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the index call, blocking if it is still running and rethrowing any failure.
        /// </summary>
        public AlphaIndex EndgetIndexOfArtistsForGenreByPriority(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut.
        /// </summary>
        public void getIndexOfArtistsForGenreByPriorityAsync(string genreId, int priority, string developerKey, string cobrandId, long filterRightsKey) {
            this.getIndexOfArtistsForGenreByPriorityAsync(genreId, priority, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Event-based form; the index is delivered through
        /// getIndexOfArtistsForGenreByPriorityCompleted.
        /// </summary>
        public void getIndexOfArtistsForGenreByPriorityAsync(string genreId, int priority, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Builds and caches the delegate on first use.
            if ((this.getIndexOfArtistsForGenreByPriorityOperationCompleted == null)) {
                this.getIndexOfArtistsForGenreByPriorityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfArtistsForGenreByPriorityOperationCompleted);
            }
            // Queues the five values with the cached delegate.
            this.InvokeAsync("getIndexOfArtistsForGenreByPriority", new object[] {
                        genreId,
                        priority,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getIndexOfArtistsForGenreByPriorityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the index call; nothing happens without a subscriber.
        /// </summary>
        private void OngetIndexOfArtistsForGenreByPriorityOperationCompleted(object arg) {
            if ((this.getIndexOfArtistsForGenreByPriorityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results in the index operation's args type.
                this.getIndexOfArtistsForGenreByPriorityCompleted(this, new getIndexOfArtistsForGenreByPriorityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged artist list with no genre or artist filter; the first parts are start and end.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getArtistsForNewReleasesReturn")]
        public LiteArtistMetadataList getArtistsForNewReleases(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Five positional values matching the signature.
            object[] results = this.Invoke("getArtistsForNewReleases", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the return part to the artist list type.
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of the paged new-release artist request.
        /// </summary>
        public System.IAsyncResult BegingetArtistsForNewReleases(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getArtistsForNewReleases", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request and surfaces its error, if any, as an exception.
        /// </summary>
        public LiteArtistMetadataList EndgetArtistsForNewReleases(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-state overload.
        /// </summary>
        public void getArtistsForNewReleasesAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getArtistsForNewReleasesAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based form; results come through getArtistsForNewReleasesCompleted.
        /// </summary>
        public void getArtistsForNewReleasesAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Caches the completion delegate.
            if ((this.getArtistsForNewReleasesOperationCompleted == null)) {
                this.getArtistsForNewReleasesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsForNewReleasesOperationCompleted);
            }
            // Queues the five values with the cached delegate and userState.
            this.InvokeAsync("getArtistsForNewReleases", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getArtistsForNewReleasesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted completion handler, ignored without subscribers.
        /// </summary>
        private void OngetArtistsForNewReleasesOperationCompleted(object arg) {
            if ((this.getArtistsForNewReleasesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes completion values through unchanged.
                this.getArtistsForNewReleasesCompleted(this, new getArtistsForNewReleasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged counterpart that takes only the three keys.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllArtistsForNewReleasesReturn")]
        public LiteArtistMetadataList getAllArtistsForNewReleases(string cobrandId, long filterRightsKey, string developerKey) {
            // The shortest request in this group: three positional values.
            object[] results = this.Invoke("getAllArtistsForNewReleases", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the return part to the artist list type.
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; collect the result with EndgetAllArtistsForNewReleases.
        /// </summary>
        public System.IAsyncResult BegingetAllArtistsForNewReleases(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllArtistsForNewReleases", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks for the result and rethrows any failure.
        /// </summary>
        public LiteArtistMetadataList EndgetAllArtistsForNewReleases(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-state shortcut.
        /// </summary>
        public void getAllArtistsForNewReleasesAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllArtistsForNewReleasesAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based form reporting through getAllArtistsForNewReleasesCompleted.
        /// </summary>
        public void getAllArtistsForNewReleasesAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Creates the delegate once and reuses it.
            if ((this.getAllArtistsForNewReleasesOperationCompleted == null)) {
                this.getAllArtistsForNewReleasesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllArtistsForNewReleasesOperationCompleted);
            }
            // Queues the three values with the cached delegate.
            this.InvokeAsync("getAllArtistsForNewReleases", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllArtistsForNewReleasesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler; no event without a subscriber.
        /// </summary>
        private void OngetAllArtistsForNewReleasesOperationCompleted(object arg) {
            if ((this.getAllArtistsForNewReleasesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards completion values into the typed args.
                this.getAllArtistsForNewReleasesCompleted(this, new getAllArtistsForNewReleasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Album list for one artist, read from the getAllNewReleasesForArtistReturn part.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllNewReleasesForArtistReturn")]
        public LiteAlbumMetadataList getAllNewReleasesForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // Four positional values in signature order.
            object[] results = this.Invoke("getAllNewReleasesForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the return part to the album list type.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of the artist new-release request.
        /// </summary>
        public System.IAsyncResult BegingetAllNewReleasesForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllNewReleasesForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and rethrows any error it raised.
        /// </summary>
        public LiteAlbumMetadataList EndgetAllNewReleasesForArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Null-state overload.
        /// </summary>
        public void getAllNewReleasesForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllNewReleasesForArtistAsync(artistId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based form; the album list arrives through getAllNewReleasesForArtistCompleted.
        /// </summary>
        public void getAllNewReleasesForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Builds the completion delegate on first use.
            if ((this.getAllNewReleasesForArtistOperationCompleted == null)) {
                this.getAllNewReleasesForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllNewReleasesForArtistOperationCompleted);
            }
            // Queues the four values with the cached delegate and userState.
            this.InvokeAsync("getAllNewReleasesForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllNewReleasesForArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler; dropped when nobody is subscribed.
        /// </summary>
        private void OngetAllNewReleasesForArtistOperationCompleted(object arg) {
            if ((this.getAllNewReleasesForArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps results, error, cancel flag and state unchanged in the typed args.
                this.getAllNewReleasesForArtistCompleted(this, new getAllNewReleasesForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
