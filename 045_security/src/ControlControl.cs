/*
 * Live keypad panel for the security driver. The constructor reads the button_list and
 * display_type capabilities and wraps each in a root element. Load then creates buttons from them
 * through ButtonArray, which lays each button out on a 75-pixel grid and records the grid's
 * extent, and it sizes the parent window from that extent. Clicking a button with an ID sends
 * BUTTON_PRESS straight to the driver. Driver events update the display text box and the three
 * arming LEDs on the UI thread; one set arrives on Load through GetProperties and more follow as
 * data comes in.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;
using System.Xml;

using security;

namespace security
{
	public class ControlControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Grid-placed button list; MaxWidth is the furthest column end and MaxHeight the row count
		/// reached so far, both in grid cells, and Load sizes the window from them.
		/// </summary>
		class ButtonArray : System.Collections.CollectionBase
		{
			public int MaxHeight;
			public int MaxWidth;
			readonly private System.Windows.Forms.UserControl HostForm;
			readonly private Driver m_driver;
			
			public ButtonArray(UserControl host, Driver driver)
			{
				HostForm = host;
				m_driver = driver;
				MaxHeight = 0;
				MaxWidth = 0;
			}

			public Button this[int Index]  // Declare an Item property
			{
				get
				{
					return (Button)List[Index];
				}
			}


			#region Event Handlers

			/// <summary>
			/// The sender is the clicked button, and its Tag holds the ID text set in AddNewButton.
			/// </summary>
			public void ClickHandler(object sender, EventArgs e)
			{
				DriverCommand command = new DriverCommand((int)security.Command.BUTTON_PRESS, "BUTTON_PRESS", "", false);
				command.AddStaticParameter("ButtonID", "INTEGER", ((Button)sender).Tag.ToString());

				// Send the Command out!
				m_driver.DataToDriver(command.Data);
			}

			#endregion

			/// <summary>
			/// Position is a column letter followed by a row number. For example, "C2" gives
			/// column 2 and row 1. All characters after the letter are read as the row, and a
			/// Position shorter than two characters throws.
			/// </summary>
			public Button AddNewButton(string Text, string ButtonID, string Position, int ColumnWidth, TabPage WhichPage)
			{
				string LetterPosition = Position.Substring(0,1);
				int ColumnPosition = LetterPosition[0] - 'A';
				int RowPosition = ((int.Parse(Position.Substring(1)))-1);

				// Example: B3 with width 2 gives column 1 and row 2, so MaxWidth becomes at least
				// 3 and MaxHeight at least 3.
				if (ColumnPosition + ColumnWidth > MaxWidth)
				{
					MaxWidth = ColumnPosition + ColumnWidth;
				}
				
				if (RowPosition + 1 > MaxHeight)
				{
					MaxHeight = RowPosition + 1;
				}

				Button temp = new Button();
				List.Add(temp);
				WhichPage.Controls.Add(temp);

				temp.FlatStyle = System.Windows.Forms.FlatStyle.System;
				// Rows are 50 pixels apart and columns 75; B3 lands at Top 120 and Left 90.
				temp.Top = 20 + (RowPosition * 50);
				temp.Left = 15 + (ColumnPosition * 75);
				temp.Name = "aButton";
				// A button spanning n cells covers n 60-pixel cells plus the n-1 15-pixel gaps
				// between them, so width 2 gives 135 pixels.
				temp.Size = new System.Drawing.Size(60*ColumnWidth + 15*(ColumnWidth-1), 35);
				temp.TabIndex = 2;
				temp.Text = Text;
				// Buttons without an ID get no click handler, so pressing them sends nothing.
				if (ButtonID != "")
				{
					temp.Tag = ButtonID;
					temp.Click += new EventHandler(ClickHandler);
				}
				return (temp);
			}

		}

		// member vars
		readonly private Driver m_driver;
		/// <summary>
		/// Button list inside a &lt;button_list&gt; root; it is always wrapped, so an empty
		/// capability still loads as a document with no sections.
		/// </summary>
		readonly private string ButtonList;
		/// <summary>
		/// Display layout inside a &lt;display_type&gt; root, read in Load for the text box's width
		/// and location.
		/// </summary>
		readonly private string DisplayType;

		private System.Windows.Forms.TextBox DisplayTextBox;
		private ButtonArray m_FormButtons;
		private System.Windows.Forms.Label NotConnectedLabel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageKeypad;
		private System.Windows.Forms.TabPage tabPageOther;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button LEDDisarmed;
		private System.Windows.Forms.Button LEDHome;
		private System.Windows.Forms.Button LEDAway;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Last normal display text, restored when an empty trouble message arrives.
		/// </summary>
		string OldDisplayText = "";

		public ControlControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = driver;

			// Check if we are connected, if yes, turn NotConnectedLabel visibility off...
			int iCount = m_driver.Connections.Count;

			string ButtonList = m_driver.GetCapability("button_list");
			string DisplayType = m_driver.GetCapability("display_type");
			
			// A non-empty button list hides the not-connected warning; Load hides it again
			// whenever a display is shown.
			if ((ButtonList!= null) && (ButtonList.Length > 0))
			{
				NotConnectedLabel.Visible = false;
			}

			if ((ButtonList!= null) && (ButtonList.Length > 0))
			{
				NotConnectedLabel.Visible = false;
			}

			this.ButtonList = "<button_list>";
			this.ButtonList += ButtonList;
			this.ButtonList += "</button_list>";
			
			this.DisplayType = "<display_type>";
			this.DisplayType += DisplayType;
			this.DisplayType += "</display_type>";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing a new delegate with the same target and method detaches the handler
				// added in Load.
				m_driver.OnEvent -= new EventHandlerEvent(OnEvent);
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
			this.DisplayTextBox = new System.Windows.Forms.TextBox();
			this.NotConnectedLabel = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageKeypad = new System.Windows.Forms.TabPage();
			this.tabPageOther = new System.Windows.Forms.TabPage();
			this.LEDDisarmed = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.LEDHome = new System.Windows.Forms.Button();
			this.LEDAway = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// DisplayTextBox
			// 
			this.DisplayTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.DisplayTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DisplayTextBox.Location = new System.Drawing.Point(16, 48);
			this.DisplayTextBox.Multiline = true;
			this.DisplayTextBox.Name = "DisplayTextBox";
			this.DisplayTextBox.ReadOnly = true;
			this.DisplayTextBox.Size = new System.Drawing.Size(433, 35);
			this.DisplayTextBox.TabIndex = 30;
			this.DisplayTextBox.Text = "";
			this.DisplayTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DisplayTextBox.Visible = false;
			// 
			// NotConnectedLabel
			// 
			this.NotConnectedLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.NotConnectedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NotConnectedLabel.ForeColor = System.Drawing.Color.Red;
			this.NotConnectedLabel.Location = new System.Drawing.Point(16, 48);
			this.NotConnectedLabel.Name = "NotConnectedLabel";
			this.NotConnectedLabel.Size = new System.Drawing.Size(433, 35);
			this.NotConnectedLabel.TabIndex = 31;
			this.NotConnectedLabel.Text = "Not Connected to a Security System";
			this.NotConnectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tabPageKeypad,
																					  this.tabPageOther});
			this.tabControl1.Location = new System.Drawing.Point(16, 104);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(432, 424);
			this.tabControl1.TabIndex = 1;
			// 
			// tabPageKeypad
			// 
			this.tabPageKeypad.Location = new System.Drawing.Point(4, 22);
			this.tabPageKeypad.Name = "tabPageKeypad";
			this.tabPageKeypad.Size = new System.Drawing.Size(424, 398);
			this.tabPageKeypad.TabIndex = 1;
			this.tabPageKeypad.Text = "Keypad";
			// 
			// tabPageOther
			// 
			this.tabPageOther.Location = new System.Drawing.Point(4, 22);
			this.tabPageOther.Name = "tabPageOther";
			this.tabPageOther.Size = new System.Drawing.Size(424, 398);
			this.tabPageOther.TabIndex = 2;
			this.tabPageOther.Text = "Other";
			// 
			// LEDDisarmed
			// 
			this.LEDDisarmed.BackColor = System.Drawing.Color.Transparent;
			this.LEDDisarmed.CausesValidation = false;
			this.LEDDisarmed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LEDDisarmed.ForeColor = System.Drawing.Color.Transparent;
			this.LEDDisarmed.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.LEDDisarmed.ImageIndex = 0;
			this.LEDDisarmed.ImageList = this.imageList1;
			this.LEDDisarmed.Location = new System.Drawing.Point(50, 9);
			this.LEDDisarmed.Name = "LEDDisarmed";
			this.LEDDisarmed.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.LEDDisarmed.Size = new System.Drawing.Size(24, 24);
			this.LEDDisarmed.TabIndex = 32;
			this.LEDDisarmed.TabStop = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LEDHome
			// 
			this.LEDHome.BackColor = System.Drawing.Color.Transparent;
			this.LEDHome.CausesValidation = false;
			this.LEDHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LEDHome.ForeColor = System.Drawing.Color.Transparent;
			this.LEDHome.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.LEDHome.ImageIndex = 0;
			this.LEDHome.ImageList = this.imageList1;
			this.LEDHome.Location = new System.Drawing.Point(180, 9);
			this.LEDHome.Name = "LEDHome";
			this.LEDHome.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.LEDHome.Size = new System.Drawing.Size(24, 24);
			this.LEDHome.TabIndex = 33;
			this.LEDHome.TabStop = false;
			// 
			// LEDAway
			// 
			this.LEDAway.BackColor = System.Drawing.Color.Transparent;
			this.LEDAway.CausesValidation = false;
			this.LEDAway.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LEDAway.ForeColor = System.Drawing.Color.Transparent;
			this.LEDAway.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.LEDAway.ImageIndex = 0;
			this.LEDAway.ImageList = this.imageList1;
			this.LEDAway.Location = new System.Drawing.Point(310, 9);
			this.LEDAway.Name = "LEDAway";
			this.LEDAway.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.LEDAway.Size = new System.Drawing.Size(24, 24);
			this.LEDAway.TabIndex = 34;
			this.LEDAway.TabStop = false;
			// 
			// label1
			// 
			this.label1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.label1.Location = new System.Drawing.Point(87, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 35;
			this.label1.Text = "Disarmed";
			// 
			// label2
			// 
			this.label2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.label2.Location = new System.Drawing.Point(217, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 36;
			this.label2.Text = "Home";
			// 
			// label3
			// 
			this.label3.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.label3.Location = new System.Drawing.Point(347, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 23);
			this.label3.TabIndex = 37;
			this.label3.Text = "Away";
			// 
			// ControlControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label3,
																		  this.label2,
																		  this.label1,
																		  this.LEDAway,
																		  this.LEDHome,
																		  this.LEDDisarmed,
																		  this.tabControl1,
																		  this.NotConnectedLabel,
																		  this.DisplayTextBox});
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(460, 549);
			this.Load += new EventHandler(ControlControl_Load);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Control Event Handlers
		private void ButtonHome_Click(object sender, System.EventArgs e)
		{
			// Sent straight to the driver, whereas the designer panel only raises a code item.
			DriverCommand command = new DriverCommand((int)security.Command.ARM_HOME, "ARM_HOME", "", false);
			m_driver.DataToDriver(command.Data);
		}

		private void ButtonAway_Click(object sender, System.EventArgs e)
		{
			DriverCommand command = new DriverCommand((int)security.Command.ARM_AWAY, "ARM_AWAY", "", false);
			m_driver.DataToDriver(command.Data);
		}

		private void ControlControl_Load(object sender, EventArgs e)
		{
			// The event is hooked before GetProperties, because that call raises the current
			// display and arming state through OnEvent.
			m_FormButtons = new ButtonArray(this, m_driver);

			// hook the event
			m_driver.OnEvent +=new EventHandlerEvent(OnEvent);
			
			// set the button visual state
			m_driver.GetProperties();
			
			XmlDocument DOMDoc = new XmlDocument();
			DOMDoc.LoadXml(ButtonList);
			XmlNode RootNode;
			RootNode = DOMDoc.SelectSingleNode("//keypad");

			if (RootNode != null)
			{
				for (XmlNode Child = RootNode.FirstChild; Child != null; Child = Child.NextSibling)
				{
					string id = "";
					string button_text = "";
					string location = "";
					int buttonWidth = 0;

					XmlDocument ChildDoc = new XmlDocument();
					// Reparsed on its own, so the // searches below see only this entry.
					ChildDoc.LoadXml(Child.OuterXml);
					
					XmlNode ChildNode = ChildDoc.SelectSingleNode("//id");
					if (ChildNode != null)
					{
						id = ChildNode.InnerXml;
					}

					ChildNode = ChildDoc.SelectSingleNode("//button_text");
					if (ChildNode != null)
					{
						button_text = ChildNode.InnerXml;
					}

					ChildNode = ChildDoc.SelectSingleNode("//location");
					if (ChildNode != null)
					{
						location = ChildNode.InnerXml;
					}

					ChildNode = ChildDoc.SelectSingleNode("//width");
					if ((ChildNode != null) && (ChildNode.InnerXml != ""))
					{
						buttonWidth = int.Parse(ChildNode.InnerXml);
					}

					// With no width, or width 0, the button takes one cell, or two when its text
					// is longer than three characters: Stay gets 2 and 1 gets 1.
					if (buttonWidth == 0)
					{
						buttonWidth = 1;
						if (button_text.Length > 3)
						{
							buttonWidth = 2;
						}
					}
					m_FormButtons.AddNewButton(button_text, id, location, buttonWidth, tabPageKeypad);
				}
			}

			int row = 1;

			RootNode = DOMDoc.SelectSingleNode("//basic");
			int iCount = 0;
			if (RootNode != null)
			{
				for (XmlNode Child = RootNode.FirstChild; Child != null; Child = Child.NextSibling)
				{
					string id = "";
					string button_text = "";

					XmlDocument ChildDoc = new XmlDocument();
					ChildDoc.LoadXml(Child.OuterXml);
					
					XmlNode ChildNode = ChildDoc.SelectSingleNode("//id");
					if (ChildNode != null)
					{
						id = ChildNode.InnerXml;
					}

					ChildNode = ChildDoc.SelectSingleNode("//button_text");
					if (ChildNode != null)
					{
						button_text = ChildNode.InnerXml;
					}
					
					// Basic and other buttons stack in column A of the Other tab, one per row,
					// each as wide as the widest extent reached so far; row is shared, so other
					// entries continue below the basic ones.
					m_FormButtons.AddNewButton(button_text, id, "A"+row.ToString(), m_FormButtons.MaxWidth, tabPageOther);
					
					row++;
					iCount++;
				}
			}
			RootNode = DOMDoc.SelectSingleNode("//other");

			if (RootNode != null)
			{
				for (XmlNode Child = RootNode.FirstChild; Child != null; Child = Child.NextSibling)
				{
					string id = "";
					string button_text = "";

					XmlDocument ChildDoc = new XmlDocument();
					ChildDoc.LoadXml(Child.OuterXml);
					
					XmlNode ChildNode = ChildDoc.SelectSingleNode("//id");
					if (ChildNode != null)
					{
						id = ChildNode.InnerXml;
					}
					
					ChildNode = ChildDoc.SelectSingleNode("//button_text");
					if (ChildNode != null)
					{
						button_text = ChildNode.InnerXml;
					}
					
					m_FormButtons.AddNewButton(button_text, id, "A"+row.ToString(), m_FormButtons.MaxWidth, tabPageOther);
					
					row++;
				}
			}

			int Display_width = 0;
			string Display_location = "";
			
			// Reuses DOMDoc; LoadXml replaces the button list with the display layout.
			DOMDoc.LoadXml(DisplayType);
			
			XmlNode ButtonNode = DOMDoc.SelectSingleNode("//width");
			if (ButtonNode != null)
			{
				Display_width = int.Parse(ButtonNode.InnerXml);
			}

			ButtonNode = DOMDoc.SelectSingleNode("//location");
			if (ButtonNode != null)
			{
				Display_location = ButtonNode.InnerXml;
			}

			// Now Resize the Window...
			bool display = false;
			// The display is shown only with a nonzero width and a location; only the location's
			// letter is read, not its row.
			if ((Display_width != 0) && (Display_location.Length >= 1))
			{
				display = true;
				DisplayTextBox.Visible = true;
				NotConnectedLabel.Visible = false;
				int column;
				string letter_position = Display_location.Substring(0,1);
				
				column = letter_position[0] - 'A';

				if ((column+Display_width)>m_FormButtons.MaxWidth)
				{
					m_FormButtons.MaxWidth = column+Display_width;
				}
				
				// 35 is the tab control's left of 16, plus the page offset of 4, plus the buttons'
				// 15, so the display lines up with the button column of the same letter.
				DisplayTextBox.Left = 35 + column*75;
				DisplayTextBox.Size = new System.Drawing.Size(60*Display_width + 15*(Display_width-1), 35);
			}
			
			// Example: 4 rows and 3 columns give height 200+140+45=385 and width 37+180+30=247.
			int height = 200 + ((m_FormButtons.MaxHeight*35)+(15*(m_FormButtons.MaxHeight-1)));
			int width = 37 + ((60*m_FormButtons.MaxWidth)+(15*(m_FormButtons.MaxWidth-1)));

			// Without a connection the tab control is hidden and the window gets a fixed width.
			if (NotConnectedLabel.Visible)
			{
				tabControl1.Visible = false;
				width = 425;
				height -= 10;
			}

			// This sizes the hosting control, so this control must already have a parent when Load
			// fires.
			this.Parent.Height = height;
			// The window also shows the whole row of LEDs (Away is the last), however narrow the keypad.
			this.Parent.Width = Math.Max(width + 50, label3.Right + 20);
			// With the example above the tab control becomes 385-104-35=246 high and 247-16+30=261
			// wide.
			tabControl1.Height = height - tabControl1.Top - 35;
			tabControl1.Width = width - tabControl1.Left + 30;

			// Without a display, the 60 pixels kept above the tabs are taken back from both the
			// tab control's top and the window height.
			if (!display)
			{
				// No Display, so move the whole thing up and shorten the window
				tabControl1.Top = tabControl1.Top - 60;
				this.Parent.Height = this.Parent.Height - 60;
			}
			this.ResumeLayout();
		}
		#endregion

		#region Driver Communications

		private void OnEvent(Event e, string val)
		{
			// Driver events may arrive off the UI thread; the call is re-posted to the control's
			// thread and this pass returns.
			if (this.InvokeRequired)
			{
				EventHandlerEvent ev = new EventHandlerEvent(OnEvent);
				object[] args = new object[] {e, val};
				this.BeginInvoke(ev, args);
				return ;
			}

			switch (e)
			{
				case security.Event.DisplayText:
					if (val != "")
					{
						XmlDocument DOMDoc = new XmlDocument();
						DOMDoc.LoadXml(val);

						// A text message replaces the display and is remembered in OldDisplayText,
						// and the trouble check is skipped.
						XmlNode Node = DOMDoc.SelectSingleNode("//text");
						if (Node != null)
						{
							OldDisplayText = Node.InnerXml;
							DisplayTextBox.Text = Node.InnerXml;
							return;
						}

						Node = DOMDoc.SelectSingleNode("//trouble");
						if (Node != null)
						{
							// An empty trouble element ends the trouble message by restoring the
							// last normal text.
							if (Node.InnerXml == "")
							{
								DisplayTextBox.Text = OldDisplayText;
							}
							else
							{
								DisplayTextBox.Text = Node.InnerXml;
							}
						}
					}
					break;
				case security.Event.ArmingStatus:
					if (val != "")
					{
						XmlDocument DOMDoc = new XmlDocument();
						DOMDoc.LoadXml(val);

						XmlNode Node = DOMDoc.SelectSingleNode("//armed");

						// The matching LED gets image 1 for DISARMED or 2 for HOME or AWAY, and
						// the other two get image 0; any other value leaves all three as they
						// were.
						switch(Node.InnerXml)
						{
							case "DISARMED":
								LEDDisarmed.ImageIndex = 1;
								LEDAway.ImageIndex = 0;
								LEDHome.ImageIndex = 0;
								break;
							case "HOME":
								LEDHome.ImageIndex = 2;
								LEDDisarmed.ImageIndex = 0;
								LEDAway.ImageIndex = 0;
								break;
							case "AWAY":
								LEDAway.ImageIndex = 2;
								LEDDisarmed.ImageIndex = 0;
								LEDHome.ImageIndex = 0;
								break;
						}
					}
					break;
			}
		}

		#endregion

		private void DisarmButton_Click(object sender, System.EventArgs e)
		{
			tabControl1.SelectedIndex = 1;
		}
	}
}
