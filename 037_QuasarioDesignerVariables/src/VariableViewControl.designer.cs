using Quasario.Designer.Controls;

namespace Quasario.Designer.Variables
{
	partial class VariableViewControl
	{
		private System.ComponentModel.IContainer components = null;
		private VariableAgent m_agent;
		private GradientPanel gradientPanel1;
		private System.Windows.Forms.Panel m_clientPanel;
		private GradientPanel m_subHeader;
		private BindingPanel m_bindingPanel;
		private EditNumberControl m_numberControl;
		private EditBooleanControl m_booleanControl;
		private EditStringControl m_stringControl;
		private EditDeviceControl m_deviceControl;

		private void InitializeComponent()
		{
			this.gradientPanel1 = new GradientPanel();
			this.m_subHeader = new GradientPanel();
			this.m_clientPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gradientPanel1.HasBottomBorder = true;
			this.gradientPanel1.HasTopBorder = false;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.PanelType = GradientPanelType.Header;
			this.gradientPanel1.Size = new System.Drawing.Size(800, 23);
			this.gradientPanel1.TabIndex = 18;
			this.gradientPanel1.Text = "Variables";
			// 
			// m_subHeader
			// 
			this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_subHeader.HasBottomBorder = true;
			this.m_subHeader.HasTopBorder = false;
			this.m_subHeader.Location = new System.Drawing.Point(0, 23);
			this.m_subHeader.Name = "m_subHeader";
			this.m_subHeader.PanelType = GradientPanelType.SubHeader;
			this.m_subHeader.Size = new System.Drawing.Size(800, 23);
			this.m_subHeader.TabIndex = 19;
			this.m_subHeader.Text = "Variables Container: ";
			// 
			// m_clientPanel
			// 
			this.m_clientPanel.BackColor = System.Drawing.Color.White;
			this.m_clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_clientPanel.Location = new System.Drawing.Point(0, 46);
			this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Size = new System.Drawing.Size(800, 538);
			this.m_clientPanel.TabIndex = 20;
			// 
			// VariableViewControl
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.m_clientPanel);
			this.Controls.Add(this.m_subHeader);
			this.Controls.Add(this.gradientPanel1);
			this.Name = "VariableViewControl";
			this.Size = new System.Drawing.Size(800, 584);
			this.ResumeLayout(false);
		}
	}
}
