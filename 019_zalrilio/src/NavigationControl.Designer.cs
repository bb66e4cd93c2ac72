using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Controls;

namespace zalrilio
{
    public partial class NavigationControl
    {
        private System.ComponentModel.IContainer components;
        private GradientPanel gradientPanel1;
        private ListView m_list;
        private ColumnHeader columnHeader1;
        private Button m_newButton;
        private Button m_deleteButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gradientPanel1 = new GradientPanel();
            this.m_list = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.m_newButton = new Button();
            this.m_deleteButton = new Button();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // gradientPanel1
            //
            this.gradientPanel1.Controls.Add(this.m_deleteButton);
            this.gradientPanel1.Controls.Add(this.m_newButton);
            this.gradientPanel1.Dock = DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = GradientPanelType.Header;
            this.gradientPanel1.Size = new Size(256, 23);
            this.gradientPanel1.TabIndex = 0;
            this.gradientPanel1.Text = "Timers";
            //
            // m_list
            //
            this.m_list.BorderStyle = BorderStyle.None;
            this.m_list.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            this.m_list.Dock = DockStyle.Fill;
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.Location = new Point(0, 23);
            this.m_list.MultiSelect = false;
            this.m_list.Name = "m_list";
            this.m_list.Size = new Size(256, 233);
            this.m_list.TabIndex = 1;
            this.m_list.UseCompatibleStateImageBehavior = false;
            this.m_list.View = View.Details;
            this.m_list.SelectedIndexChanged += new EventHandler(this.m_list_SelectedIndexChanged);
            this.m_list.ColumnClick += new ColumnClickEventHandler(this.m_list_ColumnClick);
            this.m_list.KeyDown += new KeyEventHandler(this.m_list_KeyDown);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 256;
            //
            // m_newButton
            //
            this.m_newButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_newButton.FlatStyle = FlatStyle.System;
            this.m_newButton.Location = new Point(144, 2);
            this.m_newButton.Name = "m_newButton";
            this.m_newButton.Size = new Size(48, 19);
            this.m_newButton.TabIndex = 0;
            this.m_newButton.Text = "New...";
            this.m_newButton.UseVisualStyleBackColor = true;
            this.m_newButton.Click += new EventHandler(this.m_newButton_Click);
            //
            // m_deleteButton
            //
            this.m_deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_deleteButton.FlatStyle = FlatStyle.System;
            this.m_deleteButton.Location = new Point(200, 2);
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.Size = new Size(48, 19);
            this.m_deleteButton.TabIndex = 1;
            this.m_deleteButton.Text = "Delete";
            this.m_deleteButton.UseVisualStyleBackColor = true;
            this.m_deleteButton.Click += new EventHandler(this.m_deleteButton_Click);
            //
            // NavigationControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_list);
            this.Controls.Add(this.gradientPanel1);
            this.Name = "NavigationControl";
            this.Size = new Size(256, 256);
            this.Load += new EventHandler(this.NavigationControl_Load);
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
