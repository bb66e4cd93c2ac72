/*
 * Implements the roomdevice driver that the designer uses to read and change a room device's
 * settings through driver commands. Most methods build a DriverCommand and add static parameters.
 * They then either send it one-way with DataToDriver, or send it with DataToDriverEx and parse the
 * XML reply into Device, NamedId, volume or media info objects. The constructor creates ten
 * DeviceGroupList objects that share this driver to send their order commands. Rhapsody playlists
 * arrive separately: reading CommandsControl resets the cache and requests them, and the
 * DataFromDevice handler appends each reply, so GetRhapsodyMyPlaylist returns only what has
 * arrived so far.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Quasario;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;
using Quasario.Client;

namespace roomdevice
{
  /// <summary>
  /// Pairs an integer id with a display name for list items that are not Device objects, such as
  /// the lighting scenes built by GetNamedIdHelper. GetId reads the Id back when order lists are
  /// saved.
  /// </summary>
  internal class NamedId
  {
    internal NamedId(int id, string name)
    {
      m_id = id;
      m_name = name;
    }

    public int Id
    {
      get { return m_id; }
    }

    public string Name
    {
      get { return m_name; }
    }

    private int m_id;
    private string m_name;
  }

  /// <summary>
  /// Represents a driver for talking to the roomdevice device.
  /// </summary>
  public class Driver : DriverBase
  {
    /// <summary>
    /// Subscribes to DataFromDevice so that replies reach Driver_DataFromDevice. It then creates
    /// the ten device groups, each with a menu name and a set-order command. AllDeviceLists holds
    /// them in this fixed order: Radio, Music, TV, Video, Lights, Lighting Scenes, IP Cameras,
    /// Pools, Watch, Listen.
    /// </summary>
    public Driver()
      : base("100000", "roomdevice", "roomdevice")
    {
      DataFromDevice += new DataFromDeviceEventHandler(this.Driver_DataFromDevice);
      m_RadioDeviceList = new DeviceGroupList(this, "Radio", "SET_RADIO_DEVICE_ORDER");
      m_MusicDeviceList = new DeviceGroupList(this, "Music", "SET_MUSIC_DEVICE_ORDER");
      m_TVDeviceList = new DeviceGroupList(this, "TV", "SET_TV_DEVICE_ORDER");
      m_VideoDeviceList = new DeviceGroupList(this, "Video", "SET_MOVIE_DEVICE_ORDER");
      m_LightsDeviceList = new DeviceGroupList(this, "Lights", "SET_LIGHT_DEVICE_ORDER");
      m_LightingScenesList = new DeviceGroupList(this, "Lighting Scenes", "SET_LIGHT_SCENE_ORDER");
      m_IPCameaDeviceList = new DeviceGroupList(this, "IP Cameras", "SET_CAMERA_DEVICE_ORDER");
      m_PoolDeviceList = new DeviceGroupList(this, "Pools", "SET_POOL_DEVICE_ORDER");
      m_WatchDeviceList = new DeviceGroupList(this, "Watch", "SET_WATCH_DEVICE_ORDER");
      m_ListenDeviceList = new DeviceGroupList(this, "Listen", "SET_LISTEN_DEVICE_ORDER");
      m_AllDeviceTypeList = new ArrayList();
      m_AllDeviceTypeList.Add(m_RadioDeviceList);
      m_AllDeviceTypeList.Add(m_MusicDeviceList);
      m_AllDeviceTypeList.Add(m_TVDeviceList);
      m_AllDeviceTypeList.Add(m_VideoDeviceList);
      m_AllDeviceTypeList.Add(m_LightsDeviceList);
      m_AllDeviceTypeList.Add(m_LightingScenesList);
      m_AllDeviceTypeList.Add(m_IPCameaDeviceList);
      m_AllDeviceTypeList.Add(m_PoolDeviceList);
      m_AllDeviceTypeList.Add(m_WatchDeviceList);
      m_AllDeviceTypeList.Add(m_ListenDeviceList);
    }

    ~Driver()
    {
      // Removal works with a new delegate instance because C# delegates compare equal when their
      // target and method match.
      DataFromDevice -= new DataFromDeviceEventHandler(this.Driver_DataFromDevice);
    }

    /// <summary>
    /// Parses every Playlist element anywhere in the reply and appends it to m_rhapsodyMyPlaylists,
    /// so each reply adds to the list rather than replacing it. The XPath is case-sensitive, so
    /// lowercase playlist elements like those read by GetPlaylists are not matched. A reply that is
    /// not well-formed XML makes LoadXml throw out of the handler.
    /// </summary>
    public void Driver_DataFromDevice(string data)
    {
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      doc.LoadXml(data);

      XmlNodeList nodes = doc.SelectNodes("//Playlist");
      foreach (XmlNode node in nodes)
      {
        RhapsodyPlaylistInfo playlist = new RhapsodyPlaylistInfo();
        playlist.FromXml(node);
        m_rhapsodyMyPlaylists.Add(playlist);
      }
    }
    /// <summary>
    /// Only Info, Properties, Conditionals, Loops and Configurator return true; every other value
    /// reaches the default branch and returns false.
    /// </summary>
    public override bool HasControl(DriverControlType type)
    {
      bool hasControl = false;
      switch (type)
      {
        case DriverControlType.Info:
          hasControl = true;
          break;
        case DriverControlType.Properties:
          hasControl = true;
          break;
        case DriverControlType.Conditionals:
          hasControl = true;
          break;
        case DriverControlType.Loops:
          hasControl = true;
          break;
        case DriverControlType.Configurator:
          hasControl = true;
          break;
        default:
          hasControl = false;
          break;
      }

      return hasControl;
    }

    public override System.Windows.Forms.Control EventsControl
    {
      get
      {
        // Each read builds a new control, so repeated reads give different instances.
        return new EventsControl();
      }
    }

    /// <summary>
    /// Reading this property has side effects. It replaces the playlist cache with a new empty list
    /// and sends GET_RHAPSODY_MY_PLAYLISTS one-way. The playlists then fill in later through
    /// Driver_DataFromDevice, possibly after the returned control has been built.
    /// </summary>
    public override System.Windows.Forms.Control CommandsControl
    {
      get
      {
        m_rhapsodyMyPlaylists = new ArrayList();
        DriverCommand cmd = new DriverCommand("GET_RHAPSODY_MY_PLAYLISTS");
        DataToDriver(cmd.Data);

        return new CommandsControl(this);
      }
    }

    public override System.Windows.Forms.Control PropertiesControl
    {
      get
      {
        return new PropertiesControl(this);
      }
    }

    public override System.Windows.Forms.Control ConditionalsControl
    {
      get
      {
        return new ConditionalsControl(this, CodeItemType.Conditional);
      }
    }

    public override System.Windows.Forms.Control LoopsControl
    {
      get
      {
        // Loops use the same control class as conditionals; only the CodeItemType passed differs.
        return new ConditionalsControl(this, CodeItemType.Loop);
      }
    }

    public ArrayList AllDeviceLists
    {
      get
      {
        // Returns the held list itself, so changes made by a caller change the groups this driver
        // keeps.
        return m_AllDeviceTypeList;
      }
    }
    /// <summary>
    /// These six properties read and write bindings through the system BindingManager. Each one is
    /// keyed by this driver's DeviceID and a fixed binding number from 1 to 6, and its setter also
    /// passes a binding class name.
    /// </summary>
    public Device VideoSelectionDevice
    {
      get
      {
        return C4System.Instance.BindingManager.GetRoomDeviceBindingByID(DeviceID, 1);
      }
      set
      {
        C4System.Instance.BindingManager.SetRoomDeviceBinding(DeviceID, 1, value, "VIDEO_SELECTION");
      }
    }

    public Device AudioSelectionDevice
    {
      get
      {
        return C4System.Instance.BindingManager.GetRoomDeviceBindingByID(DeviceID, 2);
      }
      set
      {
        C4System.Instance.BindingManager.SetRoomDeviceBinding(DeviceID, 2, value, "AUDIO_SELECTION");
      }
    }

    public Device VideoAudioSelectionDevice
    {
      get
      {
        return C4System.Instance.BindingManager.GetRoomDeviceBindingByID(DeviceID, 3);
      }
      set
      {
        C4System.Instance.BindingManager.SetRoomDeviceBinding(DeviceID, 3, value, "AUDIO_SELECTION");
      }
    }

    public Device VideoAudioVolumeDevice
    {
      get
      {
        return C4System.Instance.BindingManager.GetRoomDeviceBindingByID(DeviceID, 4);
      }
      set
      {
        C4System.Instance.BindingManager.SetRoomDeviceBinding(DeviceID, 4, value, "AUDIO_VOLUME");
      }
    }

    public Device AudioVolumeDevice
    {
      get
      {
        return C4System.Instance.BindingManager.GetRoomDeviceBindingByID(DeviceID, 5);
      }
      set
      {
        C4System.Instance.BindingManager.SetRoomDeviceBinding(DeviceID, 5, value, "AUDIO_VOLUME");
      }
    }

    public Device OnScreenSelectionDevice
    {
      get
      {
        return C4System.Instance.BindingManager.GetRoomDeviceBindingByID(DeviceID, 6);
      }
      set
      {
        C4System.Instance.BindingManager.SetRoomDeviceBinding(DeviceID, 6, value, "ONSCREEN_SELECTION");
      }
    }

    private ArrayList GetDevicesHelper(DriverCommand cmd)
    {
      return GetDevicesHelper(cmd.Data);
    }

    /// <summary>
    /// Sends the command and waits for the reply, then reads every id element anywhere in it as an
    /// integer. It skips -1 and drops ids that ItemManager cannot resolve. For example, ids 12, -1
    /// and 40 give at most two devices. A null or empty reply gives an empty list, never null.
    /// Non-numeric id text makes Convert.ToInt32 throw FormatException.
    /// </summary>
    private ArrayList GetDevicesHelper(string command)
    {
      ArrayList result = new ArrayList();
      string xml = DataToDriverEx(command);

      if (xml != null && xml.Length > 0)
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList nodes = doc.SelectNodes("//id");
        foreach (XmlNode node in nodes)
        {
          int id = Convert.ToInt32(node.InnerText.Trim());

          if (id != -1)
          {
            Device device = C4System.Instance.ItemManager.DeviceFromID(id);
            if (device != null)
            {
              result.Add(device);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Turns each item element that has both an id and a name child into a NamedId; items missing
    /// either child are skipped. Unlike GetDevicesHelper, an id of -1 is kept here. An id that is
    /// not an integer throws FormatException, and a null or empty reply gives an empty list.
    /// </summary>
    ArrayList GetNamedIdHelper(DriverCommand cmd)
    {
      ArrayList result = new ArrayList();
      string xml = DataToDriverEx(cmd.Data);

      if (xml != null && xml.Length > 0)
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList itemNodes = doc.SelectNodes("//item");
        foreach (XmlNode itemNode in itemNodes)
        {
          XmlNode idNode = itemNode["id"];
          XmlNode nameNode = itemNode["name"];
          if (idNode != null && nameNode != null)
          {
            int id = int.Parse(idNode.InnerText);
            string name = nameNode.InnerText;
            NamedId namedId = new NamedId(id, name);
            result.Add(namedId);
          }
        }
      }
      return result;
    }



    /// <summary>
    /// The video, audio and video-audio device queries take no hidden flag and add no storage
    /// parameter.
    /// </summary>
    internal ArrayList GetVideoDevices()
    {
      DriverCommand cmd = new DriverCommand("GET_VIDEO_DEVICES");
      return GetDevicesHelper(cmd.Data);
    }

    /// <summary>
    /// Returns the whole parsed reply, or null when the driver sends nothing back.
    /// </summary>
    internal XmlDocument GetRhapsodyCredentials()
    {
      DriverCommand cmd = new DriverCommand("GET_ACTIVE_ACCOUNT");
      string xml = DataToDriverEx(cmd.Data);

      if (xml != null && xml.Length > 0)
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        return doc;
      }
      return null;
    }

    internal ArrayList GetAudioDevices()
    {
      DriverCommand cmd = new DriverCommand("GET_AUDIO_DEVICES");
      return GetDevicesHelper(cmd.Data);
    }

    internal ArrayList GetVideoAudioDevices()
    {
      DriverCommand cmd = new DriverCommand("GET_VIDEO_AUDIO_DEVICES");
      return GetDevicesHelper(cmd.Data);
    }

    internal ArrayList GetRadioDevices(bool getHidden)
    {
      DriverCommand cmd = MakeCommandWithHidden("GET_RADIO_DEVICES", getHidden);
      // only looking for sources stored in this room
      cmd.AddStaticParameter("storage", "INT", "1");
      return GetDevicesHelper(cmd);
    }

    /// <summary>
    /// When getHidden is false, no hidden parameter is added at all rather than hidden=0, so the
    /// driver's own default applies.
    /// </summary>
    private DriverCommand MakeCommandWithHidden(string commandName, bool getHidden)
    {
      DriverCommand cmd = new DriverCommand(commandName);
      if (getHidden)
      {
        // this tells the driver to also pull devices which are hidden
        cmd.AddStaticParameter("hidden", "INT", "1");
      }
      return cmd;
    }

    internal ArrayList GetLightDevices(bool getHidden)
    {
      // The lights, scenes, cameras and pools queries add only the optional hidden flag, with no
      // storage parameter.
      return GetDevicesHelper(MakeCommandWithHidden("GET_LIGHT_DEVICES", getHidden));
    }

    internal ArrayList GetLightScenes(bool getHidden)
    {
      return GetNamedIdHelper(MakeCommandWithHidden("GET_LIGHT_SCENES", getHidden));
    }

    internal ArrayList GetCameraDevices(bool getHidden)
    {
      return GetDevicesHelper(MakeCommandWithHidden("GET_CAMERA_DEVICES", getHidden));
    }

    internal ArrayList GetPoolDevices(bool getHidden)
    {
      return GetDevicesHelper(MakeCommandWithHidden("GET_POOL_DEVICES", getHidden));
    }

    internal ArrayList GetTVDevices(bool getHidden)
    {
      DriverCommand cmd = MakeCommandWithHidden("GET_TV_DEVICES", getHidden);
      // only looking for sources stored in this room
      cmd.AddStaticParameter("storage", "INT", "1");
      return GetDevicesHelper(cmd);
    }

    internal ArrayList GetMusicDevices(bool getHidden)
    {
      DriverCommand cmd = MakeCommandWithHidden("GET_MUSIC_DEVICES", getHidden);
      // only looking for sources stored in this room
      cmd.AddStaticParameter("storage", "INT", "1");
      // Passing cmd.Data sends the same request as the DriverCommand overload used by the other
      // getters.
      return GetDevicesHelper(cmd.Data);
    }

    internal ArrayList GetMovieDevices(bool getHidden)
    {
      DriverCommand cmd = MakeCommandWithHidden("GET_MOVIE_DEVICES", getHidden);
      // only looking for sources stored in this room
      cmd.AddStaticParameter("storage", "INT", "1");
      return GetDevicesHelper(cmd);
    }

    internal ArrayList GetWatchDevices(bool getHidden)
    {
      DriverCommand cmd = MakeCommandWithHidden("GET_WATCH_DEVICES", getHidden);
      // only looking for sources stored in this room
      cmd.AddStaticParameter("storage", "INT", "1");
      return GetDevicesHelper(cmd);
    }

    internal ArrayList GetListenDevices(bool getHidden)
    {
      DriverCommand cmd = MakeCommandWithHidden("GET_LISTEN_DEVICES", getHidden);
      // only looking for sources stored in this room
      cmd.AddStaticParameter("storage", "INT", "1");
      return GetDevicesHelper(cmd);
    }

    /// <summary>
    /// Accepts either kind of item kept in the order lists. A Device gives its ID, a NamedId gives
    /// its Id, and anything else, including null, gives 0.
    /// </summary>
    internal int GetId(object obj)
    {
      Device device = obj as Device;
      if (device != null)
      {
        return device.ID;
      }
      NamedId namedId = obj as NamedId;
      if (namedId != null)
      {
        return namedId.Id;
      }
      return 0;
    }

    /// <summary>
    /// Maps the menu name, matched exactly and case-sensitively, to the same set-order command its
    /// DeviceGroupList uses; for example, Video maps to SET_MOVIE_DEVICE_ORDER. An unknown name
    /// leaves cmd null, so the XML is still built but nothing is sent.
    /// </summary>
    internal void SetOrderedDeviceList(string menu, ArrayList visible, ArrayList hidden)
    {
      DriverCommand cmd = null;
      switch (menu)
      {
        case "Radio":
          cmd = new DriverCommand("SET_RADIO_DEVICE_ORDER"); break;
        case "Music":
          cmd = new DriverCommand("SET_MUSIC_DEVICE_ORDER"); break;
        case "TV":
          cmd = new DriverCommand("SET_TV_DEVICE_ORDER"); break;
        case "Video":
          cmd = new DriverCommand("SET_MOVIE_DEVICE_ORDER"); break;
        case "Lights":
          cmd = new DriverCommand("SET_LIGHT_DEVICE_ORDER"); break;
        case "Lighting Scenes":
          cmd = new DriverCommand("SET_LIGHT_SCENE_ORDER"); break;
        case "IP Cameras":
          cmd = new DriverCommand("SET_CAMERA_DEVICE_ORDER"); break;
        case "Pools":
          cmd = new DriverCommand("SET_POOL_DEVICE_ORDER"); break;
        case "Watch":
          cmd = new DriverCommand("SET_WATCH_DEVICE_ORDER"); break;
        case "Listen":
          cmd = new DriverCommand("SET_LISTEN_DEVICE_ORDER"); break;
      }

      // build the list
      System.IO.StringWriter sw = new System.IO.StringWriter();
      XmlTextWriter writer = new XmlTextWriter(sw);

      writer.WriteStartElement("devicedata");

      // Same numbering as DeviceGroupList.SetDeviceOrder: one sequence across the visible items,
      // then the hidden ones. For example, visible scenes 7 and 4 and hidden scene 9 get orders 1,
      // 2 and 3 with hidden flags 0, 0 and 1. A null list throws NullReferenceException in its
      // foreach.
      int order = 1;
      foreach (object obj in visible)
      {
        writer.WriteStartElement("device");
        writer.WriteElementString("deviceid", GetId(obj).ToString());
        writer.WriteElementString("order", order.ToString());
        writer.WriteElementString("hidden", "0");
        writer.WriteEndElement();
        order++;
      }
      foreach (object obj in hidden)
      {
        writer.WriteStartElement("device");
        writer.WriteElementString("deviceid", GetId(obj).ToString());
        writer.WriteElementString("order", order.ToString());
        writer.WriteElementString("hidden", "1");
        writer.WriteEndElement();
        order++;
      }

      writer.WriteEndElement();
      writer.Close();

      if (cmd != null)
      {
        cmd.AddStaticParameter("DEVICE_DATA_XML", "XML", sw.ToString());
        DataToDriver(cmd.Data);
      }
    }

    /// <summary>
    /// The media getters return null when the driver replies with nothing, but an empty list when
    /// the reply has no matching elements, so callers have to handle both cases.
    /// </summary>
    internal ArrayList GetBroadcastVideoMedia()
    {
      ArrayList result = null;

      DriverCommand cmd = new DriverCommand("GET_VIDEO_MEDIA");
      // The type parameter chooses the media kind: BROADCAST_VIDEO here and MOVIE in
      // GetStoredVideoMedia both go through GET_VIDEO_MEDIA.
      cmd.AddStaticParameter("type", "STRING", "BROADCAST_VIDEO");

      string xml = this.DataToDriverEx(cmd.Data);
      if (xml != null && xml != "")
      {
        result = new ArrayList();
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList nodes = doc.SelectNodes("//broadcast");
        foreach (XmlNode node in nodes)
        {
          BroadcastInfo video = new BroadcastInfo();
          video.FromXml(node);
          result.Add(video);
        }
      }

      return result;
    }

    /// <summary>
    /// Returns the cache that Driver_DataFromDevice fills. It is empty until CommandsControl has
    /// been read and replies have come in, and each read of CommandsControl replaces the list
    /// object.
    /// </summary>
    internal ArrayList GetRhapsodyMyPlaylist()
    {
      return m_rhapsodyMyPlaylists;
    }

    internal ArrayList GetBroadcastAudioMedia()
    {
      ArrayList result = null;

      DriverCommand cmd = new DriverCommand("GET_AUDIO_MEDIA");
      // Mirrors GetBroadcastVideoMedia, using the audio command and the BROADCAST_AUDIO type, and
      // reads the same broadcast elements.
      cmd.AddStaticParameter("type", "STRING", "BROADCAST_AUDIO");

      string xml = this.DataToDriverEx(cmd.Data);
      if (xml != null && xml != "")
      {
        result = new ArrayList();
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList nodes = doc.SelectNodes("//broadcast");
        foreach (XmlNode node in nodes)
        {
          BroadcastInfo audio = new BroadcastInfo();
          audio.FromXml(node);
          result.Add(audio);
        }
      }

      return result;
    }

    internal ArrayList GetStoredVideoMedia()
    {
      ArrayList result = null;

      DriverCommand cmd = new DriverCommand("GET_VIDEO_MEDIA");
      cmd.AddStaticParameter("type", "STRING", "MOVIE");

      string xml = this.DataToDriverEx(cmd.Data);
      if (xml != null && xml != "")
      {
        result = new ArrayList();
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList nodes = doc.SelectNodes("//movie");
        foreach (XmlNode node in nodes)
        {
          MovieInfo movie = new MovieInfo();
          movie.FromXml(node);
          result.Add(movie);
        }
      }

      return result;
    }

    internal ArrayList GetStoredAudioMedia()
    {
      ArrayList result = null;

      DriverCommand cmd = new DriverCommand("GET_AUDIO_MEDIA");
      // The ALBUM type returns album elements, and each one is read into an AlbumInfo.
      cmd.AddStaticParameter("type", "STRING", "ALBUM");

      string xml = this.DataToDriverEx(cmd.Data);
      if (xml != null && xml != "")
      {
        result = new ArrayList();
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList nodes = doc.SelectNodes("//album");
        foreach (XmlNode node in nodes)
        {
          AlbumInfo album = new AlbumInfo();
          album.FromXml(node);
          result.Add(album);
        }
      }

      return result;
    }

    /// <summary>
    /// Returns a typed list, unlike the other media getters, but keeps their rule of returning null
    /// for an empty reply. It reads lowercase playlist elements through the same GET_AUDIO_MEDIA
    /// command.
    /// </summary>
    internal List<PlaylistInfo> GetPlaylists()
    {
      List<PlaylistInfo> result = null;
      DriverCommand cmd = new DriverCommand("GET_AUDIO_MEDIA");
      cmd.AddStaticParameter("type", "STRING", "PLAYLIST");

      string xml = this.DataToDriverEx(cmd.Data);
      if (xml != null && xml != "")
      {
        result = new List<PlaylistInfo>();
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNodeList nodes = doc.SelectNodes("//playlist");
        foreach (XmlNode node in nodes)
        {
          PlaylistInfo playlist = new PlaylistInfo();
          playlist.FromXml(node);
          result.Add(playlist);
        }
      }

      return result;

    }

    internal void EnableDefaultVolume(bool enable)
    {
      DriverCommand cmd = new DriverCommand("SET_USE_DEFAULT_VOLUMES");
      // The flag is sent as 1 or 0 one-way, and no reply is read.
      cmd.AddStaticParameter("USE_DEFAULTS", "BOOL", (enable) ? "1" : "0");
      this.DataToDriver(cmd.Data);
    }

    /// <summary>
    /// Returns an object in every case where parsing succeeds; any value that is missing, or a
    /// wholly empty reply, keeps the defaults false, 0 and 0. UseDefaultVolumes counts as true only
    /// when its trimmed text is exactly True, so true or 1 read as false. Volume text that is not
    /// numeric throws FormatException.
    /// </summary>
    internal DefaultVolInfo GetDefaultVolumeInfo()
    {
      DefaultVolInfo defaultVols = new DefaultVolInfo();
      DriverCommand cmd = new DriverCommand("GET_DEFAULT_VOLUME_INFO");
      string xml = DataToDriverEx(cmd.Data);
      if (xml != null && xml != "")
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNode node = doc.SelectSingleNode("//UseDefaultVolumes");
        if (node != null)
        {
          if (node.InnerText.Trim() == "True")
          {
            defaultVols.UseDefaultVols = true;
          }
          else
          {
            defaultVols.UseDefaultVols = false;
          }
        }
        node = doc.SelectSingleNode("//DefaultAudioVolume");
        if (node != null)
        {
          defaultVols.DefaultAudioVolume = Convert.ToInt32(node.InnerText.Trim());
        }

        node = doc.SelectSingleNode("//DefaultVideoVolume");
        if (node != null)
        {
          defaultVols.DefaultVideoVolume = Convert.ToInt32(node.InnerText.Trim());
        }
      }

      return defaultVols;
    }

    internal void SetDefaultAudioVolume(int volume)
    {
      DriverCommand cmd = new DriverCommand("SET_DEFAULT_AUDIO_VOLUME");
      // The volume is sent as given; this method checks no range.
      cmd.AddStaticParameter("DEFAULT_VAL", "INTEGER", volume.ToString());
      DataToDriver(cmd.Data);
    }

    internal void SetDefaultVideoVolume(int volume)
    {
      DriverCommand cmd = new DriverCommand("SET_DEFAULT_VIDEO_VOLUME");
      cmd.AddStaticParameter("DEFAULT_VAL", "INTEGER", volume.ToString());
      DataToDriver(cmd.Data);
    }

    /// <summary>
    /// Returns the integer in the first mask element, or 0 when the reply is empty or has no mask.
    /// This means a stored mask of 0 looks the same as a missing one.
    /// </summary>
    internal int GetIRMask()
    {
      DriverCommand cmd = new DriverCommand("GET_IR_MASK");
      string xml = DataToDriverEx(cmd.Data);

      if (xml != null && xml != "")
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(xml);

        XmlNode node = doc.SelectSingleNode("//mask");
        if (node != null)
        {
          return Convert.ToInt32(node.InnerText.Trim());
        }
      }
      return 0;
    }

    internal void SetIRMask(int mask)
    {
      DriverCommand cmd = new DriverCommand("SET_IR_MASK");
      cmd.AddStaticParameter("mask", "INTEGER", mask.ToString());
      DataToDriver(cmd.Data);
    }

    internal bool IsRoomHidden()
    {
      DriverCommand cmd = new DriverCommand("IS_ROOM_HIDDEN");
      // The reply is compared as raw text, not parsed, so a null reply or any whitespace around 1
      // reads as not hidden.
      string xml = this.DataToDriverEx(cmd.Data);

      // Room is hidden if the driver responds with "1"
      return xml == "1";
    }

    internal void SetRoomHidden(bool hidden)
    {
      DriverCommand cmd = new DriverCommand("SET_HIDE_ROOM");
      cmd.AddStaticParameter("HIDDEN", "BOOL", (hidden) ? "1" : "0");
      this.DataToDriver(cmd.Data);
    }

    internal void SetTempHidden(bool hidden)
    {
      // Uses the same HIDDEN BOOL parameter as SetRoomHidden, only under a different command.
      DriverCommand cmd = new DriverCommand("SET_TEMP_HIDDEN");
      cmd.AddStaticParameter("HIDDEN", "BOOL", (hidden) ? "1" : "0");
      this.DataToDriver(cmd.Data);
    }

    internal bool IsTempHidden()
    {
      DriverCommand cmd = new DriverCommand("IS_TEMP_HIDDEN");
      // Unlike IsRoomHidden, this expects the exact element text; a null reply, added whitespace
      // or an attribute gives false.
      string xml = this.DataToDriverEx(cmd.Data);

      // Room is temporarily hidden if the driver responds with "1"
      return xml == "<temp_hidden>1</temp_hidden>";
    }

    /// <summary>
    /// CommandsControl replaces this field with a new list, and Driver_DataFromDevice appends to
    /// whichever list is current. A caller still holding an earlier reference keeps the old list.
    /// </summary>
    private ArrayList m_rhapsodyMyPlaylists = new ArrayList();
 
    // Devices
    private DeviceGroupList m_RadioDeviceList;
    private DeviceGroupList m_MusicDeviceList;
    private DeviceGroupList m_TVDeviceList;
    private DeviceGroupList m_VideoDeviceList;
    private DeviceGroupList m_LightsDeviceList;
    private DeviceGroupList m_LightingScenesList;
    private DeviceGroupList m_IPCameaDeviceList;
    private DeviceGroupList m_PoolDeviceList;
    private DeviceGroupList m_WatchDeviceList;
    private DeviceGroupList m_ListenDeviceList;
    /// <summary>
    /// Holds the ten groups above in constructor order and is handed out by AllDeviceLists.
    /// </summary>
    private ArrayList m_AllDeviceTypeList;
  }

  /// <summary>
  /// Plain holder filled by GetDefaultVolumeInfo; callers see these defaults wherever the driver
  /// reply lacks a value.
  /// </summary>
  public class DefaultVolInfo
  {
    public bool UseDefaultVols;
    public int DefaultAudioVolume;
    public int DefaultVideoVolume;

    public DefaultVolInfo()
    {
      UseDefaultVols = false;
      DefaultAudioVolume = 0;
      DefaultVideoVolume = 0;
    }
  }
}
