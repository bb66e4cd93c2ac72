// Stand-in for the scroll interface of an outside UI framework (namespace Crestron) that no package registry serves:
// the members 067's IPortListBox uses, working on the list box's own top row.
using System;
using System.Windows.Forms;

namespace Crestron
{
	public delegate void ScrollEventHandlerExpanded(object sender, ScrollEventArgsExpanded e);

	/// <summary>A scroll message as an event: which bar and what kind of move.</summary>
	public class ScrollEventArgsExpanded : ScrollEventArgs
	{
		public ScrollEventArgsExpanded(ScrollEventType type, int newValue, ScrollOrientation orientation)
			: base(type, newValue, orientation)
		{
		}
	}

	/// <summary>A control that reports its scrolling and lets its scroll position be read and set.</summary>
	public interface IScrollExposed
	{
		event ScrollEventHandlerExpanded ScrollExpanded;
		double ScrollBarPercentOfMaxHorizontal { get; set; }
		double ScrollBarPercentOfMaxVertical { get; set; }
	}

	public static class HostUtility
	{
		public const int WM_HSCROLL = 0x0114;
		public const int WM_VSCROLL = 0x0115;
	}

	/// <summary>Scroll positions in percent (0 to 100) of the list's last top row.</summary>
	public static class ScrollUtility
	{
		public static ScrollEventArgsExpanded GetNewScrollEventArgsExpanded(Message m)
		{
			int wParam = m.WParam.ToInt32();
			ScrollOrientation orientation = m.Msg == HostUtility.WM_HSCROLL ? ScrollOrientation.HorizontalScroll : ScrollOrientation.VerticalScroll;
			return new ScrollEventArgsExpanded((ScrollEventType)(wParam & 0xFFFF), (wParam >> 16) & 0xFFFF, orientation);
		}

		public static double GetScrollBarPercentOfMaxHorizontal(IntPtr handle)
		{
			return 0;
		}

		public static void SetScrollBarPercentOfMaxHorizontal(IntPtr handle, double percent)
		{
		}

		public static double GetScrollBarPercentOfMaxVertical(IntPtr handle)
		{
			ListBox list = Control.FromHandle(handle) as ListBox;
			if (list == null || list.Items.Count < 2)
				return 0;
			return list.TopIndex * 100.0 / (list.Items.Count - 1);
		}

		public static void SetScrollBarPercentOfMaxVertical(IntPtr handle, double percent)
		{
			ListBox list = Control.FromHandle(handle) as ListBox;
			if (list != null && list.Items.Count > 0)
				list.TopIndex = (int)Math.Round(Math.Max(0, Math.Min(100, percent)) * (list.Items.Count - 1) / 100);
		}
	}
}
