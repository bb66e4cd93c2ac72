using System;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;
using ItemFilter = Quasario.Designer.Controls.ItemFilter;

namespace Quasario.Designer.Programming
{
	/// <summary>
	/// The client pane of the Programming view. Left: the code items of the chosen event. Right:
	/// the project tree, the Commands / Conditionals / Loops control of the selected item or
	/// variable, and the tile of the code item that control built. A double-click on the tile, or
	/// dragging it onto the code items, adds it to the event.
	/// </summary>
	public class ProgrammingPanel : System.Windows.Forms.UserControl
	{
		private GradientPanel m_codeHeader;
		private CodeItemsControl m_codeItems;
		private Splitter m_splitter;
		private Panel m_actionsPanel;
		private GradientPanel m_actionsHeader;
		private DeviceTree m_tree;
		private Panel m_typePanel;
		private RadioButton m_commandsRadio;
		private RadioButton m_conditionalsRadio;
		private RadioButton m_loopsRadio;
		private Panel m_controlPanel;
		private CodeItemDataControl m_codeItemData;
		private int m_deviceID;

		public ProgrammingPanel()
		{
			InitializeComponent();

			// The flags are read in the constructor, so ProgrammingView.Instance must already
			// exist. HideLoops hides the radio.
			m_loopsRadio.Visible = (ProgrammingView.Instance.InitFlags & ProgrammingView.InitializeFlags.HideLoops) != ProgrammingView.InitializeFlags.HideLoops;
		}

