namespace zalrilio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using Quasario.Designer.Interfaces;

    public class CommandsControl : UserControl, ICodeItemControl
    {
        #region Designer Generated Code ============================================================

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RadioButton m_resetRadioButton;
        private System.Windows.Forms.RadioButton m_stopRadioButton;
        private System.Windows.Forms.RadioButton m_startRadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_timerComboBox;
        private System.Windows.Forms.RadioButton m_ChangeRadioButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker m_dateTimePicker;
        private System.Windows.Forms.Label label6;

        protected override void Dispose(bool disposing)
        {
            m_agent.TimerListChanged -= new TimerListChangedHandler(BuildList);

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_resetRadioButton = new System.Windows.Forms.RadioButton();
            this.m_stopRadioButton = new System.Windows.Forms.RadioButton();
            this.m_startRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.m_timerComboBox = new System.Windows.Forms.ComboBox();
            this.m_ChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_resetRadioButton
            // 
            this.m_resetRadioButton.AutoSize = true;
            this.m_resetRadioButton.Enabled = false;
            this.m_resetRadioButton.Location = new System.Drawing.Point(21, 96);
            this.m_resetRadioButton.Name = "m_resetRadioButton";
            this.m_resetRadioButton.Size = new System.Drawing.Size(90, 17);
            this.m_resetRadioButton.TabIndex = 4;
            this.m_resetRadioButton.TabStop = true;
            this.m_resetRadioButton.Text = "Reset <timer>";
            this.m_resetRadioButton.UseVisualStyleBackColor = true;
            this.m_resetRadioButton.CheckedChanged += new System.EventHandler(this.m_resetRadioButton_CheckedChanged);
            // 
            // m_stopRadioButton
            // 
            this.m_stopRadioButton.AutoSize = true;
            this.m_stopRadioButton.Enabled = false;
            this.m_stopRadioButton.Location = new System.Drawing.Point(21, 71);
            this.m_stopRadioButton.Name = "m_stopRadioButton";
            this.m_stopRadioButton.Size = new System.Drawing.Size(84, 17);
            this.m_stopRadioButton.TabIndex = 3;
            this.m_stopRadioButton.TabStop = true;
            this.m_stopRadioButton.Text = "Stop <timer>";
            this.m_stopRadioButton.UseVisualStyleBackColor = true;
            this.m_stopRadioButton.CheckedChanged += new System.EventHandler(this.m_stopRadioButton_CheckedChanged);
            // 
            // m_startRadioButton
            // 
            this.m_startRadioButton.AutoSize = true;
            this.m_startRadioButton.Enabled = false;
            this.m_startRadioButton.Location = new System.Drawing.Point(21, 46);
            this.m_startRadioButton.Name = "m_startRadioButton";
            this.m_startRadioButton.Size = new System.Drawing.Size(84, 17);
            this.m_startRadioButton.TabIndex = 2;
            this.m_startRadioButton.TabStop = true;
            this.m_startRadioButton.Text = "Start <timer>";
            this.m_startRadioButton.UseVisualStyleBackColor = true;
            this.m_startRadioButton.CheckedChanged += new System.EventHandler(this.m_startRadioButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Timer:";
            // 
            // m_timerComboBox
            // 
            this.m_timerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_timerComboBox.FormattingEnabled = true;
            this.m_timerComboBox.Location = new System.Drawing.Point(84, 10);
            this.m_timerComboBox.Name = "m_timerComboBox";
            this.m_timerComboBox.Size = new System.Drawing.Size(127, 21);
            this.m_timerComboBox.TabIndex = 1;
            this.m_timerComboBox.SelectedIndexChanged += new System.EventHandler(this.m_timerComboBox_SelectedIndexChanged);
            // 
            // m_ChangeRadioButton
            // 
            this.m_ChangeRadioButton.AutoSize = true;
            this.m_ChangeRadioButton.Enabled = false;
            this.m_ChangeRadioButton.Location = new System.Drawing.Point(21, 120);
            this.m_ChangeRadioButton.Name = "m_ChangeRadioButton";
            this.m_ChangeRadioButton.Size = new System.Drawing.Size(137, 17);
            this.m_ChangeRadioButton.TabIndex = 8;
            this.m_ChangeRadioButton.TabStop = true;
            this.m_ChangeRadioButton.Text = "Change <timer> Interval";
            this.m_ChangeRadioButton.UseVisualStyleBackColor = true;
            this.m_ChangeRadioButton.CheckedChanged += new System.EventHandler(this.m_ChangeRadioButton_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AllowDrop = true;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(31, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(202, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Note: You must stop and start an already-";
            // 
            // label4
            // 
            this.label4.AllowDrop = true;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 189);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(162, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "running timer to use new interval.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(180, 149);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "h:m:s";
            // 
            // m_dateTimePicker
            // 
            this.m_dateTimePicker.Enabled = false;
            this.m_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_dateTimePicker.Location = new System.Drawing.Point(84, 146);
            this.m_dateTimePicker.Name = "m_dateTimePicker";
            this.m_dateTimePicker.ShowUpDown = true;
            this.m_dateTimePicker.Size = new System.Drawing.Size(89, 20);
            this.m_dateTimePicker.TabIndex = 17;
            this.m_dateTimePicker.ValueChanged += new System.EventHandler(this.m_dateTimePicker_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(34, 150);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Interval:";
            // 
            // CommandsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_dateTimePicker);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_ChangeRadioButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_timerComboBox);
            this.Controls.Add(this.m_resetRadioButton);
            this.Controls.Add(this.m_stopRadioButton);
            this.Controls.Add(this.m_startRadioButton);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(256, 256);
            this.Load += new System.EventHandler(this.CommandsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Agent m_agent;

        // --------------------------------------------------------------------
        public event CodeItemChangedEventHandler CodeItemChanged;

        // --------------------------------------------------------------------
        public CommandsControl(Agent agent)
        {
            InitializeComponent();
            m_agent = agent;

            // customize the timepicker to only show hours, minutes, and seconds
            m_dateTimePicker.Format = DateTimePickerFormat.Custom;
            m_dateTimePicker.CustomFormat = "HH:mm:ss";
            // set the value of the control to midnight
            m_dateTimePicker.Value = m_dateTimePicker.MinDate;

            m_agent.TimerListChanged += new TimerListChangedHandler(BuildList);
        }

        // --------------------------------------------------------------------
        private void BuildList()
        {
            if (InvokeRequired)
            {
                Invoke(new TimerListChangedHandler(BuildList));
                return;
            }

            m_timerComboBox.Items.Clear();
            m_timerComboBox.Items.AddRange(m_agent.GetTimers().ToArray());

            if (m_timerComboBox.Items.Count > 0)
            {
                m_timerComboBox.SelectedIndex = 0;
            }
            else
            {
                // if no items are present, fire the selected event.
                m_timerComboBox_SelectedIndexChanged(this, null);
            }
        }

        // --------------------------------------------------------------------
        private void CommandsControl_Load(object sender, EventArgs e)
        {
            BuildList();

            // make sure that a lua command is set for the selected choice
            Timer timer = (Timer)m_timerComboBox.SelectedItem;
            if (CodeItemChanged != null && timer != null)
            {
                CodeItemChanged(CodeItemType.LUA, m_startRadioButton.Text, m_agent.BuildStartTimerCommand(timer));
            }
        }

        // --------------------------------------------------------------------
        private void m_timerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timerComboBox.SelectedIndex >= 0)
            {
                m_startRadioButton.Enabled = true;
                m_stopRadioButton.Enabled = true;
                m_resetRadioButton.Enabled = true;
                m_ChangeRadioButton.Enabled = true;

                m_startRadioButton.Text = "Start Timer '" + m_timerComboBox.SelectedItem + "'";
                m_stopRadioButton.Text = "Stop Timer '" + m_timerComboBox.SelectedItem + "'";
                m_resetRadioButton.Text = "Reset Timer '" + m_timerComboBox.SelectedItem + "'";
                m_ChangeRadioButton.Text = "Change '" + m_timerComboBox.SelectedItem + "' Interval";

                if (m_startRadioButton.Checked)
                {
                    m_startRadioButton_CheckedChanged(this, null);
                }
                else if (m_stopRadioButton.Checked)
                {
                    m_stopRadioButton_CheckedChanged(this, null);
                }
                else if (m_resetRadioButton.Checked)
                {
                    m_resetRadioButton_CheckedChanged(this, null);
                }
                else if (m_ChangeRadioButton.Checked)
                {
                    m_ChangeRadioButton_CheckedChanged(this, null);
                }
                else
                {
                    m_startRadioButton.Checked = true;
                }                
            }
            else
            {
                m_startRadioButton.Enabled = false;
                m_stopRadioButton.Enabled = false;
                m_resetRadioButton.Enabled = false;
                m_ChangeRadioButton.Enabled = false;
            }
        }

        // --------------------------------------------------------------------
        private void m_startRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_startRadioButton.Enabled && m_startRadioButton.Checked)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                // fire off notification of the change to our driver
                if (CodeItemChanged != null && timer != null)
                {
                    CodeItemChanged(CodeItemType.LUA, m_startRadioButton.Text, m_agent.BuildStartTimerCommand(timer));
                }
            }
        }

        // --------------------------------------------------------------------
        private void m_stopRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_stopRadioButton.Enabled && m_stopRadioButton.Checked)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                // fire off notification of the change to our driver
                if (CodeItemChanged != null && timer != null)
                {
                    CodeItemChanged(CodeItemType.LUA, m_stopRadioButton.Text, m_agent.BuildStopTimerCommand(timer));
                }
            }
        }

        // --------------------------------------------------------------------
        private void m_resetRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_resetRadioButton.Enabled && m_resetRadioButton.Checked)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                // fire off notification of the change to our driver
                if (CodeItemChanged != null && timer != null)
                {
                    CodeItemChanged(CodeItemType.LUA, m_resetRadioButton.Text, m_agent.BuildResetTimerCommand(timer));
                }
            }
        }

        // --------------------------------------------------------------------
        private void m_ChangeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ChangeRadioButton.Enabled && m_ChangeRadioButton.Checked)
            {
                m_dateTimePicker.Enabled = true;
                SetChangedCodeItem();
            }
            else
            {
                m_dateTimePicker.Enabled = false;
            }
        }

        // --------------------------------------------------------------------
        private void m_dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            SetChangedCodeItem();
        }

        // --------------------------------------------------------------------
        private void SetChangedCodeItem()
        {
            Timer timer = (Timer)m_timerComboBox.SelectedItem;
            // fire off notification of the change to our driver
            if (CodeItemChanged == null || timer == null)
            {
                return;
            }

            DateTime date = m_dateTimePicker.Value;
            TimeSpan intervalMilliseconds = date.Subtract(m_dateTimePicker.MinDate);

            // construct the name
            string name = "Change '" + timer + "' Interval to ";
            name += intervalMilliseconds.ToString();

            CodeItemChanged(CodeItemType.LUA, name, m_agent.BuildChangeIntervalCommand(timer, Convert.ToInt32(intervalMilliseconds.TotalMilliseconds)));
        }
        
    }
}
