/*
 * Wizard page for editing the driver's disc count. It copies MediaCount from the driver into a
 * numeric spinner before the page is shown, and writes the spinner's value back when the wizard
 * asks whether it may continue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common.Driver.WizardPages;

namespace discchanger_232_sony_cx777es
{
	public class ModelPage : WizardPageControl
	{
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.NumericUpDown numericDiscs;
        private System.Windows.Forms.Label label1;
		private readonly Driver m_driver;

		public ModelPage(Driver driver, string name)
		{
			InitializeComponent();
			base.PageName = name;
			m_driver = driver;
		}
		
		public override void OnBeforeShow()
		{
            // The spinner accepts whole numbers from 0 to 10000. A MediaCount outside that range
            // makes this assignment throw ArgumentOutOfRangeException.
            numericDiscs.Value = (decimal)m_driver.MediaCount;
		}
		
		public override bool OnCanContinue()
		{
            m_driver.MediaCount = Convert.ToInt32(numericDiscs.Value);

			// Advancing is never blocked, so the spinner's value is committed to the driver every
			// time the user continues.
			return true;
		}

		public override void OnSaveData()
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.numericDiscs = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericDiscs)).BeginInit();
            this.SuspendLayout();
            // 
            // numericDiscs
            // 
            this.numericDiscs.Location = new System.Drawing.Point(88, 8);
            this.numericDiscs.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericDiscs.Name = "numericDiscs";
            this.numericDiscs.Size = new System.Drawing.Size(56, 20);
            this.numericDiscs.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Disc count:";
            // 
            // ModelPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.numericDiscs);
            this.Controls.Add(this.label1);
            this.Name = "ModelPage";
            this.Size = new System.Drawing.Size(256, 400);
            ((System.ComponentModel.ISupportInitialize)(this.numericDiscs)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
