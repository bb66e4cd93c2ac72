using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Panel painted on a double buffer, so owners that draw in its Paint event do not flicker.
	/// </summary>
	public class DoubleBufferedPanel : Panel
	{
		public DoubleBufferedPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
	}
}
