using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace talvavio
{
	/// <summary>
	/// A picture size; its folder on the controller is named by it, e.g. "800x480".
	/// </summary>
	public class ScreenResolution
	{
		private Size m_screenSize;

		public ScreenResolution(int width, int height)
		{
			m_screenSize = new Size(width, height);
		}

		public Size ScreenSize
		{
			get { return m_screenSize; }
		}

		public override string ToString()
		{
			return string.Format("{0}x{1}", m_screenSize.Width, m_screenSize.Height);
		}
	}

	/// <summary>
	/// The sizes each picture is stored in: the list thumbnail and the preview (whose folders PhotoInfo reads), and
	/// one per resolution of the project's touch screens, as the controller answers them.
	/// </summary>
	public class ScreenResolutions
	{
		private readonly ScreenResolution m_thumbnail = new ScreenResolution(16, 16);
		private readonly ScreenResolution m_original = new ScreenResolution(320, 240);
		private readonly ArrayList m_resolutions = new ArrayList();

		public ScreenResolutions(XmlNode resolutions)
		{
			if (resolutions != null)
			{
				foreach (XmlNode resolution in resolutions.SelectNodes("resolution"))
				{
					m_resolutions.Add(new ScreenResolution(Convert.ToInt32(resolution["width"].InnerText), Convert.ToInt32(resolution["height"].InnerText)));
				}
			}
		}

		public ScreenResolution Thumbnail
		{
			get { return m_thumbnail; }
		}

		public ScreenResolution Original
		{
			get { return m_original; }
		}

		public ArrayList Resolutions
		{
			get { return m_resolutions; }
		}
	}
}
