/*
 * Shows the connections of one selected system item in two list views and lets the user create and
 * remove them. Setting SelectedItem fills the top list with one row for each class of each of the
 * item's bindings. Selecting a top row fills the bottom list with bindings of the opposite kind
 * (provider for a consumer, consumer for a provider) that carry the same class. Dragging a top row
 * onto a bottom row calls BindingManager.Bind, while the Delete key or the context menu calls
 * UnBind. The constructor subscribes to the C4System ItemChanged and BindingChanged events and
 * Dispose removes them; both handlers move to the UI thread and redraw the rows already shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Collections;
using System.Collections.Specialized;

using Quasario.Client;

using Quasario.Designer.Controls;

using Binding = Quasario.Client.Binding;
using ItemChangedEventHandler = Quasario.Client.ItemChangedEventHandler;

namespace Quasario.Designer.Connections
{
	public class ControlBindingPanel : System.Windows.Forms.UserControl
	{
		#region Controls

		private GradientPanel m_headerPanel;
		private Splitter m_splitter;
		private SystemItem m_selectedItem;
		private GradientPanel m_topHeader;
		private Panel m_topPanel;
		private Panel m_bottomPanel;
		private GradientPanel m_bottomHeader;
		private ListViewEx m_bottomListView;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ListViewEx m_topListView;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ConnectionImages m_connectionImages = new ConnectionImages();
		private ContextMenu m_contextMenu;
		private ColumnHeader columnHeader9;
		private MenuItem m_disconnectItem;
		private System.Windows.Forms.Label m_noConnectionsLabel;
		private System.Windows.Forms.Timer m_scrollTimer;
		/// <summary>
		/// Set to -1 so that the first click on any column counts as a new column and sorts it
		/// ascending.
		/// </summary>
		private int m_topSortColumn = -1;
		private int m_bottomSortColumn = -1;
		/// <summary>
		/// Read from the Connections config section; when false, the bottom list hides bindings on
		/// the selected item's own device.
		/// </summary>
		private bool m_allowLoopback;
		private System.ComponentModel.IContainer components;

		#endregion

		public ControlBindingPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Get the settings for this type from the config file.
			NameValueCollection settings = (NameValueCollection)ConfigurationManager.GetSection( "Connections" );
			if( settings != null )
			{
				// A missing key gives null, which Convert.ToBoolean turns into false; text other
				// than true or false throws a FormatException here.
				m_allowLoopback = Convert.ToBoolean( settings[ "AllowLoopbackConnections" ] );
			}

			// The top list shares the ConnectionImages list, indexed by class and type, while the
			// bottom list gets its own 16x16 list that SetItemText fills with one device image per
			// row.
			m_topListView.SmallImageList = m_connectionImages.ImageList;
			
			m_bottomListView.SmallImageList = new ImageList();
			m_bottomListView.SmallImageList.ImageSize = new Size(16, 16);

			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// These subscriptions keep this control reachable from the C4System instance until
			// Dispose removes them.
			C4System.Instance.ItemChanged += new ItemChangedEventHandler( OnItemChanged );
			C4System.Instance.BindingChanged += new BindingChangedEventHandler( OnBindingChanged );

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removal works with a new delegate because delegates compare equal when target
				// and method match.
				C4System.Instance.ItemChanged -= new ItemChangedEventHandler( OnItemChanged );
				C4System.Instance.BindingChanged -= new BindingChangedEventHandler( OnBindingChanged );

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
			this.components = new System.ComponentModel.Container();
			this.m_headerPanel = new GradientPanel();
			this.m_topHeader = new GradientPanel();
			this.m_topPanel = new Panel();
			this.m_noConnectionsLabel = new System.Windows.Forms.Label();
			this.m_topListView = new ListViewEx();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_bottomPanel = new Panel();
			this.m_bottomListView = new ListViewEx();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.m_bottomHeader = new GradientPanel();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_disconnectItem = new System.Windows.Forms.MenuItem();
			this.m_scrollTimer = new System.Windows.Forms.Timer(this.components);
			this.m_topPanel.SuspendLayout();
			this.m_bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_headerPanel.HasBottomBorder = true;
			this.m_headerPanel.HasTopBorder = false;
			this.m_headerPanel.Location = new System.Drawing.Point(1, 1);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.PanelType = Quasario.Designer.Controls.GradientPanelType.Form;
			this.m_headerPanel.Size = new System.Drawing.Size(502, 23);
			this.m_headerPanel.TabIndex = 0;
			this.m_headerPanel.Text = "Control & Audio Video Connections";
			// 
			// m_topHeader
			// 
			this.m_topHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_topHeader.HasBottomBorder = true;
			this.m_topHeader.HasTopBorder = false;
			this.m_topHeader.Location = new System.Drawing.Point(0, 0);
			this.m_topHeader.Name = "m_topHeader";
			this.m_topHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.ListHeader;
			this.m_topHeader.Size = new System.Drawing.Size(502, 23);
			this.m_topHeader.TabIndex = 2;
			this.m_topHeader.Text = "No device selected";
			// 
			// m_topPanel
			// 
			this.m_topPanel.Controls.Add(this.m_noConnectionsLabel);
			this.m_topPanel.Controls.Add(this.m_topListView);
			this.m_topPanel.Controls.Add(this.m_topHeader);
			this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_topPanel.Location = new System.Drawing.Point(1, 24);
			this.m_topPanel.Name = "m_topPanel";
			this.m_topPanel.Size = new System.Drawing.Size(502, 297);
			this.m_topPanel.TabIndex = 6;
			// 
			// m_noConnectionsLabel
			// 
			this.m_noConnectionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_noConnectionsLabel.BackColor = System.Drawing.Color.White;
			this.m_noConnectionsLabel.Location = new System.Drawing.Point(0, 48);
			this.m_noConnectionsLabel.Name = "m_noConnectionsLabel";
			this.m_noConnectionsLabel.Size = new System.Drawing.Size(496, 24);
			this.m_noConnectionsLabel.TabIndex = 14;
			this.m_noConnectionsLabel.Text = "There are no connections for the selected item";
			this.m_noConnectionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_topListView
			// 
			this.m_topListView.AlternateRows = false;
			this.m_topListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_topListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																															 this.columnHeader2,
																															 this.columnHeader3,
																															 this.columnHeader9,
																															 this.columnHeader4,
																															 this.columnHeader5});
			this.m_topListView.CustomHighlight = false;
			this.m_topListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_topListView.FullRowSelect = true;
			this.m_topListView.HideSelection = false;
			this.m_topListView.HighlightColor = System.Drawing.SystemColors.Highlight;
			this.m_topListView.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_topListView.Location = new System.Drawing.Point(0, 23);
			this.m_topListView.MultiSelect = false;
			this.m_topListView.Name = "m_topListView";
			this.m_topListView.Size = new System.Drawing.Size(502, 274);
			this.m_topListView.TabIndex = 6;
			this.m_topListView.View = System.Windows.Forms.View.Details;
			this.m_topListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.m_topListView.SelectedIndexChanged += new System.EventHandler(this.OnTopSelectedIndexChanged);
			this.m_topListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickTopList);
			this.m_topListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.m_topListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragTopItem);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Name";
			this.columnHeader2.Width = 154;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Type";
			this.columnHeader3.Width = 97;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Connection";
			this.columnHeader9.Width = 134;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Input/Output";
			this.columnHeader4.Width = 84;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Connected To";
			this.columnHeader5.Width = 274;
			// 
			// m_splitter
			// 
			this.m_splitter.BackColor = System.Drawing.SystemColors.Control;
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_splitter.Location = new System.Drawing.Point(1, 321);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(502, 6);
			this.m_splitter.TabIndex = 7;
			this.m_splitter.TabStop = false;
			this.m_splitter.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintSplitter);
			// 
			// m_bottomPanel
			// 
			this.m_bottomPanel.Controls.Add(this.m_bottomListView);
			this.m_bottomPanel.Controls.Add(this.m_bottomHeader);
			this.m_bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_bottomPanel.Location = new System.Drawing.Point(1, 327);
			this.m_bottomPanel.Name = "m_bottomPanel";
			this.m_bottomPanel.Size = new System.Drawing.Size(502, 272);
			this.m_bottomPanel.TabIndex = 8;
			// 
			// m_bottomListView
			// 
			this.m_bottomListView.AllowDrop = true;
			this.m_bottomListView.AlternateRows = false;
			this.m_bottomListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_bottomListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																 this.columnHeader1,
																																 this.columnHeader6,
																																 this.columnHeader7,
																																 this.columnHeader8});
			this.m_bottomListView.CustomHighlight = false;
			this.m_bottomListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_bottomListView.FullRowSelect = true;
			this.m_bottomListView.HideSelection = false;
			this.m_bottomListView.HighlightColor = System.Drawing.SystemColors.Highlight;
			this.m_bottomListView.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_bottomListView.Location = new System.Drawing.Point(0, 23);
			this.m_bottomListView.MultiSelect = false;
			this.m_bottomListView.Name = "m_bottomListView";
			this.m_bottomListView.Size = new System.Drawing.Size(502, 249);
			this.m_bottomListView.TabIndex = 5;
			this.m_bottomListView.View = System.Windows.Forms.View.Details;
			this.m_bottomListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.m_bottomListView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOverBottom);
			this.m_bottomListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDropBottom);
			this.m_bottomListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickBottomList);
			this.m_bottomListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.m_bottomListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.m_bottomListView.DragLeave += new System.EventHandler(this.OnDragLeave);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Device";
			this.columnHeader1.Width = 154;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Name";
			this.columnHeader6.Width = 107;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Location";
			this.columnHeader7.Width = 92;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Connections";
			this.columnHeader8.Width = 400;
			// 
			// m_bottomHeader
			// 
			this.m_bottomHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_bottomHeader.HasBottomBorder = true;
			this.m_bottomHeader.HasTopBorder = false;
			this.m_bottomHeader.Location = new System.Drawing.Point(0, 0);
			this.m_bottomHeader.Name = "m_bottomHeader";
			this.m_bottomHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.ListHeader;
			this.m_bottomHeader.Size = new System.Drawing.Size(502, 23);
			this.m_bottomHeader.TabIndex = 2;
			this.m_bottomHeader.Text = "Output Devices";
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																									this.m_disconnectItem});
			// 
			// m_disconnectItem
			// 
			this.m_disconnectItem.Index = 0;
			this.m_disconnectItem.Text = "Disconnect";
			this.m_disconnectItem.Click += new System.EventHandler(this.OnClickDisconnect);
			// 
			// m_scrollTimer
			// 
			this.m_scrollTimer.Interval = 300;
			this.m_scrollTimer.Tick += new System.EventHandler(this.OnScrollTimer);
			// 
			// ControlBindingPanel
			// 
			this.Controls.Add(this.m_topPanel);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_bottomPanel);
			this.Controls.Add(this.m_headerPanel);
			this.DockPadding.All = 1;
			this.Name = "ControlBindingPanel";
			this.Size = new System.Drawing.Size(504, 600);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.m_topPanel.ResumeLayout(false);
			this.m_bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion

		/// <summary>
		/// Tag object for every row in both lists: the binding plus the single class the row stands
		/// for, so one binding with several classes yields several rows. It is also the
		/// drag-and-drop payload.
		/// </summary>
		private class BindingInfo
		{
			public Binding Binding;
			public BindingType BindingType;
			public string BindingClass = "";
		}

		/// <summary>
		/// Fills a row's columns from its BindingInfo, either in the top layout (Name, Type,
		/// Connection, Input/Output, Connected To) or the bottom layout (Device, Name, Location,
		/// Connections). For a consumer, Connected To shows its provider as "device-&gt;binding"
		/// when the provider is bound under this row's class. For a provider, it joins every
		/// consumer bound under that class, e.g. "Amp-&gt;In1, TV-&gt;HDMI". A null device gives an
		/// empty name, as in "-&gt;In1".
		/// </summary>
		void SetItemText(ListViewItem item, bool top)
		{
			BindingInfo bInfo = item.Tag as BindingInfo;
			if (bInfo != null)
			{
				ConsumerBinding cBinding = bInfo.Binding as ConsumerBinding;
				ProviderBinding pBinding = bInfo.Binding as ProviderBinding;

				string bindingName = bInfo.Binding.Name;
				string bindingType = bInfo.Binding.BindingType.ToString();
				string bindingClass = bInfo.BindingClass;
				string bindingDirection = cBinding != null ? "Input" : "Output";
				string connectedTo = "";
				if (cBinding != null)
				{
					// The binding class is a provider binding, and the property is a comma seperated 
					// list of provider binding classes. Therefore, loop through all of the boundclass values 
					// until we find the correct one so we can get the correct name.
					if (cBinding.Provider != null)
					{
						// Each match overwrites connectedTo, so only the last matching class
						// remains, and all matches give the same text because they share one
						// provider.
						foreach (string className in cBinding.Provider.BoundClasses)
						{
							if (className == bInfo.BindingClass)
							{
								string deviceName = cBinding.Provider.Device != null ? cBinding.Provider.Device.Name : "";
								connectedTo = string.Format("{0}->{1}", deviceName, cBinding.Provider.Name);
							}
						}
					}
				}
				else if (pBinding != null)
				{
					// The binding class is a consumer binding, and the property is a comma seperated 
					// list of consumer binding classes. Therefore, loop through all of the boundclass values 
					// until we find the correct one so we can get the correct name.
					if (pBinding.Consumers != null)
					{
						foreach (BoundBinding boundBinding in pBinding.Consumers)
						{
							foreach (string className in boundBinding.BoundClasses)
							{
								if (className == bInfo.BindingClass)
								{
									string deviceName = boundBinding.Device != null ? boundBinding.Device.Name : "";
									// The separator is added only once text already exists, so the
									// first entry has no leading comma.
									connectedTo += string.Format("{0}{1}->{2}", connectedTo.Length > 0 ? ", " : "", deviceName, boundBinding.Name);
								}
							}
						}
					}
				}

				// Clearing first lets the row be rebuilt in place when called again for an
				// existing item, as OnBindingChanged does, instead of piling up extra columns.
				item.SubItems.Clear();

				if (top)
				{
					item.Text = bindingName;
					item.SubItems.AddRange
						(
						new string[] 
							{
								bindingType,
								bindingClass,
								bindingDirection,
								connectedTo
							});
				
					// The icon depends on both the class and the type, not on the device.
					item.ImageIndex = m_connectionImages.GetIndexByType( bInfo.BindingClass, bInfo.BindingType );
				}
				else
				{
					string deviceName = "";
					string locationName = "";
					if (bInfo.Binding.Device != null)
					{
						deviceName = bInfo.Binding.Device.Name;
						if (bInfo.Binding.Device.Parent != null)
						{
							locationName = bInfo.Binding.Device.Parent.Name;
						}

						// Add the binding image
						item.ImageIndex = m_bottomListView.SmallImageList.Images.Add( bInfo.Binding.Device.SmallImage, Color.Transparent );
					}

					item.Text = deviceName;
					item.SubItems.AddRange
						(
						new string[] 
							{
								bindingName,
								locationName,
								connectedTo
							});
				}
			}
		}

		/// <summary>
		/// Rebuilds the top list for the given item. Painting is switched off during the rebuild
		/// and switched back on at the end. A binding with classes A and B gives two rows that
		/// share the same Binding object.
		/// </summary>
		private void RefreshTopList(SystemItem item)
		{
			// Update paints any pending invalidation before the list is frozen and the wait cursor
			// shown.
			Update();

			Cursor.Current = Cursors.WaitCursor;

			ListViewAPI.SetRedraw( m_topListView, false );
			m_topListView.Items.Clear();

			if ( item != null )
			{
				ArrayList list = C4System.Instance.BindingManager.GetVisibleDeviceBindings( item );
				foreach( Binding binding in list )
				{
					foreach (string className in binding.Classes)
					{
						BindingInfo info = new BindingInfo();
						info.Binding = binding;
						info.BindingClass = className;
						info.BindingType = binding.BindingType;

						ListViewItem lvItem = new ListViewItem();
						lvItem.Tag = info;

						SetItemText(lvItem, true);
						m_topListView.Items.Add(lvItem);
					}
				}
				// Groups are assigned by item index, so this runs after every row has been added.
				RegroupItems();
			}

			// The label appears only when an item is selected but has no bindings; with no item
			// the list is simply empty.
			m_noConnectionsLabel.Visible = item != null && m_topListView.Items.Count == 0;

			ListViewAPI.SetRedraw( m_topListView, true );

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Recreates the top list's groups and assigns each row to one of them by binding kind and
		/// type. Provider rows go to the output groups and consumer rows to the input groups. A
		/// provider whose type is ControlInput goes to Control Outputs, for example. Rows whose
		/// type matches no branch stay at Unknown and are not added to any group.
		/// </summary>
		private void RegroupItems()
		{
			ListViewAPI.ClearListViewGroup( m_topListView );

			int ItemsPerGroup = 0;
			ListViewAPI.SendMessage( m_topListView.Handle, 4253, 1, ref ItemsPerGroup );

			ListViewAPI.AddListViewGroup( m_topListView, "Audio/Video Inputs", (int) ListViewGroup.AudioVideoInput);
			ListViewAPI.AddListViewGroup( m_topListView, "Audio/Video Outputs", (int) ListViewGroup.AudioVideoOutput);
			ListViewAPI.AddListViewGroup( m_topListView, "Control Inputs", (int) ListViewGroup.ControlInput);
			ListViewAPI.AddListViewGroup( m_topListView, "Control Outputs", (int) ListViewGroup.ControlOutput);
			ListViewAPI.AddListViewGroup( m_topListView, "Proxy", (int) ListViewGroup.Proxy );
			ListViewAPI.AddListViewGroup( m_topListView, "Room Control", (int) ListViewGroup.RoomControl );
			ListViewAPI.AddListViewGroup( m_topListView, "Unknown", (int) ListViewGroup.Unknown);

			foreach( ListViewItem lvItem in m_topListView.Items )
			{
				BindingInfo info = lvItem.Tag as BindingInfo;
				if (info != null)
				{
					Binding binding = info.Binding;
					ListViewGroup group = ListViewGroup.Unknown;


					// Let's put it into a group

					if (binding is ProviderBinding)
					{
						if (binding.BindingType == BindingType.AudioVideoInput || binding.BindingType == BindingType.AudioVideoOutput)
						{
							group = ListViewGroup.AudioVideoOutput;
						}
						else if (binding.BindingType == BindingType.RoomControl)
						{
							group = ListViewGroup.RoomControl;
						}
						else if (binding.BindingType == BindingType.ControlInput)
						{
							group = ListViewGroup.ControlOutput;
						}
						else if (binding.BindingType == BindingType.ControlProxyBinding)
						{
							group = ListViewGroup.Proxy;
						}
					}
					else if (binding is ConsumerBinding)
					{
						if (binding.BindingType == BindingType.AudioVideoInput || binding.BindingType == BindingType.AudioVideoOutput)
						{
							group = ListViewGroup.AudioVideoInput;
						}
						else if (binding.BindingType == BindingType.RoomControl)
						{
							group = ListViewGroup.RoomControl;
						}
						else if (binding.BindingType == BindingType.ControlInput)
						{
							group = ListViewGroup.ControlInput;
						}
						else if (binding.BindingType == BindingType.ControlProxyBinding)
						{
							group = ListViewGroup.Proxy;
						}
					}

					if (group != ListViewGroup.Unknown)
					{
						// Uses the item's current index, which is why column sorting must call
						// this again after re-adding the rows.
						ListViewAPI.AddItemToGroup( m_topListView, lvItem.Index, (int) group );
					}
				}

			}
		}

		/// <summary>
		/// Refills the bottom list from the single selected top row; with no selection, or after
		/// SelectedItem repopulates the top list, the list and its header end up empty.
		/// </summary>
		private void RefreshBottomList()
		{
			Update();

			Cursor.Current = Cursors.WaitCursor;

			m_bottomListView.Items.Clear();
			m_bottomListView.SmallImageList.Images.Clear();
			m_bottomHeader.Text = "";

			if (m_topListView.SelectedItems.Count == 1)
			{
				BindingInfo bInfo = m_topListView.SelectedItems[0].Tag as BindingInfo;
				ArrayList list = null;
				// The bottom list always holds the opposite kind of binding: providers for a
				// selected consumer, consumers for a selected provider, filtered by the row's
				// class.
				if (bInfo.Binding is ConsumerBinding)
				{
					m_bottomHeader.Text = string.Format("{0} Output Devices", bInfo.BindingClass);
					list = C4System.Instance.BindingManager.GetProviderBindingsByClass(bInfo.BindingClass);
				}
				else if ( bInfo.Binding is ProviderBinding )
				{
					m_bottomHeader.Text = string.Format("{0} Input Devices", bInfo.BindingClass);
					list = C4System.Instance.BindingManager.GetConsumerBindingsByClass(bInfo.BindingClass);
				}

				foreach( Binding binding in list )
				{
					// Exclude loopback connections unless they are allowed
					if (binding.DeviceID != m_selectedItem.ID || m_allowLoopback)
					{
						foreach (string className in binding.Classes)
						{
							if (className == bInfo.BindingClass)
							{
								ListViewItem lvItem = new ListViewItem();
								BindingInfo info = new BindingInfo();
								info.Binding = binding;
								info.BindingClass = className;
								info.BindingType = binding.BindingType;
								lvItem.Tag = info;
						
								SetItemText(lvItem, false);
								m_bottomListView.Items.Add(lvItem);
								// Stops at the first match so a binding appears at most once even
								// if its Classes list repeats the class.
								break;
							}
						}
					}
				}
			}

			Cursor.Current = Cursors.Default;
		}

		# region Properties

		/// <summary>
		/// Setting this updates the top header and rebuilds both lists; the setter is the only
		/// place that fills the top list from a new item.
		/// </summary>
		public SystemItem SelectedItem
		{
			get
			{
				return m_selectedItem;
			}
			set
			{
				m_selectedItem = value;

				if (m_selectedItem != null)
				{
					m_topHeader.Text = m_selectedItem.Name;;
				}
				else
				{
					m_topHeader.Text = "No device selected.";
				}

				RefreshTopList( m_selectedItem );
				RefreshBottomList();
			}
		}

		# endregion

		# region UI Event Handlers

		/// <summary>
		/// Draws a one-pixel border on all four sides, inside the one-pixel DockPadding set in
		/// InitializeComponent.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Color borderColor = Scheme.BorderColor;
			ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
				borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, 
				borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid);
		}

		/// <summary>
		/// The widths follow the left, top, right, bottom order of DrawBorder, so only the
		/// splitter's top and bottom edges get a line.
		/// </summary>
		private void OnPaintSplitter(object sender, PaintEventArgs e)
		{
			Color borderColor = Scheme.BorderColor;
			ControlPaint.DrawBorder(e.Graphics, m_splitter.ClientRectangle, 
				borderColor, 0, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, 
				borderColor, 0, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid);
		}

		# endregion

		# region Internal Event Handlers

		/// <summary>
		/// Only proxy devices are handled; the new name is written into the Device column of
		/// matching bottom rows. The top list is left as it is.
		/// </summary>
		private void OnItemChanged( SystemItem item )
		{
			// if we are not on the right thread then get the correct thread
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the same handler on the UI thread and returns without
				// waiting.
				this.BeginInvoke(new ItemChangedEventHandler(OnItemChanged), new object[]{item});
				return;
			}

			if  (item is ProxyDevice)
			{
				foreach( ListViewItem lvItem in m_bottomListView.Items )
				{
					BindingInfo info = lvItem.Tag as BindingInfo;
					if (info.Binding.Device != null && info.Binding.Device.ID == item.ID)
					{
						// Update the name if this is a proxy device
						lvItem.SubItems[ 0 ].Text = item.Name;
					}
				}
			}
		}

		/// <summary>
		/// Rows are matched by device ID and binding ID; each match gets the new Binding object and
		/// its text rebuilt while keeping its own class. No rows are added or removed, so a binding
		/// that newly appears is not shown until the lists are refreshed.
		/// </summary>
		private void OnBindingChanged( Binding binding )
		{
			// if we are not on the right thread then get the correct thread
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new BindingChangedEventHandler(OnBindingChanged), new object[]{binding});
				return;
			}

			foreach( ListViewItem lvItem in m_topListView.Items )
			{
				BindingInfo info = lvItem.Tag as BindingInfo;
				if (info.Binding.DeviceID == binding.DeviceID && info.Binding.ID == binding.ID)
				{
					info.Binding = binding;
					SetItemText( lvItem, true );
				}
			}

			foreach( ListViewItem lvItem in m_bottomListView.Items )
			{
				BindingInfo info = lvItem.Tag as BindingInfo;
				if (info.Binding.DeviceID == binding.DeviceID && info.Binding.ID == binding.ID)
				{
					info.Binding = binding;
					SetItemText( lvItem, false );
				}
			}
		}

		# endregion

		# region Event Handlers for the top list

		/// <summary>
		/// Any change of the top selection, including to none, rebuilds the bottom list.
		/// </summary>
		private void OnTopSelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshBottomList();
		}

		private void OnDragTopItem(object sender, ItemDragEventArgs e)
		{
			// Start the drag and drop.
			ListViewItem lvItem = e.Item as ListViewItem;
			// Passes the row's BindingInfo as the drag data; the drop handlers read it back with
			// GetData(typeof(BindingInfo)).
			DoDragDrop( lvItem.Tag, DragDropEffects.Copy );
		}

		/// <summary>
		/// Binds the dragged top row to the bottom row that OnDragOverBottom selected under the
		/// pointer. In both branches the provider side's device and binding IDs are passed first
		/// and the consumer's second, with the dragged row's class. The one-to-one check is always
		/// made on the provider side: the destination when a consumer is dragged, the source when a
		/// provider is dragged.
		/// </summary>
		private void OnDropBottom(object sender, DragEventArgs e)
		{
			// Stop the scrolling timer
			m_scrollTimer.Enabled = false;

			BindingInfo srcInfo = e.Data.GetData( typeof( BindingInfo ) ) as BindingInfo;
			BindingInfo dstInfo = null;
			if (m_bottomListView.SelectedItems.Count > 0)
			{
				dstInfo = m_bottomListView.SelectedItems[0].Tag as BindingInfo;
			}

			if (srcInfo != null && dstInfo != null)
			{
				Binding srcBinding = srcInfo.Binding;
				Binding dstBinding = dstInfo.Binding;

				// if the source is a consumer we want to bind the destination as the provider and the source as a consumer
				if (srcBinding is ConsumerBinding)
				{
					// We are trying to point a device at something. If we are already pointing at something
					// and it is a 1-1 connection, let the user know
					if( dstBinding.Bound && !dstBinding.OneToMany )
					{						
						string message = string.Format( "Only one device can be connected to the {0} {1} connection.", dstBinding.Device.Name, dstBinding.Name );
						MessageBox.Show( this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return;
					}

					C4System.Instance.BindingManager.Bind( dstBinding.DeviceID, dstBinding.ID, srcBinding.DeviceID, srcBinding.ID, srcInfo.BindingClass );
				}
				else if (srcBinding is ProviderBinding)
				{
					// We are trying to point a device at something. If we are already pointing at something
					// and it is a 1-1 connection, let the user know
					if( srcBinding.Bound && !srcBinding.OneToMany )
					{
						string message = string.Format( "Only one device can be connected to the {0} {1} connection.", srcBinding.Device.Name, srcBinding.Name );
						MessageBox.Show( this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return;
					}

					C4System.Instance.BindingManager.Bind( srcBinding.DeviceID, srcBinding.ID, dstBinding.DeviceID, dstBinding.ID, srcInfo.BindingClass );
				}
			}
		}

		# endregion

		# region Event Handlers for bottom list

		/// <summary>
		/// Allows a copy only when the row under the pointer lists the dragged row's class;
		/// otherwise the effect stays None and the drop is refused. Selecting the row under the
		/// pointer is what tells OnDropBottom the target.
		/// </summary>
		private void OnDragOverBottom(object sender, DragEventArgs e)
		{
			// Change the clientPoint for drag location into a client point for the listview
			Point point = m_bottomListView.PointToClient( new Point( e.X, e.Y ) );

			// We need to have focus to select an item
			m_bottomListView.Focus();

			// Set the default effect to none
			e.Effect = DragDropEffects.None;
			BindingInfo srcInfo = e.Data.GetData( typeof( BindingInfo ) ) as BindingInfo;
			if (srcInfo != null)
			{
				ListViewItem lvItem = m_bottomListView.GetItemAt( point.X, point.Y);
				if (lvItem != null)
				{
					lvItem.Selected = true;

					BindingInfo destInfo = lvItem.Tag as BindingInfo;
					if (destInfo != null)
					{
						foreach (string className in destInfo.Binding.Classes)
						{
							if (className == srcInfo.BindingClass)
							{
								e.Effect = DragDropEffects.Copy;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The timer runs every 300 ms while a drag is over the bottom list and stops on leave or
		/// drop.
		/// </summary>
		private void OnDragEnter(object sender, DragEventArgs e)
		{
			// Start the scrolling timer
			m_scrollTimer.Enabled = true;
		}

		private void OnDragLeave(object sender, System.EventArgs e)
		{
			// Stop the scrolling timer
			m_scrollTimer.Enabled = false;
		}

		/// <summary>
		/// Scrolls the bottom list during a drag when the pointer is near an edge. With rows 17
		/// pixels high, a pointer above y=34 brings the previous row into view. A pointer below the
		/// list height minus 17 brings the next one into view. Deselecting the current row lets
		/// OnDragOverBottom select the row that the pointer lands on next.
		/// </summary>
		private void OnScrollTimer(object sender, System.EventArgs e)
		{
			Point point	= m_bottomListView.PointToClient(Control.MousePosition);

			ListViewItem lvItem = m_bottomListView.GetItemAt( point.X, point.Y);
			if (lvItem != null)
			{
				Rectangle itemArea = lvItem.GetBounds( ItemBoundsPortion.Entire );

				// Scrolling up
				if ( point.Y < itemArea.Height * 2 )
				{
					// Only scroll if we aren't at the top
					if (lvItem.Index > 0)
					{
						// Deselect the item
						lvItem.Selected = false;

						// Make sure the item above is visible
						m_bottomListView.Items[ lvItem.Index - 1 ].EnsureVisible();
					}
				}
				// Scrolling down
				else if (point.Y > m_bottomListView.Size.Height - itemArea.Height)
				{
					if (lvItem.Index + 1 < m_bottomListView.Items.Count)
					{
						// Deselect the item
						lvItem.Selected = false;

						// Make sure the item below is visible
						m_bottomListView.Items[ lvItem.Index + 1 ].EnsureVisible();
					}
				}
			}
		}

		// Disconnect the selected item
		private void DisconnectSelectedItem()
		{
			// Only a focused list is used; OnMouseUp focuses the clicked list so this also works
			// from the context menu.
			ListViewEx listView = null;

			if (m_topListView.Focused)
			{
				listView = m_topListView;
			}
			else if (m_bottomListView.Focused)
			{
				listView = m_bottomListView;
			}

			if (listView != null && listView.SelectedItems.Count > 0)
			{
				BindingInfo srcInfo = listView.SelectedItems[0].Tag as BindingInfo;
				if (srcInfo != null)
				{
					ConsumerBinding cBinding = srcInfo.Binding as ConsumerBinding;
					ProviderBinding pBinding = srcInfo.Binding as ProviderBinding;
					// For a consumer, one prompt is shown for each of its provider's bound classes
					// that equals the row's class. Yes unbinds the consumer itself.
					if (cBinding != null)
					{
						if (cBinding.Provider != null)
						{
							foreach (string bindingClass in cBinding.Provider.BoundClasses)
							{
								if (bindingClass == srcInfo.BindingClass)
								{
									if (DialogResult.Yes == MessageBox.Show(this, 
										string.Format( "Are you sure you want to disconnect {0} from {1}?", cBinding.Device.Name, cBinding.Provider.Device.Name ), 
										Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning ))
									{
										C4System.Instance.BindingManager.UnBind( cBinding.DeviceID, cBinding.ID, srcInfo.BindingClass );
									}
								}
							}
						}				
					}
					else if (pBinding != null)
					{
						if (pBinding.Consumers != null)
						{
							// For a provider, a separate prompt is shown for each consumer bound
							// under the row's class, and Yes unbinds that consumer, so UnBind
							// always receives the consumer side. Three such consumers mean three
							// prompts.
							foreach (BoundBinding boundBinding in pBinding.Consumers)
							{
								foreach (string bindingClass in boundBinding.BoundClasses)
								{
									if (bindingClass == srcInfo.BindingClass)
									{
										if (DialogResult.Yes == MessageBox.Show(this, 
											string.Format( "Are you sure you want to disconnect {0} from {1}?", pBinding.Device.Name, boundBinding.Device.Name ), 
											Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning ))
										{
											C4System.Instance.BindingManager.UnBind( boundBinding.DeviceID, boundBinding.ID, srcInfo.BindingClass );
										}
									}
								}
							}
						}
					}
				}
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// handle the delete key
			if (e.KeyCode == Keys.Delete)
			{
				// The Delete key acts only when it comes from one of the list views.
				ListView lv = sender as ListView;
				if (lv != null)
				{
					DisconnectSelectedItem();
				}
			}
		}

		private void OnClickDisconnect(object sender, System.EventArgs e)
		{
			DisconnectSelectedItem();
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			ListViewEx listView = sender as ListViewEx;
			if (listView != null)
			{
				// The context menu doesn't get focus, so need to make sure this 
				// listview gets it.
				listView.Focus();

				// If the mouse is over an item, select it
				if (e.Button == MouseButtons.Right)
				{
					// Disconnect starts disabled, so a right-click on empty space shows the menu
					// with it greyed out.
					m_disconnectItem.Enabled = false;
					ListViewItem item = listView.GetItemAt(e.X, e.Y);
					if (item != null)
					{
						item.Selected = true;

						BindingInfo info = item.Tag as BindingInfo;
						if (info != null)
						{
							ConsumerBinding cBinding = info.Binding as ConsumerBinding;
							ProviderBinding pBinding = info.Binding as ProviderBinding;
							if (cBinding != null)
							{
								// Enabled when the consumer has a provider, or when the provider's
								// Consumers list is not null, even if that list is empty.
								m_disconnectItem.Enabled = cBinding.Provider != null;
							}
							else if (pBinding != null)
							{
								m_disconnectItem.Enabled = pBinding.Consumers != null;
							}
						}
					}

					m_contextMenu.Show(listView, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Repeated clicks on the same column toggle the order: the first click is ascending, the
		/// second descending, the third ascending again. Clicking a new column resets to ascending.
		/// The rows are taken out and re-added under the new sorter, then regrouped because group
		/// membership follows item index.
		/// </summary>
		private void OnColumnClickTopList(object sender, ColumnClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			ListViewAPI.SetRedraw( m_topListView, false );

			// Create a copy of the items
			ListViewItem[] items = new ListViewItem[ m_topListView.Items.Count ];
			// The copy keeps the ListViewItem objects and their BindingInfo tags, so no rows are
			// rebuilt.
			m_topListView.Items.CopyTo( items, 0 );

			// Clear the items from the list
			m_topListView.Items.Clear();

			if (e.Column != m_topSortColumn)
			{	// set the sort order to ascending when using a new column.					
				m_topSortColumn = e.Column;					
				m_topListView.Sorting = SortOrder.Ascending;							
			}			
			else if ( m_topListView.Sorting == SortOrder.Ascending )
			{					
				m_topListView.Sorting = SortOrder.Descending;
			}
			else 
			{					
				m_topListView.Sorting = SortOrder.Ascending;
			}

			// Sort the items
			m_topListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_topListView.Sorting);

			// Add them back with the correct sort
			m_topListView.Items.AddRange( items );

			RegroupItems();

			ListViewAPI.SetRedraw( m_topListView, true );

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Same toggle rules as the top list, but the bottom list has no groups, so assigning the
		/// sorter is enough to reorder it in place.
		/// </summary>
		private void OnColumnClickBottomList(object sender, ColumnClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			if (e.Column != m_bottomSortColumn)
			{	// set the sort order to ascending when using a new column.					
				m_bottomSortColumn = e.Column;					
				m_bottomListView.Sorting = SortOrder.Ascending;							
			}			
			else if ( m_bottomListView.Sorting == SortOrder.Ascending )
			{					
				m_bottomListView.Sorting = SortOrder.Descending;
			}
			else 
			{					
				m_bottomListView.Sorting = SortOrder.Ascending;
			}

			// Sort the items
			m_bottomListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_bottomListView.Sorting);
			Cursor.Current = Cursors.Default;
		}

		#endregion

		/// <summary>
		/// Group IDs passed to ListViewAPI, starting at 1 and listed in the order RegroupItems adds
		/// the groups. Being nested, this enum hides System.Windows.Forms.ListViewGroup inside the
		/// class.
		/// </summary>
		private enum ListViewGroup
		{
			AudioVideoInput = 1,
			AudioVideoOutput,
			ControlInput,
			ControlOutput,
			Proxy,
			RoomControl,
			Unknown
		}

	}
}
