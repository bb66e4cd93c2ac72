/*
 * Drives a networked multi-output amplifier through the Quasario protocol base: it reads
 * capabilities to size its per-output state, turns XML reports from the device into cached values,
 * and builds DriverCommand messages that go out through DataToDriver. OnLoadConfigData must run
 * before any method that touches output settings or replication flags, because both arrays are
 * created there. Incoming XML reports are parsed in OnDataFromDriver, which updates the cached
 * properties and per-output settings and then raises OnPropertyChanged once. Arrays are indexed
 * from zero, while OUTPUT values read from device XML are treated as one-based.
 */
using System;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using Quasario;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System.Drawing;
using System.Runtime.InteropServices;

namespace amp3_ip_quasario
{
	/// <summary>
	/// This driver shows how to handle common driver events and pass data from the UI to the driver
	/// and from the driver to the UI.
	/// </summary>
	///
	public class Driver : Quasario.Common.Driver.ProtocolBase
	{
		#region Driver Members
		/// <summary>
		/// Mirrors the device's reported input lock; it is updated from inputs_locked_state or
		/// through InputsAreLocked and is not sent anywhere by itself.
		/// </summary>
		private bool m_InputsLocked;
		/// <summary>
		/// Sizes both per-output arrays; it comes from the audio_provider_count capability, or 8
		/// when that is missing or not an integer.
		/// </summary>
		private int m_OutputCount;
			
		private const string s_OutputTagStr     = "OUTPUT";
		private const string s_LevelTagStr      = "LEVEL";
		private const string s_StateTagStr      = "STATE";
		private const string s_GainValueTagStr  = "GainValue";
		private const string s_FreqIndexTagStr  = "FreqIndex";
		private const string s_QFacIndexTagStr  = "QFacIndex";
		private const string s_WhichBandTagStr  = "WhichBand";
		private const string s_BandXTagStr      = "Band_";
		//Shelf definitions
		private const string s_TrebleGainStr      = "TrebGain";
		private const string s_TrebleFreqStr      = "TrebFreq";
		private const string s_BassGainStr        = "BassGain";
		private const string s_BassFreqStr        = "BassFreq";
		/// <summary>
		/// Not const, because OnLoadConfigData may replace it with the resource prefix plus a
		/// capability-supplied image name; IdentifyControl loads this manifest resource.
		/// </summary>
		string s_IdentifyImageResourceStr = "amp3_ip_quasario.res.ampv3_identifyAni.gif";

		//Commands To Driver
		private const string s_SetEQCommandStr  = "SET_EQ_SETTINGS";
	
		//Message Strings
		private const string s_IdentifyInstructionsStr = "Press the select dial on the Amplifier, or type the network address below.";

		//Status
		private bool m_GreenModeSupported;
		/// <summary>
		/// Holds the integer level reported in green_mode_state; it is never persisted.
		/// </summary>
		private int m_GreenModeStatus;
		/// <summary>
		/// Starts true and is reset to true whenever the zigbee_support capability is missing or
		/// does not parse.
		/// </summary>
		private bool m_ZigbeeSupported = true;

		//Firmware Versions
		private string m_DeviceFirmwareVersion = "--";
		/// <summary>
		/// Both version strings show "--" until the device reports a value.
		/// </summary>
		private string m_ZigbeeFirmwareVersion = "--";

		//Extras
		private VolCurveType m_VolumeCurveType;
		
		//Data stuff
		private OutputSettings[] m_OutputSettings;
		/// <summary>
		/// Parallel to m_OutputSettings, with one flag per output marking it as a target for
		/// ReplicateDesignatedOutputSettings.
		/// </summary>
		private bool[] m_ReplicateOutputFlags;

		#endregion //Driver Members

		#region Properties

		/// <summary>
		/// Raised at most once per OnDataFromDriver call, carrying only the last property type that
		/// matched.
		/// </summary>
		public event EventHandlerProperty OnPropertyChanged;

		public int OutputCount
		{
			// return output count
			get { return m_OutputCount; }
		}
		public bool GreenModeSupported
		{
			// Get Green mode support setting
			get { return m_GreenModeSupported; }
		}
		public bool ZigbeeSupported
		{
			// Get zigbee support setting
			get { return m_ZigbeeSupported; }
		}
		#endregion

		#region C-tor
		public Driver(): base("Amp3Driver", "amp3_ip_quasario", "avswitch")
		{
			m_InputsLocked = false;
			m_GreenModeSupported = false;
			m_GreenModeStatus = 0;
		}
		#endregion

		#region Events

