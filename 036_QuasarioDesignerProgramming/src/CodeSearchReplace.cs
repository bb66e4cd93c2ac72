/*
 * Implements a find-and-replace dialog that swaps the device used by code items in a
 * CodeItemsControl tree. The search list offers the keys of the search table. Choosing one fills
 * the replace list with keys of the replace table that have the same proxy type. Find Next walks
 * the parent's m_itemlist from m_CurrentSelected, wraps around, and ends a cycle when it comes
 * back to m_FirstSelected. A replacement adds a new code item with the new device through the
 * controller, moves the old item's children under it, removes the old item and rewrites the
 * tracked ids. Each CodeItemModified event restarts a short timer whose tick reruns Find Next.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Quasario.Client;

using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Programming
{
	/// <summary>
	/// Summary description for CodeSearchReplace.
	/// </summary>
	public class CodeSearchReplace : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.Button buttonReplace;
		private System.Windows.Forms.Button buttonReplaceAll;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.ComboBox cb_search;
		private System.Windows.Forms.ComboBox cb_replace;
		private CodeItemsControl m_parent = null;
		/// <summary>
		/// Maps each display name offered in cb_search to its SystemItem; m_replace plays the same
		/// role for cb_replace.
		/// </summary>
		private Hashtable m_search = null;
		private Hashtable m_replace = null;
		/// <summary>
		/// Code item ids that index m_parent.m_items. m_FirstSelected is where a search cycle
		/// begins and ends, and m_CurrentSelected is the last match. do_replace rewrites both when
		/// it replaces the item they name.
		/// </summary>
		int m_FirstSelected, m_CurrentSelected;
		private System.Windows.Forms.Timer FindNextTimer;
		private System.ComponentModel.IContainer components;

		public CodeSearchReplace(CodeItemsControl ci, Hashtable s, Hashtable r)
		{
			m_parent = ci;
			m_search = s;
			m_replace = r;

			// Dispose removes this handler again.
			m_parent.CodeItemModified += new CodeItemModifiedEventHandler(OnCodeItemModified);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                // A new delegate with the same target and method removes the one added in the
                // constructor, so the parent control stops calling into this disposed form.
                m_parent.CodeItemModified -= new CodeItemModifiedEventHandler(OnCodeItemModified);

                if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeSearchReplace));
			this.buttonSearch = new System.Windows.Forms.Button();
			this.buttonReplace = new System.Windows.Forms.Button();
			this.buttonReplaceAll = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.cb_search = new System.Windows.Forms.ComboBox();
			this.cb_replace = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.FindNextTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// buttonSearch
			// 
			this.buttonSearch.Enabled = false;
			this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSearch.Location = new System.Drawing.Point(480, 14);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(104, 23);
			this.buttonSearch.TabIndex = 0;
			this.buttonSearch.Text = "Find Next";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// buttonReplace
			// 
			this.buttonReplace.Enabled = false;
			this.buttonReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonReplace.Location = new System.Drawing.Point(480, 46);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(104, 23);
			this.buttonReplace.TabIndex = 1;
			this.buttonReplace.Text = "Replace";
			this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
			// 
			// buttonReplaceAll
			// 
			this.buttonReplaceAll.Enabled = false;
			this.buttonReplaceAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonReplaceAll.Location = new System.Drawing.Point(480, 78);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new System.Drawing.Size(104, 23);
			this.buttonReplaceAll.TabIndex = 2;
			this.buttonReplaceAll.Text = "Replace All";
			this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonClose.Location = new System.Drawing.Point(480, 118);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(104, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.button4_Click);
			// 
			// cb_search
			// 
			this.cb_search.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_search.Location = new System.Drawing.Point(120, 16);
			this.cb_search.Name = "cb_search";
			this.cb_search.Size = new System.Drawing.Size(344, 21);
			this.cb_search.TabIndex = 4;
			this.cb_search.SelectedIndexChanged += new System.EventHandler(this.cb_search_SelectedIndexChanged);
			// 
			// cb_replace
			// 
			this.cb_replace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_replace.Enabled = false;
			this.cb_replace.Location = new System.Drawing.Point(120, 48);
			this.cb_replace.Name = "cb_replace";
			this.cb_replace.Size = new System.Drawing.Size(344, 21);
			this.cb_replace.TabIndex = 5;
			this.cb_replace.SelectedIndexChanged += new System.EventHandler(this.cb_replace_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 24);
			this.label1.TabIndex = 6;
			this.label1.Text = "Find what:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 24);
			this.label2.TabIndex = 7;
			this.label2.Text = "Replace with:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FindNextTimer
			// 
			this.FindNextTimer.Tick += new System.EventHandler(this.FindNextTimer_Tick);
			// 
			// CodeSearchReplace
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(597, 153);
			this.Controls.Add(this.cb_replace);
			this.Controls.Add(this.cb_search);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonReplaceAll);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.buttonSearch);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CodeSearchReplace";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find and Replace";
			this.Load += new System.EventHandler(this.CodeSearchReplace_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void button4_Click(object sender, System.EventArgs e)
		{
			// Also runs on Escape, since buttonClose is the form's CancelButton.
			Close();
		}
		private void CodeSearchReplace_Load(object sender, System.EventArgs e)
		{
			cb_search.Items.Clear();
			cb_replace.Items.Clear();

			foreach (DictionaryEntry de in m_search)
			{
				cb_search.Items.Add(de.Key);
			}

			bool fSelected = false;
			// Both ids default to the first entry of m_itemlist, so the list must not be empty.
			// They are overwritten if the parent's selected node is found in the list.
			m_FirstSelected = (int)m_parent.m_itemlist[0];
			m_CurrentSelected = (int)m_parent.m_itemlist[0];

			for (int i = 0; i < m_parent.m_itemlist.Count && !fSelected; i++)
			{
				TreeNode tn = m_parent.m_items[m_parent.m_itemlist[i]] as TreeNode;
				if (tn != null && tn == m_parent.SelectedNode)
				{
					fSelected = true;
					m_FirstSelected = (int)m_parent.m_itemlist[i];
					m_CurrentSelected = (int)m_parent.m_itemlist[i];
					tn = m_parent.m_items[m_parent.m_itemlist[i]] as TreeNode;
					if (tn != null)
					{
						CodeItem ci = tn.Tag as CodeItem;
						// Only device IDs below 100000 are resolved through the item manager;
						// findNext and isMatch apply the same limit.
						if (ci.DeviceID < 100000)
						{
							SystemItem si = C4System.Instance.ItemManager.ItemFromID(ci.DeviceID);
							if (si != null)
							{
								string n = m_parent.FullDeviceName(si);
								// IndexOf yields -1 when the full name is not a key of the search
								// table. The list is then left without a selection, and Find Next
								// stays disabled.
								cb_search.SelectedIndex = cb_search.Items.IndexOf(n);
							}
						}
					}
				}
			}
		}

		private void cb_search_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cb_search.SelectedIndex <= -1)
				return;

			buttonSearch.Enabled = true;
			cb_replace.Enabled = true;
			cb_replace.Items.Clear();
			string searchname = cb_search.Items[cb_search.SelectedIndex].ToString();
			string searchprt = m_parent.ProxyType(m_search[searchname] as SystemItem);

			foreach (DictionaryEntry de in m_replace)
			{
				// Only replacements with the same proxy type as the searched item are listed,
				// which is the same test do_replace applies before it changes anything.
				if (m_parent.ProxyType(m_replace[de.Key] as SystemItem) == searchprt)
					cb_replace.Items.Add(de.Key);
			}

			// Refilling the list drops any earlier replacement choice, so both replace buttons
			// wait for a new one.
			buttonReplace.Enabled = false;
			buttonReplaceAll.Enabled = false;
		}

		private TreeNode findNext(string searchname)
		{
			bool fFound = false;
			int searchattempts = 0;
			int i = 0;

			// After this loop i is one past the position of m_CurrentSelected, because the
			// increment runs before the !fFound test ends the loop. The scan therefore starts with
			// the next item.
			for (; i < m_parent.m_itemlist.Count && !fFound; i++)
			{
				if ((int)m_parent.m_itemlist[i] == m_CurrentSelected)
					fFound = true;
			}

			if (fFound == false)
				return null;

			// Scans forward and wraps to 0 at the end. With m_itemlist [10, 20, 30] and current
			// 20, the order is 30, 10, 20, so the current item is found again if it is the only
			// match. The search gives up after the third wrap.
			do
			{
				if (i < m_parent.m_itemlist.Count)
				{
					TreeNode tn = m_parent.m_items[m_parent.m_itemlist[i]] as TreeNode;
					if (tn != null)
					{
						CodeItem ci = tn.Tag as CodeItem;
						if (ci.DeviceID < 100000)
						{
							SystemItem si = C4System.Instance.ItemManager.ItemFromID(ci.DeviceID);
							if (si != null)
							{
								string n = m_parent.FullDeviceName(si);
								if (n == searchname)
								{
									// Selecting the node in the parent and recording its id makes
									// the next call continue after this match.
									m_parent.SelectedNode = tn;
									m_CurrentSelected = (int)m_parent.m_itemlist[i];
									return tn;
								}
							}
						}
					}
				}
				i++;
				if (i >= m_parent.m_itemlist.Count)
				{
					i = 0;
					searchattempts++;
					if (searchattempts > 2)
						break;
				}
			}while (true);

			return null;
		}

		/// <summary>
		/// True when the step's device full name equals searchname, using the same test as findNext.
		/// </summary>
		private bool isMatch(TreeNode tn, string searchname)
		{
			if (tn == null)
				return false;
			CodeItem ci = tn.Tag as CodeItem;
			if (ci.DeviceID >= 100000)
				return false;
			SystemItem si = C4System.Instance.ItemManager.ItemFromID(ci.DeviceID);
			return si != null && m_parent.FullDeviceName(si) == searchname;
		}

		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			if (cb_search.SelectedIndex <= -1)
				return;

			string s = cb_search.Items[cb_search.SelectedIndex].ToString();
			// The key is turned into the device's full name, because findNext compares against
			// FullDeviceName of each step.
			string n = m_parent.FullDeviceName(m_search[s] as SystemItem);

			TreeNode tn = findNext(n);

			// A null result, or landing on the starting node, means the cycle is complete, so the
			// selection goes back to m_FirstSelected.
			if (tn == null || m_parent.m_items[m_FirstSelected] as TreeNode == tn)
			{
				m_CurrentSelected = m_FirstSelected;
				tn = m_parent.m_items[m_FirstSelected] as TreeNode;
				m_parent.SelectedNode = tn;
			}
		}

		/// <summary>
		/// Depth-first search of ci's descendants, not ci itself. Each child is tested before its
		/// own subtree, and the first hit ends the walk; the result is null when no id matches.
		/// </summary>
		private CodeItem idFind(CodeItem ci, int idSearch)
		{
			CodeItem result = null;
			foreach (CodeItem sub_ci in ci.CodeItems)
			{
				if (sub_ci.ID == idSearch)
				{
					result = sub_ci;
					break;
				}
				if (sub_ci.CodeItems.Count > 0)
				{
					CodeItem n = idFind (sub_ci, idSearch);
					if (n != null)
					{
						result = n;
						break;
					}
				}

			}
			return result;
		}

		private CodeItem GetRealCodeItem(CodeItem ci)
		{
			// Fetches the event's code item tree from CodeItemManager and returns the instance
			// inside it that has the same ID as ci.
			SystemItem callingDevice = C4System.Instance.ItemManager.ItemFromID(ci.EventSource);
			CodeItem parent = C4System.Instance.CodeItemManager.GetCodeItems(callingDevice, ci.EventID);
			return this.idFind(parent, ci.ID);
		}

		private bool do_replace(CodeItem original, SystemItem replace)
		{
			SystemItem si = C4System.Instance.ItemManager.ItemFromID(original.DeviceID);
			CodeItem parent = GetRealCodeItem(original);
			string sitype = m_parent.ProxyType(si);
			string gotype = m_parent.ProxyType(replace);

			// If the types differ, nothing is changed and false is returned.
			if (sitype == gotype)
			{
				string type = parent.Type.ToString();
				int deviceid = replace.ID;
				string desc = parent.Description;
				string data = parent.XmlData;
				int moveto = parent.Parent.ID;

				// Maps the item's Type to the controller's CodeItemType values; anything other
				// than Conditional or Loop becomes a command.
				CodeItemType citype = CodeItemType.kCodeItemCommand;
				if (parent.Type == CodeItemType.Conditional)
					citype = CodeItemType.kCodeItemConditional;
				if (parent.Type == CodeItemType.Loop)
					citype = CodeItemType.kCodeItemLoop;

				int id = parent.ID;

				// Creates the new item with the same type, description and XML data but the new
				// device id, under the same parent (moveto). The old item's id is passed as well.
				int newid = C4System.Instance.Controller.AddCodeItem (parent.EventSource, 
																		   parent.EventID, 
																		   moveto,
																		   id,
																		   citype, 
																		   deviceid,
																		   desc,
																		   data);

				// Swaps the old id for the new one in m_itemlist so findNext can still locate the
				// current position. For example, [5, 8, 12] with current 8 and newid 40 becomes
				// [5, 40, 12].
				for (int i = 0; i < m_parent.m_itemlist.Count; i++)
				{
					if ((int)m_parent.m_itemlist[i] == m_CurrentSelected)
						m_parent.m_itemlist[i] = newid;
				}
				if (m_FirstSelected == m_CurrentSelected)
					m_FirstSelected = newid;
				m_CurrentSelected = newid;

				// Children are moved under the new item before the old item is removed.
				foreach (CodeItem subci in parent.CodeItems)
				{
					C4System.Instance.Controller.MoveCodeItem (parent.EventSource,
																   parent.EventID,
																   subci.ID,
																   newid,
																   0);
				}
				
				C4System.Instance.CodeItemManager.RemoveCodeItem(parent);
				return true;
			}
			return false;
		}

		private void buttonReplace_Click(object sender, System.EventArgs e)
		{
			// All controls stay disabled unless a failure re-enables them or another match exists.
			buttonSearch.Enabled = false;
			buttonReplace.Enabled = false;
			buttonReplaceAll.Enabled = false;
			cb_search.Enabled = false;
			cb_replace.Enabled = false;

			if (cb_replace.SelectedIndex > -1)
			{
				string search_name = cb_search.Items[cb_search.SelectedIndex].ToString();
				string replace_name = cb_replace.Items[cb_replace.SelectedIndex].ToString();

				if (search_name == replace_name)
					return;

				SystemItem si = m_replace[replace_name] as SystemItem;
				TreeNode tn = m_parent.m_items[m_CurrentSelected] as TreeNode;
				// The current node is replaced if it still matches; otherwise the next match is
				// found first.
				if (!isMatch(tn, search_name))
					tn = findNext(search_name);
				if (tn != null)
				{
					CodeItem ci = tn.Tag as CodeItem;
					if (!do_replace(ci, si))
					{
						MessageBox.Show(this, "Cannot replace code item since the target differs in type.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						buttonSearch.Enabled = true;
						buttonReplace.Enabled = true;
						buttonReplaceAll.Enabled = true;
						cb_search.Enabled = true;
						cb_replace.Enabled = true;
					}

					// Moves on to the next match. After a successful replace the buttons return
					// only when a match exists, and both lists stay disabled.
					tn = findNext(search_name);
					if (tn != null)
					{
						buttonSearch.Enabled = true;
						buttonReplace.Enabled = true;
						buttonReplaceAll.Enabled = true;
					}
				}
			}
		}

		private void buttonReplaceAll_Click(object sender, System.EventArgs e)
		{
			int count = 0;
			CodeItem ciFirst = null;
			bool fFound = false;

			if (cb_search.SelectedIndex < 0 || cb_replace.SelectedIndex < 0)
				return;

			string search_name = cb_search.Items[cb_search.SelectedIndex].ToString();
			string replace_name = cb_replace.Items[cb_replace.SelectedIndex].ToString();

			if (search_name == replace_name)
				return;

			buttonSearch.Enabled = false;
			buttonReplace.Enabled = false;
			buttonReplaceAll.Enabled = false;
			cb_search.Enabled = false;
			cb_replace.Enabled = false;

			string searchname = m_parent.FullDeviceName(m_search[search_name] as SystemItem);
			SystemItem si = m_replace[replace_name] as SystemItem;

			// The first replacement is the current step itself when it matches, so it is included
			// even though findNext would skip past it.
			TreeNode tn = m_parent.m_items[m_CurrentSelected] as TreeNode;
			if (isMatch(tn, searchname))
				ciFirst = tn.Tag as CodeItem;
			
			// Each pass replaces the pending match and then fetches the next one. The loop ends
			// when findNext returns null or comes back to the starting node, whose id do_replace
			// keeps up to date.
			do
			{
				if (ciFirst != null)
				{
					if (do_replace(ciFirst, si))
						count++;
				}

				tn = this.findNext(searchname);
				if (tn == null || m_parent.m_items[m_FirstSelected] as TreeNode == tn)
				{
					fFound = true;
				}
				else
				{
					ciFirst = tn.Tag as CodeItem;
				}
			}while (!fFound);

			// A nonzero count leaves the controls disabled; they are re-enabled only when nothing
			// was replaced.
			if (count > 0)
			{
				MessageBox.Show(this, "Replaced " + count + " code items.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				buttonSearch.Enabled = true;
				buttonReplace.Enabled = true;
				buttonReplaceAll.Enabled = true;
				cb_search.Enabled = true;
				cb_replace.Enabled = true;
				
				MessageBox.Show(this, "Failed to replace any code items.", Application.ProductName, MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void OnCodeItemModified(CodeItem item)
		{
			// Each change restarts the 50 ms countdown. A burst of modifications, such as the add,
			// moves and remove in do_replace, therefore yields a single tick after it ends.
			FindNextTimer.Stop();
			FindNextTimer.Enabled = false;
			FindNextTimer.Interval = 50;
			FindNextTimer.Enabled = true;
			FindNextTimer.Start();
		}

		private void FindNextTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes the tick run once; Find Next then reselects a node in the
			// parent's updated tree.
			FindNextTimer.Enabled = false;
			FindNextTimer.Stop();
			buttonSearch_Click(this, null);
		}

		private void cb_replace_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Replace and Replace All are usable only while a replacement is chosen.
			if (cb_replace.SelectedIndex > -1)
			{
				buttonReplace.Enabled = true;
				buttonReplaceAll.Enabled = true;
			}
			else
			{
				buttonReplace.Enabled = false;
				buttonReplaceAll.Enabled = false;
			}
		}
	}
}
