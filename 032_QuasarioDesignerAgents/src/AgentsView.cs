/*
 * A designer view that pairs an AgentsPanel as navigation with a bordered ClientPanel as the
 * client area. It exposes itself through a static Instance, so the panel can read InitFlags and
 * place agent views via SetView. Initialize stores the flags, builds both panels and loads the 24
 * and 16 pixel icons from embedded resources.
 */
using System;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Agents;

namespace Quasario.Designer.Agents
{
	/// <summary>
	/// Summary description for AgentsView.
	/// </summary>
	public class AgentsView : DesignerView
	{
		AgentsPanel m_agentsPanel;
        ClientPanel m_clientPanel;

		[Flags]
		public enum InitializeFlags
		{
			None = 0,
			HideVariables = 1

		};

		/// <summary>
		/// Set by the constructor, so Instance returns the most recently constructed view and is
		/// null before any exists.
		/// </summary>
		private static AgentsView m_this;

		public AgentsView()
		{
			Name      = "Agents";
			m_this = this;
		}

		public InitializeFlags InitFlags;

		internal static AgentsView Instance
		{
			get
			{
				return m_this;
			}
		}        

		public override void Initialize(int flags)
		{
			InitFlags = (InitializeFlags)flags;
			m_agentsPanel = new AgentsPanel();
            m_clientPanel = new ClientPanel();
            
            NavControl      = m_agentsPanel;
			ClientControl   = m_clientPanel;


			System.Reflection.Assembly assembly = this.GetType().Assembly;
			System.IO.Stream stream = assembly.GetManifestResourceStream(@"Quasario.Designer.Agents.agents_24.png");
			LargeImage = new System.Drawing.Bitmap(stream);
			stream.Close();

			stream = assembly.GetManifestResourceStream(@"Quasario.Designer.Agents.agents_16.png");
			SmallImage = new System.Drawing.Bitmap(stream);
			stream.Close();
		}

		internal void SetView(Control control)
		{
			// Previous children are disposed, not just detached; passing null leaves the pane
			// empty.
			while(m_clientPanel.Controls.Count > 0)
			{
				Control child = m_clientPanel.Controls[0];
				m_clientPanel.Controls.Remove(child);
				child.Dispose();
			}

			if(control != null)
			{
				control.Dock = DockStyle.Fill;
				m_clientPanel.Controls.Add(control);
			}
		}
	}
}
