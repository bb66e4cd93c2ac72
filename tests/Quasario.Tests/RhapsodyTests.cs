using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>034's Rhapsody metadata client, through its example, against the metadata stand-in.</summary>
	public class RhapsodyTests
	{
		private static Process Mono(string exe, string args)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			return Process.Start(info);
		}

		[Fact]
		public void ExamplePrintsTheGenreAndItsTopArtistsFromTheService()
		{
			// Binding port 0 lets the OS pick an unused port, and stopping the listener frees it
			// so the service can bind it.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			using (Process service = Mono("RhapsodyMetadata.exe", port.ToString()))
			{
				try
				{
					// Polls up to 100 times, 100 ms apart (about 10 s), until the service accepts.
					// The example runs afterwards whether or not it did.
					for (int i = 0; i < 100; i++)
					{
						try { using (new TcpClient("127.0.0.1", port)) break; }
						catch (SocketException) { Thread.Sleep(100); }
					}
					using (Process example = Mono("RhapsodyExample.exe", "http://127.0.0.1:" + port + "/metadata g.jazz"))
					{
						// Reading to the end before waiting keeps a full stdout pipe from stalling
						// the child.
						string output = example.StandardOutput.ReadToEnd();
						Assert.True(example.WaitForExit(60000));
						Assert.Equal(0, example.ExitCode);
						// Carriage returns are stripped so either newline style matches.
						Assert.Equal("Genre g.jazz: Jazz\nTop artists for g.jazz (2):\n  1. Ada Kowal Trio (art.201)\n  2. Blue Ferry Quartet (art.202)\n", output.Replace("\r", ""));
					}
				}
				finally { service.Kill(); }
			}
		}
	}
}
