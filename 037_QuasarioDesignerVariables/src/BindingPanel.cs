/*
 * Edits which variables belong to one variable binding, shown as a container. The left list holds
 * the binding's variables, and the right list holds every variable of the binding's type that is
 * not in it. SetBinding fills both lists. The add and remove buttons only ask the shared
 * VariableManager for a change; the lists change when C4System raises its added or removed events,
 * whose handlers move an item from one list to the other. A variable is identified by its
 * VariableID and DeviceID pair, and each list item carries its Variable in Tag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Variables
{
	public class BindingPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button m_removeButton;
		private System.Windows.Forms.Button m_addButton;
		private System.Windows.Forms.ListView m_allList;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ListView m_boundList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.ComponentModel.Container components;
        private System.Windows.Forms.Label m_availableLabel;
        private System.Windows.Forms.Label m_boundLabel;
        private System.Windows.Forms.Panel m_leftPanel;
        private System.Windows.Forms.Panel m_rightPanel;
        private System.Windows.Forms.Panel m_buttonPanel;

        /// <summary>
        /// Binding being edited. While it is null both lists stay empty, both buttons do nothing,
        /// and events for any binding are ignored.
        /// </summary>
        private VariableBinding m_binding;

        /// <summary>
        /// Last clicked column for each list. It starts at -1, so the first click on any column
        /// always sorts ascending.
        /// </summary>
        private int m_sortAllColumn = -1;
        private int m_sortBoundColumn = -1;

		public BindingPanel()
		{
			InitializeComponent();
			// The singleton now holds a reference to this panel, which is why Dispose removes both
			// handlers again.
			C4System.Instance.VariableAddedToBinding += new VariableAddedToBindingEventHandler(OnVariableAddedToBinding);
			C4System.Instance.VariableRemovedFromBinding += new VariableRemovedFromBindingEventHandler(OnVariableRemovedFromBinding);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in the constructor.
                C4System.Instance.VariableAddedToBinding -= new VariableAddedToBindingEventHandler(OnVariableAddedToBinding);
				C4System.Instance.VariableRemovedFromBinding -= new VariableRemovedFromBindingEventHandler(OnVariableRemovedFromBinding);            
            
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
            this.m_removeButton = new System.Windows.Forms.Button();
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_allList = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.m_boundList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_availableLabel = new System.Windows.Forms.Label();
            this.m_boundLabel = new System.Windows.Forms.Label();
            this.m_leftPanel = new System.Windows.Forms.Panel();
            this.m_rightPanel = new System.Windows.Forms.Panel();
            this.m_buttonPanel = new System.Windows.Forms.Panel();
            this.m_leftPanel.SuspendLayout();
            this.m_rightPanel.SuspendLayout();
            this.m_buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_removeButton
            // 
            this.m_removeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_removeButton.Location = new System.Drawing.Point(12, 229);
            this.m_removeButton.Name = "m_removeButton";
            this.m_removeButton.Size = new System.Drawing.Size(40, 23);
            this.m_removeButton.TabIndex = 23;
            this.m_removeButton.Text = ">>";
            this.m_removeButton.Click += new System.EventHandler(this.OnClickRemove);
            // 
            // m_addButton
            // 
            this.m_addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_addButton.Location = new System.Drawing.Point(12, 197);
            this.m_addButton.Name = "m_addButton";
            this.m_addButton.Size = new System.Drawing.Size(40, 23);
            this.m_addButton.TabIndex = 22;
            this.m_addButton.Text = "<<";
            this.m_addButton.Click += new System.EventHandler(this.OnClickAdd);
            // 
            // m_allList
            // 
            this.m_allList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader6});
            this.m_allList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_allList.FullRowSelect = true;
            this.m_allList.Location = new System.Drawing.Point(0, 23);
            this.m_allList.Name = "m_allList";
            this.m_allList.Size = new System.Drawing.Size(272, 425);
            this.m_allList.TabIndex = 21;
            this.m_allList.View = System.Windows.Forms.View.Details;
            this.m_allList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickAllList);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Device";
            this.columnHeader5.Width = 107;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Container";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Read Only";
            this.columnHeader6.Width = 68;
            // 
            // m_boundList
            // 
            this.m_boundList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.m_boundList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_boundList.FullRowSelect = true;
            this.m_boundList.Location = new System.Drawing.Point(0, 23);
            this.m_boundList.Name = "m_boundList";
            this.m_boundList.Size = new System.Drawing.Size(272, 425);
            this.m_boundList.TabIndex = 20;
            this.m_boundList.View = System.Windows.Forms.View.Details;
            this.m_boundList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickBoundList);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 103;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Device";
            this.columnHeader2.Width = 99;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Read Only";
            this.columnHeader3.Width = 67;
            // 
            // m_availableLabel
            // 
            this.m_availableLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_availableLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_availableLabel.Location = new System.Drawing.Point(0, 0);
            this.m_availableLabel.Name = "m_availableLabel";
            this.m_availableLabel.Size = new System.Drawing.Size(272, 23);
            this.m_availableLabel.TabIndex = 19;
            this.m_availableLabel.Text = "Available Variables:";
            this.m_availableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_boundLabel
            // 
            this.m_boundLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_boundLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_boundLabel.Location = new System.Drawing.Point(0, 0);
            this.m_boundLabel.Name = "m_boundLabel";
            this.m_boundLabel.Size = new System.Drawing.Size(272, 23);
            this.m_boundLabel.TabIndex = 18;
            this.m_boundLabel.Text = "Container Variables:";
            this.m_boundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_leftPanel
            // 
            this.m_leftPanel.Controls.Add(this.m_boundList);
            this.m_leftPanel.Controls.Add(this.m_boundLabel);
            this.m_leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_leftPanel.Location = new System.Drawing.Point(16, 16);
            this.m_leftPanel.Name = "m_leftPanel";
            this.m_leftPanel.Size = new System.Drawing.Size(272, 448);
            this.m_leftPanel.TabIndex = 24;
            // 
            // m_rightPanel
            // 
            this.m_rightPanel.Controls.Add(this.m_allList);
            this.m_rightPanel.Controls.Add(this.m_availableLabel);
            this.m_rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_rightPanel.Location = new System.Drawing.Point(352, 16);
            this.m_rightPanel.Name = "m_rightPanel";
            this.m_rightPanel.Size = new System.Drawing.Size(272, 448);
            this.m_rightPanel.TabIndex = 25;
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Controls.Add(this.m_removeButton);
            this.m_buttonPanel.Controls.Add(this.m_addButton);
            this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buttonPanel.Location = new System.Drawing.Point(288, 16);
            this.m_buttonPanel.Name = "m_buttonPanel";
            this.m_buttonPanel.Size = new System.Drawing.Size(64, 448);
            this.m_buttonPanel.TabIndex = 26;
            // 
            // BindingPanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_buttonPanel);
            this.Controls.Add(this.m_rightPanel);
            this.Controls.Add(this.m_leftPanel);
            this.DockPadding.All = 16;
            this.Name = "BindingPanel";
            this.Size = new System.Drawing.Size(640, 480);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayout);
            this.m_leftPanel.ResumeLayout(false);
            this.m_rightPanel.ResumeLayout(false);
            this.m_buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Takes the width left after 16 pixels of padding on each side and the 64-pixel button
		/// column, halves it, then moves 50 pixels from the left list to the right one. For a
		/// client width of 640: 640-64-32 = 544, half is 272, so left is 222 and right is 322, and
		/// the Fill-docked button panel gets the remaining 64.
		/// </summary>
		private void OnLayout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
            int maxWidth = this.ClientRectangle.Width - 64 - DockPadding.All*2;
            maxWidth /= 2;
            m_leftPanel.Width = maxWidth-50;
            m_rightPanel.Width = maxWidth+50;
		}

		private delegate void AddVariableDelegate(Variable variable);        
		/// <summary>
		/// Adds the variable to the available list and drops the first bound-list item with the
		/// same VariableID and DeviceID, so a variable shows in only one list. Off the UI thread it
		/// reposts itself with BeginInvoke and returns before the lists change.
		/// </summary>
		private void AddVariableToAllList(Variable variable)
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new AddVariableDelegate(AddVariableToAllList), new object[] { variable });
			}
			else
			{
                string[] subItems = { variable.Name, variable.DeviceName, variable.BindingName, variable.ReadOnly.ToString() };
				ListViewItem item = new ListViewItem(subItems);
				item.Tag = variable;
				m_allList.Items.Add(item);
				foreach (ListViewItem testItem in m_boundList.Items)
				{
					Variable boundVariable = testItem.Tag as Variable;
					if (boundVariable.VariableID == variable.VariableID && boundVariable.DeviceID == variable.DeviceID)
					{
						testItem.Remove();
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Mirror of AddVariableToAllList: adds to the bound list, drops the matching available
		/// item, and marshals to the UI thread the same way.
		/// </summary>
		private void AddVariableToBoundList(Variable variable)
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new AddVariableDelegate(AddVariableToBoundList), new object[] { variable });
			}
			else
			{
                string[] subItems = { variable.Name, variable.DeviceName, variable.ReadOnly.ToString() };
				ListViewItem item = new ListViewItem(subItems);
				item.Tag = variable;
				m_boundList.Items.Add(item);
				foreach (ListViewItem testItem in m_allList.Items)
				{
					Variable boundVariable = testItem.Tag as Variable;
					if (boundVariable.VariableID == variable.VariableID && boundVariable.DeviceID == variable.DeviceID)
					{
						testItem.Remove();
						break;
					}
				}
			}
		}

		internal void SetBinding(VariableBinding binding)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_binding = binding;
			m_allList.Items.Clear();
			m_boundList.Items.Clear();
			if (m_binding != null)
			{
				ArrayList availableVariables = C4System.Instance.VariableManager.GetVariablesOfType(m_binding.VariableType);
				foreach (Variable variable in availableVariables)
				{
					AddVariableToAllList(variable);
				}				
				// This must run after the available list is filled. Each bound add removes its
				// match from the available list, so a variable in the binding ends up only on the
				// left.
				foreach (Variable variable in m_binding.Variables)
				{
					AddVariableToBoundList(variable);
				}
            }
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Runs on the thread that raises the event. The binding's Variables collection is changed
		/// on that thread, while the list update is marshalled inside AddVariableToBoundList.
		/// </summary>
		private void OnVariableAddedToBinding(int bindingID, Variable variable)
		{
			if (m_binding != null && m_binding.ID == bindingID)
			{
				m_binding.Variables.Add(variable);
				AddVariableToBoundList(variable);
			}
		}
		
		private delegate void RemoveVariableDelegate(int bindingID, int deviceID, int variableID);
		/// <summary>
		/// The whole handler runs on the UI thread. It removes the variable matching both IDs from
		/// the binding and clears its BindingID and BindingName, so the Container column is empty
		/// and OnClickAdd treats it as unbound. It then puts the variable back in the available
		/// list.
		/// </summary>
		private void OnVariableRemovedFromBinding(int bindingID, int deviceID, int variableID)
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new RemoveVariableDelegate(OnVariableRemovedFromBinding), new object[] { bindingID, deviceID, variableID });
			}
			else
			{
				if (m_binding != null && m_binding.ID == bindingID)
				{
					foreach (Variable variable in m_binding.Variables)
					{
						if (variable.DeviceID == deviceID && variable.VariableID == variableID)
						{
							m_binding.Variables.Remove(variable);
							variable.BindingID = 0;
							variable.BindingName = "";
							AddVariableToAllList(variable);
							// Leaves the loop right after Remove, before the enumerator advances
							// over the changed collection.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles each selected variable that is not already in this binding. A read-only one is
		/// refused if the binding already has a read-only variable. One in another binding
		/// (BindingID not 0) leads to a prompt, and Yes combines that binding with this one. Any
		/// other is added directly; the lists update when the event comes back.
		/// </summary>
		private void OnClickAdd(object sender, System.EventArgs e)
		{
			if (m_binding != null)
			{
				foreach (ListViewItem item in m_allList.SelectedItems)
				{
					Variable variable = item.Tag as Variable;
					if (variable != null)
					{
						bool alreadyBound = false;
						foreach (Variable testVar in m_binding.Variables)
						{
							if (testVar.DeviceID == variable.DeviceID && testVar.VariableID == variable.VariableID)
							{
								alreadyBound = true;
								break;
							}
						}
						if (!alreadyBound)
						{
							// This check comes first, so a read-only variable from another
							// container is refused without the merge prompt.
							if (variable.ReadOnly && m_binding.HasReadOnlyVariable)
							{
								MessageBox.Show(this, string.Format("This container already contains a read only variable.\n\nThe variable '{0}' cannot be added.", variable.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							else if (variable.BindingID != 0)
							{
								DialogResult result = MessageBox.Show(this, string.Format("The variable '{0}' is already a member of the container '{1}.'\nDo you want to merge the container '{2}' into this one?", variable.Name, variable.BindingName, variable.BindingName), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if (result == DialogResult.Yes)
								{
									C4System.Instance.VariableManager.CombineVariableBindings(m_binding.ID, variable.BindingID);
								}
							}
							else
							{
								C4System.Instance.VariableManager.AddVariableToBinding(m_binding, variable);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks VariableManager to remove each selected bound variable; the item moves to the
		/// available list when the removed event arrives.
		/// </summary>
		private void OnClickRemove(object sender, System.EventArgs e)
		{
			if (m_binding != null)
			{
				foreach (ListViewItem item in m_boundList.SelectedItems)
				{
					Variable variable = item.Tag as Variable;
					if (variable != null)
					{
						C4System.Instance.VariableManager.RemoveVariableFromBinding(m_binding, variable);
					}
				}
			}
		}

		/// <summary>
		/// A new column sorts ascending, and the same column again flips the order. Clicking Name,
		/// Name, Device gives ascending, descending, ascending.
		/// </summary>
		private void OnColumnClickAllList(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			if (e.Column != m_sortAllColumn)
			{
				m_sortAllColumn = e.Column;
				m_allList.Sorting = SortOrder.Ascending;
			}
			else
			{
				if (m_allList.Sorting == SortOrder.Ascending)
				{
					m_allList.Sorting = SortOrder.Descending;
				}
				else
				{
					m_allList.Sorting = SortOrder.Ascending;
				}
			}
			// Assigning a new sorter makes the ListView re-sort with the column and order chosen
			// above.
			m_allList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_allList.Sorting);
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Same toggling as for the available list, with its own remembered column so the two lists
		/// sort independently.
		/// </summary>
		private void OnColumnClickBoundList(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			if (e.Column != m_sortBoundColumn)
			{
				m_sortBoundColumn = e.Column;
				m_boundList.Sorting = SortOrder.Ascending;
			}
			else
			{
				if (m_boundList.Sorting == SortOrder.Ascending)
				{
					m_boundList.Sorting = SortOrder.Descending;
				}
				else
				{
					m_boundList.Sorting = SortOrder.Ascending;
				}
			}
			m_boundList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_boundList.Sorting);
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
	}
}
