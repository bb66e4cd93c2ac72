using System.Drawing;

namespace prirador.Properties
{
	/// <summary>The part's images: NoImage, shown while an announcement's image is missing or loading.</summary>
	internal class Resources
	{
		internal static Image NoImage
		{
			get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("prirador.Properties.Resources.NoImage.png")); }
		}
	}
}
