using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quasario.Designer.Agents
{
	/// <summary>
	/// Summary description for ClientPanel.
	/// </summary>
	public class ClientPanel : Quasario.Designer.Controls.DoubleBufferedPanel
	{
		private System.ComponentModel.Container components = null;

		public ClientPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DockPadding.All = 1;
			this.Paint += new PaintEventHandler(this.OnPaint);
		}
		#endregion

		/// <summary>
		/// A 1px border is drawn on all four sides in the scheme colour. The splitter, by contrast,
		/// draws only its top and bottom edges.
		/// </summary>
		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Color clrBorderCenter = Quasario.Designer.Controls.Scheme.BorderColor;
			ControlPaint.DrawBorder( e.Graphics, ClientRectangle, 
				clrBorderCenter, 1,ButtonBorderStyle.Solid,	// left
				clrBorderCenter, 1,ButtonBorderStyle.Solid,	// top
				clrBorderCenter, 1,ButtonBorderStyle.Solid,	// right
				clrBorderCenter, 1,ButtonBorderStyle.Solid);// bottom
		}
	}
}
