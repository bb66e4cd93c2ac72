/*
 * A SOAP client proxy for a metadata web service, written as one part of a partial class built on
 * SoapHttpClientProtocol. It declares completion events for many remote operations and implements
 * five batch lookups (albums, artists, playlists, stations, tracks). Each lookup takes an array of
 * ids plus key, cobrand and rights-filter arguments. Each comes in up to three forms that share
 * one operation name: a blocking call through Invoke, a Begin/End pair through BeginInvoke and
 * EndInvoke, and an event-based form through InvokeAsync. The event-based form hands its outcome
 * to a private completion method, which wraps the raw results in a typed event-args object for the
 * subscribed handler.
 */
namespace Quasario.Rhapsody.Metadata {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class RhapsodyDirectMetadataAxisAdapterService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion events, one per remote operation, in the event-based asynchronous style: a
        /// caller attaches a handler here and then starts the matching Async call, so the handler
        /// must be attached first or the outcome is missed.
        /// </summary>
        public event getAllAlbumsJustAddedCompletedEventHandler getAllAlbumsJustAddedCompleted;
        
        public event getIndexOfAllAlbumsJustAddedCompletedEventHandler getIndexOfAllAlbumsJustAddedCompleted;
        
        public event getAlbumsJustAddedForGenreCompletedEventHandler getAlbumsJustAddedForGenreCompleted;
        
        public event getAllAlbumsJustAddedForGenreCompletedEventHandler getAllAlbumsJustAddedForGenreCompleted;
        
        public event getIndexOfAllAlbumsJustAddedForGenreCompletedEventHandler getIndexOfAllAlbumsJustAddedForGenreCompleted;
        
        public event getAllNewReleasesCompletedEventHandler getAllNewReleasesCompleted;
        
        public event getNewReleasesForGenreCompletedEventHandler getNewReleasesForGenreCompleted;
        
        public event getAllNewReleasesForGenreCompletedEventHandler getAllNewReleasesForGenreCompleted;
        
        public event getTracksForGenreSamplerCompletedEventHandler getTracksForGenreSamplerCompleted;
        
        public event getAllTracksForGenreSamplerCompletedEventHandler getAllTracksForGenreSamplerCompleted;
        
        public event getTracksForArtistSamplerCompletedEventHandler getTracksForArtistSamplerCompleted;
        
        public event getAllTracksForArtistSamplerCompletedEventHandler getAllTracksForArtistSamplerCompleted;
        
        public event getArtistsForGenreByPriorityCompletedEventHandler getArtistsForGenreByPriorityCompleted;
        
        public event getIndexOfArtistsForGenreByPriorityCompletedEventHandler getIndexOfArtistsForGenreByPriorityCompleted;
        
        public event getArtistsForNewReleasesCompletedEventHandler getArtistsForNewReleasesCompleted;
        
        public event getAllArtistsForNewReleasesCompletedEventHandler getAllArtistsForNewReleasesCompleted;
        
        public event getAllNewReleasesForArtistCompletedEventHandler getAllNewReleasesForArtistCompleted;
        
        public event getAffiliatedArtistsCompletedEventHandler getAffiliatedArtistsCompleted;
        
        public event getAffiliatedArtists1CompletedEventHandler getAffiliatedArtists1Completed;
        
        public event getArtistsForStaffPicksCompletedEventHandler getArtistsForStaffPicksCompleted;
        
        public event getAllArtistsForStaffPicksCompletedEventHandler getAllArtistsForStaffPicksCompleted;
        
        public event getAllStaffPicksForArtistCompletedEventHandler getAllStaffPicksForArtistCompleted;
        
        public event getAllKeyAlbumsForGenreCompletedEventHandler getAllKeyAlbumsForGenreCompleted;
        
        public event getKeyAlbumsForGenreCompletedEventHandler getKeyAlbumsForGenreCompleted;
        
        public event getAllStaffPicksForGenreCompletedEventHandler getAllStaffPicksForGenreCompleted;
        
        public event getStaffPicksForGenreCompletedEventHandler getStaffPicksForGenreCompleted;
        
        public event getAllKeyArtistsForGenreCompletedEventHandler getAllKeyArtistsForGenreCompleted;
        
        public event getKeyArtistsForGenreCompletedEventHandler getKeyArtistsForGenreCompleted;
        
        public event getImagesForArtistCompletedEventHandler getImagesForArtistCompleted;
        
        public event getImagesForAlbumCompletedEventHandler getImagesForAlbumCompleted;
        
        public event getAllDynamicPlaylistsCompletedEventHandler getAllDynamicPlaylistsCompleted;
        
        public event getDynamicPlaylistsCompletedEventHandler getDynamicPlaylistsCompleted;
        
        public event getIndexOfAllDynamicPlaylistsCompletedEventHandler getIndexOfAllDynamicPlaylistsCompleted;
        
        public event getAllSimilarAlbumsForAlbumCompletedEventHandler getAllSimilarAlbumsForAlbumCompleted;
        
