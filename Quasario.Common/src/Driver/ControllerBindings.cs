using System;

namespace Quasario.Common.Driver.Controller
{
	/// <summary>The binding IDs of a controller's audio outputs.</summary>
	public enum ControllerBindings
	{
		AV_S4000 = 4000,
		AV_S4001 = 4001,
		AV_S4002 = 4002
	}
}
