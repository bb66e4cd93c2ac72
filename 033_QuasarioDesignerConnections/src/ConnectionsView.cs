using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Connections
{
    /// <summary>
    /// Summary description for Connections.
    /// </summary>
    public class ConnectionsView : Quasario.Designer.Interfaces.DesignerView
    {
        private ControlBindingPanel  m_controlPanel;
        private NetworkBindingPanel  m_networkPanel;
        private Panel                m_clientPanel;
        private DevicesPanel         m_devicesPanel;
        static private ConnectionsView m_this;

        public ConnectionsView()
        {
            Name = "Connections";
            // The most recently constructed view becomes the one returned by Instance.
            m_this = this;
        }

        static internal ConnectionsView Instance { get { return m_this; } }

        // Client callback, this notifies us that we should set up our view.
        // We construct our nav tree and need panel.
        public override void Initialize(int flags)
        {
            m_clientPanel = new Panel();
            m_controlPanel = new ControlBindingPanel();
            m_networkPanel = new NetworkBindingPanel();
            m_devicesPanel = new DevicesPanel();
            NavControl = m_devicesPanel;
            ClientControl = m_clientPanel;

            // Set a default panel
            SetActivePanel("Control/AV", null);


            System.IO.Stream s = GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Connections.connections_24.png");
            LargeImage = new Bitmap(s);
            s.Close();

            s = GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Connections.connections_16.png");
            SmallImage = new Bitmap(s);
            s.Close();

        }
       
        // This is a private API to toggle between the connections or the networks panels
        internal void SetActivePanel(string panel, Control control)
        {
           
            // Empties the host before showing a panel. The two shared panels are detached but kept
            // for reuse; any other control, such as a caller-supplied network panel, is disposed
            // here.
            while (m_clientPanel.Controls.Count > 0)
            {
                Control c = m_clientPanel.Controls[0];
                m_clientPanel.Controls.Remove(c);
                // Disposing a shared panel would leave later calls to re-add a disposed control.
                if (c != m_networkPanel && c != m_controlPanel)
                {
                    c.Dispose();
                }
            }
            // Any other panel name leaves the host empty.
            if (panel == "Network")
            {
                // A caller may pass its own control to show in the network slot; null falls back
                // to the shared network panel.
                Control panelToAdd = control;
                if(panelToAdd == null)
                {
                    panelToAdd = m_networkPanel;
                }
                panelToAdd.Dock = DockStyle.Fill;
                m_clientPanel.Controls.Add(panelToAdd);
            }
            else if (panel == "Control/AV")
            {
                m_controlPanel.Dock = DockStyle.Fill;
                m_clientPanel.Controls.Add(m_controlPanel);
            }
        }

        // This API notifes us when the user changes the selections in the nav tree
        internal  void  SelectedItemChanged(Quasario.Client.SystemItem item)
        {
            // Shows a wait cursor while the control panel takes the newly selected item.
            Cursor.Current = Cursors.WaitCursor;
            m_controlPanel.SelectedItem = item;
            Cursor.Current = Cursors.Default;

        }
    }
}
