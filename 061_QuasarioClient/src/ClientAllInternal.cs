/*
 * Declares an internal callback carrying a controller notification as a name plus its XML payload,
 * raised only within this library.
 */
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Resources;
using System.Windows.Forms;
using System.Web.Services;
using log4net;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using LumenWorks.Framework.IO.Csv;
using Ionic.Zip;
using Quasario.Client.DriverWebService;

namespace Quasario.Client
{
	internal delegate void ControllerNotificationEventHandler( string name, string xml );
}
