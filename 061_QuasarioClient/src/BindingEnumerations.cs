/*
 * Declares a binding-change callback plus enumerations for binding flags, bind status, numeric
 * offsets per binding category and binding types.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using tsf = ICSharpCode.SharpZipLib.Tar;
using zip = ICSharpCode.SharpZipLib.Zip;
using log4net;
using Quasario;

namespace Quasario.Client
{
	public delegate void BindingChangedEventHandler( Binding binding );

	[Flags]
	internal enum BindingFlags
	{
		None = 0,
		Hidden = 1,
	}

	public enum BindStatus
	{
		NONE = 0,
		BOUND = 1,
		UNBOUND = 2,
		/// <summary>
		/// ALL is its own bit (4), not BOUND | UNBOUND (3).
		/// </summary>
		ALL = 4,
	}

	/// <summary>
	/// Offsets are 1000 apart, e.g. AudioConsumer at 3000.
	/// </summary>
	public enum BindingOffset
	{
		Control = 0,
		VideoConsumer = 1000,
		VideoProvider = 2000,
		AudioConsumer = 3000,
		AudioProvider = 4000,
		Proxy = 5000,
		Network = 6000,
		Room = 7000,
	}

	public enum BindingType
	{
		None = 0,
		Control = 1,
		Proxy = 2,
		Network = 4,
		Video = 5,
		Audio = 6,
		RoomControl = 7,
		Digital = 8,
		IR = 9,
		Data = 10,
		/// <summary>
		/// Aliases reuse values: ControlInput is 1, AudioVideoOutput is 6.
		/// </summary>
		ControlInput = Control,
		ControlProxyBinding = Proxy,
		AudioVideoInput = Video,
		AudioVideoOutput = Audio,
	}
}
