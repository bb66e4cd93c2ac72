using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Net.Sockets;

namespace Quasario.Client
{
}
