/*
 * Supplies the device's view page. GetFramePanelView and NoBindingView each build a new
 * ViewControl on the Agent passed to SetAgent. SetAgent must be called first, because the
 * ViewControl constructor subscribes to that agent's events. PageSaveNeeded sets the parent
 * document's dirty state.
 */
using Quasario;
using Quasario.Client;
using Quasario.Service;
using Quasario.Common;
using Quasario.Common.Agent;
using Quasario.IR;
using Quasario.Designer.Common;
using System.Windows.Forms;

namespace calvilio
{
  public class ViewAgent : WizardAgent
	{
    private Agent m_agent;

		/// <summary>
		/// Constructor
		/// </summary>
    public ViewAgent() : base()
		{
		}

		/// <summary>
		/// Device containing this agent.
		/// </summary>
		/// <param name="dev">Device this agent belongs to.</param>
		public ViewAgent(Device dev) : base(dev)
		{

		}

    /// <summary>
    /// Each call builds a new ViewControl, with no header, that fills the frame panel.
    /// </summary>
    public override FramePanel GetFramePanelView(NavigationItem item)
    {
      FramePanel fp = new FramePanel (Quasario.Client.FramePanel.FrameWindowDirection.Horizontal);
      ViewControl ctl = new ViewControl(m_agent);

      fp.FramePanelHeader = null;
      fp.FramePanel = ctl;

      ctl.Dock = DockStyle.Fill;

      return fp;
    }

    /// <summary>
    /// Does nothing when the parent has no document.
    /// </summary>
    public void PageSaveNeeded(bool needSave)
    {
      if (Parent.Document != null)
      {
        Parent.Document.DirtyState = needSave;
      }
    }
    public void SetAgent(Agent agent)
    {
      m_agent =  agent;
    }

    public Agent GetAgent()
    {
      return m_agent;
    }

    public override bool NoConnectionView()
    {
      return false;
    }

    /// <summary>
    /// Returns false when the parent is not a Device; otherwise it places a ViewControl directly in
    /// this agent's controls and returns true.
    /// </summary>
    public override bool NoBindingView()
    {
      Device device = Parent as Device;

      if (device == null)
        return false;

      FramePanel fp = new FramePanel (Quasario.Client.FramePanel.FrameWindowDirection.Horizontal);
      ViewControl ctl = new ViewControl(m_agent);

      ctl.Dock = DockStyle.Fill;

      fp.FramePanelHeader = null;
      fp.FramePanel = ctl;

      Controls.Add(ctl);

      return true;
    }
	}
}
