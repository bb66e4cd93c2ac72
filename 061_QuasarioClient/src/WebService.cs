/*
 * Wraps the generated Media web service proxy for lineup, station, album and movie lookups. Search
 * and listing calls start an asynchronous request and pass the caller's delegate as the async
 * state. A private callback then ends the request, turns the reply into client objects and hands
 * them back, and Abort cancels such a request. Album and movie details, and the single-album
 * lookup, are blocking calls. Settings from the Web configuration section are read once in the
 * constructor. Failures are logged, often shown in a message box, and sometimes answered with an
 * empty list.
 */
namespace Quasario.Client {
	#region Using Directives
	using System;
	using System.Xml;
	using System.Timers;
	using System.Net.NetworkInformation;
	using System.Collections;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Data.SQLite;
	using System.Configuration;
	using Quasario.Client.MediaWebService;
	using log4net;
	using Quasario;
	#endregion

	#region WebService
	public class WebService {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// One proxy instance is shared by every call, blocking or asynchronous, so a Url change
		/// here applies to all of them.
		/// </summary>
		private MediaWebService.Media m_webService;
		/// <summary>
		/// m_preferExactMatches chooses ExactMatch or SimilarMatch in AlbumSearch and MovieSearch.
		/// m_includeAdultContent is passed only by MovieSearch. Both stay false when the Web
		/// section is absent.
		/// </summary>
		private bool m_preferExactMatches;
		private bool m_includeAdultContent;

		public WebService() {
			m_webService = new Quasario.Client.MediaWebService.Media();

            // Get config file for web service url and parameters
            System.Collections.Specialized.NameValueCollection WebServiceSettings = (System.Collections.Specialized.NameValueCollection)ConfigurationManager.GetSection("Web");

            // Without the section, the proxy keeps its built-in Url and both flags stay false.
            // Convert.ToBoolean returns false for a missing key and throws FormatException for
            // text other than "true" or "false", in any letter case.
            if (WebServiceSettings != null)
            {
                m_webService.Url = WebServiceSettings["MediaServiceURL"];
                m_preferExactMatches = Convert.ToBoolean(WebServiceSettings["PreferExactMatches"]);
                m_includeAdultContent = Convert.ToBoolean(WebServiceSettings["IncludeAdultContent"]);
            }
		}

		#region General Methods
		/// <summary>
		/// Cancels a request started by one of the Begin methods, and ignores handles of any other
		/// type. Waiting on the handle means the request has finished before this returns. The
		/// callbacks here show no message for a RequestCanceled WebException, which is the status
		/// an aborted request reports.
		/// </summary>
		public void Abort( IAsyncResult asyncResult ) {
			System.Web.Services.Protocols.WebClientAsyncResult result = asyncResult as System.Web.Services.Protocols.WebClientAsyncResult;
			if (result != null) {
				result.Abort();
				result.AsyncWaitHandle.WaitOne();
			}
		}
		#endregion

