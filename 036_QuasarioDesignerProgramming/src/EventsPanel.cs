using System;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;
using ItemFilter = Quasario.Designer.Controls.ItemFilter;

namespace Quasario.Designer.Programming
{
	/// <summary>
	/// The navigation pane of the Programming view: the project tree and, under it, the events
	/// control of the selected item. Choosing an event raises EventSourceChanged.
	/// </summary>
	public class EventsPanel : System.Windows.Forms.UserControl
	{
		private DeviceTree m_tree;
		private Splitter m_splitter;
		private Panel m_eventsPanel;
		private SystemItem m_item;

		public event EventSourceChangedHandler EventSourceChanged;

		public EventsPanel()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_tree = new DeviceTree();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_eventsPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_tree
			// 
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_tree.Name = "m_tree";
			this.m_tree.ReadOnly = true;
			this.m_tree.Size = new System.Drawing.Size(264, 240);
			this.m_tree.TabIndex = 0;
			this.m_tree.SelectedItemChanged += new SelectedItemChangedEventHandler(this.OnSelectedItemChanged);
			// 
			// m_splitter
			// 
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(264, 4);
			this.m_splitter.TabStop = false;
			// 
			// m_eventsPanel
			// 
			this.m_eventsPanel.AutoScroll = true;
			this.m_eventsPanel.BackColor = System.Drawing.SystemColors.Window;
			this.m_eventsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_eventsPanel.Name = "m_eventsPanel";
			this.m_eventsPanel.TabIndex = 1;
			// 
			// EventsPanel
			// 
			this.Controls.Add(this.m_eventsPanel);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_tree);
			this.Name = "EventsPanel";
			this.Size = new System.Drawing.Size(264, 480);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			m_tree.Initialize(ItemFilter.Rooms | ItemFilter.Devices | ItemFilter.Agents);
		}

		/// <summary>
		/// Shows the item's events control; with none, the programming pane is cleared.
		/// </summary>
		private void OnSelectedItemChanged(SystemItem item)
		{
			// Selecting the same item again keeps its events control and the event already chosen.
			if (item == m_item)
				return;
			m_item = item;

			// The panel hosts at most one events control; the old one is disposed before the new
			// one is created.
			ProgrammingPanel.DisposeControls(m_eventsPanel);

			Control control = ProgrammingPanel.CreateItemControl(item, DriverControlType.Events);
			IEventControl eventControl = control as IEventControl;
			if (eventControl != null)
				eventControl.EventItemChanged += new EventItemChangedEventHandler(OnEventItemChanged);

			// The programming pane is cleared on every item change, so it never shows the previous
			// item's event. With no control, it stays cleared.
			FireEventSourceChanged(null, 0, null);
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				m_eventsPanel.Controls.Add(control);
			}
		}

		private void OnEventItemChanged(int eventID, string description)
		{
			// The events control reports only the id and description, so the source is the item
			// that control was built for.
			FireEventSourceChanged(m_item, eventID, description);
		}

		private void FireEventSourceChanged(SystemItem item, int eventID, string description)
		{
			if (EventSourceChanged != null)
				EventSourceChanged(item, eventID, description);
		}
	}
}
