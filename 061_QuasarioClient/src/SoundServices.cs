using System.Net.Sockets;
using System.Resources;
using ICSharpCode.SharpZipLib.Zip;
using taglib = TagLib;
using log4net;

namespace Quasario.Client
{
}
