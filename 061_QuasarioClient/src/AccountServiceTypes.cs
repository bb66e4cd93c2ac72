/*
 * Declares an enumeration of eight service kinds, numbered implicitly from 0 (AlbumSearch) through
 * 7 (RemoteAccess) in declaration order.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.GZip;
using taglib = TagLib;
using log4net;

namespace Quasario.Client
{
	public enum AccountServiceTypes
	{
		AlbumSearch,
		MediaScan,
		BroadcastSearch,
		DiscChangerScan,
		DiscSearch,
		MovieSearch,
		Rhapsody,
		RemoteAccess,
	}
}
