/*
 * Lets the designer move the panel and host child controls, but resize it only sideways, since its
 * height comes from the scheme.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quasario.Designer.Controls
{
    class GradientPanelDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
            }
        }
    }
}
