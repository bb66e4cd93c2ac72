/*
 * Provides the designer editing page: a navigation list docked on the left, a header on top, and a
 * frame panel filling the rest. Setting CardList adds navigation items and selects the first one.
 * Each selection asks EditAgentSettings for a FramePanel and shows its header and body in the
 * frame panel.
 */
using System.Collections;
using Quasario;
using Quasario.Client;
using Quasario.Service;
using Quasario.Common;
using Quasario.Common.Agent;
using Quasario.IR;
using Quasario.Designer.Common;
using System.Drawing;
using System.Windows.Forms;

namespace calvilio
{
	/// <summary>
	/// User controls with access to the document are derived from BaseControl
	/// </summary>
	public class EditAgent: Quasario.Designer.Common.BaseControl
	{
		//Required designer variable.
        private System.ComponentModel.Container components = null;
    
        private System.Windows.Forms.ImageList imageList;
        private Quasario.Designer.Controls.HeaderPanel navigatorHeaderPanel;
        private Quasario.Designer.Controls.NavigatorControl navigatorControl;
    
        private System.Windows.Forms.Panel framePanel;
    
		public EditAgent(BaseDocument document, EditAgentSettings agentSettings): base(document, agentSettings)		
		{
			//Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}
    
		//Clean up any resources being used.
		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    
		/// <summary>
		/// Component designer generated code
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = NRes.NResourceManager.Create(typeof(EditAgent));
            this.navigatorControl = new Quasario.Designer.Controls.NavigatorControl();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.framePanel = new System.Windows.Forms.Panel();
            this.navigatorHeaderPanel = new Quasario.Designer.Controls.HeaderPanel();

            this.SuspendLayout();

            //
            // navigatorControl
            //
            this.navigatorControl.ImageList = this.imageList;
            this.navigatorControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigatorControl.AfterSelect += new Quasario.Designer.Controls.NavigationItemEventHandler(this.navigatorControl_AfterSelect);
            this.navigatorControl.BeforeCollapse += new Quasario.Designer.Controls.NavigationItemCancelEventHandler(this.navigatorControl_BeforeCollapse);
            //
            // imageList
            //
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.Add(new System.Drawing.Icon(resources.GetStream("item57.ICON")));
            this.imageList.Images.Add(new System.Drawing.Icon(resources.GetStream("item58.ICON")));
            this.imageList.Images.Add(new System.Drawing.Icon(resources.GetStream("item59.ICON")));
            //
            // framePanel
            //
            this.framePanel.BackColor = System.Drawing.SystemColors.Window;
            this.framePanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.framePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.framePanel.Name = "framePanel";
            this.framePanel.Size = new System.Drawing.Size(300, 284);
            this.framePanel.TabIndex = 1;
            //
            // navigatorHeaderPanel
            //
            this.navigatorHeaderPanel.StatusText = "";
            this.navigatorHeaderPanel.TabIndex = 0;
            this.navigatorHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.navigatorHeaderPanel.Name = "navigatorHeaderPanel";
            this.navigatorHeaderPanel.Text = "Navigation";
            this.navigatorHeaderPanel.Size = new System.Drawing.Size(300, 23);
            //
            // EditAgent
            //
            this.Controls.Add(this.framePanel);
            this.Controls.Add(this.navigatorHeaderPanel);
            this.Controls.Add(this.navigatorControl);
            this.Name = "ControlAgentEditor";
            this.Size = new System.Drawing.Size(300, 284);

            this.ResumeLayout(false);
        }
    
		/// <summary>
		/// The getter always returns null; the setter adds to the existing nodes rather than
		/// replacing them.
		/// </summary>
		public ArrayList CardList
		{
			get 
			{
				return null;
			}
			set 
			{
				navigatorControl.Nodes.AddRange(value);
          
				// Only a first node that is a NavigationItem is selected and shown.
				if (navigatorControl.Nodes.Count > 0)
				{
					NavigationItem item = this.navigatorControl.Nodes[0] as NavigationItem;

					if (item != null)
					{
						navigatorControl.SelectedItem = item;
						// The selection handler is called directly so the first item's page
						// appears as soon as the list is loaded.
						navigatorControl_AfterSelect(this, new Quasario.Designer.Controls.NavigationItemEventArgs(item));
					}
				}
			}
		}

    private void navigatorControl_BeforeCollapse(object sender, Quasario.Designer.Controls.NavigationItemCancelEventArgs e)
    {
    
    }

    private void navigatorControl_AfterSelect(object sender, Quasario.Designer.Controls.NavigationItemEventArgs e)
    {
    	// Settings must be an EditAgentSettings for this cast to succeed.
    	FramePanel fp = ((EditAgentSettings)Settings).GetFramePanel((NavigationItem) e.Item, Document);
		framePanel.SuspendLayout();
		// Controls.Clear detaches the previous page's controls without disposing them.
		framePanel.Controls.Clear();

		// The header is added before the body, and either one may be absent.
		if (fp.FramePanelHeader != null)
			framePanel.Controls.Add(fp.FramePanelHeader);
		if (fp.FramePanel != null)
			framePanel.Controls.Add(fp.FramePanel);

		framePanel.ResumeLayout();
    }
	}
}
