namespace talvonor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Quasario.Common.Driver;
    using Quasario.Designer.Interfaces;

    /// <summary>
    /// Lets the user pick the relay open or closed condition.
    /// </summary>
    public class ConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private readonly Driver m_driver;

        private System.Windows.Forms.RadioButton radioClosed;
        private System.Windows.Forms.RadioButton radioOpen;
        private System.Windows.Forms.PictureBox pictureOpen;
        private System.Windows.Forms.PictureBox pictureClosed;

        private readonly CodeItemType m_type;

        #region ICodeItem Members

        public event CodeItemChangedEventHandler CodeItemChanged;

        #endregion


        public ConditionalsControl(Driver driver, CodeItemType type)
        {
            // This call is required by the Windows.Forms Designer
            this.InitializeComponent();
            this.m_driver = driver;
            this.m_type = type;

            // set up state images
            this.pictureOpen.Image = this.m_driver.States[1].LargeImage;
            this.pictureClosed.Image = this.m_driver.States[2].LargeImage;
        }

        private void Send(DriverConditional conditional, string text)
        {
            if (conditional != null)
                if (CodeItemChanged != null)
                    CodeItemChanged(this.m_type, text, conditional.Data);
        }

        private string Prepend(DriverConditional conditional)
        {
            return (this.m_type == CodeItemType.While ? "While " : "If ") + conditional.RawDescription;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConditionalsControl));
            this.pictureOpen = new System.Windows.Forms.PictureBox();
            this.pictureClosed = new System.Windows.Forms.PictureBox();
            this.radioClosed = new System.Windows.Forms.RadioButton();
            this.radioOpen = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // pictureOpen
            // 
            this.pictureOpen.Image = ((System.Drawing.Image)(resources.GetObject("pictureOpen.Image")));
            this.pictureOpen.Location = new System.Drawing.Point(8, 8);
            this.pictureOpen.Name = "pictureOpen";
            this.pictureOpen.Size = new System.Drawing.Size(32, 32);
            this.pictureOpen.TabIndex = 16;
            this.pictureOpen.TabStop = false;
            // 
            // pictureClosed
            // 
            this.pictureClosed.Image = ((System.Drawing.Image)(resources.GetObject("pictureClosed.Image")));
            this.pictureClosed.Location = new System.Drawing.Point(8, 48);
            this.pictureClosed.Name = "pictureClosed";
            this.pictureClosed.Size = new System.Drawing.Size(32, 32);
            this.pictureClosed.TabIndex = 15;
            this.pictureClosed.TabStop = false;
            // 
            // radioClosed
            // 
            this.radioClosed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.radioClosed.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioClosed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioClosed.Image = ((System.Drawing.Image)(resources.GetObject("radioClosed.Image")));
            this.radioClosed.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioClosed.Location = new System.Drawing.Point(48, 56);
            this.radioClosed.Name = "radioClosed";
            this.radioClosed.Size = new System.Drawing.Size(224, 24);
            this.radioClosed.TabIndex = 14;
            this.radioClosed.Text = "Closed";
            this.radioClosed.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioClosed.Click += new System.EventHandler(this.radioClosed_Click);
            // 
            // radioOpen
            // 
            this.radioOpen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.radioOpen.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioOpen.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioOpen.Location = new System.Drawing.Point(48, 15);
            this.radioOpen.Name = "radioOpen";
            this.radioOpen.Size = new System.Drawing.Size(224, 32);
            this.radioOpen.TabIndex = 13;
            this.radioOpen.Text = "Open";
            this.radioOpen.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioOpen.Click += new System.EventHandler(this.radioOpen_Click);
            // 
            // ConditionalsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureOpen,
																		  this.pictureClosed,
																		  this.radioClosed,
																		  this.radioOpen});
            this.Name = "ConditionalsControl";
            this.Size = new System.Drawing.Size(288, 160);
            this.Load += new System.EventHandler(this.ConditionalsControl_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void radioOpen_Click(object sender, System.EventArgs e)
        {
            DriverConditional conditional = this.m_driver.Conditionals[0];
            string text = Prepend(conditional);
            Send(conditional, text);
        }

        private void radioClosed_Click(object sender, System.EventArgs e)
        {
            DriverConditional conditional = this.m_driver.Conditionals[1];
            string text = Prepend(conditional);
            Send(conditional, text);
        }

        private void ConditionalsControl_Load(object sender, EventArgs e)
        {
            string text = this.m_driver.Conditionals[0].RawDescription;
            text = text.Replace("NAME", this.m_driver.Name);
            this.radioOpen.Text = text;
            text = this.m_driver.Conditionals[1].RawDescription;
            text = text.Replace("NAME", this.m_driver.Name);
            this.radioClosed.Text = text;
        }
    }
}
