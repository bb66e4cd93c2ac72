using Quasario;
using Quasario.Client;
using Quasario.Service;
using Quasario.Common;
using Quasario.Common.Agent;
using Quasario.IR;
using Quasario.Designer.Common;

namespace calvilio
{
	/// <summary>
	/// Agent Editor Class derives from WizardEditAgentSettings
	/// </summary>
	public class EditAgentSettings: WizardEditAgentSettings
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EditAgentSettings() : base()
		{

		}
	}
}
