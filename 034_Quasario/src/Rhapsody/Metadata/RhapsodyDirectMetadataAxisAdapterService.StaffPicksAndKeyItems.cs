/*
 * Wraps a SOAP RPC service in the urn:rhapsodydirectmetadata namespace, which returns affiliated
 * artists, staff picks, key albums and key artists for a genre, and artist images. Each remote
 * operation is exposed in three ways, all built on the SoapHttpClientProtocol base class: a
 * blocking call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and Async
 * overloads through InvokeAsync. For the Async path, a lazily created SendOrPostCallback field
 * sends completion to a private handler, which raises the matching Completed event. Every path
 * packs its arguments into an object array in signature order and reads the typed result from slot
 * zero of the returned array.
 */
namespace Quasario.Rhapsody.Metadata {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The empty first argument sends an empty SOAPAction. RPC style wraps the arguments in a
        /// request element in the urn:rhapsodydirectmetadata namespace, and the return attribute
        /// makes the serializer read the result from the getAffiliatedArtistsReturn element.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAffiliatedArtistsReturn")]
        public AffiliatedArtists getAffiliatedArtists(string artistId, string developerKey) {
            // Invoke blocks the calling thread until the response arrives. It serializes the array
            // against this method's parameters by position. On a SOAP fault or transport error it
            // throws instead of returning, so the cast below only runs on a successful reply.
            object[] results = this.Invoke("getAffiliatedArtists", new object[] {
                        artistId,
                        developerKey});
            // The return value sits at index zero because the operation has no out or ref
            // parameters. A null deserialized value passes through the reference cast as null
            // rather than throwing.
            return ((AffiliatedArtists)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns the IAsyncResult that must later go
        /// to EndgetAffiliatedArtists. The callback and asyncState are handed to the base class
        /// untouched.
        /// </summary>
        public System.IAsyncResult BegingetAffiliatedArtists(string artistId, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAffiliatedArtists", new object[] {
                        artistId,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BegingetAffiliatedArtists. EndInvoke waits if the request is
        /// still running and rethrows any error raised during it, so failures surface here rather
        /// than in the Begin call.
        /// </summary>
        public AffiliatedArtists EndgetAffiliatedArtists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AffiliatedArtists)(results[0]));
        }
        
        /// <summary>
        /// Overload that forwards a null userState, so the Completed handler receives null as
        /// UserState for calls started this way.
        /// </summary>
        public void getAffiliatedArtistsAsync(string artistId, string developerKey) {
            this.getAffiliatedArtistsAsync(artistId, developerKey, null);
        }
        
