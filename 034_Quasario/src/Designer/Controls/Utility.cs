using System.Drawing;
using System.IO;

namespace Quasario.Designer.Controls
{
	public class Utility
	{
		private static Icon m_applicationIcon;

		/// <summary>
		/// The icon every window of the Designer shows, loaded once from the embedded application.ico.
		/// </summary>
		public static Icon LoadApplicationIcon()
		{
			if (m_applicationIcon == null)
			{
				using (Stream stream = typeof(Utility).Assembly.GetManifestResourceStream("Quasario.Designer.Controls.application.ico"))
				{
					m_applicationIcon = new Icon(stream);
				}
			}
			return m_applicationIcon;
		}
	}
}
