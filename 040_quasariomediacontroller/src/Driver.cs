/*
 * Describes a media controller to the driver framework. The constructor sets its capability flags
 * and three audio outputs bound to 4000–4002. The identify property gives the user an animated
 * image and instructions. The wizard offers an information page, then input and output audio/video
 * pages.
 */
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver.WizardPages;
using Quasario.Common.Driver;

namespace quasario_mediacontroller
{
	public class Driver:Quasario.Common.Driver.ControllerBase
	{
		public Driver()
			:base("100001", "quasario_mediacontroller")
		{
			// The count of 3 matches the three bindings added below.
			m_audioOutputCount = 3;
			m_audioOutputBindings.Add(4000);
			m_audioOutputBindings.Add(4001);
			m_audioOutputBindings.Add(4002);

			m_supportsVideo = true;
			m_supportsIr = true;
			m_supportsIrCapture = false;
			m_supportsZServer2 = false;
			m_supportsZap = true;
			m_HasMediaStorage = true;
		}
		
		public override Control IdentifyControl
		{
			// Each read loads the image again from the embedded resource and returns a new
			// control.
			get
			{
				Image iDImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("quasario_mediacontroller.res.media_controller_identifyAni.gif"));
				string identifyText = "Press the select dial on the Media Controller, or type the network address below.";
				return new Quasario.Common.Driver.IdentifyControl(iDImage, identifyText);
			}
		}
		
		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard wizard = new VirtualDriverWizard("Media Controller");
			wizard.AddPage(new InfoWizardPage(this, "Information"));
			// The true argument marks this page for inputs and false marks the next for outputs,
			// as the titles show.
			wizard.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Input Connections", true));
			wizard.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false));
			return wizard;
		}
	}
}
