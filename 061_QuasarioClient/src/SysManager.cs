using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;

using log4net;

namespace Quasario.Client
{

public class SysManager
{  
	// Static Fields
	private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
    public SysmanVersion Version = null;

	// Instance Fields
	private TcpClient m_tcpClient = null;
	private Stream m_stream = null;
	private byte[] m_readBytes = null;
	private string m_ipAddress;
	private int m_port;
	private bool m_useSsl = false;
	private AutoResetEvent m_resultEvent = new AutoResetEvent( false );
	public enum DeviceTypes {
	    Unknown,
	    MC,
	    SP,
	    HTC,
	    TP,
	    MT,
	    MT2,
	    ZP,
	    HC200,
	    HC300,
	    HC500,
	    HC1000,
	    TP2,
	    Z7,
	    Z7P,
	    LG200,
	    HC1000V2,
	    IOX,
		C57,
		EC100,
		HC200V2,
		HC300V2,
		Quasario_EA1,
		Quasario_EA2,
		Quasario_EA3,
		MP68,
		PC_FINDER,
		SW6,
		IR6,
		SCHlock_600SE,
		SCHlock_600SE_L,
		SCHlock_600SE_R,
		SCHlock_600C,
    }
	public DeviceTypes DeviceType = DeviceTypes.Unknown;
	private string m_delimeter = "OK\n";
	private StringBuilder m_result = new StringBuilder();
	
	// Events
	public event SysmanFeedbackEventHandler Feedback;
	
	// Interface Classes
	public class Server
	{
		public string Name;
		public string State;
		public Server()
		{
		}
	}
	
	public class Package
	{
	    public string Name;
	    public string Version;
	    public string Description;
	    public string Status;
	    public Package()
	    {
	    }
	}
	
	public class NetStatus
	{
	    public string Hostname;
	    public string Domain;
	    public string NameserverType;
	    public string NameServer1;
	    public string NameServer2;
	    public string NameServer3;
	    public string NTPServer;
	    public NetStatus()
	    {
	    }
	}
	
	public class Interface
	{
	    public string Name;
	    public bool Enabled;
	    public string Type;
	    public string Address;
	    public string Netmask;
	    public string Gateway;
	    public bool Connected;
	    public string MAC;
	    public Interface()
	    {
	    }
	}
	
	public class AccessPoint
	{
		public string SSID;
		public string Type;
        public bool IsKeyASCII;
        private string m_key;
        public string Key
        {
            get { return m_key; }
            set
            {
                if (value != null)
                {
                    if (value.StartsWith("s:"))
                    {
                        IsKeyASCII = true;
                        m_key = value.Substring(2);
                    }
                    else
                    {
                        IsKeyASCII = false;
                        m_key = value.Replace("-", "");
                        m_key = m_key.Replace(":", "");
                    }
                }
                else
                {
                    m_key = "";
                    IsKeyASCII = false;
                }
            }
        }
		public AccessPoint()
		{
		}
	}
	
	// Instance Constructors
	public SysManager()
	{
	}
	
	// Public Instance Methods
	public bool Connect( string ipAddress, int port )
	{
	    return Connect( ipAddress, port, false );
	}

    public bool Connect(string ipAddress, int port, bool useSsl)
    {
        try
        {
            m_ipAddress = ipAddress;
            m_port = port;
            m_useSsl = useSsl;
            m_resultEvent.Reset();
            m_tcpClient = new TcpClient(ipAddress, port);
            m_readBytes = new byte[m_tcpClient.ReceiveBufferSize];
            if (useSsl)
            {
                m_stream = new SslStream(m_tcpClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateRemoteCertificate));
                (m_stream as SslStream).AuthenticateAsClient(ipAddress);
            }
            else
            {
                m_stream = m_tcpClient.GetStream();
            }
            ReadSocket();
        }
        catch (Exception e)
        {
            log.Error(String.Format("Error connecting to sysman at {0}:{1}", ipAddress, port), e);
            CleanupConnection();
            return false;
        }
        return true;
    }
	
	public bool ValidateRemoteCertificate( Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors ) 
	{
        return sslPolicyErrors == SslPolicyErrors.None; 
	}
	
	public void Close()
	{
	    try
	    {
	        if (m_stream != null)
	        {
		        byte[] bytes = Encoding.UTF8.GetBytes( "QUIT\n" );
			    m_stream.Write( bytes, 0, bytes.Length );
			}
            CleanupConnection();
		}
		catch (Exception)
		{
		}
	}

    private void CleanupConnection()
    {
        lock (this)
        {
 	        if (m_tcpClient != null)
            {
                if (m_stream != null) m_stream.Close();
                m_stream = null;
                m_tcpClient.Close();
                m_tcpClient = null;
            }
         }
    }
	// Private Instance Methods
	private void ReadSocket()
	{
	    if ( m_stream != null )
	    {
	        try
	        {
				m_stream.BeginRead( m_readBytes, 0, m_readBytes.Length, new AsyncCallback( ReadCallback ), null );
			}
			catch (Exception e)
            {
                log.Error("Error reading socket stream", e);
                CleanupConnection();
			}
		}
	}

