using System;
using System.Net.Sockets;
using System.Resources;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace Quasario.Client
{
	/// <summary>
	/// Bits combine, e.g. Locations | Devices is 0x05; All and DEFAULT are 0, IGNORE_PERSONAL_INFO
	/// equals SecureSave, and the low bits plus NoRootTags match ItemFilter values.
	/// </summary>
	[Flags]
	public enum UploadFlags
	{
		All = 0,
		Locations = 0x01, // SITE | BUILDING | FLOOR | ROOM
		Proxies = 0x02, // PROXY_DEVICE
		Devices = 0x04, // DEVICE | ROOM_DEVICE
		Agents = 0x08, // SYSTEM_COMPONENT
		DeviceData = 0x10,
		NoC4i = 0x20,
		Pool = 0x40,
		JustCapabilities = 0x80,
		SecureSave = 0x100,
		NoRootTags = 0x10000000,
		DEFAULT = All,
		IGNORE_PERSONAL_INFO = SecureSave,
	}
}
