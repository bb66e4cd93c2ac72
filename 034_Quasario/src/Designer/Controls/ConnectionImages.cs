/*
 * Loads a strip of 16x16 icons from an embedded GIF into an ImageList and maps connection binding
 * class names to image indices in that list. Callers hand ImageList to a control and call
 * GetIndexByType for each item. The class name is tried first, the binding type only when no name
 * matched, and index 21 is the final fallback.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Quasario.Designer.Controls
{
	public class ConnectionImages
	{
		public ConnectionImages()
		{
			m_imageList = new ImageList();
			m_imageList.ImageSize = new Size(16, 16);
			using(Stream stream = this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.connection_strip.gif"))
			{
				Bitmap bitmap = new Bitmap(stream);
				// AddStrip takes the image count from the bitmap width divided by the 16-pixel
				// ImageSize, so the order of icons in the resource must match the indices chosen
				// below.
				m_imageList.Images.AddStrip(bitmap);
			}
		}

		public ImageList ImageList
		{
			get { return m_imageList; }
		}

		public int GetIndexByType(string bindingClass)
		{
			// Digital has no branch in the type fallback, so with this overload an unmatched name
			// always gets 21.
			return GetIndexByType(bindingClass, Quasario.Client.BindingType.Digital);
		}

		public int GetIndexByType(string bindingClass, Quasario.Client.BindingType type)
		{
			int index = -1;
			// Matching is exact and case-sensitive, apart from the RF prefix test, so "RF_IN"
			// gives 9 but "hdmi" gives no match; index 3 is never returned.
			if (bindingClass == "DIGITAL_COAX")
				index = 0;
			else if (bindingClass == "COMPONENT" || bindingClass == "RGB")
				index = 1;
			else if (bindingClass == "COMPOSITE" || bindingClass == "VIDEO_SENSOR")
				index = 2;
			else if (bindingClass == "RELAY")
				index = 4;
			else if (bindingClass == "HDMI")
				index = 6;
			else if (bindingClass == "DVI")
				index = 5;
			else if (bindingClass == "IR_OUT")
				index = 7;
			else if (bindingClass == "CONTACT_SENSOR")
				index = 8;
			else if (bindingClass == "ANTENNA" || bindingClass == "MONO" || bindingClass == "RF" || bindingClass.StartsWith("RF_"))
				index = 9;
			else if (bindingClass == "RS_232" || bindingClass == "RS_485")
				index = 10;
			else if (bindingClass == "STEREO")
				index = 11;
			else if (bindingClass == "SVIDEO")
				index = 12;
			else if (bindingClass == "DIGITAL_7_1" || bindingClass == "DIGITAL_OPTICAL")
				index = 13;
			else if (bindingClass == "VGA")
				index = 14;
			else if (bindingClass == "DIGITAL_AUDIO_SERVER" || bindingClass == "DIGITAL_AUDIO_CLIENT")
				index = 15;
			else if (bindingClass == "SPEAKER")
				index = 16;
			else if (bindingClass == "MULTI_STEREO")
				index = 17;
			else if (bindingClass == "BUTTON_LINK")
				index = 19;

			if (index == -1)
			{
				// Reached only when no name matched: an unknown "FOO" gives 18 with IR, 20 with
				// Data and 21 otherwise.
				if (type == Quasario.Client.BindingType.IR)
					index = 18;
				else if (type == Quasario.Client.BindingType.Data)
					index = 20;
			}

			if (index == -1)
				index = 21;
			return index;
		}

		private ImageList m_imageList;
	}
}
