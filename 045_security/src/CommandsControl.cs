/*
 * Designer panel that turns a chosen keypad button into a BUTTON_PRESS code item. The constructor
 * wraps the driver's button_list capability in one root element. On Load, every id/button_text
 * pair from its keypad, basic and other sections fills the combo box, in that order. Picking an
 * entry clicks the radio button, whose handler builds a description and a DriverCommand carrying
 * the ButtonID parameter, then raises CodeItemChanged. When the capability is blank, the radio
 * button and combo box are hidden instead.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;

using Quasario.Designer.Interfaces;

using System.Xml;

using security;

namespace security
{
	public class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		// member vars
		private System.ComponentModel.Container components = null;
		
		private System.Windows.Forms.GroupBox groupBoxSecurity;
		private System.Windows.Forms.RadioButton radioButtonPress;
		private System.Windows.Forms.ComboBox comboBoxButton;

		readonly private Driver m_driver;
		/// <summary>
		/// Capability text inside a single &lt;button_list&gt; root, or empty when the driver
		/// reports nothing; Load branches on the empty case.
		/// </summary>
		readonly private string ButtonList;

		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public CommandsControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = driver;
			// This local shadows the field of the same name, so the field is only set through
			// this. below.
			string ButtonList = m_driver.GetCapability("button_list");

			if (ButtonList.Trim() != "")
			{
				// A single root element lets LoadXml accept the capability even when it holds
				// several sibling sections.
				this.ButtonList = "<button_list>";
				this.ButtonList += ButtonList;
				this.ButtonList += "</button_list>";
			}
			else
			{
				this.ButtonList = "";
			}
		}

		#region Control Event Handlers
		private void CommandsControl_Load(object sender, System.EventArgs e)
		{
			// hook the event
			m_driver.OnEvent +=new EventHandlerEvent(OnEvent);

			if (ButtonList != "")
			{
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

						// Reparsing the child on its own scopes the //id and //button_text
						// searches to this entry; run on DOMDoc they would match the first entry
						// in the whole document.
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

						// A missing id or button_text leaves an empty string in the item.
						comboBoxButton.Items.Add(new MyList(button_text, id));
					}
				}

				RootNode = DOMDoc.SelectSingleNode("//basic");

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

						comboBoxButton.Items.Add(new MyList(button_text, id));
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

						comboBoxButton.Items.Add(new MyList(button_text, id));
					}
				}
			}
			else
			{
				// Remove the Button Press Radio
				radioButtonPress.Visible = false;
				comboBoxButton.Visible = false;
			}
		}

		#endregion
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
			this.groupBoxSecurity = new System.Windows.Forms.GroupBox();
			this.radioButtonPress = new System.Windows.Forms.RadioButton();
			this.comboBoxButton = new System.Windows.Forms.ComboBox();
			this.groupBoxSecurity.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxSecurity
			// 
			this.groupBoxSecurity.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.radioButtonPress,
																						   this.comboBoxButton});
			this.groupBoxSecurity.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxSecurity.Location = new System.Drawing.Point(0, 0);
			this.groupBoxSecurity.Name = "groupBoxSecurity";
			this.groupBoxSecurity.Size = new System.Drawing.Size(350, 200);
			this.groupBoxSecurity.TabIndex = 4;
			this.groupBoxSecurity.TabStop = false;
			this.groupBoxSecurity.Text = "Security";
			// 
			// radioButtonPress
			// 
			this.radioButtonPress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonPress.Location = new System.Drawing.Point(32, 32);
			this.radioButtonPress.Name = "radioButtonPress";
			this.radioButtonPress.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.radioButtonPress.Size = new System.Drawing.Size(328, 24);
			this.radioButtonPress.TabIndex = 2;
			this.radioButtonPress.Text = "Press Button";
			this.radioButtonPress.Click += new EventHandler(this.buttonPress_Click);
			// 
			// comboBoxButton
			// 
			this.comboBoxButton.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxButton.Location = new System.Drawing.Point(24, 72);
			this.comboBoxButton.Name = "comboBoxButton";
			this.comboBoxButton.Size = new System.Drawing.Size(240, 21);
			this.comboBoxButton.TabIndex = 8;
			this.comboBoxButton.SelectedValueChanged += new System.EventHandler(this.comboButtonButtonChanged);
			this.comboBoxButton.SelectedIndexChanged += new System.EventHandler(this.comboButtonButtonChanged);
			// 
			// CommandsControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(320, 320);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxSecurity});
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(350, 216);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.groupBoxSecurity.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonAway_Click(object sender, System.EventArgs e)
		{
			Send(Command.ARM_AWAY, (DriverCommand)m_driver.Commands[Command.ARM_AWAY.ToString()]);
		}

		private void buttonHome_Click(object sender, System.EventArgs e)
		{
			Send(Command.ARM_HOME, (DriverCommand)m_driver.Commands[Command.ARM_HOME.ToString()]);
		}

		private void buttonPress_Click(object sender, System.EventArgs e)
		{
			// SelectedItem is null until an entry has been picked, so the first item is selected
			// and used instead.
			MyList ListItem = (MyList)comboBoxButton.SelectedItem;

			if (ListItem == null)
			{
				System. Collections. IEnumerator  myEnumerator = comboBoxButton.Items.GetEnumerator();
				myEnumerator.MoveNext();
				ListItem = (MyList) myEnumerator. Current;
				comboBoxButton.SelectedItem = ListItem;
			}

			string description = m_driver.BC_CommandToDescription(Command.BUTTON_PRESS);
			
			DriverCommand command = new DriverCommand((int)Command.BUTTON_PRESS, "BUTTON_PRESS", "", false);
			string val = ListItem.ToString();
			// With button text Stay, the template from BC_CommandToDescription becomes Press the
			// Stay button on the NAME; Replace is case-sensitive, so the lowercase word button is
			// left alone and NAME stays as it is.
			description = description.Replace("BUTTON", val);
			// The ID text from the combo item is passed unchanged as the ButtonID parameter.
			command.AddStaticParameter("ButtonID", "INTEGER", ListItem.ID);
			// Send the Command out!
			CodeItemChanged(CodeItemType.Command, description, command.Data);
		}
		
		private void comboButtonButtonChanged(object sender, System.EventArgs e)
		{
			// Routes each selection change through buttonPress_Click, so the designer receives the
			// newly chosen button.
			radioButtonPress.PerformClick();
		}

		/// <summary>
		/// When the command lookup found nothing, this builds a command from the driver's name and
		/// description maps, and it only raises CodeItemChanged when a handler is attached.
		/// </summary>
		private void Send(Command command, DriverCommand driverCommand)
		{
			// Send info to designer.
			if (driverCommand == null)
				driverCommand = new DriverCommand((int)command, m_driver.BC_CommandToName(command), m_driver.BC_CommandToDescription(command));

			// Send the Command out!
			if (CodeItemChanged != null)
				CodeItemChanged(CodeItemType.Command, driverCommand.RawDescription, driverCommand.Data);
		}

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
		}
	}
}