		#region Lineups
		public IAsyncResult GetLineups(string zipCode, string type, LineupsAsyncCallback callback) {
			IAsyncResult asynch = null;
			try{
				// The type text is matched to LineupType ignoring case. An unknown name throws
				// ArgumentException, which the general catch below handles.
				LineupType llType = (LineupType) Enum.Parse( typeof( LineupType), type, true );
				// The caller's delegate travels as the async state, so GetLineupsCallback can find
				// it without any shared field.
				asynch = m_webService.BeginGetLineups(zipCode, llType, new AsyncCallback(GetLineupsCallback), callback);
			} catch( System.Web.Services.Protocols.SoapException e) {
				// A SOAP fault while starting only shows a message. The callback is never called
				// and null is returned.
				log.Error("Error making web service call", e);
				C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			} catch (Exception e) {
				// Any other failure answers at once with an empty Lineups array. The callback runs
				// on the calling thread before GetLineups returns null.
				LineupsResult result = new LineupsResult();
				result.Lineups = new Lineup[0];
				log.Error("Error making get line-up web service call: ", e );
				callback(result);
			}
			return asynch;
		}
		/// <summary>
		/// Runs when the lineup request completes. It ends the request and forwards the reply to
		/// the delegate taken from the async state.
		/// </summary>
		private void GetLineupsCallback(IAsyncResult result) {
            try
            {
                LineupsAsyncCallback callback = result.AsyncState as LineupsAsyncCallback;

                // EndGetLineups rethrows any failure of the request. When the reply is null, and
                // in the WebException branch below, the caller gets no callback at all.
                LineupsResult lineupsResult = m_webService.EndGetLineups(result);

                if (lineupsResult != null)
                {
                    callback(lineupsResult);
                }
            }
            catch (System.Net.WebException e)
            {
                // A connect failure and other statuses get different messages. RequestCanceled,
                // the status after Abort, shows nothing. The station, music and movie callbacks
                // follow the same pattern.
                if (e.Status == System.Net.WebExceptionStatus.ConnectFailure) {
                    C4System.Instance.ShowMessageBox("Unable to connect to the media web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }else if (e.Status != System.Net.WebExceptionStatus.RequestCanceled) {
                    C4System.Instance.ShowMessageBox("The following error occured while trying to connect to media web service:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // After a SOAP fault the caller still receives a result, with an empty Lineups
                // array.
                LineupsAsyncCallback callback = result.AsyncState as LineupsAsyncCallback;
                if (callback != null)
                {
                    LineupsResult lineupsResult = new LineupsResult();
                    lineupsResult.Lineups = new Lineup[0];
                    callback(lineupsResult);
                }
            }

		}
		#endregion

		#region Stations
		public IAsyncResult GetStations(string lineupID, MediaCallback callback) {
			IAsyncResult asynch = null;
			try{
				// As with lineups, a failure other than a SOAP fault while starting hands an empty
				// ArrayList to the callback at once. A SOAP fault only shows a message.
				asynch = m_webService.BeginGetStations(lineupID, new AsyncCallback(GetStationsCallback), callback);
			} catch( System.Web.Services.Protocols.SoapException e) {
				log.Error("Error making web service call", e);
				C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			} catch (Exception e) {
				log.Error("Get stations web service call failed: ", e );
				callback(new ArrayList());
			}
			return asynch;
		}
		private void GetStationsCallback(IAsyncResult result) {
            try
            {

                MediaCallback callback = result.AsyncState as MediaCallback;

                StationsResult stationResult = m_webService.EndGetStations(result);

                // Error codes 0 and 4 are both accepted as success. Any other code is logged and
                // shown, yet the stations present are still processed. The result is dereferenced
                // here before the null test below.
                if (stationResult.ErrorCode != 0 && stationResult.ErrorCode != 4)
                {
                    log.Error(String.Format("Error communicating with Web Service: {0}", stationResult.ErrorDescription));
                    C4System.Instance.ShowMessageBox("An error occured communicating with the Web Service\nView the log for details.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                ArrayList stationList = new ArrayList();

                if (stationResult != null && stationResult.Stations != null)
                {
                    foreach (Station webServiceStation in stationResult.Stations)
                    {
                        Image logo = null;
                        // Each station with an ImageID is matched against the result's Images by a
                        // linear scan that stops at the first equal ID, so a duplicate ID takes
                        // the first image. For 20 stations and 20 images that is at most 400
                        // comparisons. A station without a match keeps a null logo.
                        if (webServiceStation.ImageID.Length > 0)
                        {
                            foreach (MediaWebService.StationImage webServiceImage in stationResult.Images)
                            {
                                if (webServiceImage.ImageID == webServiceStation.ImageID)
                                {
                                    logo = XmlConvert.ToImage(webServiceImage.Image);
                                    break;
                                }
                            }
                        }
                        BroadcastInfo BI = new BroadcastInfo(webServiceStation, logo);
                        stationList.Add(BI);
                    }
                }
                // The list holds one BroadcastInfo per station, in the order the service returned
                // them. It is empty when Stations is null.
                if (callback != null)
                {
                    callback(stationList);
                }
            }
            catch (System.Net.WebException e)
            {
                if (e.Status == System.Net.WebExceptionStatus.ConnectFailure) {
                    C4System.Instance.ShowMessageBox("Unable to connect to the media web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else if (e.Status != System.Net.WebExceptionStatus.RequestCanceled) {
                    C4System.Instance.ShowMessageBox("The following error occured while trying to connect to media web service:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                MediaCallback callback = result.AsyncState as MediaCallback;
                if (callback != null)
                {
                    callback(new ArrayList());
                }
            }
		}
		#endregion

		#region Music
		/// <summary>
		/// Blocks until two requests finish: a search limited to one album, then that album's
		/// details. Returns null when nothing matches or when any exception occurs. Failures are
		/// only logged, never shown. ExactMatches is left unset here, unlike in AlbumSearch.
		/// </summary>
		internal AlbumInfo FindAlbumByTitleAndArtist(string title, string artist) {
			AlbumInfo searchResult = null;

			try {
				MusicSearchRequest request = new MusicSearchRequest();
				request.AlbumTitle = title;
				request.Artist = artist;
				request.IncludeCoverArt = true;
				request.TopN = 1;
				request.ShowMainAlbums = true;
				request.ShowCompilations = true;
				MusicSearchResult result = m_webService.SearchMusic(request);

				if (result.ErrorCode != 0 && result.ErrorCode != 4) {
					log.Error(String.Format("Error communicating with Web Service: {0}", result.ErrorDescription));
				}

				if (result.Albums != null && result.Albums.Length > 0) {
					// With TopN set to 1, the first album is the only candidate the service
					// returns.
					Album matchedAlbum = result.Albums[0];

					AlbumDetailsResult detailsResult = m_webService.GetMusicDetails(matchedAlbum.AlbumID);

					// A detail error code is logged, but the AlbumInfo is still built and given
					// whatever details came back.
					if (detailsResult.ErrorCode != 0 && detailsResult.ErrorCode != 4) {
						log.Error(String.Format("Error communicating with Web Service: {0}", detailsResult.ErrorDescription));
					}

					searchResult = new AlbumInfo(matchedAlbum);
					searchResult.AddDetails(detailsResult);
				}
			} catch (System.Net.WebException e) {
				log.Error("Error communicating with Webservice", e);
			} catch (System.Web.Services.Protocols.SoapException e) {
				log.Error("Error communicating with Webservice", e);
			} catch (Exception e) {
				log.Error("Error communicating with Webservice", e);
			}

			return searchResult;
		}

		/// <summary>
		/// Starts an asynchronous search for up to 100 albums. The caller's MediaCallback later
		/// receives an ArrayList of AMGAlbumInfo from SearchMusicCallback. The returned handle can
		/// be passed to Abort, and it is null when starting fails.
		/// </summary>
		public IAsyncResult AlbumSearch(string title, string artist, MediaCallback mediaCallBack) {
			IAsyncResult result = null;

			try {
				MusicSearchRequest request = new MusicSearchRequest();
				request.AlbumTitle = title;
				request.Artist = artist;
				request.IncludeCoverArt = true;
				request.TopN = 100;
				request.ExactMatches = (m_preferExactMatches)?ExactMatchOptions.ExactMatch:ExactMatchOptions.SimilarMatch;
				request.ShowMainAlbums = true;
				request.ShowCompilations = true;
				result = m_webService.BeginSearchMusic(request, new AsyncCallback(SearchMusicCallback), mediaCallBack);
			} catch (System.Web.Services.Protocols.SoapException e) {
				log.Error("Error making web service call", e);
				C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			} catch (Exception e) {
				log.Error("Error making movie search web service call: ", e );
				// The empty list is delivered synchronously, before this method returns null.
				mediaCallBack(new ArrayList());
			}
			return result;
		}
		/// <summary>
		/// Runs when the album search completes. It rebuilds the caller's MediaCallback from the
		/// async state and converts each returned album.
		/// </summary>
		private void SearchMusicCallback(IAsyncResult Result) {
            try
            {
                MediaCallback Callback = Result.AsyncState as MediaCallback;
                MusicSearchResult searchResult = m_webService.EndSearchMusic(Result);
                ArrayList albumList = new ArrayList();

                // The ErrorCode is read before the null check below, so a null result throws here.
                // Only WebException and SoapException are caught in this callback.
                if (searchResult.ErrorCode != 0 && searchResult.ErrorCode != 4)
                {
                    log.Error(String.Format("Error communicating with Web Service: {0}", searchResult.ErrorDescription));
                    C4System.Instance.ShowMessageBox("An error occured communicating with the Web Service\nView the log for details.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                if (searchResult != null && searchResult.Albums != null)
                {
                    // Each album becomes an AMGAlbumInfo, and the list is empty when the service
                    // returns no albums.
                    foreach (Album webServiceAlbum in searchResult.Albums)
                    {
                        AMGAlbumInfo AI = new AMGAlbumInfo(webServiceAlbum);
                        albumList.Add(AI);
                    }
                }

                if (Callback != null)
                {
                    Callback(albumList);
                }
            }
            catch (System.Net.WebException e)
            {
                if (e.Status == System.Net.WebExceptionStatus.ConnectFailure) {
                    C4System.Instance.ShowMessageBox("Unable to connect to the media web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                } else if (e.Status != System.Net.WebExceptionStatus.RequestCanceled) {
                    C4System.Instance.ShowMessageBox("The following error occured while trying to connect to media web service:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                MediaCallback Callback = Result.AsyncState as MediaCallback;
                if (Callback != null)
                {
                    Callback(new ArrayList());
                }
            }

		}

		/// <summary>
		/// Fills in details on an existing AlbumInfo with a blocking request keyed by the album's
		/// AlbumID. Nothing is requested when WebServiceAlbum is null.
		/// </summary>
		public void PopulateAlbumDetails(AlbumInfo info) {
            try
            {
                if (info.WebServiceAlbum != null)
                {
                    AlbumDetailsResult detailResults = m_webService.GetMusicDetails(info.WebServiceAlbum.AlbumID);

                    // A non-success code shows a message, but AddDetails still runs with the
                    // returned result.
                    if (detailResults.ErrorCode != 0 && detailResults.ErrorCode != 4)
                    {
                        log.Error(String.Format("Error communicating with Web Service: {0}", detailResults.ErrorDescription));
                        C4System.Instance.ShowMessageBox("An error occured communicating with the Web Service\nView the log for details.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    info.AddDetails(detailResults);
                }
            }catch (System.Net.WebException e)
            {
                // Unlike the asynchronous callbacks, this branch has no RequestCanceled case, so
                // every status other than ConnectFailure shows the error message.
                if (e.Status == System.Net.WebExceptionStatus.ConnectFailure) {
                    C4System.Instance.ShowMessageBox("Unable to connect to the media web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                } else {
                    C4System.Instance.ShowMessageBox("The following error occured while trying to connect to media web service:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }catch (System.Web.Services.Protocols.SoapException e) {
				log.Error("Error making web service call", e);
				C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}catch (Exception e) {
				// Any other exception, including one thrown by AddDetails, is only logged.
				log.Error("Error making album details web services call: ", e );
			}
		}
		#endregion

		#region Movies
		/// <summary>
		/// Follows the same flow as AlbumSearch, for up to 100 movies. Adult titles are requested
		/// only when IncludeAdultContent is true in configuration. The callback later receives an
		/// ArrayList of MovieInfo.
		/// </summary>
		public IAsyncResult MovieSearch(string title, MediaCallback mediaCallBack) {
			IAsyncResult asynch = null;
			AsyncCallback Callback = new AsyncCallback(SearchMoviesCallback);
			try {
				MovieSearchRequest request = new MovieSearchRequest();
				request.Title = title;
				request.IncludeCoverArt = true;
				request.TopN = 100;
				request.IncludeAdultContent = m_includeAdultContent;
				request.ExactMatches = (m_preferExactMatches)?ExactMatchOptions.ExactMatch:ExactMatchOptions.SimilarMatch;
				asynch = m_webService.BeginSearchMovies(request, Callback, mediaCallBack);
			} catch (System.Web.Services.Protocols.SoapException e) {
				log.Error("Error making web service call", e);
				C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			} catch (Exception e) {
				log.Error("Error making movie search web service call: ", e );
				mediaCallBack(new ArrayList());
			}
			return asynch;
		}
		/// <summary>
		/// Runs when the movie search completes, with the same success codes (0 and 4) and the same
		/// error handling as SearchMusicCallback.
		/// </summary>
		private void SearchMoviesCallback(IAsyncResult Result) {
            try
            {
                MediaCallback Callback = Result.AsyncState as MediaCallback;
                MovieSearchResult movieResult = m_webService.EndSearchMovies(Result);

                if (movieResult.ErrorCode != 0 && movieResult.ErrorCode != 4)
                {
                    log.Error(String.Format("Error communicating with Web Service: {0}", movieResult.ErrorDescription));
                    C4System.Instance.ShowMessageBox("An error occured communicating with the Web Service\nView the log for details.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                ArrayList movieList = new ArrayList();

                if (movieResult != null && movieResult.Movies != null)
                {
                    foreach (MediaWebService.Movie webServiceMovie in movieResult.Movies)
                    {
                        // Each movie becomes a MovieInfo, in the order the service returned them.
                        MovieInfo MI = new MovieInfo(webServiceMovie);
                        movieList.Add(MI);
                    }
                }

                if (Callback != null)
                {
                    Callback(movieList);
                }
            }catch (System.Net.WebException e)
            {
                if (e.Status == System.Net.WebExceptionStatus.ConnectFailure) {
                    C4System.Instance.ShowMessageBox("Unable to connect to the media web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                } else if (e.Status != System.Net.WebExceptionStatus.RequestCanceled) {
                    C4System.Instance.ShowMessageBox("The following error occured while trying to connect to media web service:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                MediaCallback Callback = Result.AsyncState as MediaCallback;
                if (Callback != null)
                {
                    Callback(new ArrayList());
                }
            }
		}

		/// <summary>
		/// Works as the blocking counterpart of PopulateAlbumDetails for MovieInfo, keyed by
		/// MovieID. It skips items whose WebServiceMovie is null and handles WebException statuses
		/// the same way, with no RequestCanceled case.
		/// </summary>
		public void PopulateMovieDetails(MovieInfo info) {
            try
            {
                if (info.WebServiceMovie != null)
                {
                    MovieDetailsResult details = m_webService.GetMovieDetails(info.WebServiceMovie.MovieID);

                    if (details.ErrorCode != 0 && details.ErrorCode != 4)
                    {
                        log.Error(String.Format("Error communicating with Web Service: {0}", details.ErrorDescription));
                        C4System.Instance.ShowMessageBox("An error occured communicating with the Web Service\nView the log for details.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    // Details are added even after a non-success code was reported above.
                    info.AddDetails(details);
                }
            }
            catch (System.Net.WebException e)
            {
                if (e.Status == System.Net.WebExceptionStatus.ConnectFailure) {
                    C4System.Instance.ShowMessageBox("Unable to connect to the media web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else {
                    C4System.Instance.ShowMessageBox("The following error occured while trying to connect to media web service:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e) {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(String.Format("The media web service experienced the following error:\n{0}", e.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }catch (Exception e) {
				log.Error("Web services error trying to populate the movie details: ", e );
			}
		}
		#endregion
	}
	#endregion
}
