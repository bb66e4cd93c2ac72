using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Resources;
using log4net;

namespace Quasario.Client
{
}
