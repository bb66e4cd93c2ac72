using System.Data.SqlTypes;
using System.Data.SqlClient;
using Microsoft.Win32;
using DDF = Quasario.Client.DriverWebService.driverservice;

namespace Quasario.Client
{
}
