/*
 * Bit flags for design-item properties; All (0x3f) ORs all six single-bit values together.
 */
using System;

namespace Janus.Windows.Schedule.Design
{
    [Flags]
    internal enum DesignItemFlags
    {
        None = 0,
        Text = 1,
        Image = 2,
        Tag = 4,
        Enabled = 8,
        Visible = 0x10,
        Checked = 0x20,
        All = 0x3f
    }
}
