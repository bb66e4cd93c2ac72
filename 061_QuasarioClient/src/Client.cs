/*
 * Declares the public callback signatures through which Client users receive device notifications:
 * changes to system items, variables, variable bindings, media and playlists, along with
 * discovery, connection and controller status, progress reports and asynchronous results. Most
 * carry plain IDs and strings rather than objects, so a subscriber looks up the affected entity
 * itself. Each delegate only fixes a signature; raising and wiring happen in the code that
 * declares events of these types.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Web.Services;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using Ionic.Zip;
using LumenWorks.Framework.IO.Csv;
using log4net;
using Quasario.Client.DriverWebService;

namespace Quasario.Client
{
	// All events that may be received from devices are exposed as public delegates to
	// let Client users subscribe to them.
	public delegate void ItemAddedEventHandler( SystemItem item );
	public delegate void ItemChangedEventHandler( SystemItem item );
	/// <summary>
	/// Gives the moved item with its former parent and the sibling it now precedes, so a tree view
	/// can reinsert it at the right spot.
	/// </summary>
	public delegate void ItemMovedEventHandler( SystemItem item, SystemItem oldParent, SystemItem before );
	public delegate void ItemRemovedEventHandler( SystemItem item );
	public delegate void NetworkBindingChangedEventHandler( NetworkBinding binding );

	public delegate void VariableAddedEventHandler( Variable variable );
	/// <summary>
	/// Bindings are identified by an integer ID; the variable itself is passed whole.
	/// </summary>
	public delegate void VariableAddedToBindingEventHandler( int bindingID, Variable variable );
	public delegate void VariableBindingAddedEventHandler( VariableBinding binding );
	public delegate void VariableBindingRenamedEventHandler( int bindingID, string name );
	public delegate void VariableBindingRemovedEventHandler( int bindingID );
	/// <summary>
	/// A variable is addressed by the pair of device ID and variable ID, and its new value arrives
	/// as a string whatever its VariableType.
	/// </summary>
	public delegate void VariableModifiedEventHandler( int deviceID, int variableID, string value );
	public delegate void VariableRemovedEventHandler( int deviceID, int variableID );
	public delegate void VariableRemovedFromBindingEventHandler( int bindingID, int deviceID, int variableID );
	public delegate void VariableRenamedEventHandler( int deviceID, int variableID, string name );

	public delegate void MediaAddedEventHandler( int deviceID, MediaInfo media );
	public delegate void MediaModifiedEventHandler( int deviceID, MediaInfo media );
	/// <summary>
	/// Removal names the media by ID plus a type string, while AllMediaRemoved clears every entry
	/// of that type on the device.
	/// </summary>
	public delegate void MediaRemovedEventHandler( int deviceID, int mediaID, string type );
	public delegate void AllMediaRemovedEventHandler( int deviceID, string type );
	public delegate void BeginMediaModifiedEventHandler( int deviceID, MediaInfo media );
	public delegate void SongAddedToPlaylistEventHandler( int albumID, SongInfo song );
	public delegate void SongRemovedFromPlaylistEventHandler( int albumID, int songID );

	public delegate void DisconnectedEventHandler();
	public delegate void NewDeviceEventHandler( string uuid, string ipAddress, string searchTarget, string name );
	public delegate void NewControllerEventHandler( string uuid, string ipAddress );
	public delegate void RemovedControllerEventHandler( string uuid );

	public delegate void DiscoveredDeviceAddedEventHandler( DiscoveredDevice device );
	public delegate void DiscoveredDeviceRemovedEventHandler( string address );
	/// <summary>
	/// Internal and parameterless, so only the library raises it and listeners must re-query
	/// discovered devices themselves.
	/// </summary>
	internal delegate void DeviceDiscoveredEventHandler();

	public delegate void ControllerStatusChangedEventHandler( string status );
	/// <summary>
	/// Lets the subscriber show the dialog; with several handlers attached, a multicast delegate
	/// yields the DialogResult of the last one invoked.
	/// </summary>
	public delegate DialogResult ShowMessageBoxEventHandler( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton );

	public delegate void SysmanFeedbackEventHandler( string feedback );
	public delegate void InternalMessageEventHandler( string message, object state );
	public delegate void RespondedEventHandler();
	public delegate void NotRespondingEventHandler();

	public delegate void DeviceIdentifiedEventHandler();

	public delegate void MediaDeviceChangedHandler( int deviceID );
	public delegate void MediaCallback( ArrayList list );
	public delegate void ScanProgressCallback( int current, int total );
	/// <summary>
	/// Reports two pairs of counters, one for the current step out of all steps and one for
	/// progress within that step.
	/// </summary>
	public delegate void BackupAndRestoreProgressChangedEventHandler( string text, int stepCurrent, int stepTotal, int progressCurrent, int progressTotal );
	public delegate void DriverAsyncCallback( ArrayList results );
	public delegate void DeviceDataAsyncCallback( ConfigInfo info );

	public delegate void MediaScanProgressEventHandler( int deviceID, int total, int current );
	public delegate void ParseConfigDataProgressEventHandler( int current, int total );
	public delegate void MediaScanStopButtonPressedHandler();
	/// <summary>
	/// Code items are located by event source ID and event ID, then placed under parentID ahead of
	/// beforeID.
	/// </summary>
	public delegate void CodeItemAddedEventHandler( int eventSourceID, int eventID, int parentID, int beforeID, CodeItem codeItem );
	public delegate void CodeItemMovedEventHandler( int eventSourceID, int eventID, int parentID, int beforeID, int codeItemID );
	public delegate void CodeItemRemovedEventHandler( int eventSourceID, int eventID, int codeItemID );
	public delegate void SystemChangedEventHandler();
	/// <summary>
	/// Called repeatedly with status text; finished marks the last call.
	/// </summary>
	public delegate void TestWirelessCallback( string status, bool finished );
}
