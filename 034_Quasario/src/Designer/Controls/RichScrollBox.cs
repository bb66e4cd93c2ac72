/*
 * Rich text box that scrolls to the bottom after every text change by passing WM_VSCROLL with
 * SB_BOTTOM to the default window procedure, so appended text stays in view.
 */
using System;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
    public class RichScrollBox : RichTextBox
    {
        const int WM_VSCROLL = 277;
        readonly IntPtr SB_BOTTOM = new IntPtr(7);

        public RichScrollBox()
        {
            this.TextChanged += new EventHandler(ScrollText_TextChanged);
        }

        private void ScrollText_TextChanged(object sender, EventArgs e)
        {
            Message m = Message.Create(this.Handle, WM_VSCROLL, SB_BOTTOM, IntPtr.Zero);
            this.DefWndProc(ref m);
        }

    }
}
