/*
 * Declares the callback that receives a LineupsResult when a lineup lookup finishes
 * asynchronously.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Xml.Serialization;
using log4net;
using Quasario.Client.MediaWebService;

namespace Quasario.Client
{
	public delegate void LineupsAsyncCallback( LineupsResult result );
}
