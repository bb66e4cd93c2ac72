/*
 * A docked panel with a header and three tabs: a locations tree, the user's editable device tree,
 * and a driver search. On load it copies the default locations.xml and devices.xml from embedded
 * resources into the app data folder when they are absent. It then deserializes both files into
 * trees. If devices.xml cannot be parsed, it is replaced with the default and read again. On
 * disposal only the device tree is written back to devices.xml. A driver picked in the search tab
 * is passed to the design view's AddItem.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using log4net;
using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;
using TabControl = Quasario.Designer.Controls.TabControl;
using TabPage = Quasario.Designer.Controls.TabPage;

namespace Quasario.Designer.Design
{
	public class ItemsPanel : UserControl
	{
		#region Construction and Destruction
		public ItemsPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Runs only on explicit disposal, not from a finalizer, so the user's device tree
				// is persisted whenever the panel is disposed.
				SaveDeviceDataTree();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			this.m_headerPanel = new GradientPanel();
			this.m_tabControl = new TabControl();
			this.m_locationsTab = new TabPage();
			this.m_devicesTab = new TabPage();
			this.m_favoritesTab = new TabPage();
			this.SuspendLayout();
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.Dock = DockStyle.Top;
			this.m_headerPanel.HasBottomBorder = true;
			this.m_headerPanel.HasTopBorder = false;
			this.m_headerPanel.Location = new System.Drawing.Point(1, 1);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.PanelType = GradientPanelType.ForegroundGradient;
			this.m_headerPanel.Size = new System.Drawing.Size(254, 23);
			this.m_headerPanel.TabIndex = 1;
			this.m_headerPanel.Text = "Items";
			// 
			// m_tabControl
			// 
			this.m_tabControl.Dock = DockStyle.Fill;
			this.m_tabControl.Location = new System.Drawing.Point(1, 24);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTab = null;
			this.m_tabControl.Size = new System.Drawing.Size(254, 335);
			this.m_tabControl.TabIndex = 2;
			this.m_tabControl.Tabs.AddRange(new TabPage[] {this.m_locationsTab, this.m_devicesTab, this.m_favoritesTab});
			this.m_tabControl.TabType = TabControlType.Flat;
			// 
			// m_locationsTab
			// 
			this.m_locationsTab.Control = null;
			this.m_locationsTab.Text = "Locations";
			this.m_locationsTab.Visible = true;
			// 
			// m_devicesTab
			// 
			this.m_devicesTab.Control = null;
			this.m_devicesTab.Text = "My Drivers";
			this.m_devicesTab.Visible = true;
			//
			// m_favoritesTab
			//
			this.m_favoritesTab.Control = null;
			this.m_favoritesTab.Text = "Search";
			this.m_favoritesTab.Visible = true;
			// 
			// ItemsPanel
			// 
			this.Controls.Add(this.m_tabControl);
			this.Controls.Add(this.m_headerPanel);
			this.DockPadding.All = 1;
			this.Name = "ItemsPanel";
			this.Size = new System.Drawing.Size(256, 360);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Color border = Scheme.BorderColor;
			// Draws a one-pixel solid border on all four sides; DockPadding.All = 1 keeps docked
			// children off that pixel.
			ControlPaint.DrawBorder(e.Graphics, ClientRectangle, border, 1, ButtonBorderStyle.Solid, border, 
				1, ButtonBorderStyle.Solid, border, 1, ButtonBorderStyle.Solid, border, 1, ButtonBorderStyle.Solid);
		}	

		private void OnLoad(object sender, System.EventArgs e)
		{
			// build the tree view controls
			BuildItemDataTrees();
		}
		#endregion

		#region Member Functions
		/// <summary>
		/// Each call creates new controls for all three tabs. Existing files are never overwritten
		/// here, so the user's saved devices survive between runs.
		/// </summary>
		internal void BuildItemDataTrees()
		{
			Cursor.Current = Cursors.WaitCursor;

			string locationsPath = System.IO.Path.Combine(FileManager.AppDataPath, "locations.xml");
			string devicesPath = System.IO.Path.Combine(FileManager.AppDataPath, "devices.xml");

			// Extract the default XML location and devices trees from the assembly
			if (!File.Exists(locationsPath))
			{
				using (StreamReader sr = new StreamReader(GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.locations.xml")))
				{
					using (StreamWriter sw = new StreamWriter(locationsPath))
					{
						sw.Write(sr.ReadToEnd());
					}
				}
			}

			if (!File.Exists(devicesPath))
			{
				using (StreamReader sr = new StreamReader(GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.devices.xml")))
				{
					using (StreamWriter sw = new StreamWriter(devicesPath))
					{
						sw.Write(sr.ReadToEnd());
					}
				}
			}

			ItemData locations = null;
			ItemData devices = null;

			// Build the locations tree control
			{
				// One serializer typed for ItemFolder reads both files, and each result is cast to
				// ItemData.
				XmlSerializer xs = new XmlSerializer(typeof(ItemFolder));
				using (StreamReader sr = new StreamReader(locationsPath))
				{
					// Unlike devices.xml, a parse failure here is not caught and leaves OnLoad
					// with the wait cursor still set.
					locations = (ItemData)xs.Deserialize(sr);
				}

				// Build the device tree control
				using (StreamReader sr = new StreamReader(devicesPath))
				{
					try
					{
						devices = (ItemData)xs.Deserialize(sr);
					}
					catch (Exception e)
					{
						log.Error(
							string.Format("Error parsing devices.xml"), e);

						// Close the stream and replace it with the default
						sr.Close();
						// The reader is closed first so the file is no longer held open when it is
						// deleted and rewritten.
						File.Delete(devicesPath);
						using (StreamReader _sr = new StreamReader(GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.devices.xml")))
						{
							using (StreamWriter sw = new StreamWriter(devicesPath))
							{
								sw.Write(_sr.ReadToEnd());
							}
						}

						// Try again with the restored file
						using (StreamReader _sr = new StreamReader(devicesPath))
						{
							// If the restored default also fails to parse, this exception
							// propagates out of the catch.
							devices = (ItemData)xs.Deserialize(_sr);
						}
					}
				}

				// Add the tree control to the tab
				if (locations != null) m_locationsTab.Control = new ItemDataTree(locations, false);
				if (devices != null) m_devicesTab.Control = new ItemDataTree(devices, true);

				// Add the driver search control
				DriverSearch search = new DriverSearch();
				search.DriverSelected +=new DriverSelectedEventHandler(OnDriverSelected);
				m_favoritesTab.Control = search;

				// Reached only when both files parsed; an exception skips the cursor reset.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Writes three levels. For example, folder "A" holding a proxy with two devices plus one
		/// plain device becomes items &gt; folder name="A" &gt; proxy (device, device), device.
		/// Child nodes tagged neither ProxyData nor DeviceData are dropped. Folders with no such
		/// children are still written as empty folder elements.
		/// </summary>
		private void SaveDeviceDataTree()
		{
			// Locations file doesn't get saved because it is read only

			TreeView tree = m_devicesTab.Control as TreeView;
			// If the devices tab holds no TreeView, for instance because loading never ran, the
			// existing file is left untouched.
			if (tree != null)
			{
				string path = System.IO.Path.Combine(FileManager.AppDataPath, "devices.xml");

				XmlTextWriter xmltw = null;
				try
				{
					// Replaces the file's contents. No XML declaration is written because
					// WriteStartDocument is never called.
					xmltw = new XmlTextWriter(path, Encoding.UTF8);
					xmltw.WriteStartElement("items");

					// The layout written is items, then folder, then either proxy holding devices
					// or plain devices. Nodes deeper than grandchildren are not saved.
					foreach (TreeNode parent in tree.Nodes)
					{
						xmltw.WriteStartElement("folder");
						xmltw.WriteAttributeString("name", parent.Text);

						foreach (TreeNode child in parent.Nodes)
						{
							// Write proxies
							if (child.Tag is ProxyData)
							{
								ProxyData proxy = child.Tag as ProxyData;
								xmltw.WriteStartElement("proxy");
								xmltw.WriteAttributeString("configFile", proxy.ConfigFile);

								foreach (TreeNode grandChild in child.Nodes)
								{
									DeviceData device = grandChild.Tag as DeviceData;
									if (device != null)
									{
										xmltw.WriteStartElement("device");
										xmltw.WriteAttributeString("configFile", device.ConfigFile);
										xmltw.WriteEndElement();
									}
								}

								xmltw.WriteEndElement();
							}
							
							// Write devices
							else
							{
								DeviceData device = child.Tag as DeviceData;
								if (device != null)
								{
									xmltw.WriteStartElement("device");
									xmltw.WriteAttributeString("configFile", device.ConfigFile);
									xmltw.WriteEndElement();
								}
							}
						}

						xmltw.WriteEndElement();
					}

					xmltw.WriteEndElement();
				}
				finally
				{
					// Releases the file even when a write throws partway.
					if (xmltw != null) xmltw.Close();
				}
			}
		}

		private void OnDriverSelected(ConfigInfo info)
		{
			DesignView.Instance.AddItem(info);
		}
		#endregion

		#region Member Variables
		/// <summary>
		/// The logger is named after the type that declares this field.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private Quasario.Designer.Controls.GradientPanel m_headerPanel;
		private Quasario.Designer.Controls.TabControl m_tabControl;
		private TabPage m_locationsTab;
		private TabPage m_devicesTab;
		/// <summary>
		/// Holds the driver search control; its tab is labelled "Search".
		/// </summary>
		private TabPage m_favoritesTab;
		#endregion

		#region Designer Variables
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
