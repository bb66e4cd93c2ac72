using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Quasario.Tests
{
	/// <summary>
	/// A listener on 127.0.0.1 that the test opens: it reads the client's 0x00-framed c4soap requests and
	/// answers each by its name with the XML the test gave (an empty reply for any other name).
	/// </summary>
	public sealed class LoopbackListener : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system pick a free port; Port reads it back after Start.
		/// </summary>
		private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
		public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
		public readonly List<string> Requests = new List<string>();

		public LoopbackListener()
		{
			m_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

		public string Request(string name)
		{
			lock (Requests)
				return Requests.FindLast(r => r.Contains("name=\"" + name + "\""));
		}

		/// <summary>
		/// Serves a single client; once that connection ends the thread ends too.
		/// </summary>
		private void Serve()
		{
			try
			{
				using (TcpClient client = m_listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					List<byte> message = new List<byte>();
					int b;
					while ((b = stream.ReadByte()) >= 0)
					{
						if (b != 0) { message.Add((byte)b); continue; }
						string request = Encoding.UTF8.GetString(message.ToArray());
						message.Clear();
						lock (Requests)
							Requests.Add(request);
						// A request with no name attribute gives an empty name here.
						string name = Regex.Match(request, "name=\"([^\"]*)\"").Groups[1].Value;
						// Requests marked async get no reply, so the client never waits on one.
						if (Regex.IsMatch(request, "async=\"True\"", RegexOptions.IgnoreCase))
							continue;
						string reply;
						Replies.TryGetValue(name, out reply);
						byte[] bytes = Encoding.UTF8.GetBytes(string.Format("<c4soap name=\"{0}\" result=\"1\">{1}</c4soap>\0", name, reply ?? ""));
						stream.Write(bytes, 0, bytes.Length);
					}
				}
			}
			catch (Exception) { }
		}

		public void Dispose()
		{
			m_listener.Stop();
		}
	}
}