	private void ReadCallback(IAsyncResult Result)
	{
	    if ( m_stream == null || ! m_stream.CanRead )
	    {
	        return;
	    }
		int dataRead = 0;
		try
        {
            dataRead = m_stream.EndRead(Result);
        }
        catch (IOException e)
        {
            log.Error("Error reading socket stream", e);
            m_stream = null;
            m_resultEvent.Set();
            CleanupConnection();
            return;
        }
		if ( dataRead > 0 )
		{
			string dataReceived = Encoding.UTF8.GetString( m_readBytes, 0, dataRead );
			m_result.Append( dataReceived );
			if ( Feedback != null )
			{
				Feedback( dataReceived );
			}
			if ( m_result.ToString().EndsWith( m_delimeter ) )
			{
				m_resultEvent.Set();
			}
		}
		else
		{
			m_stream = null;
			m_resultEvent.Set();
			CleanupConnection();
		}
		ReadSocket();
	}
	
	private string SendCommand( string command )
	{
	    return SendCommand( command, 15000 );
	}
	
	private string SendCommand( string command, int timeout )
	{
		string result;
		lock (this)
		{
		    result = null;
		    try
		    {
		        byte[] sendBytes = Encoding.UTF8.GetBytes( String.Format( "{0}\n", command )  );
	            if ( m_stream != null )
	            {
			        m_stream.Write( sendBytes, 0, sendBytes.Length );
			        m_resultEvent.WaitOne( timeout, false );
			        result = m_result.ToString();
					if ( result.EndsWith( m_delimeter ) )
					{
						result = result.Remove( result.Length - m_delimeter.Length, m_delimeter.Length );
					}
				    result = result.Trim();
				    m_result = new StringBuilder();
				}
			}
		    catch (Exception)
		    {
		        result = null;
		    }
		}
		return result;
	}

