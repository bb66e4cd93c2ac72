/*
 * Checks whether the system can draw themed controls and layered windows, and draws themed button,
 * scroll bar and tree view parts through the Janusae native wrappers. Each draw call opens theme
 * data for a control class, takes the Graphics HDC, draws one part in one state, then releases the
 * HDC and closes the theme. It returns false only when the theme cannot be opened. The scroll bar
 * helpers turn disabled, pressed and hot flags into a state id, in that order of precedence, and
 * pass it to the shared scroll bar drawing method. The capability checks catch every exception and
 * return false.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows.Forms;


namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Draws parts of controls through the operating system's visual styles.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags"),
        SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"),
        SuppressMessage("Microsoft.Maintainability", "CA1509:InvalidSuppressMessageSettings"),
        SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"),
        SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode"),
        SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Review"),
        SuppressMessage("Microsoft.Maintainability", "CA1509:InvalidSuppressMessageSettings")]
    internal class VisualStyleManager
    {
        #region Nested Members: Constants
        private const int TransparentStyle = 32;
        private const int AllowNonClient = 1;
        private const int AllowControls = 2;
        private const int TopMostStyle = 8;
        private const int AllowWebContent = 4;
        private const int AppWindowStyle = 0x40000;
        #endregion

        #region Nested Members: Buttons

        /// <summary>
        /// Part and state ids passed to DrawThemeBackground for the BUTTON class; state ids are per
        /// part, so the same number means a different state in another part.
        /// </summary>
        private const string ButtonClass = "BUTTON";
        private const int PushButtonPart = 1;
        private const int CheckBoxPart = 3;
        private const int PushButtonNormal = 1;
        private const int PushButtonHot = 2;
        private const int PushButtonPressed = 3;
        private const int PushButtonDisabled = 4;
        private const int CheckBoxUncheckedNormal = 1;
        private const int CheckBoxUncheckedHot = 2;
        private const int CheckBoxUncheckedPressed = 3;
        private const int CheckBoxCheckedNormal = 5;
        private const int CheckBoxCheckedHot = 6;
        private const int CheckBoxCheckedPressed = 7;
        private const int CheckBoxMixedNormal = 9;
        private const int CheckBoxMixedHot = 10;
        private const int CheckBoxMixedPressed = 11; 
        #endregion
        
        #region Nested Members: Scroll Bars

        private const string ScrollBarClass = "SCROLLBAR";
        private const int ArrowButtonPart = 1;
        private const int ThumbButtonHorzPart = 2;
        private const int ThumbButtonVertPart = 3;
        private const int LowerTrackHorzPart = 4;
        private const int UpperTrackHorzPart = 5;
        private const int LowerTrackVertPart = 6;
        private const int UpperTrackVertPart = 7;
        private const int GripperHorzPart = 8;
        private const int GripperVertPart = 9; 
        /// <summary>
        /// Each arrow direction uses four consecutive states in the order normal, hot, pressed,
        /// disabled. The arrow helpers start from the direction's normal value and add 1, 2 or 3.
        /// </summary>
        private const int ArrowUpNormal = 1;
        private const int ArrowUpHot = 2;
        private const int ArrowUpPressed = 3;
        private const int ArrowUpDisabled = 4;
        private const int ArrowDownNormal = 5;
        private const int ArrowDownHot = 6;
        private const int ArrowDownPressed = 7;
        private const int ArrowDownDisabled = 8;
        private const int ArrowLeftNormal = 9;
        private const int ArrowLeftHot = 10;
        private const int ArrowLeftPressed = 11;
        private const int ArrowLeftDisabled = 12;
        private const int ArrowRightNormal = 13;
        private const int ArrowRightHot = 14;
        private const int ArrowRightPressed = 15;
        private const int ArrowRightDisabled = 16;
        #endregion

        #region Nested Members: Column Headers

        private const string HeaderClass = "HEADER";
        /// <summary>
        /// Part and state ids for the HEADER class.
        /// </summary>
        private const int HeaderItemPart = 1;
        private const int HeaderItemLeftPart = 2;
        private const int HeaderItemRightPart = 3;
        private const int HeaderSortArrowPart = 4;
        private const int HeaderSortedUp = 1;
        private const int HeaderSortedDown = 2;
        #endregion

        #region Nested Members: Tree View

        private const string TreeViewClass = "TREEVIEW";
        /// <summary>
        /// GlyphPart, GlyphClosed and GlyphOpened are the values the tree view glyph method passes
        /// as literals.
        /// </summary>
        private const int GlyphPart = 2;
        private const int GlyphClosed = 1;
        private const int GlyphOpened = 2;
        #endregion

        #region Nested Members: Explorer Bar

        private const string ExplorerBarClass = "EXPLORERBAR";
        private const int NormalGroupHeadPart = 8;
        private const int SpecialGroupHeadPart = 12;
        private const int NormalGroupCollapsePart = 6;
        private const int NormalGroupExpandPart = 7;
        private const int SpecialGroupCollapsePart = 10;
        private const int SpecialGroupExpandPart = 11;
        #endregion

        #region Nested Members: Combo Box

        private const string ComboBoxClass = "COMBOBOX";
        private const int DropDownButtonPart = 1; 
        #endregion

        #region Static methods
        /// <summary>
        /// Determines whether visual styles (Windows XP) are supported, and are turned on in the operating system.
        /// </summary>
        /// <returns></returns>
        public static bool d()
        {
            try
            {
                // Returns false without touching native code when the OS lacks theme support. The
                // permission demand then checks that callers may run unmanaged code before the
                // theme APIs are called.
                if (!OSFeature.Feature.IsPresent(OSFeature.Themes))
                    return false;

                SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                perm.Demand();

                return VisualStyleManager.IsThemingEnabled();
            }
            catch
            {
                // Any exception, including a failed security demand, is reported as themes being
                // unavailable.
                return false;
            }
        }

        public static bool c()
        {
            try
            {
                SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                perm.Demand();

                // Layered windows also need a screen color depth of at least 16 bits per pixel.
                // The screen DC from GetDC is released before the depth is compared.
                if (!OSFeature.Feature.IsPresent(OSFeature.LayeredWindows))
                    return false;
                IntPtr screenDC = Janusae.GetDC(IntPtr.Zero);
                // Returns false when the value read from the screen DC as bitDepth is below 16.
                IntPtr bitDepth = Janusae.GetDeviceCaps(screenDC, 12);
                int num = bitDepth.ToInt32();
                Janusae.ReleaseDC(IntPtr.Zero, screenDC);
                if (num < 16)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }


        public static bool b()
        {
            try
            {
                // Succeeds only when the unmanaged code permission demand passes; it checks
                // nothing about the OS.
                SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                perm.Demand();

                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether visual styles (Windows XP) are supported, and are turned on in the operating system.
        /// </summary>
        /// <returns></returns>
        private static bool IsThemingEnabled()
        {
            int options = Janusae.GetThemeAppProperties();

            // Requires bit 0 of the theme app properties, the same value as AllowNonClient, and
            // also that IsAppThemed reports true.
            bool isEnabled = ((options & 0x00000001) == 1);

            return (isEnabled && Janusae.IsAppThemed());
        }

        /// <summary>
        /// Draws a part of the scroll bar theme.
        /// </summary>
        public static bool a(Graphics graph, Rectangle rect, int state, int stateType)
        {
            // The stateType argument goes to DrawThemeBackground as the state, and the state
            // argument goes as the part id; the helpers below pass the part first.
            IntPtr hTheme = Janusae.OpenThemeData(IntPtr.Zero, ScrollBarClass);

            if (hTheme == IntPtr.Zero)
                return false;

            // While the HDC is held the Graphics object cannot be used for drawing, so ReleaseHdc
            // must run before any further GDI+ call on it.
            IntPtr hDC = graph.GetHdc();

            Janusae.e r = Janusae.e.a(rect);
            // The same rectangle is passed as both the bounds and the clip rectangle. The result
            // of DrawThemeBackground is ignored, so true means only that the theme opened.
            Janusae.DrawThemeBackground(hTheme, hDC, state, stateType, r, r);
            graph.ReleaseHdc(hDC);

            Janusae.CloseThemeData(ref hTheme);

            return true;
        }

        /// <summary>
        /// Draws the tree view glyph.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static bool a(Graphics graph, Rectangle rect, bool hot)
        {
            IntPtr hTheme = Janusae.OpenThemeData(IntPtr.Zero, TreeViewClass);

            if (hTheme == IntPtr.Zero)
                return false;

            IntPtr hDC = graph.GetHdc();

            Janusae.e r = Janusae.e.a(rect);

            int state;

            // hot selects state 2, otherwise 1, matching the GlyphOpened and GlyphClosed values;
            // part 2 is GlyphPart.
            if (hot)
                state = 2;
            else
                state = 1;

            Janusae.DrawThemeBackground(hTheme, hDC, 2, state, r, r);
            graph.ReleaseHdc(hDC);

            Janusae.CloseThemeData(ref hTheme);

            return true;
        }

        /// <summary>
        /// Draws a Button control.
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        /// <param name="pressed"></param>
        /// <returns></returns>
        public static bool c(Graphics graph, Rectangle rect, bool hot, bool pressed)
        {
            IntPtr hTheme = Janusae.OpenThemeData(IntPtr.Zero, ButtonClass);

            if (hTheme == IntPtr.Zero)
                return false;

            IntPtr hDC = graph.GetHdc();

            Janusae.e r = Janusae.e.a(rect);
            int state;

            // Pressed takes precedence over hot, then normal. The part passed is PushButtonPart.
            if (pressed)
                state = PushButtonPressed;
            else if (hot)
                state = PushButtonHot;
            else
                state = PushButtonNormal;
                                              
            Janusae.DrawThemeBackground(hTheme, hDC, PushButtonPart, state, r, r);
            graph.ReleaseHdc(hDC);

            Janusae.CloseThemeData(ref hTheme);

            return true;
        }

        public static bool h(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Arrow up: disabled takes precedence over pressed, and pressed over hot. Part 1 is
            // ArrowButtonPart and states 1 to 4 are the ArrowUp values.
            int state = 1;
            if (disabled)
                state = 4;
            else if (pressed)
                state = 3;
            else if (hot)
                state = 2;
            return VisualStyleManager.a(graph, rect, 1, state);
        }

        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static bool g(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Arrow down uses states 5 to 8 with the same precedence and part.
            int state = 5;
            if (disabled)
                state = 8;
            else if (pressed)
                state = 7;
            else if (hot)
                state = 6;

            return VisualStyleManager.a(graph, rect, 1, state);
        }

        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static bool b(Graphics graph, Rectangle rect, bool hot, bool pressed)
        {
            // Vertical thumb: draws part 3 (ThumbButtonVertPart) and then, only if that succeeded,
            // the gripper part 9 over it in the same state. There is no disabled state here.
            int state;
            if (pressed)
                state = 3;
            else if (hot)
                state = 2;
            else
                state = 1;
            
            bool ok = VisualStyleManager.a(graph, rect, 3, state);
            
            if (!ok)
                return false;

            return VisualStyleManager.a(graph, rect, 9, state);
        }


        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static bool f(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Part 6 is LowerTrackVertPart, with states 1 to 4 for normal, hot, pressed and
            // disabled.
            int state = 1;
            if (disabled)
                state = 4;
            else if (pressed)
                state = 3;
            else if (hot)
                state = 2;

            return VisualStyleManager.a(graph, rect, 6, state);
        }

        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static bool e(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Part 7 is UpperTrackVertPart, with the same state mapping.
            int state = 1;
            if (disabled)
                state = 4;
            else if (pressed)
                state = 3;
            else if (hot)
                state = 2;

            return VisualStyleManager.a(graph, rect, 7, state);
        }

        public static bool d(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Arrow left uses states 9 to 12 on the arrow button part.
            int state = 9;
            if (disabled)
                state = 12;
            else if (pressed)
                state = 11;
            else if (hot)
                state = 10;

            return VisualStyleManager.a(graph, rect, 1, state);
        }

        public static bool c(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Arrow right uses states 13 to 16 on the arrow button part.
            int state = 13;
            if (disabled)
                state = 16;
            else if (pressed)
                state = 15;
            else if (hot)
                state = 14;

            return VisualStyleManager.a(graph, rect, 1, state);
        }

        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static bool a(Graphics graph, Rectangle rect, bool hot, bool pressed)
        {
            // Horizontal thumb: draws part 2, then the horizontal gripper part 8 in the same state
            // if the first draw succeeded.
            int state;
            if (pressed)
                state = 3;
            else if (hot)
                state = 2;
            else
                state = 1;
            bool ok = VisualStyleManager.a(graph, rect, 2, state);

            if (!ok)
                return false;
            
            return VisualStyleManager.a(graph, rect, 8, state);
        }

        public static bool b(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Part 4 is LowerTrackHorzPart, using the usual disabled, pressed, hot precedence.
            int state = 1;
            if (disabled)
                state = 4;
            else if (pressed)
                state = 3;
            else if (hot)
                state = 2;
            return VisualStyleManager.a(graph, rect, 4, state);
        }

        public static bool a(Graphics graph, Rectangle rect, bool hot, bool pressed, bool disabled)
        {
            // Part 5 is UpperTrackHorzPart, using the same state mapping.
            int state = 1;
            if (disabled)
                state = 4;
            else if (pressed)
                state = 3;
            else if (hot)
                state = 2;
            return VisualStyleManager.a(graph, rect, 5, state);
        }
        #endregion
    }
}
