/*
 * Shows a dialog of up to eight output-zone check boxes tied to a Driver's per-output replication
 * flags. Load reveals one box per driver output, checks it from GetReplicationFlag and labels it
 * from GetOutputSetting. Each click writes that box's state to the driver at once, using the zone
 * index in its Tag, so Cancel does not undo changes. Both buttons only set DialogResult and close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace amp3_ip_quasario {
    /// <summary>
    /// Lets the user choose the output zones that settings are applied to.
    /// </summary>
    public class ApplyToDialog : System.Windows.Forms.Form {
        /// <summary>
        /// There is one fixed check box per output zone, and all of them start hidden. Their Tag
        /// strings "0" to "7" are the zero-based zone indices passed to the driver.
        /// </summary>
        private System.Windows.Forms.CheckBox OutputZone1_checkBox;
        private System.Windows.Forms.CheckBox OutputZone2_checkBox;
        private System.Windows.Forms.CheckBox OutputZone3_checkBox;
        private System.Windows.Forms.CheckBox OutputZone4_checkBox;
        private System.Windows.Forms.CheckBox OutputZone5_checkBox;
        private System.Windows.Forms.CheckBox OutputZone6_checkBox;
        private System.Windows.Forms.CheckBox OutputZone7_checkBox;
        private System.Windows.Forms.CheckBox OutputZone8_checkBox;
        private System.Windows.Forms.Button Apply_button;
        private System.Windows.Forms.Button Cancel_button;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Supplies the output count, labels and replication flags. It is null when the
        /// parameterless constructor is used, and then Load shows no boxes.
        /// </summary>
        Driver m_MyDriver;

        public ApplyToDialog() {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        public ApplyToDialog(Driver MyDriver) {
            // Required for Windows Form Designer support
            InitializeComponent();
            m_MyDriver = MyDriver;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.OutputZone1_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone2_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone3_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone4_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone5_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone6_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone7_checkBox = new System.Windows.Forms.CheckBox();
            this.OutputZone8_checkBox = new System.Windows.Forms.CheckBox();
            this.Apply_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OutputZone1_checkBox
            // 
            this.OutputZone1_checkBox.Location = new System.Drawing.Point(16, 24);
            this.OutputZone1_checkBox.Name = "OutputZone1_checkBox";
            this.OutputZone1_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone1_checkBox.TabIndex = 0;
            this.OutputZone1_checkBox.Tag = "0";
            this.OutputZone1_checkBox.Text = "Output Zone 1";
            this.OutputZone1_checkBox.Visible = false;
            this.OutputZone1_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone2_checkBox
            // 
            this.OutputZone2_checkBox.Location = new System.Drawing.Point(16, 56);
            this.OutputZone2_checkBox.Name = "OutputZone2_checkBox";
            this.OutputZone2_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone2_checkBox.TabIndex = 1;
            this.OutputZone2_checkBox.Tag = "1";
            this.OutputZone2_checkBox.Text = "Output Zone 2";
            this.OutputZone2_checkBox.Visible = false;
            this.OutputZone2_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone3_checkBox
            // 
            this.OutputZone3_checkBox.Location = new System.Drawing.Point(16, 88);
            this.OutputZone3_checkBox.Name = "OutputZone3_checkBox";
            this.OutputZone3_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone3_checkBox.TabIndex = 2;
            this.OutputZone3_checkBox.Tag = "2";
            this.OutputZone3_checkBox.Text = "Output Zone 3";
            this.OutputZone3_checkBox.Visible = false;
            this.OutputZone3_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone4_checkBox
            // 
            this.OutputZone4_checkBox.Location = new System.Drawing.Point(16, 120);
            this.OutputZone4_checkBox.Name = "OutputZone4_checkBox";
            this.OutputZone4_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone4_checkBox.TabIndex = 3;
            this.OutputZone4_checkBox.Tag = "3";
            this.OutputZone4_checkBox.Text = "Output Zone 4";
            this.OutputZone4_checkBox.Visible = false;
            this.OutputZone4_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone5_checkBox
            // 
            this.OutputZone5_checkBox.Location = new System.Drawing.Point(16, 152);
            this.OutputZone5_checkBox.Name = "OutputZone5_checkBox";
            this.OutputZone5_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone5_checkBox.TabIndex = 4;
            this.OutputZone5_checkBox.Tag = "4";
            this.OutputZone5_checkBox.Text = "Output Zone 5";
            this.OutputZone5_checkBox.Visible = false;
            this.OutputZone5_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone6_checkBox
            // 
            this.OutputZone6_checkBox.Location = new System.Drawing.Point(16, 184);
            this.OutputZone6_checkBox.Name = "OutputZone6_checkBox";
            this.OutputZone6_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone6_checkBox.TabIndex = 5;
            this.OutputZone6_checkBox.Tag = "5";
            this.OutputZone6_checkBox.Text = "Output Zone 6";
            this.OutputZone6_checkBox.Visible = false;
            this.OutputZone6_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone7_checkBox
            // 
            this.OutputZone7_checkBox.Location = new System.Drawing.Point(16, 216);
            this.OutputZone7_checkBox.Name = "OutputZone7_checkBox";
            this.OutputZone7_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone7_checkBox.TabIndex = 6;
            this.OutputZone7_checkBox.Tag = "6";
            this.OutputZone7_checkBox.Text = "Output Zone 7";
            this.OutputZone7_checkBox.Visible = false;
            this.OutputZone7_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // OutputZone8_checkBox
            // 
            this.OutputZone8_checkBox.Location = new System.Drawing.Point(16, 248);
            this.OutputZone8_checkBox.Name = "OutputZone8_checkBox";
            this.OutputZone8_checkBox.Size = new System.Drawing.Size(224, 24);
            this.OutputZone8_checkBox.TabIndex = 7;
            this.OutputZone8_checkBox.Tag = "7";
            this.OutputZone8_checkBox.Text = "Output Zone 8";
            this.OutputZone8_checkBox.Visible = false;
            this.OutputZone8_checkBox.Click += new System.EventHandler(this.OutputZones_checkBox_Click);
            // 
            // Apply_button
            // 
            this.Apply_button.Location = new System.Drawing.Point(152, 296);
            this.Apply_button.Name = "Apply_button";
            this.Apply_button.Size = new System.Drawing.Size(75, 23);
            this.Apply_button.TabIndex = 8;
            this.Apply_button.Text = "Apply";
            this.Apply_button.Click += new System.EventHandler(this.Apply_button_Click);
            // 
            // Cancel_button
            // 
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.Location = new System.Drawing.Point(24, 296);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(75, 23);
            this.Cancel_button.TabIndex = 9;
            this.Cancel_button.Text = "Cancel";
            this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
            // 
            // ApplyToDialog
            // 
            this.AcceptButton = this.Apply_button;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(248, 342);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.Apply_button);
            this.Controls.Add(this.OutputZone8_checkBox);
            this.Controls.Add(this.OutputZone7_checkBox);
            this.Controls.Add(this.OutputZone6_checkBox);
            this.Controls.Add(this.OutputZone5_checkBox);
            this.Controls.Add(this.OutputZone4_checkBox);
            this.Controls.Add(this.OutputZone3_checkBox);
            this.Controls.Add(this.OutputZone2_checkBox);
            this.Controls.Add(this.OutputZone1_checkBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyToDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Apply to Output Zones";
            this.Load += new System.EventHandler(this.ApplyToDialog_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void ApplyToDialog_Load(object sender, System.EventArgs e) {

            // With no driver every box stays hidden, so none can be clicked.
            if (m_MyDriver != null) {
                // The loop index is the zero-based output index and picks the matching box. With
                // an OutputCount of 3, zones 1 to 3 appear and zones 4 to 8 stay hidden. An index
                // of 8 or more matches no case.
                for (int i = 0; i < m_MyDriver.OutputCount; ++i) {
                    switch (i) {
                        case 0:
                            OutputZone1_checkBox.Visible = true;
                            OutputZone1_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            // The designer's "Output Zone N" caption is replaced by whatever
                            // GetOutputSetting returns for this output.
                            OutputZone1_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();

                            break;
                        case 1:
                            OutputZone2_checkBox.Visible = true;
                            OutputZone2_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone2_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                        case 2:
                            OutputZone3_checkBox.Visible = true;
                            OutputZone3_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone3_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                        case 3:
                            OutputZone4_checkBox.Visible = true;
                            OutputZone4_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone4_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                        case 4:
                            OutputZone5_checkBox.Visible = true;
                            OutputZone5_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone5_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                        case 5:
                            OutputZone6_checkBox.Visible = true;
                            OutputZone6_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone6_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                        case 6:
                            OutputZone7_checkBox.Visible = true;
                            OutputZone7_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone7_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                        case 7:
                            OutputZone8_checkBox.Visible = true;
                            OutputZone8_checkBox.Checked = m_MyDriver.GetReplicationFlag(i);
                            OutputZone8_checkBox.Text = m_MyDriver.GetOutputSetting(i).ToString();
                            break;
                    }
                }
            }
        }

        private void Apply_button_Click(object sender, System.EventArgs e) {
            // OK tells the ShowDialog caller to proceed; AcceptButton maps the Enter key to this
            // same handler.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_button_Click(object sender, System.EventArgs e) {
            // The Escape key also arrives here through CancelButton; the button's preset
            // DialogResult.Cancel gives the same result.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OutputZones_checkBox_Click(object sender, System.EventArgs e) {

            CheckBox OutputZoneatCell = sender as CheckBox;

            // The Tag holds the zone index as a string, so int.Parse turns "3" into index 3 for
            // OutputZone4. Checked already holds the toggled state when Click fires.
            m_MyDriver.SetReplicationFlag(int.Parse(OutputZoneatCell.Tag.ToString()), OutputZoneatCell.Checked);
        }


    }
}
