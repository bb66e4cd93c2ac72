namespace Quasario.Rhapsody.Metadata {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Starts the getAllTopPlaylistsForGenre request without blocking and returns the
        /// IAsyncResult that EndgetAllTopPlaylistsForGenre later needs; callback runs when the
        /// response is in, and asyncState comes back as that IAsyncResult's AsyncState.
        /// </summary>
        public System.IAsyncResult BegingetAllTopPlaylistsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // The name string selects the proxy method called getAllTopPlaylistsForGenre, whose
            // parameter list decides how the array is serialized. The order genreId, cobrandId,
            // filterRightsKey, developerKey must therefore match that method, and it differs from
            // the user operations, which put developerKey before cobrandId.
            return this.BeginInvoke("getAllTopPlaylistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BegingetAllTopPlaylistsForGenre. It blocks if the response
        /// has not arrived yet, and a failure of the call, such as a SOAP fault, surfaces here as
        /// an exception rather than in the Begin call.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllTopPlaylistsForGenre(System.IAsyncResult asyncResult) {
            // results holds the deserialized return values; this operation has no out or ref
            // parameters, so only index 0 is read.
            object[] results = this.EndInvoke(asyncResult);
            // A missing or nil return element yields null here; a value of any other type throws
            // InvalidCastException.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand for the overload below with a null userState, so the completed event args
        /// carry a null UserState and overlapping calls cannot be told apart by it.
        /// </summary>
        public void getAllTopPlaylistsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopPlaylistsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Returns at once; the outcome arrives later through
        /// OngetAllTopPlaylistsForGenreOperationCompleted. A non-null userState that matches a call
        /// still pending on this proxy makes InvokeAsync throw, so overlapping calls each need
        /// their own state object.
        /// </summary>
        public void getAllTopPlaylistsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is built on the first asynchronous call of this operation and cached in
            // the field, so later calls reuse it instead of allocating a new one.
            if ((this.getAllTopPlaylistsForGenreOperationCompleted == null)) {
                this.getAllTopPlaylistsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopPlaylistsForGenreOperationCompleted);
            }
            // InvokeAsync sends the request in the background and posts the completion through the
            // SynchronizationContext current at this call, so a handler attached on a UI thread
            // runs back on that thread.
            this.InvokeAsync("getAllTopPlaylistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopPlaylistsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Takes the completion as a plain object because SendOrPostCallback only passes object,
        /// and re-raises it as the operation's own event.
        /// </summary>
        private void OngetAllTopPlaylistsForGenreOperationCompleted(object arg) {
            // When getAllTopPlaylistsForGenreCompleted is null the completion is dropped, so a result or error from this call is
            // silently lost.
            if ((this.getAllTopPlaylistsForGenreCompleted != null)) {
                // The cast holds because this method is reached through the delegate that
                // getAllTopPlaylistsForGenreAsync gives InvokeAsync, and InvokeAsync supplies an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // invokeArgs.Error is passed on rather than thrown, so a failed call still reaches
                // getAllTopPlaylistsForGenreCompleted.
                this.getAllTopPlaylistsForGenreCompleted(this, new getAllTopPlaylistsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The empty first argument sends an empty SOAPAction, and request and response elements
        /// use RPC style in urn:rhapsodydirectmetadata. The return attribute names
        /// getTopPlaylistsForUserReturn as the response element the deserializer looks for.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopPlaylistsForUserReturn")]
        public LitePlaylistMetadataList getTopPlaylistsForUser(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            // Blocks until the reply is read or the proxy's Timeout runs out, and throws on faults
            // or transport errors. For getTopPlaylistsForUser("u", 0, 9, k, c, 5), the body
            // carries userName, start, end, developerKey, cobrandId and filterRightsKey in that
            // order. start and end are sent as given, with no range check on this side.
            object[] results = this.Invoke("getTopPlaylistsForUser", new object[] {
                        userName,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The single return value sits at index 0, which is read from the
            // getTopPlaylistsForUserReturn element.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Same request as getTopPlaylistsForUser without blocking. Finish it with
        /// EndgetTopPlaylistsForUser on the returned IAsyncResult, either from callback or after
        /// waiting on its AsyncWaitHandle.
        /// </summary>
        public System.IAsyncResult BegingetTopPlaylistsForUser(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            // The array must stay in step with getTopPlaylistsForUser's parameter list, because
            // the name string resolves to that method.
            return this.BeginInvoke("getTopPlaylistsForUser", new object[] {
                        userName,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Expects the IAsyncResult returned by BegingetTopPlaylistsForUser. It blocks while the
        /// call is still running and rethrows any failure of the call.
        /// </summary>
        public LitePlaylistMetadataList EndgetTopPlaylistsForUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Null if the service sent no return value; any other type throws
            // InvalidCastException.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with userState null, which also skips the duplicate-state
        /// check InvokeAsync makes for non-null states.
        /// </summary>
        public void getTopPlaylistsForUserAsync(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            this.getTopPlaylistsForUserAsync(userName, start, end, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// The completion goes through OngetTopPlaylistsForUserOperationCompleted to getTopPlaylistsForUserCompleted, and is
        /// dropped when getTopPlaylistsForUserCompleted is null.
        /// </summary>
        public void getTopPlaylistsForUserAsync(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // The completion delegate is created once, on first use, and kept for the proxy's
            // lifetime.
            if ((this.getTopPlaylistsForUserOperationCompleted == null)) {
                this.getTopPlaylistsForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopPlaylistsForUserOperationCompleted);
            }
            // Several of these calls can be pending at once; the UserState on the completed args
            // is what ties each result back to its request.
            this.InvokeAsync("getTopPlaylistsForUser", new object[] {
                        userName,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getTopPlaylistsForUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// arg comes from InvokeAsync. Error and Cancelled are forwarded to getTopPlaylistsForUserCompleted, not thrown.
        /// </summary>
        private void OngetTopPlaylistsForUserOperationCompleted(object arg) {
            // When getTopPlaylistsForUserCompleted is null nothing is raised.
            if ((this.getTopPlaylistsForUserCompleted != null)) {
                // SendOrPostCallback only passes object, so arg is cast back to the
                // InvokeCompletedEventArgs that InvokeAsync produced.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler gets this proxy as sender, so one handler attached to several
                // proxies can tell which one finished.
                this.getTopPlaylistsForUserCompleted(this, new getTopPlaylistsForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged counterpart of getTopPlaylistsForUser: there is no start or end, so the request
        /// carries four values.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopPlaylistsForUserReturn")]
        public LitePlaylistMetadataList getAllTopPlaylistsForUser(string userName, string developerKey, string cobrandId, long filterRightsKey) {
            // userName, developerKey, cobrandId, filterRightsKey is the paged variant's order with
            // start and end removed.
            object[] results = this.Invoke("getAllTopPlaylistsForUser", new object[] {
                        userName,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Index 0 holds the list read from getAllTopPlaylistsForUserReturn, or null if the
            // element was empty.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of getAllTopPlaylistsForUser; pass the returned IAsyncResult to
        /// EndgetAllTopPlaylistsForUser to get the list.
        /// </summary>
        public System.IAsyncResult BegingetAllTopPlaylistsForUser(string userName, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopPlaylistsForUser", new object[] {
                        userName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the call is unfinished, and a fault or transport error from the call is thrown
        /// here rather than from the Begin method.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllTopPlaylistsForUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with a null userState for the overload below.
        /// </summary>
        public void getAllTopPlaylistsForUserAsync(string userName, string developerKey, string cobrandId, long filterRightsKey) {
            this.getAllTopPlaylistsForUserAsync(userName, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getAllTopPlaylistsForUserCompleted and is dropped when getAllTopPlaylistsForUserCompleted is null.
        /// </summary>
        public void getAllTopPlaylistsForUserAsync(string userName, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Cached on the first call of this operation; later calls reuse the same delegate.
            if ((this.getAllTopPlaylistsForUserOperationCompleted == null)) {
                this.getAllTopPlaylistsForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopPlaylistsForUserOperationCompleted);
            }
            // The reply is read off the calling thread, and the completion is posted back through
            // the context captured at this call.
            this.InvokeAsync("getAllTopPlaylistsForUser", new object[] {
                        userName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getAllTopPlaylistsForUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getAllTopPlaylistsForUserAsync. With no handler on
        /// getAllTopPlaylistsForUserCompleted, the result is discarded, and so is any Error.
        /// </summary>
        private void OngetAllTopPlaylistsForUserOperationCompleted(object arg) {
            if ((this.getAllTopPlaylistsForUserCompleted != null)) {
                // Cast back from the object parameter that SendOrPostCallback requires.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are forwarded, not thrown, so a handler has to check them
                // before it reads any result.
                this.getAllTopPlaylistsForUserCompleted(this, new getAllTopPlaylistsForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Paged and without a user, genre or category; in this file only this operation and
        /// getAllTopPlaylists take none of those filters.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTopPlaylistsReturn")]
        public LitePlaylistMetadataList getTopPlaylists(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // cobrandId, filterRightsKey and developerKey come after start and end, in that order.
            // For getTopPlaylists(0, 24, c, 3, k) the array is {0, 24, c, 3L, k}, with start and
            // end boxed as Int32 and filterRightsKey as Int64.
            object[] results = this.Invoke("getTopPlaylists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns what the server put in getTopPlaylistsReturn, which may be null.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request as getTopPlaylists in the background; asyncState is carried
        /// through unchanged for callback to read.
        /// </summary>
        public System.IAsyncResult BegingetTopPlaylists(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // The array must mirror getTopPlaylists, because the name string resolves to that
            // method's parameter list.
            return this.BeginInvoke("getTopPlaylists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from BegingetTopPlaylists; it blocks until the reply is
        /// read and rethrows any failure.
        /// </summary>
        public LitePlaylistMetadataList EndgetTopPlaylists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with userState null.
        /// </summary>
        public void getTopPlaylistsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getTopPlaylistsAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getTopPlaylistsCompleted and is dropped when getTopPlaylistsCompleted is null.
        /// </summary>
        public void getTopPlaylistsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Built on the first asynchronous call and reused afterwards.
            if ((this.getTopPlaylistsOperationCompleted == null)) {
                this.getTopPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTopPlaylistsOperationCompleted);
            }
            // The entries must keep getTopPlaylists' parameter order; a swapped pair of strings
            // such as cobrandId and developerKey would still serialize without error.
            this.InvokeAsync("getTopPlaylists", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getTopPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getTopPlaylistsAsync, reached through the cached delegate.
        /// </summary>
        private void OngetTopPlaylistsOperationCompleted(object arg) {
            if ((this.getTopPlaylistsCompleted != null)) {
                // Cast back from the object that SendOrPostCallback passes.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // This proxy is passed as sender; Results, Error, Cancelled and UserState are
                // handed to the wrapper unchanged.
                this.getTopPlaylistsCompleted(this, new getTopPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This has the smallest argument list in the file, cobrandId, filterRightsKey and
        /// developerKey, and it has no paging.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllTopPlaylistsReturn")]
        public LitePlaylistMetadataList getAllTopPlaylists(string cobrandId, long filterRightsKey, string developerKey) {
            // The order must match getAllTopPlaylists' own parameters, which are also the last
            // three of getTopPlaylists.
            object[] results = this.Invoke("getAllTopPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Index 0 holds the list read from getAllTopPlaylistsReturn.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of getAllTopPlaylists; the list is obtained from
        /// EndgetAllTopPlaylists.
        /// </summary>
        public System.IAsyncResult BegingetAllTopPlaylists(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllTopPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the call has not finished yet and rethrows any failure of the call.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllTopPlaylists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with a null userState.
        /// </summary>
        public void getAllTopPlaylistsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllTopPlaylistsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getAllTopPlaylistsCompleted and is dropped when getAllTopPlaylistsCompleted is null.
        /// </summary>
        public void getAllTopPlaylistsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily created completion delegate for this operation.
            if ((this.getAllTopPlaylistsOperationCompleted == null)) {
                this.getAllTopPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTopPlaylistsOperationCompleted);
            }
            // Queued through InvokeAsync, so the response arrives later on
            // getAllTopPlaylistsCompleted with the given userState.
            this.InvokeAsync("getAllTopPlaylists", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllTopPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the getAllTopPlaylists call finishes, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void OngetAllTopPlaylistsOperationCompleted(object arg) {
            if ((this.getAllTopPlaylistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A failed or cancelled call still reaches the handler, with Error or Cancelled
                // set on the args.
                this.getAllTopPlaylistsCompleted(this, new getAllTopPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same argument shape and order as getTopPlaylistsForUser, with developerKey ahead of
        /// cobrandId; only the operation name and return element differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaylistsJustAddedForUserReturn")]
        public LitePlaylistMetadataList getPlaylistsJustAddedForUser(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            // userName, start, end, developerKey, cobrandId, filterRightsKey must follow this
            // method's parameter order; start and end are not checked here.
            object[] results = this.Invoke("getPlaylistsJustAddedForUser", new object[] {
                        userName,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The returned list comes from getPlaylistsJustAddedForUserReturn and can be null.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Background form of getPlaylistsJustAddedForUser; the IAsyncResult is needed later by
        /// EndgetPlaylistsJustAddedForUser.
        /// </summary>
        public System.IAsyncResult BegingetPlaylistsJustAddedForUser(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            // This array must match the synchronous method's array entry for entry.
            return this.BeginInvoke("getPlaylistsJustAddedForUser", new object[] {
                        userName,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply is in, and a fault from the service is thrown here.
        /// </summary>
        public LitePlaylistMetadataList EndgetPlaylistsJustAddedForUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with a null userState.
        /// </summary>
        public void getPlaylistsJustAddedForUserAsync(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey) {
            this.getPlaylistsJustAddedForUserAsync(userName, start, end, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getPlaylistsJustAddedForUserCompleted and is dropped when getPlaylistsJustAddedForUserCompleted is null.
        /// </summary>
        public void getPlaylistsJustAddedForUserAsync(string userName, int start, int end, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // The completion delegate is created once and reused.
            if ((this.getPlaylistsJustAddedForUserOperationCompleted == null)) {
                this.getPlaylistsJustAddedForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaylistsJustAddedForUserOperationCompleted);
            }
            // The user-based order keeps developerKey before cobrandId, unlike the genre and
            // category operations.
            this.InvokeAsync("getPlaylistsJustAddedForUser", new object[] {
                        userName,
                        start,
                        end,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getPlaylistsJustAddedForUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getPlaylistsJustAddedForUserAsync.
        /// </summary>
        private void OngetPlaylistsJustAddedForUserOperationCompleted(object arg) {
            if ((this.getPlaylistsJustAddedForUserCompleted != null)) {
                // Cast back from the object that SendOrPostCallback passes.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy; the four fields of invokeArgs are passed unchanged to
                // the wrapper.
                this.getPlaylistsJustAddedForUserCompleted(this, new getPlaylistsJustAddedForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged counterpart of getPlaylistsJustAddedForUser, with four arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllPlaylistsJustAddedForUserReturn")]
        public LitePlaylistMetadataList getAllPlaylistsJustAddedForUser(string userName, string developerKey, string cobrandId, long filterRightsKey) {
            // The order is the paged variant's with start and end removed.
            object[] results = this.Invoke("getAllPlaylistsJustAddedForUser", new object[] {
                        userName,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Index 0 is read from the getAllPlaylistsJustAddedForUserReturn element.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form; finish it with EndgetAllPlaylistsJustAddedForUser.
        /// </summary>
        public System.IAsyncResult BegingetAllPlaylistsJustAddedForUser(string userName, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllPlaylistsJustAddedForUser", new object[] {
                        userName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Expects the matching IAsyncResult; it blocks if the call is unfinished and rethrows its
        /// failure.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllPlaylistsJustAddedForUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with userState null.
        /// </summary>
        public void getAllPlaylistsJustAddedForUserAsync(string userName, string developerKey, string cobrandId, long filterRightsKey) {
            this.getAllPlaylistsJustAddedForUserAsync(userName, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getAllPlaylistsJustAddedForUserCompleted and is dropped when getAllPlaylistsJustAddedForUserCompleted is null.
        /// </summary>
        public void getAllPlaylistsJustAddedForUserAsync(string userName, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Created on first use and kept for later calls.
            if ((this.getAllPlaylistsJustAddedForUserOperationCompleted == null)) {
                this.getAllPlaylistsJustAddedForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllPlaylistsJustAddedForUserOperationCompleted);
            }
            // Completion arrives through the cached delegate on the context captured at this call.
            this.InvokeAsync("getAllPlaylistsJustAddedForUser", new object[] {
                        userName,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getAllPlaylistsJustAddedForUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getAllPlaylistsJustAddedForUserAsync.
        /// </summary>
        private void OngetAllPlaylistsJustAddedForUserOperationCompleted(object arg) {
            if ((this.getAllPlaylistsJustAddedForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled reach the handler as values on the args and are not thrown.
                this.getAllPlaylistsJustAddedForUserCompleted(this, new getAllPlaylistsJustAddedForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The genre and category operations put cobrandId, filterRightsKey and developerKey after
        /// start and end, as getTopPlaylists does.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaylistsJustAddedForGenreReturn")]
        public LitePlaylistMetadataList getPlaylistsJustAddedForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // For getPlaylistsJustAddedForGenre(g, 10, 19, c, 3, k) the array is {g, 10, 19, c,
            // 3L, k}, serialized in this method's parameter order.
            object[] results = this.Invoke("getPlaylistsJustAddedForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The list comes from getPlaylistsJustAddedForGenreReturn; it may be null.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Background form of getPlaylistsJustAddedForGenre; keep the IAsyncResult for
        /// EndgetPlaylistsJustAddedForGenre.
        /// </summary>
        public System.IAsyncResult BegingetPlaylistsJustAddedForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // The array has to stay identical in order to the synchronous method's.
            return this.BeginInvoke("getPlaylistsJustAddedForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until done and rethrows any failure of the call.
        /// </summary>
        public LitePlaylistMetadataList EndgetPlaylistsJustAddedForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with a null userState.
        /// </summary>
        public void getPlaylistsJustAddedForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getPlaylistsJustAddedForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getPlaylistsJustAddedForGenreCompleted and is dropped when getPlaylistsJustAddedForGenreCompleted is null.
        /// </summary>
        public void getPlaylistsJustAddedForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily built and cached completion delegate.
            if ((this.getPlaylistsJustAddedForGenreOperationCompleted == null)) {
                this.getPlaylistsJustAddedForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaylistsJustAddedForGenreOperationCompleted);
            }
            // InvokeAsync throws at once if a non-null userState is already in use by a pending
            // call on this proxy.
            this.InvokeAsync("getPlaylistsJustAddedForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getPlaylistsJustAddedForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getPlaylistsJustAddedForGenreAsync.
        /// </summary>
        private void OngetPlaylistsJustAddedForGenreOperationCompleted(object arg) {
            if ((this.getPlaylistsJustAddedForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives this proxy as sender together with the wrapped result,
                // error, cancel flag and state.
                this.getPlaylistsJustAddedForGenreCompleted(this, new getPlaylistsJustAddedForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged genre variant: genreId, cobrandId, filterRightsKey, developerKey, the same order
        /// as getAllTopPlaylistsForGenre.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllPlaylistsJustAddedForGenreReturn")]
        public LitePlaylistMetadataList getAllPlaylistsJustAddedForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // The order must follow this method's own parameters, because the name string resolves
            // to it.
            object[] results = this.Invoke("getAllPlaylistsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Index 0 is read from getAllPlaylistsJustAddedForGenreReturn.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form; pass the result to EndgetAllPlaylistsJustAddedForGenre.
        /// </summary>
        public System.IAsyncResult BegingetAllPlaylistsJustAddedForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllPlaylistsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks while the call is running and rethrows its failure.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllPlaylistsJustAddedForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with userState null.
        /// </summary>
        public void getAllPlaylistsJustAddedForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllPlaylistsJustAddedForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getAllPlaylistsJustAddedForGenreCompleted and is dropped when getAllPlaylistsJustAddedForGenreCompleted is null.
        /// </summary>
        public void getAllPlaylistsJustAddedForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The completion delegate is created on the first call only.
            if ((this.getAllPlaylistsJustAddedForGenreOperationCompleted == null)) {
                this.getAllPlaylistsJustAddedForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllPlaylistsJustAddedForGenreOperationCompleted);
            }
            // The response is parsed in the background and posted back through the captured
            // context.
            this.InvokeAsync("getAllPlaylistsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllPlaylistsJustAddedForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getAllPlaylistsJustAddedForGenreAsync.
        /// </summary>
        private void OngetAllPlaylistsJustAddedForGenreOperationCompleted(object arg) {
            if ((this.getAllPlaylistsJustAddedForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Failures arrive as Error on the args rather than as exceptions.
                this.getAllPlaylistsJustAddedForGenreCompleted(this, new getAllPlaylistsJustAddedForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The category operations take a category string where the genre operations take genreId;
        /// the rest of the argument list matches getPlaylistsJustAddedForGenre.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaylistsJustAddedForPlaylistCategoryReturn")]
        public LitePlaylistMetadataList getPlaylistsJustAddedForPlaylistCategory(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The array follows category, start, end, cobrandId, filterRightsKey, developerKey, as
            // in this method's parameter list.
            object[] results = this.Invoke("getPlaylistsJustAddedForPlaylistCategory", new object[] {
                        category,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns the list from getPlaylistsJustAddedForPlaylistCategoryReturn, or null.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Background form; finish it with EndgetPlaylistsJustAddedForPlaylistCategory.
        /// </summary>
        public System.IAsyncResult BegingetPlaylistsJustAddedForPlaylistCategory(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Must match the synchronous method's order entry for entry.
            return this.BeginInvoke("getPlaylistsJustAddedForPlaylistCategory", new object[] {
                        category,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply is in, and a fault is thrown here.
        /// </summary>
        public LitePlaylistMetadataList EndgetPlaylistsJustAddedForPlaylistCategory(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with a null userState.
        /// </summary>
        public void getPlaylistsJustAddedForPlaylistCategoryAsync(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getPlaylistsJustAddedForPlaylistCategoryAsync(category, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getPlaylistsJustAddedForPlaylistCategoryCompleted and is dropped when getPlaylistsJustAddedForPlaylistCategoryCompleted is null.
        /// </summary>
        public void getPlaylistsJustAddedForPlaylistCategoryAsync(string category, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The delegate is built once and cached.
            if ((this.getPlaylistsJustAddedForPlaylistCategoryOperationCompleted == null)) {
                this.getPlaylistsJustAddedForPlaylistCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaylistsJustAddedForPlaylistCategoryOperationCompleted);
            }
            // Overlapping calls each need a distinct userState, or no state at all.
            this.InvokeAsync("getPlaylistsJustAddedForPlaylistCategory", new object[] {
                        category,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getPlaylistsJustAddedForPlaylistCategoryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getPlaylistsJustAddedForPlaylistCategoryAsync.
        /// </summary>
        private void OngetPlaylistsJustAddedForPlaylistCategoryOperationCompleted(object arg) {
            if ((this.getPlaylistsJustAddedForPlaylistCategoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender is this proxy, and invokeArgs' fields are forwarded unchanged.
                this.getPlaylistsJustAddedForPlaylistCategoryCompleted(this, new getPlaylistsJustAddedForPlaylistCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged category variant with four arguments: category, cobrandId, filterRightsKey,
        /// developerKey.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllPlaylistsJustAddedForPlaylistCategoryReturn")]
        public LitePlaylistMetadataList getAllPlaylistsJustAddedForPlaylistCategory(string category, string cobrandId, long filterRightsKey, string developerKey) {
            // The order must match this method's parameter list.
            object[] results = this.Invoke("getAllPlaylistsJustAddedForPlaylistCategory", new object[] {
                        category,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Index 0 is read from getAllPlaylistsJustAddedForPlaylistCategoryReturn.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form; pass the IAsyncResult to
        /// EndgetAllPlaylistsJustAddedForPlaylistCategory.
        /// </summary>
        public System.IAsyncResult BegingetAllPlaylistsJustAddedForPlaylistCategory(string category, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllPlaylistsJustAddedForPlaylistCategory", new object[] {
                        category,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if unfinished and rethrows the call's failure.
        /// </summary>
        public LitePlaylistMetadataList EndgetAllPlaylistsJustAddedForPlaylistCategory(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Shorthand with userState null.
        /// </summary>
        public void getAllPlaylistsJustAddedForPlaylistCategoryAsync(string category, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllPlaylistsJustAddedForPlaylistCategoryAsync(category, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The completion is routed to getAllPlaylistsJustAddedForPlaylistCategoryCompleted and is dropped when getAllPlaylistsJustAddedForPlaylistCategoryCompleted is null.
        /// </summary>
        public void getAllPlaylistsJustAddedForPlaylistCategoryAsync(string category, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Created on the first asynchronous call of this operation and reused after that.
            if ((this.getAllPlaylistsJustAddedForPlaylistCategoryOperationCompleted == null)) {
                this.getAllPlaylistsJustAddedForPlaylistCategoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllPlaylistsJustAddedForPlaylistCategoryOperationCompleted);
            }
            // Returns at once; the reply arrives later through the cached delegate.
            this.InvokeAsync("getAllPlaylistsJustAddedForPlaylistCategory", new object[] {
                        category,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllPlaylistsJustAddedForPlaylistCategoryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion step for getAllPlaylistsJustAddedForPlaylistCategoryAsync.
        /// </summary>
        private void OngetAllPlaylistsJustAddedForPlaylistCategoryOperationCompleted(object arg) {
            if ((this.getAllPlaylistsJustAddedForPlaylistCategoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are handed to the handler rather than thrown.
                this.getAllPlaylistsJustAddedForPlaylistCategoryCompleted(this, new getAllPlaylistsJustAddedForPlaylistCategoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
