/*
 * A WinForms user control that lets the user pick one of a driver's generic commands from a
 * drop-down list, shows an editor control for each of its parameters, and reports the chosen
 * command through CodeItemChanged. On load, the combo box is filled from the driver and the
 * command area is disabled. The area is switched on through the checkbox-style button. Enabling
 * the area, or picking another command, rebuilds the parameter panel and sends the selected
 * command again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using System.Collections;

namespace lua_gen
{
    public class CommandsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
    {
        /// <summary>
        /// Does nothing while the command area is disabled, so changing the combo box during load
        /// builds the panel but raises no event.
        /// </summary>
        public void SendSelectedCommand()
        {
            if (CommandsControlsEnable)
            {
                CommandGeneric genericCommand = CommandList_comboBox.SelectedItem as CommandGeneric;
                Send(genericCommand.Command);
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public event CodeItemChangedEventHandler CodeItemChanged;

        /// <summary>
        /// Raises CodeItemChanged only if something has subscribed, passing the command's raw
        /// description and data tagged as a Command item.
        /// </summary>
        private void Send(DriverCommand command)
        {
            if (CodeItemChanged != null)
            {
                CodeItemChanged(CodeItemType.Command, command.RawDescription, command.Data);
            }        
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandsControl));
            this.DeviceSpecificCommand_c4Button = new Quasario.Common.Driver.C4Button();
            this.DeviceSpecificCommand_label = new System.Windows.Forms.Label();
            this.CommandParameterList_panel = new System.Windows.Forms.Panel();
            this.CommandList_comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // DeviceSpecificCommand_c4Button
            // 
            this.DeviceSpecificCommand_c4Button.BackColor = System.Drawing.Color.Transparent;
            this.DeviceSpecificCommand_c4Button.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.DeviceSpecificCommand_c4Button.Depress = ((System.Drawing.Image)(resources.GetObject("DeviceSpecificCommand_c4Button.Depress")));
            this.DeviceSpecificCommand_c4Button.Disabled = ((System.Drawing.Image)(resources.GetObject("DeviceSpecificCommand_c4Button.Disabled")));
            this.DeviceSpecificCommand_c4Button.Hover = ((System.Drawing.Image)(resources.GetObject("DeviceSpecificCommand_c4Button.Hover")));
            this.DeviceSpecificCommand_c4Button.Image = ((System.Drawing.Image)(resources.GetObject("DeviceSpecificCommand_c4Button.Image")));
            this.DeviceSpecificCommand_c4Button.Location = new System.Drawing.Point(19, 0);
            this.DeviceSpecificCommand_c4Button.Name = "DeviceSpecificCommand_c4Button";
            this.DeviceSpecificCommand_c4Button.Normal = ((System.Drawing.Image)(resources.GetObject("DeviceSpecificCommand_c4Button.Normal")));
            this.DeviceSpecificCommand_c4Button.Selected = ((System.Drawing.Image)(resources.GetObject("DeviceSpecificCommand_c4Button.Selected")));
            this.DeviceSpecificCommand_c4Button.Size = new System.Drawing.Size(24, 24);
            this.DeviceSpecificCommand_c4Button.State = Quasario.Common.Driver.C4ButtonState.OFF;
            this.DeviceSpecificCommand_c4Button.Style = Quasario.Common.Driver.C4Style.CHECKBOX;
            this.DeviceSpecificCommand_c4Button.TabIndex = 90;
            this.DeviceSpecificCommand_c4Button.UseVisualStyleBackColor = false;
            this.DeviceSpecificCommand_c4Button.Click += new System.EventHandler(this.DeviceSpecificCommand_Selected);
            // 
            // DeviceSpecificCommand_label
            // 
            this.DeviceSpecificCommand_label.AutoSize = true;
            this.DeviceSpecificCommand_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceSpecificCommand_label.Location = new System.Drawing.Point(47, 6);
            this.DeviceSpecificCommand_label.Name = "DeviceSpecificCommand_label";
            this.DeviceSpecificCommand_label.Size = new System.Drawing.Size(155, 13);
            this.DeviceSpecificCommand_label.TabIndex = 91;
            this.DeviceSpecificCommand_label.Text = "Device Specific Command";
            this.DeviceSpecificCommand_label.Click += new System.EventHandler(this.DeviceSpecificCommand_Selected);
            // 
            // CommandParameterList_panel
            // 
            this.CommandParameterList_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.CommandParameterList_panel.AutoScroll = true;
            this.CommandParameterList_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CommandParameterList_panel.Location = new System.Drawing.Point(12, 63);
            this.CommandParameterList_panel.Name = "CommandParameterList_panel";
            this.CommandParameterList_panel.Size = new System.Drawing.Size(444, 297);
            this.CommandParameterList_panel.TabIndex = 92;
            // 
            // CommandList_comboBox
            // 
            this.CommandList_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommandList_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CommandList_comboBox.FormattingEnabled = true;
            this.CommandList_comboBox.Location = new System.Drawing.Point(12, 31);
            this.CommandList_comboBox.Name = "CommandList_comboBox";
            this.CommandList_comboBox.Size = new System.Drawing.Size(444, 21);
            this.CommandList_comboBox.TabIndex = 93;
            this.CommandList_comboBox.SelectedValueChanged += new System.EventHandler(this.CommandList_comboBox_SelectedValueChanged);
            // 
            // CommandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.CommandList_comboBox);
            this.Controls.Add(this.CommandParameterList_panel);
            this.Controls.Add(this.DeviceSpecificCommand_label);
            this.Controls.Add(this.DeviceSpecificCommand_c4Button);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(497, 375);
            this.Load += new System.EventHandler(this.CommandsControl_load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Stays null when the parameterless constructor is used, and the load handler then leaves
        /// the list empty and the button disabled.
        /// </summary>
        private readonly Driver m_driver;

        private C4Button DeviceSpecificCommand_c4Button;
        private Label DeviceSpecificCommand_label;
        private Panel CommandParameterList_panel;
        private ComboBox CommandList_comboBox;
        private bool m_CommandsEnabled;
        
        public CommandsControl()
        {
            m_driver = null;
            InitializeComponent();
        }
        
        public CommandsControl(Driver driver)
        {
            m_driver = driver;
            InitializeComponent();
        }

        private void CommandsControl_load(object sender, EventArgs e)
        {
            if (m_driver != null && m_driver.GenericCommands.Count > 0)
            {
                foreach (CommandGeneric command in m_driver.GenericCommands)
                {
                    CommandList_comboBox.Items.Add(command);
                }
                // Setting SelectedItem fires SelectedValueChanged, which fills the parameter panel
                // for the first command while sending is still off.
                CommandList_comboBox.SelectedItem = m_driver.GenericCommands.ToArray()[0];
            }
            else
            {
                DeviceSpecificCommand_c4Button.Enabled = false;
            }
            // Disables the combo box, label and panel but not the button, so the button remains
            // the way to turn the area back on.
            CommandsControlsEnable = false;
        }
        /// <summary>
        /// The setter copies the flag onto the three child controls, so the flag and their Enabled
        /// state stay in step.
        /// </summary>
        private bool CommandsControlsEnable
        {
            get { return m_CommandsEnabled;}
            set 
            {
                m_CommandsEnabled = value;
                CommandList_comboBox.Enabled = value;
                DeviceSpecificCommand_label.Enabled = value;
                CommandParameterList_panel.Enabled = value;
            }
        }
	    private void DeviceSpecificCommand_Selected(object sender, System.EventArgs e)
        {
            // Only the PRESSED and ON states count as enabled; any other button state disables the
            // area and skips the rebuild and send.
            CommandsControlsEnable = (DeviceSpecificCommand_c4Button.State == C4ButtonState.PRESSED
                || DeviceSpecificCommand_c4Button.State == C4ButtonState.ON);
            if (CommandsControlsEnable)
            {
                ShowCurrentCommandParameters();
                SendSelectedCommand();
            }
        }

        private void CommandList_comboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            ShowCurrentCommandParameters();
            SendSelectedCommand();
        }
        private void ShowCurrentCommandParameters()
        {
            // With Dock set to Top, the control added last is laid out at the top, so the list is
            // reversed to show the parameters in their declared order.
            ArrayList reversedList = new ArrayList();
            ClearParameterListPanel();
            CommandGeneric theCommand = CommandList_comboBox.SelectedItem as CommandGeneric;
            foreach (ParameterBase parameter in theCommand.AllParameters)
            {
                ParameterBaseControl pbc = null;
                // Matches on the exact runtime type name, so a parameter of any other type,
                // including a subclass of these four, gets no control and is left out of the
                // panel.
                switch (parameter.GetType().ToString())
                {
                    case "lua_gen.ParameterList":
                        pbc = new ParameterListControl(parameter as ParameterList, this);
                        break;
                    case "lua_gen.ParameterRangedFloat":
                        pbc = new ParameterRFloatControl(parameter as ParameterRangedFloat, this);
                        break;
                    case "lua_gen.ParameterRangedInteger":
                        pbc = new ParameterRIntegerControl(parameter as ParameterRangedInteger, this);
                        break;
                    case "lua_gen.ParameterString":
                        pbc = new ParameterStringControl(parameter as ParameterString, this);
                        break;
                }
                if (pbc != null)
                {
                    pbc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)| System.Windows.Forms.AnchorStyles.Right)));
                    pbc.Dock = DockStyle.Top;
                    reversedList.Add(pbc);
                }
            }
            reversedList.Reverse();
            foreach (ParameterBaseControl pbc in reversedList)
            {
                CommandParameterList_panel.Controls.Add(pbc);
            }
        }
        private void ClearParameterListPanel()
        {
            CommandParameterList_panel.Controls.Clear();
        }
    }
}
