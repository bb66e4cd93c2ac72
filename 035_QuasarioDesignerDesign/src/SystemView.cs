/*
 * Lays out a tab control that fills the space, a splitter, and an items panel docked on the right.
 * Controls added later are docked first, so the items panel takes the right edge, the splitter
 * sits beside it, and the tabs fill the remainder.
 */
namespace Quasario.Designer.Design
{
	using Quasario.Client;
	using Quasario.Designer.Interfaces;
	using Quasario.Designer.Controls;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class SystemView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// MinSize 200 keeps the items panel at least 200 pixels wide, and MinExtra 0 lets the tab
		/// area shrink to nothing.
		/// </summary>
		private System.Windows.Forms.Splitter m_splitter;
		private ItemsPanel m_itemsPanel;
		private Quasario.Designer.Controls.TabControl m_tabControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.m_itemsPanel = new Quasario.Designer.Design.ItemsPanel();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_tabControl = new Quasario.Designer.Controls.TabControl();
			this.SuspendLayout();
			// 
			// m_itemsPanel
			// 
			this.m_itemsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_itemsPanel.DockPadding.All = 1;
			this.m_itemsPanel.Location = new System.Drawing.Point(184, 0);
			this.m_itemsPanel.Name = "m_itemsPanel";
			this.m_itemsPanel.Size = new System.Drawing.Size(240, 272);
			this.m_itemsPanel.TabIndex = 0;
			// 
			// m_splitter
			// 
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_splitter.Location = new System.Drawing.Point(180, 0);
			this.m_splitter.MinExtra = 0;
			this.m_splitter.MinSize = 200;
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(4, 272);
			this.m_splitter.TabIndex = 1;
			this.m_splitter.TabStop = false;
			// 
			// m_tabControl
			// 
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.DockPadding.All = 1;
			this.m_tabControl.HasTopBorder = false;
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTab = null;
			this.m_tabControl.Size = new System.Drawing.Size(180, 272);
			this.m_tabControl.TabIndex = 2;
			this.m_tabControl.TabType = Quasario.Designer.Controls.TabControlType.Top;
			// 
			// SystemView
			// 
			this.Controls.Add(this.m_tabControl);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_itemsPanel);
			this.Name = "SystemView";
			this.Size = new System.Drawing.Size(408, 272);
			this.ResumeLayout(false);

		}
		#endregion

		/// <include file='Docs/Designer.Design.SystemView.xml' path='docs/doc[@for="SystemView.SystemView"]/*'/>
		public SystemView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// Gives callers the tab control so they can add and select tabs.
		/// </summary>
		public Quasario.Designer.Controls.TabControl TabControl
		{
			get { return m_tabControl; }
		}
	}
}
