/*
 * Shows the property editors for whichever system item is assigned through the write-only
 * SystemItem property, in two stacked sections: a top "Properties" section and an "Advanced
 * Properties" section below it. Each assignment disposes the editors already shown, picks new
 * editor controls by the item's type, and shows only the sections that received one. The two
 * "Apply to..." buttons open a device picker limited to matching device types, then pass the
 * current driver properties string and the checked items to ApplyPropertiesForm. Keyboard focus is
 * moved off an editor before it is removed so that removal does not leave focus on a disposed
 * control.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Design {
	/// <summary>
	/// Summary description for PropertiesTab.
	/// </summary>
	public class PropertiesTab : UserControl {
        /// <summary>
        /// Item currently shown; null means nothing is selected, and both button handlers then do
        /// nothing.
        /// </summary>
        private Quasario.Client.SystemItem m_systemItem = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private GradientPanel m_propertiesHeader;
		private Panel m_propertiesPanel;
		private GradientPanel m_advancedHeader;
        private Button m_propertiesButton;
        private Button m_advancedButton;
        private Panel m_advancedPanel;

        /// <summary>
        /// Win32 SetFocus, used by RemoveFocus to move keyboard focus onto a panel's own window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetFocus", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr SetFocus(  IntPtr hWnd );

        public PropertiesTab() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.m_propertiesHeader = new Quasario.Designer.Controls.GradientPanel();
            this.m_propertiesButton = new System.Windows.Forms.Button();
            this.m_propertiesPanel = new System.Windows.Forms.Panel();
            this.m_advancedHeader = new Quasario.Designer.Controls.GradientPanel();
            this.m_advancedButton = new System.Windows.Forms.Button();
            this.m_advancedPanel = new System.Windows.Forms.Panel();
            this.m_propertiesHeader.SuspendLayout();
            this.m_advancedHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_propertiesHeader
            // 
            this.m_propertiesHeader.Controls.Add(this.m_propertiesButton);
            this.m_propertiesHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_propertiesHeader.HasBottomBorder = true;
            this.m_propertiesHeader.HasTopBorder = false;
            this.m_propertiesHeader.Location = new System.Drawing.Point(0, 0);
            this.m_propertiesHeader.Name = "m_propertiesHeader";
            this.m_propertiesHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
            this.m_propertiesHeader.Size = new System.Drawing.Size(416, 23);
            this.m_propertiesHeader.TabIndex = 0;
            this.m_propertiesHeader.Text = "Properties";
            // 
            // m_propertiesButton
            // 
            this.m_propertiesButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_propertiesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_propertiesButton.Location = new System.Drawing.Point(348, 2);
            this.m_propertiesButton.Name = "m_propertiesButton";
            this.m_propertiesButton.Size = new System.Drawing.Size(64, 19);
            this.m_propertiesButton.TabIndex = 0;
            this.m_propertiesButton.Text = "Apply to...";
            this.m_propertiesButton.Click += new System.EventHandler(this.OnClickApplyProperties);
            // 
            // m_propertiesPanel
            // 
            this.m_propertiesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_propertiesPanel.Location = new System.Drawing.Point(0, 23);
            this.m_propertiesPanel.Name = "m_propertiesPanel";
            this.m_propertiesPanel.Size = new System.Drawing.Size(416, 100);
            this.m_propertiesPanel.TabIndex = 1;
            // 
            // m_advancedHeader
            // 
            this.m_advancedHeader.Controls.Add(this.m_advancedButton);
            this.m_advancedHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_advancedHeader.HasBottomBorder = true;
            this.m_advancedHeader.HasTopBorder = true;
            this.m_advancedHeader.Location = new System.Drawing.Point(0, 123);
            this.m_advancedHeader.Name = "m_advancedHeader";
            this.m_advancedHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
            this.m_advancedHeader.Size = new System.Drawing.Size(416, 23);
            this.m_advancedHeader.TabIndex = 2;
            this.m_advancedHeader.Text = "Advanced Properties";
            // 
            // m_advancedButton
            // 
            this.m_advancedButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_advancedButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_advancedButton.Location = new System.Drawing.Point(348, 2);
            this.m_advancedButton.Name = "m_advancedButton";
            this.m_advancedButton.Size = new System.Drawing.Size(64, 19);
            this.m_advancedButton.TabIndex = 1;
            this.m_advancedButton.Text = "Apply to...";
            this.m_advancedButton.Click += new System.EventHandler(this.OnClickApplyAdvanced);
            // 
            // m_advancedPanel
            // 
            this.m_advancedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_advancedPanel.Location = new System.Drawing.Point(0, 146);
            this.m_advancedPanel.Name = "m_advancedPanel";
            this.m_advancedPanel.Size = new System.Drawing.Size(416, 198);
            this.m_advancedPanel.TabIndex = 3;
            // 
            // PropertiesTab
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_advancedPanel);
            this.Controls.Add(this.m_advancedHeader);
            this.Controls.Add(this.m_propertiesPanel);
            this.Controls.Add(this.m_propertiesHeader);
            this.Name = "PropertiesTab";
            this.Size = new System.Drawing.Size(416, 344);
            this.Load += new System.EventHandler(this.OnLoad);
            this.m_propertiesHeader.ResumeLayout(false);
            this.m_advancedHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The advanced section starts hidden and stays hidden until the SystemItem setter finds an
        /// advanced editor to show.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e) {
            m_advancedPanel.Hide();
            m_advancedHeader.Hide();
        }

        /// <summary>
        /// Searches the control and its children depth first; the first focused control found moves
        /// focus to the parent panel and stops that branch, so the subtree can then be removed and
        /// disposed without holding focus.
        /// </summary>
        private void RemoveFocus(Control parent, Control control) {
            if (control.Focused) {
                SetFocus(parent.Handle);
                return;
            }

            foreach (Control child in control.Controls) {
                this.RemoveFocus(parent, child);
            }
        }

        /// <summary>
        /// With advanced false the device's own driver properties are copied; with true those of
        /// the proxy's protocol device are copied instead. In both cases the picker lists only
        /// devices whose ConfigDataFile matches the source's, so properties go only to devices of
        /// the same kind. A null device, or no driver properties, shows nothing.
        /// </summary>
        private void ApplyProperties(Device device, bool advanced) {
            if (device != null) {
                IDriverProperties driverProperties = null;
                BrowseSystemItemsForm browseSystemItemsForm = new BrowseSystemItemsForm();
                browseSystemItemsForm.DeviceTypes = new string[] { device.ConfigDataFile };

                if (advanced) {
                    if (device is ProxyDevice) {
                        ProtocolDevice protocolDevice = ((ProxyDevice)device).ProtocolDevice;
                        if (protocolDevice != null && protocolDevice.IDriverProperties != null) {
                            browseSystemItemsForm.DeviceTypes = new string[] { protocolDevice.ConfigDataFile };

                            // These two config files are treated as one group, so a source of
                            // either type offers devices of both types as targets.
                            if (protocolDevice.ConfigDataFile ==  "light_ip_quasario_ldz-101-w.c4i" || protocolDevice.ConfigDataFile == "light_ip_quasario_ldz-102-w.c4i") {
                                browseSystemItemsForm.DeviceTypes = new string[] { "light_ip_quasario_ldz-101-w.c4i", "light_ip_quasario_ldz-102-w.c4i" };
                            }

                            driverProperties = protocolDevice.IDriverProperties;
                        }
                    }
                } else {
                    if (device.IDriverProperties != null) {
                        driverProperties = device.IDriverProperties;
                    }
                }

                if (driverProperties != null) {
                    string properties = driverProperties.GetProperties();
                    if (properties != null) {
                        browseSystemItemsForm.Description = "Check the devices you would like to apply the current properties to.";
                        if (browseSystemItemsForm.ShowDialog() == DialogResult.OK) {
                            ArrayList items = browseSystemItemsForm.CheckedItems;
                            // Read again after the picker closes, so the string passed on holds
                            // the values current when the user confirmed; if it is now null
                            // nothing is applied.
                            properties = driverProperties.GetProperties();
                            if (properties != null) {
                                ApplyPropertiesForm applyPropertiesForm = new ApplyPropertiesForm(properties, items, advanced);
                                applyPropertiesForm.ShowDialog();
                                applyPropertiesForm.Dispose();
                            }
                        }
                    }
                    browseSystemItemsForm.Dispose();
                }
            }                
        }

        /// <summary>
        /// A selected item that is not a ProxyDevice becomes null here, and ApplyProperties then
        /// returns without showing anything.
        /// </summary>
        private void OnClickApplyProperties(object sender, EventArgs e) {
            if (m_systemItem != null) {
                ProxyDevice proxyDevice = m_systemItem as ProxyDevice;
                this.ApplyProperties(proxyDevice, false);
            }
        }

        private void OnClickApplyAdvanced(object sender, EventArgs e) {
            if (m_systemItem != null) {
                ProxyDevice proxyDevice = m_systemItem as ProxyDevice;
                this.ApplyProperties(proxyDevice, true);
            }
        }

        /// <summary>
        /// Runs under a wait cursor with redraw turned off, so the clearing, swapping and
        /// re-docking below are painted once at the end.
        /// </summary>
        public SystemItem SystemItem  {
            set {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                ListViewAPI.SetRedraw(this, false);
                m_systemItem = value;

                // Always takes index 0 because each removal shifts the rest down; removing inside
                // a foreach would change the collection being enumerated.
                while(m_propertiesPanel.Controls.Count > 0) {
                    Control control = m_propertiesPanel.Controls[0];
                    RemoveFocus(m_propertiesPanel, control);
                    m_propertiesPanel.Controls.Remove(control);
                    control.Dispose();
                }
                
                while(m_advancedPanel.Controls.Count > 0) {
                    Control control = m_advancedPanel.Controls[0];
                    RemoveFocus(m_advancedPanel, control);
                    m_advancedPanel.Controls.Remove(control);
                    control.Dispose();
                }

                Control propertiesControl = null;
                Control advancedControl = null;
                // Both buttons start hidden and are shown only when the matching driver properties
                // exist, so they never appear for rooms, the project root or devices without them.
                m_propertiesButton.Visible = false;
                m_advancedButton.Visible = false;

                if (m_systemItem != null) {
                    // The project root gets a new ProjectProperties each time; rooms and proxy
                    // devices supply their own PropertiesControl, and a proxy's protocol device
                    // supplies the advanced editor.
                    if (m_systemItem is SystemRoot) {
                        propertiesControl = new ProjectProperties();
                    } else if (m_systemItem is Room) {
                        Room room = m_systemItem as Room;
                        propertiesControl = room.PropertiesControl;
                    } else if (m_systemItem is ProxyDevice) {
                        ProxyDevice proxyDevice = m_systemItem as ProxyDevice;
                        propertiesControl = proxyDevice.PropertiesControl;
                        if (proxyDevice.IDriverProperties != null) {
                            m_propertiesButton.Visible = true;
                        }

                        if (proxyDevice.ProtocolDevice != null) {
                            advancedControl = proxyDevice.ProtocolDevice.PropertiesControl;
                            if (proxyDevice.ProtocolDevice.IDriverProperties != null) {
                                m_advancedButton.Visible = true;
                            }
                        }
                    }

                    // With both editors, the properties panel is docked to the top at the editor's
                    // height and the advanced panel fills the remaining space below it.
                    if (propertiesControl != null && advancedControl != null) {
                        propertiesControl.Dock = DockStyle.Fill;
                        advancedControl.Dock = DockStyle.Fill;

                        m_propertiesHeader.Show();
                        m_propertiesPanel.Show();
                        m_advancedHeader.Show();
                        m_advancedPanel.Show();

                        m_propertiesPanel.Dock = DockStyle.Top;
                        m_propertiesPanel.Height = propertiesControl.Height;
                        m_advancedPanel.Dock = DockStyle.Fill;
                        m_advancedHeader.HasTopBorder = true;

                        m_propertiesPanel.Controls.Add(propertiesControl);
                        m_advancedPanel.Controls.Add(advancedControl);
                    } else if (propertiesControl != null) {
                        propertiesControl.Dock = DockStyle.Fill;

                        m_propertiesHeader.Show();
                        m_propertiesPanel.Show();
                        m_advancedHeader.Hide();
                        m_advancedPanel.Hide();
                        m_propertiesPanel.Dock = DockStyle.Fill;

                        m_propertiesPanel.Controls.Add(propertiesControl);
                    } else if (advancedControl != null) {
                        advancedControl.Dock = DockStyle.Fill;

                        m_propertiesHeader.Hide();
                        m_propertiesPanel.Hide();
                        m_advancedHeader.Show();
                        m_advancedPanel.Show();
                        m_advancedPanel.Dock = DockStyle.Fill;
                        m_advancedHeader.HasTopBorder = false;

                        m_advancedPanel.Controls.Add(advancedControl);
                    } else {
                        m_propertiesHeader.Show();
                        m_propertiesPanel.Show();
                        m_advancedHeader.Hide();
                        m_advancedPanel.Hide();
                        m_propertiesPanel.Dock = DockStyle.Fill;

                        Label label1 = new Label();
                        label1.Text = "\nThere are no properties for the selected item.";
                        label1.Dock = DockStyle.Fill;
                        label1.TextAlign = ContentAlignment.TopCenter;
                        m_propertiesPanel.Controls.Add(label1);
                    }
                } 
                
                // Also reached when the item is null, so a cleared selection shows the
                // no-properties message.
                if (propertiesControl == null && advancedControl == null) {
                    m_propertiesHeader.Show();
                    m_propertiesPanel.Show();
                    m_advancedHeader.Hide();
                    m_advancedPanel.Hide();
                    m_propertiesPanel.Dock = DockStyle.Fill;

                    Label label2 = new Label();
                    label2.Text = "\nThere are no properties for the selected item.";
                    label2.Dock = DockStyle.Fill;
                    label2.TextAlign = ContentAlignment.TopCenter;
                    m_propertiesPanel.Controls.Add(label2);
                }

                ListViewAPI.SetRedraw(this, true);
                // Refresh repaints everything at once now that redraw is enabled again.
                this.Refresh();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
    }
}
