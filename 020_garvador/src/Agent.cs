/*
 * Bridges the update manager's user interface and its driver. Outgoing requests are built as
 * DriverCommand objects and sent either asynchronously with DataToDriver or synchronously with
 * DataToDriverEx. Status XML pushed back by the driver is parsed in OnDataFromDriver and raised as
 * typed events. DeviceStatus carries one parsed device_status message to DeviceStatusChanged
 * subscribers, and Version pairs a version string with its source so version lists can be shown
 * and chosen. Versions come first from the Updates web service, falling back to the driver with
 * the URL rewritten from its v2_0 to its v1_0 path, and the agent also opens MenuForm as a menu
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Quasario;
using Quasario.Common.Driver;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using log4net;

namespace garvador
{
  // ============================================================================
  // DeviceStatus - common status info associated with a CPU
  public class DeviceStatus
  {
    /// <summary>
    /// OnDataFromDriver fills each field only when its element is present in the message; absent
    /// ones keep their defaults of null strings, false and zero.
    /// </summary>
    public Quasario.Client.Device Device;
    public string State;
    public string Version;
    public string FailedInfo;
    public bool Online;
    public int ProgressTotal;
    public int ProgressCurrent;
    public string ValueInfo;
  }

  // ============================================================================
  // Version - version info bundled with the type
  public class Version
  {
    public string Number; // (e.g. 1.4.0.3324)
    public VersionType Type;

    /// <summary>
    /// Serves as the display text when a list of Version objects is bound to a list control; only
    /// the Usb type gets the " - USB" suffix, so Web and Unknown entries show the bare number.
    /// </summary>
    public override string ToString()
    {
      if( Type == VersionType.Usb )
        return String.Format("{0} - USB", Number);
      else
        return Number;
    }
  }

  // ============================================================================
  // Agent
  public class Agent : AgentBase, IMenuAgent
  {
    // Programming Note: All Client API and Device method calls
    //                   are Synchronized.  This means that the
    //                   UI Thread will wait for the IO Thread to
    //                   complete its duty in the previous case,
    //                   and vice-versa
    //
    // The Agent events run on the Logging Thread

    // Event handlers
    public event DeviceStatusChangedEventHandler DeviceStatusChanged;
    public event DownloadedPackagesChangedEventHandler DownloadedPackagesChanged;
    public event UpdatedPackagesChangedEventHandler UpdatedPackagesChanged;
    public event ControllerRestartingEventHandler ControllerRestarting;
    public event AgentStateChangedEventHandler AgentStateChanged;
    public event ReceivedInfoMessageEventHandler ReceivedInfoMessage;

    /// <summary>
    /// Holds the last state reported by an agent_state message; it starts as Idle and changes only
    /// when such a message is parsed.
    /// </summary>
    public AgentState m_agentState = AgentState.Idle;
    /// <summary>
    /// Never null after construction: it stays empty when the UpdateManager config section or its
    /// UpdatesURL key is absent.
    /// </summary>
    private string m_defaultURL = "";

    public Agent()
      :
      // UpdateManager = 116
      base( "116", "Update Manager", @"garvador" )
    {
      // NOTE: DO NOT CHANGE THE AGENT GUID
			
      // Retrieve the UpdateManager section of the application config file
      // This is where the general updates manager URL is stored - basically
      // an additional hard coded link for the user default to access
      NameValueCollection appSettings = (NameValueCollection)ConfigurationSettings.GetConfig("UpdateManager");
      // GetConfig returns null when the section is not defined in the configuration file, which
      // leaves the empty default in place.
      if( appSettings != null )
      {
        m_defaultURL = appSettings["UpdatesURL"];
        if( m_defaultURL == null )
          m_defaultURL = "";
      }
    }

    private string GetVersion1Url(string url)
    {
      // String.Replace swaps every /v2_0/ segment, so a URL without one passes through unchanged;
      // both the driver fallback in GetVersions and StartUpdate send the driver this rewritten
      // form.
      return url.Replace("/v2_0/", "/v1_0/");
    }

    // Driver messages will be received here on a lower priority thread
    public override void OnDataFromDriver( string xml )
    {
      // Any exception from parsing, from a missing required node or from a subscriber's handler
      // lands in the catch below and is only logged, so one malformed message does not stop later
      // ones.
      try
      {
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps the document from fetching external resources while it loads
        // driver text.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml( xml );
        // The // queries match the first element of that name anywhere in the document, so nesting
        // does not matter; the status text picks the message kind, and kinds not listed below are
        // ignored.
        XmlNode typeNode = xmlDoc.SelectSingleNode( "//status" );

        if( typeNode != null )
        {
          switch( typeNode.InnerText )
          {
            case "device_status" :
              {
                XmlNode deviceNode = xmlDoc.SelectSingleNode("//deviceid");
                if( deviceNode != null )
                {
                  // A non-numeric id throws and is logged by the outer catch; an id with no
                  // matching device drops the message without raising an event.
                  int deviceID = int.Parse(deviceNode.InnerText);

                  // Locate Device (ControlProjectItem)
                  Quasario.Client.Device dev = C4System.Instance.ItemManager.DeviceFromID(deviceID);
                  if( dev != null )
                  {
                    // Create new device status object
                    DeviceStatus status = new DeviceStatus();
                    status.Device = dev;

                    // Status
                    XmlNode stateNode = xmlDoc.SelectSingleNode("//devicestate");
                    if( stateNode != null )
                      status.State = stateNode.InnerText;

                    // Failed info
                    XmlNode failedNode = xmlDoc.SelectSingleNode("//failedinfo");
                    if( failedNode != null )
                      status.FailedInfo = failedNode.InnerText;

                    // Version
                    XmlNode versionNode = xmlDoc.SelectSingleNode("//version");
                    if( versionNode != null )
                      status.Version = versionNode.InnerText;

                    // Online State
                    XmlNode onlineNode = xmlDoc.SelectSingleNode("//online");
                    if( onlineNode != null )
                      status.Online = (onlineNode.InnerText == "1" ? true : false);

                    // Total
                    XmlNode totalNode = xmlDoc.SelectSingleNode("//total");
                    if( totalNode != null )
                      status.ProgressTotal = int.Parse(totalNode.InnerText);

                    // Updated
                    XmlNode updatedNode = xmlDoc.SelectSingleNode("//updated");
                    if( updatedNode != null )
                      status.ProgressCurrent = int.Parse(updatedNode.InnerText);

                    // Value Info
                    XmlNode valueinfoNode = xmlDoc.SelectSingleNode("//valueinfo");
                    if( valueinfoNode != null )
                      status.ValueInfo = valueinfoNode.InnerText;

                    // Send the event
                    if( DeviceStatusChanged != null )
                      DeviceStatusChanged(status);
                  }
                }
              }
              break;

            case "agent_state" :
              {
                XmlNode stateNode = xmlDoc.SelectSingleNode("//state");
                if( stateNode != null )
                {
                  try
                  {
                    // The cast does not check the number against the AgentState members, so any
                    // integer is stored; non-numeric text is swallowed by the inner catch, keeping
                    // the previous state and raising no event.
                    m_agentState = (AgentState)(int.Parse(stateNode.InnerText));
                    if( AgentStateChanged != null )
                      AgentStateChanged(m_agentState);
                  }
                  catch(Exception)
                  {
                  }
                }
              }
              break;

            case "downloaded_packages" :
              {
                XmlNode totalNode = xmlDoc.SelectSingleNode("//total");
                // Unlike device_status, these elements are required: if total or downloaded is
                // absent, the lookup returns null, the parse throws into the outer catch, and
                // DownloadedPackagesChanged is not raised.
                int total = int.Parse(totalNode.InnerText);

                XmlNode downloadedNode = xmlDoc.SelectSingleNode("//downloaded");
                int downloaded = int.Parse(downloadedNode.InnerText);

                if( DownloadedPackagesChanged != null )
                  DownloadedPackagesChanged(total, downloaded);
              }
              break;

            case "updated_packages" :
              {
                XmlNode totalNode = xmlDoc.SelectSingleNode("//total");
                // Same rule as downloaded_packages: total and updated must both be present and
                // numeric, or the message is only logged.
                int total = int.Parse(totalNode.InnerText);

                XmlNode updatedNode = xmlDoc.SelectSingleNode("//updated");
                int updated = int.Parse(updatedNode.InnerText);

                if( UpdatedPackagesChanged != null )
                  UpdatedPackagesChanged(total, updated);
              }
              break;

            case "info_message" :
              {
                XmlNode messageNode = xmlDoc.SelectSingleNode("//message");
                if( messageNode != null )
                {
                  string message = messageNode.InnerText;

                  if( ReceivedInfoMessage != null )
                    ReceivedInfoMessage(message);
                }
              }
              break;

            case "updating_director" :
              {
                // Subscribers are told first, then the system-wide UpdatingController internal
                // message is sent whether or not anyone subscribes.
                if( ControllerRestarting != null )
                  ControllerRestarting();
                C4System.Instance.SendInternalMessage("UpdatingController", null);
              }
              break;
          }
        }
      }
      catch( Exception e )
      {
        log.Error("Error parsing data from driver", e);
      }
    }

    public string DefaultURL
    {
      get { return m_defaultURL; }
    }

    /// <summary>
    /// Blocks until the driver answers; only the exact reply 1 yields true, so null, empty or any
    /// other text gives false.
    /// </summary>
    public bool IsWin32()
    {
      // Builder Command
      DriverCommand cmd = new DriverCommand("GET_IS_WIN32");

      // Direct Synchronous Driver - IO Thread Wait
      string result = DataToDriverEx(cmd.Data);
      if( result == "1" )
        return true;

      return false;
    }

    /// <summary>
    /// Asynchronous: it returns at once and hands back no result.
    /// </summary>
    public void GetAgentState()
    {
      // Builder Command
      DriverCommand cmd = new DriverCommand("GET_AGENT_STATE");

      // Direct Asynchronous Driver
      DataToDriver(cmd.Data);
    }

    /// <summary>
    /// Also asynchronous; nothing is returned to the caller.
    /// </summary>
    public void GetDevicesStatus()
    {
      // Builder Command
      DriverCommand cmd = new DriverCommand("GET_DEVICES_STATUS");

      // Direct Asynchronous Driver
      DataToDriver(cmd.Data);
    }

    public void GetAgentStatus()
    {
      // Builder Command
      DriverCommand cmd = new DriverCommand("GET_AGENT_STATUS");

      // Direct Asynchronous Driver
      DataToDriver(cmd.Data);
    }

    /// <summary>
    /// A non-empty LICENSE_URL vault value wins outright; otherwise the URL is derived from
    /// updateUrl's scheme and host, and an empty string means none could be derived.
    /// </summary>
    public string GetLicenseUrl(string updateUrl)
    {
      string licenseUrl = C4System.Instance.Controller.GetDataFromVault("LICENSE_URL");
      if( !String.IsNullOrEmpty(licenseUrl) )
        return licenseUrl;
			
      if( String.IsNullOrEmpty(updateUrl) )
        return "";

      // Find the first instance of ://
      int index = updateUrl.IndexOf("://");
      if( index < 0 )
        return "";

      // This will find the second instance of /
      index = updateUrl.IndexOf("/", index+3);
      if( index < 0 )
        return "";

      // Substitute in the production services URL
      string tempUrl = updateUrl.Substring(0, index) + "/Security/v1_0/Licensing.asmx?wsdl";
      tempUrl = tempUrl.Replace("http://", "https://");
						
      return tempUrl;
    }

    /// <summary>
    /// Always returns a list, never null: any failure, such as an unreachable service or a bad URL,
    /// is logged and yields an empty list.
    /// </summary>
    private ArrayList GetVersionsFromWebService(string url)
    {
      // Create new array for holding version objects
      ArrayList versions = new ArrayList();

      // Now the web service
      Updates up = new Updates();
      try
      {
        up.Url = url;
        // The request identifies the controller by its common name and its current system version.
        string[] vers = up.GetAuthorizedVersions(C4System.Instance.Controller.GetCommonName(), C4System.Instance.Controller.GetSystemVersion(), false);
        // Inserting each entry at index 0 reverses the service's order, so the last version
        // returned comes first and is the one a bound list preselects.
        foreach( string ver in vers )
        {
          Version version = new Version();
          version.Type = VersionType.Web;
          version.Number = ver;

          // Add to front of list
          versions.Insert(0, version);
        }
      }
      catch( Exception ex )
      {
        log.Error("Unable to obtain authorized version info from web service", ex);
      }

      return versions;
    }

    /// <summary>
    /// Returns the web service versions when there are any. Otherwise it reports that through
    /// ReceivedInfoMessage and asks the driver synchronously with the v1_0 form of the URL. The
    /// list is empty, not null, when both sources give nothing, and every outcome is also announced
    /// as an info message.
    /// </summary>
    public ArrayList GetVersions(string url)
    {
      // Create new array for holding version objects
      ArrayList versions = new ArrayList();

      // Use the web service first
      versions = GetVersionsFromWebService(url);
      // An empty list from the web service is what selects the driver fallback.
      if( versions == null || versions.Count == 0 )
      {
        if( ReceivedInfoMessage != null )
          ReceivedInfoMessage("Error: This system has not been registered on http://my.registration.example and can not be updated to 2.0 or this system does not have a valid 2.0 Update license");

        // Builder Command
        DriverCommand cmd = new DriverCommand("GET_VERSIONS");
        cmd.AddStaticParameter("URL", "STRING", GetVersion1Url(url));

        // Direct Synchronous Driver - IO Thread Wait
        string result = DataToDriverEx(cmd.Data);
        // A null or empty reply from the driver counts as failure and leaves the list empty.
        if( (result != null) && (result != String.Empty) )
        {
          VersionType verType = VersionType.Unknown;

          // Create XML doc from passed in XML text
          XmlDocument xmlDoc = new XmlDocument();
          xmlDoc.XmlResolver = null;
          xmlDoc.LoadXml( result );

          // One type element applies to every version in the reply; text other than USB or WEB, or
          // no element at all, leaves them Unknown.
          XmlNode typeNode = xmlDoc.SelectSingleNode( "//type" );
          if( typeNode != null )
          {
            if( typeNode.InnerText == "USB" )
              verType = VersionType.Usb;
            else if( typeNode.InnerText == "WEB" )
              verType = VersionType.Web;
          }

          // Driver versions keep their document order, unlike the reversed web service list.
          foreach( XmlNode versionNode in xmlDoc.SelectNodes("//version") )
          {
            string num = versionNode.InnerText;

            Version version = new Version();
            version.Type = verType;
            version.Number = num;

            // Add to list
            versions.Add(version);
          }

          if( ReceivedInfoMessage != null )
            ReceivedInfoMessage("Successfully obtained version information from controller");
        }
        else
        {
          if( ReceivedInfoMessage != null )
            ReceivedInfoMessage("Error acquiring version information from controller");
        }
      }
      else
      {
        if( ReceivedInfoMessage != null )
          ReceivedInfoMessage("Successfully obtained version information from web service");
      }

      return versions;
    }

    /// <summary>
    /// Asynchronous; version is the chosen Number string, emailAddress is empty when no
    /// notification is wanted, and the URL goes to the driver in its v1_0 form.
    /// </summary>
    public void StartUpdate(string url, string version, string emailAddress)
    {
      // Builder Command
      DriverCommand cmd = new DriverCommand("START_UPDATE");
      cmd.AddStaticParameter("URL", "STRING", GetVersion1Url(url));
      cmd.AddStaticParameter("VERSION", "STRING", version);
      cmd.AddStaticParameter("EMAIL", "STRING", emailAddress);

      // Direct Asynchronous Driver
      DataToDriver(cmd.Data);
    }

    public void CancelPendingUpdates()
    {
      // Builder Command
      DriverCommand cmd = new DriverCommand("CANCEL_PENDING_UPDATE");

      // Direct Asynchronous Driver
      DataToDriver(cmd.Data);
    }

    public override string SmallImage
    {
      get { return @"devices_sm\c4.gif"; }
    }

    public override string LargeImage
    {
      get { return @"devices_sm\c4.gif"; }
    }

    /// <summary>
    /// Always false, and CreateControl always returns null, so the Designer gets no custom control
    /// from this agent.
    /// </summary>
    public override bool HasControl( DriverControlType controlType )
    {
      bool isControl = false;
      // No custom controls for Designer
      return isControl;
    }

    public override Control CreateControl( DriverControlType controlType )
    {
      Control newControl = null;
      // No custom controls for Designer
      return newControl;
    }

    public string MenuText
    {
      get { return "Update Manager..."; }
    }

    public bool Modeless
    {
      get{ return false; }
    }

    /// <summary>
    /// Each read builds a new MenuForm bound to this agent, so the caller owns the instance it
    /// receives.
    /// </summary>
    public Form MenuForm
    {
      get { return new MenuForm(this); }
    }

    // Log: static log object to perform logging.
    private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

  }
}
