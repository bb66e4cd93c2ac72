using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Quasario.Client
{
}
