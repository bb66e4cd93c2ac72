using System.Windows.Forms;

namespace quasario_touchscreen_c57
{
	/// <summary>
	/// The commands page's on/off boxes; Value is the checked state the page sends.
	/// </summary>
	public class CheckEdit : CheckBox
	{
		public bool Value
		{
			get { return Checked; }
			set { Checked = value; }
		}
	}

	/// <summary>
	/// The commands page's delay boxes: the page fills in their text and sends their Value, which is that text.
	/// </summary>
	public class TextEdit : TextBox
	{
		public string Value
		{
			get { return Text; }
		}
	}
}
