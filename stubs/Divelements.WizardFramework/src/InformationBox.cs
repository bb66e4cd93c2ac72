// Stands in for the third-party wizard library's InformationBox (Divelements.WizardFramework): a
// system icon with a line of text beside it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.WizardFramework
{
	public enum SystemIconType
	{
		Information,
		Asterisk = Information
	}

	public class InformationBox : Control
	{
		private SystemIconType m_icon = SystemIconType.Information;

		public InformationBox()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		public SystemIconType Icon
		{
			get { return m_icon; }
			set { m_icon = value; Invalidate(); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawIcon(SystemIcons.Information, 0, 0);
			e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, new RectangleF(40, 0, Width - 40, Height));
		}
	}
}