		#region Initialization/Settings Events
		/// <summary>
		/// The output count is read first, because the settings and flag arrays below are sized
		/// from it; each capability falls back to a default when it is missing or malformed.
		/// </summary>
		protected override void OnLoadConfigData(XmlNode node)
		{
			base.OnLoadConfigData (node);
			//Get the number of Audio Providers listed
			try
			{
				//Get the "Audio provider" count
				this.GetCapability("audio_provider_count");
				// The result of the first GetCapability call is discarded; int.Parse throws on a
				// null or non-numeric value, which drops the count to 8.
				m_OutputCount = (int.Parse(this.GetCapability("audio_provider_count")));
			}
			catch
			{
				m_OutputCount = 8;
			}
			
			//Get the image to use for the Identify Control
			try
			{
				string imageName = this.GetCapability("identifyImage");
				// Only a non-empty name changes the resource; for example "x.gif" gives
				// "amp3_ip_quasario.res.x.gif".
				if (imageName != null && imageName != "")
				{
					s_IdentifyImageResourceStr = "amp3_ip_quasario.res.";
					s_IdentifyImageResourceStr += imageName;
				}
			}
			catch{}

			// see if zigbee is supported
			try
			{
				// bool.Parse accepts only "true" or "false" in any letter case; anything else
				// falls back to true.
				m_ZigbeeSupported = bool.Parse(this.GetCapability("zigbee_support"));
			}
			catch
			{
				m_ZigbeeSupported = true;
			}

			//Create our base output settings - we should now know the number of audio providers
			m_OutputSettings = new OutputSettings[m_OutputCount];
			m_ReplicateOutputFlags = new bool[m_OutputCount];
			for (int i = 0; i < m_OutputCount; i++)
			{
				// Each output is built with its zero-based array position.
				m_OutputSettings[i] = new OutputSettings(i);
			}

			try
			{
				// Unlike zigbee support, a failed parse here defaults to false.
				m_GreenModeSupported = bool.Parse(this.GetCapability("green_support"));
			}
			catch
			{
				m_GreenModeSupported = false;
			}

			ClearAllReplicationFlags();
		}
		#endregion

		#region Shared Events

		protected override Form OnGetWizardForm()
		{
			// The wizard title is fixed text and does not depend on m_OutputCount.
			VirtualDriverWizard wizard = new VirtualDriverWizard("IP Controlled 8 Stereo Channel Amplifier (Version 3)");

			wizard.AddPage(new InfoWizardPage(this, "Information"));
			
			return wizard;
		}

		// Expose a default identify control
		public override Control IdentifyControl
		{
			get
			{
				// A new image and control are built on every read; a resource name that matches
				// nothing makes the stream null, and Image.FromStream then throws.
				Image identifyImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream(s_IdentifyImageResourceStr));
				IdentifyControl idControl = new IdentifyControl (identifyImage, s_IdentifyInstructionsStr);
				return idControl;
			}
		}

		public override Control PropertiesControl
		{
			get
			{
                // A fresh control bound to this driver is created on each read.
                PropertiesControl propertiesControl = new PropertiesControl(this);
                return propertiesControl;
			}
		}

