/*
 * Imports DVD locations from a CSV file for one device by looking up each title through the media
 * web service, one search at a time. m_locations works as a queue whose head is the title being
 * searched. parseFile starts the first search, each OnSearchResults callback adds a movie to the
 * media manager with the head's location, and findNextDvd drops the head and starts the next
 * search. Progress goes out through FireMediaScanProgress, and a Stop press or the end of the list
 * unsubscribes and reports 0 of 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using LumenWorks.Framework.IO.Csv;

namespace Quasario.Client
{
    public class DvdLocationInfoImporter : IDisposable
    {
        private static readonly ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        private Device m_device = null;

        /// <summary>
        /// The one outstanding search. Any earlier search is aborted before a new one starts, and
        /// Dispose aborts it too.
        /// </summary>
        private IAsyncResult m_asyncResult = null;

        private List<DvdLocationInfo> m_locations = null;
        /// <summary>
        /// List size at parse time, used as the total for progress.
        /// </summary>
        private int m_startingSize;
        /// <summary>
        /// Set by Stop so that a callback arriving afterwards starts no new search.
        /// </summary>
        private bool m_stopPressed;

        public DvdLocationInfoImporter(Device device)
        {
            m_device = device;
        }

        private void Instance_MediaScanStopButtonPressed()
        {
            C4System.Instance.MediaScanStopButtonPressed -= Instance_MediaScanStopButtonPressed;
            m_stopPressed = true;
            if (m_asyncResult != null)
            {
                C4System.Instance.MediaManager.Webservice.Abort(m_asyncResult);
            }
            // Clearing empties the list, so a late OnSearchResults after Stop finds nothing to
            // handle and returns.
            m_locations.Clear();
            C4System.Instance.FireMediaScanProgress(m_device.ID, 0, 0);
        }

        private void UpdateProgress()
        {
            // Reports progress as total minus remaining; with 10 titles and 7 left, it reports 3
            // of 10.
            C4System.Instance.FireMediaScanProgress(m_device.ID, m_startingSize, m_startingSize - m_locations.Count);
        }

        private void findNextDvd()
        {
            if (m_stopPressed)
            {
                return;
            }

            // The head is the title just handled.
            if (m_locations.Count != 0)
            {
                m_locations.RemoveAt(0);
            }

            if (m_locations.Count != 0) // if more movies to look at...
            {
                UpdateProgress();
                findAMatch(m_locations[0].Title);
            }
            else // done, unregister
            {
                if (m_asyncResult != null)
                {
                    C4System.Instance.MediaManager.Webservice.Abort(m_asyncResult);
                }

                C4System.Instance.MediaScanStopButtonPressed -= Instance_MediaScanStopButtonPressed;
                C4System.Instance.FireMediaScanProgress(m_device.ID, 0, 0);
            }
        }

        private void findAMatch(string title)
        {
            if (m_asyncResult != null)
            {
                C4System.Instance.MediaManager.Webservice.Abort(m_asyncResult);
            }

            m_asyncResult = C4System.Instance.MediaManager.Webservice.MovieSearch(title,
                new MediaCallback(this.OnSearchResults));
        }

        public void parseFile(string fileName)
        {
            m_locations = DvdLocationInfo.GetDvdLocationsFromCsvFile(fileName);
            m_startingSize = m_locations.Count;

            // An empty file starts nothing: no subscription, no search and no progress event.
            if (m_locations.Count != 0)
            {
                this.m_stopPressed = false;
                C4System.Instance.MediaScanStopButtonPressed += Instance_MediaScanStopButtonPressed;
                UpdateProgress();
                findAMatch(m_locations[0].Title);
            }
        }

        private void OnSearchResults(ArrayList movies)
        {
            MovieInfo info;

            if (m_locations.Count == 0)
            {
                return;
            }
          
            if( movies == null || movies.Count == 0 )
            {
                log.Debug(String.Format("Unable to find a match for movie {0} at location {1}", m_locations[0].Title, m_locations[0].Location));
                // A movie wasn't found.  Create a placeholder DVD using the movie name we were given.
                info = new MovieInfo();
                info.Title = m_locations[0].Title;
            }
            else
            {
                // Only the first search result is used, and its details are fetched when it lacks
                // them.
                info = (MovieInfo)movies[0];

                if (!info.HasDetails)
                {
                    C4System.Instance.MediaManager.Webservice.PopulateMovieDetails(info);
                }
            }

            info.Location = m_locations[0].Location.ToString();
            C4System.Instance.MediaManager.AddMovieMedia(m_device.ID, info);

            findNextDvd();
        }

        public void Dispose()
        {
            if (m_asyncResult != null)
            {
                C4System.Instance.MediaManager.Webservice.Abort(m_asyncResult);
            }
        }
    }
}
