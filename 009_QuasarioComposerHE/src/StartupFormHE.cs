 using System.Drawing;
 using System.ComponentModel;
 using System.Windows.Forms;

 using Quasario.Designer;
 using Quasario.Designer.Controls;
 using Quasario.SubscriptionServices;
 using Quasario.Client;

namespace Quasario.ComposerHE
{
	/// <summary>
	/// Connection-choice screen for this edition, with local and remote buttons placed and the
	/// virtual button hidden.
	/// </summary>
	public class StartupFormHE : StartupForm
	{
		private System.ComponentModel.IContainer components;

		public StartupFormHE()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartupFormHE));
			this.m_virtualButton.Location = new System.Drawing.Point(208, 336);
			this.m_virtualButton.Name = "m_virtualButton";
			this.m_virtualButton.Visible = false;
			this.m_exitlButton.Name = "m_exitlButton";
			this.m_localButton.Location = new System.Drawing.Point(148, 151);
			this.m_localButton.Name = "m_localButton";
			this.m_remoteButton.Location = new System.Drawing.Point(364, 151);
			this.m_remoteButton.Name = "m_remoteButton";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Name = "StartupFormHE";
		}
		#endregion
	}
}
