using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Quasario.Tests
{
	/// <summary>Starts bin/Director.exe (the controller stand-in) on loopback ports the test picks.</summary>
	public sealed class DirectorProcess : IDisposable
	{
		private Process m_process;
		public readonly int Port = FreePort(), SsdpPort = FreeUdpPort();
		public readonly int SysmanPort;

		/// <summary>
		/// Ready once the stand-in has said where it listens (SSDP last). A fixed port that another run's stand-in
		/// still holds (074 reaches sysman on 5800, docks on 8750) makes it say "can't listen": it is started again
		/// until the port is free, so a test never talks to another run's stand-in or to one half started.
		/// </summary>
		public DirectorProcess(string password, int sysmanPort = 0, int dockPort = 0)
		{
			SysmanPort = sysmanPort == 0 ? FreePort() : sysmanPort;
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Director.exe");
			for (int attempt = 0; attempt < 60; attempt++)
			{
				ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} /SYSMAN:{2} /SSDP:{3} /DOCK:{5} /PASSWORD:{4}", exe, Port, SysmanPort, SsdpPort, password, dockPort));
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				info.RedirectStandardInput = true;
				m_process = Process.Start(info);
				m_process.OutputDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null && s == m_process) lock (Output) Output.Add(e.Data); };
				m_process.BeginOutputReadLine();
				for (int i = 0; i < 100 && !m_process.HasExited && !Said("SSDP"); i++)
				{
					Thread.Sleep(100);
				}
				if (Said("SSDP") && !Said("can't listen"))
				{
					return;
				}
				Dispose();
				lock (Output) Output.Clear();
				Thread.Sleep(1000);
			}
			throw new Exception("Director.exe did not start");
		}

		/// <summary>A line on the stand-in's standard input: "&lt;device id&gt; &lt;xml&gt;" is data from that device.</summary>
		public void Say(string line)
		{
			m_process.StandardInput.WriteLine(line);
			m_process.StandardInput.Flush();
		}

		private bool Said(string text)
		{
			lock (Output) return Output.Exists(line => line.Contains(text));
		}

		public readonly System.Collections.Generic.List<string> Output = new System.Collections.Generic.List<string>();

		private static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		private static int FreeUdpPort()
		{
			using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				return ((IPEndPoint)u.Client.LocalEndPoint).Port;
		}

		public static void Wait(Func<bool> done)
		{
			for (int i = 0; i < 50 && !done(); i++)
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(100);
			}
		}

		public void Dispose()
		{
			try { m_process.Kill(); } catch (Exception) { }
			m_process.Dispose();
		}
	}
}
