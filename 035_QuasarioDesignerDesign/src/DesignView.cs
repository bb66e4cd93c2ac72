/*
 * Hosts the system design view: a tree of the system's items on the navigation side and a tabbed
 * panel of properties, device list and info on the client side. Initialize builds these parts and
 * wires the tree's selection and the tab control's tab switching to handlers. Those handlers keep
 * m_selectedItem and hand it to whichever tab is showing. The AddItem overloads turn a template or
 * a device config into a new item. The ItemData overload picks the parent from the current
 * selection and the data's level. The recursive (parent, data) overload then walks down the
 * hierarchy, making default sites, buildings, floors and rooms where none exist, and asks
 * C4System's item manager to create the item.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using log4net;

using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces; 
using TabPage = Quasario.Designer.Controls.TabPage;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for DesignView.
	/// </summary>
	public class DesignView : DesignerView
	{
		/// <summary>
		/// Client-side panel; its tab control holds the three tabs added in Initialize.
		/// </summary>
		SystemView				m_systemView = new SystemView();

		/// <summary>
		/// Last item reported by the tree; it is null until the tree raises its first selection,
		/// and until then every AddItem call without a parent does nothing.
		/// </summary>
		SystemItem				m_selectedItem = null;

		SystemTree				m_systemTree = null;
		PropertiesTab			m_propertiesTab = null;
		InfoTab					m_infoTab = null;
		DeviceListTab			m_listTab = null;

		/// <summary>
		/// Set by each constructor call, so Instance returns the most recently built view.
		/// </summary>
		static DesignView		m_this = null;

		public DesignView()
		{
			this.Name = "System Design";

			m_this = this;
		}

		internal static DesignView Instance { get { return m_this; } }

		/// <summary>
		/// Must run before any selection or AddItem call, since the tabs, the tree and their event
		/// handlers only exist after it.
		/// </summary>
		public override void Initialize(int flags)
		{
			m_systemTree = new SystemTree();
			m_systemTree.SelectedItemChanged += new SelectedItemChangedEventHandler(OnSelectedItemChanged);
			
			m_systemView.TabControl.SelectedTabChanged += new SelectedTabChangedEventHandler(OnSelectedTabChanged);

			m_propertiesTab = new PropertiesTab();
			m_infoTab = new InfoTab();
			m_listTab = new DeviceListTab();

			m_systemView.TabControl.Tabs.Add(new TabPage("Properties", m_propertiesTab));
			m_systemView.TabControl.Tabs.Add(new TabPage("List View", m_listTab));
			m_systemView.TabControl.Tabs.Add(new TabPage("Info", m_infoTab));

			this.NavControl = m_systemTree;
			this.ClientControl = m_systemView;

			// The icons are embedded in the assembly under these manifest names; a missing
			// resource gives a null stream and the Bitmap constructor then throws.
			Stream stream = this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.res.system_24.png");
			this.LargeImage = new Bitmap(stream);
			stream.Close();

			stream = this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.res.system_16.png");
			this.SmallImage = new Bitmap(stream);
			stream.Close();
		}

		/// <summary>
		/// Only the tab being shown is given the selected item, so a tab that was hidden while the
		/// selection changed catches up here when it is chosen.
		/// </summary>
		private void OnSelectedTabChanged(TabPage tab)
		{
			// The tab control's caption follows the chosen tab's title.
			m_systemView.TabControl.Text = tab.Text;

			if (tab.Control == m_propertiesTab)
			{
				m_propertiesTab.SystemItem = m_selectedItem;
			}
			else if (tab.Control == m_infoTab)
			{
				m_infoTab.SystemItem = m_selectedItem;
			}
			else if (tab.Control == m_listTab)
			{
				m_listTab.SystemItem = m_selectedItem;
			}
		}

		/// <summary>
		/// Remembers the item for later tab switches and pushes it only into the tab now showing;
		/// the other tabs get it through OnSelectedTabChanged.
		/// </summary>
		private void OnSelectedItemChanged(SystemItem item)
		{
			m_selectedItem = item;

			if (m_systemView.TabControl.SelectedTab.Control == m_propertiesTab)
			{
				m_propertiesTab.SystemItem = m_selectedItem;
			}
			else if (m_systemView.TabControl.SelectedTab.Control == m_infoTab)
			{
				m_infoTab.SystemItem = m_selectedItem;
			}
			else if (m_systemView.TabControl.SelectedTab.Control == m_listTab)
			{
				m_listTab.SystemItem = m_selectedItem;
			}
		}

		/// <summary>
		/// Recursive worker that descends from parent to the level where data belongs. At each
		/// level above that target it takes the first existing child (Sites[0], Buildings[0],
		/// Floors[0], Rooms[0]). When that level is empty it creates a default child with the
		/// parameterless Add call and retries with the same parent, which then finds it. Example:
		/// DeviceData under a SystemRoot with no sites makes a site, then a building, a floor and a
		/// room, and adds the device to that room. A null from a default add ends the chain and
		/// nothing is added.
		/// </summary>
		internal void AddItem(SystemItem parent, ItemData data)
		{
			Cursor.Current = Cursors.WaitCursor; 

			// The concrete ItemData type alone picks the target level; a type not checked here, or
			// a parent that is null or of the wrong level, falls through and adds nothing.
			if (data is SiteData)
			{
				if (parent is SystemRoot)
				{
					// Sites go only under the root; the name and the image paths come from the
					// template.
					C4System.Instance.ItemManager.AddSite(data.Name, data.LargeImage, data.SmallImage);
				}
			}
			else if (data is BuildingData)
			{
				if (parent is SystemRoot)
				{
					SystemRoot root = parent as SystemRoot;
					if (root.Sites.Count > 0)
					{
						AddItem(root.Sites[0], data);
					}
					else
					{
						// Retrying with the same root lets the Sites.Count branch pick up the site
						// just made.
						if (C4System.Instance.ItemManager.AddSite() != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Site)
				{
					Site site = parent as Site;
					C4System.Instance.ItemManager.AddBuilding(site, data.Name, data.LargeImage, data.SmallImage); 
				}
			}
			else if (data is FloorData)
			{
				if (parent is SystemRoot)
				{
					SystemRoot root = parent as SystemRoot;
					if (root.Sites.Count > 0)
					{
						AddItem(root.Sites[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddSite() != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Site)
				{
					Site site = parent as Site;
					if (site.Buildings.Count > 0)
					{
						AddItem(site.Buildings[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddBuilding(site) != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Building)
				{
					Building building = parent as Building;
					C4System.Instance.ItemManager.AddFloor(building, data.Name, data.LargeImage, data.SmallImage);
				}
			}
			else if (data is RoomData)
			{
				if (parent is SystemRoot)
				{
					SystemRoot root = parent as SystemRoot;
					if (root.Sites.Count > 0)
					{
						AddItem(root.Sites[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddSite() != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Site)
				{
					Site site = parent as Site;
					if (site.Buildings.Count > 0)
					{
						AddItem(site.Buildings[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddBuilding(site) != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Building)
				{
					Building building = parent as Building;
					if (building.Floors.Count > 0)
					{
						AddItem(building.Floors[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddFloor(building) != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Floor)
				{
					Floor floor = parent as Floor;
					C4System.Instance.ItemManager.AddRoom(floor, data.Name, data.LargeImage, data.SmallImage);
				}
			}
			else if (data is DeviceData)
			{
				if (parent is SystemRoot)
				{
					SystemRoot root = parent as SystemRoot;
					if (root.Sites.Count > 0)
					{
						AddItem(root.Sites[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddSite() != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Site)
				{
					Site site = parent as Site;
					if (site.Buildings.Count > 0)
					{
						AddItem(site.Buildings[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddBuilding(site) != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Building)
				{
					Building building = parent as Building;
					if (building.Floors.Count > 0)
					{
						AddItem(building.Floors[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddFloor(building) != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Floor)
				{
					Floor floor = parent as Floor;
					if (floor.Rooms.Count > 0)
					{
						AddItem(floor.Rooms[0], data);
					}
					else
					{
						if (C4System.Instance.ItemManager.AddRoom(floor) != null)
						{
							AddItem(parent, data);
						}
					}
				}
				else if (parent is Room)
				{
					Room room = parent as Room;

					{
						DeviceData deviceData = data as DeviceData;
						Device device = null;
						// Stays true unless the user cancels the driver dialog, so a cancel adds
						// nothing and shows no error.
						bool bDoRelease = true;
						
						// Proxy configs need a driver chosen first; the device is built from the
						// protocol config the dialog returns, not from the proxy config.
						if (deviceData.ConfigInfo is ProxyConfigInfo)
						{
							ChooseDriverDialog dlg = new ChooseDriverDialog(deviceData.ConfigInfo as ProxyConfigInfo);
							
							if (DialogResult.OK == dlg.ShowDialog(this.ClientControl))
							{
								// Repaints the area the closed dialog covered and brings back the
								// wait cursor, which the modal dialog may have changed, before the
								// add runs.
								this.ClientControl.Update();
								Cursor.Current = Cursors.WaitCursor; 

								device = C4System.Instance.ItemManager.AddDevice(room, (dlg.ConfigInfo as ProtocolConfigInfo));
							}
							else
							{
								bDoRelease = false;
							}

							dlg.Dispose();
						}
						else if (deviceData.ConfigInfo is ComboConfigInfo)
						{
							device = C4System.Instance.ItemManager.AddDevice(room, deviceData.ConfigInfo);
						}
						else if (deviceData.ConfigInfo is ProtocolConfigInfo)
						{
							device = C4System.Instance.ItemManager.AddDevice(room, (deviceData.ConfigInfo as ProtocolConfigInfo));
						}
						
						// Device is also null here when ConfigInfo is none of the three handled
						// types, and that case reports the same error.
						if (bDoRelease && device == null)
						{
							MessageBox.Show("Unable to add " + deviceData.Name + " to " + room.Name, "Add Item Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Wraps a bare device config in a DeviceData template so it is placed by the same rules as
		/// any device template.
		/// </summary>
		internal void AddItem(ConfigInfo info)
		{
			DeviceData data = new DeviceData();
			data.ConfigInfo = info;
			this.AddItem(data);
		}

		/// <summary>
		/// Picks the parent from the current selection. A template at the selected item's level or
		/// higher goes under the ancestor one level above its own level, found by climbing Parent.
		/// Anything lower goes under the selection itself and is pushed further down by the
		/// recursive overload. Example: with a Room selected, BuildingData climbs from Room to
		/// Floor to Building to Site and is added to that site. Each climb uses an as-cast, so an
		/// ancestor of an unexpected type gives null and nothing is added.
		/// </summary>
		internal void AddItem(ItemData data)
		{
			Cursor.Current = Cursors.WaitCursor;

			// With nothing selected, the call does nothing beyond the cursor change.
			if (m_selectedItem != null)
			{
				if (m_selectedItem is SystemRoot)
				{
					AddItem(m_selectedItem as SystemRoot, data);
				}
				else if (m_selectedItem is Site)
				{
					// A new site always goes under the root, one step up from a selected site.
					if (data is SiteData)
					{
						AddItem(m_selectedItem.Parent as SystemRoot, data); 
					}
					else
					{
						AddItem(m_selectedItem as Site, data);
					}
				}
				else if (m_selectedItem is Building)
				{
					if (data is SiteData)
					{
						AddItem(m_selectedItem.Parent.Parent as SystemRoot, data);
					}
					else if (data is BuildingData)
					{
						AddItem(m_selectedItem.Parent as Site, data);
					}
					else
					{
						AddItem(m_selectedItem as Building, data);
					}
				}
				else if (m_selectedItem is Floor)
				{
					if (data is SiteData)
					{
						AddItem(m_selectedItem.Parent.Parent.Parent as SystemRoot, data);
					}
					else if (data is BuildingData)
					{
						AddItem(m_selectedItem.Parent.Parent as Site, data);
					}
					else if (data is FloorData)
					{
						AddItem(m_selectedItem.Parent as Building, data);
					}
					else
					{
						AddItem(m_selectedItem as Floor, data);
					}
				}
				else if (m_selectedItem is Room)
				{
					if (data is SiteData)
					{
						AddItem(m_selectedItem.Parent.Parent.Parent.Parent as SystemRoot, data);
					}
					else if (data is BuildingData)
					{
						AddItem(m_selectedItem.Parent.Parent.Parent as Site, data);
					}
					else if (data is FloorData)
					{
						AddItem(m_selectedItem.Parent.Parent as Building, data);
					}
					else if (data is RoomData)
					{
						AddItem(m_selectedItem.Parent as Floor, data);
					}
					else if (data is DeviceData)
					{
						// Under a Room or a Device, any ItemData type other than these five
						// reaches no branch and is ignored.
						AddItem(m_selectedItem as Room, data as DeviceData);
					}
				}
				else if (m_selectedItem is Device)
				{
					// This case matches the Room case shifted up by one Parent, since a device
					// sits directly in a room.
					if (data is SiteData)
					{
						AddItem(m_selectedItem.Parent.Parent.Parent.Parent.Parent as SystemRoot, data);
					}
					else if (data is BuildingData)
					{
						AddItem(m_selectedItem.Parent.Parent.Parent.Parent as Site, data);
					}
					else if (data is FloorData)
					{
						AddItem(m_selectedItem.Parent.Parent.Parent as Building, data);
					}
					else if (data is RoomData)
					{
						AddItem(m_selectedItem.Parent.Parent as Floor, data);
					}
					else if (data is DeviceData)
					{
						AddItem(m_selectedItem.Parent as Room, data as DeviceData);
					}
				}
			}

			Cursor.Current = Cursors.Default;
		}
	}
}
