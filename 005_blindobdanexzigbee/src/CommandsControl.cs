/*
 * Presents a WinForms editor for a single shade-motor command. The user picks a port (A or B) and
 * an action (open, close, stop, go to midpoint, or go to position). Every click or value change
 * rebuilds a DriverCommand from the current selections and raises CodeItemChanged with its
 * description and data. m_CurrentPort is the only state kept outside the controls, and the port
 * handlers set it before rebuilding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

namespace blind_obdanex_zigbee
{
	public class CommandsControl : System.Windows.Forms.UserControl , ICodeItemControl
	{
		private Driver m_driver;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Port index written into the PORT parameter: 0 shows as "A" and 1 as "B". It defaults to
		/// 0, matching radioPortA being checked.
		/// </summary>
		private int m_CurrentPort;
        private System.Windows.Forms.GroupBox grpAction;
        private Color m_CurrentChooseColor = System.Drawing.Color.Gray;
        private System.Windows.Forms.RadioButton radioPreset;
        private System.Windows.Forms.GroupBox grpPort;
        private System.Windows.Forms.RadioButton radioPortB;
        private System.Windows.Forms.RadioButton radioPortA;
        private System.Windows.Forms.ComboBox comboBoxPreset;
        private System.Windows.Forms.RadioButton radioOpen;
        private System.Windows.Forms.RadioButton radioClose;
        private System.Windows.Forms.RadioButton radioStop;
        private System.Windows.Forms.RadioButton radioPosition;
        private System.Windows.Forms.Label labelPct;
        private System.Windows.Forms.NumericUpDown numericUpDownPct;


		public CommandsControl()
		{
			m_driver = null;
			InitializeComponent();
		}

		public CommandsControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();

            // Fill midpoint list
            comboBoxPreset.Items.Clear();
			// Midpoints are listed 1-based, from 1 through c_MaxMidpoints. The SelectedIndex = 0
			// that follows needs at least one item, so c_MaxMidpoints must be 1 or more.
			for (int nIndex=1; nIndex<=m_driver.c_MaxMidpoints; nIndex++)
			{
				comboBoxPreset.Items.Add(nIndex.ToString());
			}
			comboBoxPreset.SelectedIndex=0;
			numericUpDownPct.Value=0;
		}

        /// <summary>
        /// radioAction_Click runs here so that the Open command is sent once as soon as the control
        /// is shown.
        /// </summary>
        private void CommandsControl_Load(object sender, EventArgs e)
		{
            // Default values
            radioPortA.Checked = true;
            radioOpen.Checked = true;
            radioAction_Click(this, null);
			ShowCurrentButtonStatus();
		}


		// Custom event for notifiying parent item that an event has changed.
		public event CodeItemChangedEventHandler CodeItemChanged;
 
		// Clean up any resources being used.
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

		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            this.grpAction = new System.Windows.Forms.GroupBox();
            this.radioPosition = new System.Windows.Forms.RadioButton();
            this.numericUpDownPct = new System.Windows.Forms.NumericUpDown();
            this.labelPct = new System.Windows.Forms.Label();
            this.comboBoxPreset = new System.Windows.Forms.ComboBox();
            this.radioPreset = new System.Windows.Forms.RadioButton();
            this.radioStop = new System.Windows.Forms.RadioButton();
            this.radioClose = new System.Windows.Forms.RadioButton();
            this.radioOpen = new System.Windows.Forms.RadioButton();
            this.grpPort = new System.Windows.Forms.GroupBox();
            this.radioPortB = new System.Windows.Forms.RadioButton();
            this.radioPortA = new System.Windows.Forms.RadioButton();
            this.grpAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPct)).BeginInit();
            this.grpPort.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpAction
            // 
            this.grpAction.Controls.Add(this.labelPct);
            this.grpAction.Controls.Add(this.numericUpDownPct);
            this.grpAction.Controls.Add(this.radioPosition);
            this.grpAction.Controls.Add(this.radioStop);
            this.grpAction.Controls.Add(this.radioClose);
            this.grpAction.Controls.Add(this.radioOpen);
            this.grpAction.Controls.Add(this.comboBoxPreset);
            this.grpAction.Controls.Add(this.radioPreset);
            this.grpAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpAction.Location = new System.Drawing.Point(8, 72);
            this.grpAction.Name = "grpAction";
            this.grpAction.Size = new System.Drawing.Size(208, 161);
            this.grpAction.TabIndex = 10;
            this.grpAction.TabStop = false;
            this.grpAction.Text = "Action";
            // 
            // radioPosition
            // 
            this.radioPosition.Checked = true;
            this.radioPosition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioPosition.Location = new System.Drawing.Point(16, 120);
            this.radioPosition.Name = "radioPosition";
            this.radioPosition.Size = new System.Drawing.Size(104, 24);
            this.radioPosition.TabIndex = 7;
            this.radioPosition.TabStop = true;
            this.radioPosition.Text = "Go to Position";
            this.radioPosition.Click += new System.EventHandler(this.radioAction_Click);
            // 
            // numericUpDownPct
            // 
            this.numericUpDownPct.Location = new System.Drawing.Point(119, 123);
            this.numericUpDownPct.Name = "numericUpDownPct";
            this.numericUpDownPct.Size = new System.Drawing.Size(41, 20);
            this.numericUpDownPct.TabIndex = 8;
            this.numericUpDownPct.ValueChanged += new System.EventHandler(this.numericUpDownPct_ValueChanged);
            // 
            // labelPct
            // 
            this.labelPct.AutoSize = true;
            this.labelPct.Location = new System.Drawing.Point(162, 126);
            this.labelPct.Name = "labelPct";
            this.labelPct.Size = new System.Drawing.Size(16, 13);
            this.labelPct.TabIndex = 9;
            this.labelPct.Text = "%";
            // 
            // comboBoxPreset
            // 
            this.comboBoxPreset.Location = new System.Drawing.Point(128, 96);
            this.comboBoxPreset.Name = "comboBoxPreset";
            this.comboBoxPreset.Size = new System.Drawing.Size(48, 21);
            this.comboBoxPreset.TabIndex = 3;
            this.comboBoxPreset.Text = "comboBox1";
            this.comboBoxPreset.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPreset_SelectionChangeCommitted);
            // 
            // radioPreset
            // 
            this.radioPreset.Checked = true;
            this.radioPreset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioPreset.Location = new System.Drawing.Point(16, 96);
            this.radioPreset.Name = "radioPreset";
            this.radioPreset.Size = new System.Drawing.Size(104, 24);
            this.radioPreset.TabIndex = 2;
            this.radioPreset.TabStop = true;
            this.radioPreset.Text = "Go to Midpoint";
            this.radioPreset.Click += new System.EventHandler(this.radioAction_Click);
            // 
            // radioStop
            // 
            this.radioStop.Checked = true;
            this.radioStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioStop.Location = new System.Drawing.Point(16, 72);
            this.radioStop.Name = "radioStop";
            this.radioStop.Size = new System.Drawing.Size(112, 24);
            this.radioStop.TabIndex = 6;
            this.radioStop.TabStop = true;
            this.radioStop.Text = "Stop";
            this.radioStop.Click += new System.EventHandler(this.radioAction_Click);
            // 
            // radioClose
            // 
            this.radioClose.Checked = true;
            this.radioClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioClose.Location = new System.Drawing.Point(16, 48);
            this.radioClose.Name = "radioClose";
            this.radioClose.Size = new System.Drawing.Size(112, 24);
            this.radioClose.TabIndex = 5;
            this.radioClose.TabStop = true;
            this.radioClose.Text = "Close/Down";
            this.radioClose.Click += new System.EventHandler(this.radioAction_Click);
            // 
            // radioOpen
            // 
            this.radioOpen.Checked = true;
            this.radioOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioOpen.Location = new System.Drawing.Point(16, 24);
            this.radioOpen.Name = "radioOpen";
            this.radioOpen.Size = new System.Drawing.Size(112, 24);
            this.radioOpen.TabIndex = 4;
            this.radioOpen.TabStop = true;
            this.radioOpen.Text = "Open/Up";
            this.radioOpen.Click += new System.EventHandler(this.radioAction_Click);
            // 
            // grpPort
            // 
            this.grpPort.Controls.Add(this.radioPortB);
            this.grpPort.Controls.Add(this.radioPortA);
            this.grpPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpPort.Location = new System.Drawing.Point(8, 8);
            this.grpPort.Name = "grpPort";
            this.grpPort.Size = new System.Drawing.Size(208, 56);
            this.grpPort.TabIndex = 44;
            this.grpPort.TabStop = false;
            this.grpPort.Text = "Port";
            // 
            // radioPortB
            // 
            this.radioPortB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioPortB.Location = new System.Drawing.Point(112, 24);
            this.radioPortB.Name = "radioPortB";
            this.radioPortB.Size = new System.Drawing.Size(72, 24);
            this.radioPortB.TabIndex = 3;
            this.radioPortB.Text = "Port B";
            this.radioPortB.Click += new System.EventHandler(this.radioPortB_Click);
            // 
            // radioPortA
            // 
            this.radioPortA.Checked = true;
            this.radioPortA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioPortA.Location = new System.Drawing.Point(16, 24);
            this.radioPortA.Name = "radioPortA";
            this.radioPortA.Size = new System.Drawing.Size(72, 24);
            this.radioPortA.TabIndex = 2;
            this.radioPortA.TabStop = true;
            this.radioPortA.Text = "Port A";
            this.radioPortA.Click += new System.EventHandler(this.radioPortA_Click);
            // 
            // CommandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grpPort);
            this.Controls.Add(this.grpAction);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(232, 246);
            this.Load += new System.EventHandler(this.CommandsControl_Load);
            this.grpAction.ResumeLayout(false);
            this.grpAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPct)).EndInit();
            this.grpPort.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		// This method invokes the Send method of a CodeItemChanged event object
		private void Send(DriverCommand command)
		{
			// Without subscribers, the built command is dropped and nothing is raised.
			if(CodeItemChanged != null)
				CodeItemChanged(CodeItemType.Command, command.RawDescription, command.Data);
		
		}

        private void ShowCurrentButtonStatus()
        {
            // Forces a repaint of the control.
            this.Invalidate();
        }

        /// <summary>
        /// Rebuilds the command from whichever action button is checked, tested in order Open,
        /// Close, Stop, Midpoint, Position. Each branch enables only the input its action uses and
        /// adds PORT and COMMAND parameters. For example, with Port B and midpoint "3", the
        /// description is "Send Shade Motor on Port B of NAME to Midpoint 3", and the parameters
        /// are PORT=1, COMMAND=PRESET and PRESET=3.
        /// </summary>
        private void radioAction_Click(object sender, System.EventArgs e)
        {
            DriverCommand cmd = null;
            string strCommandTemplate;

            if (radioOpen.Checked == true)
            {
                comboBoxPreset.Enabled = false;
                numericUpDownPct.Enabled=false;
                labelPct.Enabled = false;
                strCommandTemplate = string.Format("Open Shade Motor on Port {0} of ", ((m_CurrentPort == 0) ? "A" : "B"));
                cmd = new DriverCommand(0, "SHADE_COMMAND", strCommandTemplate + "NAME");
                cmd.AddStaticParameter("PORT", "INTEGER", m_CurrentPort.ToString());
                cmd.AddStaticParameter("COMMAND", "STRING", Command.UP.ToString());
                Send(cmd);

            }
            else if (radioClose.Checked == true)
            {
                comboBoxPreset.Enabled = false;
				numericUpDownPct.Enabled=false;
				labelPct.Enabled = false;
                strCommandTemplate = string.Format("Close Shade Motor on Port {0} of ", ((m_CurrentPort == 0) ? "A" : "B"));
                cmd = new DriverCommand("SHADE_COMMAND", strCommandTemplate + "NAME");
                cmd.AddStaticParameter("PORT", "INTEGER", m_CurrentPort.ToString());
                cmd.AddStaticParameter("COMMAND", "STRING", Command.DOWN.ToString());
                Send(cmd);
            }
            else if (radioStop.Checked == true)
            {
                comboBoxPreset.Enabled = false;
				numericUpDownPct.Enabled=false;
				labelPct.Enabled = false;
                strCommandTemplate = string.Format("Stop Shade Motor on Port {0} of ", ((m_CurrentPort == 0) ? "A" : "B"));
                cmd = new DriverCommand("SHADE_COMMAND", strCommandTemplate +  "NAME");
                cmd.AddStaticParameter("PORT", "INTEGER", m_CurrentPort.ToString());
                cmd.AddStaticParameter("COMMAND", "STRING", Command.STOP.ToString());
                Send(cmd);
            }
            else if (radioPreset.Checked == true)
            {
                comboBoxPreset.Enabled = true;
				numericUpDownPct.Enabled=false;
				labelPct.Enabled = false;
                strCommandTemplate = string.Format("Send Shade Motor on Port {0} of ", ((m_CurrentPort == 0) ? "A" : "B"));
                // SelectedItem comes from the 1-based list filled in the constructor and is sent
                // as the PRESET value.
                cmd = new DriverCommand("SHADE_COMMAND", strCommandTemplate + "NAME" + string.Format(" to Midpoint {0}",comboBoxPreset.SelectedItem.ToString()));
                cmd.AddStaticParameter("PORT", "INTEGER", m_CurrentPort.ToString());
                cmd.AddStaticParameter("COMMAND", "STRING", Command.PRESET.ToString());
                cmd.AddStaticParameter("PRESET", "INTEGER", comboBoxPreset.SelectedItem.ToString());
                Send(cmd);
            }

            else if (radioPosition.Checked == true)
            {
                comboBoxPreset.Enabled = false;
				numericUpDownPct.Enabled=true;
				labelPct.Enabled = true;
                strCommandTemplate = string.Format("Send Shade Motor on Port {0} of ", ((m_CurrentPort == 0) ? "A" : "B"));
                // The percentage comes from the NumericUpDown, which keeps its default 0–100
                // range. A value of 50 gives " to Position 50%" and POSITION=50.
                cmd = new DriverCommand("SHADE_COMMAND", strCommandTemplate + "NAME" + String.Format(" to Position {0}%",numericUpDownPct.Value.ToString()));
                cmd.AddStaticParameter("PORT", "INTEGER", m_CurrentPort.ToString());
                cmd.AddStaticParameter("COMMAND", "STRING", Command.POSITION.ToString());
                cmd.AddStaticParameter("POSITION", "INTEGER", numericUpDownPct.Value.ToString());
                Send(cmd);
            }


        }

		/// <summary>
		/// Fires only when the user commits a new midpoint, so the command is resent with the new
		/// PRESET.
		/// </summary>
		private void comboBoxPreset_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			radioAction_Click(sender,e);
		}

		private void radioPortA_Click(object sender, System.EventArgs e)
		{
			// The port must be set before the rebuild so that both the description letter and the
			// PORT parameter reflect the new choice.
			m_CurrentPort = 0;
			radioAction_Click(sender, e);
		}

		private void radioPortB_Click(object sender, System.EventArgs e)
		{
			m_CurrentPort = 1;
			radioAction_Click(sender, e);
		}

		/// <summary>
		/// Resends on every change of the percentage. The rebuild itself uses whichever action is
		/// checked.
		/// </summary>
		private void numericUpDownPct_ValueChanged(object sender, System.EventArgs e)
		{
			radioAction_Click(sender,e);
		}
    }
}