		public override void OnDataFromDriver(string xml)
		{
			// LoadXml throws on malformed text before any state changes.
			XmlDocument config = new XmlDocument();
			config.LoadXml(xml);
			
			bool bPropertiesChanged = false;
			// Each section below is optional and searched anywhere in the document, so one message
			// can update several values. The firmware sections set the changed flag without
			// setting a property type, so a message carrying only versions raises NOT_DEFINED.
			Property propertyChanged = Property.NOT_DEFINED;
			
			// first test for commands
			
			XmlNode node = config.SelectSingleNode("//inputs_locked_state");

			if (node != null)
			{
				this.InputsAreLocked = bool.Parse(node.InnerXml);
				propertyChanged = Property.INPUT_LOCKED_STATE;
				bPropertiesChanged = true;
			}

			//get the power savings state
			node = config.SelectSingleNode("//green_mode_state");
			if(node != null)
			{
				this.GreenModeStatus = int.Parse(node.InnerXml);
				propertyChanged = Property.GREEN_MODE_ENABLED;
				bPropertiesChanged = true;
			}

			//get the aux/zigbee firmware version
			node = config.SelectSingleNode("//aux_firmware_version");
			if(node != null)
			{
				this.ZigbeeFirmwareVersion = node.InnerText;
				bPropertiesChanged = true;
			}

			//get the device firmware version
			node = config.SelectSingleNode("//firmware_version");
			if(node != null)
			{
				this.DeviceFirmwareVersion = node.InnerText;
				bPropertiesChanged = true;
			}

			//Volume curve
			node = config.SelectSingleNode("//VolumeCurveType");
			if (node != null)
			{
				// Any text other than SPEAKER_POINT, including an empty one, maps to
				// VIRTUAL_POINT.
				this.VolumeCurveType = (node.InnerText == "SPEAKER_POINT")?VolCurveType.SPEAKER_POINT: VolCurveType.VIRTUAL_POINT;
				propertyChanged = Property.VOLUME_CURVE_TYPE;
				bPropertiesChanged = true;
			}
			
			//Get the equalizer
			node = config.SelectSingleNode("//EQSettings");
			if (node != null)
			{
				XmlNode childNode = node.SelectSingleNode(".//OUTPUT");
				if (childNode != null)
				{
					int outputNode = int.Parse(childNode.InnerText);
					// The reported OUTPUT is one-based: 1 selects index 0. A value of 0, or one
					// above m_OutputCount, throws IndexOutOfRangeException.
					OutputSettings ourOutput = this.m_OutputSettings[outputNode-1];//minus one to be zerobased
					XmlNode eqnode = node.SelectSingleNode(".//EQInfo");
					if (eqnode != null)
					{
						String[] entityParts;
						foreach (XmlNode bandNode in eqnode.ChildNodes)
						{
							// Band elements are named like "Band_3": splitting on '_' gives "3",
							// which selects the band through GetEQSettings. A name without an
							// underscore throws.
							entityParts = bandNode.Name.Split('_');
							int beginNode = int.Parse(entityParts[1]);
							EQSettings ourSettings  = ourOutput.GetEQSettings(beginNode);
							// Each band element needs all three child tags; if one is missing,
							// SelectSingleNode returns null and reading InnerText throws.
							ourSettings.Gain        = int.Parse(bandNode.SelectSingleNode(s_GainValueTagStr).InnerText);
							ourSettings.FrequencyIndex = int.Parse(bandNode.SelectSingleNode(s_FreqIndexTagStr).InnerText);
							ourSettings.QFactorIndex = int.Parse(bandNode.SelectSingleNode(s_QFacIndexTagStr).InnerText);
						}
						propertyChanged = Property.EQ_SETTINGS;
						bPropertiesChanged = true;
					}
				}
			}

			//Get Treble/Bass EQ
			node = config.SelectSingleNode("//ShelfEQSettings");
			if (node != null)
			{
				XmlNode childNode = node.SelectSingleNode(".//OUTPUT");
				if (childNode != null)
				{
					int outputNode   = int.Parse(childNode.InnerText);
					OutputSettings ourOutput = m_OutputSettings[outputNode-1];//minus one to be zerobased
					BassTreb bassEQ  = ourOutput.OutputBassSettings;
					BassTreb trebEQ = ourOutput.OutputTrebleSettings;
					// The four shelf values are direct children of ShelfEQSettings, while OUTPUT
					// may sit at any depth.
					bassEQ.CurrentGain = int.Parse(node.SelectSingleNode(s_BassGainStr).InnerText);
					bassEQ.CurrentFrequencyIndex = int.Parse(node.SelectSingleNode(s_BassFreqStr).InnerText);
					trebEQ.CurrentGain = int.Parse(node.SelectSingleNode(s_TrebleGainStr).InnerText);
					trebEQ.CurrentFrequencyIndex = int.Parse(node.SelectSingleNode(s_TrebleFreqStr).InnerText);
					propertyChanged = Property.SHELF_EQ_SETTINGS;
					bPropertiesChanged = true;
				}
			}

			//Get Room Name
			node = config.SelectSingleNode("//Room_Name");
			if (node != null)
			{
				XmlNode childNode = node.SelectSingleNode(".//OUTPUT");
				if (childNode != null)
				{
					int outputNode = int.Parse(childNode.InnerText);
					OutputSettings ourOutput = this.m_OutputSettings[outputNode-1];//minus one to be zerobased
					// Name must be a direct child; without it nothing changes and no property is
					// flagged.
					XmlNode nameNode = node.SelectSingleNode("Name");
					if (nameNode != null)
					{
						ourOutput.RoomBindingName = nameNode.InnerText;
						propertyChanged = Property.ROOM_BINDING_NAME;
						bPropertiesChanged = true;
					}
				}
			}

			//Volume Maximum 
			node = config.SelectSingleNode("//VolMaxLevels");
			if (node != null)
			{
				for (int i = 0; i < this.m_OutputCount; i++)
				{
					// These tags are zero-based, such as OUTPUT0 for the first output, unlike the
					// one-based OUTPUT values above. Missing tags leave that output unchanged.
					string tagName = s_OutputTagStr+i.ToString();
					XmlNode levelNode = node.SelectSingleNode(tagName);
					if (levelNode != null)
					{
						this.m_OutputSettings[i].MaximumVolume = int.Parse(levelNode.InnerText);
					}
				}
				// The property is reported even when no OUTPUTn tag matched.
				propertyChanged = Property.VOLUME_MAX_LEVEL;
				bPropertiesChanged = true;
			}
			if (bPropertiesChanged && this.OnPropertyChanged != null) 
			{
				this.OnPropertyChanged(propertyChanged, true);
			}
		}

