using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.Controller;
using Quasario.Common.Driver.WizardPages;

namespace dravaren
{
    /// <summary>
    /// The controller driver for the HC-500.
    /// </summary>
    public class Driver : ControllerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Driver"/> class.
        /// </summary>
        public Driver() : base("100054", "dravaren")
        {
            // audio outputs on ZAP (AV 4000, AV 4001, AV 4002)
            m_audioOutputCount = 3;
            // These three bindings match m_audioOutputCount above, so change the count and the
            // list together.
            m_audioOutputBindings.Add((short) ControllerBindings.AV_S4000);
            m_audioOutputBindings.Add((short) ControllerBindings.AV_S4001);
            m_audioOutputBindings.Add((short) ControllerBindings.AV_S4002);

            // HC500 Supports all Network protocols
            m_supportsVideo = true;
            m_supportsIr = true;
            m_supportsIrCapture = true;
            m_supportsZServer2 = true;
            m_supportsZap = true;
            m_HasMediaStorage = true;
        }

        #region ControllerDriver

        /// <summary>
        /// Gets the identify control.
        /// </summary>
        /// <value>The identify control.</value>
        public override Control IdentifyControl
        {
            get
            {
                // The resource name must match the embedded file's path exactly; if the resource
                // is missing, no stream is returned and loading the image fails. A new image and
                // control are built every time this property is read.
                Image deviceImage = Image.FromStream(this.GetType().Assembly
                    .GetManifestResourceStream(
                        "dravaren.res.C4-HC500-Back.gif"));
                string message = "Press the button on the back of the Home " +
                    "Controller HC500, or type the network address below." ;

                IdentifyControl identifyControl =
                    new IdentifyControl(deviceImage, message);

                return identifyControl;
            }
        }

        /// <summary>
        /// Called when [get wizard form].
        /// </summary>
        /// <returns>Form.</returns>
        protected override Form OnGetWizardForm()
        {
            VirtualDriverWizard wizard = new VirtualDriverWizard("HC-500");

            wizard.AddPage(new InfoWizardPage(this, "Information"));
            // True builds the input page and false builds the output page, matching the titles.
            // Pages appear in the order they are added.
            wizard.AddPage(
                new AudioVideoWizardPage(this,
                "Define Audio/Video Input Connections", true));
            wizard.AddPage(
                new AudioVideoWizardPage(this,
                "Define Audio/Video Output Connections", false));

            return wizard;
        }
#endregion
    }
}
