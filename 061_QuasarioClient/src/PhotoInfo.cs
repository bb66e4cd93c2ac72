/*
 * Describes one photo by file name and folder. It derives a display name from the file name and,
 * on first read, loads a small thumbnail and a larger image through the controller's file manager.
 * Both images are cached in fields, and changing the folder or file name drops them so the next
 * read loads again.
 */
namespace Quasario.Client {
	#region Using Directives
	using System;
	using System.IO;
	using System.Xml;
	using System.Drawing;
	using System.Data.SQLite;
	using Quasario;
	#endregion

	#region Local Classes
    public class PhotoInfo {
        private Image m_image = null;
        private Image m_thumbnail = null;

        private string m_imageName = "";
		private string m_imageFileName = "";
		private string m_imagePath = "";

        public PhotoInfo() {
        }
        /// <summary>
        /// The name is set to null here so that the first ImageName read derives it from the file
        /// name. The default constructor leaves it empty, and ImageName then returns the empty
        /// string.
        /// </summary>
        public PhotoInfo(string imageFileName, string imagePath) {
            this.m_imageFileName = imageFileName;
            this.m_imagePath = imagePath;

            this.m_imageName = null;
            this.m_thumbnail = null;
        }

        public void FromXml(XmlNode node) {
        }

        public string ImageFileName {
            get { return m_imageFileName; }
            // Changing the file name also clears the path, the thumbnail, the full image and the
            // derived name. The thumbnail and Image getters then return null until ImagePath is
            // set again.
            set { m_imageFileName = value; m_imageName = null; m_imagePath = null; m_thumbnail = null; m_image = null; }
        }

        public string ImageName {
            get {
                if (m_imageName == null) {
                    if (m_imageFileName.Length > 0) {
                        // Keeps everything before the last "_C4". For "Garden_C4_2" that is index
                        // 6, giving "Garden". With no "_C4" the name stays null, so each read
                        // searches again and returns null.
                        int locationOfC4 = m_imageFileName.LastIndexOf("_C4");
                        if (locationOfC4 != -1) {
                            m_imageName = m_imageFileName.Substring(0, locationOfC4);
                        }
                    }
                }
                return m_imageName;
            }
            set { m_imageName = value; }
        }

        public string ImagePath {
            get { return m_imagePath; }
            // Drops both cached images so they are reloaded from the new folder. The derived name
            // is kept.
            set { m_imagePath = value; m_thumbnail = null; m_image = null; }
        }

        public Image Thumbnail {
            get {
                // Loads only when nothing is cached and both file name and path are set. The file
                // is "<name>.jpg" inside the "16x16" subfolder of the path. A null from the loader
                // leaves the cache empty, so the next read tries again.
                if (m_thumbnail == null && m_imageFileName.Length > 0 && !String.IsNullOrEmpty(m_imagePath)) {
                    m_thumbnail = C4System.Instance.FileManager.LoadPhotoOnController(Path.Combine(m_imagePath, @"16x16"), String.Format("{0}.jpg", m_imageFileName));
                }
                return m_thumbnail;
            }
            set { m_thumbnail = value; }
        }

        public Image Image {
            get {
                // The full image comes from the "320x240" subfolder. Setting ImagePath or
                // ImageFileName clears this cache, so the next read loads the new photo.
                if (m_image == null && m_imageFileName.Length > 0 && !String.IsNullOrEmpty(m_imagePath)) {
                    m_image = C4System.Instance.FileManager.LoadPhotoOnController(Path.Combine(m_imagePath, @"320x240"), String.Format("{0}.jpg", m_imageFileName));
                }
                return m_image;
            }
            set { m_image = value; }
        }
    }
	#endregion
}
