/*
 * A WinForms panel that edits one thermostat stage in place. AttachStage binds it to a driver and
 * a stage object, sets the delta spinner's limits and the labels from the stage, and loads the
 * stage's current values. Each spinner's ValueChanged handler then writes its value straight back
 * into the stage. When focus leaves the control, the whole stage is handed to the driver.
 * AttachStage must run before any edit or focus loss, because every handler reads the stored stage
 * and driver.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario;
using Quasario.Designer.Interfaces;

namespace thermostat_gen
{
	/// <summary>
	/// Editor for the settings of a single thermostat stage.
	/// </summary>
    public class TStatStageControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lb_StageName;
        private System.Windows.Forms.NumericUpDown nu_Delta;
        private System.Windows.Forms.Label lb_Delta;
        private System.Windows.Forms.Label lb_UnitsAbbr;
        private System.Windows.Forms.NumericUpDown nu_MinRunTime;
        private System.Windows.Forms.Label lb_MinRunTime;
        private System.Windows.Forms.NumericUpDown nu_MaxRunTime;
        private System.Windows.Forms.Label lb_MaximumRunTime;
        private System.Windows.Forms.Label lb_MinimumMinutes;
        private System.Windows.Forms.Label lb_MaximumMinutes;
        
        /// <summary>
        /// The stage being edited; set by AttachStage and updated by every spinner handler.
        /// </summary>
        TStatStage m_MyStageInfo;
        /// <summary>
        /// Receives the stage when focus leaves this control.
        /// </summary>
        Driver m_driver;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_StageName = new System.Windows.Forms.Label();
            this.nu_Delta = new System.Windows.Forms.NumericUpDown();
            this.lb_Delta = new System.Windows.Forms.Label();
            this.lb_UnitsAbbr = new System.Windows.Forms.Label();
            this.nu_MinRunTime = new System.Windows.Forms.NumericUpDown();
            this.lb_MinRunTime = new System.Windows.Forms.Label();
            this.nu_MaxRunTime = new System.Windows.Forms.NumericUpDown();
            this.lb_MaximumRunTime = new System.Windows.Forms.Label();
            this.lb_MinimumMinutes = new System.Windows.Forms.Label();
            this.lb_MaximumMinutes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nu_Delta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_MinRunTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_MaxRunTime)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_StageName
            // 
            this.lb_StageName.AutoSize = true;
            this.lb_StageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lb_StageName.Location = new System.Drawing.Point(4, 4);
            this.lb_StageName.Name = "lb_StageName";
            this.lb_StageName.Size = new System.Drawing.Size(72, 13);
            this.lb_StageName.TabIndex = 0;
            this.lb_StageName.Text = "stage name";
            // 
            // nu_Delta
            // 
            this.nu_Delta.DecimalPlaces = 1;
            this.nu_Delta.Increment = new decimal(new int[] {
                                                                2,
                                                                0,
                                                                0,
                                                                65536});
            this.nu_Delta.Location = new System.Drawing.Point(6, 37);
            this.nu_Delta.Maximum = new decimal(new int[] {
                                                              12,
                                                              0,
                                                              0,
                                                              0});
            this.nu_Delta.Name = "nu_Delta";
            this.nu_Delta.Size = new System.Drawing.Size(52, 20);
            this.nu_Delta.TabIndex = 1;
            this.nu_Delta.ValueChanged += new System.EventHandler(this.nu_Delta_ValueChanged);
            // 
            // lb_Delta
            // 
            this.lb_Delta.AutoSize = true;
            this.lb_Delta.Location = new System.Drawing.Point(2, 20);
            this.lb_Delta.Name = "lb_Delta";
            this.lb_Delta.Size = new System.Drawing.Size(79, 13);
            this.lb_Delta.TabIndex = 2;
            this.lb_Delta.Text = "Delta (degrees)";
            // 
            // lb_UnitsAbbr
            // 
            this.lb_UnitsAbbr.AutoSize = true;
            this.lb_UnitsAbbr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lb_UnitsAbbr.Location = new System.Drawing.Point(61, 40);
            this.lb_UnitsAbbr.Name = "lb_UnitsAbbr";
            this.lb_UnitsAbbr.Size = new System.Drawing.Size(14, 13);
            this.lb_UnitsAbbr.TabIndex = 3;
            this.lb_UnitsAbbr.Text = "F";
            // 
            // nu_MinRunTime
            // 
            this.nu_MinRunTime.Location = new System.Drawing.Point(54, 76);
            this.nu_MinRunTime.Maximum = new decimal(new int[] {
                                                                   255,
                                                                   0,
                                                                   0,
                                                                   0});
            this.nu_MinRunTime.Minimum = new decimal(new int[] {
                                                                   1,
                                                                   0,
                                                                   0,
                                                                   0});
            this.nu_MinRunTime.Name = "nu_MinRunTime";
            this.nu_MinRunTime.Size = new System.Drawing.Size(52, 20);
            this.nu_MinRunTime.TabIndex = 4;
            this.nu_MinRunTime.Value = new decimal(new int[] {
                                                                 1,
                                                                 0,
                                                                 0,
                                                                 0});
            this.nu_MinRunTime.ValueChanged += new System.EventHandler(this.nu_MinRunTime_ValueChanged);
            // 
            // lb_MinRunTime
            // 
            this.lb_MinRunTime.AutoSize = true;
            this.lb_MinRunTime.Location = new System.Drawing.Point(2, 59);
            this.lb_MinRunTime.Name = "lb_MinRunTime";
            this.lb_MinRunTime.Size = new System.Drawing.Size(97, 13);
            this.lb_MinRunTime.TabIndex = 5;
            this.lb_MinRunTime.Text = "Minimum Run Time";
            // 
            // nu_MaxRunTime
            // 
            this.nu_MaxRunTime.Location = new System.Drawing.Point(54, 115);
            this.nu_MaxRunTime.Maximum = new decimal(new int[] {
                                                                   255,
                                                                   0,
                                                                   0,
                                                                   0});
            this.nu_MaxRunTime.Minimum = new decimal(new int[] {
                                                                   1,
                                                                   0,
                                                                   0,
                                                                   0});
            this.nu_MaxRunTime.Name = "nu_MaxRunTime";
            this.nu_MaxRunTime.Size = new System.Drawing.Size(52, 20);
            this.nu_MaxRunTime.TabIndex = 6;
            this.nu_MaxRunTime.Value = new decimal(new int[] {
                                                                 1,
                                                                 0,
                                                                 0,
                                                                 0});
            this.nu_MaxRunTime.ValueChanged += new System.EventHandler(this.nu_MaxRunTime_ValueChanged);
            // 
            // lb_MaximumRunTime
            // 
            this.lb_MaximumRunTime.AutoSize = true;
            this.lb_MaximumRunTime.Location = new System.Drawing.Point(1, 98);
            this.lb_MaximumRunTime.Name = "lb_MaximumRunTime";
            this.lb_MaximumRunTime.Size = new System.Drawing.Size(100, 13);
            this.lb_MaximumRunTime.TabIndex = 7;
            this.lb_MaximumRunTime.Text = "Maximum Run Time";
            // 
            // lb_MinimumMinutes
            // 
            this.lb_MinimumMinutes.AutoSize = true;
            this.lb_MinimumMinutes.Location = new System.Drawing.Point(2, 78);
            this.lb_MinimumMinutes.Name = "lb_MinimumMinutes";
            this.lb_MinimumMinutes.Size = new System.Drawing.Size(50, 13);
            this.lb_MinimumMinutes.TabIndex = 8;
            this.lb_MinimumMinutes.Text = "(Minutes)";
            // 
            // lb_MaximumMinutes
            // 
            this.lb_MaximumMinutes.AutoSize = true;
            this.lb_MaximumMinutes.Location = new System.Drawing.Point(2, 117);
            this.lb_MaximumMinutes.Name = "lb_MaximumMinutes";
            this.lb_MaximumMinutes.Size = new System.Drawing.Size(50, 13);
            this.lb_MaximumMinutes.TabIndex = 9;
            this.lb_MaximumMinutes.Text = "(Minutes)";
            // 
            // TStatStageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lb_MaximumMinutes);
            this.Controls.Add(this.lb_MinimumMinutes);
            this.Controls.Add(this.lb_MaximumRunTime);
            this.Controls.Add(this.nu_MaxRunTime);
            this.Controls.Add(this.lb_MinRunTime);
            this.Controls.Add(this.nu_MinRunTime);
            this.Controls.Add(this.lb_UnitsAbbr);
            this.Controls.Add(this.lb_Delta);
            this.Controls.Add(this.nu_Delta);
            this.Controls.Add(this.lb_StageName);
            this.Name = "TStatStageControl";
            this.Size = new System.Drawing.Size(110, 146);
            this.Leave += new System.EventHandler(this.TStatStageControl_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.nu_Delta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_MinRunTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_MaxRunTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public TStatStageControl()
        {
            InitializeComponent();
        }
        public void AttachStage(Driver InDriver, TStatStage TargStageInfo)
        {
            m_driver = InDriver;
            m_MyStageInfo = TargStageInfo;
            
            lb_StageName.Text = m_MyStageInfo.Name;
            // The limits are set before UpdateAllFields because NumericUpDown rejects a Value
            // outside Minimum..Maximum, so a stored delta above the designer maximum of 12 would
            // throw.
            nu_Delta.Maximum = m_MyStageInfo.DeltaMax;
            nu_Delta.Increment = m_MyStageInfo.DeltaIncrement;
            lb_UnitsAbbr.Text = m_MyStageInfo.UnitsAbbr;

            UpdateAllFields();
            // Loading the spinners fires their ValueChanged handlers, which write the same values
            // back into the stage, so the dirty flag is cleared afterwards.
            m_MyStageInfo.IsDirty = false;
        }
    
        public void UpdateAllFields()
        {
            nu_Delta.Value = m_MyStageInfo.Delta;
            nu_MinRunTime.Value = m_MyStageInfo.MinimumRunTime;
            nu_MaxRunTime.Value = m_MyStageInfo.MaximumRunTime;
        }

        private void nu_Delta_ValueChanged(object sender, System.EventArgs e)
        {
            m_MyStageInfo.Delta = nu_Delta.Value;
        }

        private void nu_MinRunTime_ValueChanged(object sender, System.EventArgs e)
        {
            // Run times are stored as whole minutes within the designer limits of 1 to 255.
            m_MyStageInfo.MinimumRunTime = (int)nu_MinRunTime.Value;
        }

        private void nu_MaxRunTime_ValueChanged(object sender, System.EventArgs e)
        {
            m_MyStageInfo.MaximumRunTime = (int)nu_MaxRunTime.Value;
        }
        
        private void TStatStageControl_Leave(object sender, System.EventArgs e)
        {
            // Changes reach the driver once per focus exit, not on every spinner change.
            m_driver.SendStageInfoToDriver(m_MyStageInfo);
        }
    }
}
