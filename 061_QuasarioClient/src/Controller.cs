/*
 * Client side of a request/reply protocol with a controller over TCP or TLS. BuildMessage turns
 * each call into a c4soap XML element, and CallMethod writes it with a NUL terminator; for
 * synchronous calls it then waits until the read loop signals m_resultEvent. Connect opens a
 * ControllerConnection and starts the ReadSocket/ReadCallback loop and a status timer; every
 * incoming message pushes that timer back, so NotResponding fires only after a silent period.
 * Replies whose result attribute is true are stored in m_soapResult for the waiting caller; other
 * messages go to HandleAsyncEvent on a pool thread. Login must follow Connect, because
 * CleanupConnection zeroes the session id that every request carries.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Configuration;
using System.Diagnostics;
using Quasario.Designer.Interfaces;
using DigiWar.Security.Cryptography;
using log4net;

namespace Quasario.Client
{
	/// <summary>
	/// The constructor is internal. One instance holds at most one connection at a time, because
	/// Connect tears down the previous one before opening another.
	/// </summary>
	public class Controller
	{

		#region Types

		/// <summary>
		/// Holds the three locale strings read by ParseGetLocale and sent by SetLocale. Each field
		/// defaults to an empty string, and that is what remains when a reply lacks the matching
		/// element.
		/// </summary>
		public class LocaleInfo
		{
			public string Locale = "";
			public string SecondaryLocale = "";
			public string Encoding = "";
		}

		/// <summary>
		/// One entry of the command list sent by SendToSysman: a device, an id and a command text,
		/// which ToXmlNode turns into a command element.
		/// </summary>
		public class SysmanCommand
		{
			#region Field Variables
			private Device m_device;
			private string m_id = "";
			private string m_command = "";
			#endregion

			public SysmanCommand(Device device, string id, string command)
			{
				m_device = device;
				m_id = id;
				m_command = command;
			}

			/// <summary>
			/// Builds &lt;command iddevice="..." id="..."&gt;text&lt;/command&gt; with doc as the
			/// factory, so the node belongs to doc and can only be appended inside that document,
			/// as SendToSysman does. The text is set through InnerText, so any markup characters in
			/// it are escaped rather than parsed. For example device 7, id "a1" and command
			/// "reboot" give &lt;command iddevice="7" id="a1"&gt;reboot&lt;/command&gt;.
			/// </summary>
			public XmlNode ToXmlNode(XmlDocument doc)
			{

                XmlNode node = doc.CreateElement("command");

                XmlAttribute attr = doc.CreateAttribute("iddevice");
                attr.Value = m_device.ID.ToString();
                node.Attributes.Append(attr);

				attr = doc.CreateAttribute("id");
				attr.Value = m_id;
				node.Attributes.Append(attr);

                node.InnerText = m_command;

				return node;
            }
        }
        #endregion

        /// <summary>
        /// The current connection, or null when disconnected. It is replaced and read under
        /// m_connectionMutex, and Connected() and Disconnect() test whether it is null.
        /// </summary>
        private ControllerConnection m_connection;
		/// <summary>
		/// Receive buffer shared by every asynchronous read. Connect sizes it from the socket's
		/// receive buffer and it is reused afterwards, which works only because ReadSocket keeps a
		/// single read outstanding at a time.
		/// </summary>
		private byte[] m_readBytes;
        /// <summary>
        /// Collects the decoded text of a message that spans more than one read, until its NUL
        /// terminator arrives.
        /// </summary>
        private StringBuilder m_result = new StringBuilder();
		/// <summary>
		/// Inner XML of the last reply whose result attribute was true. The read thread writes it
		/// and CallMethod reads it after m_resultEvent is signalled.
		/// </summary>
		private string m_soapResult;
        /// <summary>
        /// Auto-reset signal from the read thread to a caller blocked in CallMethod. Each Set
        /// releases one WaitOne and then clears itself.
        /// </summary>
        private AutoResetEvent m_resultEvent = new AutoResetEvent(false);
		/// <summary>
		/// Periodic watchdog that raises NotResponding every m_statusTimeout milliseconds unless
		/// HandleIncomingMessage keeps pushing it back.
		/// </summary>
		private System.Threading.Timer m_statusTimer;
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Session id that BuildMessage stamps into every request. It is 0 until Login succeeds and
		/// becomes 0 again after CleanupConnection.
		/// </summary>
		private uint m_sessionID;
		private string m_current_username;
        /// <summary>
        /// Serializes CallMethod so that only one request is in flight. A single m_soapResult and
        /// m_resultEvent pair could not tell two concurrent replies apart.
        /// </summary>
        private Object m_locker = new Object();
        /// <summary>
        /// Guards m_connection and the stream taken from it.
        /// </summary>
        private Object m_connectionMutex = new Object();
        /// <summary>
        /// Guards creating, rescheduling and disposing m_statusTimer, which happen on the connect,
        /// read and cleanup paths.
        /// </summary>
        private Object m_statusTimerMutex = new Object();

        /// <summary>
        /// Millisecond timeouts, all set once in the constructor: a default wait round for
        /// synchronous calls, longer rounds for item adds and for project loads and downloads, and
        /// the watchdog period.
        /// </summary>
        private readonly int m_defaultTimeout;
        private readonly int m_addItemTimeout;
        private readonly int m_loadProjectTimeout;
        private readonly int m_statusTimeout;

		#region Events

        /// <summary>
        /// Each event keeps an explicit backing delegate behind add and remove accessors marked
        /// Synchronized, which lock on this instance; raising code reads the backing field
        /// directly. HandleAsyncEvent raises DeviceDiscovered, with no arguments, for
        /// OnDeviceIdentified notifications.
        /// </summary>
        private	DeviceDiscoveredEventHandler	DeviceDiscoveredEvent;
		internal event DeviceDiscoveredEventHandler	DeviceDiscovered
		{
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			add
			{
				DeviceDiscoveredEvent += value;
			}
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			remove
			{
				DeviceDiscoveredEvent -= value;
			}
		}

        /// <summary>
        /// Raised for every asynchronous notification name that is not handled specially, with that
        /// name and the full c4soap XML.
        /// </summary>
        private ControllerNotificationEventHandler ControllerNotificationEvent;
        internal event ControllerNotificationEventHandler ControllerNotification
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                ControllerNotificationEvent += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                ControllerNotificationEvent -= value;
            }
        }

        /// <summary>
        /// Raised by the private Disconnect only when a connection actually existed, so repeated
        /// disconnects fire it once.
        /// </summary>
        private	DisconnectedEventHandler DisconnectedEvent;
		public event DisconnectedEventHandler Disconnected
		{
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			add
			{
				DisconnectedEvent += value;
			}
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			remove
			{
				DisconnectedEvent -= value;
			}
		}

        /// <summary>
        /// Raised from the status timer thread for each period that passes with no incoming
        /// message.
        /// </summary>
        private NotRespondingEventHandler NotRespondingEvent;
		public event NotRespondingEventHandler NotResponding
		{
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			add
			{
				NotRespondingEvent += value;
			}
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			remove
			{
				NotRespondingEvent -= value;
			}
		}

		/// <summary>
		/// Raised on the read thread for every complete incoming message, before the message is
		/// parsed.
		/// </summary>
		private RespondedEventHandler RespondedEvent;
		public event RespondedEventHandler Responded
		{
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			add
			{
				RespondedEvent += value;
			}
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			remove
			{
				RespondedEvent -= value;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Controller"/> class.
		/// </summary>
		internal Controller()
		{
			this.m_sessionID = 0;
			this.m_current_username = "";

            // Timeouts come from a NameValueCollection config section named Controller, in
            // milliseconds, as WaitOne and Timer expect. A key missing from an existing section
            // converts from null to 0 instead of taking the defaults below.
            NameValueCollection configSection = (NameValueCollection)ConfigurationManager.GetSection( "Controller" );
            if ( configSection != null )
            {
                m_defaultTimeout = Convert.ToInt32( configSection[ "DefaultTimeout" ] );
                m_addItemTimeout = Convert.ToInt32( configSection[ "AddItemTimeout" ] );
                m_loadProjectTimeout = Convert.ToInt32( configSection[ "LoadProjectTimeout" ] );
                m_statusTimeout = Convert.ToInt32( configSection[ "StatusTimeout" ] );
            }
            else
            {
                m_defaultTimeout = 5 * 1000;		// 5 seconds
                m_addItemTimeout = 10 * 1000;		// 10 seconds
                m_loadProjectTimeout = 60 * 1000;	// 60 seconds
                m_statusTimeout = 5 * 1000;			// 5 seconds
            }
        }
        #endregion

        #region Connection Methods
        /// <summary>
        /// Replaces any existing connection, then starts the receive loop and the watchdog. Returns
        /// false after logging if the connect, the TLS handshake or the setup throws.
        /// ControllerConnection waits up to its CONNECTION_TIMEOUT seconds before giving up.
        /// </summary>
        internal bool Connect(string ipAddress, int port, bool useSsl)
        {
            try
            {
                // Tearing down first also zeroes the session id and the user name, so a caller
                // must Login again after every Connect.
                this.CleanupConnection();
                lock (m_connectionMutex)
                {
                  
                    this.m_connection = new ControllerConnection(ipAddress, port, useSsl);
                    // The read buffer matches the new socket's receive buffer size and is
                    // reallocated on each connect.
                    this.m_readBytes = new byte[m_connection.ReceiveBufferSize];
                }

                // The first read is posted before the timer exists. HandleIncomingMessage checks
                // the timer for null, so data that arrives early is handled either way.
                this.ReadSocket();
                lock (m_statusTimerMutex)
                {
                    // Due time and period are both m_statusTimeout. NotResponding therefore first
                    // fires one period after connecting unless a message arrives, and then fires
                    // every period while the line stays silent.
                    this.m_statusTimer = new System.Threading.Timer(new TimerCallback(this.OnStatusTimer), null, m_statusTimeout, m_statusTimeout);
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error connecting to controller at {0}:{1}", ipAddress, port), e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the object to its disconnected state. It wakes any waiting caller, drops partial
        /// input and the last reply, stops the watchdog, closes the stream and socket, and clears
        /// the login. It raises no event; the private Disconnect adds that.
        /// </summary>
        private void CleanupConnection()
        {
            // Set releases a thread blocked in CallMethod at once. If nobody was waiting, Reset
            // clears the signal, so a later call cannot be satisfied by this stale wake-up.
            m_resultEvent.Set();
            m_resultEvent.Reset();

            m_result = new StringBuilder();
            this.m_soapResult = null;
            lock (m_statusTimerMutex)
            {
                if (m_statusTimer != null)
                {
                    m_statusTimer.Dispose();
                    m_statusTimer = null;
                }
            }
            lock (m_connectionMutex)
            {
                if (m_connection != null)
                {
                    // With TLS this is the SslStream, created with leaveInnerStreamOpen false, so
                    // closing it also closes the network stream beneath. The client itself is
                    // closed whether or not the socket still reports connected.
                    if (m_connection.Connected)
                    {
                        Stream stream = m_connection.GetStream();
                        if (stream != null)
                        {
                            stream.Close();
                        }
                    }
                    m_connection.Close();
                    m_connection = null;
                }
            }

            // After this, isUserLoggedIn and GetCurrentCredentials see an empty user name.
            this.m_sessionID = 0; // force them to logout
            this.m_current_username = "";

        }

        /// <summary>
        /// Tests m_connection before cleaning up, so DisconnectedEvent fires only on the change
        /// from connected to disconnected. Read failures, a closed peer, write failures and
        /// Disconnect(false) all come through here.
        /// </summary>
        private void Disconnect()
        {
            bool cleanup = (m_connection != null);
            CleanupConnection();
            if (cleanup && DisconnectedEvent != null)
            {
                DisconnectedEvent();
            }
        }

        /// <summary>
        /// Disconnect from the controller.  If silent is 
        /// false (default) fire the Disconnnected event; 
        /// if it's true don't fire the event.
        /// </summary>
        internal void Disconnect(bool silent)
        {
            if (silent)
            {
                this.CleanupConnection();
            }
            else
            {
                this.Disconnect();
            }
        }

        /// <summary>
        /// Runs on a thread-pool timer thread, not the UI thread, so handlers that touch forms have
        /// to marshal to the UI thread themselves.
        /// </summary>
        private void OnStatusTimer( object state )
        {
            if ( NotRespondingEvent != null )
            {
                NotRespondingEvent();
            }
        }
        #endregion

        #region Socket Read Methods
        /// <summary>
        /// Posts one asynchronous read, and ReadCallback calls this again after each successful
        /// read, so one read is outstanding at a time. The loop ends when the connection has been
        /// cleared, the stream stops being readable, or a read fails.
        /// </summary>
        private void ReadSocket()
        {
            Stream stream = null;
            
            lock (m_connectionMutex)
            {
                if (this.m_connection != null)
                {
                    stream = m_connection.GetStream();
                }
            }
            if (null != stream)
            {
                // A failure to start the read is treated as a lost connection.
                try
                {
                    // Start an asynchronous read invoking ReadCallback to wait
                    // for messages. 
                    stream.BeginRead(m_readBytes, 0, m_readBytes.Length, new AsyncCallback(ReadCallback), stream);
                }
                catch (Exception e)
                {
                    log.Error("Error beginning read on socket stream", e);
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Completes a read on a pool thread, splits the bytes at NUL terminators and hands each
        /// complete message to HandleIncomingMessage before reading again.
        /// </summary>
        private void ReadCallback(IAsyncResult result)
        {
            Stream stream = result.AsyncState as Stream;
            // A closed stream ends the loop without re-arming it and without raising Disconnected.
            if (!stream.CanRead)
            {
                return;
            }

            int bytes = 0;
            try
            {
                bytes = stream.EndRead(result);
            }
            catch (IOException e)
            {
                log.Error("Error reading socket stream", e);
                this.Disconnect();
                return;
            }
            // Zero bytes means the peer closed the socket. The loop stops here because ReadSocket
            // is not called again.
            if (bytes <= 0)
            {
                // A zero-length message has been returned.  This
                // can happen as a result of a closed connection.
                this.Disconnect();
            }
            else
            {
                // bytes now contains a count of the received bytes.
				int messageStart = 0;
                // Example: a read of a, b, NUL, c, d (5 bytes) appends "ab" at index 2, dispatches
                // it and sets messageStart to 3; at index 4, the last byte, it appends "cd" and
                // keeps it in m_result. If the next read brings e and NUL, the message "cde" is
                // dispatched. A read that ends exactly on a NUL leaves m_result empty, because the
                // zero branch is tested before the last-byte branch.
                for (int ix = 0; ix < bytes; ix++)
                {
                    if ( m_readBytes[ ix ] == 0x00 )
                    {
                        m_result.Append(
						    Encoding.UTF8.GetString( m_readBytes, messageStart, ix - messageStart ) );
                        messageStart = ix + 1;
                        // Messages are dispatched on this thread, so the next read is not posted
                        // until every message in the buffer has been handled.
                        this.HandleIncomingMessage( m_result.ToString() );
                        m_result = new StringBuilder();
                    }
                    else if ( ix + 1 == bytes )
                    {
                        // reading is finished, so get this portion of the message and break out of the loop
                        m_result.Append( Encoding.UTF8.GetString( m_readBytes, messageStart, bytes - messageStart ) );
                    }
                }

                // get the next message
                ReadSocket();
            }
        }
        #endregion

        #region Incoming Message Handling and Parsing
        /// <summary>
        /// Called for every complete message. It first signals liveness, then routes c4soap replies
        /// either to the waiting caller or to the asynchronous handler. Anything else is logged and
        /// dropped.
        /// </summary>
        private void HandleIncomingMessage(string message)
        {
            if ( RespondedEvent != null )
            {
                RespondedEvent();
            }

            log.Debug( string.Format( "Raw Incoming Data = {0}", message ) );

            // Each message postpones the watchdog by a full period. The null check runs under the
            // same lock CleanupConnection uses when it disposes the timer and clears the field.
            lock ( m_statusTimerMutex )
            {
                if ( m_statusTimer != null ) m_statusTimer.Change( m_statusTimeout, m_statusTimeout );
            }

            // Only messages starting with <c4soap are parsed. Malformed XML is logged and
            // otherwise ignored, so a caller waiting for that reply runs into its timeout.
            if (message.StartsWith("<c4soap"))
            {
                XmlDocument doc = null;

				try
				{
					doc = new XmlDocument();
					doc.LoadXml(message);
				}
				catch (XmlException e)
				{
					doc = null;
					log.Error("Error parsing incoming xml from controller.", e);
                    log.Error( string.Format( "Raw xml = {0}", message ) );
				}

                if (null != doc)
                {
                    XmlNode soap = doc["c4soap"];
                    // The result attribute separates replies to method calls (true) from
                    // unsolicited notifications (false).
                    bool result = XmlConvert.ToBoolean(soap.Attributes["result"]);
                    string name = soap.Attributes["name"].Value;

                    if (result)
                    {
                        // This is a result of a method call
                        log.Info(string.Format("Method return: {0}", name));
						// The reply's inner XML becomes the caller's return value; for example
						// <c4soap name="GetItem" result="1"><item/></c4soap> yields "<item/>". The
						// value is stored before Set, so the woken caller reads it.
						m_soapResult = soap.InnerXml;
                        m_resultEvent.Set();
                    }
                    else
                    {
                        // This is an asynchronous notification
                        log.Info(string.Format("AsnycNotify: {0}", name));
						// Notifications run through BeginInvoke on a pool thread, so slow handlers
						// or message boxes do not stall the read loop. The order in which
						// notifications are handled is therefore not guaranteed.
						HandleAsyncEventDelegate handleAsyncEvent = new HandleAsyncEventDelegate(HandleAsyncEvent);
                        handleAsyncEvent.BeginInvoke(name, soap.OuterXml, null, null);
                    }
                }
            }
            else
            {
                log.Warn(string.Format("Unrecognized data: {0}", message));
            }
        }

		private delegate void HandleAsyncEventDelegate(string name, string xml);
		/// <summary>
		/// Handles one notification by name. OnDeviceIdentified raises DeviceDiscovered, and
		/// OnDeviceAlreadyIdentified shows an error that describes the device already in the
		/// project. Every other name goes to ControllerNotification with the full c4soap XML.
		/// </summary>
		private void HandleAsyncEvent(string name, string xml)
        {
            if (name == "OnDeviceIdentified")
            {
                if (DeviceDiscoveredEvent != null)
                {
                    DeviceDiscoveredEvent();
                }
            }
            else if (name == "OnDeviceAlreadyIdentified")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                // The device id comes from the param element named iddevice anywhere in the
                // notification and is resolved through the item manager of C4System.
                int deviceId = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddevice']"));

                Device device = C4System.Instance.ItemManager.DeviceFromID(deviceId);
                string deviceName = "";
                ProtocolDevice protocolDev = device as ProtocolDevice;
                // A protocol device with proxies is named after its first proxy; any other device
                // uses its own name.
                if (protocolDev != null && protocolDev.Proxies.Count > 0)
                {
                    deviceName = protocolDev.Proxies[0].Name;
                }
                else
                {
                    deviceName = device.Name;
                }
                string message = string.Format("Error: Could not identify the {0}.\nThis device has already been identified in this project as\n{1} -> {2}.",
                                                device.Model, device.Room.Name, deviceName);
                C4System.Instance.ShowMessageBox(message, "Device Already Identified", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            else 
            {
                if (ControllerNotificationEvent != null)
                {
                    ControllerNotificationEvent(name, xml);
                }
            }
        }
        #endregion

        #region Method call and BuildMessage

        /// <summary>
        /// Serializes one call as a c4soap element with the method name, the current session id,
        /// fixed operation and category attributes and the async flag, plus one param child per
        /// name/value pair. args must alternate name and value; an odd count makes args[ix + 1]
        /// throw IndexOutOfRangeException.
        /// </summary>
        private string BuildMessage(string methodName, bool async, params object[] args)
        {
            StringWriter str = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(str);
            writer.WriteStartElement("c4soap");
            writer.WriteAttributeString("name", methodName);
            writer.WriteAttributeString("session", this.m_sessionID.ToString());
            writer.WriteAttributeString("operation", "RWX");	// maybe someday we can trim some other stuff for demos and stuff, but for now, it's wide open
            writer.WriteAttributeString("category", "composer");
            // bool.ToString writes "True" or "False" here, whereas bool params go out as 1 or 0.
            writer.WriteAttributeString("async", async.ToString());

            if (args.Length > 0)
            {
                // For example GetItem with args ("iditem", 5) and session 42 yields <c4soap
                // name="GetItem" session="42" operation="RWX" category="composer"
                // async="False"><param name="iditem" type="number">5</param></c4soap>.
                for (int ix = 0; ix < args.Length; ix += 2)
                {
                    string key = args[ix] as string;
                    object val = args[ix + 1];

                    writer.WriteStartElement("param");
                    writer.WriteAttributeString("name", key);

                    // The value's runtime type picks the type attribute: int is sent as number,
                    // uint and ulong as ulong, bool as 1 or 0, and string as string. Any other
                    // type, including a null value, produces a param that has only its name, with
                    // no type and no content.
                    if (val is int)
                    {
                        // numbers
                        writer.WriteAttributeString("type", "number");
                        writer.WriteString(val.ToString());
                    }
                    else if (val is uint)
                    {
                        // uint's are sent as ulong's
                        writer.WriteAttributeString("type", "ulong");
                        writer.WriteString(val.ToString());
                    }
                    else if (val is ulong)
                    {
                        // ulong's
                        writer.WriteAttributeString("type", "ulong");
                        writer.WriteString(val.ToString());
                    }
                    else if (val is bool)
                    {
                        writer.WriteAttributeString("type", "bool");
                        writer.WriteString((((bool)val) ? "1" : "0"));
                    }
                    else if (val is string)
                    {
                        writer.WriteAttributeString("type", "string");
                        string strVal = val as string;
                        strVal = strVal.Trim();
                        // A trimmed string that starts with < and ends with > is written raw and
                        // unescaped, so XML payloads such as item data, command lists and
                        // schedules arrive as child elements. All other text is escaped: "  <a/> "
                        // is sent as <a/>, while "a<b" becomes a&lt;b.
                        if (strVal.StartsWith("<") && strVal.EndsWith(">"))
                        {
                            writer.WriteRaw(strVal);
                        }
                        else
                        {
                            writer.WriteString(strVal);
                        }
                    }

                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
            writer.Close();

            return str.ToString();
        }

        /// <summary>
        /// Sends one request and, when async is false, blocks until a reply arrives or the user
        /// gives up. Returns the reply's inner XML; "" when there is no connected stream or the
        /// reply is a badrequest param; and null for async sends or any failure, which also
        /// disconnects. Callers that convert the result have to cope with all three.
        /// </summary>
        private string CallMethod( string methodName, bool async, int timeout, params object[] args )
        {
            try
            {
                Form ownerWindow = C4System.Instance.OwnerWindow;
                // On the UI thread a blocking Monitor.Enter would freeze the window while another
                // call holds the lock. The wait is therefore split into 100 ms tries with
                // Application.DoEvents between them; other threads simply block.
                if (ownerWindow != null && ownerWindow.IsHandleCreated && !ownerWindow.InvokeRequired)
                {
                    // keep the UI thread pumping messages while waiting for the lock
                    while (!Monitor.TryEnter(m_locker, 100))
                    {
                        Application.DoEvents();
                    }
                }
                else
                {
                    Monitor.Enter(m_locker);
                }

                // The stream is taken under the connection lock but used after the lock is
                // released. A concurrent cleanup then shows up as a write exception, which the
                // handler below logs before disconnecting.
                Stream stream = null;
                lock ( m_connectionMutex )
                {
                    if ( m_connection != null && m_connection.Connected )
                    {
                        stream = m_connection.GetStream(); 
                    }
                }

                if ( stream == null )
                {
                    return "";
                }

                string resultData = null;
                try
                {
                    log.Info( string.Format( "Method Call: {0}", methodName ) );
                    string request = this.BuildMessage( methodName, async, args );

                    // Any parameter name that contains "password" in any letter case, such as
                    // UserPassword or Password, keeps the request body out of the debug log; only
                    // the method name is logged.
                    bool hasSecret = false;
                    for ( int ix = 0; ix < args.Length; ix += 2 )
                    {
                        string key = args[ ix ] as string;
                        if ( key != null && key.IndexOf( "password", StringComparison.OrdinalIgnoreCase ) >= 0 )
                        {
                            hasSecret = true;
                        }
                    }
                    log.Debug( hasSecret ? string.Format( "Data = {0} (parameters withheld)", methodName ) : string.Format( "Data = {0}", request ) );

                    // The array holds the UTF-8 byte count plus one, so the last byte carries the
                    // NUL terminator that ends each message, the same framing ReadCallback splits
                    // on. GetBytes fills every byte except that last one; for example "<c4soap/>"
                    // is 9 bytes, so 10 are written.
                    byte[] requestBytes = new byte[ Encoding.UTF8.GetByteCount( request ) + 1 ];

                    Encoding.UTF8.GetBytes( request, 0, request.Length, requestBytes, 0 );
                    requestBytes[ requestBytes.Length - 1 ] = 0x00;

                    stream.Write( requestBytes, 0, requestBytes.Length );

                    // A synchronous call waits on m_resultEvent in rounds of timeout milliseconds.
                    // A round also counts as answered at once while C4System reports
                    // ControllerIsUpdating.
                    if ( !async )
                    {
                        bool responded = false;
                        do
                        {
                            if (m_resultEvent.WaitOne(timeout, false) || C4System.Instance.ControllerIsUpdating)
                            {
                                responded = true;
                                break;
                            }
                        }
                        // After each timed-out round the user is asked whether to keep waiting.
                        // Yes starts another round; No leaves responded false.
                        while (C4System.Instance.ShowMessageBox("Director is not responding to commands. \nWould you like to keep waiting for a response?",
                                                                 "Director not responding", MessageBoxButtons.YesNo, MessageBoxIcon.Error,
                                                                 MessageBoxDefaultButton.Button1) == DialogResult.Yes);
                        // Giving up tears down the connection first. The ControllerException
                        // thrown next is caught by the handler below, so the caller receives null;
                        // because m_connection is already null, the Disconnect there raises no
                        // Disconnected event.
                        if (!responded)
                        {
                            this.CleanupConnection();
                            throw new ControllerException("Director failed to respond to commands.", null);
                        }
                    }
                    else
                    {
                        // An async send discards any earlier reply, so it returns null.
                        this.m_soapResult = null;
                    }
                }
                catch (Exception e)
                {
                    log.Error("Error writing to socket stream", e);
                    this.Disconnect();
                    return null;
                }

                // A reply whose content is a badrequest param is turned into "", so callers treat
                // it like an empty answer.
                if (null != m_soapResult && m_soapResult.StartsWith("<param name=\"badrequest\""))
                {
                    m_soapResult = "";
                }
                resultData = this.m_soapResult;

                return resultData;
            }
            finally
            {
                // Released in finally, so an exception after the lock was taken does not leave
                // later calls blocked.
                Monitor.Exit(m_locker);
            }
        }

        /// <summary>
        /// Fire-and-forget form: sends asynchronously with a zero timeout and no wait. It returns
        /// null once the request is written, or "" when there is no connection.
        /// </summary>
        private string CallMethod(string methodName, params object[] args)
        {
            return this.CallMethod(methodName, true, 0, args);
        }

        /// <summary>
        /// Lets the caller choose between synchronous and asynchronous sends, with m_defaultTimeout
        /// for each wait round. Query wrappers that pass false come through here unless they name
        /// their own timeout.
        /// </summary>
        private string CallMethod(string methodName, bool async, params object[] args)
        {
            return this.CallMethod(methodName, async, m_defaultTimeout, args);
        }
        #endregion

        #region Connection Properties

        public string IPAddress
        {
            get
            {
                lock (m_connectionMutex)
                {
                    return (m_connection != null) ? m_connection.Address : "";
                }
            }
        }

        public int Port
        {
            get
            {
                lock (m_connectionMutex)
                {
                    return (m_connection != null) ? m_connection.Port : 0;
                }
            }
        }

        public bool IsSSL
        {
            get
            {
                lock (m_connectionMutex)
                {
                    // Reports TLS from the runtime type of the connection's stream, not from the
                    // flag that was passed to Connect.
                    return m_connection != null && m_connection.GetStream() is SslStream;
                }
            }
        }

        /// <summary>
        /// Any port other than 5020 and 5021 counts as emulated. With no connection Port is 0, so
        /// this returns true.
        /// </summary>
        public bool Emulated
        {
            get
            {
                return Port != 5020 && Port != 5021;
            }
        }

        /// <summary>
        /// Tests only whether a connection object exists, without taking the lock and without
        /// asking the socket. CallMethod also checks the socket's Connected flag.
        /// </summary>
        public bool Connected()
        {
            return (m_connection != null);
        }
        #endregion

        #region Commands

        #region Connection Commands

        internal string GetVersionInfo()
        {
            string result = this.CallMethod( "GetVersionInfo", false );

            // <version type="platinum" major="2" minor="1" sn="00041358" project="" />

            return result;
        }

		public void GetCurrentCredentials(out string user) 
		{
			user = this.m_current_username;
		}

		/// <summary>
		/// Compares against the user stored by the last successful Login, which is "" after any
		/// disconnect.
		/// </summary>
		public bool isUserLoggedIn(string username)
		{
			if (username == m_current_username)
				return (true);
			return (false);
		}

		public uint SessionID
		{
			get
			{
				return m_sessionID;
			}
		}

        /// <summary>
        /// Logs in with a crypt-hashed, Base64-encoded password and stores the returned session id,
        /// which BuildMessage sends with every later request. Returns true only for a nonzero id,
        /// and m_sessionID stays 0 on every path that returns false.
        /// </summary>
        internal bool Login(string user, string password)
        {
			this.m_sessionID = 0; // reset the session in all non-success cases

			// The password is hashed by UnixCrypt with a fixed salt, and the UTF-8 bytes of the
			// hash are Base64-encoded. AddUser and ModUser repeat the same two steps.
			byte[] digiwarhash = Encoding.UTF8.GetBytes(UnixCrypt.Crypt("4J", password));
			string hashedpassword = Convert.ToBase64String(digiwarhash);

            string result = this.CallMethod("Login", false,
                "UserName", user,
                "UserPassword", hashedpassword);

			// A reply that is not well-formed XML falls to the outer handler. If its text is not
			// an unsigned integer, Parse throws to the caller instead of the method returning
			// false.
			try
			{
				XmlDocument resdoc = new XmlDocument();
				// Wrapping the reply in <r> lets a reply made of several sibling param elements,
				// or of plain text, load as one document.
				resdoc.LoadXml("<r>" + result + "</r>");

				//	<method name="Login" result="1">
				//	<param name="session_id" type="ulong">2826796814</param>
				//	<param name="user_id" type="ulong">0</param>
				//	<param name="last_activity" type="number">1361367</param>
				//	<param name="user_login"></param>
				//	<param name="user_groups"></param>

				try
				{
					// The union accepts a session_id element, a param named session_id, or a bare
					// text reply, which is an <r> with no child elements. "123" becomes <r>123</r>
					// and session 123. A null reply becomes <r></r>, and its empty text makes
					// Parse throw, so the method returns false. Params without a session_id make
					// SelectSingleNode return null, which also returns false.
					m_sessionID = UInt32.Parse(resdoc.SelectSingleNode("/r/session_id | /r/param[@name='session_id'] | /r[not(*)]").InnerText);
				}
				catch (Exception)
				{
					return (false);
				}
			}
			catch (XmlException)
			{
				// Not xml: the reply is taken as a plain session id.
				m_sessionID = UInt32.Parse(result);
			}

			if (m_sessionID != 0)
			{
				this.m_current_username = user;
				return true;
			}

            return false;
        }

        public string GetWebServiceInfo()
        {
            string result = this.CallMethod("GetWebServiceInfo", false);

            return result;
        }

        /// <summary>
        /// Sent asynchronously, so nothing comes back. The parameter name password keeps the
        /// request out of the debug log.
        /// </summary>
        public void SetWebServiceInfo(string username, string password, string account)
        {
            this.CallMethod("SetWebServiceInfo", "username", username, "password", password, "account", account);
        }
        #endregion

        #region ProjectItems

        /// <summary>
        /// Goes through the params-only overload, so it is sent asynchronously; the bool goes out
        /// as 1 or 0.
        /// </summary>
        internal void EnableEvents(bool enabled)
        {
            this.CallMethod("EnableEvents",
                "enable", enabled);
        }

        internal void AddBinding(int idProviderDevice, int idProviderBinding, int idConsumerDevice,
                                                    int idConsumerBinding, string bindclass)
        {
            this.CallMethod("AddBinding",
                "idproviderdevice", idProviderDevice, "idproviderbinding", idProviderBinding,
                "idconsumerdevice", idConsumerDevice, "idconsumerbinding", idConsumerBinding,
                "class", bindclass);
        }

        /// <summary>
        /// Returns the new code item id parsed from the reply, or 0 when the reply is null, empty
        /// or not an integer. The cmdcond parameter carries xmlCodeItem, which is embedded raw when
        /// it looks like markup.
        /// </summary>
        public int AddCodeItem(int idDevice, int idEvent, int idParent, int idBefore, CodeItemType type, int idCmdCondDevice,
                                    string display, string xmlCodeItem)
        {
            int id = 0;
            string resultData = this.CallMethod("AddCodeItem", false,
                                                  "iddevice", idDevice,
                                                  "idevent", idEvent,
                                                  "idparentcodeitem", idParent,
                                                  "idbeforecodeitem", idBefore,
                                                  "type", (int)type,
                                                  "idcmdconddevice", idCmdCondDevice,
                                                  "displayname", display,
                                                  "cmdcond", xmlCodeItem);

            try
            {
                // Convert.ToInt32 returns 0 for a null reply (a failed call) without logging. An
                // empty reply (not connected, or badrequest) throws FormatException and is logged.
                // Both cases end as 0.
                id = Convert.ToInt32(resultData);
            }
            catch (Exception e)
            {
                log.Error("Error getting method result", e);
            }

            return id;
        }

        /// <summary>
        /// Like the shorter AddItem overload but with an agent id, and each wait round lasts
        /// m_addItemTimeout instead of the default.
        /// </summary>
        internal int AddItem(int idParent, string name, ItemType type, string xmlData, int idAgent)
        {
            int timeout = this.m_addItemTimeout;
            int id = 0;
            string resultData = this.CallMethod( "AddItem", false, timeout, 
                                                  "idparent", idParent,
                                                  "name", name,
                                                  "type", (int)type,
                                                  "data", xmlData,
                                                  "idagent", idAgent );

            try
            {
                id = Convert.ToInt32( resultData );
            }
            catch ( Exception e )
            {
                log.Error( "Error getting method result", e );
            }

            return id;
        }

        /// <summary>
        /// Adds a protocol item and its proxies in one call and returns the new ids in the order
        /// they appear in the reply. An empty list means the call failed or the project was locked.
        /// </summary>
        internal List<int> AddItems( int idParent, DriverItemData protocolItem, List<DriverItemData> proxyItems )
        {
            StringWriter str = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter( str );

            // Produces <items><protocol>…</protocol><proxy>…</proxy>…</items>, with
            // DriverItemData.ToXml choosing each element name from the item type. BuildMessage
            // later embeds the whole string raw, since it starts with < and ends with >.
            writer.WriteStartElement( "items" );
            protocolItem.ToXml( writer );
            if ( proxyItems != null )
            {
                foreach ( DriverItemData proxyData in proxyItems )
                {
                    proxyData.ToXml( writer );
                }
            }
            writer.WriteEndElement();

            writer.Close();

            string resultData = this.CallMethod("AddItems", false, m_addItemTimeout,
                                                "idparent", idParent,
                                                "items", str.ToString());
            // "Project is locked" arrives as plain text rather than XML, so it is filtered out
            // along with null and "" before parsing.
            if (!string.IsNullOrEmpty(resultData) && resultData != "Project is locked")
            {
                List<int> returnValue = new List<int>();
                int id;
                XmlDocument resultDoc = XmlConvert.CreateDocument(resultData);
                // Id elements that do not parse as integers are skipped, so the list can be
                // shorter than the number of items sent. For example
                // <items><id>12</id><id>x</id><id>13</id></items> yields [12, 13].
                foreach (XmlNode id_node in resultDoc.SelectNodes("//items/id"))
                {
                    if (int.TryParse(id_node.InnerText, out id))
                    {
                        returnValue.Add(id);
                    }
                }

                return returnValue;
            }
            else
            {
                log.Error("Bad return from AddItems (empty or null)");
                return new List<int>();
            }
        }

        /// <summary>
        /// Reads the whole file into memory and closes the reader before sending the text
        /// synchronously with the file's name.
        /// </summary>
        internal void UpdateProjectC4i(FileInfo file)
        {
            StreamReader strReader = file.OpenText();
            string xmlData = strReader.ReadToEnd();
            strReader.Close();

            this.CallMethod("UpdateProjectC4i", false,
                "name", file.Name,
                "c4i", xmlData);
        }

        internal string GetAllCodeItems()
        {
            string result = this.CallMethod( "GetAllCodeItems", false );

            return result;
        }

        /// <summary>
        /// Add a project item
        /// </summary>
        /// <param name="idParent">The id of the parent; 0 for a root level item</param>
        /// <param name="name">The name of the project item</param>
        /// <param name="type">The type of the project item</param>
        /// <param name="xmlData">Data for the project item.  Can be an empty string, but must not be null</param>
        /// <returns>The id of the new object</returns>
        internal int AddItem(int idParent, string name, ItemType type, string xmlData)
        {
            return this.AddItem( idParent, name, type, xmlData, 0 );
        }

        internal int AddMediaInfo( int idDevice, string type, string location, string xmlMediaInfo )
        {
            int id = 0;
            string resultData = this.CallMethod( "AddMediaInfo", false, 
                                                    "iddevice", idDevice,
                                                    "type", type,
                                                    "location", location,
                                                    "info", xmlMediaInfo );

            try
            {
                id = Convert.ToInt32( resultData );
            }
            catch ( Exception e )
            {
                log.Error( "Error getting method result", e );
            }
            return id;
        }

        /// <summary>
        /// The reply is read into a local that is not used; the call is still synchronous, so it
        /// waits for the controller.
        /// </summary>
        internal void AddSongToPlaylist( int playlistID, int songID, int sequence )
        {
            string result = this.CallMethod( "AddSongToPlaylist", false, 
                                                "idplaylist", playlistID,
                                                "idsong", songID, 
                                                "sequence", sequence );
        }

        internal void ModifyMediaInfo( int idDevice, int idMedia, string type, string location, string xmlMediaInfo )
        {
            string result = this.CallMethod( "ModifyMediaInfo", "iddevice", idDevice, "idmedia", idMedia, "type", type, "location", location, "info", xmlMediaInfo );
        }

        /// <summary>
        /// Only the first entry of searchType is sent. An empty array throws
        /// IndexOutOfRangeException before anything is sent.
        /// </summary>
        internal void AddNetworkBinding( int idDevice, int idBinding, int type, string address, string[] searchType )
        {
            this.CallMethod( "AddNetworkBinding", "idDevice", idDevice, "networkbindingid", idBinding, "type", type, "address", address, "searchtype", searchType[ 0 ] );
        }

        #endregion

        #region Project Commands

        /// <summary>
        /// Synchronous, with m_loadProjectTimeout for each wait round, so the user is not asked to
        /// keep waiting after only the default timeout.
        /// </summary>
        internal void Download( string xmlData, int flags )
        {
            this.CallMethod( "Download", false, m_loadProjectTimeout, "project", xmlData, "flags", flags );
        }

        internal void DownloadDriver(string filename, string data)
        {
            this.CallMethod("DownloadDriver", "filename", filename, "data", data);
        }

        internal void EditDeviceData( int idItem, string xmlData, string newName )
        {
            this.CallMethod( "EditDeviceData", "iditem", idItem, "data", xmlData, "newname", newName );
        }

        internal void EditItemData( int idItem, string xmlData )
        {
            this.CallMethod( "EditItemData", "iditem", idItem, "data", xmlData );
        }

        internal void EditItemName( int idItem, string name )
        {
            this.CallMethod( "EditItemName", "iditem", idItem, "name", name );
        }

        internal string GetBindingsByClass(string bindingClass, bool isProvider)
        {
            string result = this.CallMethod("GetBindingsByClass", false, "class", bindingClass, "isprovider", isProvider);

            return result;
        }

        internal string GetBindingsByDevice(int idDevice)
        {
            string result = this.CallMethod("GetBindingsByDevice", false, "iddevice", idDevice);

            return result;
        }

        internal string GetBindingsByType(int type, bool isProvider)
        {
            string result = this.CallMethod("GetBindingsByType", false, "type", type, "isprovider", isProvider);

            return result;
        }

        internal string GetCodeItems(int idDevice, int idEvent)
        {
            string result = this.CallMethod("GetCodeItems", false, "iddevice", idDevice, "idevent", idEvent);

            return result;
        }

        internal void ExecuteEvent( int idDevice, int idEvent )
        {
            this.CallMethod( "ExecuteCommand", "iddevice", idDevice, "idevent", idEvent );
        }

        internal string GetItem( int idItem )
        {
            string result = this.CallMethod( "GetItem", false, "iditem", idItem );

            return result;
        }

        internal string GetItems( ItemFilter filter )
        {
            string result = this.CallMethod( "GetItems", false, m_loadProjectTimeout, "filter", (int)filter );

            return result;
        }

        internal string GetStoredAudio( string szDeviceIDs, string szType )
        {
            string result = this.CallMethod( "GetStoredAudio", false, "iddevices", szDeviceIDs, "type", szType );
            return result;
        }

        internal string GetMediaByDevice( int idDevice, string type )
        {
            string result = this.CallMethod( "GetMediaByDevice", false, "iddevice", idDevice, "type", type );
            return result;
        }

        internal string GetMediaByType( string type )
        {
            string result = this.CallMethod( "GetMediaByType", false, "type", type );
            return result;
        }

        internal string GetSongsByAlbum( int mediaID )
        {
            string result = this.CallMethod( "GetSongsByAlbum", false, "idmedia", mediaID );
            return result;
        }

        internal void RemoveMediaByDevice( int idDevice, string type )
        {
            this.CallMethod( "RemoveMediaByDevice", "iddevice", idDevice, "type", type );
        }

        internal void RemoveAllPlaylists()
        {
            this.CallMethod( "RemoveAllPlaylists", false );
        }

        internal void RemoveSongFromAlbum( int idPlaylist, int idSong )
        {
            string result = this.CallMethod( "RemoveSongFromPlaylist", false,
                                                "idplaylist", idPlaylist,
                                                "idsong", idSong );
        }

        internal void RemoveMediaData( int idDevice, string type, int idMedia )
        {
            this.CallMethod( "RemoveMediaData", 
                "iddevice", idDevice, 
                "idmedia", idMedia, 
                "type", type );
        }

        internal string GetMediaInfo( int idMedia, string type )
        {
            string result = this.CallMethod( "GetMediaInfo", false, 
                "idmedia", idMedia, 
                "type", type );
            return result;
        }

        /// <summary>
        /// True only for the exact reply "1"; anything else, including null after a failure, gives
        /// false.
        /// </summary>
        internal bool SongExists( int deviceID, string location )
        {
            string resultData = this.CallMethod( "SongExists", false,
                                                    "iddevice", deviceID,
                                                    "location", location );
            if ( resultData == "1" )
            {
                return true;
            }
            return false;
        }

        internal int GetAlbumID( int deviceID, string location, string title, string artist )
        {
            int id = 0;
            string resultData = this.CallMethod( "GetAlbumID", false,
                                                    "location", location,
                                                    "iddevice", deviceID,
                                                    "title", title,
                                                    "artist", artist );

            try
            {
                id = Convert.ToInt32( resultData );
            }
            catch ( Exception e )
            {
                log.Error( "Error getting method result", e );
            }

            return id;
        }

        internal void ReloadMediaDatabase()
        {
            this.CallMethod( "ReloadDatabase", false );
        }

        internal string GetNetworkBindingByDevice( int idDevice )
        {
            string result = this.CallMethod( "GetNetworkBindingsByDevice", false, "iddevice", idDevice );
            return result;
        }

        internal string GetNetworkBinding( int idDevice, int idBinding )
        {
            string result = this.CallMethod( "GetNetworkBinding", false, 
                                                "iddevice", idDevice,
                                                "idbinding", idBinding );
            return result;
        }

        internal string GetNetworkBindings( int addressType )
        {
            string result = this.CallMethod( "GetNetworkBindings", false, "type", addressType );

            return result;
        }

        internal string GetNetworkConnections()
        {
            string result = this.CallMethod( "GetNetworkConnections", false );

            return result;
        }

        internal string GetPhysicalDevices()
        {
            string result = this.CallMethod( "GetPhysicalDevices", false );

            return result;
        }

        /// <summary>
        /// Sends the first search type as the type parameter and the remaining ones as a
        /// search_types XML list, which BuildMessage embeds raw.
        /// </summary>
        internal void IdentifyDevice(int idDevice, string[] types, int bindingid)
        {
            // Build the xml doc	
            StringWriter str = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(str);

            writer.WriteStartElement("search_types");
            string firstType = null;
            // Example: types {"a", "b", "c"} gives type "a" and
            // <search_types><type>b</type><type>c</type></search_types>. An empty array leaves
            // firstType null, which BuildMessage writes as a param with no type or value.
            foreach (string type in types)
            {
                if (firstType == null)
                {
                    firstType = type;
                    continue;
                }
                writer.WriteElementString("type", type);
            }
            writer.WriteEndElement();
            writer.Close();

            this.CallMethod("IdentifyDevice",
                "iddevice", idDevice, "type", firstType, "types", str.ToString(), "idbinding", bindingid);
        }

        internal void CancelIdentify()
        {
            this.CallMethod("CancelIdentify", false);
        }

        internal void AllowZigBeeJoin(int idZserver)
        {
            AllowZigBeeJoin(idZserver, 254);
        }

        internal void AllowZigBeeJoin(int idZserver, int joinTimeout)
        {
            this.CallMethod("AllowZigbeeJoin", "iddevice", idZserver, "timeout", joinTimeout);
        }

        public void MoveCodeItem(int idDevice, int idEvent, int idCodeItem, int idNewParent, int idBeforeItem)
        {
            this.CallMethod("MoveCodeItem",
                "iddevice", idDevice, "idevent", idEvent, "idcodeitem", idCodeItem,
                "idnewparentcodeitem", idNewParent, "idBeforeCodeItem", idBeforeItem);
        }

        internal void MoveItem(int idItem, int newParentItem, int idBeforeItem)
        {
            this.CallMethod("MoveItem", "idItem", idItem, "idparent", newParentItem, "idbeforeitem", idBeforeItem);
        }

        /// <summary>
        /// Synchronous with no parameters, and each wait round uses the project-load timeout.
        /// </summary>
        internal void New()
        {
            this.CallMethod("New", false, m_loadProjectTimeout);
        }

        internal void RemoveBinding(int idDevice, int idBinding, string bindingClass)
        {
            this.CallMethod("RemoveBinding", "idconsumerdevice", idDevice, "idconsumerbinding", idBinding, "class", bindingClass);
        }

        internal void RemoveCodeItem(int idDevice, int idEvent, int idCodeItem)
        {
            this.CallMethod("RemoveCodeItem", "iddevice", idDevice, "idevent", idEvent, "idcodeitem", idCodeItem);
        }

        internal void RemoveItem(int idItem)
        {
            this.CallMethod("RemoveItem", "iditem", idItem);
        }

        internal void RemoveNetworkBinding(int idDevice, int idNetworkbinding)
        {
            this.CallMethod("RemoveNetworkBinding", "iddevice", idDevice, "networkbindingid", idNetworkbinding);
        }

        /// <summary>
        /// Sends the SendToDeviceAsync method asynchronously, so no reply is returned.
        /// SendToDeviceEx below sends SendToDevice synchronously and returns its reply.
        /// </summary>
        internal void SendToDevice(int idDevice, string data)
        {
            this.CallMethod("SendToDeviceAsync", "iddevice", idDevice, "data", data);
        }

        internal string SendToDeviceEx(int idDevice, string data)
        {
            string result = this.CallMethod("SendToDevice", false, "iddevice", idDevice, "data", data);

            return result;
        }

        /// <summary>
        /// The flags are sent as their integer value, as a number param.
        /// </summary>
        internal string Upload(UploadFlags flags)
        {
            string result = this.CallMethod("Upload", false, "flags", (int)flags);

            return result;
        }

        internal void PIP()
        {
            this.CallMethod("PIP");
        }
        #endregion

        #region Project Item Types

        /// <summary>
        /// Returns the new variable's id, or 0 when the reply is missing or not an integer.
        /// readOnly goes out as 1 or 0.
        /// </summary>
        internal int AddVariable(string name, string value, int variabletype, bool readOnly)
        {
            int id = 0;
            string resultData = this.CallMethod("AddVariable", false,
                                                  "name", name,
                                                  "value", value,
                                                  "type", variabletype,
                                                  "readonly", readOnly);

            try
            {
                id = Convert.ToInt32(resultData);
            }
            catch (Exception e)
            {
                log.Error("Error getting method result", e);
            }

            return id;
        }

        internal void RemoveVariable(int variableID)
        {
            this.CallMethod("RemoveVariable", "idvariable", variableID);
        }

        internal void RenameVariable(int variableID, string name)
        {
            this.CallMethod("RenameVariable", "idvariable", variableID, "name", name);
        }

        internal void ModifyVariable(int variableID, string value)
        {
            this.CallMethod("ModifyVariable", "idvariable", variableID, "value", value);
        }

        internal string GetVariables(bool userOnly)
        {
            // userOnly is sent as the number 1 or 0, not as a bool param.
            string result = this.CallMethod("GetVariables", false, "useronly", userOnly ? 1 : 0);

            return result;
        }

        internal string GetVariablesByType(int type)
        {
            string result = this.CallMethod("GetVariablesByType", false, "type", type);

            return result;
        }

        internal string GetVariablesByDevice(int deviceID)
        {
            string result = this.CallMethod("GetVariablesByDevice", false, "iddevice", deviceID);

            return result;
        }

        internal string GetVariable(int deviceID, int variableID)
        {
            string result = this.CallMethod("GetVariable", false, "iddevice", deviceID, "idvariable", variableID);

            return result;
        }

        internal string GetStateClasses()
        {
            string result = this.CallMethod("GetStateClasses");
            return result;
        }

        internal int AddVariableBinding(string name, int variabletype, string stateclass)
        {
            int id = 0;
            string resultData = this.CallMethod("AddVariableBinding", false,
                                                  "name", name,
                                                  "type", variabletype,
                                                  "stateclass", stateclass);

            try
            {
                id = Convert.ToInt32(resultData);
            }
            catch (Exception e)
            {
                log.Error("Error getting method result", e);
            }

            return id;
        }

        internal void RemoveVariableBinding(int idbinding)
        {
            this.CallMethod("RemoveVariableBinding", "idbinding", idbinding);
        }

        internal void RenameVariableBinding(int idbinding, string name)
        {
            this.CallMethod("RenameVariableBinding", "idbinding", idbinding, "name", name);
        }

        internal void ModifyVariableBinding(int idbinding, string value)
        {
            this.CallMethod("ModifyVariableBinding", "idbinding", idbinding, "value", value);
        }

        internal void CombineVariableBindings(int idbindingdest, int idbindingsrc)
        {
            this.CallMethod("CombineVariableBindings", "idbindingdest", idbindingdest, "idbindingsrc", idbindingsrc);
        }

        internal void AddVariableToBinding(int idbinding, int iddevice, int idvariable)
        {
            this.CallMethod("AddVariableToBinding", "idbinding", idbinding, "iddevice", iddevice, "idvariable", idvariable);
        }

        internal void RemoveVariableFromBinding(int idbinding, int iddevice, int idvariable)
        {
            this.CallMethod("RemoveVariableFromBinding", "idbinding", idbinding, "iddevice", iddevice, "idvariable", idvariable);
        }

        internal string GetVariableBinding(int idbinding)
        {
            string result = this.CallMethod("GetVariableBinding", false, "idbinding", idbinding);

            return result;
        }

        internal string GetVariableBindings()
        {
            string result = this.CallMethod("GetVariableBindings", false);

            return result;
        }

        internal string GetUUIDToDeviceMap()
        {
            string result = this.CallMethod("GetUUIDToDeviceIdMap", false);

            return result;
        }

        /// <summary>
        /// Only the reply "1" counts as locked, so a failed or disconnected call reads as unlocked.
        /// </summary>
        internal bool IsProjectLocked()
        {
            string resultData = this.CallMethod("IsProjectLocked", false);
            if (resultData == "1")
            {
                return true;
            }
            return (false);
        }
        #endregion

        #endregion

        /// <summary>
        /// Counts as virtual only when the stored address string is exactly the IPv4 loopback
        /// address; a host name such as localhost does not match.
        /// </summary>
        public bool isVirtual()
		{
			if (IPAddress == "127.0.0.1")
				return (true);
			return (false);
		}

        #region ACL 

        /// <summary>
        /// This method and the other group and user methods below send synchronously and return the
        /// raw reply string to the caller.
        /// </summary>
        internal string AddGroup(string name)
        {
            return CallMethod("AddGroup", false,
                "GroupName", name);
        }

        /// <summary>
        /// A uint id such as gid goes out with type ulong, as BuildMessage maps it.
        /// </summary>
        internal string RemGroup(uint gid)
        {
            return CallMethod("RemGroup", false,
                "GroupID", gid);
        }

        internal string ModGroup(uint gid, string name)
        {
            return CallMethod("ModGroup", false,
                "GroupID", gid,
                "GroupName", name);
        }

        internal string AddRoomToGroup(uint gid, uint rid)
        {
            return CallMethod("AddRoomToGroup", false,
                "GroupID", gid,
                "RoomID", rid);
        }

        internal string AddAdminToGroup(uint gid, uint admin_gid)
        {
            return CallMethod("AddAdminToGroup", false,
                "GroupID", gid,
                "AdminID", admin_gid);
        }

        internal string RemRoomFromGroup(uint gid, uint rid)
        {
            return CallMethod("RemRoomFromGroup", false,
                "GroupID", gid,
                "RoomID", rid);
        }

        internal string ClearRoomsFromGroup(uint gid)
        {
            return CallMethod("ClearRoomsFromGroup", false,
                "GroupID", gid);
        }

		internal string ClearAdminsFromGroup(uint gid)
		{
			return CallMethod("ClearAdminsFromGroup", false,
				"GroupID", gid);
		}

        /// <summary>
        /// The read, write and execute flags are each sent as 1 or 0.
        /// </summary>
        internal string ModPermOnGroup( uint gid, string perm_name, string category, bool read, bool write, bool execute )
        {
            return this.CallMethod( "ModPermOnGroup", false,
                "GroupID", gid,
                "PermName", perm_name,
                "Category", category,
                "Read", read,
                "Write", write,
                "Execute", execute );
        }

        internal string AddPermToGroup( uint gid, string perm_name, string category, bool read, bool write, bool execute )
        {
            return this.CallMethod( "AddPermToGroup", false, 
                "GroupID", gid, 
                "PermName", perm_name,
                "Category", category,
                "Read", read,
                "Write", write,
                "Execute", execute );
        }

        /// <summary>
        /// The password is hashed exactly as in Login before it is sent, and the Password parameter
        /// name keeps the request out of the debug log.
        /// </summary>
        internal string AddUser(string login, string email, string fullname, string password, string phone, bool superuser)
        {
            byte[] digiwarhash = Encoding.UTF8.GetBytes(UnixCrypt.Crypt("4J", password));
            string hashedpassword = Convert.ToBase64String(digiwarhash);

            return CallMethod("AddUser", false,
               "Login", login,
               "Email", email,
               "Fullname", fullname,
               "Password", hashedpassword,
               "Phone", phone,
               "Superuser", superuser);
        }

        /// <summary>
        /// Refuses to remove the account this session logged in with, by comparing login names. In
        /// that case it shows a box and returns "" without contacting the controller; otherwise
        /// only the user id is sent.
        /// </summary>
        internal string RemUser(uint uid, string login, string password)
        {
            if (m_current_username == login)
            {
                // silly but friendly - if someone tries to kill themself
                // from this session, block it because it might
                // cause difficulty if they want to log back in.
                MessageBox.Show("Cannot remove user, since you are currently logged in using that account !!!");
                return ("");
            }
            return CallMethod("RemUser", false,
               "UserID", uid);
        }

        /// <summary>
        /// The password argument is hashed and sent on every call, together with the other user
        /// fields.
        /// </summary>
        internal string ModUser(uint uid, string login, string email, string fullname, string password, string phone, bool superuser)
        {
            byte[] digiwarhash = Encoding.UTF8.GetBytes(UnixCrypt.Crypt("4J", password));
            string hashedpassword = Convert.ToBase64String(digiwarhash);

            return CallMethod("ModUser", false,
                "UserID", uid,
                "Login", login,
                "Email", email,
                "Fullname", fullname,
                "Password", hashedpassword,
                "Phone", phone,
                "Superuser", superuser);
        }

        internal string AddGroupToUser(uint uid, uint gid)
        {
            return CallMethod("AddGroupToUser", false,
               "UserID", uid,
               "GroupID", gid);
        }

        internal string RemGroupFromUser(uint uid, uint gid)
        {
            return CallMethod("RemGroupFromUser", false,
               "UserID", uid,
               "GroupID", gid);
        }

        internal string ClearGroupsFromUser(uint uid)
        {
            return CallMethod("ClearGroupsFromUser", false,
                "UserID", uid);
        }

        internal string GetAclXml()
        {
            string xml = CallMethod("GetAclXml", false);
            return (xml);
        }

        #endregion

        internal string GetStoredPhotoFiles(string location)
        {
            string result = this.CallMethod("GetStoredPhotoFiles", "location", location);
            return result;
        }

        /// <summary>
        /// This method and the device and mini-app methods down to CancelMiniAppJoin and
        /// AddNodeToMiniApp send asynchronously and return nothing to the caller.
        /// </summary>
        internal void GetControllerDisabled()
        {
            this.CallMethod("GetControllerDisabled");
        }

        internal void GetAllZigBeeNodes(int deviceId)
        {
            this.CallMethod("GetAllZigbeeNodes", "iddevice", deviceId);
        }

        internal void GetZigBeeZaps(int deviceId)
        {
            this.CallMethod("GetZigbeeZaps", "iddevice", deviceId);
        }

        internal void GetZigBeeMeshInfo(int deviceId)
        {
            this.CallMethod("GetZigbeeMeshInfo", "iddevice", deviceId);
        }

        internal void GetZigBeeZserverInfo(int deviceId)
        {
            this.CallMethod("GetZigbeeZserverInfo", "iddevice", deviceId);
        }

        public void MoveZapCoordinatorInfo(int newZapDeviceId, int oldZapDeviceId)
        {
            this.CallMethod("ModifyZapMeshInfo", "id_new_zap", newZapDeviceId, "id_old_zap", oldZapDeviceId);
        }

        public void AllowMiniAppJoin()
        {
            this.CallMethod("AllowMiniAppJoin");
        }

        public void CancelMiniAppJoin()
        {
            this.CallMethod("CancelMiniAppJoin");
        }

        public void AddNodeToMiniApp(string euid)
        {
            this.CallMethod("AddNodeToMiniApp", "euid", euid);
        }

        // get info about a specific instance of the controller/director
        public DirectorInfo GetDirectorInfo()
        {
            // Returns null when the call failed or the reply was empty; otherwise DirectorInfo is
            // built from the reply text.
            string result = this.CallMethod("GetDirectorInfo", false);
            if (!string.IsNullOrEmpty(result))
                return new DirectorInfo(result);
            else
                return null;
        }

        // ask the director for a list of miniapps that can be upgraded
        public string GetMiniAppUpgradeInfo()
        {
            string result = this.CallMethod("GetMiniAppInfo", false);
            return result;
        }

        /// <summary>
        /// Sent asynchronously. info must not be null, and each of its fields is escaped as text
        /// unless it looks like markup.
        /// </summary>
        public void SetLocale(LocaleInfo info)
        {
            this.CallMethod("SetLocale", 
                "locale", info.Locale, 
                "secondary_locale", info.SecondaryLocale,
                "encoding", info.Encoding);
        }

        public void SetTimeZone(string timeZone)
        {
            this.CallMethod("SetTimezone", "Timezone", timeZone);
        }

        /// <summary>
        /// Parses a locale_info document into LocaleInfo, and a missing child element leaves its
        /// field "". A null document from CreateDocument gives null, and any exception is logged
        /// and also gives null.
        /// </summary>
        internal static LocaleInfo ParseGetLocale(string xml)
        {
            LocaleInfo info = null;

            try
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (null != doc)
                {
                    info = new LocaleInfo();
                    XmlNode locale = doc.SelectSingleNode("/locale_info/locale");
                    if (null != locale)
                    {
                        info.Locale = locale.InnerText;
                    }
                    locale = doc.SelectSingleNode("/locale_info/secondary_locale");
                    if (null != locale)
                    {
                        info.SecondaryLocale = locale.InnerText;
                    }
                    locale = doc.SelectSingleNode("/locale_info/encoding");
                    if (null != locale)
                    {
                        info.Encoding = locale.InnerText;
                    }
                }
            }
            catch (Exception)
            {
                log.Error(string.Format("In {0}, I was unable to parse the returned locale '{1}'",
                    System.Reflection.MethodBase.GetCurrentMethod(),
                    xml));
                // I'm just going to effectively return null if this fails
                // for some reason.  We shouldn't be here anyway.
            }

            return info;
        }

        public LocaleInfo GetLocale()
        {
            string xml = this.CallMethod("GetLocale", false);
            return ParseGetLocale(xml);
        }

        /// <summary>
        /// Maps each device listed under the upgradestate root to its enabled flag, skipping ids
        /// the item manager does not know. A null document is logged and gives an empty dictionary.
        /// </summary>
        public Dictionary<Device, bool> GetMiniAppUpgradeStatus()
        {
            string xml = this.CallMethod("GetMiniAppUpgradeStatus", false);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (null != doc)
            {
                Dictionary<Device, bool> returnVal = new Dictionary<Device, bool>();
                // A bare name passed to SelectSingleNode on the document matches only the root
                // element, so the reply must be rooted at upgradestate.
                XmlNode node = doc.SelectSingleNode("upgradestate");
                if (null != node)
                {
                    int deviceId;
                    bool enabled;
                    Device device;

                    foreach (XmlNode childnode in node.ChildNodes)
                    {
                        deviceId = XmlConvert.ToInt32(childnode.Attributes["id"]);
                        enabled = XmlConvert.ToBoolean(childnode.Attributes["enabled"]);
                        device = C4System.Instance.ItemManager.DeviceFromID(deviceId);
                        if (null != device)
                        {
                            // Dictionary.Add throws ArgumentException if the same device is listed
                            // twice.
                            returnVal.Add(device, enabled);
                        }
                    }
                }
                return returnVal;
            }
            else
            {
                log.Error("Bad return from GetMiniAppUpgradeStatus (empty or null)");
                return new Dictionary<Device, bool>();
            }
        }

        /// <summary>
        /// Returns whatever the root allow element converts to, and false when no document could be
        /// created from the reply.
        /// </summary>
        public bool IsMiniAppUpgradeChangeAvailable(Device d)
        {
            string xml = this.CallMethod("IsMiniAppUpgradeChangeAvailable", false, "iddevice", d.ID);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (null != doc)
            {
                XmlNode node = doc.SelectSingleNode("allow");
                return (XmlConvert.ToBoolean(node));
            }
            else
            {
                return (false);
            }
        }

        public bool IsMiniAppUpgradeAvailable()
        {
            string xml = this.CallMethod("IsMiniAppUpgradeAvailable", false);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (null != doc)
            {
                XmlNode node = doc.SelectSingleNode("allow");
                return (XmlConvert.ToBoolean(node));
            }
            else
            {
                return (false);
            }
        }

        public void EnableMiniAppUpgrade(Device d)
        {
            this.CallMethod("EnableMiniAppUpgrade", "iddevice", d.ID);
        }

        public void DisableMiniAppUpgrade(Device d)
        {
            this.CallMethod("DisableMiniAppUpgrade", "iddevice", d.ID);
        }

        public void SetMiniAppChannel(string channel)
        {
            this.CallMethod("SetMiniAppChannel", "channel", channel);
        }

        /// <summary>
        /// Returns the text of a root channel element, and "" when no document could be created
        /// from the reply.
        /// </summary>
        public string GetCurrentMiniAppChannel(Device d)
        {
            string xml = this.CallMethod("GetCurrentMiniAppChannel", false, "iddevice", d.ID);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (null != doc)
            {
                XmlNode node = doc.SelectSingleNode("channel");
                return (XmlConvert.ToText(node));
            }
            else
            {
                return ("");
            }
        }

        public void RemoveAllZigbeeNodes(int deviceId)
        {
            this.CallMethod("RemoveAllZigbeeNodes", "iddevice", deviceId);
        }

        public void ClearZigbeeProject()
        {
            this.CallMethod("ClearZigbeeProject");
        }

        /// <summary>
        /// Asks the controller to check a password. A root success element gives true; a root fail
        /// element gives false with its text in error. Any other reply, or none, gives false and
        /// leaves error "". The parameter name keeps the request out of the debug log.
        /// </summary>
        public bool AuthenticatePassword(string password, out string error)
        {
            error = "";
            string xml = this.CallMethod("AuthenticatePassword", false,
                                            "password", password);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (doc != null)
            {
                XmlNode node = doc.SelectSingleNode("success");
                if (node != null)
                {
                    return (true);
                }
                node = doc.SelectSingleNode("fail");
                if (node != null)
                {
                    error = node.InnerText;
                }
                return (false);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// bool.TryParse accepts True or False in any letter case but not 1 or 0. Only a root
        /// sslonly element holding such true text yields true; everything else is false.
        /// </summary>
        public bool GetSSLOnly()
        {
            string xml = this.CallMethod("GetSSLOnly", false);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (null != doc)
            {
                XmlNode node = doc.SelectSingleNode("sslonly");
                if (null != node)
                {
                    bool val = false;
                    if (bool.TryParse(node.InnerText, out val))
                    {
                        return val;
                    }
                    else return false;
                }
            }
            return false;
        }

        public void SetSSLOnly(bool sslOnly)
        {
            this.CallMethod("SetSSLOnly", "sslonly", sslOnly);
        }

        /// <summary>
        /// Returns null when the reply is null, empty or not a parsable IP address.
        /// </summary>
        public System.Net.IPAddress GetLocalAddress()
        {
            string result = this.CallMethod("GetLocalAddress", false);
            System.Net.IPAddress ip = null;
            System.Net.IPAddress.TryParse(result, out ip);
            return ip;
        }

        /// <summary>
        /// Builds &lt;commands&gt; from each SysmanCommand in a scratch XmlDocument and sends its
        /// OuterXml synchronously. The string starts with &lt; and ends with &gt;, so BuildMessage
        /// embeds it raw; an empty list sends &lt;commands /&gt;.
        /// </summary>
        public void SendToSysman(List<SysmanCommand> cmds)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode commands = doc.CreateElement("commands");
            foreach (SysmanCommand sysCmd in cmds)
            {
                commands.AppendChild(sysCmd.ToXmlNode(doc));
            }

            this.CallMethod("SendToSysman", false,
                                        "commands", commands.OuterXml);
        }

        /// <summary>
        /// An empty or null reply yields a default schedule rather than null.
        /// </summary>
        public MediaDigitalScanSchedule SendGetScanSchedule()
        {
            string xmlSchedule = this.CallMethod("GetScanSchedule", false);
            if (!string.IsNullOrEmpty(xmlSchedule))
                return MediaDigitalScanSchedule.FromXml(xmlSchedule);
            else
                return new MediaDigitalScanSchedule();
        }

        public void SendSetScanSchedule(MediaDigitalScanSchedule schedule)
        {
            this.CallMethod("SetScanSchedule", "xml", schedule.ToXmlString());
        }

        /// <summary>
        /// Packs the scan settings into one &lt;xml&gt; document, sent raw as a single parameter
        /// and asynchronously. The flags are written with bool.ToString, so they read True or
        /// False, unlike bool params; add_items is always True.
        /// </summary>
        public void StartDigitalScan(List<int> deviceIds, List<string> audioExts, List<string> videoExts,
                                        bool useLookup, bool removeStaleMedia, bool syncFromTags)
        {

            StringWriter strWriter = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(strWriter);

            writer.WriteStartElement("xml");

            writer.WriteStartElement("device_ids");
            foreach (int id in deviceIds)
            {
                writer.WriteElementString("id", id.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("audio_extensions");
            foreach (string ext in audioExts)
            {
                writer.WriteElementString("ext", ext);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("video_extensions");
            foreach (string ext in videoExts)
            {
                writer.WriteElementString("ext", ext);
            }
            writer.WriteEndElement();

            writer.WriteElementString("do_server_lookup", useLookup.ToString());
            writer.WriteElementString("sync_items", syncFromTags.ToString());
            writer.WriteElementString("kill_orphans", removeStaleMedia.ToString());
            writer.WriteElementString("add_items", true.ToString());

            writer.WriteEndElement();

            this.CallMethod("StartDigitalScan", "xml", strWriter.ToString());
        }

        public void StopDigitalScan()
        {
            this.CallMethod("StopDigitalScan");
        }

        // version from sysman
        public string GetSystemVersion()
        {
            // Connects a SysManager to port 5800 of the same address. If no version is available
            // the first time, Packages is read before asking again. The SysManager is closed
            // before returning, and "" means neither read produced a version.
            SysManager sysMgr = new SysManager();
            sysMgr.Connect(this.IPAddress, 5800);
            SysmanVersion sysVer = sysMgr.Version;
            if (sysVer == null)
            {
                // If we weren't running Sysman, force it to start up and get the version.
                System.Collections.ArrayList sysPkgs = sysMgr.Packages;
                sysVer = sysMgr.Version;
            }
            sysMgr.Close();

            if (sysVer != null)
            {
                return sysVer.Version;
            }
            else return "";
        }

        /// <summary>
        /// Uses the controller's root common_name element when there is one. Otherwise it builds a
        /// name from a label chosen by the device type in GetDirectorInfo plus the last 12
        /// characters of the host name SysManager reports on port 5800. Returns "" when that host
        /// name is null or shorter than 12 characters.
        /// </summary>
        public string GetCommonName()
        {
            string xml = this.CallMethod("GetCommonName", false);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (doc != null)
            {
                XmlNode node = doc.SelectSingleNode("common_name");
                if (node != null)
                {
                    return node.InnerText;
                }
            }

            string common_name = "";
            SysManager sysMgr = new SysManager();
            sysMgr.Connect(this.IPAddress, 5800);
            string name = sysMgr.FullHostname;
            if ((null != name) && (name.Length >= 12))
            {
                // Example: a 17-character host name keeps characters 5 to 16, which are its last
                // 12.
                name = name.Substring(name.Length - 12, 12);

                string deviceType = this.GetDirectorInfo().DeviceType;

				//build of product names and device type from the Client.GetDirectorInfo
				string friendlyDeviceType = "UNKNOWN_DIRECTORY_DEVICE_TYPE";
				// Each known device-type string sets its own label. The tests are independent ifs,
				// but the strings are all different, so at most one matches.
				if (deviceType == "MediaController")
				{
					friendlyDeviceType = "quasario_mediacontroller";
				}

				if (deviceType == "HomeTheaterController")
				{
					friendlyDeviceType = "melvanex";
				}

				if (deviceType == "HomeController1000")
				{
					friendlyDeviceType = "meldator";
				}
				
				if (deviceType == "HomeController500")
				{
					friendlyDeviceType = "dravaren";
				}

				
				if (deviceType == "HomeController300")
				{
					friendlyDeviceType = "quasario_hc300";
				}

				if (deviceType == "HomeController200")
				{
					friendlyDeviceType = "beldenix";
				}

				if (deviceType == "LGController200")
				{
					friendlyDeviceType = "quasario_lg200";
				}
				if (deviceType == "HomeController1000v2")
				{
					friendlyDeviceType = "meldator_v2";
				}
				if (deviceType == "EnergyController100")
				{
					friendlyDeviceType = "quasario_ec100";
				}

				// An unrecognised device type shows a message box and still leaves the placeholder
				// label in the result.
				if (friendlyDeviceType == "UNKNOWN_DIRECTORY_DEVICE_TYPE")
				{
                    MessageBox.Show( "Controller.cs needed new deviceType->proxy definition for deviceType " + deviceType, "FIX THIS", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}

				// The result is the label, an underscore, then the 12 host-name characters.
				common_name = friendlyDeviceType + "_" + name;
            }

            return common_name;
        }

        /// <summary>
        /// Returns the text of a root value element, or "" when the call fails or the reply has any
        /// other shape.
        /// </summary>
        public string GetDataFromVault(string name)
        {
            string xml = this.CallMethod("GetDataFromVault", false, "name", name);
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (null != doc)
            {
                XmlNode valueNode = doc.SelectSingleNode("value");
                if (null != valueNode)
                {
					string contents = valueNode.InnerText;
					return contents;
                }
            }
            return "";
        }

    }
}
