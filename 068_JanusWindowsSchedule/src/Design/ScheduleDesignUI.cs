/*
 * Shows a Schedule as a tree of its fields, format conditions, owners, stored filters,
 * working-hours schema and predefined styles. A layout picker sits beside the tree, and selecting
 * a node loads an editor for the object behind it. Assigning the page's Schedule calls
 * LoadSchedule, which fills the layout list and rebuilds the tree. Tree selection flows into Item
 * and then into LoadedEditor, which keeps the current editor whenever that editor reports invalid
 * state. An image-index converter and a drop-down editor show and pick indexes into the schedule's
 * info image list, using -1 for none and -2 for a default resource image on three named
 * properties. A small form exposes its text box as Value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace Janus.Windows.Schedule.Design
{
	#region ScheduleDesignerPage

	/// <summary>
	/// ToolboxItem(false) keeps this designer page out of the Visual Studio toolbox.
	/// </summary>
	[ToolboxItem(false)]		 
	class ScheduleDesignerPage : UserControl, IDesignerPage
	{		
		IContainer components = null;
		Label label5;
		ComboBox layoutComboBox;
		ImageList imageList1;
		System.Windows.Forms.ImageList treeImageList;
		Label label8;
		Panel panel1;
		Panel editorPanel;
		Splitter splitter1;
		TreeView tree;
		/// <summary>
		/// The schedule being designed; it is replaced only through IDesignerPage.Schedule, which
		/// reloads the layouts and the tree.
		/// </summary>
		Schedule schedule;
		#region Overrides
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion
		#region IDesignerPage Members
		#region Properties

		/// <summary>
		/// Assigning the same instance again does nothing; assigning a different one reloads the
		/// layout list and rebuilds the tree.
		/// </summary>
		Schedule IDesignerPage.Schedule { get { return this.schedule; }
							   set
							   {
									if (this.schedule != value)
									{
										this.schedule = value;
																			
										this.LoadSchedule();
									}
							   } }

        /// <summary>
        /// Valid when no editor is loaded or the loaded editor says so; the layout handler and the
        /// LoadedEditor setter apply the same test before dropping an editor.
        /// </summary>
        bool IDesignerPage.IsStateValid
        {
            get { return this.loadedEditor == null || this.loadedEditor.IsStateValid; }
        }

        #endregion
        #region Methods
        
		/// <summary>
		/// The handler is unhooked while the data source is rebound, because binding moves the
		/// selection and would otherwise be handled as a user picking a layout.
		/// </summary>
		private void LoadLayouts()
		{			
			this.layoutComboBox.SelectedValueChanged -= new System.EventHandler(this.layoutComboBox_SelectedValueChanged);			

			ArrayList list = new ArrayList();
			// The first row carries a null Object, so picking "(none)" sets CurrentLayout to null
			// through the handler.
			list.Add(new ComboData(null, "(none)"));
			this.AddLayouts(list,
					 this.schedule.Layouts,
					 0);
			layoutComboBox.ValueMember = "Object";
			layoutComboBox.DisplayMember = "Text";			
			layoutComboBox.DataSource = list;
			layoutComboBox.SelectedValueChanged += new System.EventHandler(this.layoutComboBox_SelectedValueChanged);
			// The handler is already rehooked here, but selecting the current layout, or index -1
			// when there is none, makes SelectedValue equal CurrentLayout, so the handler's
			// comparison leaves the schedule untouched.
			if (this.schedule.CurrentLayout != null) 
				layoutComboBox.SelectedValue = this.schedule.CurrentLayout;
			else
				layoutComboBox.SelectedIndex = -1;
		}

		/// <summary>
		/// Walks depth-first, adding each layout before its children and indenting three spaces per
		/// level. For example, a root "A" at index 0 with a child "B" at index 0 gives "[0] - 'A'"
		/// and then "   [0] - 'B'". The index is the position within the layout's own collection,
		/// not within the flat list.
		/// </summary>
		private void AddLayouts(ArrayList list, ScheduleLayoutCollection layouts, int indentSize)
		{
			foreach (ScheduleLayout layout in layouts)
			{
				list.Add(new ComboData(layout, new string(' ', indentSize * 3) + GetLayoutText(layouts.IndexOf(layout), layout)));
				AddLayouts(list, layout.ChildLayouts, indentSize + 1);
			}
		}

		private string GetLayoutText(int index, ScheduleLayout layout)
		{
			return "[" + index + "] - '" + layout.Key + "'";
		}

		private void LoadSchedule()
		{
			this.label5.Visible = true;			
			this.layoutComboBox.Visible = true;

			this.LoadLayouts();

			this.label8.Text = "Schedule Designer";
			this.ReloadTree();
		}

		/// <summary>
		/// Clearing Item first releases the current editor before the nodes are recreated.
		/// Selecting the root then raises AfterSelect, which loads an editor for the schedule
		/// itself.
		/// </summary>
		private void ReloadTree()
		{
			this.Item = null;
			this.FillTree();
			this.SelectNode(this.schedule);
		}

		private void SelectNode(Object target)
		{
			this.SelectNode(this.tree.Nodes, target);
		}

		/// <summary>
		/// Searches depth-first and compares Tag by reference, stopping at the first match.
		/// EnsureVisible expands the ancestors so the selected node can be seen.
		/// </summary>
		private bool SelectNode(TreeNodeCollection list, Object target)
		{
			foreach (TreeNode node in list)
			{
				if (node.Tag == target)
				{
					node.EnsureVisible();
					this.tree.SelectedNode = node;
					return true;
				}

				if (this.SelectNode(node.Nodes, target))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds from nothing under one root node. Setting the width to zero and back makes the
		/// tree go through a resize with the new nodes in place.
		/// </summary>
		private void FillTree()
		{
			this.tree.Nodes.Clear();
			this.tree.Nodes.Add(this.CreateNode(schedule));

			int w = this.tree.Width;
			this.tree.Width = 0;
			this.tree.Width = w;
		}

		/// <summary>
		/// Dispatches on the runtime type of obj. The Tag is set to the same object so that a
		/// selected node maps back to it in tree_AfterSelect.
		/// </summary>
		private TreeNode CreateNode(Object obj)
		{			
			TreeNode node = null;
			if (obj is Schedule)
				node = this.CreateScheduleNode((Schedule)obj);
			else if (obj is ScheduleFieldCollection)
				node = this.CreateFieldsNode((ScheduleFieldCollection)obj);
			else if (obj is ScheduleFormatConditionCollection)
				node = this.CreateFormatConditionsNode((ScheduleFormatConditionCollection)obj);
			else if (obj is ScheduleAppointmentOwnerCollection)
				node = this.CreateOwnersNode((ScheduleAppointmentOwnerCollection)obj);
			else if (obj is ScheduleFormatStyle)
				node = this.CreateFormatStyleNode((ScheduleFormatStyle)obj);
			else if (obj is ScheduleStoredFilterCollection)
				node = this.CreateStoredFiltersNode((ScheduleStoredFilterCollection)obj);
			else if (obj is WorkingHoursSchema)
				node = this.CreateWorkingHoursSchemaNode((WorkingHoursSchema)obj);
			else if (obj is ScheduleHourRangeCollection)
				node = this.CreateHourRangeNode((ScheduleHourRangeCollection)obj);
			else if (obj is WorkingHourExceptionCollection)
				node = this.CreateExceptionsNode((WorkingHourExceptionCollection)obj);
			node.Tag = obj;
			return node;
		}

		private TreeNode CreateFormatStyleNode(ScheduleFormatStyle s)
		{
			TreeNode node = new TreeNode(UITypeHelper.GetSmartDesignText(this.schedule, s), 5, 5);
			return node;
		}

		private TreeNode CreateStoredFiltersNode(ScheduleStoredFilterCollection scheduleStoredFilterCollection)
		{
			TreeNode node = new TreeNode(UITypeHelper.GetSmartDesignText(this.schedule, scheduleStoredFilterCollection), 7, 7);
			return node;
		}

		private TreeNode CreateOwnersNode(ScheduleAppointmentOwnerCollection scheduleAppointmentOwnerCollection)
		{
			TreeNode node = new TreeNode(UITypeHelper.GetSmartDesignText(this.schedule, scheduleAppointmentOwnerCollection), 6, 6);
			return node;
		}
	
		/// <summary>
		/// Each child is built through CreateNode, so its Tag points at the collection. The
		/// predefined-styles node is built directly and gets no Tag, so selecting it sets Item to
		/// null. Any exception is shown in a message box and the method returns null.
		/// </summary>
		private TreeNode CreateScheduleNode(Schedule root)
		{ 
			try
			{
				TreeNode treeNode = new TreeNode(UITypeHelper.GetSmartDesignText(root, this.schedule), 0, 0);
				treeNode.Nodes.Add(this.CreateNode(root.Fields));
				treeNode.Nodes.Add(this.CreateNode(root.FormatConditions));
				treeNode.Nodes.Add(this.CreateNode(root.Owners));
				treeNode.Nodes.Add(this.CreateNode(root.StoredFilters));
				treeNode.Nodes.Add(this.CreateNode(root.WorkingHourSchema));
				treeNode.Nodes.Add(this.CreatePredefinedStylesNode(root));
				treeNode.Expand();
				treeNode.Expand();
				return treeNode;
			}
			catch (Exception x)
			{
				MessageBox.Show(x.ToString());
				return null;
			}
		}

		/// <summary>
		/// Folder node using image 3, which tree_AfterExpand and tree_AfterCollapse swap with 4;
		/// each style below it is tagged through CreateNode.
		/// </summary>
		private TreeNode CreatePredefinedStylesNode(Schedule schedule)
		{
			TreeNode node = new TreeNode("Predefined Styles", 3, 3);
			node.Nodes.Add(this.CreateNode(schedule.AllDayAreaBackgroundStyle));
			node.Nodes.Add(this.CreateNode(schedule.AlternatingHourBackgroundStyle));
			node.Nodes.Add(this.CreateNode(schedule.AlternatingMonthDaysFormatStyle));
			node.Nodes.Add(this.CreateNode(schedule.AlternatingWorkingHourBackgroundStyle));
			node.Nodes.Add(this.CreateNode(schedule.AppointmentsFormatStyle));
			node.Nodes.Add(this.CreateNode(schedule.HeadersFormatStyle));
			node.Nodes.Add(this.CreateNode(schedule.HourBackgroundStyle));
			node.Nodes.Add(this.CreateNode(schedule.MonthDaysFormatStyle));
			node.Nodes.Add(this.CreateNode(schedule.SelectedFormatStyle));
			node.Nodes.Add(this.CreateNode(schedule.SelectedInactiveFormatStyle));
			node.Nodes.Add(this.CreateNode(schedule.WeekDaysBackgroundStyle));
			node.Nodes.Add(this.CreateNode(schedule.WorkingHourBackgroundStyle));
			return node;
		}

		/// <summary>
		/// A leaf with fixed text and no child nodes for the individual ranges.
		/// </summary>
		private TreeNode CreateHourRangeNode(ScheduleHourRangeCollection scheduleHourRangeCollection)
		{
			TreeNode node = new TreeNode("WorkingHoursRange", 8, 8);
			return node;
		}

		private TreeNode CreateExceptionsNode(WorkingHourExceptionCollection scheduleOptionsExceptionCollection)
		{
			TreeNode node = new TreeNode("Exceptions", 9, 9);
			return node;
		}

		/// <summary>
		/// The schema node and its two children are tagged through CreateNode. The Item setter
		/// loads no editor for the schema itself, but it does load one for its collections.
		/// </summary>
		private TreeNode CreateWorkingHoursSchemaNode(WorkingHoursSchema schema)
		{
			TreeNode node = new TreeNode("WorkingHoursSchema", 10, 10);
			node.Nodes.Add(this.CreateNode(schema.WorkingHoursRange));
			node.Nodes.Add(this.CreateNode(schema.Exceptions));
			return node;
		}

		private TreeNode CreateFieldsNode(ScheduleFieldCollection s)
		{
			TreeNode node = new TreeNode(UITypeHelper.GetSmartDesignText(this.schedule, s), 1, 1);
			return node;
		}

		private TreeNode CreateFormatConditionsNode(ScheduleFormatConditionCollection s)
		{
			TreeNode node = new TreeNode(UITypeHelper.GetSmartDesignText(this.schedule, s), 2, 2);
			return node;
		}

		/// <summary>
		/// Selection is turned into Item, and a node without a Tag yields null, which unloads the
		/// editor.
		/// </summary>
		private void tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (this.tree.SelectedNode != null)			
				this.Item = this.tree.SelectedNode.Tag;			
			else
				this.Item = null;			
		}

		object item = null;
		/// <summary>
		/// Picks the editor by the item's type: null or WorkingHoursSchema gets none, any
		/// ICollection gets a CollectionEditor, and everything else gets a GeneralEditor. A new
		/// editor instance is created on every change.
		/// </summary>
		private object Item
		{
			get { return this.item; }
			set
			{
				if (this.item != value)
				{
					this.item = value;				

					if (this.item == null ||
						this.item is WorkingHoursSchema)
						this.LoadedEditor = null;
					else if (typeof(ICollection).IsAssignableFrom(this.item.GetType()))
						this.LoadedEditor = new CollectionEditor();
					else
						this.LoadedEditor = new GeneralEditor();

					this.RefreshEditor();
				}
			}
		}

		/// <summary>
		/// Same depth-first reference search as SelectNode, but it only returns the matching node
		/// and leaves the selection unchanged.
		/// </summary>
		private TreeNode FindNode(TreeNodeCollection treeNodeCollection, Object item)
		{
			foreach (TreeNode node in treeNodeCollection)
			{
				if (node.Tag == item)
					return node;

				TreeNode n1 = this.FindNode(node.Nodes, item);
				if (n1 != null)
					return n1;
			}
			return null;
		}

		IDesignerEditor loadedEditor;
		/// <summary>
		/// If the current editor reports invalid state, the assignment is dropped and the old
		/// editor stays loaded. Otherwise its handlers are detached and it is disposed before the
		/// new editor is docked, loaded with Item and wired to the events.
		/// </summary>
		private IDesignerEditor LoadedEditor
		{
			get { return this.loadedEditor; }
			set
			{
				if (this.loadedEditor != value)
				{
					if (this.loadedEditor != null)
					{
						if (!this.loadedEditor.IsStateValid)
							return;

						this.loadedEditor.HasChanged -= new EventHandler(editor_HasChanged);
						this.loadedEditor.StateChanged -= new EventHandler(editor_StateChanged);
						((System.Windows.Forms.Control)this.loadedEditor).Dispose();
					}

					this.loadedEditor = value;

					if (this.loadedEditor != null)
					{					
						((System.Windows.Forms.Control)this.loadedEditor).Dock = DockStyle.Fill;

						try
						{
							// The editor's icon comes from the selected node's image. The empty
							// catch absorbs failures such as having no selected node or an index
							// past the image list.
							this.loadedEditor.LoadImage(this.treeImageList.Images[this.tree.SelectedNode.ImageIndex]);
						}
						catch
						{
						}					

						this.loadedEditor.LoadItem(this.Item);
						this.loadedEditor.HasChanged += new EventHandler(this.editor_HasChanged);
						this.loadedEditor.StateChanged += new EventHandler(this.editor_StateChanged);					
					}

					this.RefreshEditor();
				}
			}
		}

		/// <summary>
		/// Reloads Item into the loaded editor and places it, filling the editor panel; with no
		/// editor loaded it does nothing.
		/// </summary>
		private void RefreshEditor()
		{
			if (this.loadedEditor != null)
			{				
				((System.Windows.Forms.Control)this.loadedEditor).Dock = DockStyle.Fill;
				this.loadedEditor.LoadItem(this.Item);
				this.editorPanel.Controls.Add((System.Windows.Forms.Control)this.loadedEditor);
			}
		}

		/// <summary>
		/// The editor reports a change to its item, so the item is loaded into it again.
		/// </summary>
		private void editor_HasChanged(object sender, EventArgs e)
		{
			this.RefreshEditor();
		}

		/// <summary>
		/// The editor's change may alter node texts or children, so the tree is rebuilt. The same
		/// object is then reselected by reference, and the schedule root is selected if that object
		/// is no longer in the tree.
		/// </summary>
		private void editor_StateChanged(object sender, EventArgs e)
		{
			object str = this.item;
			this.Item = null;
			this.FillTree();
			this.SelectNode(str);
			if (this.item == null)
				this.SelectNode(this.schedule);
		}
		
		/// <summary>
		/// SelectedValue is null for the "(none)" row, so the comparison also covers switching to
		/// or from no layout. An invalid editor blocks the switch.
		/// </summary>
		private void layoutComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			if (this.schedule.CurrentLayout != (ScheduleLayout)this.layoutComboBox.SelectedValue)
			{
				if (this.loadedEditor != null)
					if (!this.LoadedEditor.IsStateValid)
						return;

				// The editor is released before the old layout is saved and replaced, so the
				// rebuilt tree for the new layout starts with no editor attached.
				this.LoadedEditor = null;

				// if ther is a current layout, firstly we save it before changing
				if (this.schedule.CurrentLayout != null)
					this.schedule.CurrentLayout.Update();

				this.schedule.CurrentLayout = (ScheduleLayout)this.layoutComboBox.SelectedValue;				
				this.ReloadTree();
			}
		}

		/// <summary>
		/// Only nodes showing image 3 or 4, the predefined-styles folder, toggle.
		/// SelectedImageIndex is set as well so the node keeps that image while it is selected.
		/// </summary>
		private void tree_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			if (e.Node.ImageIndex == 4)
			{
				e.Node.ImageIndex = 3;
				e.Node.SelectedImageIndex = 3;
			}
		}

		private void tree_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if (e.Node.ImageIndex == 3)
			{
				e.Node.ImageIndex = 4;
				e.Node.SelectedImageIndex = 4;
			}
		}

		/// <summary>
		/// The StateChanged handlers are kept in the control's Events list under this private
		/// static key.
		/// </summary>
		private static readonly object IsStateValidChanged = new Object();
		event EventHandler IDesignerPage.StateChanged { add { this.Events.AddHandler(IsStateValidChanged, value); }
											 remove { this.Events.RemoveHandler(IsStateValidChanged,value); } }

		#endregion
		#endregion
	}

	#endregion
	#region ImageIndexConverter

	/// <summary>
	/// Turns an int image index into display text. -1 becomes "(none)", and -2 becomes "(Default)"
	/// for the three named properties and an empty string for any other. Any other value becomes
	/// "Image[n]", so 3 gives "Image[3]".
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class ImageIndexConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if (type == typeof(string))			
				return true;
			
			return base.CanConvertTo(context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if ((int)value == -1)			
				return "(none)";

			if ((int)value == -2)
			{				
				if (context.PropertyDescriptor.Name == "RecurrenceImageIndex")
					return "(Default)";
				
				if (context.PropertyDescriptor.Name == "ReminderImageIndex")
					return "(Default)";
				
				if (context.PropertyDescriptor.Name == "RecurrenceExceptionImageIndex")
					return "(Default)";

				return "";
			}

			return "Image[" + (int)value + "]";
		}
	}

	#endregion
	#region ImageIndexEditor

	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class ImageIndexEditor : UITypeEditor
	{
		/// <summary>
		/// The schedule's info image list, stored while filling the list so that DrawCompletionItem
		/// can paint the rows.
		/// </summary>
		ImageList imageList;
		/// <summary>
		/// The image drawn for the "(Default)" row with value -2; it is only offered when EditValue
		/// found one for the property.
		/// </summary>
		Image defaultImage;
		/// <summary>
		/// The editor service, kept in a field so the MouseUp handler can close the drop-down.
		/// </summary>
		IWindowsFormsEditorService win;

		#region CompletionList

		/// <summary>
		/// Rows are owner-drawn and four pixels taller than the font. The rows are an optional
		/// "(Default)" (-2), then "(none)" (-1), then one row per image. For example, with a
		/// default image, imageIndex 1 and three images, the rows are (Default), (none), Image[0],
		/// Image[1], Image[2], and row 3 is selected.
		/// </summary>
		private void FillCompletionList(Schedule schedule, int imageIndex, Image defaultImage, ListBox listBox)
		{
			listBox.DrawItem += new DrawItemEventHandler(this.DrawCompletionItem);
			listBox.DrawMode = DrawMode.OwnerDrawFixed;
			listBox.ItemHeight = (int)listBox.Font.GetHeight() + 4;

			int selIndex = -1;

			this.defaultImage = defaultImage;
			imageList = schedule.ScheduleInfoImageList;
			listBox.DisplayMember = "Text";

			if (defaultImage != null) 			
				listBox.Items.Add(new ComboData(-2, "(Default)"));			

			listBox.Items.Add(new ComboData(-1, "(none)"));
			if (imageIndex == -1)
				selIndex = listBox.Items.Count - 1;

			if (imageList != null)
			{
				for (int i = 0; i < imageList.Images.Count; i++)
				{					
					listBox.Items.Add(new ComboData(i, "Image[" + i + "]"));
					// Selection is recorded for -1 and a real image index; -2 or an index past
					// the list fall back to the first row, which is "(Default)" when offered, else
					// "(none)".
					if (i == imageIndex)
						selIndex = listBox.Items.Count - 1;
				}
			}

			if (selIndex == -1)
				listBox.SelectedIndex = 0;
			else
				listBox.SelectedIndex = selIndex;

			listBox.BorderStyle = BorderStyle.None;
		}

		#endregion
		#region UITypeEditor

		/// <summary>
		/// Only a Schedule instance gets the drop-down; any other instance returns the value
		/// unchanged. The default image is taken from ResourcesImageList positions 2, 4 or 3
		/// according to the property name. DropDownControl blocks until the list closes, and the
		/// selected row's Object becomes the result, so closing without a click returns the
		/// preselected row.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{				
				win = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (win != null)
				{
					Schedule schedule = null;
					if (context.Instance is Schedule)					
						schedule = (Schedule)context.Instance;					
					else			
					{						
						return value;
					}

					ListBox opList = new ListBox();
					opList.MouseUp += new MouseEventHandler(this.endCompletionList_MouseUp);

					Image defImg = null;
					if (context.PropertyDescriptor.Name == "RecurrenceImageIndex")					
						defImg = schedule.ResourcesImageList[2];


					if (context.PropertyDescriptor.Name == "ReminderImageIndex")
						defImg = schedule.ResourcesImageList[4];
					
					if (context.PropertyDescriptor.Name == "RecurrenceExceptionImageIndex")
						defImg = schedule.ResourcesImageList[3];

					this.FillCompletionList(schedule, (int)value, defImg, opList);

					win.DropDownControl(opList);

					value = ((ComboData)(opList.SelectedItem)).Object;
				}
			}

			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}

		private void endCompletionList_MouseUp(Object sender, MouseEventArgs e)
		{
			if (win != null)
				win.CloseDropDown();
		}

		/// <summary>
		/// Painting is claimed only for Schedule instances, since PaintValue casts the instance to
		/// Schedule.
		/// </summary>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance is Schedule)
				return true;

			return false;
		}

		/// <summary>
		/// Clears the bounds, then draws the image when the index is inside the list. For -2 it
		/// draws the same default resource image that EditValue uses for that property, and for -1
		/// it leaves the box blank.
		/// </summary>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Context != null && e.Context.Instance != null)
			{
				Schedule schedule = (Schedule)e.Context.Instance;

				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);

				int iconIndex = (int)e.Value;
				ImageList il = schedule.ScheduleInfoImageList;
				if (il != null && iconIndex >= 0 && iconIndex < il.Images.Count)				
					e.Graphics.DrawImage(il.Images[iconIndex], e.Bounds, 0, 0, il.ImageSize.Width, il.ImageSize.Height, GraphicsUnit.Pixel);			

				if (iconIndex == -2)
				{
					Image img = null;

					if (e.Context.PropertyDescriptor.Name == "RecurrenceImageIndex")
						img = schedule.ResourcesImageList[2];
					
					if (e.Context.PropertyDescriptor.Name == "ReminderImageIndex")
						img = schedule.ResourcesImageList[4];
					
					if (e.Context.PropertyDescriptor.Name == "RecurrenceExceptionImageIndex")
						img = schedule.ResourcesImageList[3];

					if (img != null)					
						e.Graphics.DrawImage(img, e.Bounds, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);					
				}
			}
		}

		/// <summary>
		/// Draws an 18-pixel framed box inset by one pixel at the left. For -2 it scales a 16 by 16
		/// region of defaultImage into the box. The label follows to the right, left-aligned,
		/// vertically centred and without wrapping.
		/// </summary>
		private void DrawImageItem(Graphics graphics, Rectangle bounds, int iconIndex, Color foreColor, ImageList source)
		{	
			Rectangle rectBmpItem = new Rectangle(bounds.Left + 1, bounds.Top + 1,
												  18, bounds.Height - 2);
			rectBmpItem = UITypeHelper.DrawFrame(graphics, SystemPens.WindowFrame, rectBmpItem);
			graphics.FillRectangle(SystemBrushes.Window, rectBmpItem);

			string text = "";
			if (iconIndex == -2)
			{
				graphics.DrawImage(defaultImage, rectBmpItem, 0, 0, 16, 16, GraphicsUnit.Pixel);
				text = "(default)";
			}
			else if (iconIndex == -1)
			{
				text = "(none)";
			}
			else
			{
				graphics.DrawImage(source.Images[iconIndex], rectBmpItem, 0, 0, source.ImageSize.Width, source.ImageSize.Height, GraphicsUnit.Pixel);						
				text = "Image[" + iconIndex + "]";
			}

			if (text.Length > 0)
			{
				Font fnt = new Font("Tahoma", 8);
				rectBmpItem = new Rectangle(rectBmpItem.Right + 1, bounds.Top,
							 bounds.Width - rectBmpItem.Width - 2, bounds.Height);
				StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				Brush txtBrush = new SolidBrush(foreColor);
				graphics.DrawString(text, fnt, txtBrush, rectBmpItem, format);
				txtBrush.Dispose();
				txtBrush = null;
				fnt.Dispose();
			}
		}

		/// <summary>
		/// An index of -1 means there is no item to draw, so only the background is painted. Each
		/// row's Object holds a boxed int.
		/// </summary>
		private void DrawCompletionItem(Object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			if (e.Index != -1)
			{
				ComboData item = (ComboData)((ListBox)sender).Items[e.Index];
				int iconIndex = (int)item.Object;

				this.DrawImageItem(e.Graphics, e.Bounds, iconIndex, e.ForeColor, imageList);
			}
		}

		#endregion
	}

	#endregion

    /// <summary>
    /// A form with one text box that is read and written through Value; both click handlers do
    /// nothing but close the form.
    /// </summary>
    internal class TextInputForm : Form
    {
        private TextBox valueTextBox;
        private Label label27;
        private Button bitmapButton2;
        private Button bitmapButton1;
        public string Value
        {
            get
            {
                return this.valueTextBox.Text;
            }
            set
            {
                this.valueTextBox.Text = value;
            }
        }
        private void bitmapButton2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
