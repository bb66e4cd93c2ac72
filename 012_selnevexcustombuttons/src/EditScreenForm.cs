using System;
using System.Drawing;
using System.Windows.Forms;

namespace selnevex_custombuttons
{
	/// <summary>
	/// Asks for a screen's name and the names of its six buttons; a blank button name leaves that
	/// button out.
	/// </summary>
	internal class EditScreenForm : Form
	{
		private readonly TextBox m_screenName = new TextBox();
		/// <summary>
		/// Six name boxes in rows 1 to 6. Row 0 holds the screen name.
		/// </summary>
		private readonly TextBox[] m_buttonNames = new TextBox[6];

		public EditScreenForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 250);
			AddField("Screen name:", m_screenName, 0);
			for (int i = 0; i < m_buttonNames.Length; i++)
			{
				m_buttonNames[i] = new TextBox();
				AddField(string.Format("Button {0}:", i + 1), m_buttonNames[i], i + 1);
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.Name = "m_okButton";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(130, 215, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(213, 215, 75, 23);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void AddField(string text, TextBox box, int row)
		{
			Label label = new Label();
			label.Text = text;
			// Rows are 28 pixels apart. For row 6 the label sits at y = 182 and the box at y =
			// 179.
			label.SetBounds(10, 14 + row * 28, 90, 18);
			// Rows start at 1 for buttons, so the boxes are named m_button1Name to m_button6Name.
			box.Name = row == 0 ? "m_screenName" : "m_button" + row + "Name";
			box.SetBounds(104, 11 + row * 28, 184, 20);
			Controls.Add(label);
			Controls.Add(box);
		}

		public string ScreenName
		{
			// Trimmed, so a name of only spaces reads as empty.
			get { return m_screenName.Text.Trim(); }
			set { m_screenName.Text = value; }
		}

		public string Button1Name { get { return ButtonName(0); } set { m_buttonNames[0].Text = value; } }
		public string Button2Name { get { return ButtonName(1); } set { m_buttonNames[1].Text = value; } }
		public string Button3Name { get { return ButtonName(2); } set { m_buttonNames[2].Text = value; } }
		public string Button4Name { get { return ButtonName(3); } set { m_buttonNames[3].Text = value; } }
		public string Button5Name { get { return ButtonName(4); } set { m_buttonNames[4].Text = value; } }
		public string Button6Name { get { return ButtonName(5); } set { m_buttonNames[5].Text = value; } }

		private string ButtonName(int index)
		{
			// Trimmed, so a name of only spaces reads as empty and leaves that button out.
			return m_buttonNames[index].Text.Trim();
		}
	}
}
