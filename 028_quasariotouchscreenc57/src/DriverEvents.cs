using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.Events;
using Quasario.Designer.Interfaces;

namespace quasario_touchscreen_c57
{
	/// <summary>
	/// Takes no arguments; subscribers re-read the driver's properties when it is raised.
	/// </summary>
	public delegate void EventHandlerDisplayUpdate();
}
