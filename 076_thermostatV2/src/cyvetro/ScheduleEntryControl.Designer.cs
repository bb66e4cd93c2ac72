namespace thermostatV2.cyvetro {
    partial class ScheduleEntryControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tb_ScheduleTime = new System.Windows.Forms.TextBox();
            this.tb_HeatSetpointValue = new System.Windows.Forms.TextBox();
            this.tb_CoolSetpointValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_ScheduleTime
            // 
            this.tb_ScheduleTime.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tb_ScheduleTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ScheduleTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_ScheduleTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_ScheduleTime.Location = new System.Drawing.Point(3, 4);
            this.tb_ScheduleTime.Margin = new System.Windows.Forms.Padding(1);
            this.tb_ScheduleTime.Name = "tb_ScheduleTime";
            this.tb_ScheduleTime.ReadOnly = true;
            this.tb_ScheduleTime.Size = new System.Drawing.Size(63, 15);
            this.tb_ScheduleTime.TabIndex = 0;
            this.tb_ScheduleTime.TabStop = false;
            this.tb_ScheduleTime.Text = "12:45 PM";
            this.tb_ScheduleTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_ScheduleTime.DoubleClick += new System.EventHandler(this.AllTextBox_DoubleClick);
            // 
            // tb_HeatSetpointValue
            // 
            this.tb_HeatSetpointValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_HeatSetpointValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.tb_HeatSetpointValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_HeatSetpointValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_HeatSetpointValue.ForeColor = System.Drawing.Color.DarkRed;
            this.tb_HeatSetpointValue.Location = new System.Drawing.Point(3, 20);
            this.tb_HeatSetpointValue.Margin = new System.Windows.Forms.Padding(1);
            this.tb_HeatSetpointValue.Name = "tb_HeatSetpointValue";
            this.tb_HeatSetpointValue.ReadOnly = true;
            this.tb_HeatSetpointValue.Size = new System.Drawing.Size(63, 22);
            this.tb_HeatSetpointValue.TabIndex = 1;
            this.tb_HeatSetpointValue.TabStop = false;
            this.tb_HeatSetpointValue.Text = "69 F";
            this.tb_HeatSetpointValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_HeatSetpointValue.DoubleClick += new System.EventHandler(this.AllTextBox_DoubleClick);
            // 
            // tb_CoolSetpointValue
            // 
            this.tb_CoolSetpointValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_CoolSetpointValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.tb_CoolSetpointValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_CoolSetpointValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_CoolSetpointValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.tb_CoolSetpointValue.Location = new System.Drawing.Point(3, 43);
            this.tb_CoolSetpointValue.Margin = new System.Windows.Forms.Padding(1);
            this.tb_CoolSetpointValue.Name = "tb_CoolSetpointValue";
            this.tb_CoolSetpointValue.ReadOnly = true;
            this.tb_CoolSetpointValue.Size = new System.Drawing.Size(63, 22);
            this.tb_CoolSetpointValue.TabIndex = 2;
            this.tb_CoolSetpointValue.TabStop = false;
            this.tb_CoolSetpointValue.Text = "82 F";
            this.tb_CoolSetpointValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_CoolSetpointValue.DoubleClick += new System.EventHandler(this.AllTextBox_DoubleClick);
            // 
            // ScheduleEntryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::thermostatV2.cyvetro.Properties.Resources.ScheduleEntryBack;
            this.Controls.Add(this.tb_CoolSetpointValue);
            this.Controls.Add(this.tb_HeatSetpointValue);
            this.Controls.Add(this.tb_ScheduleTime);
            this.Name = "ScheduleEntryControl";
            this.Size = new System.Drawing.Size(80, 70);
            this.Load += new System.EventHandler(this.ScheduleEntryControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_ScheduleTime;
        private System.Windows.Forms.TextBox tb_HeatSetpointValue;
        private System.Windows.Forms.TextBox tb_CoolSetpointValue;
    }
}
