using System.Data.SqlTypes;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Quasario.Client
{
}
