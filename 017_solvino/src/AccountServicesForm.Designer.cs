namespace solvino
{
    partial class AccountServicesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountServicesForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_registerButton = new System.Windows.Forms.Button();
            this.m_pressLabel = new System.Windows.Forms.Label();
            this.m_regCodeTextBox = new System.Windows.Forms.TextBox();
            this.m_enterRegCodeLabel = new System.Windows.Forms.Label();
            this.m_step3Label = new System.Windows.Forms.Label();
            this.m_step2Label = new System.Windows.Forms.Label();
            this.m_step1Label = new System.Windows.Forms.Label();
            this.m_regLabel = new System.Windows.Forms.Label();
            this.m_quasarioLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_unregisterButton = new System.Windows.Forms.Button();
            this.m_unregLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_enableVPNCheckBox = new System.Windows.Forms.CheckBox();
            this.m_vpnStatusLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.m_serviceLevelLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.m_checkInNowButton = new System.Windows.Forms.Button();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_unregLabel);
            this.groupBox1.Controls.Add(this.m_registerButton);
            this.groupBox1.Controls.Add(this.m_pressLabel);
            this.groupBox1.Controls.Add(this.m_regCodeTextBox);
            this.groupBox1.Controls.Add(this.m_enterRegCodeLabel);
            this.groupBox1.Controls.Add(this.m_step3Label);
            this.groupBox1.Controls.Add(this.m_step2Label);
            this.groupBox1.Controls.Add(this.m_step1Label);
            this.groupBox1.Controls.Add(this.m_regLabel);
            this.groupBox1.Controls.Add(this.m_quasarioLinkLabel);
            this.groupBox1.Controls.Add(this.m_unregisterButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(356, 161);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Controller Registration";
            // 
            // m_registerButton
            // 
            this.m_registerButton.Enabled = false;
            this.m_registerButton.Location = new System.Drawing.Point(84, 120);
            this.m_registerButton.Name = "m_registerButton";
            this.m_registerButton.Size = new System.Drawing.Size(75, 23);
            this.m_registerButton.TabIndex = 8;
            this.m_registerButton.Text = "Register";
            this.m_registerButton.UseVisualStyleBackColor = true;
            this.m_registerButton.Click += new System.EventHandler(this.m_registerButton_Click);
            // 
            // m_pressLabel
            // 
            this.m_pressLabel.AutoSize = true;
            this.m_pressLabel.Location = new System.Drawing.Point(42, 125);
            this.m_pressLabel.Name = "m_pressLabel";
            this.m_pressLabel.Size = new System.Drawing.Size(36, 13);
            this.m_pressLabel.TabIndex = 7;
            this.m_pressLabel.Text = "Press:";
            // 
            // m_regCodeTextBox
            // 
            this.m_regCodeTextBox.Location = new System.Drawing.Point(219, 94);
            this.m_regCodeTextBox.Name = "m_regCodeTextBox";
            this.m_regCodeTextBox.Size = new System.Drawing.Size(119, 20);
            this.m_regCodeTextBox.TabIndex = 5;
            this.m_regCodeTextBox.TextChanged += new System.EventHandler(this.m_regCodeTextBox_TextChanged);
            // 
            // m_enterRegCodeLabel
            // 
            this.m_enterRegCodeLabel.AutoSize = true;
            this.m_enterRegCodeLabel.Location = new System.Drawing.Point(42, 97);
            this.m_enterRegCodeLabel.Name = "m_enterRegCodeLabel";
            this.m_enterRegCodeLabel.Size = new System.Drawing.Size(171, 13);
            this.m_enterRegCodeLabel.TabIndex = 4;
            this.m_enterRegCodeLabel.Text = "Enter the 10-digit registration code:";
            // 
            // m_step3Label
            // 
            this.m_step3Label.AutoSize = true;
            this.m_step3Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_step3Label.Location = new System.Drawing.Point(18, 125);
            this.m_step3Label.Name = "m_step3Label";
            this.m_step3Label.Size = new System.Drawing.Size(18, 13);
            this.m_step3Label.TabIndex = 6;
            this.m_step3Label.Text = "3.";
            // 
            // m_step2Label
            // 
            this.m_step2Label.AutoSize = true;
            this.m_step2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_step2Label.Location = new System.Drawing.Point(18, 97);
            this.m_step2Label.Name = "m_step2Label";
            this.m_step2Label.Size = new System.Drawing.Size(18, 13);
            this.m_step2Label.TabIndex = 3;
            this.m_step2Label.Text = "2.";
            // 
            // m_step1Label
            // 
            this.m_step1Label.AutoSize = true;
            this.m_step1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_step1Label.Location = new System.Drawing.Point(18, 69);
            this.m_step1Label.Name = "m_step1Label";
            this.m_step1Label.Size = new System.Drawing.Size(18, 13);
            this.m_step1Label.TabIndex = 1;
            this.m_step1Label.Text = "1.";
            // 
            // m_regLabel
            // 
            this.m_regLabel.Location = new System.Drawing.Point(6, 16);
            this.m_regLabel.Name = "m_regLabel";
            this.m_regLabel.Size = new System.Drawing.Size(335, 44);
            this.m_regLabel.TabIndex = 0;
            this.m_regLabel.Text = "Many features of your Quasario system are enabled through services provided by my" +
    ".quasario.com. Follow these simple steps to register and enable these features.";
            // 
            // m_quasarioLinkLabel
            // 
            this.m_quasarioLinkLabel.AutoSize = true;
            this.m_quasarioLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 24);
            this.m_quasarioLinkLabel.Location = new System.Drawing.Point(42, 69);
            this.m_quasarioLinkLabel.Name = "m_quasarioLinkLabel";
            this.m_quasarioLinkLabel.Size = new System.Drawing.Size(223, 17);
            this.m_quasarioLinkLabel.TabIndex = 2;
            this.m_quasarioLinkLabel.TabStop = true;
            this.m_quasarioLinkLabel.Text = "Register your controller on my.quasario.com";
            this.m_quasarioLinkLabel.UseCompatibleTextRendering = true;
            this.m_quasarioLinkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_quasarioLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_quasarioLinkLabel_LinkClicked);
            // 
            // m_unregisterButton
            // 
            this.m_unregisterButton.Location = new System.Drawing.Point(137, 100);
            this.m_unregisterButton.Name = "m_unregisterButton";
            this.m_unregisterButton.Size = new System.Drawing.Size(75, 23);
            this.m_unregisterButton.TabIndex = 9;
            this.m_unregisterButton.Text = "Unregister";
            this.m_unregisterButton.UseVisualStyleBackColor = true;
            this.m_unregisterButton.Visible = false;
            this.m_unregisterButton.Click += new System.EventHandler(this.m_unregisterButton_Click);
            // 
            // m_unregLabel
            // 
            this.m_unregLabel.Location = new System.Drawing.Point(6, 16);
            this.m_unregLabel.Name = "m_unregLabel";
            this.m_unregLabel.Size = new System.Drawing.Size(335, 81);
            this.m_unregLabel.TabIndex = 10;
            this.m_unregLabel.Text = resources.GetString("m_unregLabel.Text");
            this.m_unregLabel.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_enableVPNCheckBox);
            this.groupBox2.Controls.Add(this.m_vpnStatusLabel);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.m_serviceLevelLabel);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(12, 179);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(356, 97);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Current Status";
            // 
            // m_enableVPNCheckBox
            // 
            this.m_enableVPNCheckBox.AutoSize = true;
            this.m_enableVPNCheckBox.Enabled = false;
            this.m_enableVPNCheckBox.Location = new System.Drawing.Point(6, 44);
            this.m_enableVPNCheckBox.Name = "m_enableVPNCheckBox";
            this.m_enableVPNCheckBox.Size = new System.Drawing.Size(137, 17);
            this.m_enableVPNCheckBox.TabIndex = 3;
            this.m_enableVPNCheckBox.Text = "Enable Remote Access";
            this.m_enableVPNCheckBox.UseVisualStyleBackColor = true;
            this.m_enableVPNCheckBox.CheckedChanged += new System.EventHandler(this.m_enableVPNCheckBox_CheckedChanged);
            // 
            // m_vpnStatusLabel
            // 
            this.m_vpnStatusLabel.Location = new System.Drawing.Point(52, 66);
            this.m_vpnStatusLabel.Name = "m_vpnStatusLabel";
            this.m_vpnStatusLabel.Size = new System.Drawing.Size(298, 26);
            this.m_vpnStatusLabel.TabIndex = 5;
            this.m_vpnStatusLabel.Text = "Idle";
            this.m_vpnStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 73);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Status:";
            // 
            // m_serviceLevelLabel
            // 
            this.m_serviceLevelLabel.AutoSize = true;
            this.m_serviceLevelLabel.Location = new System.Drawing.Point(87, 19);
            this.m_serviceLevelLabel.Name = "m_serviceLevelLabel";
            this.m_serviceLevelLabel.Size = new System.Drawing.Size(53, 13);
            this.m_serviceLevelLabel.TabIndex = 1;
            this.m_serviceLevelLabel.Text = "Unknown";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Service Level:";
            // 
            // m_checkInNowButton
            // 
            this.m_checkInNowButton.Enabled = false;
            this.m_checkInNowButton.Location = new System.Drawing.Point(137, 74);
            this.m_checkInNowButton.Name = "m_checkInNowButton";
            this.m_checkInNowButton.Size = new System.Drawing.Size(75, 23);
            this.m_checkInNowButton.TabIndex = 2;
            this.m_checkInNowButton.Text = "Check In";
            this.m_checkInNowButton.UseVisualStyleBackColor = true;
            this.m_checkInNowButton.Click += new System.EventHandler(this.m_checkInNowButton_Click);
            // 
            // m_closeButton
            // 
            this.m_closeButton.Location = new System.Drawing.Point(293, 391);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(75, 23);
            this.m_closeButton.TabIndex = 2;
            this.m_closeButton.Text = "Close";
            this.m_closeButton.UseVisualStyleBackColor = true;
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.m_checkInNowButton);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(12, 282);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(356, 103);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Service Connection";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(323, 52);
            this.label5.TabIndex = 0;
            this.label5.Text = "A service connection can be used for critical updates or for remote \r\ntechnical s" +
    "upport or maintenance.\r\n\r\nCheck in for a request to establish a service connecti" +
    "on.";
            // 
            // AccountServicesForm
            // 
            this.AcceptButton = this.m_closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 424);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountServicesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Account Services";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_registerButton;
        private System.Windows.Forms.Label m_pressLabel;
        private System.Windows.Forms.TextBox m_regCodeTextBox;
        private System.Windows.Forms.Label m_enterRegCodeLabel;
        private System.Windows.Forms.Label m_step3Label;
        private System.Windows.Forms.Label m_step2Label;
        private System.Windows.Forms.Label m_step1Label;
        private System.Windows.Forms.Label m_regLabel;
        private System.Windows.Forms.LinkLabel m_quasarioLinkLabel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label m_serviceLevelLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button m_checkInNowButton;
        private System.Windows.Forms.Label m_vpnStatusLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button m_closeButton;
        private System.Windows.Forms.CheckBox m_enableVPNCheckBox;
        private System.Windows.Forms.Button m_unregisterButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label m_unregLabel;
    }
}
