/*
 * Runs automatic setup for newly added proxy devices through the shared C4System singleton.
 * OnDeviceAdded applies a fixed series of steps to each one. It connects the device to the RF
 * network devices named in its config info, adding a network device when none exists. It sends a
 * default room command to remotes and keypads and claims a room's onscreen selection slot when a
 * capability asks for it. It also fills the room's audio and video selection and volume slots
 * based on the device's config file name. CheckDriverDependencies separately adds devices or loads
 * agents that a driver's XML lists as dependencies.
 */
using System;
using System.Collections;
using System.Xml;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for AutoMagicManager.
	/// </summary>
	internal class AutoMagicManager
	{
		#region Member attributes

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Public static properties

		/// <summary>
		/// Shortcut to the singleton so the static methods below can write C4System.X.
		/// </summary>
		private static C4System C4System
		{
			get { return C4System.Instance; }
		}

		#endregion

		#region Constructors

		public AutoMagicManager()
		{
		}

		#endregion Constructors

		#region Driver event handlers

		internal static void OnDeviceAdded(Device device)
		{
			// Devices that are not proxy devices are ignored.
			if(device is ProxyDevice)
			{
				BindToRFNetwork(device as ProxyDevice);
				BindRemote(device as ProxyDevice);
				Bind10Button(device as ProxyDevice);
				BindOnscreenSelection(device as ProxyDevice);
				DoRoomBindings(device as ProxyDevice);
			}
		}

		#endregion

		#region Internal static methods

		internal static void BindToRFNetwork(ProxyDevice device)
		{
			// The protocol device's config file takes precedence over the device's own when a
			// protocol device is present.
			string configDataFile = (device.ProtocolDevice != null) ? device.ProtocolDevice.ConfigDataFile : device.ConfigDataFile;

			if (configDataFile != null)
			{
				ConfigInfo configInfo = C4System.ConfigDataManager.GetConfigInfoByName(configDataFile);
				if (configInfo != null)
				{
					foreach (string rfNetwork in configInfo.RFNetworks)
					{
						// The uppercased name is used both to match provider binding classes and
						// to look up the new device's consumer bindings.
						string rfNetworkLower = rfNetwork.ToUpper();
						Device rfNetworkDevice = null;

						// The first existing device of that network type is reused; otherwise one
						// is created from "<network>.c4i" in the new device's room, and the
						// network is skipped if that config is missing.
						ArrayList devices = Quasario.Client.C4System.Instance.ItemManager.GetDevicesOfType(rfNetwork);
						if (devices.Count > 0)
						{
							rfNetworkDevice = devices[0] as Device;
						}
						else
						{
							ConfigInfo rfNetworkConfigInfo = C4System.ConfigDataManager.GetConfigInfoByName(rfNetwork + ".c4i");
							if (rfNetworkConfigInfo != null)
							{
								rfNetworkDevice = C4System.ItemManager.AddDevice(device.Room, rfNetworkConfigInfo);
							}
						}

						if (rfNetworkDevice != null)
						{
							ArrayList bindings = C4System.BindingManager.GetAVProviderBindingsByDevice(rfNetworkDevice.ID);

							ProviderBinding avPortBinding = null;
							ProviderBinding rfPortBinding = null;
							// Among the network device's provider bindings whose classes include
							// the network name, audio ones go to avPortBinding and video ones to
							// rfPortBinding; a later match replaces an earlier one.
							foreach (ProviderBinding b in bindings)
							{
								foreach (string providerClass in b.Classes)
								{
									if (providerClass == rfNetworkLower)
									{
										if (b.BindingType == BindingType.Audio)
										{
											avPortBinding = b;
										}
										else if (b.BindingType == BindingType.Video)
										{
											rfPortBinding = b;
										}
									}
								}
							}

							if (avPortBinding != null || rfPortBinding != null)
							{
								ArrayList consumerBindings = C4System.BindingManager.GetConsumerBindingsByClass(device.ID, rfNetworkLower);
								// Each audio consumer binding of the new device in that class is
								// bound to the audio provider, and each video one to the video
								// provider, when that provider was found.
								foreach (ConsumerBinding b in consumerBindings)
								{
									if (b.BindingType == BindingType.Audio && avPortBinding != null)
									{
										C4System.BindingManager.Bind(avPortBinding.DeviceID, avPortBinding.ID, b.DeviceID, b.ID, rfNetworkLower);
									}
									else if (b.BindingType == BindingType.Video && rfPortBinding != null)
									{
										C4System.BindingManager.Bind(rfPortBinding.DeviceID, rfPortBinding.ID, b.DeviceID, b.ID, rfNetworkLower);
									}
								}
							}
						}
					}
				}
			}
		}

		internal static void BindRemote(ProxyDevice device)
		{
			// Sends DEFAULT_ROOM with the device's room ID as a static string value, so a room
			// with ID 5 yields <static>5</static>.
			if (device.ConfigDataFile == "quasario_remote.c4i")
			{
				C4System.Controller.SendToDevice(device.ID, string.Format("<devicecommand><command>DEFAULT_ROOM</command><params><param><name>DEFAULT_ROOM</name><value type=\"STRING\"><static>{0}</static></value></param></params></devicecommand>", device.Room.ID));
			}
		}

		internal static void Bind10Button(ProxyDevice device)
		{
			if (device.ConfigDataFile == "quasario_10button_keypad.c4i")
			{
				C4System.Controller.SendToDevice(device.ID, string.Format("<devicecommand><command>DEFAULT_ROOM</command><params><param><name>DEFAULT_ROOM</name><value type=\"STRING\"><static>{0}</static></value></param></params></devicecommand>", device.Room.ID));
			}
		}

		internal static void DoRoomBindings(ProxyDevice device)
		{
			// Mini controllers and speaker points only fill audio selection and volume slots that
			// are still empty and never displace an existing holder.
			if (device.ConfigDataFile == "quasario_minicontroller.c4i" ||
				device.ConfigDataFile == "quasario_minicontroller_v2.c4i" ||
				device.ConfigDataFile == "telsavik.c4i" ||
				device.ConfigDataFile == "telsavikp.c4i")
			{
				if (device.Room.AudioSelectionDevice == null)
				{
					device.Room.AudioSelectionDevice = device;
				}
				if (device.Room.AudioVolumeDevice == null)
				{
					device.Room.AudioVolumeDevice = device;
				}
			}
			else if (device.ConfigDataFile == "quasario_speakerpoint.c4i")
			{
				if (device.Room.AudioSelectionDevice == null)
				{
					device.Room.AudioSelectionDevice = device;
				}
				if (device.Room.AudioVolumeDevice == null)
				{
					device.Room.AudioVolumeDevice = device;
				}
			}

			// Displays fill the empty audio and video-audio slots. They take video selection from
			// any holder that is not itself a display, so among displays the first one added keeps
			// it.
			if (device.ConfigDataFile == "tv.c4i" ||
				device.ConfigDataFile == "plasma.c4i" ||
				device.ConfigDataFile == "projector.c4i")
			{
				if (device.Room.AudioSelectionDevice == null)
				{
					device.Room.AudioSelectionDevice = device;
				}
				if (device.Room.VideoAudioSelectionDevice == null)
				{
					device.Room.VideoAudioSelectionDevice = device;
				}
				if (device.Room.AudioVolumeDevice == null)
				{
					device.Room.AudioVolumeDevice = device;
				}
				if (device.Room.VideoAudioVolumeDevice == null)
				{
					device.Room.VideoAudioVolumeDevice = device;
				}
				if (device.Room.VideoSelectionDevice != null)
				{
					if (device.Room.VideoSelectionDevice.ConfigDataFile != "tv.c4i" &&
						device.Room.VideoSelectionDevice.ConfigDataFile != "plasma.c4i" &&
						device.Room.VideoSelectionDevice.ConfigDataFile != "projector.c4i")
					{
						device.Room.VideoSelectionDevice = device;
					}
				}
				else
				{
					device.Room.VideoSelectionDevice = device;
				}
			}
			else if (device.ConfigDataFile == "receiver.c4i")
			{
				// A receiver takes over each audio and video-audio slot unless a receiver already
				// holds it, but claims video selection only when that slot is empty. For example,
				// after a tv is added and then a receiver, the receiver holds the audio slots and
				// the tv keeps video selection.
				if (device.Room.AudioSelectionDevice != null)
				{
					if (device.Room.AudioSelectionDevice.ConfigDataFile != "receiver.c4i")
					{
						device.Room.AudioSelectionDevice = device;
					}
				}
				else
				{
					device.Room.AudioSelectionDevice = device;
				}

				if (device.Room.VideoAudioSelectionDevice != null)
				{
					if (device.Room.VideoAudioSelectionDevice.ConfigDataFile != "receiver.c4i")
					{
						device.Room.VideoAudioSelectionDevice = device;
					}
				}
				else
				{
					device.Room.VideoAudioSelectionDevice = device;
				}

				if (device.Room.AudioVolumeDevice != null)
				{
					if (device.Room.AudioVolumeDevice.ConfigDataFile != "receiver.c4i")
					{
						device.Room.AudioVolumeDevice = device;
					}
				}
				else
				{
					device.Room.AudioVolumeDevice = device;
				}

				if (device.Room.VideoAudioVolumeDevice != null)
				{
					if (device.Room.VideoAudioVolumeDevice.ConfigDataFile != "receiver.c4i")
					{
						device.Room.VideoAudioVolumeDevice = device;
					}
				}
				else
				{
					device.Room.VideoAudioVolumeDevice = device;
				}

				if (device.Room.VideoSelectionDevice == null)
				{
					device.Room.VideoSelectionDevice = device;
				}
			}
		}

		internal static void CheckDriverDependencies(SystemItem parent, string name, string deviceXml)
		{
			// handle special cases - Speaker Point, 10x MiniTouch (which need to have the Audio Input Switcher)
			// (otherwise the default of original MiniControllers being required was causing bad audio input switcher to be added)

			if (name == "Speaker Point" || name == "Mini Touch Screen" || name == "Mini Touch Screen V2")
			{
				// For these three names, an audio input switcher of type "fenvotor" is added to
				// the parent only if none exists, and the XML dependencies are not examined. The
				// parent must be a Room or the cast throws.
				ArrayList audioInputSwitchers = C4System.ItemManager.GetDevicesOfType("fenvotor");    // use the new Audio input switcher
				if (audioInputSwitchers.Count == 0)
				{
					ConfigInfo audioInputSwitcherConfigInfo = C4System.ConfigDataManager.GetConfigInfoByName("fenvotor.c4i");
					if (audioInputSwitcherConfigInfo != null)
					{
						C4System.ItemManager.AddDevice((Room)parent, audioInputSwitcherConfigInfo);
					}
				}
				return;
			}

			// normal - check for other <dependency></depenency> entries in <devicedata>, instanciate devices when you discover them
			string deviceAsXml = String.Format("<dummy>{0}</dummy>", deviceXml);
			// Wrapping the text in a dummy element lets it load even with several top-level
			// elements, which is why the XPath starts at /dummy; the null resolver keeps external
			// resources from being fetched.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(deviceAsXml);
			foreach (XmlNode depNode in doc.SelectNodes("/dummy/devicedata/dependencies/dependency"))
			{
				string dependency = depNode.InnerText;
				// Each dependency's text is tried in turn as a device type, then as a config file
				// name to add a device, and finally as an agent assembly name to load.
				ArrayList devices = C4System.ItemManager.GetDevicesOfType(dependency);
				if (devices.Count == 0)    // no dependency found, then let's look for the config info
				{
					string configFilename = depNode.InnerText;
					ConfigInfo info = C4System.ConfigDataManager.GetConfigInfoByName(configFilename);
					if (info != null)    // we found some good config info, add the device
					{
						C4System.ItemManager.AddDevice((Room)parent, info);
					}
					else
					{
						// lets look for an agent with the exact same name
						bool agentFound = false;
						foreach (SystemAgent agent in Quasario.Client.C4System.Instance.ItemManager.Agents)
						{
							if (agent.AssemblyName == configFilename)
							{
								if (!agent.Loaded)
								{
									Quasario.Client.C4System.Instance.ItemManager.LoadAgent(agent);
								}
								// Stop searching agents for this dependency; remaining
								// dependencies are still processed.
								agentFound = true;
								break;
							}
						}

						// let the user know that we tried to do a depenendency check and failed
						if (!agentFound)
							log.Error(string.Format("I tried to automatically load {0}, but could not find it.", configFilename));
					}
				}
			}
		}

		internal static void BindOnscreenSelection(ProxyDevice device)
		{
			C4System.DiscoveryManager.GetDiscoveredDevices();

			if (device.HasCapability("auto_bind_onscreen_selection"))
			{
				string auto_bind_onscreen_selection_string = device.GetCapability("auto_bind_onscreen_selection");
				// Convert.ToBoolean accepts "true" or "false" in any case; other text throws
				// FormatException, which is not caught here.
				if (Convert.ToBoolean(auto_bind_onscreen_selection_string))
				{
					ArrayList rooms = Quasario.Client.C4System.Instance.ItemManager.GetRoomsInItem(Quasario.Client.C4System.Instance.SystemRoot);
					foreach (Room room in rooms)
					{
						// Every room in the system with no onscreen selection device, plus the
						// device's own room even if it already has one, gets this device.
						if (room.OnScreenSelectionDevice == null || device.Room == room)
						{
							room.OnScreenSelectionDevice = device;
						}
					}
				}
			}
		}

		#endregion Internal static methods
	}
}
