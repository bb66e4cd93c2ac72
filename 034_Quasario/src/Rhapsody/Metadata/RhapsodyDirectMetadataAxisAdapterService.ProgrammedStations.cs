/*
 * Wraps the remote metadata service's operations for programmed stations, playlist tracks and an
 * artist's top albums as client calls on a SOAP proxy, with each operation offered in three
 * calling styles. The blocking method passes its name and an argument array to Invoke, which
 * serializes an RPC-encoded request, waits for the reply and returns the decoded values; element
 * zero is the result. The Begin/End pair splits that same exchange across the IAsyncResult
 * pattern. The Async overloads use event-based completion: a per-operation SendOrPostCallback
 * field is created on first use and routes the finished call into the matching Completed event.
 * All three styles share the connection settings, such as Url, held by the base class.
 */
namespace Quasario.Rhapsody.Metadata {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// RPC style wraps the request and the response in elements in the given namespace and
        /// SOAP-encodes each parameter under its own name. The return attribute names the response
        /// element the result is read from, so it has to match what the service sends, or the reply
        /// will not map onto the return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllProgrammedStationsReturn")]
        public StationMetadataList getAllProgrammedStations(string cobrandId, long filterRightsKey, string developerKey) {
            // Invoke looks up this method's SOAP metadata by the string name, so the string must
            // stay equal to the C# method name. The array order must follow the parameter order,
            // because values are matched to parameters by position. Faults from the service and
            // transport errors surface here as exceptions; nothing is caught.
            object[] results = this.Invoke("getAllProgrammedStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Element zero holds the return value, and any out or ref parameters would follow it;
            // this operation has none. A null decoded value passes through the cast as null, while
            // a value of another type would throw InvalidCastException.
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns at once. The callback runs when the
        /// response or an error arrives, and asyncState is carried on the returned IAsyncResult.
        /// This method has no SOAP attribute of its own, so it depends on the blocking method's
        /// metadata through the name string.
        /// </summary>
        public System.IAsyncResult BegingetAllProgrammedStations(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProgrammedStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by BegingetAllProgrammedStations. EndInvoke
        /// blocks until the call finishes and rethrows any transport or SOAP fault here, not inside
        /// the callback. The cast behaves as in the blocking method.
        /// </summary>
        public StationMetadataList EndgetAllProgrammedStations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Passes a null user state, so in the Completed handler this call cannot be told apart by
        /// UserState from other calls made with a null state.
        /// </summary>
        public void getAllProgrammedStationsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllProgrammedStationsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getAllProgrammedStationsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is built on the first async call of this operation and then reused.
            // Every later call shares that one instance, which points at
            // OngetAllProgrammedStationsOperationCompleted.
            if ((this.getAllProgrammedStationsOperationCompleted == null)) {
                this.getAllProgrammedStationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllProgrammedStationsOperationCompleted);
            }
            // InvokeAsync returns immediately. When the call ends, the callback is posted through
            // the synchronization context that was current at this call; in a Windows Forms app,
            // for example, that is the UI thread. userState comes back in the event args and is
            // also the key CancelAsync takes.
            this.InvokeAsync("getAllProgrammedStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllProgrammedStationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion object from the base class and rewraps it in this operation's
        /// own event args type, with this proxy as the sender.
        /// </summary>
        private void OngetAllProgrammedStationsOperationCompleted(object arg) {
            // When getAllProgrammedStationsCompleted is null the completion, including any error, is discarded silently. The
            // request itself still ran.
            if ((this.getAllProgrammedStationsCompleted != null)) {
                // The cast holds because InvokeAsync hands the callback it was given an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded even when Error is set or Cancelled is true. Guarding
                // access to the result in those cases is left to the event args type; this method
                // does not check either flag.
                this.getAllProgrammedStationsCompleted(this, new getAllProgrammedStationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same RPC binding as the station list call, but the return is read from its own response
        /// element and decoded as an AlphaIndex instead of a StationMetadataList.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfAllProgrammedStationsReturn")]
        public AlphaIndex getIndexOfAllProgrammedStations(string cobrandId, long filterRightsKey, string developerKey) {
            // The name string again has to match the method name, because the Begin and Async
            // variants below reuse it to find this method's metadata. The three arguments keep the
            // signature order: cobrandId, then the boxed long filterRightsKey, then developerKey.
            object[] results = this.Invoke("getIndexOfAllProgrammedStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // A null index from the service reaches the caller as null; a response of an
            // unexpected type throws InvalidCastException here.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the index request. The returned IAsyncResult must later be passed
        /// to EndgetIndexOfAllProgrammedStations to collect the result or the error.
        /// </summary>
        public System.IAsyncResult BegingetIndexOfAllProgrammedStations(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getIndexOfAllProgrammedStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the call is still running, and rethrows any fault raised while the request was
        /// in flight.
        /// </summary>
        public AlphaIndex EndgetIndexOfAllProgrammedStations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getIndexOfAllProgrammedStationsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getIndexOfAllProgrammedStationsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getIndexOfAllProgrammedStationsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Built once, then reused for every later async index request on this proxy instance.
            if ((this.getIndexOfAllProgrammedStationsOperationCompleted == null)) {
                this.getIndexOfAllProgrammedStationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfAllProgrammedStationsOperationCompleted);
            }
            // The completion is marshalled to the caller's synchronization context, and userState
            // is echoed back through the Completed event.
            this.InvokeAsync("getIndexOfAllProgrammedStations", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getIndexOfAllProgrammedStationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class's completion object into this operation's event args, so
        /// handlers receive an AlphaIndex-specific wrapper.
        /// </summary>
        private void OngetIndexOfAllProgrammedStationsOperationCompleted(object arg) {
            // When getIndexOfAllProgrammedStationsCompleted is null the completion result is dropped.
            if ((this.getIndexOfAllProgrammedStationsCompleted != null)) {
                // The cast relies on InvokeAsync passing an InvokeCompletedEventArgs to this
                // callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and cancellation travel with the results rather than being thrown, so a
                // handler has to check them itself.
                this.getIndexOfAllProgrammedStationsCompleted(this, new getIndexOfAllProgrammedStationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Genre-scoped variant of the full station list. genreId is placed first in both the
        /// signature and the encoded request.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllProgrammedStationsForGenreReturn")]
        public StationMetadataList getAllProgrammedStationsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // genreId is sent as given; a null or empty value is not checked here, and how it is
            // treated is up to the service. The order genreId, cobrandId, filterRightsKey,
            // developerKey must match the signature.
            object[] results = this.Invoke("getAllProgrammedStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Same result handling as the unscoped list: element zero is cast to
            // StationMetadataList, and null passes through.
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Starts the genre-scoped request asynchronously. callback and asyncState come after the
        /// four service arguments and are not sent to the service.
        /// </summary>
        public System.IAsyncResult BegingetAllProgrammedStationsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProgrammedStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call started by BegingetAllProgrammedStationsForGenre, blocking until it is
        /// done and rethrowing any fault.
        /// </summary>
        public StationMetadataList EndgetAllProgrammedStationsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getAllProgrammedStationsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllProgrammedStationsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getAllProgrammedStationsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback delegate for this operation is created once and stored, so repeated
            // calls add no new delegates.
            if ((this.getAllProgrammedStationsForGenreOperationCompleted == null)) {
                this.getAllProgrammedStationsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllProgrammedStationsForGenreOperationCompleted);
            }
            // Returns at once; the result reaches handlers through
            // getAllProgrammedStationsForGenreCompleted on the caller's synchronization context.
            this.InvokeAsync("getAllProgrammedStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllProgrammedStationsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the genre-scoped station list event.
        /// </summary>
        private void OngetAllProgrammedStationsForGenreOperationCompleted(object arg) {
            // When getAllProgrammedStationsForGenreCompleted is null the completion result is dropped.
            if ((this.getAllProgrammedStationsForGenreCompleted != null)) {
                // The cast relies on the base class passing an InvokeCompletedEventArgs to
                // callbacks registered through InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four completion values are passed on unchanged; this method raises no
                // exception for a failed call.
                this.getAllProgrammedStationsForGenreCompleted(this, new getAllProgrammedStationsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged form of the genre-scoped list. start and end are extra int arguments, placed
        /// between genreId and cobrandId in both the signature and the wire order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProgrammedStationsForGenreReturn")]
        public StationMetadataList getProgrammedStationsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // start and end are boxed as int and sent as two separate parameters. Nothing here
            // checks that start is at most end or that either is non-negative, so, for example,
            // start 10 with end 5 reaches the service unchanged.
            object[] results = this.Invoke("getProgrammedStationsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Element zero is cast to StationMetadataList; how much of the requested range it
            // holds depends on the service's reply.
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Same six arguments in the same order as the blocking call, followed by the callback and
        /// state, which stay on the client.
        /// </summary>
        public System.IAsyncResult BegingetProgrammedStationsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProgrammedStationsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the paged request completes and rethrows any fault from it.
        /// </summary>
        public StationMetadataList EndgetProgrammedStationsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getProgrammedStationsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getProgrammedStationsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getProgrammedStationsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is created lazily on the first paged async call and reused for all
            // later ones.
            if ((this.getProgrammedStationsForGenreOperationCompleted == null)) {
                this.getProgrammedStationsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProgrammedStationsForGenreOperationCompleted);
            }
            // The argument order here must match the blocking method's parameters, because the
            // base class encodes them by position against that method's metadata.
            this.InvokeAsync("getProgrammedStationsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getProgrammedStationsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the paged genre station event.
        /// </summary>
        private void OngetProgrammedStationsForGenreOperationCompleted(object arg) {
            // When getProgrammedStationsForGenreCompleted is null the completion result is dropped.
            if ((this.getProgrammedStationsForGenreCompleted != null)) {
                // The cast relies on the base class always handing this callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, error, cancel flag and user state are forwarded together, leaving the
                // handler to decide how to treat a failed page.
                this.getProgrammedStationsForGenreCompleted(this, new getProgrammedStationsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Index form of the genre-scoped station query; its response element is read as an
        /// AlphaIndex.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfAllProgrammedStationsForGenreReturn")]
        public AlphaIndex getIndexOfAllProgrammedStationsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Four arguments, with genreId first. The operation name string links this call to the
            // SOAP metadata declared on this method.
            object[] results = this.Invoke("getIndexOfAllProgrammedStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // A null decoded index is returned as null rather than raising an error.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of the genre index request; the result is collected with
        /// EndgetIndexOfAllProgrammedStationsForGenre.
        /// </summary>
        public System.IAsyncResult BegingetIndexOfAllProgrammedStationsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getIndexOfAllProgrammedStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits for completion and rethrows any error from the request before the cast
        /// runs.
        /// </summary>
        public AlphaIndex EndgetIndexOfAllProgrammedStationsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getIndexOfAllProgrammedStationsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getIndexOfAllProgrammedStationsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getIndexOfAllProgrammedStationsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Created once per proxy instance and reused for all genre index async calls.
            if ((this.getIndexOfAllProgrammedStationsForGenreOperationCompleted == null)) {
                this.getIndexOfAllProgrammedStationsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfAllProgrammedStationsForGenreOperationCompleted);
            }
            // Completion is posted back to the synchronization context captured at this call.
            this.InvokeAsync("getIndexOfAllProgrammedStationsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getIndexOfAllProgrammedStationsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the genre index event.
        /// </summary>
        private void OngetIndexOfAllProgrammedStationsForGenreOperationCompleted(object arg) {
            // When getIndexOfAllProgrammedStationsForGenreCompleted is null the completion result is dropped.
            if ((this.getIndexOfAllProgrammedStationsForGenreCompleted != null)) {
                // Cast to the base class completion type before its fields are copied.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A failed call reaches the handler through Error and is never thrown from here.
                this.getIndexOfAllProgrammedStationsForGenreCompleted(this, new getIndexOfAllProgrammedStationsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Multi-genre form of the full station list. genreIds is a string array, so it is encoded
        /// as one SOAP array parameter, not as separate values.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllProgrammedStationsForGenresReturn")]
        public StationMetadataList getAllProgrammedStationsForGenres(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey) {
            // The array reference is passed as is. A null or empty array is not checked here and
            // is sent as given, and duplicate IDs in it are not removed.
            object[] results = this.Invoke("getAllProgrammedStationsForGenres", new object[] {
                        genreIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Element zero is cast to StationMetadataList, as for the single-genre call.
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Starts the multi-genre request without blocking. The array should not be changed until
        /// the call ends, because serialization may happen after this method returns.
        /// </summary>
        public System.IAsyncResult BegingetAllProgrammedStationsForGenres(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProgrammedStationsForGenres", new object[] {
                        genreIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the multi-genre call and rethrows any fault from it.
        /// </summary>
        public StationMetadataList EndgetAllProgrammedStationsForGenres(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getAllProgrammedStationsForGenresAsync(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllProgrammedStationsForGenresAsync(genreIds, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getAllProgrammedStationsForGenresAsync(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is created on the first call and then shared.
            if ((this.getAllProgrammedStationsForGenresOperationCompleted == null)) {
                this.getAllProgrammedStationsForGenresOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllProgrammedStationsForGenresOperationCompleted);
            }
            // The genreIds array is handed to the base class along with the other arguments and
            // serialized there.
            this.InvokeAsync("getAllProgrammedStationsForGenres", new object[] {
                        genreIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllProgrammedStationsForGenresOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the multi-genre list event.
        /// </summary>
        private void OngetAllProgrammedStationsForGenresOperationCompleted(object arg) {
            // When getAllProgrammedStationsForGenresCompleted is null the completion result is dropped.
            if ((this.getAllProgrammedStationsForGenresCompleted != null)) {
                // The base class passes InvokeCompletedEventArgs, which makes this cast valid.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwarded unchanged, including any Error raised during the request.
                this.getAllProgrammedStationsForGenresCompleted(this, new getAllProgrammedStationsForGenresCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged multi-genre list. Its arguments are genreIds, start, end, cobrandId,
        /// filterRightsKey, developerKey, in that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProgrammedStationsForGenresReturn")]
        public StationMetadataList getProgrammedStationsForGenres(string[] genreIds, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The start and end bounds are not validated here; an empty genreIds array combined
            // with any range is still sent.
            object[] results = this.Invoke("getProgrammedStationsForGenres", new object[] {
                        genreIds,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the decoded page as a StationMetadataList, or null if the service decoded to
            // null.
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form with the same six service arguments, followed by the client-side
        /// callback and state.
        /// </summary>
        public System.IAsyncResult BegingetProgrammedStationsForGenres(string[] genreIds, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProgrammedStationsForGenres", new object[] {
                        genreIds,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the paged multi-genre call finishes and rethrows its errors.
        /// </summary>
        public StationMetadataList EndgetProgrammedStationsForGenres(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getProgrammedStationsForGenresAsync(string[] genreIds, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getProgrammedStationsForGenresAsync(genreIds, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getProgrammedStationsForGenresAsync(string[] genreIds, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily created and reused, like the other operation callbacks.
            if ((this.getProgrammedStationsForGenresOperationCompleted == null)) {
                this.getProgrammedStationsForGenresOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProgrammedStationsForGenresOperationCompleted);
            }
            // Position in this array determines which parameter each value fills on the wire.
            this.InvokeAsync("getProgrammedStationsForGenres", new object[] {
                        genreIds,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getProgrammedStationsForGenresOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the paged multi-genre event.
        /// </summary>
        private void OngetProgrammedStationsForGenresOperationCompleted(object arg) {
            // When getProgrammedStationsForGenresCompleted is null the completion result is dropped.
            if ((this.getProgrammedStationsForGenresCompleted != null)) {
                // Safe to cast here because InvokeAsync supplies an InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes on results and error state together; no exception is raised from this
                // callback.
                this.getProgrammedStationsForGenresCompleted(this, new getProgrammedStationsForGenresCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Index form of the multi-genre query, read from its own response element as an
        /// AlphaIndex.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfAllProgrammedStationsForGenresReturn")]
        public AlphaIndex getIndexOfAllProgrammedStationsForGenres(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey) {
            // The four arguments follow the signature order, with the genre array first.
            object[] results = this.Invoke("getIndexOfAllProgrammedStationsForGenres", new object[] {
                        genreIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Cast of element zero; a null index is returned as null.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Starts the multi-genre index call asynchronously.
        /// </summary>
        public System.IAsyncResult BegingetIndexOfAllProgrammedStationsForGenres(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getIndexOfAllProgrammedStationsForGenres", new object[] {
                        genreIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes that call, rethrowing any fault before the cast.
        /// </summary>
        public AlphaIndex EndgetIndexOfAllProgrammedStationsForGenres(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlphaIndex)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getIndexOfAllProgrammedStationsForGenresAsync(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey) {
            this.getIndexOfAllProgrammedStationsForGenresAsync(genreIds, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getIndexOfAllProgrammedStationsForGenresAsync(string[] genreIds, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback is created once and reused.
            if ((this.getIndexOfAllProgrammedStationsForGenresOperationCompleted == null)) {
                this.getIndexOfAllProgrammedStationsForGenresOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfAllProgrammedStationsForGenresOperationCompleted);
            }
            // The result is delivered on the caller's synchronization context through
            // getIndexOfAllProgrammedStationsForGenresCompleted.
            this.InvokeAsync("getIndexOfAllProgrammedStationsForGenres", new object[] {
                        genreIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getIndexOfAllProgrammedStationsForGenresOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the multi-genre index event.
        /// </summary>
        private void OngetIndexOfAllProgrammedStationsForGenresOperationCompleted(object arg) {
            // When getIndexOfAllProgrammedStationsForGenresCompleted is null the completion result is dropped.
            if ((this.getIndexOfAllProgrammedStationsForGenresCompleted != null)) {
                // Cast to the base class completion type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The user state supplied at the call is echoed back so the handler can match the
                // reply to its request.
                this.getIndexOfAllProgrammedStationsForGenresCompleted(this, new getIndexOfAllProgrammedStationsForGenresCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged track listing for one playlist. Its result is read as a LiteTrackMetadataList, not
        /// as station metadata.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTracksForPlaylistReturn")]
        public LiteTrackMetadataList getTracksForPlaylist(string playlistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // playlistId comes first, then the start and end bounds, which are passed on
            // unchecked.
            object[] results = this.Invoke("getTracksForPlaylist", new object[] {
                        playlistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Element zero is cast to LiteTrackMetadataList; a null list passes through as null.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Begins the paged playlist track request; it is completed with EndgetTracksForPlaylist.
        /// </summary>
        public System.IAsyncResult BegingetTracksForPlaylist(string playlistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTracksForPlaylist", new object[] {
                        playlistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the track page arrives and rethrows any fault.
        /// </summary>
        public LiteTrackMetadataList EndgetTracksForPlaylist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getTracksForPlaylistAsync(string playlistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTracksForPlaylistAsync(playlistId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getTracksForPlaylistAsync(string playlistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is created on the first call and reused for all later playlist page
            // requests.
            if ((this.getTracksForPlaylistOperationCompleted == null)) {
                this.getTracksForPlaylistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTracksForPlaylistOperationCompleted);
            }
            // Same six-argument order as the blocking method, which is required for positional
            // encoding.
            this.InvokeAsync("getTracksForPlaylist", new object[] {
                        playlistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTracksForPlaylistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the playlist track event.
        /// </summary>
        private void OngetTracksForPlaylistOperationCompleted(object arg) {
            // When getTracksForPlaylistCompleted is null the completion result is dropped.
            if ((this.getTracksForPlaylistCompleted != null)) {
                // Cast to the base class completion type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results and error state are forwarded together.
                this.getTracksForPlaylistCompleted(this, new getTracksForPlaylistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged track listing for a playlist. It takes no start or end, so the service decides
        /// how many tracks to return.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTracksForPlaylistReturn")]
        public LiteTrackMetadataList getAllTracksForPlaylist(string playlistId, string cobrandId, long filterRightsKey, string developerKey) {
            // Four arguments, with playlistId first, encoded in signature order.
            object[] results = this.Invoke("getAllTracksForPlaylist", new object[] {
                        playlistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The track list, or null, is taken from element zero.
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of the full playlist track request.
        /// </summary>
        public System.IAsyncResult BegingetAllTracksForPlaylist(string playlistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTracksForPlaylist", new object[] {
                        playlistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for that request and rethrows any fault.
        /// </summary>
        public LiteTrackMetadataList EndgetAllTracksForPlaylist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteTrackMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getAllTracksForPlaylistAsync(string playlistId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTracksForPlaylistAsync(playlistId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getAllTracksForPlaylistAsync(string playlistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback is created once per proxy instance.
            if ((this.getAllTracksForPlaylistOperationCompleted == null)) {
                this.getAllTracksForPlaylistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTracksForPlaylistOperationCompleted);
            }
            // Completion is posted to the caller's synchronization context.
            this.InvokeAsync("getAllTracksForPlaylist", new object[] {
                        playlistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTracksForPlaylistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the full playlist track event.
        /// </summary>
        private void OngetAllTracksForPlaylistOperationCompleted(object arg) {
            // When getAllTracksForPlaylistCompleted is null the completion result is dropped.
            if ((this.getAllTracksForPlaylistCompleted != null)) {
                // Cast to the base class completion type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwarded unchanged to the handler.
                this.getAllTracksForPlaylistCompleted(this, new getAllTracksForPlaylistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged listing of an artist's top albums, read as a LiteAlbumMetadataList.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopAlbumsForArtistReturn")]
        public LiteAlbumMetadataList getTopAlbumsForArtist(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // artistId, then start and end; the bounds are sent without validation.
            object[] results = this.Invoke("getTopAlbumsForArtist", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Element zero is cast to LiteAlbumMetadataList; a null result is returned as null.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Begins the album page request without blocking.
        /// </summary>
        public System.IAsyncResult BegingetTopAlbumsForArtist(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTopAlbumsForArtist", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the album page arrives and rethrows any fault.
        /// </summary>
        public LiteAlbumMetadataList EndgetTopAlbumsForArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void getTopAlbumsForArtistAsync(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTopAlbumsForArtistAsync(artistId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getTopAlbumsForArtistAsync(string artistId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback is lazily created and then reused.
            if ((this.getTopAlbumsForArtistOperationCompleted == null)) {
                this.getTopAlbumsForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopAlbumsForArtistOperationCompleted);
            }
            // Argument positions must match the blocking method's parameters.
            this.InvokeAsync("getTopAlbumsForArtist", new object[] {
                        artistId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopAlbumsForArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Rewraps the base class completion for the top albums event.
        /// </summary>
        private void OngetTopAlbumsForArtistOperationCompleted(object arg) {
            // When getTopAlbumsForArtistCompleted is null the completion result is dropped.
            if ((this.getTopAlbumsForArtistCompleted != null)) {
                // Cast to the base class completion type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Delivers results, error, cancel flag and user state to the handler unchanged.
                this.getTopAlbumsForArtistCompleted(this, new getTopAlbumsForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
