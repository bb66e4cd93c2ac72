/*
 * Runs the system section of a designer wizard. SystemSection chooses which page follows the
 * current one, using answers kept in WizardState. WizardState is fully static, so every page and
 * wizard instance in the process shares it. It holds the system-wide flags plus per-room and
 * per-device records kept in hashtables keyed by the item objects. Its static constructor and the
 * AudioSwitch getter both query the live C4System item manager. The getter may also add items to
 * the project.
 */
using System.Collections;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Wizard
{
	public class SystemSection : DesignerWizardSection
	{
		#region Constructor
		
		/// <summary>
		/// Constructor
		/// </summary>
		public SystemSection( WizardForm wizard )
            : base( wizard, true, false )
		{
            BackgroundImage = "Quasario.Designer.Wizard.resources.screen_system.png";
            ButtonNormalImage = "Quasario.Designer.Wizard.resources.btn_system.png";
            ButtonHotImage = "Quasario.Designer.Wizard.resources.btn_system_2.png";
            ButtonPressedImage = "Quasario.Designer.Wizard.resources.btn_system_3.png";
            ButtonCheckedImage = "Quasario.Designer.Wizard.resources.btn_system_4.png";
            ButtonDisabledImage = "Quasario.Designer.Wizard.resources.btn_system_5.png";
        }

		#endregion Constructor

        #region DesignerWizardSection
        /// <summary>
        /// The section always starts on LocationInfoPage, whatever state WizardState holds.
        /// </summary>
        protected override WizardPage OnGetFirstPage()
        {
            return new LocationInfoPage();
        }

        /// <summary>
        /// Pages are matched by exact runtime type, so a subclass of a listed page matches nothing
        /// and yields null. Any page not listed here, including AudioSwitchPage, also yields null,
        /// meaning this method picks no further page.
        /// </summary>
        protected override WizardPage OnGetNextPage( WizardPage currentPage )
        {
            WizardPage nextPage = null;
            if ( currentPage.GetType() == typeof( LocationInfoPage ) )
            {
                nextPage = new SystemInfoPage();
            }
            else if ( currentPage.GetType() == typeof( SystemInfoPage ) )
            {
                nextPage = new RoomsPage();
            }
            else if ( currentPage.GetType() == typeof( RoomsPage ) )
            {
                // For example, with MultiRoomAudio false, RoomsPage leads to null and the audio
                // pages are skipped. With it true, MultiRoomAudioInfoPage follows.
                if ( WizardState.SystemInformation.MultiRoomAudio )
                {
                    nextPage = new MultiRoomAudioInfoPage();
                } 
            }
            else if ( currentPage.GetType() == typeof( MultiRoomAudioInfoPage ) )
            {
                // AudioSwitchPage is offered only when the switched option is set. The static
                // constructor presets that option when a switch device already exists.
                if ( WizardState.SystemInformation.SwitchedMultiRoomAudio )
                {
                    nextPage = new AudioSwitchPage();
                }
            }
            return nextPage;
        }
        #endregion DesignerWizardSection

    }

    /// <summary>
    /// Static state is never reset here, so values set by one run of the wizard remain for any
    /// later run in the same process.
    /// </summary>
    public class WizardState
    {
        // Device types 
        internal static string[] TemperatureDeviceTypes = { "thermostat" };
        internal static string[] MultiRoomAudioDeviceTypes = { "quasario_minicontroller", "avswitch_ip_quasario" };

        #region Member Attributes 
        private static Hashtable m_roomInformation = new Hashtable();
        private static Hashtable m_avBindingInfo   = new Hashtable();

        /// <summary>
        /// Field initializers run before the static constructor body, so this object exists when
        /// the constructor sets its flags.
        /// </summary>
        public static SystemInformation SystemInformation = new SystemInformation();
        #endregion Member Attributes 
        #region Constructor 
        /// <summary>
        /// Runs once, before WizardState is first used, and needs C4System.Instance.ItemManager to
        /// be ready by then. Exactly one of the two audio modes is set to true; the other keeps its
        /// false default.
        /// </summary>
        static WizardState()
        {
            if ( HasAudioSwitch )
            {
                SystemInformation.SwitchedMultiRoomAudio = true;
            }
            else
            {
                SystemInformation.DigitalMultiRoomAudio = true;
            }
        }
        #endregion Constructor 
        #region Member Functions 
        /// <summary>
        /// A null room returns null rather than reaching the Hashtable, which rejects null keys. An
        /// unknown room, or a stored value that is not a RoomInformation, also gives null.
        /// </summary>
        public static RoomInformation GetRoomInformation( Room room )
        { 
            if ( null != room )
            {
                return m_roomInformation[room] as RoomInformation;
            }
            return null;
        }

        /// <summary>
        /// Overwrites any earlier entry for the same room. A null room makes the Hashtable indexer
        /// throw ArgumentNullException. A null info is stored, and later reads return null.
        /// </summary>
        public static void SetRoomInformation( Room room, RoomInformation info )
        {
            m_roomInformation[room] = info;
        }

        /// <summary>
        /// Same lookup rules as GetRoomInformation, keyed by device.
        /// </summary>
        public static AVBindingInformation GetAVBindingInformation( Device device )
        { 
            if ( null != device )
            {
                return m_avBindingInfo[device] as AVBindingInformation;
            }
            return null;
        }

        public static void SetAVBindingInformation( Device device, AVBindingInformation info )
        {
            m_avBindingInfo[device] = info;
        }
        #endregion Member Functions 
        #region Public Properties 
        /// <summary>
        /// Queries the item manager on every read; nothing is cached.
        /// </summary>
        public static bool HasAudioSwitch
        {
            get
            {
                ArrayList switches = C4System.Instance.ItemManager.GetDevicesOfType( new string[] { "avswitch_ip_quasario" } );
                return switches.Count > 0;
            }
        }

        /// <summary>
        /// Reading this property can change the project. If no switch device exists, it adds one.
        /// When several switches exist, the first in the returned list is used.
        /// </summary>
        public static Device AudioSwitch
        {
            get
            {
                Device switchDevice = null;

                ArrayList switches = C4System.Instance.ItemManager.GetDevicesOfType( new string[] { "avswitch_ip_quasario" } );
                if ( switches.Count > 0 )
                {
                    switchDevice = switches[0] as Device;
                }
                else
                {
                    // We need to create the AV switch device 
                    Room addRoom = null;

                    // The device goes into the first room directly under the system root if there
                    // is one. Otherwise the code walks site, building, floor and room, taking the
                    // first at each level and adding one where a level is empty. For example, with
                    // no sites at all, it adds a site, then a building, a floor and a room in
                    // turn.
                    ArrayList rooms = C4System.Instance.ItemManager.GetRoomsInItem( C4System.Instance.SystemRoot );
                    if ( rooms.Count > 0 )
                    {
                        addRoom = rooms[0] as Room;
                    }
                    else
                    {
                        // Pick up the filler item to add the room to 
                        Site addSite = null;
                        if ( C4System.Instance.SystemRoot.Sites.Count > 0 )
                        {
                            addSite = C4System.Instance.SystemRoot.Sites[0];
                        }
                        else
                        {
                            addSite = C4System.Instance.ItemManager.AddSite();
                        }

                        Building addBuilding = null;
                        if ( addSite.Buildings.Count > 0 )
                        {
                            addBuilding = addSite.Buildings[0];
                        }
                        else
                        {
                            addBuilding = C4System.Instance.ItemManager.AddBuilding( addSite );
                        }

                        Floor addFloor = null;
                        if ( addBuilding.Floors.Count > 0 )
                        {
                            addFloor = addBuilding.Floors[0];
                        }
                        else
                        {
                            addFloor = C4System.Instance.ItemManager.AddFloor( addBuilding );
                        }

                        if ( addFloor.Rooms.Count > 0 )
                        {
                            addRoom = addFloor.Rooms[0];
                        }
                        else
                        {
                            addRoom = C4System.Instance.ItemManager.AddRoom( addFloor );
                        }
                    }

                    // The new device is built from the configuration found under this name.
                    ConfigInfo info = C4System.Instance.ConfigDataManager.GetConfigInfoByName( "avswitch_ip_quasario.c4i" );
					switchDevice = C4System.Instance.ItemManager.AddDevice( addRoom, info );
                }

                return switchDevice;
            }
        }
        #endregion Public Properties 
    }

    /// <summary>
    /// Every flag starts false until a page or the WizardState constructor sets it.
    /// </summary>
    public class SystemInformation
    {
		public bool Video  = false;
		public bool Motorization = false;
		public bool MultiRoomAudio = false;
		public bool Lighting = false;
		public bool TempControl = false;
		public bool Sensors = false;
        public bool SwitchedMultiRoomAudio = false;
        public bool ReceiverMultiRoomAudio = false;
        public bool DigitalMultiRoomAudio = false;
    }

    /// <summary>
    /// Stored per room through WizardState.SetRoomInformation. All flags default to false.
    /// </summary>
    public class RoomInformation
    {
        public bool AudioVideo;
        public bool UI;
        public bool Audio;
        public bool Lighting;
        public bool Motorization;
        public bool Sensors;
        public bool Control;
    }

    public class AVBinding
    {
        public ProviderBinding Audio;
        public ProviderBinding Video;
    }

    /// <summary>
    /// Stored per device through WizardState.SetAVBindingInformation. The list and object fields
    /// stay null until assigned.
    /// </summary>
    public class AVBindingInformation
    {
        public ArrayList ConsumerDevices;
        public Device    CurrentDevice;
        public ArrayList ProviderBindings;
        public AVBinding CurrentBinding;
    }
}
