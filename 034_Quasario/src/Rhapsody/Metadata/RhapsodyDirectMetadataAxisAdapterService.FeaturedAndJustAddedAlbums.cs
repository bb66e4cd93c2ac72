#pragma warning disable 1591

namespace Quasario.Rhapsody.Metadata {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFeaturedPlaylistsReturn")]
        public LitePlaylistMetadataList getFeaturedPlaylists(string developerKey) {
            // The string passed to Invoke must equal the name of a method of this class that
            // carries SoapRpcMethodAttribute, because the base class finds the method's SOAP
            // metadata by that name. Renaming the C# method without changing the string breaks the
            // call. The thread blocks until the response arrives or the proxy's Timeout expires. A
            // SOAP fault from the service surfaces here as a SoapException.
            object[] results = this.Invoke("getFeaturedPlaylists", new object[] {
                        developerKey});
            // Invoke returns the deserialized return value followed by any out parameters, and
            // this operation has none, so the result is always at index 0. The cast throws
            // InvalidCastException if the response holds some other type.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetFeaturedPlaylists(string developerKey, System.AsyncCallback callback, object asyncState) {
            // Sends the same request as getFeaturedPlaylists without blocking. The callback runs
            // when the call finishes, and asyncState comes back through IAsyncResult.AsyncState.
            // The returned IAsyncResult must later be handed to EndgetFeaturedPlaylists to get the
            // result.
            return this.BeginInvoke("getFeaturedPlaylists", new object[] {
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LitePlaylistMetadataList EndgetFeaturedPlaylists(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished yet. Any failure of the call, such as a
            // SOAP fault or a network error, is thrown here rather than from the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            // The value is unpacked exactly as on the blocking path, so both styles yield the same
            // object for the same response.
            return ((LitePlaylistMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getFeaturedPlaylistsAsync(string developerKey) {
            // Passing null as userState means the Completed event args carry a null UserState.
            // Callers that start several calls at once and need to tell the results apart should
            // use the overload that takes userState.
            this.getFeaturedPlaylistsAsync(developerKey, null);
        }
        
        /// <remarks/>
        public void getFeaturedPlaylistsAsync(string developerKey, object userState) {
            // The callback delegate is built once per proxy instance, on the first asynchronous
            // call, and the field is then reused for every later getFeaturedPlaylistsAsync call.
            if ((this.getFeaturedPlaylistsOperationCompleted == null)) {
                this.getFeaturedPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFeaturedPlaylistsOperationCompleted);
            }
            // InvokeAsync returns at once. When the call ends, the callback is posted to the
            // SynchronizationContext that was current when this method ran, so in a UI application
            // the Completed handlers run on the UI thread. userState is handed back untouched in
            // the completion args.
            this.InvokeAsync("getFeaturedPlaylists", new object[] {
                        developerKey}, this.getFeaturedPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// The arg is the InvokeCompletedEventArgs that the base class passes to the
        /// SendOrPostCallback, typed as object to fit the delegate signature.
        /// </summary>
        private void OngetFeaturedPlaylistsOperationCompleted(object arg) {
            // With no subscriber, the result is dropped and nothing reports a failure, because the
            // Error travels only inside the event args.
            if ((this.getFeaturedPlaylistsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args receive the raw Results array, the Error, the Cancelled flag and
                // the UserState. A non-null Error or a true Cancelled means there is no usable
                // result.
                this.getFeaturedPlaylistsCompleted(this, new getFeaturedPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getExclusiveAlbumsReturn")]
        public LiteAlbumMetadataList getExclusiveAlbums(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The argument order must match the parameter order of this method, because Invoke
            // pairs array items with parameters by position. The int and long values are boxed
            // into the object array. The client checks neither start nor end, nor whether start is
            // smaller than end, and sends them as given.
            object[] results = this.Invoke("getExclusiveAlbums", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The album list is read from index 0. This operation returns LiteAlbumMetadataList,
            // not the playlist type of getFeaturedPlaylists.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetExclusiveAlbums(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Pages through the same range as getExclusiveAlbums without blocking. It needs the
            // same five values in the same order, followed by callback and asyncState.
            return this.BeginInvoke("getExclusiveAlbums", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetExclusiveAlbums(System.IAsyncResult asyncResult) {
            // This must receive the IAsyncResult from BegingetExclusiveAlbums. A result from
            // another operation's Begin call would deserialize to another shape and fail the cast
            // that follows.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getExclusiveAlbumsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Delegates to the six-argument overload with a null userState, so both overloads
            // share one code path and one callback field.
            this.getExclusiveAlbumsAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getExclusiveAlbumsAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // This field is separate from the one for getFeaturedPlaylists, so each operation
            // keeps its own lazily made callback.
            if ((this.getExclusiveAlbumsOperationCompleted == null)) {
                this.getExclusiveAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetExclusiveAlbumsOperationCompleted);
            }
            // The same paged arguments go out as in the blocking call. The outcome arrives later
            // through getExclusiveAlbumsCompleted, not as a return value.
            this.InvokeAsync("getExclusiveAlbums", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getExclusiveAlbumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured by getExclusiveAlbumsAsync and turns the untyped completion
        /// data into the event args for this operation.
        /// </summary>
        private void OngetExclusiveAlbumsOperationCompleted(object arg) {
            if ((this.getExclusiveAlbumsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers that read the result should check Error first, since Results may not
                // hold a list when the call failed.
                this.getExclusiveAlbumsCompleted(this, new getExclusiveAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllExclusiveAlbumsReturn")]
        public LiteAlbumMetadataList getAllExclusiveAlbums(string cobrandId, long filterRightsKey, string developerKey) {
            // This operation takes no start or end, so whatever the service returns for the
            // cobrand and rights filter comes back in one response. Only three values are sent.
            object[] results = this.Invoke("getAllExclusiveAlbums", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The value at index 0 is the whole list rather than one page of it.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAllExclusiveAlbums(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // This is the non-blocking form of getAllExclusiveAlbums, with the three service
            // arguments followed by callback and asyncState.
            return this.BeginInvoke("getAllExclusiveAlbums", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAllExclusiveAlbums(System.IAsyncResult asyncResult) {
            // Blocks until the request started by BegingetAllExclusiveAlbums finishes, and throws
            // any error that the call raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAllExclusiveAlbumsAsync(string cobrandId, long filterRightsKey, string developerKey) {
            // Same as the four-argument overload, with no caller state attached.
            this.getAllExclusiveAlbumsAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAllExclusiveAlbumsAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazy setup of the completion callback, done once per instance and shared by all
            // later calls of this operation.
            if ((this.getAllExclusiveAlbumsOperationCompleted == null)) {
                this.getAllExclusiveAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllExclusiveAlbumsOperationCompleted);
            }
            // Starts the unpaged request. The result is delivered through
            // getAllExclusiveAlbumsCompleted on the captured synchronization context.
            this.InvokeAsync("getAllExclusiveAlbums", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllExclusiveAlbumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the completion to subscribers of getAllExclusiveAlbumsCompleted. If the event
        /// has no subscribers, nothing happens.
        /// </summary>
        private void OngetAllExclusiveAlbumsOperationCompleted(object arg) {
            if ((this.getAllExclusiveAlbumsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw completion data so handlers can read the result, the error, the
                // Cancelled flag and the state of the call.
                this.getAllExclusiveAlbumsCompleted(this, new getAllExclusiveAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStaffPicksReturn")]
        public LiteAlbumMetadataList getStaffPicks(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // This is a paged request with the same five-argument shape as getExclusiveAlbums.
            // Only the operation name differs, and that name selects a different SoapRpcMethod and
            // return element.
            object[] results = this.Invoke("getStaffPicks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Unpacks the page of albums from the first and only result slot.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetStaffPicks(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Starts the paged staff picks request in the background. The caller must finish it
            // with EndgetStaffPicks.
            return this.BeginInvoke("getStaffPicks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetStaffPicks(System.IAsyncResult asyncResult) {
            // EndInvoke hands back the same object array that the blocking Invoke would have
            // returned.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getStaffPicksAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards to the overload with userState, passing null.
            this.getStaffPicksAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getStaffPicksAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Creates the staff picks callback the first time and keeps it for reuse by later
            // calls.
            if ((this.getStaffPicksOperationCompleted == null)) {
                this.getStaffPicksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStaffPicksOperationCompleted);
            }
            // Queues the request and returns at once. start and end are boxed into the array in
            // the same order as the blocking call.
            this.InvokeAsync("getStaffPicks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getStaffPicksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getStaffPicksCompleted only when a handler is attached.
        /// </summary>
        private void OngetStaffPicksOperationCompleted(object arg) {
            if ((this.getStaffPicksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed event args for staff picks from the base class's completion
                // data.
                this.getStaffPicksCompleted(this, new getStaffPicksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllStaffPicksReturn")]
        public LiteAlbumMetadataList getAllStaffPicks(string cobrandId, long filterRightsKey, string developerKey) {
            // The unpaged counterpart of getStaffPicks: the same cobrand, rights filter and
            // developer key, but no range.
            object[] results = this.Invoke("getAllStaffPicks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Reads the full list from index 0.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAllStaffPicks(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // This is the non-blocking start of getAllStaffPicks. asyncState is returned through
            // the IAsyncResult.
            return this.BeginInvoke("getAllStaffPicks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAllStaffPicks(System.IAsyncResult asyncResult) {
            // Waits for the call if needed and rethrows its failure at this point.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAllStaffPicksAsync(string cobrandId, long filterRightsKey, string developerKey) {
            // Omits userState, so the completed args carry null for it.
            this.getAllStaffPicksAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAllStaffPicksAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // One callback per instance for this operation, made on first use.
            if ((this.getAllStaffPicksOperationCompleted == null)) {
                this.getAllStaffPicksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllStaffPicksOperationCompleted);
            }
            // Sends the three arguments asynchronously. The outcome goes to
            // getAllStaffPicksCompleted.
            this.InvokeAsync("getAllStaffPicks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllStaffPicksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Drops the result silently when no handler is attached.
        /// </summary>
        private void OngetAllStaffPicksOperationCompleted(object arg) {
            if ((this.getAllStaffPicksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the results, the error, the cancellation flag and the user state on to
                // the typed args.
                this.getAllStaffPicksCompleted(this, new getAllStaffPicksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAlbumsJustAddedReturn")]
        public LiteAlbumMetadataList getAlbumsJustAdded(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // This is the paged request for just-added albums, with start and end first, then
            // cobrandId, filterRightsKey and developerKey. The order must follow the method's
            // parameter list.
            object[] results = this.Invoke("getAlbumsJustAdded", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The page is the value at index 0 of the response.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAlbumsJustAdded(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Begins the paged just-added request. The IAsyncResult it returns is the handle for
            // EndgetAlbumsJustAdded.
            return this.BeginInvoke("getAlbumsJustAdded", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAlbumsJustAdded(System.IAsyncResult asyncResult) {
            // Completes the request and throws here if it faulted, timed out or failed on the
            // network.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAlbumsJustAddedAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with a null userState.
            this.getAlbumsJustAddedAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAlbumsJustAddedAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily stores the callback that routes completion to
            // OngetAlbumsJustAddedOperationCompleted.
            if ((this.getAlbumsJustAddedOperationCompleted == null)) {
                this.getAlbumsJustAddedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumsJustAddedOperationCompleted);
            }
            // Queues the paged request. The caller learns the outcome only through
            // getAlbumsJustAddedCompleted.
            this.InvokeAsync("getAlbumsJustAdded", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAlbumsJustAddedOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class's completion object for this operation into its typed event.
        /// </summary>
        private void OngetAlbumsJustAddedOperationCompleted(object arg) {
            if ((this.getAlbumsJustAddedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers get Cancelled set when the call was cancelled before a result arrived.
                this.getAlbumsJustAddedCompleted(this, new getAlbumsJustAddedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllAlbumsJustAddedReturn")]
        public LiteAlbumMetadataList getAllAlbumsJustAdded(string cobrandId, long filterRightsKey, string developerKey) {
            // This is the unpaged just-added request. The whole list comes back in a single
            // response.
            object[] results = this.Invoke("getAllAlbumsJustAdded", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Takes the full album list from slot 0.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAllAlbumsJustAdded(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Starts getAllAlbumsJustAdded without blocking, for completion through
            // EndgetAllAlbumsJustAdded.
            return this.BeginInvoke("getAllAlbumsJustAdded", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAllAlbumsJustAdded(System.IAsyncResult asyncResult) {
            // Waits for the result and unpacks it the same way as the blocking method.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAllAlbumsJustAddedAsync(string cobrandId, long filterRightsKey, string developerKey) {
            // Delegates with no user state.
            this.getAllAlbumsJustAddedAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAllAlbumsJustAddedAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Made once per proxy, then reused.
            if ((this.getAllAlbumsJustAddedOperationCompleted == null)) {
                this.getAllAlbumsJustAddedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllAlbumsJustAddedOperationCompleted);
            }
            // Sends the request asynchronously. Completion is posted back to the caller's captured
            // context.
            this.InvokeAsync("getAllAlbumsJustAdded", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllAlbumsJustAddedOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAllAlbumsJustAddedCompleted if anyone listens, and otherwise discards the
        /// outcome.
        /// </summary>
        private void OngetAllAlbumsJustAddedOperationCompleted(object arg) {
            if ((this.getAllAlbumsJustAddedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the raw completion data to the typed args for this operation.
                this.getAllAlbumsJustAddedCompleted(this, new getAllAlbumsJustAddedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfAllAlbumsJustAddedReturn")]
        public AlphaIndex getIndexOfAllAlbumsJustAdded(string cobrandId, long filterRightsKey, string developerKey) {
            // Uses the same three arguments as getAllAlbumsJustAdded, but the operation returns an
            // AlphaIndex under the getIndexOfAllAlbumsJustAddedReturn element instead of an album
            // list.
            object[] results = this.Invoke("getIndexOfAllAlbumsJustAdded", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts slot 0 to AlphaIndex. A response holding an album list would fail this cast.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetIndexOfAllAlbumsJustAdded(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Starts the index request in the background. It must be finished with
            // EndgetIndexOfAllAlbumsJustAdded so that the result is cast to AlphaIndex.
            return this.BeginInvoke("getIndexOfAllAlbumsJustAdded", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public AlphaIndex EndgetIndexOfAllAlbumsJustAdded(System.IAsyncResult asyncResult) {
            // Blocks until the index arrives and rethrows any error from the call.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same index-0 unpacking and AlphaIndex cast as the blocking path.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <remarks/>
        public void getIndexOfAllAlbumsJustAddedAsync(string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with a null userState.
            this.getIndexOfAllAlbumsJustAddedAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getIndexOfAllAlbumsJustAddedAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The index operation keeps its own callback field, separate from that of
            // getAllAlbumsJustAdded.
            if ((this.getIndexOfAllAlbumsJustAddedOperationCompleted == null)) {
                this.getIndexOfAllAlbumsJustAddedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfAllAlbumsJustAddedOperationCompleted);
            }
            // Queues the index request. The result arrives through
            // getIndexOfAllAlbumsJustAddedCompleted.
            this.InvokeAsync("getIndexOfAllAlbumsJustAdded", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getIndexOfAllAlbumsJustAddedOperationCompleted, userState);
        }
        
        /// <summary>
        /// Routes completion of the index request to its typed event.
        /// </summary>
        private void OngetIndexOfAllAlbumsJustAddedOperationCompleted(object arg) {
            if ((this.getIndexOfAllAlbumsJustAddedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args receive the raw Results array, from which the AlphaIndex is read.
                this.getIndexOfAllAlbumsJustAddedCompleted(this, new getIndexOfAllAlbumsJustAddedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAlbumsJustAddedForGenreReturn")]
        public LiteAlbumMetadataList getAlbumsJustAddedForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // This request adds genreId in front of the paged arguments, so six values are sent in
            // the order genreId, start, end, cobrandId, filterRightsKey, developerKey. Swapping
            // genreId and cobrandId would still compile, since both are strings, but would send
            // the wrong values.
            object[] results = this.Invoke("getAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The genre-filtered page is the value at index 0.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAlbumsJustAddedForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Starts the genre-filtered paged request with all six service arguments, then
            // callback and asyncState.
            return this.BeginInvoke("getAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAlbumsJustAddedForGenre(System.IAsyncResult asyncResult) {
            // Completes the genre request. Faults and network errors are thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAlbumsJustAddedForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Passes all six service arguments on unchanged, with a null userState.
            this.getAlbumsJustAddedForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAlbumsJustAddedForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Lazily creates the callback for the genre-filtered paged request.
            if ((this.getAlbumsJustAddedForGenreOperationCompleted == null)) {
                this.getAlbumsJustAddedForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumsJustAddedForGenreOperationCompleted);
            }
            // Sends the six arguments in the same order as the blocking method, and returns at
            // once.
            this.InvokeAsync("getAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAlbumsJustAddedForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAlbumsJustAddedForGenreCompleted when subscribed.
        /// </summary>
        private void OngetAlbumsJustAddedForGenreOperationCompleted(object arg) {
            if ((this.getAlbumsJustAddedForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed args for the genre request from the completion data.
                this.getAlbumsJustAddedForGenreCompleted(this, new getAlbumsJustAddedForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllAlbumsJustAddedForGenreReturn")]
        public LiteAlbumMetadataList getAllAlbumsJustAddedForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // This is the unpaged genre request: genreId followed by the usual three values, with
            // no start or end.
            object[] results = this.Invoke("getAllAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Reads the full genre list from slot 0.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAllAlbumsJustAddedForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Starts the unpaged genre request without blocking.
            return this.BeginInvoke("getAllAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAllAlbumsJustAddedForGenre(System.IAsyncResult asyncResult) {
            // Waits for and unpacks the unpaged genre result.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAllAlbumsJustAddedForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with null state.
            this.getAllAlbumsJustAddedForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAllAlbumsJustAddedForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Creates the callback for this operation once, then reuses it.
            if ((this.getAllAlbumsJustAddedForGenreOperationCompleted == null)) {
                this.getAllAlbumsJustAddedForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllAlbumsJustAddedForGenreOperationCompleted);
            }
            // Queues the four-argument request. The outcome arrives through
            // getAllAlbumsJustAddedForGenreCompleted.
            this.InvokeAsync("getAllAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllAlbumsJustAddedForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion to the typed event only if it has handlers.
        /// </summary>
        private void OngetAllAlbumsJustAddedForGenreOperationCompleted(object arg) {
            if ((this.getAllAlbumsJustAddedForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args carry the raw results together with the error and cancellation
                // data.
                this.getAllAlbumsJustAddedForGenreCompleted(this, new getAllAlbumsJustAddedForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexOfAllAlbumsJustAddedForGenreReturn")]
        public AlphaIndex getIndexOfAllAlbumsJustAddedForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Sends the same four arguments as getAllAlbumsJustAddedForGenre, but the operation
            // answers with an AlphaIndex for that genre rather than album metadata.
            object[] results = this.Invoke("getIndexOfAllAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Casts the first result to AlphaIndex, as in the index call without a genre.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetIndexOfAllAlbumsJustAddedForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Begins the genre index request, to be finished with
            // EndgetIndexOfAllAlbumsJustAddedForGenre.
            return this.BeginInvoke("getIndexOfAllAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public AlphaIndex EndgetIndexOfAllAlbumsJustAddedForGenre(System.IAsyncResult asyncResult) {
            // Blocks until the genre index is available and surfaces any failure of the call.
            object[] results = this.EndInvoke(asyncResult);
            // Unpacks the AlphaIndex from slot 0.
            return ((AlphaIndex)(results[0]));
        }
        
        /// <remarks/>
        public void getIndexOfAllAlbumsJustAddedForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Delegates with a null userState.
            this.getIndexOfAllAlbumsJustAddedForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getIndexOfAllAlbumsJustAddedForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // A separate lazily made callback for the genre index operation.
            if ((this.getIndexOfAllAlbumsJustAddedForGenreOperationCompleted == null)) {
                this.getIndexOfAllAlbumsJustAddedForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexOfAllAlbumsJustAddedForGenreOperationCompleted);
            }
            // Starts the genre index request asynchronously. Its result is delivered to
            // getIndexOfAllAlbumsJustAddedForGenreCompleted.
            this.InvokeAsync("getIndexOfAllAlbumsJustAddedForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getIndexOfAllAlbumsJustAddedForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the completion data of the genre index call into its typed event.
        /// </summary>
        private void OngetIndexOfAllAlbumsJustAddedForGenreOperationCompleted(object arg) {
            if ((this.getIndexOfAllAlbumsJustAddedForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive the AlphaIndex inside the raw Results, together with Error,
                // Cancelled and UserState.
                this.getIndexOfAllAlbumsJustAddedForGenreCompleted(this, new getIndexOfAllAlbumsJustAddedForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllNewReleasesReturn")]
        public LiteAlbumMetadataList getAllNewReleases(string cobrandId, long filterRightsKey, string developerKey) {
            // This is an unpaged request with the three common arguments, returning the full album
            // list under getAllNewReleasesReturn.
            object[] results = this.Invoke("getAllNewReleases", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The list is read from index 0.
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAllNewReleases(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            // Starts getAllNewReleases without blocking. It must be finished with
            // EndgetAllNewReleases.
            return this.BeginInvoke("getAllNewReleases", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public LiteAlbumMetadataList EndgetAllNewReleases(System.IAsyncResult asyncResult) {
            // Waits if necessary and rethrows any error of the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <remarks/>
        public void getAllNewReleasesAsync(string cobrandId, long filterRightsKey, string developerKey) {
            // Forwards with a null userState.
            this.getAllNewReleasesAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <remarks/>
        public void getAllNewReleasesAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Creates the completion callback for this operation on the first asynchronous call
            // and keeps it for later calls.
            if ((this.getAllNewReleasesOperationCompleted == null)) {
                this.getAllNewReleasesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllNewReleasesOperationCompleted);
            }
            // Queues the request and returns immediately. The completion callback then runs on the
            // synchronization context captured here.
            this.InvokeAsync("getAllNewReleases", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllNewReleasesOperationCompleted, userState);
        }
    }
}

#pragma warning restore 1591
