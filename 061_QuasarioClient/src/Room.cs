/*
 * Defines client-side models for a user account, a room and a proxy device. A Room holds its
 * devices as children, can load a site driver from the devicedata element of its XML, and routes
 * that driver's outgoing data to the controller under the room's ID. Its query methods send fixed
 * devicecommand XML through the controller's SendToDeviceEx for the room and parse the reply into
 * Device, BroadcastInfo, MovieInfo or AlbumInfo objects, logging failures instead of throwing.
 * ProxyDevice reports the type and media properties of an attached protocol device when one is
 * set, and its own base values otherwise.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using log4net;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
    /// <summary>
    /// Plain holder for account fields with no checks; group_ids_ is public and filled by callers.
    /// </summary>
    public class User
    {
        private uint       id_;
        private bool			   superuser_;
        private string     login_;
        private string     fullname_;
        private string     email_;
        private string     phone_;
        private string     password_;

        // List of integers...
        public ArrayList   group_ids_;

	    /// <summary>
	    /// The group list starts empty, so callers can add IDs without a null check.
	    /// </summary>
	    public User()
	    {
            group_ids_ = new ArrayList();
        }

        public uint Id
        {
            get { return (id_); }
            set { id_ = value; }
        }

        public bool Superuser
        {
            get { return (superuser_); }
            set { superuser_ = value; }
        }

        public string Login
        {
            get { return (login_); }
            set { login_ = value; }
        }

        public string Fullname
        {
            get { return (fullname_); }
            set { fullname_ = value; }
        }

        public string Email
        {
            get { return (email_); }
            set { email_ = value; }
        }

        public string Phone
        {
            get { return (phone_); }
            set { phone_ = value; }
        }

        public string Password
        {
            get { return (password_); }
            set { password_ = value; }
        }

        /// <summary>
        /// List controls that call ToString show the full name, which is null until Fullname is
        /// set.
        /// </summary>
        public override string ToString()
        {
            return (fullname_);
        }

    }

	public class Room : LocationItem
	{
	    private IDriver       m_driver = null;

		internal Room()
		{
			// Children are kept in a DeviceList so the Devices cast below succeeds; Devices
			// returns null if m_children is replaced by another type.
			m_children = new DeviceList();
		}

		public Floor Floor
		{
			get { return (this.Parent as Floor); }
		}

		public DeviceList Devices
		{
			get { return (this.m_children as DeviceList); }
		}

		public IDriver Driver
		{
			// Null until FromXml finds a devicedata element and the driver loads.
			get { return (m_driver); }
		}

		/// <summary>
		/// base.FromXml runs first so that ID and Name are already set when they are copied to the
		/// driver.
		/// </summary>
		internal override void FromXml(XmlNode node)
		{
			base.FromXml (node);

			// For rooms there is a way to specify the IDriver that is acting as the "site" device.
			XmlNode n = node["devicedata"];
			if (n != null)
			{
                string driverSource = n.OuterXml;

                // The whole devicedata element, tag included, is passed as the driver source under
                // the roomdevice category.
                m_driver = C4System.Instance.FileManager.LoadDriver("roomdevice", driverSource); 

				if (m_driver != null)
				{
                    m_driver.DeviceID = this.ID;
                    m_driver.Name = this.Name;
                    // Hooking these two events sends anything the driver emits to the controller
                    // addressed by the room's ID, through the handlers further down.
                    m_driver.SendToDevice += new SendToDeviceEventHandler(OnSendToDevice);
                    m_driver.SendToDeviceEx += new SendToDeviceExEventHandler(OnSendToDeviceEx);
				}
				else
				{
					// On failure m_driver stays null, so every Has...Control property returns
					// false and DeviceType is empty; FromXml still returns normally after the
					// message box.
					string message = string.Format("The {0} portion of the driver for '{1}' failed to initialize.\nSome of the functionality may fail to work correctly within {0}.", Application.ProductName, this.Name);
					C4System.Instance.ShowMessageBox(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				}
			}
		}
        
		/// <summary>
		/// Nothing is sent while ID is -1; SendToDeviceEx then returns null instead of a reply.
		/// </summary>
		public void SendToDevice(string data)
		{
			if (this.ID != -1)
			{
                C4System.Instance.Controller.SendToDevice(this.ID, data);
			}
		}

        public string SendToDeviceEx(string data)
		{
			if (this.ID != -1)
			{
                return C4System.Instance.Controller.SendToDeviceEx(this.ID, data);
			}
			return (null);
		}

        /// <summary>
        /// Without a driver this is an empty array.
        /// </summary>
        public override string[] DeviceType
        {
            get
            {
                if (m_driver != null)
                    return (m_driver.GetServiceType());

                return (new string[0]);
            }
        }

        /// <summary>
        /// Event handlers for the loaded driver; they mirror the public send methods, including the
        /// -1 guard.
        /// </summary>
        private void OnSendToDevice(string data)
        {
            if (this.ID != -1)
            {
                C4System.Instance.Controller.SendToDevice(this.ID, data);
            }
        }

        private string OnSendToDeviceEx(string data)
        {
            if (this.ID != -1)
            {
                return C4System.Instance.Controller.SendToDeviceEx(this.ID, data);
            }
            return (null);
        }
        
		private bool HasControl(DriverControlType controlType)
		{
			return ((m_driver != null) && m_driver.HasControl(controlType));
		}

		/// <summary>
		/// Asks the driver for a control on every call. A control that comes back already disposed
		/// is discarded and logged, and an exception from the driver is logged, so the result is
		/// null in both cases and also when there is no driver.
		/// </summary>
		private Control CreateControl(DriverControlType controlType)
		{
			Control ctl = null;

			if (m_driver != null)
			{
				try
				{
					ctl = m_driver.CreateControl(controlType);
					
					// Make sure the control is valid (the control may be disposed at
					// this point due to a cancel or something of that nature
					if (ctl != null && ctl.IsDisposed)
					{
						ctl = null;
						log.Error(String.Format("{0}'s {1} control is already disposed.",
							this.Name, controlType.ToString()));
					}					
				}
				catch (Exception ex)
				{
					log.Error(String.Format("Error obtaining {0} control from driver: '{1}'.",
						controlType.ToString(), this.Name), ex);
				}
			}

			return (ctl);
		}

		public bool HasControlsControl
		{
			get { return (this.HasControl(DriverControlType.ControlsControl)); }
		}

		/// <summary>
		/// Each read calls CreateControl again, so whether the same control is returned depends on
		/// the driver; the pairs below follow the same pattern for the other control types.
		/// </summary>
		public Control ControlsControl
		{
			get { return (this.CreateControl(DriverControlType.ControlsControl)); }
		}

		public bool HasPropertiesControl
		{
			get { return (this.HasControl(DriverControlType.PropertiesControl)); }
		}

		public Control PropertiesControl
		{
			get { return (this.CreateControl(DriverControlType.PropertiesControl)); }
		}

		public bool HasEventsControl
		{
			get { return (this.HasControl(DriverControlType.EventsControl)); }
		}

		public Control EventsControl
		{
			get { return (this.CreateControl(DriverControlType.EventsControl)); }
		}

		public bool HasCommandsControl
		{
			get { return (this.HasControl(DriverControlType.CommandsControl)); }
		}

		public Control CommandsControl
		{
			get { return (this.CreateControl(DriverControlType.CommandsControl)); }
		}

		public bool HasConditionalsControl
		{
			get { return (this.HasControl(DriverControlType.ConditionalsControl)); }
		}

		public Control ConditionalsControl
		{
			get { return (this.CreateControl(DriverControlType.ConditionalsControl)); }
		}

		public bool HasLoopsControl
		{
			get { return (this.HasControl(DriverControlType.LoopsControl)); }
		}

		public Control LoopsControl
		{
			get { return (this.CreateControl(DriverControlType.LoopsControl)); }
		}

		/// <summary>
		/// The selection and volume properties each read and write one numbered binding slot of
		/// this room in BindingManager, 1 to 6 in order; the setter also passes the binding's type
		/// string.
		/// </summary>
		public Device VideoSelectionDevice
		{
            get { return (C4System.Instance.BindingManager.GetRoomDeviceBindingByID(this.ID, 1)); }
			set
			{
                C4System.Instance.BindingManager.SetRoomDeviceBinding(this.ID, 1, value, "VIDEO_SELECTION");
			}
		}

		public Device AudioSelectionDevice
		{
            get { return (C4System.Instance.BindingManager.GetRoomDeviceBindingByID(this.ID, 2)); }
			set
			{
                C4System.Instance.BindingManager.SetRoomDeviceBinding(this.ID, 2, value, "AUDIO_SELECTION");
			}
		}

		public Device VideoAudioSelectionDevice
		{
            get { return (C4System.Instance.BindingManager.GetRoomDeviceBindingByID(this.ID, 3)); }
			set
			{
                C4System.Instance.BindingManager.SetRoomDeviceBinding(this.ID, 3, value, "AUDIO_SELECTION");
			}
		}

		public Device VideoAudioVolumeDevice
		{
            get { return (C4System.Instance.BindingManager.GetRoomDeviceBindingByID(this.ID, 4)); }
			set
			{
                C4System.Instance.BindingManager.SetRoomDeviceBinding(this.ID, 4, value, "AUDIO_VOLUME");
			}
		}

		public Device AudioVolumeDevice
		{
            get { return (C4System.Instance.BindingManager.GetRoomDeviceBindingByID(this.ID, 5)); }
			set
			{
                C4System.Instance.BindingManager.SetRoomDeviceBinding(this.ID, 5, value, "AUDIO_VOLUME");
			}
		}

		public Device OnScreenSelectionDevice
		{
            get { return (C4System.Instance.BindingManager.GetRoomDeviceBindingByID(this.ID, 6)); }
			set
			{
                C4System.Instance.BindingManager.SetRoomDeviceBinding(this.ID, 6, value, "ONSCREEN_SELECTION");
			}
		}

		/// <summary>
		/// Sends the command for this room and maps every id element anywhere in the reply to a
		/// Device. IDs of -1 and IDs that ItemManager doesn't resolve are skipped; for a reply with
		/// ids 5 and -1, only 5 is looked up. Errors are logged and the devices gathered so far are
		/// returned, so the result is never null.
		/// </summary>
		private ArrayList GetDevices(string command)
		{
            ArrayList devices = new ArrayList();
            try
			{
                string resultXml = C4System.Instance.Controller.SendToDeviceEx(this.ID, command);
				XmlDocument doc = XmlConvert.CreateDocument(resultXml);
				if (doc != null)
				{	
					foreach (XmlNode node in doc.SelectNodes("//id"))
					{
						int deviceID = XmlConvert.ToInt32(node);
						if (deviceID != -1)
						{
                            Device device = C4System.Instance.ItemManager.DeviceFromID(deviceID);
							if (device != null)
							{
								devices.Add(device);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
                log.Error("Error", ex);
			}
			return (devices);
		}

		/// <summary>
		/// Unlike GetDevices, this parses its argument itself and sends nothing to the controller;
		/// it returns the device for the first deviceid element, or null when parsing fails, the ID
		/// is -1 or no device matches.
		/// </summary>
		private Device GetDevice(string command)
		{
			Device device = null;
			try
			{
				XmlDocument doc = XmlConvert.CreateDocument(command);
				if (doc != null)
				{	
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//deviceid"));
                    if (deviceID != -1)
                    {
                        device = C4System.Instance.ItemManager.DeviceFromID(deviceID);
                    }
				}
			}
			catch (Exception ex)
			{
                log.Error("Error", ex);
			}
			return (device);
		}

		/// <summary>
		/// The video, audio and combined queries differ only in the command name passed to
		/// GetDevices.
		/// </summary>
		public ArrayList GetVideoDevices()
		{
			return this.GetDevices("<devicecommand><command>GET_VIDEO_DEVICES</command></devicecommand>");
		}

		public ArrayList GetAudioDevices()
		{
			return this.GetDevices("<devicecommand><command>GET_AUDIO_DEVICES</command></devicecommand>");
		}

		public ArrayList GetVideoAudioDevices()
		{
			return this.GetDevices("<devicecommand><command>GET_VIDEO_AUDIO_DEVICES</command></devicecommand>");
		}

        /// <summary>
        /// The list is created only after SendToDeviceEx returns, so a failing controller call
        /// yields null, while a failure during parsing yields the items read so far. Each broadcast
        /// element in the reply becomes a BroadcastInfo.
        /// </summary>
        public ArrayList GetBroadcastVideoMedia()
        {
            ArrayList media = null;
            try
            {
                // The command carries one STRING param named type whose static value selects the
                // kind of media.
                string resultXml = C4System.Instance.Controller.SendToDeviceEx(this.ID, "<devicecommand><command>GET_VIDEO_MEDIA</command><params><param><name>type</name><value type=\"STRING\"><static>BROADCAST_VIDEO</static></value></param></params></devicecommand>");
                media = new ArrayList();
                XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//broadcast"))
                    {
                        BroadcastInfo broadcast = new BroadcastInfo();
                        broadcast.FromXml(node);
                        media.Add(broadcast);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error", ex);
            }
            return media;
        }

        /// <summary>
        /// Same as the video variant, with GET_AUDIO_MEDIA and the BROADCAST_AUDIO type.
        /// </summary>
        public ArrayList GetBroadcastAudioMedia()
        {
            ArrayList media = null;
            try
            {
                string resultXml = C4System.Instance.Controller.SendToDeviceEx(this.ID, "<devicecommand><command>GET_AUDIO_MEDIA</command><params><param><name>type</name><value type=\"STRING\"><static>BROADCAST_AUDIO</static></value></param></params></devicecommand>");
                media = new ArrayList();
                XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//broadcast"))
                    {
                        BroadcastInfo broadcast = new BroadcastInfo();
                        broadcast.FromXml(node);
                        media.Add(broadcast);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error", ex);
            }
            return media;
        }

        /// <summary>
        /// Stored movies are requested with type MOVIE and read from movie elements through
        /// MovieInfo.FromXml; null and partial results follow the broadcast queries.
        /// </summary>
        public ArrayList GetStoredVideoMedia()
        {
            ArrayList media = null;
            try
            {
                string resultXml = C4System.Instance.Controller.SendToDeviceEx(this.ID, "<devicecommand><command>GET_VIDEO_MEDIA</command><params><param><name>type</name><value type=\"STRING\"><static>MOVIE</static></value></param></params></devicecommand>");
                media = new ArrayList();
                XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//movie"))
                    {
                        MovieInfo movie = new MovieInfo();
                        movie.FromXml(node);
                        media.Add(movie);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error", ex);
            }
            return media;
        }

        /// <summary>
        /// Albums use type ALBUM and are read from album elements.
        /// </summary>
        public ArrayList GetStoredAudioMedia()
        {
            ArrayList media = null;
            try
            {
                string resultXml = C4System.Instance.Controller.SendToDeviceEx(this.ID, "<devicecommand><command>GET_AUDIO_MEDIA</command><params><param><name>type</name><value type=\"STRING\"><static>ALBUM</static></value></param></params></devicecommand>");
                media = new ArrayList();
                XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//album"))
                    {
                        AlbumInfo album = new AlbumInfo();
                        album.FromXml(node);
                        media.Add(album);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error", ex);
            }
            return media;
        }

        /// <summary>
        /// Playlists are requested with type PLAYLIST but are read from album elements, so each one
        /// becomes an AlbumInfo.
        /// </summary>
        public ArrayList GetPlaylists()
        {
            ArrayList media = null;
            try
            {
                string resultXml = C4System.Instance.Controller.SendToDeviceEx(this.ID, "<devicecommand><command>GET_AUDIO_MEDIA</command><params><param><name>type</name><value type=\"STRING\"><static>PLAYLIST</static></value></param></params></devicecommand>");
                media = new ArrayList();
                XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//album"))
                    {
                        AlbumInfo playlist = new AlbumInfo();
                        playlist.FromXml(node);
                        media.Add(playlist);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error", ex);
            }
            return media;
        }

        /// <summary>
        /// The logger object
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}

	/// <summary>
	/// Each override forwards to the protocol device while one is set and falls back to the Device
	/// base value when it is null.
	/// </summary>
	public class ProxyDevice : Device
	{
        /// <summary>
        /// The logger object
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ProtocolDevice	m_protocol = null;

		/// <summary>
		/// Passing null detaches the protocol device, so the overrides below return base values
		/// again.
		/// </summary>
		internal void SetProtocol(ProtocolDevice device)
		{
			m_protocol = device;
		}

		public ProtocolDevice ProtocolDevice
		{
			get { return (m_protocol); }
		}

		public override string[] DeviceType
		{
			get 
			{
				if (this.ProtocolDevice != null)
				{
					return this.ProtocolDevice.DeviceType;
				}
				return (base.DeviceType);
			}
		}

		public override int MediaCount
		{
			get
			{
				if (this.ProtocolDevice != null)
				{
					return this.ProtocolDevice.MediaCount;
				}
				return (base.MediaCount);
			}
		}

		public override MediaTypes MediaTypes
		{
			get
			{
				if (this.ProtocolDevice != null)
				{
					return this.ProtocolDevice.MediaTypes;
				}
				return (base.MediaTypes);
			}
		}

		public override bool CanIdentifyMedia
		{
			get
			{
				if (this.ProtocolDevice != null)
				{
					return this.ProtocolDevice.CanIdentifyMedia;
				}
				return (base.CanIdentifyMedia);
			}
		}
	}
}
