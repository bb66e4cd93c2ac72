using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Windows.Forms;
using tsf = ICSharpCode.SharpZipLib.Tar;
using zip = ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using log4net;

namespace Quasario.Client
{
}
