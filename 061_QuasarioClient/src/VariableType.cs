using System;
using log4net;

namespace Quasario.Client
{
	/// <summary>
	/// Values are explicit and gapped; 0, the default, matches no member.
	/// </summary>
	public enum VariableType
	{
		String = 1,
		Number = 2,
		Boolean = 4,
		Media = 10,
		Device = 14,
	}
}
