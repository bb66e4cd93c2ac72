/*
 * Owner-draws main menu items using colours and a font from Globals. A hovered item gets a
 * white-to-CheckBoxColor vertical gradient, a selected item gets a MenuBgColor-to-MenuDarkColor2
 * gradient, and any other item is filled flat with MainColor. The text is then drawn centred over
 * the background. The shared StringFormat is built once in the static constructor.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Quasario.Designer.Controls
{
    public class MainMenuItemDrawing
    {
        public static StringFormat stringFormat;

        static MainMenuItemDrawing()
        {
            stringFormat = new StringFormat();
            // HotkeyPrefix.Show turns an & in the menu text into an underlined access key instead
            // of printing the & itself.
            stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;
        }

        public static void DrawMenuItem(DrawItemEventArgs e, MenuItem mi)
        {
            // HotLight is tested first, so an item that is both hot and selected is drawn as
            // hovered.
            if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight)
            {
                DrawHoverRect(e, mi);
            }
            else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                DrawSelectionRect(e, mi);
            }
            else
            {
                // DrawRectangle paints one pixel past the rectangle's height, so Height - 1 keeps
                // the bottom edge of the outline inside the item bounds.
                Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 1);
            	e.Graphics.FillRectangle(new SolidBrush(Globals.MainColor), r);
            	e.Graphics.DrawRectangle(new Pen(Globals.MainColor), r);
            }

            e.Graphics.DrawString(mi.Text, Globals.menuFont, new SolidBrush(Globals.TextColor), e.Bounds, MainMenuItemDrawing.stringFormat);
        }
        
        private static void DrawHoverRect(DrawItemEventArgs e, MenuItem mi)
        {
            Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y+1, e.Bounds.Width, e.Bounds.Height-2);
            // An angle of 90 degrees runs the gradient from top to bottom. The rectangle is inset
            // by one pixel at the top and two at the bottom, so the black outline stays within the
            // item.
            Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.White, Globals.CheckBoxColor, 90F, false);
            e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(new Pen(Color.Black), r);
        }

        private static void DrawSelectionRect(DrawItemEventArgs e, MenuItem mi)
        {
            Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y+1, e.Bounds.Width, e.Bounds.Height-2);
            Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(r, Globals.MenuBgColor, Globals.MenuDarkColor2, 90F, false);
            e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(new Pen(Color.Black), r);
        }


    }
}
