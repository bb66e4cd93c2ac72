/*
 * A designer control that lets the user choose one room action and reports it through
 * CodeItemChanged as an Action code item, made of display text and a devicecommand XML string. The
 * available actions are turning the room off, selecting media, picking an audio or video device,
 * or sending a remote-style command. The constructor fills the device combos from the Driver and
 * reads account credentials. The Off, media, audio and video choices go through UpdateCodeItem,
 * which rebuilds text and XML from whichever radio is checked. The Commands choice instead goes
 * through the commands combo and the Pulse/Start/Stop panel, which assign currentButtonSelection,
 * whose setter raises the same event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common;
using Quasario.Client;
using Quasario.Common.Driver;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;
using MediaInfo = Quasario.Designer.Controls.MediaInfo;

namespace roomdevice
{
	/// <summary>
	/// UserControl implementing ICodeItemControl
	/// </summary>
	public class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		private System.Windows.Forms.ComboBox m_audioCombo;
		private System.Windows.Forms.RadioButton m_audioRadio;
		private System.Windows.Forms.ComboBox m_videoCombo;
		private System.Windows.Forms.RadioButton m_offRadion;

		/// <summary>
		/// Backing delegate for CodeItemChanged; it is null while nobody subscribes, so both places
		/// that raise it check for null first.
		/// </summary>
		private CodeItemChangedEventHandler m_codeItemChanged;
		private System.Windows.Forms.RadioButton radioButtonCommands;
		private System.Windows.Forms.ComboBox comboBoxCommands;
		private System.Windows.Forms.Panel panelPulseStartStop;
		private System.Windows.Forms.RadioButton radioButtonStart;
		private System.Windows.Forms.RadioButton radioButtonStop;
		private System.Windows.Forms.RadioButton radioButtonPulse;

		/// <summary>
		/// Last command button mode chosen; write it through currentButtonSelection so that the
		/// event is raised.
		/// </summary>
		private CommandButtonId m_currentButtonSelection;
		private System.Windows.Forms.RadioButton m_selectMediaRadio;
		private System.Windows.Forms.PictureBox m_mediaPicture;
		private System.Windows.Forms.Button m_browseMedia;
		private System.Windows.Forms.RadioButton m_videoRadio;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Source of device lists, media lists and the credentials document.
		/// </summary>
		private Driver m_room;
		/// <summary>
		/// Set only when the credentials document has an RAAccount node with a DisplayName and
		/// non-null account name and password; it gates the account playlist callback.
		/// </summary>
		private bool m_rhapsodyAccountValid;
		private string m_accountName;
		private string m_accountPassword;

		public event CodeItemChangedEventHandler CodeItemChanged
		{
			add
			{
				m_codeItemChanged += value;
			}
			remove
			{
				m_codeItemChanged -= value;
			}
		}

		/// <summary>
		/// Raises an Action code item with the given text and the command's Data as payload; it
		/// does nothing when there are no subscribers.
		/// </summary>
		private void InformCodeItem(DriverCommand command, string text)
		{
			if (m_codeItemChanged != null)
			{
				m_codeItemChanged(CodeItemType.Action, text, command.Data);
			}
		}

		/// <summary>
		/// Each assignment raises the event, even for an unchanged value, so re-assigning is how
		/// the current command is re-reported. For example, Start with "Volume up" produces the
		/// text "Send command 'Start Volume up' to NAME".
		/// </summary>
		private CommandButtonId currentButtonSelection
		{
			get
			{
				return m_currentButtonSelection;
			}
			set
			{
				m_currentButtonSelection = value;

				// The combo text and button mode are turned into a command id and string; the
				// switch only picks the text for the item.
				TranslatedUserToRoomCommand command = new TranslatedUserToRoomCommand(m_currentButtonSelection, comboBoxCommands.Text);

				switch (m_currentButtonSelection)
				{
					case CommandButtonId.Commands:
						string codeItemText1 = string.Format("Send command '" + comboBoxCommands.Text +
							"' to NAME");
						DriverCommand driverCommand1 = new DriverCommand(command.commandId, command.commandString, codeItemText1);
						InformCodeItem(driverCommand1, codeItemText1);
						break;
					case CommandButtonId.Pulse:
						string codeItemText2 = string.Format("Send command 'Pulse " + comboBoxCommands.Text +
							"' to NAME");
						DriverCommand driverCommand2 = new DriverCommand(command.commandId, command.commandString, codeItemText2);
						InformCodeItem(driverCommand2, codeItemText2);
						break;
					case CommandButtonId.Start:
						string codeItemText3 = string.Format("Send command 'Start " + comboBoxCommands.Text + "' to NAME");
						DriverCommand driverCommand3 = new DriverCommand(command.commandId, command.commandString, codeItemText3);
						InformCodeItem(driverCommand3, codeItemText3);
						break;
					case CommandButtonId.Stop:
						string codeItemText4 = string.Format("Send command 'Stop " + comboBoxCommands.Text + "' to NAME");
						DriverCommand driverCommand4 = new DriverCommand(command.commandId, command.commandString, codeItemText4);
						InformCodeItem(driverCommand4, codeItemText4);
						break;
				}
			}
		}

		/// <summary>
		/// InitializeComponent must run before anything else, because the combos filled below are
		/// created there.
		/// </summary>
		public CommandsControl(Driver room)
		{
			m_room = room;
			//
			// Required for Designer support
			//
			InitializeComponent();

			// combo box stuff
			ArrayList audioDevices = room.GetAudioDevices();
			// Each entry must cast to Device or the loop throws; UpdateCodeItem later reads
			// entries as ProxyDevice, and one that is not gives no command data.
			foreach (Device audioDevice in audioDevices)
			{
				m_audioCombo.Items.Add(audioDevice);
			}

			ArrayList videoDevices = room.GetVideoDevices();
			foreach (Device videoDevice in videoDevices)
			{
				m_videoCombo.Items.Add(videoDevice);
			}

			m_rhapsodyAccountValid = false;
			XmlDocument credentialsDoc = room.GetRhapsodyCredentials();
			if (credentialsDoc != null)
			{
				XmlNode account = credentialsDoc.SelectSingleNode("//RAAccount");
				// Only DisplayName is tested for existence; AccountName and AccountPassword must
				// also be present, since reading InnerText from a missing node throws.
				if (account != null && account.SelectSingleNode("DisplayName") != null)
				{
					string displayName = account.SelectSingleNode("DisplayName").InnerText;
					string accountName = account.SelectSingleNode("AccountName").InnerText;
					string accountPassword = account.SelectSingleNode("AccountPassword").InnerText;
					if (accountName != null && accountPassword != null)
					{
						m_rhapsodyAccountValid = true;
						m_accountName = accountName;
						m_accountPassword = accountPassword;
					}
				}
			}

			// The combos are sorted, so index 0 is the first entry in sort order. No handler can
			// be attached yet during construction, so the change events fired here raise nothing
			// outward.
			if (m_videoCombo.Items.Count > 0)
			{
				m_videoCombo.SelectedIndex = 0;
			}

			if (m_audioCombo.Items.Count > 0)
			{
				m_audioCombo.SelectedIndex = 0;
			}

			// Off is the default; setting Checked does not fire Click, so the first report comes
			// from OnLoad.
			m_offRadion.Checked = true;
			// Selects the first entry of the sorted command list, so comboBoxCommands.Text is
			// never empty.
			comboBoxCommands.Text = comboBoxCommands.Items[0].ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Off, media, audio, video and Commands radios sit directly on the control and form one
		/// exclusive group; Pulse, Start and Stop sit in the panel and form a separate group.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_audioCombo = new System.Windows.Forms.ComboBox();
			this.m_videoCombo = new System.Windows.Forms.ComboBox();
			this.m_audioRadio = new System.Windows.Forms.RadioButton();
			this.m_videoRadio = new System.Windows.Forms.RadioButton();
			this.m_offRadion = new System.Windows.Forms.RadioButton();
			this.m_selectMediaRadio = new System.Windows.Forms.RadioButton();
			this.radioButtonCommands = new System.Windows.Forms.RadioButton();
			this.comboBoxCommands = new System.Windows.Forms.ComboBox();
			this.panelPulseStartStop = new System.Windows.Forms.Panel();
			this.radioButtonPulse = new System.Windows.Forms.RadioButton();
			this.radioButtonStop = new System.Windows.Forms.RadioButton();
			this.radioButtonStart = new System.Windows.Forms.RadioButton();
			this.m_mediaPicture = new System.Windows.Forms.PictureBox();
			this.m_browseMedia = new System.Windows.Forms.Button();
			this.panelPulseStartStop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_mediaPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// m_audioCombo
			// 
			this.m_audioCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_audioCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_audioCombo.Enabled = false;
			this.m_audioCombo.Location = new System.Drawing.Point(24, 184);
			this.m_audioCombo.Name = "m_audioCombo";
			this.m_audioCombo.Size = new System.Drawing.Size(224, 21);
			this.m_audioCombo.Sorted = true;
			this.m_audioCombo.TabIndex = 10;
			this.m_audioCombo.SelectedIndexChanged += new System.EventHandler(this.OnComboSelectionChanged);
			// 
			// m_videoCombo
			// 
			this.m_videoCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_videoCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_videoCombo.Enabled = false;
			this.m_videoCombo.Location = new System.Drawing.Point(24, 240);
			this.m_videoCombo.Name = "m_videoCombo";
			this.m_videoCombo.Size = new System.Drawing.Size(224, 21);
			this.m_videoCombo.Sorted = true;
			this.m_videoCombo.TabIndex = 12;
			this.m_videoCombo.SelectedIndexChanged += new System.EventHandler(this.OnComboSelectionChanged);
			// 
			// m_audioRadio
			// 
			this.m_audioRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_audioRadio.Location = new System.Drawing.Point(8, 160);
			this.m_audioRadio.Name = "m_audioRadio";
			this.m_audioRadio.Size = new System.Drawing.Size(144, 24);
			this.m_audioRadio.TabIndex = 9;
			this.m_audioRadio.Text = "Select an Audio Device";
			this.m_audioRadio.Click += new System.EventHandler(this.OnRadioClicked);
			this.m_audioRadio.CheckedChanged += new System.EventHandler(this.m_audioRadio_CheckedChanged);
			// 
			// m_videoRadio
			// 
			this.m_videoRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_videoRadio.Location = new System.Drawing.Point(8, 216);
			this.m_videoRadio.Name = "m_videoRadio";
			this.m_videoRadio.Size = new System.Drawing.Size(144, 24);
			this.m_videoRadio.TabIndex = 11;
			this.m_videoRadio.Text = "Select a Video Device";
			this.m_videoRadio.Click += new System.EventHandler(this.OnRadioClicked);
			this.m_videoRadio.CheckedChanged += new System.EventHandler(this.m_videoRadio_CheckedChanged);
			// 
			// m_offRadion
			// 
			this.m_offRadion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_offRadion.Location = new System.Drawing.Point(16, 16);
			this.m_offRadion.Name = "m_offRadion";
			this.m_offRadion.Size = new System.Drawing.Size(144, 24);
			this.m_offRadion.TabIndex = 0;
			this.m_offRadion.Text = "Turn the Room Off";
			this.m_offRadion.Click += new System.EventHandler(this.OnRadioClicked);
			// 
			// m_selectMediaRadio
			// 
			this.m_selectMediaRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_selectMediaRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_selectMediaRadio.Location = new System.Drawing.Point(16, 56);
			this.m_selectMediaRadio.Name = "m_selectMediaRadio";
			this.m_selectMediaRadio.Size = new System.Drawing.Size(240, 24);
			this.m_selectMediaRadio.TabIndex = 1;
			this.m_selectMediaRadio.Text = "Select Media";
			this.m_selectMediaRadio.Click += new System.EventHandler(this.OnRadioClicked);
			this.m_selectMediaRadio.CheckedChanged += new System.EventHandler(this.OnSelectedMediaCheckChanged);
			// 
			// radioButtonCommands
			// 
			this.radioButtonCommands.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonCommands.Location = new System.Drawing.Point(8, 272);
			this.radioButtonCommands.Name = "radioButtonCommands";
			this.radioButtonCommands.Size = new System.Drawing.Size(144, 24);
			this.radioButtonCommands.TabIndex = 17;
			this.radioButtonCommands.Text = "Commands";
			this.radioButtonCommands.CheckedChanged += new System.EventHandler(this.radioButtonCommands_CheckedChanged);
			// 
			// comboBoxCommands
			// 
			this.comboBoxCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCommands.Enabled = false;
			this.comboBoxCommands.Items.AddRange(new object[] {
                                                                  "-",
                                                                  "#",
                                                                  "*",
                                                                  "0",
                                                                  "1",
                                                                  "2",
                                                                  "3",
                                                                  "4",
                                                                  "5",
                                                                  "6",
                                                                  "7",
                                                                  "8",
                                                                  "9",
                                                                  "Back",
                                                                  "Cancel",
                                                                  "Channel down",
                                                                  "Channel up",
                                                                  "Closed Captioned",
                                                                  "QUASARIO",
                                                                  "DVR",
                                                                  "Eject",
                                                                  "Exit",
                                                                  "Forward",
                                                                  "Function",
                                                                  "Guide",
                                                                  "Info",
                                                                  "Menu",
                                                                  "Mute off",
                                                                  "Mute on",
                                                                  "Mute toggle",
                                                                  "Navigate down",
                                                                  "Navigate left",
                                                                  "Navigate right",
                                                                  "Navigate up",
                                                                  "Open Close",
                                                                  "Order",
                                                                  "Page down",
                                                                  "Page up",
                                                                  "Pause",
                                                                  "PIP",
                                                                  "Play",
                                                                  "Power",
                                                                  "Recall",
                                                                  "Record",
                                                                  "Rewind",
                                                                  "Select",
                                                                  "Skip back",
                                                                  "Skip forward",
                                                                  "Stop",
                                                                  "TV Off",
                                                                  "Volume down",
                                                                  "Volume up"});
			this.comboBoxCommands.Location = new System.Drawing.Point(24, 296);
			this.comboBoxCommands.Name = "comboBoxCommands";
			this.comboBoxCommands.Size = new System.Drawing.Size(224, 21);
			this.comboBoxCommands.Sorted = true;
			this.comboBoxCommands.TabIndex = 18;
			this.comboBoxCommands.SelectedIndexChanged += new System.EventHandler(this.comboBoxNavVol_SelectedIndexChanged);
			// 
			// panelPulseStartStop
			// 
			this.panelPulseStartStop.Controls.Add(this.radioButtonPulse);
			this.panelPulseStartStop.Controls.Add(this.radioButtonStop);
			this.panelPulseStartStop.Controls.Add(this.radioButtonStart);
			this.panelPulseStartStop.Enabled = false;
			this.panelPulseStartStop.Location = new System.Drawing.Point(48, 328);
			this.panelPulseStartStop.Name = "panelPulseStartStop";
			this.panelPulseStartStop.Size = new System.Drawing.Size(176, 48);
			this.panelPulseStartStop.TabIndex = 31;
			this.panelPulseStartStop.EnabledChanged += new System.EventHandler(this.panelPulseStartStop_EnabledChanged);
			// 
			// radioButtonPulse
			// 
			this.radioButtonPulse.Checked = true;
			this.radioButtonPulse.Location = new System.Drawing.Point(8, 16);
			this.radioButtonPulse.Name = "radioButtonPulse";
			this.radioButtonPulse.Size = new System.Drawing.Size(56, 24);
			this.radioButtonPulse.TabIndex = 2;
			this.radioButtonPulse.TabStop = true;
			this.radioButtonPulse.Text = "Pulse";
			this.radioButtonPulse.CheckedChanged += new System.EventHandler(this.radioButtonPulse_CheckedChanged);
			// 
			// radioButtonStop
			// 
			this.radioButtonStop.Location = new System.Drawing.Point(128, 16);
			this.radioButtonStop.Name = "radioButtonStop";
			this.radioButtonStop.Size = new System.Drawing.Size(48, 24);
			this.radioButtonStop.TabIndex = 1;
			this.radioButtonStop.Text = "Stop";
			this.radioButtonStop.CheckedChanged += new System.EventHandler(this.radioButtonStop_CheckedChanged);
			// 
			// radioButtonStart
			// 
			this.radioButtonStart.Location = new System.Drawing.Point(72, 16);
			this.radioButtonStart.Name = "radioButtonStart";
			this.radioButtonStart.Size = new System.Drawing.Size(48, 24);
			this.radioButtonStart.TabIndex = 0;
			this.radioButtonStart.Text = "Start";
			this.radioButtonStart.CheckedChanged += new System.EventHandler(this.radioButtonStart_CheckedChanged);
			// 
			// m_mediaPicture
			// 
			this.m_mediaPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_mediaPicture.Location = new System.Drawing.Point(32, 80);
			this.m_mediaPicture.Name = "m_mediaPicture";
			this.m_mediaPicture.Size = new System.Drawing.Size(64, 64);
			this.m_mediaPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_mediaPicture.TabIndex = 32;
			this.m_mediaPicture.TabStop = false;
			// 
			// m_browseMedia
			// 
			this.m_browseMedia.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_browseMedia.Location = new System.Drawing.Point(104, 120);
			this.m_browseMedia.Name = "m_browseMedia";
			this.m_browseMedia.Size = new System.Drawing.Size(24, 23);
			this.m_browseMedia.TabIndex = 34;
			this.m_browseMedia.Text = "...";
			this.m_browseMedia.Click += new System.EventHandler(this.OnClickBrowseMedia);
			// 
			// CommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_browseMedia);
			this.Controls.Add(this.m_mediaPicture);
			this.Controls.Add(this.panelPulseStartStop);
			this.Controls.Add(this.radioButtonCommands);
			this.Controls.Add(this.comboBoxCommands);
			this.Controls.Add(this.m_selectMediaRadio);
			this.Controls.Add(this.m_offRadion);
			this.Controls.Add(this.m_videoRadio);
			this.Controls.Add(this.m_audioRadio);
			this.Controls.Add(this.m_videoCombo);
			this.Controls.Add(this.m_audioCombo);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(272, 397);
			this.Load += new System.EventHandler(this.OnLoad);
			this.panelPulseStartStop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_mediaPicture)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The first checked radio in the order Off, device, media decides the result. If none
		/// matches, or no device or media is available, the event is still raised with empty text
		/// and data. For example, the audio radio with a device whose ID is 5 yields
		/// SELECT_AUDIO_DEVICE with deviceid 5.
		/// </summary>
		private void UpdateCodeItem()
		{
			string codeItemText = "";
			string codeItemData = "";
			if (m_offRadion.Checked)
			{
				codeItemText = "Turn off NAME";
				codeItemData = "<devicecommand><command>ROOM_OFF</command></devicecommand>";
			}
			else if (m_audioRadio.Checked || m_videoRadio.Checked)
			{
				string command = "";
				string format = "<devicecommand><command>{0}</command><params><param><name>deviceid</name><value type = \"INT\"><static>{1}</static></value></param></params></devicecommand>";
				ProxyDevice device = null;

				if (m_audioRadio.Checked)
				{
					command = "SELECT_AUDIO_DEVICE";
					device = m_audioCombo.SelectedItem as ProxyDevice;

					if (device != null)
					{
						codeItemText = string.Format("Select the {0} as the audio source in NAME", device.Name);
					}
				}
				else if (m_videoRadio.Checked)
				{
					command = "SELECT_VIDEO_DEVICE";
					device = m_videoCombo.SelectedItem as ProxyDevice;

					if (device != null)
					{
						codeItemText = string.Format("Select the {0} as the video source in NAME", device.Name);
					}
				}

				if (device != null)
				{
					codeItemData = string.Format(format, command, device.ID);
				}
			}
			else if (m_selectMediaRadio.Checked)
			{
				// Tag holds the MediaInfo returned by the browse dialog and stays null until a
				// browse ends with OK.
				if (m_selectMediaRadio.Tag != null)
				{
					string cmdString = "";
					string cmdType = "";

					MediaInfo info = m_selectMediaRadio.Tag as MediaInfo;
					if (info != null)
					{
						string format = "<devicecommand><command>{0}</command><params><param><name>deselect</name><value type =\"BOOL\"><static>1</static></value></param><param><name>mediaid</name><value type=\"INT\"><static>{1}</static></value></param><param><name>type</name><value type=\"STRING\"><static>{2}</static></value></param></params></devicecommand>";

						// Maps the media type to a command name and a type parameter; a type not
						// listed leaves both empty.
						switch (info.MediaType)
						{
							case "ALBUM":
								cmdString = "SELECT_AUDIO_MEDIA";
								cmdType = "ALBUM";
								codeItemText = string.Format("Select the album \"{0}\" in NAME", info.Name);
								break;

							case "PLAYLIST":
								cmdString = "SELECT_AUDIO_MEDIA";
								cmdType = "PLAYLIST";
								codeItemText = string.Format("Select the playlist \"{0}\" in NAME", info.Name);
								break;

							case "MOVIE":
								cmdString = "SELECT_VIDEO_MEDIA";
								cmdType = "MOVIE";
								codeItemText = string.Format("Select the video \"{0}\" in NAME", info.Name);
								break;

							case "SONG":
								cmdString = "SELECT_AUDIO_MEDIA";
								cmdType = "SONG";
								codeItemText = string.Format("Select the song \"{0}\" in NAME", info.Name);
								break;

							case "BROADCAST_VIDEO":
								cmdString = "SELECT_VIDEO_MEDIA";
								cmdType = "BROADCAST_VIDEO";
								codeItemText = string.Format("Select the channel \"{0}\" in NAME", info.Name);
								break;

							case "BROADCAST_AUDIO":
								cmdString = "SELECT_AUDIO_MEDIA";
								cmdType = "BROADCAST_AUDIO";
								codeItemText = string.Format("Select the channel \"{0}\" in NAME", info.Name);
								break;
						}

						// These two types are not in the switch. The mediaid slot receives a MEDIA
						// fragment carrying MetaData with SOURCE 3 or 4, inserted as-is into the
						// XML, and the type is fixed to SONG.
						if (info.MediaType == "RHAPSODY CHANNEL")
						{
							cmdString = "SELECT_RHAPSODY_MEDIA";
							codeItemText = string.Format("Select the channel \"{0}\" in NAME", info.Name);
							string cmdValue = "<MEDIA><SONG ID=\"" + info.MetaData + "\" SOURCE=\"3\"/></MEDIA>";
							codeItemData = string.Format(format, cmdString, cmdValue, "SONG");
						}
						else if (info.MediaType == "RHAPSODY_PLAYLIST")
						{
							cmdString = "SELECT_RHAPSODY_MEDIA";
							codeItemText = string.Format("Select the playlist \"{0}\" in NAME", info.Name);
							string cmdValue = "<MEDIA><SONG ID=\"" + info.MetaData + "\" SOURCE=\"4\"/></MEDIA>";
							codeItemData = string.Format(format, cmdString, cmdValue, "SONG");
						}
						else
						{
							// For an unlisted type this yields an empty command element and empty
							// text.
							codeItemData = string.Format(format, cmdString, info.MediaID, cmdType);
						}
					}
				}
			}

			// Raised even with empty strings, so listeners also see a cleared selection.
			if (m_codeItemChanged != null)
			{
				m_codeItemChanged(CodeItemType.Action, codeItemText, codeItemData);
			}
		}

		/// <summary>
		/// With Off checked by default, the first report is "Turn off NAME" with ROOM_OFF.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		/// <summary>
		/// Bound to Click, not CheckedChanged, so each user click triggers one update; the Commands
		/// radio is not bound here.
		/// </summary>
		private void OnRadioClicked(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		/// <summary>
		/// Opens the browser automatically the first time the media radio is checked with no choice
		/// yet; cancelling leaves Tag null, so the item stays empty.
		/// </summary>
		private void OnSelectedMediaCheckChanged(object sender, EventArgs e)
		{
			if( m_selectMediaRadio.Checked && m_selectMediaRadio.Tag == null ) {
				BrowseForMedia();
			}
		}

		private void OnClickBrowseMedia(object sender, EventArgs e)
		{
			BrowseForMedia();
		}

		/// <summary>
		/// A new dialog is built each time, and its callbacks fetch lists from the Driver on
		/// demand. Tag is set before Checked, so the CheckedChanged raised by checking sees a
		/// choice and does not reopen the dialog.
		/// </summary>
		private void BrowseForMedia()
		{
			BrowseMediaForm form = new BrowseMediaForm();
			form.GetAlbumsCallback += new GetMediaCallback(OnGetAlbumsCallback);
			form.GetPlaylistsCallback += new GetPlaylistCallback(OnGetPlaylistsCallback);
			form.GetMoviesCallback += new GetMediaCallback(OnGetMoviesCallback);
			form.GetBroadcastAudioCallback += new GetMediaCallback(OnGetBroadcastAudioCallback);
			form.GetBroadcastVideoCallback += new GetMediaCallback(OnGetBroadcastVideoCallback);
			form.GetRhapsodyMyPlaylistsCallback += new GetMediaCallback(OnGetRhapsodyMyPlaylistsCallback);
			if (form.ShowDialog() == DialogResult.OK)
			{
				m_selectMediaRadio.Tag = form.MediaInfo;
				m_mediaPicture.Image = form.MediaInfo.Image;
				m_selectMediaRadio.Text = string.Format("Select \"{0}\"", form.MediaInfo.Name);
				m_selectMediaRadio.Checked = true;
				UpdateCodeItem();
			}
		}

		private void OnComboSelectionChanged(object sender, EventArgs e)
		{
			UpdateCodeItem();
		}

		/// <summary>
		/// The audio combo is usable only while its radio is checked.
		/// </summary>
		private void m_audioRadio_CheckedChanged(object sender, EventArgs e)
		{
			if (m_audioRadio.Checked)
			{
				m_audioCombo.Enabled = true;
			}
			else
			{
				m_audioCombo.Enabled = false;
			}
		}

		/// <summary>
		/// The video combo is usable only while its radio is checked.
		/// </summary>
		private void m_videoRadio_CheckedChanged(object sender, EventArgs e)
		{
			if (m_videoRadio.Checked)
			{
				m_videoCombo.Enabled = true;
			}
			else
			{
				m_videoCombo.Enabled = false;
			}
		}

		/// <summary>
		/// Checking runs the combo handler at once, so the panel state and selection match the
		/// current command. Unchecking disables the panel, whose EnabledChanged resets it to Pulse.
		/// </summary>
		private void radioButtonCommands_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonCommands.Checked)
			{
				comboBoxCommands.Enabled = true;
				comboBoxNavVol_SelectedIndexChanged(sender, e);
			}
			else
			{
				comboBoxCommands.Enabled = false;
				panelPulseStartStop.Enabled = false;
			}
		}

		/// <summary>
		/// These fourteen commands can be held, so they enable the Pulse/Start/Stop panel; any
		/// other command disables it and reports a plain Commands item.
		/// </summary>
		private void comboBoxNavVol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((comboBoxCommands.Text == "Volume up") ||
				(comboBoxCommands.Text == "Volume down") ||
				(comboBoxCommands.Text == "Forward") ||
				(comboBoxCommands.Text == "Rewind") ||
				(comboBoxCommands.Text == "Page up") ||
				(comboBoxCommands.Text == "Page down") ||
				(comboBoxCommands.Text == "Channel up") ||
				(comboBoxCommands.Text == "Channel down") ||
				(comboBoxCommands.Text == "Navigate up") ||
				(comboBoxCommands.Text == "Navigate down") ||
				(comboBoxCommands.Text == "Navigate right") ||
				(comboBoxCommands.Text == "Navigate left") ||
				(comboBoxCommands.Text == "Skip back") ||
				(comboBoxCommands.Text == "Skip forward"))
			{
				// EnabledChanged does not fire when the panel is already enabled, so the handler
				// is called directly to report the new command text.
				if (panelPulseStartStop.Enabled == true)
				{
					panelPulseStartStop_EnabledChanged(sender, e);
				}
				else
				{
					panelPulseStartStop.Enabled = true;
				}
			}
			else
			{
				panelPulseStartStop.Enabled = false;
				currentButtonSelection = CommandButtonId.Commands;
			}
		}

		/// <summary>
		/// CheckedChanged fires for the radio being unchecked as well as the one being checked; the
		/// Checked test lets only the newly checked one report. The Enabled test keeps a disabled
		/// panel from reporting.
		/// </summary>
		private void radioButtonPulse_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonPulse.Enabled && radioButtonPulse.Checked == true)
				currentButtonSelection = CommandButtonId.Pulse;
		}

		private void radioButtonStart_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonStart.Enabled && radioButtonStart.Checked == true)
				currentButtonSelection = CommandButtonId.Start;
		}

		private void radioButtonStop_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonStop.Enabled && radioButtonStop.Checked == true)
				currentButtonSelection = CommandButtonId.Stop;
		}

		/// <summary>
		/// On enable, the already checked mode is reported. On disable, Pulse is restored so the
		/// next enable starts with it; because the panel is disabled, the Pulse handler's Enabled
		/// test keeps this from raising.
		/// </summary>
		private void panelPulseStartStop_EnabledChanged(object sender, System.EventArgs e)
		{
			if (panelPulseStartStop.Enabled == true)
			{
				if (radioButtonPulse.Checked == true)
				{
					currentButtonSelection = CommandButtonId.Pulse;
				}
				else if (radioButtonStart.Checked == true)
				{
					currentButtonSelection = CommandButtonId.Start;
				}
				else if (radioButtonStop.Checked == true)
				{
					currentButtonSelection = CommandButtonId.Stop;
				}
			}
			else
			{
				radioButtonPulse.Checked = true;
			}
		}

		#region Media Callbacks

		/// <summary>
		/// Each callback fills the dialog's list through its ref parameter from the matching Driver
		/// query.
		/// </summary>
		private void OnGetAlbumsCallback(ref ArrayList media)
		{
			media = m_room.GetStoredAudioMedia();
		}

		private void OnGetPlaylistsCallback(ref List<PlaylistInfo> media)
		{
			media = m_room.GetPlaylists();
		}

		private void OnGetMoviesCallback(ref ArrayList media)
		{
			media = m_room.GetStoredVideoMedia();
		}

		private void OnGetBroadcastAudioCallback(ref ArrayList media)
		{
			media = m_room.GetBroadcastAudioMedia();
		}

		private void OnGetBroadcastVideoCallback(ref ArrayList media)
		{
			media = m_room.GetBroadcastVideoMedia();
		}
	
		/// <summary>
		/// Returns an empty list unless the constructor found a complete account in the
		/// credentials.
		/// </summary>
		private void OnGetRhapsodyMyPlaylistsCallback(ref ArrayList media)
		{
			media = new ArrayList();
			if (m_rhapsodyAccountValid)
			{
				media = m_room.GetRhapsodyMyPlaylist();
			}
		}
		#endregion
	}
}