		public void SetReplicationFlag(int OutputIndex, bool FlagValue)
		{
			// Indexes are zero-based and checked only by the array bounds.
			m_ReplicateOutputFlags[OutputIndex] = FlagValue;
		}
		public bool GetReplicationFlag(int OutputIndex)
		{
			return m_ReplicateOutputFlags[OutputIndex];
		}
		public void ClearAllReplicationFlags()
		{
			// m_OutputCount equals the array length, so every flag is cleared.
			for (int i = 0; i < m_OutputCount; i++)
			{
				m_ReplicateOutputFlags[i] = false;
			}
		}

		#endregion

		#endregion

		#region Data Members for Scripting

		// Determine if inputs are to be locked
		public bool InputsAreLocked
		{
			get { return m_InputsLocked; }
			set { m_InputsLocked = value; }
		}
		//used by the UI - non persistent
		public int GreenModeStatus
		{
			// get Power saving state
			get { return this.m_GreenModeStatus; }
			set { this.m_GreenModeStatus = value;}
		}
		public string DeviceFirmwareVersion
		{
			get { return this.m_DeviceFirmwareVersion; }
			set { this.m_DeviceFirmwareVersion = value; }
		}
		public string ZigbeeFirmwareVersion
		{
			get { return this.m_ZigbeeFirmwareVersion; }
			set { this.m_ZigbeeFirmwareVersion = value;}
		}
		public VolCurveType VolumeCurveType
		{
			get { return m_VolumeCurveType; }
			set { m_VolumeCurveType = value; }
		}

		#region Standard EQ's
		//EQ Settings
		public OutputSettings GetOutputSetting(int OutputIndex)
		{
			// Zero-based index into the array built in OnLoadConfigData; an out-of-range index
			// throws.
			return this.m_OutputSettings[OutputIndex];
		}
		#endregion

		#endregion

		#region Public Functions

		//The replicate-to-all function
		public void ReplicateDesignatedOutputSettings(int SourceOutputIndex)
		{
			// Copies the source into every flagged output and pushes each target's full settings
			// to the device. The flags are left set afterwards.
			OutputSettings SourceOutput = this.GetOutputSetting(SourceOutputIndex);

			for (int i = 0; i < this.m_OutputCount; i++)
			{
				if (this.GetReplicationFlag(i))
				{
					OutputSettings TargetOutput = this.GetOutputSetting(i);
					// The source is skipped even when its own flag is set, by comparing the
					// target's MyIndex with the passed index.
					if (TargetOutput.MyIndex != SourceOutputIndex)//no self replication
					{
						TargetOutput.ReplicateFrom(SourceOutput);
						this.SendAllDeviceSettings(TargetOutput);
					}
				}
			}
		}

		//Query Function
		public void SendStatusQuery()
		{
			// A full refresh sends one status query plus one room-name request per output, so 8
			// outputs produce 9 commands.
			DriverCommand command = new DriverCommand("QUERY_ALL_OUTPUT_STATUS");
			this.DataToDriver(command.Data);

			//Get the outputs for their names
			foreach (OutputSettings output in m_OutputSettings)
			{
				this.RequestRoomBindingName(output);
			}
		}
		#endregion

		#region Commands To Driver
		public void SendInputLockState(bool LockState)
		{
			DriverCommand command = new DriverCommand("SET_INPUT_LOCK_STATE");
			// bool.ToString gives "True" or "False".
			command.AddStaticParameter(s_StateTagStr, "BOOL", LockState.ToString());
			this.DataToDriver(command.Data);
		}
		/// <summary>
		/// Set the power saving state to desired level
		/// </summary>
		/// <param name="mode">desired power saving level</param>
		public void SendGreenMode(byte mode)
		{
			DriverCommand command = new DriverCommand("SET_GREEN_MODE");
			// A byte limits the mode to 0 through 255.
			command.AddStaticParameter("MODE", "INTEGER", mode.ToString());
			this.DataToDriver(command.Data);
		}
		
