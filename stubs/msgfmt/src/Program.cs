// Stands in for gettext's msgfmt.exe in the program folder, which Add Locale runs to compile
// Director.po: it hands its arguments on to this machine's gettext msgfmt and returns its exit code.
using System;
using System.Diagnostics;

namespace Msgfmt
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo("msgfmt", string.Join(" ", Array.ConvertAll(args, Quote)));
			start.UseShellExecute = false;
			using (Process msgfmt = Process.Start(start))
			{
				msgfmt.WaitForExit();
				return msgfmt.ExitCode;
			}
		}

		private static string Quote(string arg)
		{
			return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}
