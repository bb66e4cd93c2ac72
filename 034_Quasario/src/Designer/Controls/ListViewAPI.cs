using System;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// List and redraw helpers, in managed code so they also run where there is no user32.
	/// </summary>
	public class ListViewAPI
	{
		public const int LVM_ENABLEGROUPVIEW = 0x1000 + 157;

		/// <summary>
		/// Stops (false) or restarts (true) the updating of a control; calls nest like BeginUpdate.
		/// </summary>
		public static void SetRedraw(Control control, bool redraw)
		{
			ListView list = control as ListView;
			TreeView tree = control as TreeView;
			if (list != null)
			{
				if (redraw) list.EndUpdate(); else list.BeginUpdate();
			}
			else if (tree != null)
			{
				if (redraw) tree.EndUpdate(); else tree.BeginUpdate();
			}
			else if (redraw)
			{
				control.ResumeLayout(true);
				control.Refresh();
			}
			else
			{
				control.SuspendLayout();
			}
		}

		/// <summary>
		/// Answers the list view messages the callers send; LVM_ENABLEGROUPVIEW turns the groups on or off.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref int lParam)
		{
			ListView list = Control.FromHandle(hWnd) as ListView;
			if (list == null || msg != LVM_ENABLEGROUPVIEW)
				return 0;
			list.ShowGroups = (wParam != 0);
			return 1;
		}

		public static void AddListViewGroup(ListView list, string text, int id)
		{
			list.Groups.Add(id.ToString(), text);
		}

		public static void ClearListViewGroup(ListView list)
		{
			list.Groups.Clear();
		}

		public static void AddItemToGroup(ListView list, int index, int id)
		{
			list.Items[index].Group = list.Groups[id.ToString()];
		}
	}
}
