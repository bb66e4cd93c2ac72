/*
 * Models tab pages as components held in a TabPageList, which raises one parameterless Changed
 * event when pages are added, inserted, removed or cleared, and when a page's visibility, text or
 * control changes. Each page keeps a reference back to its list, set by Add and Insert, and uses
 * it to report its own changes. Listeners learn nothing about what changed and must read the list
 * again, for example through VisibleCount or LastVisibleTab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Quasario.Designer.Controls
{
	public class TabPageList : System.Collections.CollectionBase
	{
		#region Event Handling
		//
		// The Changed delegate and event declaration.
		//
		public delegate void TabPageListChangedEventHandler();
		/// <summary>
		/// Internal, so only code in this assembly can subscribe.
		/// </summary>
		internal event TabPageListChangedEventHandler Changed;

		// Call this method to fire the changed event
		internal void TabChanged(TabPage tab)
		{
			if(Changed != null)
			{
				Changed();
			}
		}
		#endregion

		public int VisibleCount 
		{
			get
			{
				int count = 0;
				foreach (TabPage tp in List)
				{
					if (tp.Visible)
						count++;
				}
				return count;
			}
		}

		public TabPage LastVisibleTab
		{
			get
			{
				// Walks backward so the first visible page found is the last one: with
				// visibilities true, false, true, false it returns index 2, and it returns null
				// when no page is visible.
				for (int i = List.Count - 1; i >= 0; i--)
				{
					TabPage tp = this[i];
					if (tp.Visible)
						return tp;
				}
				return null;
			}
		}

		public TabPage Add(TabPage value)
		{
			List.Add(value);
			value.TabPageList = this;
			if(Changed != null)
			{
				Changed();
			}
			return value;
		}

		public void AddRange(TabPage[] values)
		{
			foreach (TabPage value in values)
			{
				Add(value);
			}
		}

		public void Remove(TabPage value)
		{
			// List.Remove also calls OnRemoveComplete, so each removal raises Changed twice.
			List.Remove(value);
			if(Changed != null)
			{
				Changed();
			}
		}

		public void Insert(int index, TabPage value)
		{
			List.Insert(index, value);
			value.TabPageList = this;
			if(Changed != null)
			{
				Changed();
			}
		}

		public bool Contains(TabPage value)
		{
			return List.Contains(value);
		}

		public TabPage this[int index]
		{
			get
			{
				return List[index] as TabPage;
			}
		}

		public TabPage this[string text]
		{
			get
			{
				// Returns the first page whose Text matches exactly, or null when none does.
				foreach (TabPage tp in List)
				{
					if (tp.Text == text)
						return tp;
				}
				return null;
			}
		}

		public int IndexOf(TabPage value)
		{
			return List.IndexOf(value);
		}

		protected override void OnClearComplete()
		{
			TabChanged(null);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			TabChanged(value as TabPage);
		}
	}
    
	public class TabPage : System.ComponentModel.Component
	{
        internal System.Drawing.Rectangle Bounds = System.Drawing.Rectangle.Empty;

		public TabPage()
			: this("Tab", null)
		{
		}

		public TabPage(string text)
			: this(text, null)
		{
		}

		public TabPage(string text, Control control)
		{
			// TabPageList is still null here, so setting the properties in the constructor raises
			// no event.
			Text = text;
			Control = control;
			m_visible = true;
		}

		public bool Visible
		{
			get { return m_visible; }
			set 
			{ 
				// Only a real change notifies, while Text and Control notify on every set, even to
				// the same value.
				if (m_visible != value)
				{
					m_visible = value;
					if (TabPageList != null)
						TabPageList.TabChanged(this);
				}
			}
		}

		public string Text
		{
			get { return m_text; }
			set 
			{ 
				m_text = value;
				if (TabPageList != null)
					TabPageList.TabChanged(this);
			}
		}

		public Control Control
		{
			get { return m_control; }
			set 
			{ 
				m_control = value;
				// Docked to Fill so the control takes the whole area its host gives the page.
				if (m_control != null)
					m_control.Dock = DockStyle.Fill;
				if (TabPageList != null)
					TabPageList.TabChanged(this);
			}
		}

		string m_text;
		Control m_control;
		bool m_visible;
		/// <summary>
		/// Set by TabPageList.Add and Insert.
		/// </summary>
		internal TabPageList TabPageList;
	}

}