	private static string EscapeShellArgument( string value )
	{
	    if ( value == null )
	    {
	        return null;
	    }
	    return value.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ).Replace( "$", "\\$" ).Replace( "`", "\\`" ).Replace( "\r", "" ).Replace( "\n", "" );
	}

	public ArrayList Servers
	{
	
		get
		{
			ArrayList servers = new ArrayList();
			string result = SendCommand( "status" );
			if ( ! String.IsNullOrEmpty( result ) )
			{
				MatchCollection serverMatches = Regex.Matches( result, "(?<Name>.?[^\\s]+)\\s+(?<State>.?[^\\n]+)", RegexOptions.Multiline );
				foreach (Match serverMatch in serverMatches)
				{
					String name = serverMatch.Groups["Name"].Value;
					String state = serverMatch.Groups["State"].Value;
					if ( name != "NAME" )
					{
					    Server server = new Server();
					    server.Name = name;
					    server.State = state;
					    servers.Add( server );
					}
				}
			}
			return servers;
		}
	}
	
	public ArrayList Packages
	{
	
		get
		{
			ArrayList packages = new ArrayList();
			string result = SendCommand( "version" );
			if ( ! String.IsNullOrEmpty( result ) )
			{
				MatchCollection packageMatches = Regex.Matches( result, "^(?<Status>i.?[^\\s]+)\\s+(?<Name>.?[^\\s]+)\\s+(?<Version>.?[^\\s]+)\\s+(?<Description>.?[^\\n]+)", RegexOptions.Multiline );
				foreach (Match packageMatch in packageMatches)
				{
					String name = packageMatch.Groups["Name"].Value;
					String version = packageMatch.Groups["Version"].Value;
					String description = packageMatch.Groups["Description"].Value;
					String status = packageMatch.Groups["Status"].Value;
					if ( name != "NAME" )
					{
					    Package package = new Package();
					    package.Name = name;
					    package.Version = version;
					    package.Description = description;
					    package.Status = status;
					    packages.Add( package );
					    if ( name.StartsWith( "kernel-modules-" ) )
					    {
					        string device = name.Substring( "kernel-modules-".Length );
					        switch (device)
					        {
					            case "pumba":
					                DeviceType = DeviceTypes.MC;
					                break;
					            case "polly":
					                DeviceType = DeviceTypes.SP;
					                break;
					            case "merlin":
					                DeviceType = DeviceTypes.HTC;
					                break;
					            case "tatung":
					                DeviceType = DeviceTypes.TP;
					                break;
					            case "yoda":
					                DeviceType = DeviceTypes.MT;
					                break;
					            case "yoda2":
					                DeviceType = DeviceTypes.MT2;
					                break;
					            case "z10":
					                DeviceType = DeviceTypes.ZP;
					                break;
					            case "cougar":
					                DeviceType = DeviceTypes.HC200;
					                break;
					            case "cougarv2":
					                DeviceType = DeviceTypes.HC200V2;
					                break;
					            case "wolverine":
					                DeviceType = DeviceTypes.HC300;
					                break;
					            case "wolverinev2":
					                DeviceType = DeviceTypes.HC300V2;
					                break;
					            case "bengal":
					                DeviceType = DeviceTypes.HC500;
					                break;
					            case "bradley":
					                DeviceType = DeviceTypes.HC1000;
					                break;
					            case "tx3000":
					                DeviceType = DeviceTypes.TP2;
					                break;
					            case "tx3000-hres":
					                DeviceType = DeviceTypes.TP2;
					                break;
					            case "z7":
					                DeviceType = DeviceTypes.Z7;
					                break;
					            case "z7p":
					                DeviceType = DeviceTypes.Z7P;
					                break;
					            case "implant":
					                DeviceType = DeviceTypes.LG200;
					                break;
					            case "abrams":
					                DeviceType = DeviceTypes.HC1000V2;
					                break;
					            case "hammer":
					                DeviceType = DeviceTypes.IOX;
					                break;
					            case "badger":
					                DeviceType = DeviceTypes.C57;
					                break;
					            case "viper":
					                DeviceType = DeviceTypes.EC100;
					                break;
					            default:
					                DeviceType = DeviceTypes.Unknown;
					                break;
					        }
					    }
					    if (Version == null && name == "sysman")
					    {
					        Version = new SysmanVersion(package.Version);
					    }

						if ( name == "system-version" )
					    {
					        Version = new SysmanVersion(package.Version);
					    }
					}
				}
			}
			return packages;
		}
	}
	
	public void EnableServer( string name )
	{
	    string result = SendCommand( String.Format( "enable {0}", name ) );
	}
	
	public void DisableServer( string name )
	{
	    string result = SendCommand( String.Format( "disable {0}", name ) );
	}
	
	public void UpdateSourcesList( string url )
	{
	    if (Version == null)
	    {
	        ArrayList packages = Packages;
	    }
	    string saveDelimeter = m_delimeter;
	    m_delimeter = "sysman.d# ";
		string result = SendCommand( "ducati900ss", 5000 );
		if ( ! String.IsNullOrEmpty( result ) )
		{
			if ( result.IndexOf( "Invalid command" ) > -1 )
			{
				result = SendCommand( "ducati996" );
			}
		    switch (DeviceType)
		    {
		        case DeviceTypes.HTC:
				    result = SendCommand( "rm /etc/apt/sources.list", -1 );
					result = SendCommand( String.Format( "echo \"deb {0} merlin/\" > /etc/apt/sources.list", EscapeShellArgument( url ) ), -1 );
					break;
		        case DeviceTypes.MC:
				    result = SendCommand( "rm /etc/apt/sources.list", -1 );
					result = SendCommand( String.Format( "echo \"deb {0} pumba/\" > /etc/apt/sources.list", EscapeShellArgument( url ) ), -1 );
			        break;
			}
			m_delimeter = saveDelimeter;
			result = SendCommand( "exit", -1 );
		}
	}
	
	public bool CheckForKernelUpdate()
	{
	    bool result = false;
	    ArrayList packages = Packages;
	    foreach ( Package package in packages )
	    {
	        if ( package.Name == "kernel-pumba" )
	        {
	            int index = package.Version.IndexOf("2.4.21.145");
	            if ( index == -1 )
	            {
	                result = true;
	                break;
	            }
	        }
	    }

	    return result;
	}
	
	public void UpdateKernel()
	{
	    if ( CheckForKernelUpdate() )
	    {
		    string saveDelimeter = m_delimeter;
		    m_delimeter = "sysman.d# ";
			string result = SendCommand( "ducati900ss", 5000 );
			if ( ! String.IsNullOrEmpty( result ) )
			{
				if ( result.IndexOf( "Invalid command" ) > -1 )
				{
					result = SendCommand( "ducati996" );
				}
				result = SendCommand( "apt-get clean" );
				result = SendCommand( "apt-get update" );
				result = SendCommand( "apt-get install kernel-pumba kernel-modules-pumba" );
				m_delimeter = saveDelimeter;
				result = SendCommand( "exit", -1 );
				Reboot();
			}
        }
	}
	
	public bool Update()
	{
	    string result;
	    bool ableToReboot = false;
	    if (Version == null)
	    {
	        ArrayList packages = Packages;
	    }
	    string saveDelimeter = m_delimeter;
	    m_delimeter = "sysman.d# ";
		result = SendCommand( "ducati900ss", 5000 );
		if ( ! String.IsNullOrEmpty( result ) )
		{
			if ( result.IndexOf( "Invalid command" ) > -1 )
			{
				result = SendCommand( "ducati996" );
			}
		}
	    result = SendCommand( "apt-get update", -1 );
	    switch (DeviceType)
	    {
            case DeviceTypes.HTC:
	            result = SendCommand( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f sysman cramfs-merlin", -1 );
	            break;
            case DeviceTypes.SP:
	            result = SendCommand( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f sysman cramfs-polly", -1 );
	            break;
            case DeviceTypes.MC:
	            result = SendCommand( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f sysman", -1 );
	            break;
            case DeviceTypes.ZP:
	            result = SendCommand( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f sysman", -1 );
	            break;
            case DeviceTypes.MT:
	            result = SendCommand( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f sysman cramfs-yoda", -1 );
	            break;
            default:
	            result = SendCommand( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f sysman", -1 );
	            break;
		}
	    
	    m_delimeter = saveDelimeter;
	    result = SendCommand( "exit", -1 );
		Close();
		bool connected = Connect( m_ipAddress, m_port, m_useSsl );
		if ( ! connected )
		{
		    log.Error( "Error connecting to sysman after updating sysman" );
		    return false;
		}
	    result = SendCommand( "oldupdate", -1 );
		if ( ! String.IsNullOrEmpty( result ) )
		{
		    if ( result.IndexOf( "REBOOTING" ) > -1 )
		    {
		        ableToReboot = true;
		    }
		}
		
		return ableToReboot;
	}
	
	public bool ValidateAndRepair()
	{
	    bool repaired = false;
	    ArrayList packages = Packages;
	    ArrayList brokenPackages = new ArrayList();
	    foreach ( Package package in packages )
	    {
	        if ( package.Status != "ii" )
	        {
	            brokenPackages.Add( package );
	        }
	    }
	    if (brokenPackages.Count > 0)
	    {
		    string saveDelimeter = m_delimeter;
		    m_delimeter = "sysman.d# ";
			string result = SendCommand( "ducati900ss", 5000 );
			if ( ! String.IsNullOrEmpty( result ) )
			{
				if ( result.IndexOf( "Invalid command" ) > -1 )
				{
					result = SendCommand( "ducati996" );
				}
			}
			bool updateDpkg = false;
		    foreach ( Package package in brokenPackages )
		    {
		        if (package.Status == "iF")
		        {
		            string command;
			        command = String.Format( "dpkg --purge --force-all {0}", package.Name );
				    result = SendCommand( command, -1 );
				    result = SendCommand( "apt-get update" );
			        command = String.Format( "apt-get install -o DPkg::Options::=--force-all --purge --yes -f {0}", package.Name );	
				    result = SendCommand( command, -1 );
		        }
		        else if (package.Status == "iU" || package.Status == "iHR")
		        {
		            updateDpkg = true;
		        }
		    }
		    if (updateDpkg)
		    {
		        result = SendCommand( "dpkg --configure --force-confold -a", -1 );
		    }
		    m_delimeter = saveDelimeter;
			result = SendCommand( "exit", -1 );
			repaired = Update();
		}
		return repaired;
	}
	
	public bool CheckTatungDiskSpace()
	{
	    bool repaired = false;
	    if (Version == null)
	    {
	        ArrayList packages = Packages;
	    }
	    if (DeviceType == DeviceTypes.ZP)
	    {
	        string saveDelimeter = m_delimeter;
	        m_delimeter = "sysman.d# ";
			string result = SendCommand( "ducati900ss", 5000 );
			if ( ! String.IsNullOrEmpty( result ) )
			{
				if ( result.IndexOf( "Invalid command" ) > -1 )
				{
					result = SendCommand( "ducati996" );
				}
			}
			result = SendCommand( "df -h | grep /dev/hda1", -1 );
			if ( ! String.IsNullOrEmpty( result ) )
			{
			    if ( Regex.IsMatch( result, "/dev/hda1\\s+\\S+\\s+4\\.1M", RegexOptions.Multiline ) )
			    {
				    result = SendCommand( "sed -i s/\\\\/sbin\\\\/fsck.ext3/\\\\/usr\\\\/sbin\\\\/fsck.ext3/ /etc/init.d/rcS", -1 );
			        repaired = true;
			    }
			}
			m_delimeter = saveDelimeter;
			result = SendCommand( "exit", -1 );
			if ( repaired )
			{
			    Reboot();
			}
		}
		return repaired;
	}
	
	public StringCollection Timezones
	{
	
		get
		{
			StringCollection timezones = new StringCollection();
			string result = SendCommand( "timezones" );
			if ( ! String.IsNullOrEmpty( result ) )
			{
				MatchCollection timezoneMatches = Regex.Matches( result, "(?<Zone>.?[^\\n]+)", RegexOptions.Multiline );
				foreach (Match timezoneMatch in timezoneMatches)
				{
					timezones.Add( timezoneMatch.Value );
				}
			}
			return timezones;
		}
	}
	
	public string Timezone
	{
	
		get
		{
			string timezone = SendCommand( "timezone" );
			return timezone;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "timezone {0}", value ) );
		}
	}
	
	public DateTime Date
	{
	
		get
		{
			DateTime dateTime = DateTime.MinValue;
			try
			{
				string result = SendCommand( "date" );
				if ( !String.IsNullOrEmpty( result ) )
				{
					IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
					dateTime = DateTime.Parse( result, culture );
				}
			}
			catch (Exception e)
			{
			    log.Error( "Error parsing date from sysman", e );
			}
			return dateTime;
		}
		set
		{
		    
		    string result = SendCommand( String.Format( "date {0}", value.ToString( "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture ) ) );
		}
	}

	public DateTime Time
	{
	
		get
		{
			DateTime dateTime = DateTime.MinValue;
			try
			{
				string result = SendCommand( "time" );
				if ( !String.IsNullOrEmpty( result ) )
				{
					IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
					dateTime = DateTime.Parse( result, culture );
				}
			}
			catch (Exception e)
			{
			    log.Error( "Error parsing time from sysman", e );
			}
			return dateTime;
		}
		set
		{
		    
		    string result = SendCommand( String.Format( "time {0}", value.ToString( "HH:mm:ss" ) ) );
		}
	}
	
	public string Hostname
	{
	
		get
		{
			string hostname = SendCommand( "net hostname" );
			return hostname;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net hostname {0}", value.Length > 0 ? value : "nul" ) );
		}
	}

	public string FullHostname
	{
	
		get
		{
		    NetStatus status = NetworkStatus;
			return status.Hostname;
		}
	}
	public string Domain
	{
	
		get
		{
			string domain = SendCommand( "net domain" );
			return domain;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net domain {0}", value.Length > 0 ? value : "nul" ) );
		}
	}

	public bool HasEthernet
	{
	
		get
		{
			string result = SendCommand( "net iface" );
			if ( !String.IsNullOrEmpty( result ) )
			{
				if ( Regex.IsMatch( result, ".*?eth0.*" ) )
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool HasWireless
	{
	
		get
		{
			string result = SendCommand( "net iface" );
			if ( !String.IsNullOrEmpty( result ) )
			{
				if ( Regex.IsMatch( result, ".*?wlan0.*" ) )
				{
					return true;
				}
			}
			return false;
		}
	}

	public string NameserverType
	{
	
		get
		{
			string nameserverType = SendCommand( "net nstype" );
			return nameserverType;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net nstype {0}", value ) );
		}
	}

	public string Nameserver1
	{
	
		get
		{
			string nameserver1 = SendCommand( "net nameserver1" );
			return nameserver1;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net nameserver1 {0}", value.Length > 0 ? value : "nul" ) );
		}
	}

	public string Nameserver2
	{
	
		get
		{
			string nameserver2 = SendCommand( "net nameserver2" );
			return nameserver2;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net nameserver2 {0}", value.Length > 0 ? value : "nul" ) );
		}
	}

	public string Nameserver3
	{
	
		get
		{
			string nameserver3 = SendCommand( "net nameserver3" );
			return nameserver3;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net nameserver3 {0}", value.Length > 0 ? value : "nul" ) );
		}
	}
	
	public string NTPServer
	{
	
		get
		{
			string ntpServer = SendCommand( "net ntpserver" );
			return ntpServer;
		}
		
		set
		{
		    string result = SendCommand( String.Format( "net ntpserver {0}", value.Length > 0 ? value : "nul" ) );
		}
	}
	
	private Interface ParseInterfaceData(string data)
	{
	    Interface networkInterface = new Interface();
		if ( !String.IsNullOrEmpty( data ) )
		{
	    	Match networkMatch = Regex.Match( data, "name=(?<Name>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Name"] != null )
			{
				networkInterface.Name = networkMatch.Groups["Name"].Value;
			}

	    	networkMatch = Regex.Match( data, "enabled=(?<Enabled>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Enabled"] != null )
			{
			    networkInterface.Enabled = (networkMatch.Groups["Enabled"].Value == "1" ? true : false);
			}

	    	networkMatch = Regex.Match( data, "type=(?<Type>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Type"] != null )
			{
			    networkInterface.Type = networkMatch.Groups["Type"].Value;
			}

	    	networkMatch = Regex.Match( data, "address=(?<Address>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Address"] != null )
			{
			    networkInterface.Address = networkMatch.Groups["Address"].Value;
			}
        
	    	networkMatch = Regex.Match( data, "netmask=(?<Netmask>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Netmask"] != null )
			{
			    networkInterface.Netmask = networkMatch.Groups["Netmask"].Value;
			}

	    	networkMatch = Regex.Match( data, "gateway=(?<Gateway>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Gateway"] != null )
			{
			    networkInterface.Gateway = networkMatch.Groups["Gateway"].Value;
			}

	    	networkMatch = Regex.Match( data, "mac=(?<MAC>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["MAC"] != null )
			{
			    networkInterface.MAC = networkMatch.Groups["MAC"].Value;
			}

	    	networkMatch = Regex.Match( data, "up=(?<UP>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["UP"] != null )
			{
			    networkInterface.Connected = (networkMatch.Groups["UP"].Value == "1" ? true : false);
			}
		}
		return networkInterface;
	}
	
	public NetStatus ParseNetworkStatus( string data )
	{
	    NetStatus status = new NetStatus();
		if ( !String.IsNullOrEmpty( data ) )
		{
	    	Match networkMatch = Regex.Match( data, "hostname=(?<Hostname>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Hostname"] != null )
			{
				status.Hostname = networkMatch.Groups["Hostname"].Value;
			}

	    	networkMatch = Regex.Match( data, "domain=(?<Domain>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["Domain"] != null )
			{
			    status.Domain = networkMatch.Groups["Domain"].Value;
			}

	    	networkMatch = Regex.Match( data, "nstype=(?<NameserverType>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["NameserverType"] != null )
			{
			    status.NameserverType = networkMatch.Groups["NameserverType"].Value;
			}

	    	networkMatch = Regex.Match( data, "nameserver1=(?<NameServer1>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["NameServer1"] != null )
			{
			    status.NameServer1 = networkMatch.Groups["NameServer1"].Value;
			}
        
	    	networkMatch = Regex.Match( data, "nameserver2=(?<NameServer2>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["NameServer2"] != null )
			{
			    status.NameServer2 = networkMatch.Groups["NameServer2"].Value;
			}

	    	networkMatch = Regex.Match( data, "nameserver3=(?<NameServer3>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["NameServer3"] != null )
			{
			    status.NameServer3 = networkMatch.Groups["NameServer3"].Value;
			}

	    	networkMatch = Regex.Match( data, "ntpserver=(?<NTPServer>.?[^\\r\\n]+)" );
			if ( networkMatch.Groups["NTPServer"] != null )
			{
			    status.NTPServer = networkMatch.Groups["NTPServer"].Value;
			}
		}
		return status;
	}
	
	public Interface Ethernet
	{
	
		get
		{
			string result = SendCommand( "net iface eth0" );
			return ParseInterfaceData( result );
		}
	}

	public bool EthernetEnabled
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface eth0 {0}", value ? "enable" : "disable" ) );
		}
	}

	public string EthernetType
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface eth0 {0}", value ) );
		}
	}

	public string EthernetAddress
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface eth0 address {0}", value ) );
		}
	}
	
	public string EthernetNetmask
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface eth0 netmask {0}", value ) );
		}
	}
	
	public string EthernetGateway
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface eth0 gateway {0}", value ) );
		}
	}

	public bool WirelessEnabled
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface wlan0 {0}", value ? "enable" : "disable" ) );
		}
	}

	public string WirelessType
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface wlan0 {0}", value ) );
		}
	}

	public string WirelessAddress
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface wlan0 address {0}", value ) );
		}
	}
	
	public string WirelessNetmask
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface wlan0 netmask {0}", value ) );
		}
	}
	
	public string WirelessGateway
	{
	
		set
		{
			string result = SendCommand( String.Format( "net iface wlan0 gateway {0}", value ) );
		}
	}
	
	public Interface Wireless
	{
	
		get
		{
			string result = SendCommand( "net iface wlan0" );
			return ParseInterfaceData( result );
		}
	}

	public NetStatus NetworkStatus
	{
	
		get
		{
			string result = SendCommand( "net real" );
			return ParseNetworkStatus( result );
		}
	}

	public Interface EthernetStatus
	{
	
		get
		{
			string result = SendCommand( "net iface eth0 real" );
			return ParseInterfaceData( result );
		}
	}

	public Interface WirelessStatus
	{
	
		get
		{
			string result = SendCommand( "net iface wlan0 real" );
			return ParseInterfaceData( result );
		}
	}
	
	public void NetSaveXml(string ssid)
	{
		string result = SendCommand( "net save \"/etc/network/" + ssid + ".xml\"" );
	}
	
	public void NetSave()
	{
		string result = SendCommand( "net save" );
	}
	
	public void NetApply()
	{
		string result = SendCommand( "net apply" );
	}
	
	public string TestInternetConnection( string host, int port )
	{
	    string result = SendCommand( String.Format( "net test {0} {1}", host, port ), 60000 );
	    return result;
	}
	
	public void Reboot()
	{
		string result = SendCommand( "reboot" );
	}

	public AccessPoint AP
	{	
	    get
		{
			string result = SendCommand( "net iface wlan0 ap" );
			AccessPoint ap = new AccessPoint();
			if ( !String.IsNullOrEmpty( result ) )
			{
				Match ipMatch = Regex.Match( result, "essid=\"(?<SSID>.?[^\"]+)\"" );
				if ( ipMatch.Groups["SSID"] != null )
				{
					ap.SSID = ipMatch.Groups["SSID"].Value;
				}

				ipMatch = Regex.Match( result, "type=\"(?<Type>.?[^\"]+)\"" );
				if ( ipMatch.Groups["Type"] != null )
				{
					ap.Type = ipMatch.Groups["Type"].Value;
				}
				else
				{
					ap.Type = "None";
				}
				
				ipMatch = Regex.Match( result, "key=\"(?<Key>.?[^\"]+)\"" );
				if ( ipMatch.Groups["Key"] != null )
				{
					ap.Key = ipMatch.Groups["Key"].Value;
				}
				else
				{
					ap.Key = "";
				}
			}
			return ap;
		}
		
		set
		{
			if ( value.Type == "None" )
			{
			    string result = SendCommand( String.Format( "net iface wlan0 ap \"{0}\"", value.SSID ) );
			}
			else
			{
			    string result = SendCommand( String.Format( "net iface wlan0 ap \"{0}\" {1} \"{2}{3}\"", value.SSID, value.Type, value.IsKeyASCII && value.Type != "tkip+aes" ? "s:" : "", value.Key ) );
			}
		}
	}
	
	private bool m_cancelTestWireless = false;
	public bool CancelTestWireless
	{
	    
	    get
	    {
	        bool result;
	        lock (this)
	        {
	            result = m_cancelTestWireless;
	        }
            return result;
        }
        
        set
        {
	        lock (this)
	        {
	            m_cancelTestWireless = value;
	        }
        }
    }
	
	public void TestWireless( AccessPoint ap, string addressType, string address, TestWirelessCallback callback )
	{
	    Object[] state = new Object[4];
	    state[0] = ap;
	    state[1] = addressType;
	    state[2] = address;
	    state[3] = callback;
		WaitCallback wc = new WaitCallback( DoTestWireless );
		ThreadPool.QueueUserWorkItem( wc, state );
	}
	
	private void DoTestWireless( Object state )
	{
	    CancelTestWireless = false;
		Object[] states = state as Object[];
		AccessPoint ap = states[0] as AccessPoint;
		string addressType = states[1] as string;
		string address = states[2] as string;
		TestWirelessCallback callback = states[3] as TestWirelessCallback;
		
		if ( ! WirelessStatus.Connected)
        {
            callback( "Enabling wireless adapter...", false );
	        // Save the current network configuration
	        if ( ! CancelTestWireless )
	        {
			    string result = SendCommand( "net save /etc/network/testwificonf.bac" );
			}
			
			// Bring down the wifi adapter
	        if ( ! CancelTestWireless )
	        {
			    string result = SendCommand( "net iface wlan0 up 0" );
			}
			
			// Set the tested config
			if ( ! CancelTestWireless )
			{
		        WirelessType = addressType;
                WirelessAddress = address;
		        WirelessEnabled = true;
		        AP = ap;
		        NetApply();
		    }
	        if ( ! CancelTestWireless )
	        {
			    string result = SendCommand( "net iface wlan0 up 1" );
			}

            callback( String.Format( "Connecting to {0}...", ap.SSID ), false );	
			
			// Test the connection
			bool success = false;
			bool akaAssociated = false;
			bool akaConnected = false;
			while ( ! success && ! CancelTestWireless )
			{
				// Sleep while trying to connect
				Thread.Sleep(1000);
				Interface intf = WirelessStatus;
				if ( intf.Connected)
				{
				    // Don't display twice
				    if ( ! akaAssociated )
				    {
				        akaAssociated = true;
                        callback( "Acquiring IP address...", false );	
					}
				    
				    if ( intf.Address != null && intf.Address != "" )
				    {
				        try
				        {
					        akaConnected = true;
				            IPAddress testIP = IPAddress.Parse(intf.Address);
				            SysManager testSysman = new SysManager();
				            if ( testSysman.Connect( intf.Address, 5800 ) )
				            {
				                success = true;
				                callback( "Success!", false );	
				            }
				            else
				            {
				                callback( "Connection failed", false );	
				                break;
				            }
				        }
				        catch (Exception)
				        {
				        }
				    }
				}	
			}
			
			// Restore the configuration
	        SendCommand( "net iface wlan0 up 0" );
		    SendCommand( "net load /etc/network/testwificonf.bac" );
		    NetApply();

            if ( success )
            {
                callback( "Success!", true );
            }
		    else if ( akaConnected && ! success )
		    {
                callback( "The device connected to the access point and obtained an IP address, but System Manager was unable to connect to that address.", true );
            }
		    else if ( ! akaConnected && akaAssociated )
		    {
                callback( "The device connected to the access point, but was unable to acquire an IP address.  Check the network settings and try again.", true );
            }
            else if ( ! akaAssociated )
            {
                callback( "The device was unable to connect to the access point.  Check the wireless settings and try again.", true );
            }
            else
            {
                callback( "An unknown error occured while performing the test.", true );
            }
        }
        else
        {
	        callback( "The wireless settings cannot be tested.  A wireless connection is already established.", true );
	    }
	}

	public PerformanceInfo PollProcessInfo()
	{
	    PerformanceInfo info = new PerformanceInfo();
	    string result = SendCommand( "procpoll" );
	    XmlDocument xml = null;
	    try
	    {
			xml = XmlConvert.CreateDocument( result );
		}
		catch (XmlException e)
		{
			log.Error( "Bad procpoll return", e );
		}
		if ( xml != null )
		{
		    string load = XmlConvert.ToText( xml.SelectSingleNode( "//load" ) );
		    string memory = XmlConvert.ToText( xml.SelectSingleNode( "//memory" ) );
		    string procs = XmlConvert.ToText( xml.SelectSingleNode( "//procs" ) );
		    string cpu = XmlConvert.ToText( xml.SelectSingleNode( "//cpu" ) );

		    // Parse memory
		    if ( memory != null && memory.Length > 0 )
		    {
		        int totalMem = 0;
		        int freeMem = 0;
		        try
		        {
		            Match m = Regex.Match( memory, "MemTotal\\:\\s+(?<Total>.?[^\\s]+)" );
		            string total = m.Groups["Total"].Value;
		            totalMem = Int32.Parse( total );
		            
		            m = Regex.Match( memory, "SwapTotal\\:\\s+(?<Total>.?[^\\s]+)" );
		            total = m.Groups["Total"].Value;
		            totalMem += Int32.Parse( total );
		            
		            m = Regex.Match( memory, "MemFree\\:\\s+(?<Free>.?[^\\s]+)" );
		            string free = m.Groups["Free"].Value;
		            freeMem = Int32.Parse( free );

		            m = Regex.Match( memory, "Buffers\\:\\s+(?<Buffers>.?[^\\s]+)" );
		            string buffers = m.Groups["Buffers"].Value;
		            freeMem += Int32.Parse( buffers );
		            
		            m = Regex.Match( memory, "Cached\\:\\s+(?<Cached>.?[^\\s]+)" );
		            string cached = m.Groups["Cached"].Value;
		            freeMem += Int32.Parse( cached );

		            m = Regex.Match( memory, "SwapFree\\:\\s+(?<SwapFree>.?[^\\s]+)" );
		            string swapFree = m.Groups["SwapFree"].Value;
		            freeMem += Int32.Parse( swapFree );
		            
		            m = Regex.Match( memory, "SwapCached\\:\\s+(?<SwapCached>.?[^\\s]+)" );
		            string swapCached = m.Groups["SwapCached"].Value;
		            freeMem += Int32.Parse( swapCached );
		        }
		        catch (Exception)
		        {
		            totalMem = -1;
		            freeMem = -1;
		        }
		        
		        info.MemoryTotal = totalMem;
		        info.MemoryFree = freeMem;
		    }
		    
		    // Parse processes
		    if ( procs != null && procs.Length > 0 )
		    {
			    MatchCollection matches = Regex.Matches( procs, "(?<PID>.?[^\\s]+)\\s+(?<Name>.?[^\\s]+)\\s+(?<Memory>.?[^\\n]+)", RegexOptions.Multiline );
			    foreach (Match m in matches)
			    {
				    string pid = m.Groups["PID"].Value;
				    string name = m.Groups["Name"].Value;
				    string memoryUsed = m.Groups["Memory"].Value;
				    if (memoryUsed != "RSS" )
				    {
				        ProcessInfo processInfo = new ProcessInfo();
				        processInfo.PID = pid;
				        processInfo.Name = name;
				        processInfo.Memory = memoryUsed;
				        processInfo.CPU = "0";
				        info.Processes.Add( processInfo.PID, processInfo );
				    }
				}
			}

		    // Parse cpu
		    if ( !String.IsNullOrEmpty( cpu ) )
		    {
			    MatchCollection matches = Regex.Matches( cpu, "(?<PID>.?[^\\s]+)\\s+(?<Name>.?[^\\s]+)\\s+(?<CPU>.?[^\\s]+)", RegexOptions.Multiline );
				float totalCPU = 0;
			    foreach (Match m in matches)
			    {
				    string pid = m.Groups["PID"].Value;
				    string name = m.Groups["Name"].Value;
				    string cpuUsage = m.Groups["CPU"].Value;
				    if (cpuUsage != "%CPU")
				    {
				        ProcessInfo processInfo = info.Processes[pid] as ProcessInfo;
				        if (processInfo != null)
				        {
				            processInfo.CPU = (cpuUsage != "-1" ? cpuUsage : "0");
				            try
				            {
				                totalCPU += float.Parse( processInfo.CPU );
				            }
				            catch (Exception)
				            {
				            }
					    }
				    }
				}
				info.CPULoad = Convert.ToInt32( totalCPU );
				if ( info.CPULoad > 100 )
				{
				    info.CPULoad = 100;
				}
			}
		}
		return info;
	}
	
	public string GetSyslogConfig( string section )
	{
	    string result = SendCommand( String.Format( "syslog config {0}", section ) );
	    return result;
	}
	
	public void SetSyslogConfig( string section, string config )
	{
	    string result = SendCommand( String.Format( "syslog config {0} {1}", section, config ) );
	}
	
	public string ChangePassword( string user, string oldPassword, string newPassword )
	{
	    string result = SendCommand( String.Format( "passwd \"{0}\" \"{1}\" \"{2}\"", user, oldPassword, newPassword ) );
	    return result;
	}
}
}
