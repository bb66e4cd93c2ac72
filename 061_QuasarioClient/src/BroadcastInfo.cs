/*
 * Describes one broadcast station for the media system: it can be filled from a web-service
 * Station or from an XML node, written back out as a broadcast XML element, and cloned. A stored
 * image name ties the object to a JPEG in the controller's broadcast folder. The Image and
 * Thumbnail getters load those files on first use and cache them, while assigning an image
 * directly cuts that tie.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Quasario.Client.MediaWebService;

namespace Quasario.Client
{
    public class BroadcastInfo : MediaInfo, ICloneable
    {
        public string Name = "";
        public string Description = "";
        public string Genre = "";
        public string Rating = "";
        public bool AudioOnly = false;
        public string Format = "";

        public Image m_image = null;
        public Image m_thumbnail = null;

        /// <summary>
        /// Base name of the controller-side JPEG, where empty means none. ImagePath and both lazy
        /// getters key off it, and only FromXml sets it to a non-empty value.
        /// </summary>
        private string m_imageName = "";

        public BroadcastInfo()
        {
        }

        public BroadcastInfo(Station station, Image image)
        {
            Name = station.CallSign;
            Description = station.Description;
            Genre = station.Genre;
            AudioOnly = station.AudioOnly;
            Format = station.Format;
            Location = station.Location;

            // Goes through the Image setter, which clears m_imageName, so the passed image is
            // never replaced by a controller load. Rating stays empty on this path.
            Image = image;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Location, Name);
        }

        public object Clone()
        {
            // Shallow copy: both objects share the same Image and thumbnail instances.
            return MemberwiseClone();
        }

        public override void FromXml(XmlNode node)
        {
            ID = XmlConvert.ToInt32(node["id"]);
            Name = XmlConvert.ToText(node["name"]);
            Description = XmlConvert.ToText(node["description"]);
            Genre = XmlConvert.ToText(node["genre"]);
            AudioOnly = XmlConvert.ToBoolean(node["audio_only"]);
            m_imageName = XmlConvert.ToText(node["img"]);
            // Assigned to the field rather than the Image property, so the name read from img is
            // kept. cover_art wins, and image is read only when cover_art yields null.
            m_image = XmlConvert.ToImage(node["cover_art"]);
            if (m_image == null)
            {
                m_image = XmlConvert.ToImage(node["image"]);
            }
            Location = XmlConvert.ToText(node["location"]);
        }

        public override string ToXml(bool all)
        {
            StringWriter s = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(s);

            xw.WriteStartElement("broadcast");
            xw.WriteElementString("name", Name);
            xw.WriteElementString("description", Description);
            xw.WriteElementString("genre", Genre);
            xw.WriteElementString("audio_only", AudioOnly.ToString());
            // Reads through the Image property, so serializing may load the picture from the
            // controller when only an image name is known.
            xw.WriteElementString("cover_art", XmlConvert.ToBase64(Image));

            if (all)
            {
                xw.WriteElementString("location", Location);
                xw.WriteElementString("img", m_imageName);
            }

            xw.WriteEndElement();
            xw.Close();

            return s.ToString();
        }

        public override string ImagePath
        {
            get
            {
                string path = null;

                if (m_imageName.Length > 0)
                {
                    // For example, an image name of abc gives broadcast\abc.jpg on Windows.
                    path = Path.Combine("broadcast", string.Format("{0}.jpg", m_imageName));
                }

                return path;
            }
        }

        public Image Image
        {
            get
            {
                if (m_image == null && m_imageName.Length > 0)
                {
                    // Nothing is cached when the load returns null, so each later get tries again.
                    m_image = C4System.Instance.FileManager.LoadImageOnController("broadcast", string.Format("{0}.jpg", m_imageName));
                }
                return m_image;
            }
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
                if (m_thumbnail == null && m_imageName.Length > 0)
                {
                    m_thumbnail = C4System.Instance.FileManager.LoadImageOnController("broadcast", string.Format("{0}_t.jpg", m_imageName));
                }
                return m_thumbnail;
            }
        }
    }
}
