 /*
  * Starts the ComposerHE designer on an STA thread. It routes unhandled UI-thread exceptions to
  * the shared DesignerApp handler, and runs MainForm only if the subscription for this product
  * type verifies.
  */
 using System;
 using System.Windows.Forms;
 using System.Threading;

 // Log4Net
 using log4net;
 using log4net.Config;

 using Quasario.Designer;
 using Quasario.SubscriptionServices;
 using Quasario.Client;

namespace Quasario.ComposerHE
{
	public class ComposerHEApp : DesignerApp
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		[STAThread]
		static void Main()
		{
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(DesignerApp.Application_ThreadException); 

			bool isRegistered = Subscription.VerifySubscription(ActivationService.ProductType.ComposerHE);

			if( isRegistered )
			{
				DesignerApp.m_mainForm = new MainForm();
				Application.Run( DesignerApp.m_mainForm );
			}
			// This is reached after the form closes and also when verification fails, so SSDP and
			// the controller are stopped in both cases.
			SSDP.Stop();
			StopController();
		}
	}
}
