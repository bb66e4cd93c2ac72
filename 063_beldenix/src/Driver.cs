/*
 * Describes one controller model to the shared driver framework: the constructor sets capability
 * flags and audio bindings, IdentifyControl supplies the device picture and prompt, and
 * OnGetWizardForm builds a three-page setup wizard.
 */
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace beldenix
{
    public class Driver : Quasario.Common.Driver.ControllerBase
    {
        public Driver() : base("100054", "beldenix")
        {
            m_audioOutputCount = 1;
            // The single binding matches the output count of 1 set above.
            m_audioOutputBindings.Add(4000);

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
                // The image is read from an embedded resource each time the property is read.
                System.Drawing.Image icon = System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("beldenix.res.C4-HC200-Front.gif"));
                string informationMessage = "Press the LINK button on the front of the Home Controller HC200, or type the network address below.";

                return new IdentifyControl(icon, informationMessage);
            }
        }

        protected override Form OnGetWizardForm()
        {
            VirtualDriverWizard wiz = new VirtualDriverWizard("HC-200");
            wiz.AddPage(new InfoWizardPage(this, "Information"));
            // The true and false flags select inputs or outputs for two otherwise identical pages.
            wiz.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Input Connections", true));
            wiz.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false));
            return wiz;
        }
    }
}
