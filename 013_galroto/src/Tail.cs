using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using log4net;
using System.Reflection;

namespace galroto
{
	/// <summary>
	/// Sysinfo tail helper
	/// </summary>
	public class Tail
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Member Variables

		private TcpClientEx m_tcpClient;

		private byte[] m_readBytes;

		private StringBuilder m_result = new StringBuilder();

		#endregion Member Variables

		#region Events
		public event TailMessageEventHandler ReceivedMessage;
		#endregion

		public Tail()
		{
		}

		/// <summary>
		/// Connects to the sysman service running on the Controller.
		/// This call blocks on connecting to the sysman port until it succeeds or until it times out.
		/// </summary>
		/// <returns>Returns true if the connection was successful, otherwise false</returns>
		public bool Connect()
		{
			return Connect(Quasario.Client.C4System.Instance.Controller.IPAddress);
		}

		/// <summary>
		/// Connects to the sysman service running on the given IP Address.
		/// This call blocks on connecting to the sysman port until it succeeds or until it times out.
		/// </summary>
		/// <returns>Returns true if the connection was successful, otherwise false</returns>
		public bool Connect(string ipAddress)
		{
			try {
				// This constructor connects synchronously, so Connect blocks until the sysman port
				// on 5800 answers or the attempt fails.
				m_tcpClient = new TcpClientEx(ipAddress, 5800);
				// The read buffer matches the socket receive buffer, so one read never exceeds it.
				m_readBytes = new byte[m_tcpClient.ReceiveBufferSize];

				// Starts the read loop; each completed read schedules the next until the peer
				// closes or an IO error occurs.
				ReadSocket();
			}
			catch (Exception ex) {
				log.Error(String.Format("Error connecting to sysman at {0}:{1}", ipAddress, 5800), ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Closes the connection to the sysman service
		/// </summary>
		public void Close()
		{
			try {
				if (m_tcpClient != null) {
					NetworkStream stream = m_tcpClient.GetStream();
					if (stream != null) {
						// "QUIT" is sent with no trailing newline, unlike commands from
						// SendCommand.
						byte[] sendBytes = Encoding.UTF8.GetBytes("QUIT");
						stream.Write(sendBytes, 0, sendBytes.Length);
					}

					CleanupConnection();
				}
			}
			catch (Exception) {

			}
		}

		// close the tcp connection
		private void CleanupConnection()
		{
			if (m_tcpClient != null) {
				// Connected is read from the socket here, so a dropped link skips closing the
				// stream.
				if (m_tcpClient.Connected) {
					System.IO.Stream stream = m_tcpClient.GetStream();
					if (stream != null) {
						stream.Close();
					}
				}
				m_tcpClient.Close();
				m_tcpClient = null;
			}
		}

		// read something from the tcp connection
		private void ReadSocket()
		{
			if (m_tcpClient != null) {
				NetworkStream stream = m_tcpClient.GetStream();
				stream.BeginRead(m_readBytes, 0, m_readBytes.Length, new AsyncCallback(this.ReadCallback), stream);
			}
		}

		// callback from reading some bytes of the tcp connection
		private void ReadCallback(IAsyncResult result)
		{
			NetworkStream stream = result.AsyncState as NetworkStream;
			// A stream closed by CleanupConnection stops the loop here without calling EndRead.
			if (stream.CanRead == false) {
				return;
			}

			int bytesread = 0;
			try {
				bytesread = stream.EndRead(result);
			}
			catch (System.IO.IOException ex) {
				log.Error("Error reading socket stream", ex);
				CleanupConnection();
				return;
			}
			catch (ObjectDisposedException) {
				// The stream was closed by Close while this read was completing.
				return;
			}

			// A zero-byte read means the peer closed the connection, so the client is released.
			if (bytesread > 0) { 
				// get the contents out of the returned bytes
				int startOfLineIndex = 0;
				for (int index = 0; index < bytesread; index++) {
					// Splits on '\n' only; a preceding '\r' stays in the message text.
					if (m_readBytes[index] == (byte)'\n') {
						// reached end of a line
						m_result.Append(Encoding.UTF8.GetString(m_readBytes, startOfLineIndex, index - startOfLineIndex));

						// store beginning of next line
						startOfLineIndex = index + 1;

						// notify caller
						if (ReceivedMessage != null) {
							ReceivedMessage(m_result.ToString());
						}

						// clear result
						m_result = new StringBuilder();
					}
					else if (index + 1 == bytesread) {
						// Bytes after the last newline are held in m_result until a later read
						// completes the line.
						m_result.Append(Encoding.UTF8.GetString(m_readBytes, startOfLineIndex, bytesread - startOfLineIndex));
					}
				}
			}
			else {
				CleanupConnection();
				return;
			}

			// Reads chain one after another, so m_readBytes is never used by two reads at once.
			ReadSocket();
		}

		// send a command/line to the sysman
		private void SendCommand(string command, int timeout)
		{
			// The lock serializes writes so two commands cannot interleave their bytes on the
			// stream.
			lock (this) {
				try {
					// Every command ends with a newline because sysman reads line by line.
					byte[] sendBytes = Encoding.UTF8.GetBytes(String.Format("{0}\n", command));

					NetworkStream stream = m_tcpClient.GetStream();
					if (stream != null) {
						stream.Write(sendBytes, 0, sendBytes.Length);
					}
				}
				catch (Exception ex) {
					log.Error(String.Format("Error sending command: {0} to sysman", command), ex);
				}
			}
		}

		/// <summary>
		/// Tells the sysman service to start tailing the given file
		/// </summary>
		/// <param name="filename">File to tail</param>
		public void TailFile(string filename)
		{
			SendCommand(String.Format("tail {0}", filename), -1);
		}
	}
}
