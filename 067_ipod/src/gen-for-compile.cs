/*
 * Two WinForms controls that let a designer build code items for a media player driver, each
 * reporting its result through CodeItemChanged as a type, a display text and driver data.
 * ConditionalsControl turns a radio click into a conditional item, prefixed "If" or "While"
 * according to the item type given at construction. CommandsControl builds DriverCommand objects
 * from a transport combo box, shuffle and repeat radio buttons, and a browse list. Choosing a
 * browse type sends RESET_ALL and LIST_SELECT straight to the driver. Replies arrive as ListItems
 * XML through OnPropertyChanged, and PropertyChanged fills the list box. A one-shot timer then
 * asks for the rest with GET_NEXT until the count reaches the reported total.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

namespace ipod
{
	/// <summary>
	/// Summary description for Conditionals.
	/// </summary>
	public class ConditionalsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton radioStatus;
		private System.Windows.Forms.RadioButton radioOnline;

		/// <summary>
		/// Passed with every CodeItemChanged call and read by Prepend to choose the "While" or "If"
		/// prefix; the parameterless constructor sets ControlResult.
		/// </summary>
		private readonly CodeItemType m_type;
		/// <summary>
		/// Source of the conditional table and the device name; the Click and Load handlers
		/// dereference it, so they rely on a driver having been supplied through the two-argument
		/// constructor.
		/// </summary>
		private readonly Driver m_driver;
		public event Quasario.Designer.Interfaces.CodeItemChangedEventHandler CodeItemChanged;

		#region constructors
		public ConditionalsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = null;				// in case we need it later
			m_type = CodeItemType.ControlResult;
		}

		public ConditionalsControl( Driver driver, CodeItemType type )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = driver;
			m_type = type;
		}
		#endregion
			
		#region private helpers
		/// <summary>
		/// Raises CodeItemChanged with the stored item type, the display text and the conditional's
		/// data, and does nothing when the lookup gave null or no handler is attached.
		/// </summary>
		private void Send( DriverConditional conditional, string text )
		{
			if( ( null != conditional ) && 
				( null != CodeItemChanged ) )
			{
				CodeItemChanged( m_type, text, conditional.Data );
			}
		}

		/// <summary>
		/// Only the While type gets "While "; every other type, including the default
		/// ControlResult, gets "If " ahead of the raw description.
		/// </summary>
		private string Prepend( DriverConditional conditional )
		{
			if( CodeItemType.While == m_type )
				return "While " + conditional.RawDescription;
			else
				return "If " + conditional.RawDescription;
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.radioStatus = new System.Windows.Forms.RadioButton();
			this.radioOnline = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// radioStatus
			// 
			this.radioStatus.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioStatus.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioStatus.Location = new System.Drawing.Point(24, 56);
			this.radioStatus.Name = "radioStatus";
			this.radioStatus.Size = new System.Drawing.Size(272, 24);
			this.radioStatus.TabIndex = 14;
			this.radioStatus.Text = "Status";
			this.radioStatus.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioStatus.Click += new System.EventHandler(this.radioStatus_Click);
			// 
			// radioOnline
			// 
			this.radioOnline.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioOnline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioOnline.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioOnline.Location = new System.Drawing.Point(24, 16);
			this.radioOnline.Name = "radioOnline";
			this.radioOnline.Size = new System.Drawing.Size(272, 24);
			this.radioOnline.TabIndex = 13;
			this.radioOnline.Text = "Online";
			this.radioOnline.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioOnline.Click += new System.EventHandler(this.radioOnline_Click);
			// 
			// ConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.radioStatus,
																		  this.radioOnline});
			this.Name = "ConditionalsControl";
			this.Size = new System.Drawing.Size(288, 232);
			this.Load += new System.EventHandler(this.ConditionalsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void radioOnline_Click(object sender, System.EventArgs e)
		{
			// The table key is the name of the ONLINE enum member as returned by ToString.
			DriverConditional conditional = m_driver.Conditionals[Conditional.ONLINE.ToString()];
			Send( conditional, Prepend( conditional ) );
		}

		private void radioStatus_Click(object sender, System.EventArgs e)
		{
		}

		private void ConditionalsControl_Load(object sender, System.EventArgs e)
		{
			// any text substitutions that we need to perform now that we're loaded
			string text = m_driver.Conditionals[Conditional.ONLINE.ToString()].RawDescription;
			// The label shows the description with each NAME replaced by the driver's name and a
			// leading space, while Prepend builds the code item text from the raw description,
			// which keeps NAME.
			radioOnline.Text = " " + text.Replace( "NAME", m_driver.Name );
		}
	}
}
namespace ipod
{
	/// <summary>
	/// Summary description for Commands.
	/// </summary>
	public class CommandsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxSecurity;
		private System.Windows.Forms.ComboBox comboBoxButton;

		private readonly Driver m_driver;
		private System.Windows.Forms.RadioButton rb_SendCommand;
		private System.Windows.Forms.RadioButton rb_ShuffleOff;
		private System.Windows.Forms.RadioButton rb_RepeatOff;
		private System.Windows.Forms.RadioButton rb_ShuffleSongs;
		private System.Windows.Forms.RadioButton rb_ShuffleAlbums;
		private System.Windows.Forms.RadioButton rb_RepeatOne;
		private System.Windows.Forms.RadioButton rb_selectmusic;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.ListBox listBoxChoice;
		private System.Windows.Forms.RadioButton rb_RepeatAll;
		/// <summary>
		/// num_items from the latest ListItems reply, reset to 0 before each reply is parsed.
		/// </summary>
		private int m_numItems = 0;
		private int m_first = 0;
		/// <summary>
		/// Total the device reports for the current list; compared with m_numTotal to decide
		/// whether another page is requested.
		/// </summary>
		private int m_totalItems = 0;
		private System.Windows.Forms.Timer timerGetMore;
		/// <summary>
		/// Count of item elements received for the current list, filtered ones included; it becomes
		/// the FIRST index of the next GET_NEXT request and is reset whenever the list is cleared.
		/// </summary>
		private int m_numTotal = 0;
		public event CodeItemChangedEventHandler CodeItemChanged;

		#region constructors
		public CommandsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public CommandsControl( Driver driver )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = driver;
			// Dispose removes this handler again; the new delegate there compares equal because it
			// wraps the same method on the same instance.
			m_driver.OnPropertyChanged += new EventHandlerProperty( PropertyChanged );

			// Populate our control with commands that the user can use.
			this.comboBoxButton.Items.Add(new MyList("Play/Pause", "PLAYPAUSE"));
			// Each MyList pairs a label with a driver command ID; buttonPress_Click builds the
			// command from the ID and the item text from the label.
			this.comboBoxButton.Items.Add(new MyList("Play", "PLAY"));
			this.comboBoxButton.Items.Add(new MyList("Pause", "PAUSE"));
			this.comboBoxButton.Items.Add(new MyList("Stop", "STOP"));
			this.comboBoxButton.Items.Add(new MyList("Next Song", "SKIP_FWD"));
			this.comboBoxButton.Items.Add(new MyList("Prev Song", "SKIP_REV"));
			this.comboBoxButton.Items.Add(new MyList("Start Scan Forward", "START_SCAN_FWD"));
			this.comboBoxButton.Items.Add(new MyList("Start Scan Reverse", "START_SCAN_REV"));
			this.comboBoxButton.Items.Add(new MyList("Stop Scan", "STOP_SCAN_FWD"));
		}
		#endregion

		private void CommandsControl_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_driver.OnPropertyChanged -= new EventHandlerProperty( PropertyChanged );
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			this.groupBoxSecurity = new System.Windows.Forms.GroupBox();
			this.listBoxChoice = new System.Windows.Forms.ListBox();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.rb_selectmusic = new System.Windows.Forms.RadioButton();
			this.comboBoxButton = new System.Windows.Forms.ComboBox();
			this.rb_RepeatAll = new System.Windows.Forms.RadioButton();
			this.rb_RepeatOne = new System.Windows.Forms.RadioButton();
			this.rb_ShuffleAlbums = new System.Windows.Forms.RadioButton();
			this.rb_ShuffleSongs = new System.Windows.Forms.RadioButton();
			this.rb_RepeatOff = new System.Windows.Forms.RadioButton();
			this.rb_ShuffleOff = new System.Windows.Forms.RadioButton();
			this.rb_SendCommand = new System.Windows.Forms.RadioButton();
			this.timerGetMore = new System.Windows.Forms.Timer(this.components);
			this.groupBoxSecurity.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxSecurity
			// 
			this.groupBoxSecurity.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.listBoxChoice,
																						   this.comboBoxType,
																						   this.rb_selectmusic,
																						   this.comboBoxButton,
																						   this.rb_RepeatAll,
																						   this.rb_RepeatOne,
																						   this.rb_ShuffleAlbums,
																						   this.rb_ShuffleSongs,
																						   this.rb_RepeatOff,
																						   this.rb_ShuffleOff,
																						   this.rb_SendCommand});
			this.groupBoxSecurity.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxSecurity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxSecurity.Location = new System.Drawing.Point(0, 0);
			this.groupBoxSecurity.Name = "groupBoxSecurity";
			this.groupBoxSecurity.Size = new System.Drawing.Size(368, 488);
			this.groupBoxSecurity.TabIndex = 4;
			this.groupBoxSecurity.TabStop = false;
			this.groupBoxSecurity.Text = " iPort ";
			// 
			// listBoxChoice
			// 
			this.listBoxChoice.Location = new System.Drawing.Point(32, 323);
			this.listBoxChoice.Name = "listBoxChoice";
			this.listBoxChoice.Size = new System.Drawing.Size(240, 134);
			this.listBoxChoice.TabIndex = 17;
			this.listBoxChoice.Visible = false;
			this.listBoxChoice.SelectedIndexChanged += new System.EventHandler(this.listBoxChoice_SelectedIndexChanged);
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "Playlist",
															  "Artist",
															  "Album",
															  "Genre",
															  "Composer"});
			this.comboBoxType.Location = new System.Drawing.Point(32, 295);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(240, 21);
			this.comboBoxType.TabIndex = 16;
			this.comboBoxType.Visible = false;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// rb_selectmusic
			// 
			this.rb_selectmusic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_selectmusic.Location = new System.Drawing.Point(32, 264);
			this.rb_selectmusic.Name = "rb_selectmusic";
			this.rb_selectmusic.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_selectmusic.Size = new System.Drawing.Size(264, 24);
			this.rb_selectmusic.TabIndex = 15;
			this.rb_selectmusic.Text = "Start Music";
			this.rb_selectmusic.Visible = false;
			// 
			// comboBoxButton
			// 
			this.comboBoxButton.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxButton.Location = new System.Drawing.Point(32, 63);
			this.comboBoxButton.Name = "comboBoxButton";
			this.comboBoxButton.Size = new System.Drawing.Size(240, 21);
			this.comboBoxButton.TabIndex = 8;
			this.comboBoxButton.SelectedValueChanged += new System.EventHandler(this.comboButtonButtonChanged);
			this.comboBoxButton.SelectedIndexChanged += new System.EventHandler(this.comboButtonButtonChanged);
			// 
			// rb_RepeatAll
			// 
			this.rb_RepeatAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_RepeatAll.Location = new System.Drawing.Point(32, 222);
			this.rb_RepeatAll.Name = "rb_RepeatAll";
			this.rb_RepeatAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_RepeatAll.Size = new System.Drawing.Size(264, 24);
			this.rb_RepeatAll.TabIndex = 14;
			this.rb_RepeatAll.Text = "Repeat All Tracks";
			this.rb_RepeatAll.CheckedChanged += new System.EventHandler(this.rb_RepeatAll_CheckedChanged);
			// 
			// rb_RepeatOne
			// 
			this.rb_RepeatOne.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_RepeatOne.Location = new System.Drawing.Point(32, 197);
			this.rb_RepeatOne.Name = "rb_RepeatOne";
			this.rb_RepeatOne.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_RepeatOne.Size = new System.Drawing.Size(264, 24);
			this.rb_RepeatOne.TabIndex = 13;
			this.rb_RepeatOne.Text = "Repeat One Track";
			this.rb_RepeatOne.CheckedChanged += new System.EventHandler(this.rb_RepeatOne_CheckedChanged);
			// 
			// rb_ShuffleAlbums
			// 
			this.rb_ShuffleAlbums.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_ShuffleAlbums.Location = new System.Drawing.Point(32, 147);
			this.rb_ShuffleAlbums.Name = "rb_ShuffleAlbums";
			this.rb_ShuffleAlbums.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_ShuffleAlbums.Size = new System.Drawing.Size(264, 24);
			this.rb_ShuffleAlbums.TabIndex = 12;
			this.rb_ShuffleAlbums.Text = "Shuffle Albums";
			this.rb_ShuffleAlbums.CheckedChanged += new System.EventHandler(this.rb_ShuffleAlbums_CheckedChanged);
			// 
			// rb_ShuffleSongs
			// 
			this.rb_ShuffleSongs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_ShuffleSongs.Location = new System.Drawing.Point(32, 122);
			this.rb_ShuffleSongs.Name = "rb_ShuffleSongs";
			this.rb_ShuffleSongs.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_ShuffleSongs.Size = new System.Drawing.Size(264, 24);
			this.rb_ShuffleSongs.TabIndex = 11;
			this.rb_ShuffleSongs.Text = "Shuffle Songs";
			this.rb_ShuffleSongs.CheckedChanged += new System.EventHandler(this.rb_ShuffleSongs_CheckedChanged);
			// 
			// rb_RepeatOff
			// 
			this.rb_RepeatOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_RepeatOff.Location = new System.Drawing.Point(32, 172);
			this.rb_RepeatOff.Name = "rb_RepeatOff";
			this.rb_RepeatOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_RepeatOff.Size = new System.Drawing.Size(264, 24);
			this.rb_RepeatOff.TabIndex = 10;
			this.rb_RepeatOff.Text = "Repeat Off";
			this.rb_RepeatOff.CheckedChanged += new System.EventHandler(this.rb_RepeatOff_CheckedChanged);
			// 
			// rb_ShuffleOff
			// 
			this.rb_ShuffleOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_ShuffleOff.Location = new System.Drawing.Point(32, 97);
			this.rb_ShuffleOff.Name = "rb_ShuffleOff";
			this.rb_ShuffleOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_ShuffleOff.Size = new System.Drawing.Size(264, 24);
			this.rb_ShuffleOff.TabIndex = 9;
			this.rb_ShuffleOff.Text = "Shuffle Off";
			this.rb_ShuffleOff.CheckedChanged += new System.EventHandler(this.rb_ShuffleOff_CheckedChanged);
			// 
			// rb_SendCommand
			// 
			this.rb_SendCommand.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_SendCommand.Location = new System.Drawing.Point(32, 32);
			this.rb_SendCommand.Name = "rb_SendCommand";
			this.rb_SendCommand.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rb_SendCommand.Size = new System.Drawing.Size(264, 24);
			this.rb_SendCommand.TabIndex = 2;
			this.rb_SendCommand.Text = "Transport Control Commands";
			this.rb_SendCommand.Click += new System.EventHandler(this.buttonPress_Click);
			// 
			// timerGetMore
			// 
			this.timerGetMore.Tick += new System.EventHandler(this.timerGetMore_Tick);
			// 
			// CommandsControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(320, 320);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxSecurity});
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(368, 528);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.groupBoxSecurity.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region User Interface Controls

		// helper function
		public void PropertyChanged( Property prop, object val )
		{
			// This function is called where an XmlDoc is returned containing the changes
			// in state of the controlling device.

			// Because we are dealing with form controls being created on different threads, we need 
			// to call this method asynchrounously
			if( InvokeRequired )
			{
				// BeginInvoke queues the same call on the UI thread and returns at once; the
				// queued call passes InvokeRequired and runs the switch.
				BeginInvoke( new EventHandlerProperty( PropertyChanged ), new object[]{prop, val});
				return;
			}

			// Only ListItems is handled; other properties fall through the switch and are ignored.
			switch( prop )
			{
				// The only case this returns in in ListItems
				// ListItems are returned with status on Browse commands for Media
				case Property.ListItems:
					// Get the XML containing the ListItems
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml( val.ToString() );

					// Grab the title to check if this is another menu existing in iPort
					bool clearList = false;
					string title = "";
					// Reset per reply, so a reply lacking num_items or first leaves them at 0.
					m_numItems = 0;
					m_first = 0;

					XmlNode node = xmlDoc.SelectSingleNode("//title");
					if( node != null )
					{
						try
						{
							title = node.InnerText;
						}
						catch
						{
						}
					}

					// Check to make sure we have the correct menu
					if( title != "Playlists" &&
						title != "Artists" &&
						title != "Albums" &&
						title != "Genres" &&
						title != "Composers" &&
						title != "Offline")
					{
						// Any other title, including the empty string when no title element
						// exists, empties the list and both counters and returns without paging.
						listBoxChoice.Items.Clear();
						m_totalItems = 0;
						m_numTotal = 0;
						return;
					}

					// Check to see if we need to clear our list box
					node = xmlDoc.SelectSingleNode("//clear");
					if( node != null )
					{
						try
						{
							// bool.Parse accepts only true or false, ignoring case and surrounding
							// whitespace; anything else throws, is swallowed and leaves clearList
							// false.
							clearList = bool.Parse(node.InnerText);
						}
						catch
						{
						}
					}

					// Without the clear flag the new items are appended, which is how later pages
					// extend earlier ones.
					if( clearList == true )
					{
						listBoxChoice.Items.Clear();
						m_totalItems = 0;
						m_numTotal = 0;
					}

					// Grab the total number of items to return for this list
					node = xmlDoc.SelectSingleNode("//total_items");
					if( node != null )
					{
						try
						{
							// m_totalItems is not reset per reply, so a missing or unparsable
							// total_items keeps the previous value.
							m_totalItems = int.Parse(node.InnerText);
						}
						catch
						{
						}
					}

					// Grab the number of items returned in the XML
					node = xmlDoc.SelectSingleNode("//num_items");
					if( node != null )
					{
						try
						{
							m_numItems = int.Parse(node.InnerText);
						}
						catch
						{
						}
					}

					// Grab the index of the first item returned
					node = xmlDoc.SelectSingleNode("//first");
					if( node != null )
					{
						try
						{
							m_first = int.Parse(node.InnerText);
						}
						catch
						{
						}
					}


					// Add each new item to our list box
					XmlNode itemsNode = xmlDoc.SelectSingleNode("//items");
					// The reply must contain an items element, since itemsNode is dereferenced;
					// the path "//item" is absolute, so it matches item elements anywhere in the
					// document.
					foreach( XmlNode nodeItems in itemsNode.SelectNodes("//item") )
					{
						XmlNode txtNode = nodeItems.SelectSingleNode("text");
						XmlNode idNode = nodeItems.SelectSingleNode("id");

						// Each item needs both text and id children, since their InnerText is read
						// directly.
						string txtItem = txtNode.InnerText;
						string numbItem = idNode.InnerText;
						
						// Increment our counter
						m_numTotal += 1;

						// Even with the FILTER on clients are still getting some
						// useless things back - block it on the client end for now
						if( txtItem != "[ MENU ]" && txtItem != "All" )
						{
							// Add object to our list
							listBoxChoice.Items.Add(new IPortListItem(txtItem, numbItem));
						}
					}

					// m_numTotal counts filtered entries too, so it follows the device's indexing.
					// Example: total_items 120 and a first page of 50 items leave 50 < 120, so the
					// timer is armed.
					if( m_numTotal < m_totalItems )
					{
						timerGetMore.Interval = 2000;
						timerGetMore.Enabled = true;
					}

					break;
			}
		}
		#endregion

		#region Control Events
		private void buttonPress_Click(object sender, System.EventArgs e)
		{
			MyList item = (MyList)comboBoxButton.SelectedItem;
			if (item == null)
			{
				// none are chosen, so select the first one
				IEnumerator enu = comboBoxButton.Items.GetEnumerator();
				// Current is only valid after MoveNext returns true; the driver constructor adds
				// nine entries, so the first one is taken.
				enu.MoveNext();
				item = (MyList)enu.Current;
				comboBoxButton.SelectedItem = item;
			}

			if (item != null)
			{
				DriverCommand command = new DriverCommand(item.ID);
				CodeItemChanged( CodeItemType.Action, "Send '" + item.ToString() + "' to NAME", command.Data );
			}
		}

		private void comboButtonButtonChanged(object sender, System.EventArgs e)
		{
			// Puts focus on rb_SendCommand; the transport code item itself is raised by that
			// button's Click handler, buttonPress_Click.
			rb_SendCommand.Select();
		}
		#endregion

		/// <summary>
		/// CheckedChanged fires both when this button is checked and when it is cleared by checking
		/// another button in the group; only the check raises CodeItemChanged.
		/// </summary>
		private void rb_ShuffleOff_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !rb_ShuffleOff.Checked )
				return;
			DriverCommand command = new DriverCommand("SET_SHUFFLE");
			// Across the three shuffle handlers, mode 0 goes with Off, 1 with Shuffle Songs and 2
			// with Shuffle Albums.
			command.AddStaticParameter("SHUFFLE_MODE", "INTEGER", "0");

			CodeItemChanged( CodeItemType.Action, "Set NAME Shuffle Mode to Off", command.Data );
		}

		private void rb_ShuffleSongs_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !rb_ShuffleSongs.Checked )
				return;
			DriverCommand command = new DriverCommand("SET_SHUFFLE");
			command.AddStaticParameter("SHUFFLE_MODE", "INTEGER", "1");

			CodeItemChanged( CodeItemType.Action, "Set NAME Shuffle Mode to Shuffle Songs", command.Data );
		}

		private void rb_ShuffleAlbums_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !rb_ShuffleAlbums.Checked )
				return;
			DriverCommand command = new DriverCommand("SET_SHUFFLE");
			command.AddStaticParameter("SHUFFLE_MODE", "INTEGER", "2");

			CodeItemChanged( CodeItemType.Action, "Set NAME Shuffle Mode to Shuffle Albums", command.Data );
		}

		private void rb_RepeatOff_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !rb_RepeatOff.Checked )
				return;
			DriverCommand command = new DriverCommand("SET_REPEAT");
			// Across the three repeat handlers, mode 0 goes with Off, 1 with Repeat One Track and
			// 2 with Repeat All Tracks.
			command.AddStaticParameter("REPEAT_MODE", "INTEGER", "0");

			CodeItemChanged( CodeItemType.Action, "Set NAME Repeat Mode to Off", command.Data );
		}

		private void rb_RepeatOne_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !rb_RepeatOne.Checked )
				return;
			DriverCommand command = new DriverCommand("SET_REPEAT");
			command.AddStaticParameter("REPEAT_MODE", "INTEGER", "1");

			CodeItemChanged( CodeItemType.Action, "Set NAME Repeat Mode to Repeat One Track", command.Data );
		}

		private void rb_RepeatAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !rb_RepeatAll.Checked )
				return;
			DriverCommand command = new DriverCommand("SET_REPEAT");
			command.AddStaticParameter("REPEAT_MODE", "INTEGER", "2");

			CodeItemChanged( CodeItemType.Action, "Set NAME Repeat Mode to Repeat All Tracks", command.Data );
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			rb_selectmusic.Select();

			// Clear our current list command
			DriverCommand command = new DriverCommand(0, "RESET_ALL", "");
			// Sent straight to the driver rather than raised as a code item, and ahead of
			// LIST_SELECT.
			m_driver.DataToDriverEx(command.Data);

			command = new DriverCommand(0, "LIST_SELECT", "");

			// Tell iPort which list to return
			switch( comboBoxType.SelectedIndex )
			{
				// Combo index maps to ITEM: Playlist 1, Artist 2, Album 3, Genre 4, Composer 6;
				// with no selection (-1) no ITEM parameter is added.
				case 0:
					command.AddStaticParameter("ITEM", "NUMBER", "1");
					break;
				case 1:
					command.AddStaticParameter("ITEM", "NUMBER", "2");
					break;
				case 2:
					command.AddStaticParameter("ITEM", "NUMBER", "3");
					break;
				case 3:
					command.AddStaticParameter("ITEM", "NUMBER", "4");
					break;
				case 4:
					command.AddStaticParameter("ITEM", "NUMBER", "6");
					break;
			}
			// The list contents come back later as a ListItems property handled by
			// PropertyChanged.
			m_driver.DataToDriverEx(command.Data);
		}

		private void listBoxChoice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Nothing to send while the list is cleared or no type is chosen
			if( listBoxChoice.SelectedIndex < 0 || comboBoxType.SelectedIndex < 0 )
				return;

			rb_selectmusic.Select();
			DriverCommand command = new DriverCommand("START_MUSIC");

			// Add the type
			switch( comboBoxType.SelectedIndex)
			{
				case 0:
					// TYPE uses the same index mapping as ITEM in
					// comboBoxType_SelectedIndexChanged.
					command.AddStaticParameter("TYPE", "INTEGER", "1");
					break;
				case 1:
					command.AddStaticParameter("TYPE", "INTEGER", "2");
					break;
				case 2:
					command.AddStaticParameter("TYPE", "INTEGER", "3");
					break;
				case 3:
					command.AddStaticParameter("TYPE", "INTEGER", "4");
					break;
				case 4:
					command.AddStaticParameter("TYPE", "INTEGER", "6");
					break;
			}

			command.AddStaticParameter("TYPENAME", "STRING", comboBoxType.Items[comboBoxType.SelectedIndex].ToString());
			command.AddStaticParameter("VAL", "STRING", listBoxChoice.Items[listBoxChoice.SelectedIndex].ToString());

			// Create the command that should show for each item
			string scommand = "NAME Play ";
			// Example: type "Album" and an entry shown as X give the text "NAME Play Album > X".
			scommand += comboBoxType.Items[comboBoxType.SelectedIndex];
			scommand += " > ";
			scommand += listBoxChoice.Items[listBoxChoice.SelectedIndex];

			CodeItemChanged( CodeItemType.Action, scommand, command.Data );
		}

		private void timerGetMore_Tick(object sender, System.EventArgs e)
		{
			// Disabled on the first tick, so each partial reply yields one request; the next reply
			// re-arms the timer if the count is still short.
			timerGetMore.Enabled = false;
			DriverCommand command = new DriverCommand( 0, "GET_NEXT", "" );
			command.AddStaticParameter( "FIRST", "NUMBER", m_numTotal.ToString() );

			// Asks for everything still missing from where the count stands. Example: total 120
			// with 50 received sends FIRST 50 and NUM 70.
			int total = m_totalItems - m_numTotal;
			command.AddStaticParameter( "NUM", "NUMBER", total.ToString() );

			m_driver.DataToDriverEx(command.Data);
		}
	}
}
