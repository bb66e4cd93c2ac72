/*
 * Describes one controller model to the shared driver base: the constructor passes two identifiers
 * and sets capability flags, the identify panel shows an embedded image with instructions, and the
 * wizard override assembles setup pages.
 */
using System.Drawing;
using System.Windows.Forms;

namespace quasario_hc300;

public class Driver : Quasario.Common.Driver.ControllerBase
{
	public Driver()
		: base("100054", "quasario_hc300")
	{
		// The count of two equals the number of binding values added below.
		m_audioOutputCount = 2;
		m_audioOutputBindings.Add(4000);
		m_audioOutputBindings.Add(4001);
		m_supportsVideo = true;
		m_supportsIr = true;
		m_supportsIrCapture = true;
		m_supportsZServer2 = true;
		m_supportsZap = true;
		m_HasMediaStorage = false;
	}

	public override Control IdentifyControl
	{
		get
		{
			// The name must match the embedded resource exactly; GetManifestResourceStream returns
			// null for an unknown name, and Image.FromStream then throws.
			Image img = Image.FromStream(GetType().Assembly.GetManifestResourceStream("quasario_hc300.res.C4-HC300-Back.gif"));
			string msg = "Press the button on the back of the Home Controller HC300, or type the network address below.";
			return new Quasario.Common.Driver.IdentifyControl(img, msg);
		}
	}

	protected override Form OnGetWizardForm()
	{
		Quasario.Common.Driver.WizardPages.VirtualDriverWizard virtualDriverWizard = new Quasario.Common.Driver.WizardPages.VirtualDriverWizard("HC-300");
		// Pages are added in display order: information, then inputs (true), then outputs (false).
		virtualDriverWizard.AddPage(new Quasario.Common.Driver.WizardPages.InfoWizardPage(this, "Information"));
		virtualDriverWizard.AddPage(new Quasario.Common.Driver.WizardPages.AudioVideoWizardPage(this, "Define Audio/Video Input Connections", true));
		virtualDriverWizard.AddPage(new Quasario.Common.Driver.WizardPages.AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false));
		return virtualDriverWizard;
	}
}
