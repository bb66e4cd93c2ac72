using Quasario.Designer.Controls;

namespace Quasario.Designer.Wizard
{
	/// <summary>
	/// The Designer's interview (File > Run Interview): its sections in order, then the finish page.
	/// </summary>
	public class DesignerWizardForm : WizardForm
	{
		public DesignerWizardForm()
		{
			Text = "Interview";
			FinishText = "The interview is complete. Press Next to close it.";
			Sections.Add(new SystemSection(this));
		}
	}
}
