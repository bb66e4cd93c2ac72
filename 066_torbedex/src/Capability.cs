/*
 * Declares an internal enum of two capability values, has_button_list as zero and has_display_type
 * as one.
 */
namespace torbedex {
    using System.Windows.Forms;
    using Quasario;
    using Quasario.Common;
    using Quasario.Designer;
    using Quasario.Designer.Interfaces;
    #pragma warning disable 1591
    internal enum Capability {
        
        has_button_list = 0,
        
        has_display_type = 1,
    }
}
