/*
 * Types that support the controller connection. ControllerVersion parses a dotted
 * major.minor.revision.build string, given directly or read from a version element, and orders
 * versions by their numeric parts. DriverItemData writes one protocol or proxy item into the
 * AddItems request. ControllerConnection opens the TCP socket with a bounded connect wait and,
 * when asked, wraps it in TLS whose server certificate is checked against a cache keyed by name,
 * with user prompts; Controller then reads and writes through GetStream.
 */
using System;
using System.Reflection;
using System.Net.Security;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Quasario.Client
{
	/// <summary>
	/// Object to load and contain version information from a C4 controller
	/// </summary>
	public class ControllerVersion : IComparable
	{
		/// <summary>
		/// Leaves every field at its default for FromXml to fill later.
		/// </summary>
		internal ControllerVersion()
		{
		}

		public ControllerVersion(string version)
		{
			m_version = version;
			ParseVersion(m_version);
		}

		public int CompareTo(object obj)
		{
			if (obj is ControllerVersion)
			{
				ControllerVersion o = (ControllerVersion)obj;
				int compare;
				compare = Major.CompareTo(o.Major);
				if(compare == 0)
				{
					compare = Minor.CompareTo(o.Minor);
					if(compare == 0)
					{
						compare = Revision.CompareTo(o.Revision);
					}
				}
				return compare;
			}
			throw new ArgumentException("object is not a ControllerVersion");
		}

		public string Name
		{
			get { return m_name; }
		}

		public string Version
		{
			get { return m_version; }
		}

		/// <summary>
		/// Drops a zero revision: 2.1.0 shows as "2.1", and 2.1.3 as "2.1.3".
		/// </summary>
		public string ShortVersion
		{
			get
			{
				if(m_revision != 0)
					return string.Format("{0}.{1}.{2}", m_major, m_minor, m_revision);
				else
					return string.Format("{0}.{1}", m_major, m_minor);
			}
		}
		public int Major
		{
			get { return m_major; }
		}

		public int Minor
		{
			get { return m_minor; }
		}

		public int Revision
		{
			get { return m_revision; }
		}

		public string Build
		{
			get { return m_build; }
		}

		public string BuildDate
		{
			get { return m_buildDate; }
		}

		public string BuildType
		{
			get { return m_buildType; }
		}

		public string BuildTime
		{
			get { return m_buildTime; }
		}

		private void ParseVersion(string version)
		{
			String[] versionParts = version.Split(new Char[]{'.'});

			if (versionParts.Length == 4)
			{
				try
				{
					m_major = Convert.ToInt32(versionParts[0]);
					m_minor = Convert.ToInt32(versionParts[1]);
					m_revision = Convert.ToInt32(versionParts[2]);
					m_build = versionParts[3];
				}
				catch (Exception e)
				{
					throw new ArgumentException("version is not in the correct format of 'major.minor.revision.build'", e);
				}
			}
			else
			{
				throw new ArgumentException("version is not in the correct format of 'major.minor.revision.build'");
			}
		}

		/// <summary>
		/// Build Version Object from XML
		/// </summary>
		/// <param name="xml"></param>
		internal void FromXml(string xml)
		{
			// Never throws to the caller. A missing document, a missing version element or a bad
			// version string is logged and leaves the fields as they were, apart from any set
			// before the failure.
			try
			{
				XmlDocument doc = XmlConvert.CreateDocument(xml);
				if (doc != null)
				{
					XmlNode versionNode = doc.SelectSingleNode("//version[@name='Director']");
					if (versionNode != null)
					{
						m_name = XmlConvert.ToText(versionNode.Attributes["name"]);
						m_version = XmlConvert.ToText(versionNode.Attributes["version"]);
						m_buildDate = XmlConvert.ToText(versionNode.Attributes["builddate"]);
						m_buildType = XmlConvert.ToText(versionNode.Attributes["buildtype"]);
						m_buildTime = XmlConvert.ToText(versionNode.Attributes["buildtime"]);
					}
					// Also runs when no matching version element was found, and then parses the
					// previous m_version; with the default "" that throws and ends up in the log.
					ParseVersion(m_version);
				}
			}
			catch(Exception e)
			{
				log.Error(e);
			}
		}

		private string m_name = "";
		private int m_major;
		private int m_minor;
		private int m_revision;
		private string m_version = "";
		private string m_buildDate = "";
		private string m_buildType = "";
		private string m_buildTime = "";
		private string m_build = "";

		static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	}

	public class DriverItemData
	{
		string m_name;
		ItemType m_type;
		string m_data;

		public DriverItemData(string name, ItemType type, string data)
		{
			m_name = name;
			m_type = type;
			m_data = data;
		}

		public string Name
		{
			get{return m_name;}
			set{m_name = value;}
		}

		public ItemType Type
		{
			get{return m_type;}
			set{m_type = value;}
		}

		public string Data
		{
			get {return m_data;}
			set {m_data = value;}
		}

		/// <summary>
		/// Writes &lt;protocol&gt; for a DEVICE item and &lt;proxy&gt; for any other type,
		/// containing the name, the numeric type and the data. The data goes in unescaped through
		/// WriteRaw, so it must itself be well-formed markup.
		/// </summary>
		public void ToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement(m_type==ItemType.DEVICE ? "protocol" : "proxy");
			writer.WriteElementString("name", m_name);
			writer.WriteElementString("type", ((int)m_type).ToString());
			writer.WriteStartElement("data");
			writer.WriteRaw(m_data);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}

	public class ControllerException :ApplicationException
	{
		public ControllerException(string message, Exception innerException): base(message, innerException)
		{
		}
	}

	/// <summary>
	/// creates a connection to a Quasario Controller
	/// </summary>
	public class ControllerConnection
	{
		/// <summary>
		/// Seconds to wait for the asynchronous connect to complete.
		/// </summary>
		public const int CONNECTION_TIMEOUT = 10;
		private TcpClient m_client;
		private Stream m_stream;

		private string m_address;
		public string Address { get { return m_address; } }
		private int m_port;
		public int Port { get { return m_port; } }

		/// <summary>
		/// Connects within CONNECTION_TIMEOUT seconds or throws. It then exposes either the raw
		/// network stream or an authenticated SslStream. The TLS handshake runs synchronously here,
		/// so its certificate prompts appear while the constructor runs.
		/// </summary>
		public ControllerConnection(string addr, int port, bool useSsl)
		{
			m_address = addr;
			m_port = port;
			m_client = new TcpClient();
			
			IAsyncResult res = m_client.BeginConnect(addr, port, new AsyncCallback(ConnectHandler), null);
			// ConnectHandler sets the event when the connect completes, whether or not it
			// succeeded, and EndConnect then rethrows any connect error to the caller.
			if (m_connectCompletedEvent.WaitOne(new TimeSpan(0, 0, 0, CONNECTION_TIMEOUT), false))
			{
				m_client.EndConnect(res);
				if (useSsl)
				{
					SslStream stream = new SslStream(m_client.GetStream(), false
							, new RemoteCertificateValidationCallback(ValidateRemoteCertificate)
							, new LocalCertificateSelectionCallback(SelectLocalCertificate));
					X509Certificate2Collection certs = new X509Certificate2Collection();
					if(null != FileManager.ComposerCert)
						certs.Add(FileManager.ComposerCert);
					
					// Server acceptance is decided by ValidateRemoteCertificate, and the client
					// certificate, if any, by SelectLocalCertificate from the certs collection
					// built above.
					stream.AuthenticateAsClient("", certs, SslProtocols.Default, false);

					m_stream = stream;
				}
				else
				{
					m_stream = m_client.GetStream();
				}
			}
			else
			{
				// On timeout the socket is closed before throwing, so no half-open client is left
				// behind.
				m_client.Client.Close();
				m_client.Close();
				throw new Exception("Unable to connect to " + addr + ":" + port + ". Host would not respond.");
			}
		}

		private void ConnectHandler(IAsyncResult ar)
		{
			m_connectCompletedEvent.Set();
		}

		/// <summary>
		/// Declared after the constructor, but field initializers run before any constructor body,
		/// so the event exists when BeginConnect is called.
		/// </summary>
		private AutoResetEvent m_connectCompletedEvent = new AutoResetEvent(false);

		public int ReceiveBufferSize
		{
			get
			{
				return m_client.ReceiveBufferSize;
			}
		}

		public Stream GetStream()
		{
			return m_stream;
		}

		public bool Connected
		{
			get{return m_client.Connected;}
		}

		public void Close()
		{
			m_client.Close();
		}

		/// <summary>
		/// Compares the server certificate's hash with the certificate cached under the same simple
		/// name and accepts a match without asking. A new name, an expired cached certificate or a
		/// different certificate each prompts the user; Yes both accepts and stores the new
		/// certificate, so the next connection matches silently. The cache is loaded on every call.
		/// </summary>
		public bool ValidateRemoteCertificate(object sender,
											  X509Certificate certificate,
											  X509Chain chain,
											  SslPolicyErrors sslPolicyErrors)
		{
			bool updateCache = false;
			bool acceptCert = false;
			ControllerCertCache certCache = ControllerCertCache.Load();
			X509Certificate2 receivedCertificate = new X509Certificate2(certificate);
			string name = receivedCertificate.GetNameInfo(X509NameType.SimpleName, false);

			X509Certificate2 cachedCertificate;
			bool hasCached = certCache.TryGetValue(name, out cachedCertificate);

			if(hasCached && receivedCertificate.GetCertHashString() == cachedCertificate.GetCertHashString())
			{
				acceptCert = true;
			}
			else if(!hasCached)
			{
				string message = String.Format(
					"The controller at {0}:{1} is identifying itself as {2}.\n" +
					"This appears to be a controller you have never connected to before.\n\n" +
					"Do you want to continue and add this controller to the trusted controller list?",
					m_address, m_port, name);
				DialogResult result = C4System.Instance.ShowMessageBox(message, "Security Alert: Trust this controller?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				if(result == DialogResult.Yes)
				{
					// if updateCache is false, we don't save the cert so we'll be asked next time too
					acceptCert = updateCache = true;
				}
				// else, acceptCert should be false because this is a new cert
			}
			else if(cachedCertificate.NotAfter < DateTime.Now)
			{
				// An expired cached certificate gets a milder warning. As in the mismatch case
				// below, the default button is No.
				string message = String.Format(
					"Warning! The controller {2} at {0}:{1} has changed certificates!\n" +
					"The cached certificate for this controller has expired, so it's possible\n" +
					"that the controller has updated to a new certificate.\n\n" +
					"Do you want to connect anyway and update the trusted controller list with the new certificate?",
					m_address, m_port, name);
				DialogResult result = C4System.Instance.ShowMessageBox(message, "Security Alert!",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					// if updateCache is false, we don't save the cert so we'll be asked next time too
					acceptCert = updateCache = true;
				}
			}
			else
			{
				string message = String.Format(
					"Warning! Potential security breach! The controller {2} at {0}:{1} has changed certificates!\n" +
					"This means that either the controller has been changed (such as by USB Restore) or you\n" +
					"have actually connected to another host that is impersonating the controller {2}." +
					"\n\nDo you want to connect anyway and update the trusted controller list with the new certificate?",
					m_address, m_port, name);
				DialogResult result = C4System.Instance.ShowMessageBox(message, "Security Alert!",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					// if updateCache is false, we don't save the cert so we'll be asked next time too
					acceptCert = updateCache = true;
				}
			}

			// Only a Yes answer writes the cache. Declining leaves it unchanged, so the same
			// prompt appears next time.
			if(updateCache)
			{
				certCache[name] = receivedCertificate;
				ControllerCertCache.Save(certCache);
			}

			return acceptCert;
		}

		public X509Certificate SelectLocalCertificate(
			object sender,
			string targetHost,
			X509CertificateCollection localCertificates,
			X509Certificate remoteCertificate,
			string[] acceptableIssuers)
		{
			// Returns the first offered client certificate, which is the one the constructor added
			// from FileManager when present; null sends no client certificate.
			if(localCertificates.Count > 0)
			{
				return localCertificates[0];
			}
			else
			{
				return null;
			}
		}
	}
}
