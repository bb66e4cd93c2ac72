/*
 * Shows one Screen in a bordered panel: its name in the header and the names of up to six buttons,
 * looked up under the keys "button1" to "button6". Setting Screen redraws everything and decides
 * which buttons are enabled, and the Add/Remove button's caption doubles as its mode, which
 * OnClickAddRemove reads back. Clicks are not acted on here but raised as AddClicked,
 * RemoveClicked or EditClicked for the owner, with this control as sender. ForceButtonsEnabled
 * must be set after Screen, since each Screen assignment resets both buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Designer.Controls;

namespace selnevex_custombuttons
{
	public class ScreenControl : System.Windows.Forms.Panel
	{
		private GradientPanel 	m_header;
		private Label			m_label1;
		private Label			m_label2;
		private Label			m_label3;
		private Label			m_label4;
		private Label			m_label5;
		private Label			m_label6;
		private Button			m_addRemoveButton;
		private Button			m_editButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Header text shown whenever Screen is null; it stays null until DefaultHeading is set.
		/// </summary>
		private string	m_defaultHeading;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;

		private Screen	m_screen;

		//events
		public event EventHandler EditClicked;
		public event EventHandler AddClicked;
		public event EventHandler RemoveClicked;

		public ScreenControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.BorderStyle = BorderStyle.FixedSingle;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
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
			this.m_header = new Quasario.Designer.Controls.GradientPanel();
			this.m_label1 = new System.Windows.Forms.Label();
			this.m_label2 = new System.Windows.Forms.Label();
			this.m_label3 = new System.Windows.Forms.Label();
			this.m_label4 = new System.Windows.Forms.Label();
			this.m_label5 = new System.Windows.Forms.Label();
			this.m_label6 = new System.Windows.Forms.Label();
			this.m_addRemoveButton = new System.Windows.Forms.Button();
			this.m_editButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_header
			// 
			this.m_header.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_header.HasBottomBorder = true;
			this.m_header.HasTopBorder = false;
			this.m_header.Location = new System.Drawing.Point(0, 0);
			this.m_header.Name = "m_header";
			this.m_header.PanelType = Quasario.Designer.Controls.GradientPanelType.BlueDarkToLight;
			this.m_header.Size = new System.Drawing.Size(200, 23);
			this.m_header.TabIndex = 0;
			this.m_header.Text = "Screen Name";
			// 
			// m_label1
			// 
			this.m_label1.Location = new System.Drawing.Point(64, 32);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(128, 23);
			this.m_label1.TabIndex = 1;
			this.m_label1.Text = "Not Defined";
			this.m_label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_label2
			// 
			this.m_label2.Location = new System.Drawing.Point(64, 56);
			this.m_label2.Name = "m_label2";
			this.m_label2.Size = new System.Drawing.Size(128, 23);
			this.m_label2.TabIndex = 2;
			this.m_label2.Text = "Not Defined";
			this.m_label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_label3
			// 
			this.m_label3.Location = new System.Drawing.Point(64, 80);
			this.m_label3.Name = "m_label3";
			this.m_label3.Size = new System.Drawing.Size(128, 23);
			this.m_label3.TabIndex = 3;
			this.m_label3.Text = "Not Defined";
			this.m_label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_label4
			// 
			this.m_label4.Location = new System.Drawing.Point(64, 104);
			this.m_label4.Name = "m_label4";
			this.m_label4.Size = new System.Drawing.Size(128, 23);
			this.m_label4.TabIndex = 4;
			this.m_label4.Text = "Not Defined";
			this.m_label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_label5
			// 
			this.m_label5.Location = new System.Drawing.Point(64, 128);
			this.m_label5.Name = "m_label5";
			this.m_label5.Size = new System.Drawing.Size(128, 23);
			this.m_label5.TabIndex = 5;
			this.m_label5.Text = "Not Defined";
			this.m_label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_label6
			// 
			this.m_label6.Location = new System.Drawing.Point(64, 152);
			this.m_label6.Name = "m_label6";
			this.m_label6.Size = new System.Drawing.Size(128, 23);
			this.m_label6.TabIndex = 6;
			this.m_label6.Text = "Not Defined";
			this.m_label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_addRemoveButton
			// 
			this.m_addRemoveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_addRemoveButton.Location = new System.Drawing.Point(23, 184);
			this.m_addRemoveButton.Name = "m_addRemoveButton";
			this.m_addRemoveButton.TabIndex = 7;
			this.m_addRemoveButton.Text = "Add...";
			this.m_addRemoveButton.Click += new System.EventHandler(this.OnClickAddRemove);
			// 
			// m_editButton
			// 
			this.m_editButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_editButton.Location = new System.Drawing.Point(104, 184);
			this.m_editButton.Name = "m_editButton";
			this.m_editButton.TabIndex = 0;
			this.m_editButton.Text = "Edit...";
			this.m_editButton.Click += new System.EventHandler(this.OnClickEdit);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 8;
			this.label1.Text = "Button 1:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 9;
			this.label2.Text = "Button 2:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Button 3:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(8, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 11;
			this.label4.Text = "Button 4:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 128);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 23);
			this.label5.TabIndex = 12;
			this.label5.Text = "Button 5:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 23);
			this.label6.TabIndex = 13;
			this.label6.Text = "Button 6:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ScreenControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_editButton);
			this.Controls.Add(this.m_addRemoveButton);
			this.Controls.Add(this.m_label6);
			this.Controls.Add(this.m_label5);
			this.Controls.Add(this.m_label4);
			this.Controls.Add(this.m_label3);
			this.Controls.Add(this.m_label2);
			this.Controls.Add(this.m_label1);
			this.Controls.Add(this.m_header);
			this.Name = "ScreenControl";
			this.Size = new System.Drawing.Size(200, 216);
			this.ResumeLayout(false);

		}
		#endregion

		public string DefaultHeading
		{
			get { return m_defaultHeading; }
			set
			{
				m_defaultHeading = value;
				m_header.Text = m_defaultHeading;
			}
		}

		public Screen Screen
		{
			get { return m_screen; }
			set
			{
				m_screen = value;

				if(m_screen == null)
				{
					m_header.Text = m_defaultHeading;

					m_label1.Text = "";
					m_label2.Text = "";
					m_label3.Text = "";
					m_label4.Text = "";
					m_label5.Text = "";
					m_label6.Text = "";

					m_addRemoveButton.Text = "Add...";

					// Hides every Label child, the "Button n:" captions as well as the value
					// labels, so an empty panel shows only its header and buttons.
					foreach(Control cntrl in this.Controls)
					{
						if(cntrl is Label)
							cntrl.Hide();
					}

					m_addRemoveButton.Enabled = true;
					m_editButton.Enabled = false;
				}
				else
				{
					foreach(Control cntrl in this.Controls)
					{
						if(cntrl is Label)
							cntrl.Show();
					}

					m_header.Text = m_screen.Name;

					Screen.Button btn = null;
					// A null entry, or one that is not a Screen.Button, leaves the label empty.
					btn = m_screen.Buttons["button1"] as Screen.Button;
					m_label1.Text = btn == null ? "" : btn.Name;
					btn = m_screen.Buttons["button2"] as Screen.Button;
					m_label2.Text = btn == null ? "" : btn.Name;
					btn = m_screen.Buttons["button3"] as Screen.Button;
					m_label3.Text = btn == null ? "" : btn.Name;
					btn = m_screen.Buttons["button4"] as Screen.Button;
					m_label4.Text = btn == null ? "" : btn.Name;
					btn = m_screen.Buttons["button5"] as Screen.Button;
					m_label5.Text = btn == null ? "" : btn.Name;
					btn = m_screen.Buttons["button6"] as Screen.Button;
					m_label6.Text = btn == null ? "" : btn.Name;

					m_addRemoveButton.Text = "Remove";

					// RoomID 0 marks a screen shared by all rooms; e.g. a screen named "Main" with
					// RoomID 0 shows "Main (All Rooms)" with both buttons disabled.
					if(m_screen.RoomID == 0)
					{
						m_header.Text += " (All Rooms)";
						m_editButton.Enabled = false;
						m_addRemoveButton.Enabled = false;
					}
					else
					{
						m_addRemoveButton.Enabled = true;
						m_editButton.Enabled = true;
					}
				}
			}
		}

		public bool ForceButtonsEnabled
		{
			// Only true has an effect; false leaves the buttons as the Screen setter left them.
			set
			{
				if(value)
				{
					m_addRemoveButton.Enabled = true;
					m_editButton.Enabled = true;
				}
			}
		}

		private void OnClickAddRemove(object sender, System.EventArgs e)
		{
			// The mode is read from the caption, so this text must match what the Screen setter
			// writes.
			if(m_addRemoveButton.Text == "Remove")
			{
				// With no RemoveClicked listener, no confirmation is shown and the click does
				// nothing.
				if(RemoveClicked != null)
				{
					DialogResult result = System.Windows.Forms.MessageBox.Show(this,
						"Are you sure you want to remove the screen and all its buttons?",
						"Remove", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(result == DialogResult.Yes)
						RemoveClicked(this, e);	
				}
			}
			else
			{
				if(AddClicked != null)
					AddClicked(this, e);
			}
		}

		private void OnClickEdit(object sender, System.EventArgs e)
		{
			if(EditClicked != null)
			{
				EditClicked(this, e);
			}
		}
	}
}
