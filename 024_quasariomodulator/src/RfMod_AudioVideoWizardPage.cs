/*
 * Wizard page that lets the user pick one of eight fixed audio/video signal names and pushes each
 * choice straight into the driver's stype. The driver is held from construction, so the combo box
 * handler can write to it whenever the selection changes, including the initial selection made in
 * the constructor. Selection is raised after every such write.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace quasario_modulator
{
	public class RfMod_AudioVideoWizardPage : WizardPageControl
	{
		private System.ComponentModel.Container components = null;
	    private readonly Driver m_driver;

		private System.Windows.Forms.Label labelDisplay;
		private System.Windows.Forms.Label label2;
	    private System.Windows.Forms.ComboBox comboBoxType;
		
        public event EventHandler Selection;


        public RfMod_AudioVideoWizardPage(Driver driver, string name) 
		{
			InitializeComponent();
            m_driver = driver;
			Title = name;
			PageName = name;
			
		     // m_driver must be assigned before this line, because setting the index raises
		     // SelectedIndexChanged, which writes the type shown (STEREO when none is saved) into the driver's stype.
		     comboBoxType.SelectedIndex = Math.Max(0, comboBoxType.FindStringExact(driver.stype));

		    Description = "This screen allows the user to define what type of audio/video signal to consume";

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


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelDisplay = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelDisplay
            // 
            this.labelDisplay.Location = new System.Drawing.Point(72, 8);
            this.labelDisplay.Name = "labelDisplay";
            this.labelDisplay.Size = new System.Drawing.Size(208, 32);
            this.labelDisplay.TabIndex = 0;
            this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(176, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Type of Audio/Video Signal";
            // 
            // comboBoxType
            // 
            this.comboBoxType.Items.AddRange(new object[] {
            "STEREO",
            "DIGITAL_7_1",
            "COMPOSITE",
            "COMPONENT",
            "RGB",
            "SVIDEO",
            "4CAST_CLIENT",
            "4CAST_SERVER"});
            this.comboBoxType.Location = new System.Drawing.Point(8, 72);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(160, 21);
            this.comboBoxType.TabIndex = 2;
            this.comboBoxType.Text = "SELECT ";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // RfMod_AudioVideoWizardPage
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelDisplay);
            this.Name = "RfMod_AudioVideoWizardPage";
            this.Size = new System.Drawing.Size(400, 150);
            this.ResumeLayout(false);

		}
		#endregion

		public override void OnBeforeShow() 
		{
            // FindString matches by prefix, unlike the exact match in the constructor; a value
            // with no match gives -1, which clears the selection.
            comboBoxType.SelectedIndex = comboBoxType.FindString(m_driver.stype, 0);
        }

		public override void OnSaveData() 
		{
			// Convert.ToString turns a missing selection into an empty string, where the change
			// handler would store null.
			m_driver.stype = Convert.ToString(comboBoxType.SelectedItem);
		}

		private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
		{
		    m_driver.stype = (comboBoxType.SelectedItem as string);

			if (Selection != null)
			{
				Selection(this, new EventArgs());
			}
		}


	}
}
