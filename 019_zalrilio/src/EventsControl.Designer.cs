namespace zalrilio
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using Quasario.Designer.Interfaces;

    public class EventsControl : UserControl, IEventControl
    {
        #region Designer Generated Code ============================================================

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RadioButton m_stoppedRadioButton;
        private System.Windows.Forms.RadioButton m_startedRadioButton;
        private System.Windows.Forms.RadioButton m_expiresRadioButton;
        private System.Windows.Forms.ComboBox m_timerComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox m_statusLedPictureBox;
        private System.Windows.Forms.Label m_statusLabel;
        private System.Windows.Forms.Label label3;

        protected override void Dispose(bool disposing)
        {
            m_agent.TimerListChanged -= new TimerListChangedHandler(BuildList);
            m_agent.TimerStatusChanged -= new TimerStatusChangedHandler(m_agent_TimerStatusChanged);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_stoppedRadioButton = new System.Windows.Forms.RadioButton();
            this.m_startedRadioButton = new System.Windows.Forms.RadioButton();
            this.m_expiresRadioButton = new System.Windows.Forms.RadioButton();
            this.m_timerComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_statusLedPictureBox = new System.Windows.Forms.PictureBox();
            this.m_statusLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusLedPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_stoppedRadioButton
            // 
            this.m_stoppedRadioButton.AutoSize = true;
            this.m_stoppedRadioButton.Enabled = false;
            this.m_stoppedRadioButton.Location = new System.Drawing.Point(21, 97);
            this.m_stoppedRadioButton.Name = "m_stoppedRadioButton";
            this.m_stoppedRadioButton.Size = new System.Drawing.Size(142, 17);
            this.m_stoppedRadioButton.TabIndex = 2;
            this.m_stoppedRadioButton.TabStop = true;
            this.m_stoppedRadioButton.Text = "When <timer> is stopped";
            this.m_stoppedRadioButton.UseVisualStyleBackColor = true;
            this.m_stoppedRadioButton.CheckedChanged += new System.EventHandler(this.m_stoppedRadioButton_CheckedChanged);
            // 
            // m_startedRadioButton
            // 
            this.m_startedRadioButton.AutoSize = true;
            this.m_startedRadioButton.Enabled = false;
            this.m_startedRadioButton.Location = new System.Drawing.Point(21, 72);
            this.m_startedRadioButton.Name = "m_startedRadioButton";
            this.m_startedRadioButton.Size = new System.Drawing.Size(136, 17);
            this.m_startedRadioButton.TabIndex = 1;
            this.m_startedRadioButton.TabStop = true;
            this.m_startedRadioButton.Text = "When <timer> is started";
            this.m_startedRadioButton.UseVisualStyleBackColor = true;
            this.m_startedRadioButton.CheckedChanged += new System.EventHandler(this.m_startedRadioButton_CheckedChanged);
            // 
            // m_expiresRadioButton
            // 
            this.m_expiresRadioButton.AutoSize = true;
            this.m_expiresRadioButton.Enabled = false;
            this.m_expiresRadioButton.Location = new System.Drawing.Point(21, 47);
            this.m_expiresRadioButton.Name = "m_expiresRadioButton";
            this.m_expiresRadioButton.Size = new System.Drawing.Size(127, 17);
            this.m_expiresRadioButton.TabIndex = 0;
            this.m_expiresRadioButton.TabStop = true;
            this.m_expiresRadioButton.Text = "When <timer> expires";
            this.m_expiresRadioButton.UseVisualStyleBackColor = true;
            this.m_expiresRadioButton.CheckedChanged += new System.EventHandler(this.m_expiresRadioButton_CheckedChanged);
            // 
            // m_timerComboBox
            // 
            this.m_timerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_timerComboBox.FormattingEnabled = true;
            this.m_timerComboBox.Location = new System.Drawing.Point(84, 10);
            this.m_timerComboBox.Name = "m_timerComboBox";
            this.m_timerComboBox.Size = new System.Drawing.Size(127, 21);
            this.m_timerComboBox.TabIndex = 3;
            this.m_timerComboBox.SelectedIndexChanged += new System.EventHandler(this.m_timerComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select Timer:";
            // 
            // m_statusLedPictureBox
            // 
            this.m_statusLedPictureBox.Location = new System.Drawing.Point(55, 135);
            this.m_statusLedPictureBox.Name = "m_statusLedPictureBox";
            this.m_statusLedPictureBox.Size = new System.Drawing.Size(16, 16);
            this.m_statusLedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_statusLedPictureBox.TabIndex = 16;
            this.m_statusLedPictureBox.TabStop = false;
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.AutoSize = true;
            this.m_statusLabel.Location = new System.Drawing.Point(77, 136);
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Size = new System.Drawing.Size(47, 13);
            this.m_statusLabel.TabIndex = 15;
            this.m_statusLabel.Text = "Stopped";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Status:";
            // 
            // EventsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_statusLedPictureBox);
            this.Controls.Add(this.m_statusLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_timerComboBox);
            this.Controls.Add(this.m_stoppedRadioButton);
            this.Controls.Add(this.m_startedRadioButton);
            this.Controls.Add(this.m_expiresRadioButton);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(256, 256);
            this.Load += new System.EventHandler(this.EventsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_statusLedPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Image m_greenLed;
        private Image m_redLed;
        private Agent m_agent;

        // --------------------------------------------------------------------
        public event EventItemChangedEventHandler EventItemChanged;

        // --------------------------------------------------------------------
        public EventsControl(Agent agent)
        {
            InitializeComponent();

            using (Stream resourceStream = typeof(EventsControl).Assembly.GetManifestResourceStream("zalrilio.led_green.ico"))
            {
                m_greenLed = new Icon(resourceStream).ToBitmap();
            }

            using (Stream resourceStream = typeof(EventsControl).Assembly.GetManifestResourceStream("zalrilio.led_red.ico"))
            {
                m_redLed = new Icon(resourceStream).ToBitmap();
            }

            m_agent = agent;
            m_agent.TimerListChanged += new TimerListChangedHandler(BuildList);
            m_agent.TimerStatusChanged += new TimerStatusChangedHandler(m_agent_TimerStatusChanged);
        }

        // --------------------------------------------------------------------
        private void BuildList()
        {
            if (InvokeRequired)
            {
                Invoke(new TimerListChangedHandler(BuildList));
                return;
            }

            string previousSelection = "";
            if (m_timerComboBox.SelectedIndex >= 0)
            {
                previousSelection = m_timerComboBox.SelectedItem.ToString();
            }
            m_timerComboBox.Items.Clear();
            m_timerComboBox.Items.AddRange(m_agent.GetTimers().ToArray());

            if (m_timerComboBox.Items.Count > 0)
            {
                // attempt to reselect the previous selection
                bool selectionFound = false;
                for (int i = 0; i < m_timerComboBox.Items.Count; ++i)
                {
                    if (m_timerComboBox.Items[i].ToString() == previousSelection)
                    {
                        m_timerComboBox.SelectedIndex = i;
                        selectionFound = true;
                        break;
                    }
                }

                if (!selectionFound)
                {
                    m_timerComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                // if no items are present, fire the selected event.
                m_timerComboBox_SelectedIndexChanged(this, null);
            }
        }

        // --------------------------------------------------------------------
        private void m_agent_TimerStatusChanged(int id, int eventOffset)
        {
            if (InvokeRequired)
            {
                Invoke(new TimerStatusChangedHandler(m_agent_TimerStatusChanged), new object[] { id, eventOffset });
                return;
            }

            BuildList();

            if (m_timerComboBox.SelectedIndex >= 0)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                if (timer.Id == id)
                {
                    UpdateTimerStatus(eventOffset);
                }
            }
        }

        // --------------------------------------------------------------------
        private void UpdateTimerStatus(int eventOffset)
        {
            Timer timer = (Timer)m_timerComboBox.SelectedItem;
            if (timer != null)
            {
                if (eventOffset == 1)
                {
                    m_statusLabel.Text = "Started";
                    m_statusLedPictureBox.Image = m_greenLed;
                    timer.Running = true;
                }
                else if (eventOffset == 2 || (eventOffset == 0 && !timer.Repeating))
                {
                    m_statusLabel.Text = "Stopped";
                    m_statusLedPictureBox.Image = m_redLed;
                    timer.Running = false;
                }
            }
        }

        // --------------------------------------------------------------------
        private void EventsControl_Load(object sender, EventArgs e)
        {
            BuildList();
        }

        // --------------------------------------------------------------------
        private void m_timerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timerComboBox.SelectedIndex >= 0)
            {
                m_expiresRadioButton.Enabled = true;
                m_startedRadioButton.Enabled = true;
                m_stoppedRadioButton.Enabled = true;

                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                if (timer != null)
                {
                    m_expiresRadioButton.Text = "When Timer '" + timer.Name + "' expires";
                    m_startedRadioButton.Text = "When Timer '" + timer.Name + "' has been started";
                    m_stoppedRadioButton.Text = "When Timer '" + timer.Name + "' has been stopped";

                    UpdateTimerStatus(timer.Running?1:2);

                    if (m_expiresRadioButton.Checked)
                    {
                        m_expiresRadioButton_CheckedChanged(this, null);
                    }
                    else if (m_startedRadioButton.Checked)
                    {
                        m_startedRadioButton_CheckedChanged(this, null);
                    }
                    else if (m_stoppedRadioButton.Checked)
                    {
                        m_stoppedRadioButton_CheckedChanged(this, null);
                    }
                    else
                    {
                        m_expiresRadioButton.Checked = true;
                    }
                }
            }
            else
            {
                m_expiresRadioButton.Enabled = false;
                m_startedRadioButton.Enabled = false;
                m_stoppedRadioButton.Enabled = false;
            }
        }

        // --------------------------------------------------------------------
        private void m_expiresRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_expiresRadioButton.Enabled && m_expiresRadioButton.Checked)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                // fire off notification of the change to our driver
                if (EventItemChanged != null && timer != null)
                {
                    EventItemChanged(timer.Id, m_expiresRadioButton.Text);
                }                
            }
        }

        // --------------------------------------------------------------------
        private void m_startedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_startedRadioButton.Enabled && m_startedRadioButton.Checked)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                // fire off notification of the change to our driver
                if (EventItemChanged != null && timer != null)
                {
                    EventItemChanged(timer.Id + 1, m_startedRadioButton.Text);
                }
            }
        }

        // --------------------------------------------------------------------
        private void m_stoppedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_stoppedRadioButton.Enabled && m_stoppedRadioButton.Checked)
            {
                Timer timer = (Timer)m_timerComboBox.SelectedItem;
                // fire off notification of the change to our driver
                if (EventItemChanged != null && timer != null)
                {
                    EventItemChanged(timer.Id + 2, m_stoppedRadioButton.Text);
                }
            }
        }

       
    }
}
