/*
 * Shows a room's devices as a grid of DeviceControl tiles under a header panel and keeps the grid
 * in step with the system's item added, removed and moved events. Each tile's Tag holds its
 * device, which is how the event handlers find the tile to remove. Handlers are re-posted to the
 * UI thread when called from another thread. PositionControls places tiles in columns of
 * m_minWidth pixels and sets the control's own height to fit them; dropping device data onto it
 * asks DesignView to add the device to this room.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Design {
	/// <summary>
	/// Summary description for RoomControl.
	/// </summary>
	public class RoomControl : System.Windows.Forms.UserControl {
        private Room m_room = null;
		private GradientPanel m_headerPanel;
        /// <summary>
        /// Tiles added minus tiles removed.
        /// </summary>
        private int m_controls = 0;
        /// <summary>
        /// Column width in pixels; a device control is given this width, or the columns its icon's buttons need.
        /// </summary>
        private int m_minWidth = 240;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Column count used by the last layout; an unforced layout is skipped while it is
        /// unchanged.
        /// </summary>
        private int m_columns = 0;

        public RoomControl(Room room) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The handlers are attached to the system-wide singleton, so they stay attached until
            // Dispose detaches them.
            C4System.Instance.ItemAdded += new ItemAddedEventHandler(OnItemAdded);
            C4System.Instance.ItemRemoved += new ItemRemovedEventHandler(OnItemRemoved);
            C4System.Instance.ItemMoved += new ItemMovedEventHandler(OnItemMoved);

            m_room = room;
            BuildList();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
                // Detaching with new delegate instances works because delegates compare equal when
                // their target and method match.
                C4System.Instance.ItemAdded -= new ItemAddedEventHandler(OnItemAdded);
                C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler(OnItemRemoved);
                C4System.Instance.ItemMoved -= new ItemMovedEventHandler(OnItemMoved);
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.m_headerPanel = new GradientPanel();
			this.SuspendLayout();
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_headerPanel.HasBottomBorder = true;
			this.m_headerPanel.HasTopBorder = false;
			this.m_headerPanel.Location = new System.Drawing.Point(0, 0);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
			this.m_headerPanel.Size = new System.Drawing.Size(328, 23);
			this.m_headerPanel.TabIndex = 0;
			this.m_headerPanel.Text = "Text";
			// 
			// RoomControl
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.m_headerPanel);
			this.Name = "RoomControl";
			this.Size = new System.Drawing.Size(328, 256);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayout);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// One tile per device, in the room's order; ResumeLayout then raises Layout, and since
        /// m_columns is still 0 the first PositionControls call always places the tiles.
        /// </summary>
        private void BuildList() {
            this.SuspendLayout();

            foreach(Device device in m_room.Devices) {
                DeviceControl deviceControl = new DeviceControl(device);
                deviceControl.Tag = device;
                this.Controls.Add(deviceControl);
                m_controls++;
            }

            this.ResumeLayout();
        }

        private void OnItemAdded(SystemItem item) {
            // The event may come from a non-UI thread; BeginInvoke queues the same call on the UI
            // thread and returns without waiting.
            if (this.InvokeRequired) {
                this.BeginInvoke(new ItemAddedEventHandler(this.OnItemAdded), new object[] { item });
            } else {
                ProxyDevice device = item as ProxyDevice;
                // Only proxy devices belonging to this room get a tile; the forced layout places
                // it even when the column count has not changed.
                if (device != null && device.Room == m_room) {
                    DeviceControl deviceControl = new DeviceControl(device);
                    deviceControl.Tag = device;

                    this.Controls.Add(deviceControl);
                    m_controls++;
                    
                    this.PositionControls(true);
                }
            }
        }

        private void OnItemRemoved(SystemItem item) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new ItemRemovedEventHandler(this.OnItemRemoved), new object[] { item });
            } else {
                Device device = item as Device;
                if (device != null && device.Room == m_room) {
                    // The loop breaks right after the removal, so the changed collection is never
                    // enumerated further.
                    foreach(Control control in this.Controls) {
                        if (device == control.Tag) {
                            this.Controls.Remove(control);
                            m_controls--;
                                
                            this.PositionControls(true);
                            control.Dispose();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handled as a remove from the old room followed by an add to the new one; a move within
        /// this room removes the tile and creates a new one at the end of the control collection.
        /// </summary>
        private void OnItemMoved(SystemItem item, SystemItem oldParent, SystemItem before) {
            if (this.InvokeRequired) {
                this.BeginInvoke(new ItemMovedEventHandler(this.OnItemMoved), new object[] { item, oldParent, before });
            } else {
                ProxyDevice device = item as ProxyDevice;
                if (device != null) {
                    if (oldParent == m_room) {
                        foreach(Control control in this.Controls) {
                            if (device == control.Tag) {
                                this.Controls.Remove(control);
                                m_controls--;
                                
                                this.PositionControls(true);
                                control.Dispose();
                                break;
                            }
                        }
                    }

                    if (item.Parent == m_room) {
                        DeviceControl deviceControl = new DeviceControl(device);
                                                        deviceControl.Tag = device;

                        this.Controls.Add(deviceControl);
                        m_controls++;
                                    
                        this.PositionControls(true);
                    }
                }
            }
        }
		
        public string HeaderText {
            set {
                m_headerPanel.Text = value;
            }
        }

        private void PositionControls(bool force) {
            // Whole columns that fit, at least one: a width of 600 gives 600 / 240 = 2 columns,
            // and any width of 240 or less gives 1.
            int width = (this.Width > m_minWidth) ? (this.Width / m_minWidth) : 1;            

            if (width != m_columns || force) {
                m_columns = width;
                int top = m_headerPanel.Bottom;
                int height = top;

                int i = 0;
                foreach(Control c in this.Controls) {
                    DeviceControl control = c as DeviceControl;
                    if (control != null) {
                        // A tile whose icon holds buttons further right spans the columns they need.
                        int span = System.Math.Max(1, (control.TileWidth + m_minWidth - 1) / m_minWidth);
                        // A tile wraps to a new row only if it is not first in its row and would
                        // pass the last column, so a tile wider than the whole grid still sits
                        // alone at column 0.
                        if (i > 0 && i + span > m_columns) {
                            i = 0;
                            top = height;
                        }
                        control.Left = i * m_minWidth;
                        control.Top = top;
                        control.Width = span * m_minWidth;

                        // Follows the bottom of the last tile placed, so the next row starts below
                        // it and the final value becomes this control's height.
                        height = control.Bottom;

                        i += span;
                        control.Invalidate();
                    }
                }

                this.Height = height;
            }
        }       

        /// <summary>
        /// Unforced, so ordinary resizes relayout only when the column count changes.
        /// </summary>
        private void OnLayout(object sender, System.Windows.Forms.LayoutEventArgs e) {
            this.PositionControls(false);
        }

        /// <summary>
        /// Only DeviceData is accepted; no tile is created here, as the device is handed to
        /// DesignView for this room.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e) {
            ItemData itemData = e.Data.GetData(typeof(ItemData)) as ItemData;

            if (itemData != null) {
                if (itemData is DeviceData) {
                    DesignView.Instance.AddItem(m_room, itemData);
                }
            }
        }

        /// <summary>
        /// Copy is offered only for DeviceData, and every other payload is shown as not droppable.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e) {
            e.Effect = DragDropEffects.None;

            ItemData itemData = e.Data.GetData(typeof(ItemData)) as ItemData;

            if (itemData != null) {
                if (itemData is DeviceData) {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }
	}

}
