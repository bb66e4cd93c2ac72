using System;
using System.Drawing;
using System.Windows.Forms;

namespace zalrilio
{
    public partial class ConditionalsControl
    {
        private System.ComponentModel.IContainer components;
        private RadioButton m_notRunningRadioButton;
        private RadioButton m_runningRadioButton;
        private Label label1;
        private ComboBox m_timerComboBox;

        private void InitializeComponent()
        {
            this.m_notRunningRadioButton = new RadioButton();
            this.m_runningRadioButton = new RadioButton();
            this.label1 = new Label();
            this.m_timerComboBox = new ComboBox();
            this.SuspendLayout();
            //
            // m_notRunningRadioButton
            //
            this.m_notRunningRadioButton.AutoSize = true;
            this.m_notRunningRadioButton.Enabled = false;
            this.m_notRunningRadioButton.Location = new Point(21, 71);
            this.m_notRunningRadioButton.Name = "m_notRunningRadioButton";
            this.m_notRunningRadioButton.Size = new Size(125, 17);
            this.m_notRunningRadioButton.TabIndex = 3;
            this.m_notRunningRadioButton.TabStop = true;
            this.m_notRunningRadioButton.Text = "<timer> is not running";
            this.m_notRunningRadioButton.UseVisualStyleBackColor = true;
            this.m_notRunningRadioButton.CheckedChanged += new EventHandler(this.m_notRunningRadioButton_CheckedChanged);
            //
            // m_runningRadioButton
            //
            this.m_runningRadioButton.AutoSize = true;
            this.m_runningRadioButton.Enabled = false;
            this.m_runningRadioButton.Location = new Point(21, 46);
            this.m_runningRadioButton.Name = "m_runningRadioButton";
            this.m_runningRadioButton.Size = new Size(107, 17);
            this.m_runningRadioButton.TabIndex = 2;
            this.m_runningRadioButton.TabStop = true;
            this.m_runningRadioButton.Text = "<timer> is running";
            this.m_runningRadioButton.UseVisualStyleBackColor = true;
            this.m_runningRadioButton.CheckedChanged += new EventHandler(this.m_runningRadioButton_CheckedChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Timer:";
            //
            // m_timerComboBox
            //
            this.m_timerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_timerComboBox.FormattingEnabled = true;
            this.m_timerComboBox.Location = new Point(84, 10);
            this.m_timerComboBox.Name = "m_timerComboBox";
            this.m_timerComboBox.Size = new Size(127, 21);
            this.m_timerComboBox.TabIndex = 1;
            this.m_timerComboBox.SelectedIndexChanged += new EventHandler(this.m_timerComboBox_SelectedIndexChanged);
            //
            // ConditionalsControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_timerComboBox);
            this.Controls.Add(this.m_notRunningRadioButton);
            this.Controls.Add(this.m_runningRadioButton);
            this.Name = "ConditionalsControl";
            this.Size = new Size(256, 256);
            this.Load += new EventHandler(this.ConditionalsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
