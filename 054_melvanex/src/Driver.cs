using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace melvanex
{
	public class Driver : ControllerBase
	{
		#region Constructor/Methods

		/// <summary>
		/// The constructor.  The driver and any dependent files will use the provided driverId
		/// to reference all files related to this export.  This allows you to change the driver
		/// name without needing to change code in the driver.  If you need to change the driverId
		/// it can be done, but it would be best for the driver entry in the home controller to be
		/// deleted before proceeding with the change.
		/// </summary>
		public Driver(): base("100054", "melvanex")
		{
			//The audio ouput count & their connection IDs are defined below
			m_audioOutputCount = 2;
			// These are the connection IDs for the two outputs counted above, so the count and
			// this list are kept in step.
			m_audioOutputBindings.Add( 4000 );
			m_audioOutputBindings.Add( 4001 );
			//For this driver we will allow video transport
			m_supportsVideo = true;
			//We do support IR
			m_supportsIr = true;
			//We do not support IRCapture or ZServer2, but we do support Zap
			m_supportsIrCapture = false;
			m_supportsZServer2 = false;
			m_supportsZap = true;	
		}

		#endregion

		#region Overrides

		/// <summary>
		/// For this driver we are supplying an identification image
		/// </summary>
		public override System.Windows.Forms.Control IdentifyControl
		{
			// Every read builds a new image and control; nothing is cached between reads.
			get
			{
				// The name must match the embedded resource path exactly;
				// GetManifestResourceStream returns null for an unknown name, and the image load
				// then fails.
				Image identifyImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("melvanex.res.htc_ani.gif"));
				String identifyString = "Press the button on the front of the Home Theater Controller, or type the network address below.";
				return new Quasario.Common.Driver.IdentifyControl(identifyImage,identifyString);
			}
		}

		protected override Form OnGetWizardForm()
		{
			// Add a title to the wizard
			VirtualDriverWizard wiz = new VirtualDriverWizard("Home Theater Controller");

			// Add the information and audio/video connection wizard pages
			wiz.AddPage(new InfoWizardPage(this,"Information"));
			// True marks the input page; the output page below passes false.
			wiz.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Input Connections", true));
			wiz.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false));			return wiz; 
		}

		#endregion
	}
}
