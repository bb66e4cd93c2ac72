/*
 * Builds a code action that either sends an HTTP GET to a typed URL or sends a named command
 * picked from a list. On load the control subscribes to the driver's events and asks the driver
 * for its command list. The reply comes back as XML through OnEvent, which moves to the UI thread
 * and fills the combo box. Typing text or picking a list item checks the matching radio button and
 * calls buildCommand, which raises CodeItemChanged with a description and the command data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace camera_ip_http
{
	public class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		private readonly Driver m_driver;

		public event CodeItemChangedEventHandler CodeItemChanged;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox cbIndex;
		private System.Windows.Forms.RadioButton rb_TextCommand;
		private System.Windows.Forms.ComboBox cb_CommandList;
		private System.Windows.Forms.TextBox TextCommand;
		private System.Windows.Forms.RadioButton rb_SendCommand;

		public CommandsControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = driver;
		}

		private void OnEvent(Event e, string val)
		{
			// The driver may raise events on another thread, so this re-posts the same call with
			// BeginInvoke and only touches controls on the UI thread.
			if (this.InvokeRequired)
			{
				object[] args = { e, val };
				this.BeginInvoke(new EventHandlerEvent(this.OnEvent), args);
			}
			else
				switch (e)
				{
					case Event.CommandList:
						// A blank payload leaves the current list untouched.
						if (val.Trim() != "")
						{
							rb_TextCommand.Select();
							cb_CommandList.Items.Clear();
							XmlDocument doc = new XmlDocument();
							doc.LoadXml(val);
							XmlNode CommandItem;
							XmlNode node = doc.SelectSingleNode("//commands");
							// Each child of the first commands element with non-empty inner XML
							// becomes one entry. The combo box is Sorted, so entries show in text
							// order, not XML order.
							for (CommandItem = node.FirstChild; CommandItem != null; CommandItem = CommandItem.NextSibling)
							{
								if (CommandItem.InnerXml != "")
									cb_CommandList.Items.Add(CommandItem.InnerXml);
							}
						}
						break;
				}
		}

		private void CommandsControl_Load(object sender, System.EventArgs e)
		{
			m_driver.OnEvent += new EventHandlerEvent(OnEvent);

			// Requests the command list; the reply arrives later in OnEvent as Event.CommandList.
			DriverCommand DriverCommand = new DriverCommand(DriverCommand.Command.Set, "GET_COMMANDLIST", "", false);
			if (m_driver != null)
				m_driver.DataToDriver(DriverCommand.Data);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removes the handler added in Load, so the driver stops calling into a disposed
				// control.
				m_driver.OnEvent -= new EventHandlerEvent(OnEvent);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.rb_SendCommand = new System.Windows.Forms.RadioButton();
			this.cb_CommandList = new System.Windows.Forms.ComboBox();
			this.cbIndex = new System.Windows.Forms.ComboBox();
			this.rb_TextCommand = new System.Windows.Forms.RadioButton();
			this.TextCommand = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// rb_SendCommand
			// 
			this.rb_SendCommand.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_SendCommand.Location = new System.Drawing.Point(8, 48);
			this.rb_SendCommand.Name = "rb_SendCommand";
			this.rb_SendCommand.Size = new System.Drawing.Size(128, 24);
			this.rb_SendCommand.TabIndex = 24;
			this.rb_SendCommand.Text = "Send Command";
			this.rb_SendCommand.Click += new System.EventHandler(this.rb_SendCommand_Click);
			// 
			// cb_CommandList
			// 
			this.cb_CommandList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_CommandList.Location = new System.Drawing.Point(144, 48);
			this.cb_CommandList.Name = "cb_CommandList";
			this.cb_CommandList.Size = new System.Drawing.Size(200, 21);
			this.cb_CommandList.Sorted = true;
			this.cb_CommandList.TabIndex = 25;
			this.cb_CommandList.SelectedIndexChanged += new System.EventHandler(this.cb_CommandList_SelectedIndexChanged);
			// 
			// cbIndex
			// 
			this.cbIndex.Location = new System.Drawing.Point(144, 224);
			this.cbIndex.Name = "cbIndex";
			this.cbIndex.Size = new System.Drawing.Size(40, 21);
			this.cbIndex.TabIndex = 28;
			// 
			// rb_TextCommand
			// 
			this.rb_TextCommand.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_TextCommand.Location = new System.Drawing.Point(8, 16);
			this.rb_TextCommand.Name = "rb_TextCommand";
			this.rb_TextCommand.Size = new System.Drawing.Size(120, 24);
			this.rb_TextCommand.TabIndex = 27;
			this.rb_TextCommand.Text = "Send URL Get";
			this.rb_TextCommand.Click += new System.EventHandler(this.rb_TextCommand_Click);
			// 
			// TextCommand
			// 
			this.TextCommand.Location = new System.Drawing.Point(144, 16);
			this.TextCommand.Name = "TextCommand";
			this.TextCommand.Size = new System.Drawing.Size(200, 20);
			this.TextCommand.TabIndex = 28;
			this.TextCommand.Text = "";
			this.TextCommand.TextChanged += new System.EventHandler(this.TextCommand_TextChanged);
			// 
			// CommandsControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.TextCommand);
			this.Controls.Add(this.rb_TextCommand);
			this.Controls.Add(this.cb_CommandList);
			this.Controls.Add(this.rb_SendCommand);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(368, 168);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.ResumeLayout(false);
		}

		private void TextCommand_TextChanged(object sender, System.EventArgs e)
		{
			rb_TextCommand.Checked = true;
			buildCommand();
		}

		private void cb_CommandList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Checking the radio button makes buildCommand take the matching branch (focusing it
			// does not check it under Mono).
			rb_SendCommand.Checked = true;
			buildCommand();
		}

		private void rb_TextCommand_Click(object sender, System.EventArgs e)
		{
			buildCommand();
		}

		private void rb_SendCommand_Click(object sender, System.EventArgs e)
		{
			buildCommand();
		}

		private void buildCommand()
		{

			// The text branch is checked first. The list branch also needs a selection, because
			// SelectedIndex is -1 when nothing is chosen.
			if (rb_TextCommand.Checked)
			{
				if (TextCommand.Text != "")
				{
					DriverCommand cmd = new DriverCommand("HTTP_GET");
					cmd.AddStaticParameter("URL", "STRING", TextCommand.Text);
					// Ampersands are escaped before angle brackets; reversing the order would turn
					// "&lt;" into "&amp;lt;". For example, "a&b<c" becomes "a&amp;b&lt;c". Only
					// the description is escaped; the URL parameter keeps the raw text.
					string scrubbedString = TextCommand.Text.Replace("&", "&amp;").Replace("<", "&lt;");
					CodeItemChanged(CodeItemType.Action, "Send HTTP GET to NAME: " + scrubbedString, cmd.Data);
					TextCommand.Focus();
				}
			}
			else
				if (rb_SendCommand.Checked && cb_CommandList.SelectedIndex > -1)
			{
				// The selected item's text is used directly as the driver command name.
				DriverCommand cmd = new DriverCommand(cb_CommandList.Items[cb_CommandList.SelectedIndex].ToString());
				CodeItemChanged(CodeItemType.Action, "Send " + cb_CommandList.Items[cb_CommandList.SelectedIndex] + " Command to NAME", cmd.Data);
			}
		}

	}
}