        public event getSimilarAlbumsForAlbumCompletedEventHandler getSimilarAlbumsForAlbumCompleted;
        
        public event getImageForArtistCompletedEventHandler getImageForArtistCompleted;
        
        public event getImageForArtist1CompletedEventHandler getImageForArtist1Completed;
        
        public event getImageForAlbumCompletedEventHandler getImageForAlbumCompleted;
        
        public event getImageForAlbum1CompletedEventHandler getImageForAlbum1Completed;
        
        public event getHotArtistsCompletedEventHandler getHotArtistsCompleted;
        
        public event getHotGenresCompletedEventHandler getHotGenresCompleted;
        
        public event getHotChannelsCompletedEventHandler getHotChannelsCompleted;
        
        public event getPrimaryGenreForArtistCompletedEventHandler getPrimaryGenreForArtistCompleted;
        
        public event getPrimaryGenreForAlbumCompletedEventHandler getPrimaryGenreForAlbumCompleted;
        
        /// <summary>
        /// RPC-style SOAP with an empty SOAPAction and the urn:rhapsodydirectmetadata namespace on
        /// both request and response; the return attribute names the response element that is read
        /// back as the method's result.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAlbumsReturn")]
        public AlbumMetadata[] getAlbums(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey) {
            // Blocks until the response arrives; Invoke finds this method's SOAP description by
            // the name "getAlbums", so the name must match the method and the array must list
            // arguments in the declared parameter order.
            object[] results = this.Invoke("getAlbums", new object[] {
                        albumIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The single return value sits at index 0 of the results array; a SOAP fault or
            // transport error is thrown by Invoke before this cast is reached.
            return ((AlbumMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking; the callback runs once the response is in, and
        /// asyncState travels back to it through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetAlbums(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAlbums", new object[] {
                        albumIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult that BegingetAlbums returned; EndInvoke waits if the call
        /// is still running and rethrows any failure, so the cast only sees a successful reply.
        /// </summary>
        public AlbumMetadata[] EndgetAlbums(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlbumMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that starts the event-based call with a null userState.
        /// </summary>
        public void getAlbumsAsync(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getAlbumsAsync(albumIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// userState tags the call so its completion can be told apart from others; the framework's
        /// InvokeAsync rejects a second call whose state object matches one still pending, so
        /// concurrent calls each need a distinct state.
        /// </summary>
        public void getAlbumsAsync(string[] albumIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // The callback delegate is created once on first use and then reused by every later
            // getAlbumsAsync call on this instance.
            if ((this.getAlbumsOperationCompleted == null)) {
                this.getAlbumsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAlbumsOperationCompleted);
            }
            // InvokeAsync records the caller's synchronization context, so the completion callback
            // is posted back to it, for example to the UI thread in a desktop app.
            this.InvokeAsync("getAlbums", new object[] {
                        albumIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getAlbumsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the framework's InvokeCompletedEventArgs; when no handler is attached, the
        /// result, including any error, is dropped without notice.
        /// </summary>
        private void OngetAlbumsOperationCompleted(object arg) {
            if ((this.getAlbumsCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw Results array, the Error, the Cancelled flag and the caller's
                // userState unchanged into the typed args, so handlers must check Error before
                // using the result.
                this.getAlbumsCompletedEventHandlerDelegate(this, new getAlbumsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Artist batch lookup, same shape as getAlbums, with arguments in the order ids,
        /// developerKey, cobrandId, filterRightsKey.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getArtistsReturn")]
        public ArtistMetadata[] getArtists(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey) {
            // The array order follows getArtists' own parameter list; it must change together with
            // the signature.
            object[] results = this.Invoke("getArtists", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // Result at index 0, cast to the artist metadata array the response element describes.
            return ((ArtistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; must be paired with EndgetArtists on the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetArtists(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getArtists", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits if needed and rethrows any fault before the cast.
        /// </summary>
        public ArtistMetadata[] EndgetArtists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ArtistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getArtistsAsync(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getArtistsAsync(artistIds, developerKey, cobrandId, filterRightsKey, null);
        }
        
        /// <summary>
        /// Same pattern as getAlbumsAsync: a distinct userState is needed for each concurrent call.
        /// </summary>
        public void getArtistsAsync(string[] artistIds, string developerKey, string cobrandId, long filterRightsKey, object userState) {
            // Lazily creates and caches the completion callback for this operation.
            if ((this.getArtistsOperationCompleted == null)) {
                this.getArtistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArtistsOperationCompleted);
            }
            this.InvokeAsync("getArtists", new object[] {
                        artistIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, this.getArtistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed completion only when a handler is attached.
        /// </summary>
        private void OngetArtistsOperationCompleted(object arg) {
            if ((this.getArtistsCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArtistsCompletedEventHandlerDelegate(this, new getArtistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Playlist lookup; unlike albums, artists and tracks, its arguments run ids, cobrandId,
        /// filterRightsKey, developerKey, so callers passing positional arguments must not copy the
        /// album order.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaylistsReturn")]
        public PlaylistMetadata[] getPlaylists(string[] playlistIds, string cobrandId, long filterRightsKey, string developerKey) {
            // Packed in this method's declared order, with developerKey last, because the
            // serializer matches array slots to parameters by position.
            object[] results = this.Invoke("getPlaylists", new object[] {
                        playlistIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // The return value is read from index 0 and cast to the playlist metadata array.
            return ((PlaylistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Begin form keeps the playlist argument order, with callback and asyncState appended
        /// after developerKey.
        /// </summary>
        public System.IAsyncResult BegingetPlaylists(string[] playlistIds, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPlaylists", new object[] {
                        playlistIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BegingetPlaylists; failures surface here as
        /// exceptions.
        /// </summary>
        public PlaylistMetadata[] EndgetPlaylists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PlaylistMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState, keeping developerKey in last position.
        /// </summary>
        public void getPlaylistsAsync(string[] playlistIds, string cobrandId, long filterRightsKey, string developerKey) {
            this.getPlaylistsAsync(playlistIds, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// Event-based form; the cached callback below delivers the outcome to the playlists
        /// completion handler.
        /// </summary>
        public void getPlaylistsAsync(string[] playlistIds, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // Created only on first use, then shared by later calls on this instance.
            if ((this.getPlaylistsOperationCompleted == null)) {
                this.getPlaylistsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaylistsOperationCompleted);
            }
            this.InvokeAsync("getPlaylists", new object[] {
                        playlistIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getPlaylistsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unpacks the framework args and raises the playlists completion only if a handler exists.
        /// </summary>
        private void OngetPlaylistsOperationCompleted(object arg) {
            if ((this.getPlaylistsCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPlaylistsCompletedEventHandlerDelegate(this, new getPlaylistsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Station lookup; it shares the playlist argument order, with developerKey last.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStationsReturn")]
        public StationMetadata[] getStations(string[] stationIds, string cobrandId, long filterRightsKey, string developerKey) {
            // Array order mirrors getStations' parameters, which differs from the album and track
            // lookups.
            object[] results = this.Invoke("getStations", new object[] {
                        stationIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey});
            // Index 0 holds the station array returned under the getStationsReturn element.
            return ((StationMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start with the station argument order, followed by callback and state.
        /// </summary>
        public System.IAsyncResult BegingetStations(string[] stationIds, string cobrandId, long filterRightsKey, string developerKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getStations", new object[] {
                        stationIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BegingetStations; it waits for completion and rethrows errors before the
        /// cast.
        /// </summary>
        public StationMetadata[] EndgetStations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StationMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getStationsAsync(string[] stationIds, string cobrandId, long filterRightsKey, string developerKey) {
            this.getStationsAsync(stationIds, cobrandId, filterRightsKey, developerKey, null);
        }
        
        /// <summary>
        /// A distinct userState is required for overlapping calls, as with the other Async forms.
        /// </summary>
        public void getStationsAsync(string[] stationIds, string cobrandId, long filterRightsKey, string developerKey, object userState) {
            // The callback is cached after first creation.
            if ((this.getStationsOperationCompleted == null)) {
                this.getStationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStationsOperationCompleted);
            }
            this.InvokeAsync("getStations", new object[] {
                        stationIds,
                        cobrandId,
                        filterRightsKey,
                        developerKey}, this.getStationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the result only when a stations completion handler is attached; otherwise it is
        /// discarded.
        /// </summary>
        private void OngetStationsOperationCompleted(object arg) {
            if ((this.getStationsCompletedEventHandlerDelegate != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStationsCompletedEventHandlerDelegate(this, new getStationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Track batch lookup, using the same argument order as getAlbums and getArtists.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:rhapsodydirectmetadata", ResponseNamespace="urn:rhapsodydirectmetadata")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTracksReturn")]
        public TrackMetadata[] getTracks(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey) {
            // Blocking call; the operation name and the positional array must stay in step with
            // this signature.
            object[] results = this.Invoke("getTracks", new object[] {
                        trackIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey});
            // The single return value at index 0 is cast to the track metadata array.
            return ((TrackMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; complete it with EndgetTracks.
        /// </summary>
        public System.IAsyncResult BegingetTracks(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTracks", new object[] {
                        trackIds,
                        developerKey,
                        cobrandId,
                        filterRightsKey}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits if needed, rethrows any fault, then casts the first result.
        /// </summary>
        public TrackMetadata[] EndgetTracks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TrackMetadata[])(results[0]));
        }
        
        /// <summary>
        /// Starts the event-based track lookup with a null userState by forwarding to the overload
        /// that also takes a userState.
        /// </summary>
        public void getTracksAsync(string[] trackIds, string developerKey, string cobrandId, long filterRightsKey) {
            this.getTracksAsync(trackIds, developerKey, cobrandId, filterRightsKey, null);
        }
    }
}
