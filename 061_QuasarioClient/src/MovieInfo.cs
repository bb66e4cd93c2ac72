using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using log4net;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	/// <summary>
	/// Movie metadata filled from controller XML, from the media web service, or from the all music
	/// guide's XML. Its cover art is loaded lazily from the controller by image name.
	/// </summary>
	public class MovieInfo : MediaInfo
	{
        /// <summary>
        /// The logger object
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public bool HasDetails;

		public string Title = "";
		public string Directors = "";
		public string Description = "";
		public string Cast = "";
		public string Rating = "";
		public string Genre = "";
		public string AspectRatio = "";
		public string Languages = "";
		public string ReleaseDate = "";
		public string ReleaseCompany = "";
		public string Length = "";

		internal Client.MediaWebService.Movie WebServiceMovie;

        private string      m_imageName = "";
        public Image        m_image = null;
        public Image        m_thumbnail = null;
 
        public MovieInfo()
		{
		}

        public MovieInfo(Client.MediaWebService.Movie movie)
		{
			if (movie != null)
			{
				this.WebServiceMovie = movie;
				this.Title = movie.Title;
				this.Genre = movie.Genre;
				// CoverArt must not be null here, or Length throws.
				if (movie.CoverArt.Length > 0)
				{
					this.m_image = XmlConvert.ToImage(movie.CoverArt);
				}
			}

		}

		public override string ToString()
		{
			return this.Title;
		}

        /// <summary>
        /// Directors and Cast are appended to, not replaced, so calling this twice duplicates the
        /// names.
        /// </summary>
        internal void AddDetails(Client.MediaWebService.MovieDetailsResult details)
		{
			if (details != null)
			{
				this.HasDetails = true;
				this.ReleaseCompany = details.Studio;
				this.Length = details.Length;
				this.Description = details.Synopsis;
				this.ReleaseDate = details.ReleaseYear;
				this.Rating = details.MPAA;
				if (String.IsNullOrEmpty(this.Genre))
					this.Genre = details.Genre;

				// Improve formatting of syopsis
				this.Description = this.Description.Replace("\n\n\n", "\r\n\r\n");
				this.Description = this.Description.Replace("\n\n", "\r\n");

				if (details.Directors != null)
				{
					foreach (string director in details.Directors)
					{
						if ((this.Directors != null) && (this.Directors.Length > 0))
						{
							this.Directors += "; ";
						}
						this.Directors += director;
					}
				}

				if (details.Cast != null)
				{
					foreach (string castMember in details.Cast)
					{
						if ((this.Cast != null) && (this.Cast.Length > 0))
						{
							this.Cast += "; ";
						}
						this.Cast += castMember;
					}
				}

				// Cover art from the details is used only when no image is already present. The
				// image field is checked directly, so nothing is loaded from the controller here.
				if ((this.m_image == null) && (details.CoverArt.Length > 0))
				{
					this.m_image = XmlConvert.ToImage(details.CoverArt);
				}
			}
		}

        /// <summary>
        /// Parses one metadata record that we got from AMG (the all music guide's web site).
        /// </summary>
        /// <param name="node">
        /// XML for one movie metadata record, as parsed by AMGScraper class
        /// </param>
        public void FromAMGXml(System.Xml.XmlNode node)
        {
            try
            {
                // Try to get a disc element somewhere under the any-single-node cruft
                // that AMG likes to put in every record
                System.Xml.XmlNode movieDetailsNode = node.SelectSingleNode("./discs/disc");

                if (movieDetailsNode != null)
                {
                    Title = XmlConvert.ToText(movieDetailsNode["title"]);
                    Rating = XmlConvert.ToText(movieDetailsNode["mpaa"]);

                    // Genre element is pretty buried.  No XPath 'anynode' in the .net framework, it seems
                    Genre = XmlConvert.ToText(movieDetailsNode.SelectSingleNode("./genre/genre"));
                    if (Genre.Length == 0)
                    {
                        Genre = XmlConvert.ToText(movieDetailsNode["genre"]);
                    }

                    Description = XmlConvert.ToText(movieDetailsNode["description"]);
                    AspectRatio = XmlConvert.ToText(movieDetailsNode["aspectRatios"]);
                    Languages = XmlConvert.ToText(movieDetailsNode["languages"]);
                    ReleaseDate = XmlConvert.ToText(movieDetailsNode["year"]);
                    ReleaseCompany = XmlConvert.ToText(movieDetailsNode["studio"]);

                    // Length is a tag runningTime that gives it the length in seconds, but we
                    // put in hours on the UI, so massage it here
                    Length = XmlConvert.ToText(movieDetailsNode["runningTime"]);
                    if (Length.Length > 0)
                    {
                        try
                        {
                            // Seconds become whole minutes, rounded down; e.g. 5430 gives "90".
                            // Text that is not a number clears Length.
                            int lengthSeconds = System.Convert.ToInt32(Length);
                            int lengthMinutes = lengthSeconds / 60;
                            Length = lengthMinutes.ToString();
                        }
                        catch (Exception)
                        {
                            Length = "";
                        }
                    }

                    // Note, cast members can be listed as a single last-name,[list, of, first, names, here]
                    // (this is Avatar's listing...).  Be sure to pass these through ConvertCommaSeperatedName.
                    foreach (System.Xml.XmlNode directorNode in movieDetailsNode.SelectNodes("./directors/director/name"))
                    {
                        if ((this.Directors != null) && (this.Directors.Length > 0))
                        {
                            this.Directors += "; ";
                        }

                        string directorText = XmlConvert.ToText(directorNode);
                        this.Directors += ConvertCommaSeperatedName(directorText);
                    }

                    foreach (System.Xml.XmlNode castNode in movieDetailsNode.SelectNodes("./cast/castMember/name"))
                    {
                        if ((this.Cast != null) && (this.Cast.Length > 0))
                        {
                            this.Cast += "; ";
                        }

                        string castText = XmlConvert.ToText(castNode);
                        this.Cast += ConvertCommaSeperatedName(castText);
                    }
                }

                // Image URLs are under the movie node, not the disc node.
                string imageURL = XmlConvert.ToText(node["imageURL"]);
                if (imageURL.Length > 0)
                {
                    // The image that we get from AMG defaults to cov75.gif, but we can go up to
                    // on the server side to cov250 as well.  See if changing the last bit works
                    imageURL = imageURL.Replace("cov75", "cov250");

                    // Download the image from the server
                    using (Stream xmlStream = new WebClient().OpenRead(imageURL))
                    {
                        if (xmlStream != null)
                        {
                            // The setter clears m_imageName, so ImagePath and Thumbnail no longer
                            // point at a controller file.
                            using (Image loaded = Image.FromStream(xmlStream))
                            {
                                this.Image = new Bitmap(loaded);
                            }
                        }
                    }
                }
            }
            catch (Exception msgException)
            {
                log.Error(String.Format("Error parsing amg xml: {0}", node.OuterXml), msgException);
            }
        }

        /// <summary>
        /// Replaces every field except HasDetails. ID and location are read here, but ToXml writes
        /// location only when "all" is set and never writes ID.
        /// </summary>
        public override void FromXml(System.Xml.XmlNode node)
        {
            ID = XmlConvert.ToInt32(node["id"]);
            Title = XmlConvert.ToText(node["title"]);
            Directors = XmlConvert.ToText(node["directors"]);
            Description = XmlConvert.ToText(node["description"]);
            Cast = XmlConvert.ToText(node["cast"]);
            Rating = XmlConvert.ToText(node["rating"]);
            Genre = XmlConvert.ToText(node["genre"]);
            AspectRatio = XmlConvert.ToText(node["aspect_ratio"]);
            Languages = XmlConvert.ToText(node["languages"]);
            ReleaseDate = XmlConvert.ToText(node["release_date"]);
            ReleaseCompany = XmlConvert.ToText(node["release_company"]);
            Length = XmlConvert.ToText(node["length"]);
            m_imageName = XmlConvert.ToText(node["img"]);
            m_image = XmlConvert.ToImage(node["cover_art"]);
            Location = XmlConvert.ToText(node["location"]);
        }

        public override string ToXml(bool all)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

            xmlWriter.WriteStartElement("movie");

            xmlWriter.WriteElementString("title", Title);
            xmlWriter.WriteElementString("directors", Directors);
            xmlWriter.WriteElementString("description", Description);
            xmlWriter.WriteElementString("cast", Cast);
            xmlWriter.WriteElementString("rating", Rating);
            xmlWriter.WriteElementString("genre", Genre);
            xmlWriter.WriteElementString("aspect_ratio", AspectRatio);
            xmlWriter.WriteElementString("languages", Languages);
            xmlWriter.WriteElementString("release_date", ReleaseDate);
            xmlWriter.WriteElementString("release_company", ReleaseCompany);
            xmlWriter.WriteElementString("length", Length);

            // Reading Image may load the cover from the controller first.
            xmlWriter.WriteElementString("cover_art", XmlConvert.ToBase64(Image));

            if (all)
            {
                xmlWriter.WriteElementString("location", Location);
                xmlWriter.WriteElementString("img", m_imageName);
            }

            xmlWriter.WriteEndElement();

            xmlWriter.Close();

            return (stringWriter.ToString());
        }

        public override string ImagePath
		{
            get
            {
                string path = null;
                if (m_imageName.Length > 0)
                {
                    // e.g. the name "123" gives "movie\123.jpg". Null when there is no name.
                    path = Path.Combine("movie", string.Format("{0}.jpg", m_imageName));
                }
                return (path);
            }
        }

        public Image Image
        {
            get
            {
                if (m_image == null)
                {
                    if (m_imageName.Length > 0)
                    {
                        m_image = C4System.Instance.FileManager.LoadImageOnController("movie", string.Format("{0}.jpg", m_imageName));
                    }
                }
                return (m_image);
            }
            // Setting an image drops the controller name, so the next ToXml writes an empty "img"
            // element.
            set
            {
                m_imageName = "";
                m_image = value;
            }
        }

        public Image Thumbnail
        {
            get
            {
                if (m_thumbnail == null)
                {
                    if (m_imageName.Length > 0)
                    {
                        m_thumbnail = C4System.Instance.FileManager.LoadImageOnController("movie", string.Format("{0}_t.jpg", m_imageName));
                    }
                }
                return (m_thumbnail);
            }
        }

        /// <summary>
        /// Converts from [cast member 1, cast member 2, ..., last name] to current DB format to
        /// [first name, last name, [alt names]]
        /// </summary>
        /// <param name="text">Any comma seperated cast/place names</param>
        /// <returns>The rewritten name</returns>
        private string ConvertCommaSeperatedName(string text)
        {
            // Start with the last name, then for each previous string, append that string to the
            // previous in front of a blank, but be sure to chop off anything that starts with a bracket
            // We go in reverse so that the points ordering of current behavior will be maintained
            string theText = text;

            string[] splitStrings = theText.Split(',');
            string restulString = null;

            for (int i = splitStrings.Length - 1; i >= 0; i--)
            {
                string currToken = splitStrings[i];

                // Chop off any alternate names (identified by brackets
                currToken = currToken.Split('[')[0];
                currToken = currToken.Trim();

                if (restulString != null)
                    restulString += " ";

                restulString += currToken;
            }

            return restulString;
        }
	}
}