        public void getAffiliatedArtistsAsync(string artistId, string developerKey, object userState) {
            // The delegate is built on the first async call and reused afterwards. It routes the
            // base class's completion signal to OngetAffiliatedArtistsOperationCompleted.
            if ((this.getAffiliatedArtistsOperationCompleted == null)) {
                this.getAffiliatedArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAffiliatedArtistsOperationCompleted);
            }
            // InvokeAsync returns at once. When the response or an error arrives, the base class
            // calls the delegate with an InvokeCompletedEventArgs, posted through the
            // synchronization context captured at this call, so a UI caller gets the event on its
            // own thread.
            this.InvokeAsync("getAffiliatedArtists", new object[] {
                        artistId,
                        developerKey}, this.getAffiliatedArtistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// If nothing is subscribed to getAffiliatedArtistsCompleted, the results and any error are
        /// dropped here without notice. Attach the handler before calling an Async overload.
        /// </summary>
        private void OngetAffiliatedArtistsOperationCompleted(object arg) {
            if ((this.getAffiliatedArtistsCompleted != null)) {
                // The base class passes InvokeCompletedEventArgs to this callback, so the cast
                // holds. Its Results, Error, Cancelled and UserState are forwarded unchanged into
                // the typed event args.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAffiliatedArtistsCompleted(this, new getAffiliatedArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This overload adds cobrandId and filterRightsKey to getAffiliatedArtists. The
        /// MessageName gives it the distinct name getAffiliatedArtists1, and every Invoke-family
        /// call for it must pass that name so the two overloads map to separate operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [System.Web.Services.WebMethodAttribute(MessageName="getAffiliatedArtists1")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAffiliatedArtistsReturn")]
        public AffiliatedArtists getAffiliatedArtists(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // The array is matched to the parameters by position, so artistId, cobrandId,
            // filterRightsKey and developerKey must stay in signature order. The long
            // filterRightsKey is boxed into the object array.
            object[] results = this.Invoke("getAffiliatedArtists1", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((AffiliatedArtists)(results[0]));
        }
        
        /// <summary>
        /// The 1 suffix ties these members to the getAffiliatedArtists1 message, keeping them apart
        /// from the shorter overload's Begin, End and Async members.
        /// </summary>
        public System.IAsyncResult BegingetAffiliatedArtists1(string artistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAffiliatedArtists1", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Expects the IAsyncResult returned by BegingetAffiliatedArtists1. The result is cast to
        /// AffiliatedArtists, the same type the shorter overload returns.
        /// </summary>
        public AffiliatedArtists EndgetAffiliatedArtists1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AffiliatedArtists)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the overload that takes one.
        /// </summary>
        public void getAffiliatedArtists1Async(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAffiliatedArtists1Async(artistId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Uses its own callback field and Completed event, separate from the shorter overload, so
        /// subscribers of getAffiliatedArtistsCompleted never receive results of this message.
        /// </summary>
        public void getAffiliatedArtists1Async(string artistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAffiliatedArtists1OperationCompleted == null)) {
                this.getAffiliatedArtists1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAffiliatedArtists1OperationCompleted);
            }
            this.InvokeAsync("getAffiliatedArtists1", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAffiliatedArtists1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAffiliatedArtists1Completed only when it has a subscriber; otherwise the
        /// outcome of the call is discarded.
        /// </summary>
        private void OngetAffiliatedArtists1OperationCompleted(object arg) {
            if ((this.getAffiliatedArtists1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAffiliatedArtists1Completed(this, new getAffiliatedArtists1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This is the paged form of the staff-pick artist query. It returns the
        /// getArtistsForStaffPicksReturn element and takes the range bounds start and end as its
        /// first two parameters.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getArtistsForStaffPicksReturn")]
        public LiteArtistMetadataList getArtistsForStaffPicks(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The client sends start and end unchecked, so the service decides what negative or
            // reversed bounds mean. For example, start 0 and end 9 go out as the first two encoded
            // parameters, followed by cobrandId, filterRightsKey and developerKey.
            object[] results = this.Invoke("getArtistsForStaffPicks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Returns LiteArtistMetadataList, the same type as the unpaged
            // getAllArtistsForStaffPicks, so callers can switch between the two without changing
            // how they handle results.
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Encodes the same five arguments in the same order as the blocking call, then appends the
        /// callback and state for the APM pattern.
        /// </summary>
        public System.IAsyncResult BegingetArtistsForStaffPicks(int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getArtistsForStaffPicks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any failure from the request started by BegingetArtistsForStaffPicks; otherwise
        /// it casts slot zero to LiteArtistMetadataList.
        /// </summary>
        public LiteArtistMetadataList EndgetArtistsForStaffPicks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the overload below.
        /// </summary>
        public void getArtistsForStaffPicksAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getArtistsForStaffPicksAsync(start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        public void getArtistsForStaffPicksAsync(int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback field for this operation is created lazily, once per client instance,
            // and reused by later async calls.
            if ((this.getArtistsForStaffPicksOperationCompleted == null)) {
                this.getArtistsForStaffPicksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsForStaffPicksOperationCompleted);
            }
            this.InvokeAsync("getArtistsForStaffPicks", new object[] {
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getArtistsForStaffPicksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the base class's results, error and cancellation flag to
        /// getArtistsForStaffPicksCompleted, or drops them if no handler is attached.
        /// </summary>
        private void OngetArtistsForStaffPicksOperationCompleted(object arg) {
            if ((this.getArtistsForStaffPicksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistsForStaffPicksCompleted(this, new getArtistsForStaffPicksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This is the unpaged counterpart of getArtistsForStaffPicks. It takes the same cobrandId,
        /// filterRightsKey and developerKey without start and end, and uses a separate SOAP
        /// operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllArtistsForStaffPicksReturn")]
        public LiteArtistMetadataList getAllArtistsForStaffPicks(string cobrandId, long filterRightsKey, string developerKey) {
            // Three arguments, so the request carries only the cobrand, rights filter and
            // developer key, in that order.
            object[] results = this.Invoke("getAllArtistsForStaffPicks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of getAllArtistsForStaffPicks; pair it with
        /// EndgetAllArtistsForStaffPicks on the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetAllArtistsForStaffPicks(string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllArtistsForStaffPicks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits for completion if needed and rethrows errors before slot zero is read.
        /// </summary>
        public LiteArtistMetadataList EndgetAllArtistsForStaffPicks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        public void getAllArtistsForStaffPicksAsync(string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllArtistsForStaffPicksAsync(cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The same lazy delegate setup as the other Async overloads, here bound to
        /// OngetAllArtistsForStaffPicksOperationCompleted.
        /// </summary>
        public void getAllArtistsForStaffPicksAsync(string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllArtistsForStaffPicksOperationCompleted == null)) {
                this.getAllArtistsForStaffPicksOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllArtistsForStaffPicksOperationCompleted);
            }
            this.InvokeAsync("getAllArtistsForStaffPicks", new object[] {
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllArtistsForStaffPicksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAllArtistsForStaffPicksCompleted when it has a subscriber; Error in the event
        /// args carries any failure instead of an exception.
        /// </summary>
        private void OngetAllArtistsForStaffPicksOperationCompleted(object arg) {
            if ((this.getAllArtistsForStaffPicksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllArtistsForStaffPicksCompleted(this, new getAllArtistsForStaffPicksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Keyed by artistId but returns album metadata, LiteAlbumMetadataList, read from
        /// getAllStaffPicksForArtistReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllStaffPicksForArtistReturn")]
        public LiteAlbumMetadataList getAllStaffPicksForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            // artistId leads, and cobrandId, filterRightsKey and developerKey follow in the same
            // order the other filtered operations use.
            object[] results = this.Invoke("getAllStaffPicksForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Starts getAllStaffPicksForArtist asynchronously with the same argument order as the
        /// blocking call.
        /// </summary>
        public System.IAsyncResult BegingetAllStaffPicksForArtist(string artistId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllStaffPicksForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the matching Begin call finishes, then casts slot zero to
        /// LiteAlbumMetadataList.
        /// </summary>
        public LiteAlbumMetadataList EndgetAllStaffPicksForArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getAllStaffPicksForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllStaffPicksForArtistAsync(artistId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// On the first call, builds the delegate that routes completion to
        /// OngetAllStaffPicksForArtistOperationCompleted.
        /// </summary>
        public void getAllStaffPicksForArtistAsync(string artistId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllStaffPicksForArtistOperationCompleted == null)) {
                this.getAllStaffPicksForArtistOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllStaffPicksForArtistOperationCompleted);
            }
            this.InvokeAsync("getAllStaffPicksForArtist", new object[] {
                        artistId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllStaffPicksForArtistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a getAllStaffPicksForArtistCompleted subscriber, the result and any error of the
        /// async call are lost.
        /// </summary>
        private void OngetAllStaffPicksForArtistOperationCompleted(object arg) {
            if ((this.getAllStaffPicksForArtistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllStaffPicksForArtistCompleted(this, new getAllStaffPicksForArtistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This is the unpaged genre query for key albums. It returns LiteAlbumMetadataList from
        /// getAllKeyAlbumsForGenreReturn, and getKeyAlbumsForGenre is its paged form.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllKeyAlbumsForGenreReturn")]
        public LiteAlbumMetadataList getAllKeyAlbumsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // genreId takes the first slot, followed by the shared cobrand, rights filter and
            // developer key arguments.
            object[] results = this.Invoke("getAllKeyAlbumsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public System.IAsyncResult BegingetAllKeyAlbumsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllKeyAlbumsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Any fault from the request surfaces when EndInvoke rethrows it; the cast runs only on
        /// success.
        /// </summary>
        public LiteAlbumMetadataList EndgetAllKeyAlbumsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getAllKeyAlbumsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllKeyAlbumsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The lazily created delegate is stored in getAllKeyAlbumsForGenreOperationCompleted and
        /// reused across calls.
        /// </summary>
        public void getAllKeyAlbumsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllKeyAlbumsForGenreOperationCompleted == null)) {
                this.getAllKeyAlbumsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllKeyAlbumsForGenreOperationCompleted);
            }
            this.InvokeAsync("getAllKeyAlbumsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllKeyAlbumsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base args into getAllKeyAlbumsForGenreCompletedEventArgs, keeping Results,
        /// Error, Cancelled and UserState.
        /// </summary>
        private void OngetAllKeyAlbumsForGenreOperationCompleted(object arg) {
            if ((this.getAllKeyAlbumsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllKeyAlbumsForGenreCompleted(this, new getAllKeyAlbumsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This is the paged form of getAllKeyAlbumsForGenre: genreId comes first, then the start
        /// and end bounds, then the shared filter arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKeyAlbumsForGenreReturn")]
        public LiteAlbumMetadataList getKeyAlbumsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The order is genreId, start, end, cobrandId, filterRightsKey, developerKey.
            // Reordering the array without changing the signature would bind the values to the
            // wrong parameters.
            object[] results = this.Invoke("getKeyAlbumsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        /// <summary>
        /// Same six arguments as the blocking call, plus callback and state for the Begin/End
        /// pattern.
        /// </summary>
        public System.IAsyncResult BegingetKeyAlbumsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getKeyAlbumsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for and rethrows from the request begun by BegingetKeyAlbumsForGenre, then casts
        /// slot zero.
        /// </summary>
        public LiteAlbumMetadataList EndgetKeyAlbumsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getKeyAlbumsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getKeyAlbumsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Each operation keeps its own callback field, so concurrent calls to different operations
        /// raise their own Completed events.
        /// </summary>
        public void getKeyAlbumsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getKeyAlbumsForGenreOperationCompleted == null)) {
                this.getKeyAlbumsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKeyAlbumsForGenreOperationCompleted);
            }
            this.InvokeAsync("getKeyAlbumsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getKeyAlbumsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the outcome on only if getKeyAlbumsForGenreCompleted has handlers.
        /// </summary>
        private void OngetKeyAlbumsForGenreOperationCompleted(object arg) {
            if ((this.getKeyAlbumsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKeyAlbumsForGenreCompleted(this, new getKeyAlbumsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged staff picks for a genre; it shares its parameter list and LiteAlbumMetadataList
        /// result with getAllKeyAlbumsForGenre but uses a different operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllStaffPicksForGenreReturn")]
        public LiteAlbumMetadataList getAllStaffPicksForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Because the argument list matches getAllKeyAlbumsForGenre, only the operation name
            // string decides which service call is made.
            object[] results = this.Invoke("getAllStaffPicksForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public System.IAsyncResult BegingetAllStaffPicksForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllStaffPicksForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any request error, otherwise returns slot zero as LiteAlbumMetadataList.
        /// </summary>
        public LiteAlbumMetadataList EndgetAllStaffPicksForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getAllStaffPicksForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllStaffPicksForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The first call creates the completion delegate, and later calls reuse it.
        /// </summary>
        public void getAllStaffPicksForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllStaffPicksForGenreOperationCompleted == null)) {
                this.getAllStaffPicksForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllStaffPicksForGenreOperationCompleted);
            }
            this.InvokeAsync("getAllStaffPicksForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllStaffPicksForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Drops the result when no getAllStaffPicksForGenreCompleted handler is attached.
        /// </summary>
        private void OngetAllStaffPicksForGenreOperationCompleted(object arg) {
            if ((this.getAllStaffPicksForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllStaffPicksForGenreCompleted(this, new getAllStaffPicksForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This is the paged form of getAllStaffPicksForGenre: genreId comes first, then start and
        /// end, then cobrandId, filterRightsKey and developerKey.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStaffPicksForGenreReturn")]
        public LiteAlbumMetadataList getStaffPicksForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // The bounds are sent as given. For example, genreId followed by start 10 and end 19
            // go out as the second and third encoded values.
            object[] results = this.Invoke("getStaffPicksForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public System.IAsyncResult BegingetStaffPicksForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getStaffPicksForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BegingetStaffPicksForGenre; EndInvoke rethrows a failed call before the cast.
        /// </summary>
        public LiteAlbumMetadataList EndgetStaffPicksForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteAlbumMetadataList)(results[0]));
        }
        
        public void getStaffPicksForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getStaffPicksForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Binds the lazily created delegate to OngetStaffPicksForGenreOperationCompleted before
        /// handing the request to InvokeAsync.
        /// </summary>
        public void getStaffPicksForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getStaffPicksForGenreOperationCompleted == null)) {
                this.getStaffPicksForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStaffPicksForGenreOperationCompleted);
            }
            this.InvokeAsync("getStaffPicksForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getStaffPicksForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome to getStaffPicksForGenreCompleted when it has subscribers.
        /// </summary>
        private void OngetStaffPicksForGenreOperationCompleted(object arg) {
            if ((this.getStaffPicksForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStaffPicksForGenreCompleted(this, new getStaffPicksForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unpaged key artists for a genre. Unlike the genre album queries, it returns
        /// LiteArtistMetadataList.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllKeyArtistsForGenreReturn")]
        public LiteArtistMetadataList getAllKeyArtistsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            // Same four-argument shape as the other unpaged genre queries; only the operation name
            // and the result type differ.
            object[] results = this.Invoke("getAllKeyArtistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        public System.IAsyncResult BegingetAllKeyArtistsForGenre(string genreId, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllKeyArtistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Casts slot zero to LiteArtistMetadataList after EndInvoke has rethrown any error.
        /// </summary>
        public LiteArtistMetadataList EndgetAllKeyArtistsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        public void getAllKeyArtistsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey) {
            this.getAllKeyArtistsForGenreAsync(genreId, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// The first call creates the delegate for OngetAllKeyArtistsForGenreOperationCompleted,
        /// and later calls reuse it.
        /// </summary>
        public void getAllKeyArtistsForGenreAsync(string genreId, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getAllKeyArtistsForGenreOperationCompleted == null)) {
                this.getAllKeyArtistsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllKeyArtistsForGenreOperationCompleted);
            }
            this.InvokeAsync("getAllKeyArtistsForGenre", new object[] {
                        genreId,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getAllKeyArtistsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a getAllKeyArtistsForGenreCompleted handler, the async result and any error are
        /// discarded.
        /// </summary>
        private void OngetAllKeyArtistsForGenreOperationCompleted(object arg) {
            if ((this.getAllKeyArtistsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllKeyArtistsForGenreCompleted(this, new getAllKeyArtistsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This is the paged form of getAllKeyArtistsForGenre, with the same genreId, start and end
        /// ordering as the paged album queries.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKeyArtistsForGenreReturn")]
        public LiteArtistMetadataList getKeyArtistsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            // Six positional arguments; start and end are passed unchecked.
            object[] results = this.Invoke("getKeyArtistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        public System.IAsyncResult BegingetKeyArtistsForGenre(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getKeyArtistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BegingetKeyArtistsForGenre and rethrows its error, if any.
        /// </summary>
        public LiteArtistMetadataList EndgetKeyArtistsForGenre(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LiteArtistMetadataList)(results[0]));
        }
        
        public void getKeyArtistsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey) {
            this.getKeyArtistsForGenreAsync(genreId, start, end, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Reuses the callback field after the first call and starts the request without blocking.
        /// </summary>
        public void getKeyArtistsForGenreAsync(string genreId, int start, int end, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            if ((this.getKeyArtistsForGenreOperationCompleted == null)) {
                this.getKeyArtistsForGenreOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKeyArtistsForGenreOperationCompleted);
            }
            this.InvokeAsync("getKeyArtistsForGenre", new object[] {
                        genreId,
                        start,
                        end,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getKeyArtistsForGenreOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getKeyArtistsForGenreCompleted with the forwarded results, error, cancellation
        /// flag and user state.
        /// </summary>
        private void OngetKeyArtistsForGenreOperationCompleted(object arg) {
            if ((this.getKeyArtistsForGenreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKeyArtistsForGenreCompleted(this, new getKeyArtistsForGenreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the other operations here, developerKey comes before cobrandId, and the result is
        /// a plain ImageMetadata array rather than a list type.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace=@"urn:rhapsodydirectmetadata", ResponseNamespace=@"urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getImagesForArtistReturn")]
        public ImageMetadata[] getImagesForArtist(string artistId, string developerKey, string cobrandId) {
            // The arguments are matched by position, so this order must stay artistId,
            // developerKey, cobrandId even though other operations place the developer key last.
            object[] results = this.Invoke("getImagesForArtist", new object[] {
                        artistId,
                        developerKey,
                        cobrandId});
            // A null deserialized value comes back as null through the array cast, so callers
            // should check it before indexing.
            return ((ImageMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Uses the same artistId, developerKey, cobrandId order as the blocking call.
        /// </summary>
        public System.IAsyncResult BegingetImagesForArtist(string artistId, string developerKey, string cobrandId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getImagesForArtist", new object[] {
                        artistId,
                        developerKey,
                        cobrandId}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke rethrows any error from the request, then slot zero is cast to an
        /// ImageMetadata array.
        /// </summary>
        public ImageMetadata[] EndgetImagesForArtist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ImageMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the overload that takes one, so the Completed handler
        /// sees null as UserState.
        /// </summary>
        public void getImagesForArtistAsync(string artistId, string developerKey, string cobrandId) {
            this.getImagesForArtistAsync(artistId, developerKey, cobrandId, null);
        }
    }
}
