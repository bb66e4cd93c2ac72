namespace quasario_modulator
{
    partial class PropertiesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupRampRate = new System.Windows.Forms.GroupBox();
            this.button_Set = new System.Windows.Forms.Button();
            this.numericChannelNumber = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.groupRampRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericChannelNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // groupRampRate
            // 
            this.groupRampRate.Controls.Add(this.button_Set);
            this.groupRampRate.Controls.Add(this.numericChannelNumber);
            this.groupRampRate.Controls.Add(this.label7);
            this.groupRampRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupRampRate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupRampRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupRampRate.Location = new System.Drawing.Point(0, 0);
            this.groupRampRate.Name = "groupRampRate";
            this.groupRampRate.Size = new System.Drawing.Size(340, 56);
            this.groupRampRate.TabIndex = 31;
            this.groupRampRate.TabStop = false;
            this.groupRampRate.Text = "Set Channel";
            // 
            // button_Set
            // 
            this.button_Set.BackColor = System.Drawing.SystemColors.Control;
            this.button_Set.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Set.Location = new System.Drawing.Point(224, 21);
            this.button_Set.Name = "button_Set";
            this.button_Set.TabIndex = 34;
            this.button_Set.Text = "Set";
            this.button_Set.Click += new System.EventHandler(this.button_Set_Click);
            // 
            // numericChannelNumber
            // 
            this.numericChannelNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericChannelNumber.Location = new System.Drawing.Point(136, 22);
            this.numericChannelNumber.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericChannelNumber.Name = "numericChannelNumber";
            this.numericChannelNumber.Size = new System.Drawing.Size(64, 20);
            this.numericChannelNumber.TabIndex = 33;
            this.numericChannelNumber.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(16, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(104, 16);
            this.label7.TabIndex = 32;
            this.label7.Text = "Channel Number";
            // 
            // PropertiesControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(340, 480);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupRampRate);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(340, 480);
            this.Load += new System.EventHandler(this.PropertiesControl_Load);
            this.groupRampRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericChannelNumber)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupRampRate;
        private System.Windows.Forms.NumericUpDown numericChannelNumber;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button_Set;
    }
}
