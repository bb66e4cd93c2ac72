/*
 * A WinForms control lets the user pick a device command (a delay with an amount and a time unit,
 * Break, or Stop). It rebuilds a description and an XML command from the controls on load and
 * after every change to a radio button, the number box or the unit list. It then raises
 * CodeItemChanged with the pair. Delays are converted to milliseconds before they go into the XML.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	public class DelayCommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		/// <summary>
		/// Backing delegate for CodeItemChanged; it stays null until someone subscribes, which is
		/// why UpdateCodeItem checks it before invoking.
		/// </summary>
		private CodeItemChangedEventHandler fire;
		public event CodeItemChangedEventHandler CodeItemChanged
		{
			add   { fire += value; }
			remove{ fire -= value; }
		}


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DelayCommandsControl()
		{
			// This call is required by the Windows.Forms Designer.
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
					components.Dispose();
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
            this.m_timeTextBox = new Quasario.Client.DelayCommandsControl.NumericTextBox();
            this.m_delayButton = new System.Windows.Forms.RadioButton();
            this.m_timeCombo = new System.Windows.Forms.ComboBox();
            this.m_breakButton = new System.Windows.Forms.RadioButton();
            this.m_returnButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_timeTextBox
            // 
            this.m_timeTextBox.Location = new System.Drawing.Point(88, 24);
            this.m_timeTextBox.MaxLength = 9;
            this.m_timeTextBox.Name = "m_timeTextBox";
            this.m_timeTextBox.Size = new System.Drawing.Size(48, 20);
            this.m_timeTextBox.TabIndex = 1;
            this.m_timeTextBox.Text = "5";
            this.m_timeTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // m_delayButton
            // 
            this.m_delayButton.BackColor = System.Drawing.Color.White;
            this.m_delayButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_delayButton.Location = new System.Drawing.Point(24, 24);
            this.m_delayButton.Name = "m_delayButton";
            this.m_delayButton.Size = new System.Drawing.Size(56, 24);
            this.m_delayButton.TabIndex = 6;
            this.m_delayButton.Text = "Delay";
            this.m_delayButton.CheckedChanged += new System.EventHandler(this.OnCheckedButton);
            // 
            // m_timeCombo
            // 
            this.m_timeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_timeCombo.Items.AddRange(new object[] {
            "milliseconds",
            "seconds",
            "minutes"});
            this.m_timeCombo.Location = new System.Drawing.Point(144, 24);
            this.m_timeCombo.Name = "m_timeCombo";
            this.m_timeCombo.Size = new System.Drawing.Size(112, 21);
            this.m_timeCombo.TabIndex = 7;
            this.m_timeCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // m_breakButton
            // 
            this.m_breakButton.BackColor = System.Drawing.Color.White;
            this.m_breakButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_breakButton.Location = new System.Drawing.Point(24, 64);
            this.m_breakButton.Name = "m_breakButton";
            this.m_breakButton.Size = new System.Drawing.Size(80, 24);
            this.m_breakButton.TabIndex = 8;
            this.m_breakButton.Text = "Break";
            this.m_breakButton.CheckedChanged += new System.EventHandler(this.OnCheckedButton);
            // 
            // m_returnButton
            // 
            this.m_returnButton.BackColor = System.Drawing.Color.White;
            this.m_returnButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_returnButton.Location = new System.Drawing.Point(24, 104);
            this.m_returnButton.Name = "m_returnButton";
            this.m_returnButton.Size = new System.Drawing.Size(80, 24);
            this.m_returnButton.TabIndex = 9;
            this.m_returnButton.Text = "Stop";
            this.m_returnButton.CheckedChanged += new System.EventHandler(this.OnCheckedButton);
            // 
            // DelayCommandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_returnButton);
            this.Controls.Add(this.m_breakButton);
            this.Controls.Add(this.m_timeCombo);
            this.Controls.Add(this.m_delayButton);
            this.Controls.Add(this.m_timeTextBox);
            this.Name = "DelayCommandsControl";
            this.Size = new System.Drawing.Size(272, 144);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }
		#endregion		


		private void OnLoad(object sender, System.EventArgs e)
		{
			// Each of these assignments also triggers a change handler. The unit change runs while
			// no radio button is checked, so nothing is raised. Checking Delay raises "delay 5
			// seconds" with 5000, and the explicit call below raises it again.
			m_timeCombo.SelectedIndex = 1;
			m_delayButton.Checked = true;
			UpdateCodeItem();
		}

		private void UpdateCodeItem()
		{			
			string generatedDescription = "";
			string generatedXML = null;

			if (m_delayButton.Checked)
			{
				// A negative count is not possible here, because the box only accepts typed
				// digits.
				int time;
				// An empty box counts as 0. ES_NUMBER blocks typed non-digits; pasted text that
				// does not parse as a number also counts as 0.
				time = int.TryParse(m_timeTextBox.Text, out time) ? time : 0;

				int milliSecond = 0;
				const string xmlPassthrough = "<devicecommand><command>DELAY</command>" + 
					"<params><param><name>time</name><value type=\"INT\"><static>{0}</static></value></param></params></devicecommand>";
				if (m_timeCombo.Text == "milliseconds")
				{
					generatedDescription = string.Format("delay {0} millisecond{1}", time, (time == 1) ? "" : "s");
					milliSecond = time;
				}
				else if (m_timeCombo.Text == "seconds")
				{
					generatedDescription = string.Format("delay {0} second{1}", time, (time == 1) ? "" : "s");
					// Worked example: 3 with "seconds" gives 3000, and 3 with "minutes" gives
					// 3*1000*60 = 180000.
					milliSecond = time*1000;
				}
				else if (m_timeCombo.Text == "minutes")
				{
					generatedDescription = string.Format("delay {0} minute{1}", time, (time == 1) ? "" : "s");
					milliSecond = time*1000*60;
				}
				// If the unit text matches none of the three entries, the delay stays 0 and the
				// description stays empty.
				generatedXML = string.Format(xmlPassthrough, milliSecond);
			}
			else if (m_breakButton.Checked)
			{
				generatedDescription = "Break";
				generatedXML = "<devicecommand><command>BREAK</command></devicecommand>";
			}
			else if (m_returnButton.Checked)
			{
				generatedDescription = "Stop";
				generatedXML = "<devicecommand><command>RETURN</command></devicecommand>";
			}

			// The XML is null only when no radio button is checked, which happens during load.
			if (fire != null && generatedXML != null)
			{
				fire((CodeItemType)DispatchCommand.ELEMENT_TYPE.DEVICE, generatedDescription, generatedXML);
			}
		}		

		/// <summary>
		/// Shared by all three radio buttons. CheckedChanged fires for both the button losing the
		/// check and the one gaining it, so switching rebuilds the item twice.
		/// </summary>
		private void OnCheckedButton(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		private void OnSelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		
		class NumericTextBox : TextBox
		{
			// define the flag to set the attribute
			private const int ES_NUMBER = 0x2000;

			// default constructor
			public NumericTextBox() : base(){}

			/// <summary>
			/// The style is read when the native handle is created, so the flag has to be added
			/// here to take effect.
			/// </summary>
			protected override CreateParams CreateParams
			{
				get
				{
					CreateParams p = base.CreateParams;

					// add the ES_NUMBER flag
					p.Style |= ES_NUMBER;
					return p;
				}

			}

		}

		private DelayCommandsControl.NumericTextBox m_timeTextBox;
		private System.Windows.Forms.RadioButton m_delayButton;
		private System.Windows.Forms.ComboBox m_timeCombo;
		private System.Windows.Forms.RadioButton m_breakButton;
		private System.Windows.Forms.RadioButton m_returnButton;
	}
}
