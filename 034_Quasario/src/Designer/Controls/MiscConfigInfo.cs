/*
 * Defines a proxy config entry of type "others", displayed as "-- others --".
 */
using Quasario.Client;

namespace Quasario.Designer.Controls
{
	class MiscConfigInfo : ProxyConfigInfo
	{
		public override string ProxyType
		{
			get{return "others";}
		}

		public override string ToString()
		{
			return "-- others --";
		}
	}
}
