/*
 * Receives syslog datagrams on UDP port 514 and raises NewLogMessage for each one it can parse.
 * Start binds the socket and posts one asynchronous receive. Each completion parses the shared
 * buffer and, in its finally block, posts the next receive, so only one read uses m_receiveBytes
 * at a time.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using log4net;
using System.Reflection;

namespace galroto
{
	public class Syslog
	{
		public enum Severity {
			Emergency,
			Alert,
			Critical,
			Error,
			Warning,
			Notice,
			Info,
			Debug
		}

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private Socket m_socket;

		public byte[] m_receiveBytes = new byte[1024];

		public event NewLogMessageEventHandler NewLogMessage;
		
		public Syslog()
		{
		}

		public void Start()
		{
			try {
				m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				m_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
				m_socket.Bind(new IPEndPoint(IPAddress.Any, 514));

				Listen(m_socket);
			}
			catch (Exception ex) {
				log.Error("Error starting syslog server" ,ex);
			}
		}

		public void Stop()
		{
		}

		private void Listen(Socket socket)
		{
			try {
				EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
				socket.BeginReceiveFrom(m_receiveBytes, 0, m_receiveBytes.Length, SocketFlags.None, ref remoteEP, new AsyncCallback(ListenCallback), socket);
			}
			catch (Exception ex) {
				log.Error("Error listening on syslog socket", ex);
			}
		}

		private void ListenCallback(IAsyncResult Result)
		{
			Socket receiver = Result.AsyncState as Socket;
			try {
				EndPoint senderEP = new IPEndPoint(IPAddress.Any, 0);
				int bytesRead = receiver.EndReceiveFrom(Result, ref senderEP);
				// With no subscriber, the packet is read but not parsed. Handlers run on the
				// thread that completes the receive.
				if (bytesRead > 0 && NewLogMessage != null)
				{
					string packet = System.Text.Encoding.UTF8.GetString(m_receiveBytes, 0, bytesRead);
					Severity severity;
					string remoteIP = "";
					string header = "";
					string message = "";

					remoteIP = ((IPEndPoint)senderEP).Address.ToString();

					
					// "<34>host app: msg\n" yields Priority 34, Header host, Message "app: msg"
					// and severity 34 % 8 = 2, Critical. Without a newline nothing matches and
					// Priority is empty, so Convert.ToInt32 throws and the packet is logged and
					// dropped.
					Match match = Regex.Match(packet, @"\<(?<Priority>.+?)\>(?<Header>.+?)\:*\s+(?<Message>.+?)\n", RegexOptions.Multiline);
					if (match.Groups["Priority"] != null) {
						string priorityString = match.Groups["Priority"].Value;
						int priority = Convert.ToInt32(priorityString);

						// severity is last three bits of priority
						severity = (Severity)(priority % 8);

						header = (match.Groups["Header"] != null) ? match.Groups["Header"].Value : "";
						message = (match.Groups["Message"] != null) ? match.Groups["Message"].Value : "";

						// NOTE: ignoring time that messages are received from the device
						NewLogMessage(DateTime.Now, severity, remoteIP, header, message);
					}
				}
			}
			catch (Exception ex) {
				log.Error("Error reading syslog socket", ex);
			}
			finally {
				// Re-arming here keeps the server listening after a bad packet as well as a good
				// one.
				Listen(receiver);
			}
		}
	}
}
