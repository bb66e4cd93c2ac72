/*
 * Provides a bordered panel whose caption bar holds a check box that switches the client panel
 * below it on and off. Any change to that check box, through the UI or through the Checked
 * property, re-applies the enabled state and raises SettingsChanged. While Initializing is true
 * the event is held back, so code can fill the control from stored values without reporting them
 * as user edits. ValidateNumericUpDown is a static helper that clamps a spin box into its own
 * range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;

namespace selnevex_wakeup
{
    /// <summary>
    /// Summary description for ControlBase.
    /// </summary>
    public class ControlBase : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised with this control as sender by FireSettingsChanged, and only when Initializing is
        /// false.
        /// </summary>
        public event SettingsChangedEventHandler SettingsChanged;

        private Quasario.Designer.Controls.GradientPanel m_header;
        private System.Windows.Forms.CheckBox m_enabledCheckBox;
        /// <summary>
        /// Protected so code outside this class can place its own controls in the area that the
        /// header check box enables.
        /// </summary>
        protected System.Windows.Forms.Panel m_clientPanel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Backing field for Initializing; nothing in this class sets it, so callers or subclasses
        /// must turn it on and back off themselves.
        /// </summary>
        private bool m_initializing;

        /// <summary>
        /// constructor
        /// </summary>
        public ControlBase()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the client panel starts disabled, matching the
            // check box's unchecked default.
            SetUIState();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"> disposing </param>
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
            this.m_header = new Quasario.Designer.Controls.GradientPanel();
            this.m_enabledCheckBox = new System.Windows.Forms.CheckBox();
            this.m_clientPanel = new System.Windows.Forms.Panel();
            this.m_header.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_header
            // 
            this.m_header.Controls.Add(this.m_enabledCheckBox);
            this.m_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_header.HasBottomBorder = true;
            this.m_header.HasTopBorder = false;
            this.m_header.Location = new System.Drawing.Point(1, 1);
            this.m_header.Name = "m_header";
            this.m_header.PanelType = Quasario.Designer.Controls.GradientPanelType.CaptionBar;
            this.m_header.Size = new System.Drawing.Size(190, 23);
            this.m_header.TabIndex = 0;
            // 
            // m_enabledCheckBox
            // 
            this.m_enabledCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.m_enabledCheckBox.Location = new System.Drawing.Point(8, 0);
            this.m_enabledCheckBox.Name = "m_enabledCheckBox";
            this.m_enabledCheckBox.Size = new System.Drawing.Size(128, 23);
            this.m_enabledCheckBox.TabIndex = 0;
            this.m_enabledCheckBox.Text = "Heading";
            this.m_enabledCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableCheckChanged);
            // 
            // m_clientPanel
            // 
            this.m_clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_clientPanel.Location = new System.Drawing.Point(1, 24);
            this.m_clientPanel.Name = "m_clientPanel";
            this.m_clientPanel.Size = new System.Drawing.Size(190, 271);
            this.m_clientPanel.TabIndex = 1;
            // 
            // ControlBase
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_clientPanel);
            this.Controls.Add(this.m_header);
            this.DockPadding.All = 1;
            this.Name = "ControlBase";
            this.Size = new System.Drawing.Size(192, 296);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintBorder);
            this.m_header.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// While true, FireSettingsChanged does nothing; the check box still enables or disables
        /// the client panel.
        /// </summary>
        protected bool Initializing
        {
            get { return m_initializing;  }
            set { m_initializing = value; }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Heading header
        /// </summary>
        public string Heading
        {
            get { return m_enabledCheckBox.Text; }
            set { m_enabledCheckBox.Text = value; }
        }
        /// <summary>
        /// Writing this raises SettingsChanged directly, even when the value is unchanged and
        /// CheckedChanged therefore does not fire.
        /// </summary>
        public bool Checked
        {
            get { return m_enabledCheckBox.Checked;  }
            set
            {
                m_enabledCheckBox.Checked = value;
                FireSettingsChanged();
            }
        }
        #endregion
 
        #region UI State
        /// <summary>
        /// Draws a one-pixel solid frame in Scheme.BorderColor on all four sides; the one-pixel
        /// DockPadding keeps the docked header and client panel from covering it.
        /// </summary>
        private void OnPaintBorder(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int width = 1;
            Color borderColor = Scheme.BorderColor;
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                                        borderColor, width, ButtonBorderStyle.Solid,
                                        borderColor, width, ButtonBorderStyle.Solid,
                                        borderColor, width, ButtonBorderStyle.Solid,
                                        borderColor, width, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// The client panel is usable only while the header box is checked.
        /// </summary>
        private void SetUIState()
        {
            m_clientPanel.Enabled = (m_enabledCheckBox.Checked);
        }

        /// <summary>
        /// Enabling the panel comes before raising the event, so a handler sees the panel already
        /// in its new state.
        /// </summary>
        private void OnEnableCheckChanged(object sender, System.EventArgs e)
        {
            SetUIState();
            FireSettingsChanged();
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// A null argument is ignored.
        /// </summary>
        public static void ValidateNumericUpDown(System.Windows.Forms.NumericUpDown upDown)
        {
            if (upDown != null)
            {
                // For example, with Maximum 600 and a value of 700, the value becomes 600 and the
                // Minimum check is skipped.
                if (upDown.Value > upDown.Maximum)
                {
                    upDown.Value = upDown.Maximum;
                    return;
                }
                if (upDown.Value < upDown.Minimum)
                {
                    upDown.Value = upDown.Minimum;
                }
            }
        }

        /// <summary>
        /// Lets subclasses report edits through the same Initializing gate.
        /// </summary>
        protected void FireSettingsChanged()
        {
            if (SettingsChanged != null && !Initializing)
            {
                SettingsChanged(this);
            }
        }
    }
}