		public void SendVolumeCurveType()
		{
			DriverCommand command = new DriverCommand("SET_VOLUME_CURVE_TYPE");
			// The curve type is sent as its enum name under a BOOL parameter type, SPEAKER_POINT by the name the device
			// reports it (DEFAULT shares its value, and ToString may give that one).
			command.AddStaticParameter("CURVE_TYPE", "BOOL", this.VolumeCurveType == VolCurveType.SPEAKER_POINT ? "SPEAKER_POINT" : this.VolumeCurveType.ToString());
			this.DataToDriver(command.Data);
		}
		
		/// <summary>
		/// Send the volume maximum level to the driver
		/// </summary>
		public void SendVolumeMax(OutputSettings WhichOutput)
		{
			DriverCommand command = new DriverCommand("SET_MAX_VOLUME");
			// MyIndex is sent as it stands, without conversion.
			command.AddStaticParameter(s_OutputTagStr, "INTEGER", WhichOutput.MyIndex.ToString());
			command.AddStaticParameter(s_LevelTagStr, "INTEGER", WhichOutput.MaximumVolume.ToString());
			this.DataToDriver(command.Data);
		}

		public void SendAllEQSettings(OutputSettings WhichOutput)
		{
			DriverCommand command = new DriverCommand("SET_ALL_EQ_SETTINGS");
			command.AddStaticParameter(s_OutputTagStr, "INTEGER", WhichOutput.MyIndex.ToString());
			// Exactly five bands, 0 through 4, are sent, each as the band's own combined value
			// string.
			for (int b = 0; b < 5; b++)
			{
				command.AddStaticParameter(s_BandXTagStr+b.ToString(), "INTEGER",WhichOutput.GetEQSettings(b).SettingsValueString);
			}
			this.DataToDriver(command.Data);
		}
		
		public void SendEQSettings(OutputSettings TargetOutput, EQSettings TargetEQ)
		{
			DriverCommand command = new DriverCommand(s_SetEQCommandStr);
			command.AddStaticParameter(s_OutputTagStr, "INTEGER", TargetOutput.MyIndex.ToString());
			command.AddStaticParameter(s_WhichBandTagStr, "INTEGER", TargetEQ.BandIndex.ToString());
			command.AddStaticParameter(s_GainValueTagStr, "INTEGER", TargetEQ.Gain.ToString());
			command.AddStaticParameter(s_FreqIndexTagStr, "INTEGER", TargetEQ.FrequencyIndex.ToString());
			command.AddStaticParameter(s_QFacIndexTagStr, "INTEGER", TargetEQ.QFactorIndex.ToString());
			this.DataToDriver(command.Data);
		}

		public void SendTrebleBassEQSettings(OutputSettings WhichOutput, BassTreb WhichSettings)
		{
			// The command name is chosen by IsTreble, while the parameters are the same for both
			// shelves.
			DriverCommand command = new DriverCommand((WhichSettings.IsTreble()?"SET_TREBLE_EQ":"SET_BASS_EQ"));
			command.AddStaticParameter(s_OutputTagStr, "INTEGER", WhichOutput.MyIndex.ToString());
			command.AddStaticParameter(s_GainValueTagStr, "INTEGER", WhichSettings.CurrentGain.ToString());
			command.AddStaticParameter(s_FreqIndexTagStr, "INTEGER", WhichSettings.CurrentFrequencyIndex.ToString());
			this.DataToDriver(command.Data);
		}

		public void SendAllDeviceSettings(OutputSettings WhichOutput)
		{
			// Sends four commands in this order: maximum volume, all EQ bands, treble, then bass.
			this.SendVolumeMax(WhichOutput);
			this.SendAllEQSettings(WhichOutput);
			this.SendTrebleBassEQSettings(WhichOutput,WhichOutput.OutputTrebleSettings);
			this.SendTrebleBassEQSettings(WhichOutput,WhichOutput.OutputBassSettings);
		}
		#endregion
		#region Binding settings
		public void RequestRoomBindingName(OutputSettings WhichOutput)
		{
			// The reply is expected later as a Room_Name element handled by OnDataFromDriver.
			DriverCommand command = new DriverCommand("GET_ROOM_BINDING_NAME");
			command.AddStaticParameter(s_OutputTagStr, "INTEGER", WhichOutput.MyIndex.ToString());
			this.DataToDriver(command.Data);
		}
		#endregion
	}
}
