/*
 * Describes one controller model to ControllerBase: the constructor sets capability flags and one
 * audio output binding, IdentifyControl pairs an embedded front-panel image with linking
 * instructions, and OnGetWizardForm builds a three-page setup wizard.
 */
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System.Windows.Forms;


namespace quasario_lg200
{
	public class Driver : ControllerBase
	{
		public Driver() : base("100054", "quasario_lg200")
		{
			m_audioOutputCount = 1;
			// One binding entry, matching the output count of 1.
			m_audioOutputBindings.Add(4000);

			m_supportsVideo = true;

			m_supportsIr = true;

			m_supportsIrCapture = false;

			m_supportsZServer2 = true;
			m_supportsZap  = true;
		}

		public override System.Windows.Forms.Control IdentifyControl
		{
			get
			{
				// Each get loads a new image; the resource name must match the embedded file
				// exactly.
				System.Drawing.Image identifyImage   = System.Drawing.Image.FromStream(this.GetType().Assembly.
					GetManifestResourceStream("quasario_lg200.res.C4-LG200-Front.gif"));
				string identifyText = "Press the LINK button on the bottom of the Home Controller LG200, or type the network address below.";

				return new IdentifyControl(identifyImage, identifyText);
			}
		}

		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard wizardForm = new VirtualDriverWizard("LG Controller 200");
			// Pages appear in the order added; the last argument is true for the input page and
			// false for the output page.
			wizardForm.AddPage(new InfoWizardPage(this,"Information"));
			wizardForm.AddPage(new AudioVideoWizardPage(this,"Define Audio/Video Input Connections",true));
			wizardForm.AddPage(new AudioVideoWizardPage(this,"Define Audio/Video Output Connections",false));

			return wizardForm;
		}
	}
}