		private void InitializeComponent()
		{
			this.m_codeHeader = new GradientPanel();
			this.m_codeItems = new CodeItemsControl();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_actionsPanel = new System.Windows.Forms.Panel();
			this.m_actionsHeader = new GradientPanel();
			this.m_tree = new DeviceTree();
			this.m_typePanel = new System.Windows.Forms.Panel();
			this.m_commandsRadio = new System.Windows.Forms.RadioButton();
			this.m_conditionalsRadio = new System.Windows.Forms.RadioButton();
			this.m_loopsRadio = new System.Windows.Forms.RadioButton();
			this.m_controlPanel = new System.Windows.Forms.Panel();
			this.m_codeItemData = new CodeItemDataControl();
			this.m_actionsPanel.SuspendLayout();
			this.m_typePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_codeHeader
			// 
			this.m_codeHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_codeHeader.HasBottomBorder = true;
			this.m_codeHeader.HasTopBorder = false;
			this.m_codeHeader.Name = "m_codeHeader";
			this.m_codeHeader.PanelType = GradientPanelType.Header;
			this.m_codeHeader.Size = new System.Drawing.Size(400, 23);
			this.m_codeHeader.Text = "Select an event";
			// 
			// m_codeItems
			// 
			this.m_codeItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_codeItems.Name = "m_codeItems";
			this.m_codeItems.TabIndex = 0;
			this.m_codeItems.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnCodeItemSelected);
			this.m_codeItems.CodeItemModified += new CodeItemModifiedEventHandler(this.OnCodeItemModified);
			// 
			// m_splitter
			// 
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(4, 480);
			this.m_splitter.TabStop = false;
			// 
			// m_actionsHeader
			// 
			this.m_actionsHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_actionsHeader.HasBottomBorder = true;
			this.m_actionsHeader.HasTopBorder = false;
			this.m_actionsHeader.Name = "m_actionsHeader";
			this.m_actionsHeader.PanelType = GradientPanelType.Header;
			this.m_actionsHeader.Size = new System.Drawing.Size(336, 23);
			this.m_actionsHeader.Text = "Actions";
			// 
			// m_tree
			// 
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_tree.Name = "m_tree";
			this.m_tree.ReadOnly = true;
			this.m_tree.Size = new System.Drawing.Size(336, 200);
			this.m_tree.TabIndex = 1;
			this.m_tree.SelectedItemChanged += new SelectedItemChangedEventHandler(this.OnSelectedItemChanged);
			this.m_tree.SelectedVariableChanged += new SelectedVariableChangedEventHandler(this.OnSelectedVariableChanged);
			// 
			// m_typePanel
			// 
			this.m_typePanel.Controls.Add(this.m_commandsRadio);
			this.m_typePanel.Controls.Add(this.m_conditionalsRadio);
			this.m_typePanel.Controls.Add(this.m_loopsRadio);
			this.m_typePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_typePanel.Name = "m_typePanel";
			this.m_typePanel.Size = new System.Drawing.Size(336, 28);
			// 
			// m_commandsRadio
			// 
			this.m_commandsRadio.Checked = true;
			this.m_commandsRadio.Location = new System.Drawing.Point(8, 4);
			this.m_commandsRadio.Size = new System.Drawing.Size(96, 20);
			this.m_commandsRadio.TabIndex = 2;
			this.m_commandsRadio.Text = "Commands";
			this.m_commandsRadio.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// m_conditionalsRadio
			// 
			this.m_conditionalsRadio.Location = new System.Drawing.Point(112, 4);
			this.m_conditionalsRadio.Size = new System.Drawing.Size(104, 20);
			this.m_conditionalsRadio.TabIndex = 3;
			this.m_conditionalsRadio.Text = "Conditionals";
			this.m_conditionalsRadio.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// m_loopsRadio
			// 
			this.m_loopsRadio.Location = new System.Drawing.Point(224, 4);
			this.m_loopsRadio.Size = new System.Drawing.Size(72, 20);
			this.m_loopsRadio.TabIndex = 4;
			this.m_loopsRadio.Text = "Loops";
			this.m_loopsRadio.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// m_controlPanel
			// 
			this.m_controlPanel.AutoScroll = true;
			this.m_controlPanel.BackColor = System.Drawing.SystemColors.Window;
			this.m_controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_controlPanel.Name = "m_controlPanel";
			// 
			// m_codeItemData
			// 
			this.m_codeItemData.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_codeItemData.Name = "m_codeItemData";
			// 
			// m_actionsPanel
			// 
			this.m_actionsPanel.Controls.Add(this.m_controlPanel);
			this.m_actionsPanel.Controls.Add(this.m_codeItemData);
			this.m_actionsPanel.Controls.Add(this.m_typePanel);
			this.m_actionsPanel.Controls.Add(this.m_tree);
			this.m_actionsPanel.Controls.Add(this.m_actionsHeader);
			this.m_actionsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_actionsPanel.Name = "m_actionsPanel";
			this.m_actionsPanel.Size = new System.Drawing.Size(336, 480);
			// 
			// ProgrammingPanel
			// 
			this.Controls.Add(this.m_codeItems);
			this.Controls.Add(this.m_codeHeader);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_actionsPanel);
			this.Name = "ProgrammingPanel";
			this.Size = new System.Drawing.Size(760, 480);
			this.Load += new System.EventHandler(this.OnLoad);
			this.m_typePanel.ResumeLayout(false);
			this.m_actionsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			ItemFilter filter = ItemFilter.Rooms | ItemFilter.Devices | ItemFilter.Agents;
			// Variables appear in the tree only while HideVariables is not set.
			if ((ProgrammingView.Instance.InitFlags & ProgrammingView.InitializeFlags.HideVariables) != ProgrammingView.InitializeFlags.HideVariables)
				filter |= ItemFilter.Variables;
			m_tree.Initialize(filter);
		}

		/// <summary>
		/// Shows the code items of the event; a null item clears the pane.
		/// </summary>
		internal void OnEventSourceChanged(SystemItem item, int eventID, string description)
		{
			// A null item resets the header, and SetEvent still receives the null so the code
			// items are cleared too.
			if (item == null)
				m_codeHeader.Text = "Select an event";
			else
				m_codeHeader.Text = string.Format("{0}: {1}", item.Name, C4System.Instance.ItemManager.ReplaceText(item.ID, description));

			m_codeItems.SetEvent(item, eventID);
		}

		/// <summary>
		/// The driver's or agent's control of the given type for a device, a room or an agent, or
		/// null when it has none.
		/// </summary>
		internal static Control CreateItemControl(SystemItem item, DriverControlType type)
		{
			Device device = item as Device;
			Room room = item as Room;
			SystemAgent agent = item as SystemAgent;

			// An agent builds its own control for every type, Events included, so it is checked
			// before devices and rooms.
			if (agent != null)
				return agent.CreateControl(type);
			switch (type)
			{
				case DriverControlType.Events:
					// An item that is not a device, room or agent gives null.
					return device != null ? device.EventsControl : room != null ? room.EventsControl : null;
				case DriverControlType.Commands:
					return device != null ? device.CommandsControl : room != null ? room.CommandsControl : null;
				case DriverControlType.Conditionals:
					return device != null ? device.ConditionalsControl : room != null ? room.ConditionalsControl : null;
				case DriverControlType.Loops:
					return device != null ? device.LoopsControl : room != null ? room.LoopsControl : null;
			}
			return null;
		}

		/// <summary>
		/// Removes and disposes the driver's or agent's control a pane hosts.
		/// </summary>
		internal static void DisposeControls(Panel panel)
		{
			// Always takes index 0 until the panel is empty. Each control is removed before it is
			// disposed.
			while (panel.Controls.Count > 0)
			{
				Control old = panel.Controls[0];
				panel.Controls.Remove(old);
				old.Dispose();
			}
		}

		private static Control CreateVariableControl(Variable variable, CodeItemType type)
		{
			// Conditional and Loop both get the conditionals control, which receives the type to
			// tell them apart.
			bool command = type == CodeItemType.Command;
			switch (variable.VariableType)
			{
				case VariableType.Boolean:
					return command ? (Control)new BooleanCommandsControl(variable) : new BooleanConditionalsControl(variable, type);
				case VariableType.Device:
					return command ? (Control)new DeviceCommandsControl(variable) : new DeviceConditionalsControl(variable, type);
				case VariableType.Media:
					return command ? (Control)new MediaCommandsControl(variable) : new MediaConditionalsControl(variable, type);
			}
			// Other variable types have no control, so the pane stays empty.
			return null;
		}

		/// <summary>
		/// Replaces the hosted control by the selected item's or variable's control of the chosen
		/// type, and clears the tile until that control reports a code item.
		/// </summary>
		private void ShowActionControl()
		{
			DisposeControls(m_controlPanel);
			// The tile is cleared so a code item built by the previous control cannot be added.
			m_codeItemData.CodeItemData = null;

			// Loops is checked before Conditionals; Commands is the fallback.
			CodeItemType type = m_loopsRadio.Checked ? CodeItemType.Loop : m_conditionalsRadio.Checked ? CodeItemType.Conditional : CodeItemType.Command;
			Control control = null;
			Variable variable = m_tree.SelectedVariable;
			SystemItem item = m_tree.SelectedItem;
			// A selected variable wins over a selected item. The variable's code item is recorded
			// under its DeviceID, not the item's ID.
			if (variable != null)
			{
				m_deviceID = variable.DeviceID;
				control = CreateVariableControl(variable, type);
			}
			else if (item != null)
			{
				m_deviceID = item.ID;
				control = CreateItemControl(item, type == CodeItemType.Loop ? DriverControlType.Loops : type == CodeItemType.Conditional ? DriverControlType.Conditionals : DriverControlType.Commands);
			}

			ICodeItemControl codeItemControl = control as ICodeItemControl;
			if (codeItemControl != null)
				codeItemControl.CodeItemChanged += new CodeItemChangedEventHandler(OnCodeItemChanged);
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				m_controlPanel.Controls.Add(control);
			}
		}

		private void OnCodeItemChanged(CodeItemType type, string description, string xml)
		{
			// m_deviceID comes from the last ShowActionControl, which built the only control
			// subscribed here.
			m_codeItemData.CodeItemData = new CodeItemData(m_deviceID, type, description, xml);
		}

		private void OnSelectedItemChanged(SystemItem item)
		{
			ShowActionControl();
		}

		private void OnSelectedVariableChanged(Variable variable)
		{
			ShowActionControl();
		}

		private void OnTypeChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on both the radio losing the check and the one gaining it. Only
			// the checked one rebuilds, so a switch rebuilds once.
			if (((RadioButton)sender).Checked)
				ShowActionControl();
		}

		private void OnCodeItemSelected(object sender, TreeViewEventArgs e)
		{
			// The tile is given the insert parent, the place a tile's code item would go in the
			// event.
			m_codeItemData.CodeItem = m_codeItems.InsertParent;
		}

		private void OnCodeItemModified(CodeItem item)
		{
			m_codeItemData.CodeItem = m_codeItems.InsertParent;
		}
	}
}
