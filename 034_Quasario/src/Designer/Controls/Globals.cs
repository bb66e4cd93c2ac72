using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Menu colours and font for MainMenuItemDrawing, taken from the system menu and the Scheme.
	/// </summary>
	public class Globals
	{
		public static Color MainColor { get { return SystemColors.Menu; } }
		public static Color TextColor { get { return SystemColors.MenuText; } }
		public static Color CheckBoxColor { get { return Scheme.PaneLightColor; } }
		public static Color MenuBgColor { get { return Scheme.PaneLightColor; } }
		public static Color MenuDarkColor2 { get { return Scheme.PaneDarkColor; } }
		public static Font menuFont { get { return SystemInformation.MenuFont; } }
	}
}
