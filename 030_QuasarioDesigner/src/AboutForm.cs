/*
 * Shows a fixed-size About dialog whose labels are filled in by the constructor. The values come
 * from the running executable's version resource and from the controller version that
 * C4System.Instance reports. A link label opens the vendor site, and the Tech Support button shows
 * the current SupportText in a message box, so a caller can replace that text at any time before
 * the click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using Quasario.Client;

namespace Quasario.Designer
{
	public class AboutForm : System.Windows.Forms.Form
	{
		private Label label2;
		private LinkLabel m_webLink;
		private Button m_okButton;
		private Button m_techButton;
		private Label m_composerLabel;
		private Label m_directorLabel;
		/// <summary>
		/// Default support text; the newline escapes put each entry on its own line in the message
		/// box.
		/// </summary>
		private string m_supportText = "Publisher: Quasario \nSupport information: http://www.vendor.example \nSupport contact: support@vendor.example \nSupport phone number: 1-800-555-0100 \nComments: You must use the dealer login and then navigate to the support section. \n";

		private System.ComponentModel.Container components = null;

		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = String.Format("About {0}", Application.ProductName);

			FileVersionInfo			info			= FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
			char[]					period			= {'.'};

			string [] versionParts = info.ProductVersion.Split(period);
			string buildNumber = versionParts.GetValue(versionParts.Length - 1).ToString();
			m_composerLabel.Text = String.Format("{0} {1}.{2}.{3}, Build {4}", info.FileDescription, info.ProductMajorPart, info.ProductMinorPart, info.ProductBuildPart, buildNumber);
			label2.Text = info.LegalCopyright;

			ControllerVersion ver = C4System.Instance.ControllerVersion;
			// Cleared first so the designer placeholder text never shows when no controller
			// version is available.
			m_directorLabel.Text = "";
			if (ver != null)
				m_directorLabel.Text = String.Format("{0} version: {1} {2} {3} {4}", ver.Name, ver.Version, ver.BuildType, ver.BuildDate, ver.BuildTime);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutForm));
			m_composerLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_webLink = new System.Windows.Forms.LinkLabel();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_techButton = new System.Windows.Forms.Button();
			m_directorLabel = new Label();
			this.SuspendLayout();
			m_composerLabel.BackColor = System.Drawing.Color.Transparent;
			m_composerLabel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_composerLabel.Location = new System.Drawing.Point(224, 128);
			m_composerLabel.Name = "m_composerLabel";
			m_composerLabel.Size = new System.Drawing.Size(208, 24);
			m_composerLabel.TabIndex = 0;
			m_composerLabel.Text = "Product, version 1.0.70.0";
			m_composerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(16, 240);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(312, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Copyright";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_webLink
			// 
			this.m_webLink.BackColor = System.Drawing.Color.Transparent;
			this.m_webLink.Location = new System.Drawing.Point(16, 208);
			this.m_webLink.Name = "m_webLink";
			this.m_webLink.Size = new System.Drawing.Size(104, 23);
			this.m_webLink.TabIndex = 2;
			this.m_webLink.TabStop = true;
			this.m_webLink.Text = "www.vendor.example";
			this.m_webLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_webLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnClickQuasario);
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_okButton.Location = new System.Drawing.Point(336, 208);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 4;
			this.m_okButton.Size = new System.Drawing.Size(96, 23);
			this.m_okButton.Text = "OK";
			// 
			// m_techButton
			// 
			this.m_techButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_techButton.Location = new System.Drawing.Point(336, 240);
			this.m_techButton.Name = "m_techButton";
			this.m_techButton.Size = new System.Drawing.Size(96, 23);
			this.m_techButton.TabIndex = 5;
			this.m_techButton.Text = "Tech Support...";
			this.m_techButton.Click += new EventHandler(this.OnClickSupport);
			// 
			// m_directorLabel
			// 
			m_directorLabel.BackColor = System.Drawing.Color.Transparent;
			m_directorLabel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_directorLabel.Location = new System.Drawing.Point(16, 160);
			m_directorLabel.Name = "m_directorLabel";
			m_directorLabel.Size = new System.Drawing.Size(416, 40);
			m_directorLabel.TabIndex = 6;
			m_directorLabel.Text = "Director, version 1.0.70.0";
			m_directorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AboutForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(440, 275);
			this.Controls.Add(m_directorLabel);
			this.Controls.Add(this.m_techButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_webLink);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_composerLabel);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Product";
			this.ResumeLayout(false);
		}
		#endregion

		public string SupportText
		{
			get	
			{
				return m_supportText;
			}
			set
			{
				m_supportText = value;
			}
		}

		private void OnClickQuasario(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("www.vendor.example");
		}
		
		private void OnClickLicense(object sender, LinkLabelLinkClickedEventArgs e)
		{
		}

		private void OnClickSupport(object sender, System.EventArgs e)
		{
			MessageBox.Show(this, SupportText, "Quasario Technical Support", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
