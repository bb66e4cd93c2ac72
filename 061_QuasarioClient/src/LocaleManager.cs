using System.Resources;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Windows.Forms;
using log4net;

namespace Quasario.Client
{
}
