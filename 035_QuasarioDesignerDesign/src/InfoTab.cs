/*
 * Builds an editable form from project info tabs: a gradient header for each tab, then a label and
 * a text box for each entry. The SystemItem setter ignores the value passed in and reads
 * C4System's current SystemRoot, rebuilding only when that root differs from the last one. Each
 * edit writes straight into the ProjectInfoEntry kept in the box's Tag and restarts a 2-second
 * timer. When the timer fires, the whole ProjectInfo is stored to the root. Dispose flushes a
 * pending save if the timer is still running.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for InfoTab.
	/// </summary>
	public class InfoTab : System.Windows.Forms.UserControl
	{
		private SystemRoot m_root;
		private ProjectInfo m_projectInfo;
		private System.Windows.Forms.Timer m_saveInfoTimer;
		private System.ComponentModel.IContainer components;

		public InfoTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Stores an edit made within the last 2 seconds, which would otherwise be lost when
			// the control goes away.
			if (m_saveInfoTimer.Enabled)
				m_saveInfoTimer_Tick(null,null);

			if( disposing )
			{
				if(components != null)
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
            this.components = new System.ComponentModel.Container();
            this.m_saveInfoTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // m_saveInfoTimer
            // 
            this.m_saveInfoTimer.Interval = 2000;
            this.m_saveInfoTimer.Tick += new System.EventHandler(this.m_saveInfoTimer_Tick);
            // 
            // InfoTab
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "InfoTab";
            this.Size = new System.Drawing.Size(300, 300);
            this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The assigned value is never read. The root is compared by reference, so assigning again
		/// with the same root does not rebuild.
		/// </summary>
		public Quasario.Client.SystemItem SystemItem
		{
			set 
			{
				SystemRoot root = C4System.Instance.SystemRoot;
				if (m_root != root)
				{
					m_root = root;
					PopulateControls();
				}

			}
			get 
			{
				return m_root;
			}
		}

		private void PopulateControls()
		{
			SuspendLayout();

			// Old controls are disposed from the end backwards, then cleared, before the new ones
			// are added.
			for (int i = Controls.Count - 1; i >= 0; i--)
				Controls[i].Dispose();
			Controls.Clear();
			Size = new System.Drawing.Size(300, 300);

			if (m_root != null)
			{
				// The file manager's ProjectInfo is combined with the root's. That combined object
				// is the one edits change and the timer stores.
				m_projectInfo = C4System.Instance.FileManager.ProjectInfo;
				m_projectInfo.Combine(m_root.ProjectInfo);
				int y = 0;
				foreach (ProjectInfoTab tab in m_projectInfo.Tabs)
				{
					GradientPanel panel = new GradientPanel();
                    panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					panel.PanelType = GradientPanelType.Tab;
					panel.Location = new System.Drawing.Point(0, y);
					panel.Size = new System.Drawing.Size(Width, 23);
					// Only headers after the first control get a top border.
					panel.HasTopBorder = Controls.Count > 0;
					panel.HasBottomBorder = true;
					panel.Name = tab.Name + "Tab";
					panel.Text = tab.Name;
					Controls.Add(panel);
					y += 30;

					foreach (ProjectInfoEntry entry in tab.Entries)
					{
						System.Windows.Forms.Label lb = new Label();
						lb.TextAlign = ContentAlignment.MiddleLeft;
						lb.Location = new System.Drawing.Point(10, y);
						lb.Size = new System.Drawing.Size(100, 30);
						lb.Name = entry.Name + "Label";
						lb.Text = entry.Name;
						Controls.Add(lb);

						TextBox tb = new TextBox();
                        tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
						tb.Location = new System.Drawing.Point(120, y + 5);
						tb.Name = entry.Value + "TextBox";
						tb.Text = entry.Value;
						// The handler is attached after Text is set, so filling the box does not
						// start a save.
						tb.TextChanged += new EventHandler(textBox_TextChanged);
						tb.Tag = entry;

						// Sizes are clamped by MinimumSize and MaximumSize. Multiline boxes end up
						// 90 high despite the 60 requested, and at a Width of 300 the width of 160
						// stays within 150 to 300.
						if (entry.Type == ProjectInfoEntryType.Text)
						{
							tb.Multiline = true;
							tb.ScrollBars = ScrollBars.Both;
                            tb.Size = new System.Drawing.Size(Width - 140, 60);
							tb.MinimumSize = new System.Drawing.Size(150, 90);
							tb.MaximumSize = new System.Drawing.Size(300, 90);
						}
						else
						{
                            tb.Size = new System.Drawing.Size(Width - 140, 20);
							tb.MinimumSize = new System.Drawing.Size(150, 20);
							tb.MaximumSize = new System.Drawing.Size(300, 20);
						}
						Controls.Add(tb);

						// Each header adds 30, each entry its box height plus 10, and each tab
						// another 10. One tab with one 20-high box gives 70.
						y += tb.Height + 10;
					}
					y += 10;
				}
				// Height is capped at 300; AutoScroll lets the rest be scrolled.
				Size = new System.Drawing.Size(300, Math.Min(y, 300));
			}
			ResumeLayout(false);
			PerformLayout();

		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			TextBox tb = (TextBox)sender;
			ProjectInfoEntry entry = (ProjectInfoEntry)tb.Tag;
			entry.Value = tb.Text;
			// Stopping and restarting delays the save until 2 seconds after the last keystroke.
			m_saveInfoTimer.Stop();
			m_saveInfoTimer.Start();
		}

		private void m_saveInfoTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes a burst of edits cause one store. Dispose calls this directly
			// with null arguments.
			m_saveInfoTimer.Stop();
			if (m_root != null && m_projectInfo != null)
				m_root.StoreProjectInfo(m_projectInfo);
		}

	}
}
