/*
 * Paints classic and Office 2003 style buttons and header cells with GDI+, drawing the background
 * and borders first and then any image and text. The private a(g, rect, enabled, pressed,
 * visualStyle, style) paints the frame and returns the inner area, and each public drawing
 * overload lays out the image and text inside that area. The pens and the fore brush are built on
 * first request from the color fields, then reused until d() disposes them. The brush factories
 * return new brushes that the caller must dispose. The static a() picks a color from the current
 * Windows theme.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
namespace Janus.Windows.Schedule
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class ButtonPainter
    {
        #region field members

        /// <summary>
        /// Color fields are read when pens, brushes and gradients are built; a cached pen or brush
        /// keeps the color it was built with until d() clears it.
        /// </summary>
        internal Color controlColor;
        internal Color backColor;
        internal Color shadowColor;
        internal Color lightColor;
        internal Color darkColor;
        internal Color foreColor;
        internal Color hotColor;
        internal Color borderColor;
        internal Color checkedBackColor;
        internal Color selectedBackColor;
        internal Color office2003BorderColor;
        internal Color office2003LightColor;
        internal Color office2003GradientStart;
        internal Color office2003GradientEnd;
        internal Color tickAsRadioColor;
        /// <summary>
        /// The cached pens and the brush start as null, are created by their accessor methods on
        /// first call, and are disposed and reset to null by d().
        /// </summary>
        private Pen darkBorderPen;
        private Pen shadowPen;
        private Pen lightPen;
        private Pen shadowPen2;
        private Pen shadowPen3;
        private Brush foreBrush;
        private Image glyphImage;
        private Image hotGlyphImage;
        private Color headerGradientStart;
        private Color headerGradientEnd;
        internal Color headerLineColor;
   
        #endregion

        #region Methods

        #region Static methods
        /// <summary>
        /// Gets the color of the scroller.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1516", Justification = "Review")]
        public static Color a()
        {
            // Opens the BUTTON theme class with no window handle and reads a theme system color;
            // the handle is closed before any return so that every path releases it.
            IntPtr hTheme = Janusae.OpenThemeData(IntPtr.Zero, "BUTTON");
            int i = Janusae.GetThemeSysColor(hTheme, 13);
            Color color = ColorTranslator.FromOle(i);
            Janusae.CloseThemeData(ref hTheme);
            // Only these three exact RGB values get a substitute color: for example, (49,106,197)
            // returns (123,164,224). Any other value, including one that differs in a single
            // channel, falls through to SystemColors.ControlDark.
            if (color.R == (byte)49 && color.G == (byte)106 && color.B == (byte)197) // Blue for the default blue theme
                return Color.FromArgb(123,164,224);
            else if (color.R == (byte)147 && color.G == (byte)160 && color.B == (byte)112) // Green for the default green theme
                return Color.FromArgb(181, 196, 143);
            else if (color.R == (byte)178 && color.G == (byte)180 && color.B == (byte)191) // Silver for the default Silver theme
                return Color.FromArgb(165, 164, 189);

            else
            return SystemColors.ControlDark; 
        }
     

        #endregion

        #region Public methods

        /// <summary>
        /// Disposes every cached pen and the fore brush and resets each field to null, so calling
        /// it again is harmless and a later accessor call builds a fresh object from the current
        /// colors.
        /// </summary>
        public void d() // Dispose
        {

            if (this.darkBorderPen != null)
            {
                this.darkBorderPen.Dispose();
                this.darkBorderPen = null;
            }

            if (this.shadowPen != null)
            {
                this.shadowPen.Dispose();
                this.shadowPen = null;
            }

            if (this.shadowPen2 != null)
            {
                this.shadowPen2.Dispose();
                this.shadowPen2 = null;
            }

            if (this.foreBrush != null)
            {
                this.foreBrush.Dispose();
                this.foreBrush = null;
            }

            if (this.lightPen != null)
            {
                this.lightPen.Dispose();
                this.lightPen = null;
            }

            if (this.shadowPen3 != null)
            {
                this.shadowPen3.Dispose();
                this.shadowPen3 = null;
            }

        }

        [SuppressMessage("Microsoft.Maintainability", "CA1516", Justification = "Review")]
        public Brush a(Rectangle rect, float f)
        {
            // LinearGradientBrush throws for a rectangle with zero width or height, so empty or
            // negative sizes get a solid backColor brush. The caller owns the returned brush
            // either way.
            if (rect.Width > 0 && rect.Height > 0)
                return new LinearGradientBrush(rect, this.lightColor, this.backColor, f);
            return new SolidBrush(this.backColor);
        }

        /// <summary>
        /// Creates the background brush of a pressed button.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1516", Justification = "Review")]
        public Brush a(Rectangle rect)
        {
            // Builds the same two colors as the unpressed brush but in reverse order, backColor at
            // the top and lightColor at the bottom. The same zero-size fallback to a solid brush
            // applies.
            if (rect.Width > 0 && rect.Height > 0)
                return new LinearGradientBrush(rect, this.backColor, this.lightColor, 90F);
            return new SolidBrush(this.backColor);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1516", Justification = "Review")]
        public Brush b(Rectangle rect)
        {
            // The gradient starts at the color Janusm.a returns for backColor and darkColor with
            // 0.5f and ends at darkColor. The fallback for an empty rectangle is backColor, not
            // darkColor.
            if (rect.Width > 0 && rect.Height > 0)
                return new LinearGradientBrush(rect, Janusm.a(this.backColor, this.darkColor, 0.5f), this.darkColor, 90F);
            return new SolidBrush(this.backColor);
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Gets the darkBorderPen.
        /// </summary>
        /// <value>The darkBorderPen.</value>
        public Pen f()
        {
            // Built from borderColor only on the first call; later calls return the same Pen
            // instance, which the caller must not dispose.
            if (this.darkBorderPen == null)
            {
                this.darkBorderPen = new Pen(this.borderColor);
            }
            return this.darkBorderPen;
        }

        /// <summary>
        /// Gets the shadowPen.
        /// </summary>
        /// <value>The shadowPen.</value>
        public Pen c()
        {
            if (this.shadowPen == null)
            {
                // The shadow pen color comes from Janusm.a(backColor, shadowColor, 0.75f). It is
                // the pen used for bottom and right edges in every non-Office2003 frame.
                this.shadowPen = new Pen(Janusm.a(this.backColor, this.shadowColor, 0.75f));
            }
            return this.shadowPen;
        }

        /// <summary>
        /// Gets the lightPen.
        /// </summary>
        public Pen g()
        {
            if (this.lightPen == null)
            {
                this.lightPen = new Pen(this.lightColor);
            }
            return this.lightPen;
        }

        /// <summary>
        /// Gets the shadowPen2.
        /// </summary>
        /// <value>The shadowPen2.</value>
        public Pen b()
        {
            if (this.shadowPen2 == null)
            {
                // Inner bottom and right line of the disabled frame; its color comes from
                // Janusm.a(darkColor, backColor, 0.35f).
                this.shadowPen2 = new Pen(Janusm.a(this.darkColor, this.backColor, 0.35f));
            }
            return this.shadowPen2;
        }

        /// <summary>
        /// Gets the shadowPen3.
        /// </summary>
        /// <value>The shadowPen3.</value>
        public Pen e()
        {
            if (this.shadowPen3 == null)
            {
                // Innermost bottom and right line of the disabled frame; same call as the previous
                // pen but with 0.1f.
                this.shadowPen3 = new Pen(Janusm.a(this.darkColor, this.backColor, 0.1f));
            }
            return this.shadowPen3;
        }

        /// <summary>
        /// Gets the foreground brush.
        /// </summary>
        public Brush h()
        {
            if (this.foreBrush == null)
            {
                // Cached solid brush of foreColor; the painter owns it, so callers must not
                // dispose it.
                this.foreBrush = new SolidBrush(this.foreColor);
            }
            return this.foreBrush;
        }

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Draws the image centered in the rectangle, replacing black with the given color.
        /// </summary>
        public void a(Graphics g, Image image, Rectangle rect, Color color)
        {
            // Pixels that are exactly Color.Black are replaced with the given color when drawn.
            // Other dark shades are left as they are.
            ImageAttributes imageAttributes = new ImageAttributes();
            ColorMap colorMap = new ColorMap();
            colorMap.NewColor = color;
            colorMap.OldColor = Color.Black;
            ColorMap[] colorMaps = new ColorMap[] { colorMap };
            imageAttributes.SetRemapTable(colorMaps);
            // Centers the image at its natural size: a 100x20 rect at (0,0) with a 16x16 image
            // gives a destination of (42,2,16,16). An image larger than the rect gets a negative
            // offset and spills past its edges.
            Rectangle destImageRect = new Rectangle(rect.Left + (rect.Width - image.Width) / 2,
                                                    rect.Top + (rect.Height - image.Height) / 2,
                                                    image.Width,
                                                    image.Height);

            g.DrawImage(image, destImageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
            // ImageAttributes is disposed here; an exception thrown by DrawImage would skip this
            // call.
            imageAttributes.Dispose();
            imageAttributes = null;
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="rect">The rect.</param>
        /// <param name="font">The font.</param>
        /// <param name="text">The text.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        /// <param name="format">The format.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="image">The image.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes"), 
            SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public void a(Graphics g, Rectangle rect, Font font, string text, bool enabled, bool pressed, StringFormat format, Brush brush, Image image, bool fillGradient, VisualStyle visualStyle, Janusat style)
        {
            // Forwards to the full overload with drawTextTransparent set to true, so text is drawn
            // whenever it, the brush and the remaining width allow.
            this.a(g, rect, font, text, enabled, pressed, format, true, brush, image, fillGradient, visualStyle, style);
        }

        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Only used by GridEX designer code")]
        public int a(Graphics g, Rectangle rect, Font font, string text, bool enabled, bool pressed, StringFormat format, Brush brush, Image image, Rectangle imageRect, Rectangle textRect, VisualStyle visualStyle, Janusat style)
        {
            // Paints the frame first so the image and text land on top of it. The returned inner
            // rectangle replaces rect, but layout here uses the caller's imageRect and textRect.
            rect = a(g, rect ,enabled, pressed, visualStyle, style);

            #region Image and Text

            if (image != null)
            {
                // The image is drawn at imageRect's location at its own size; imageRect's size
                // does not scale it.
                g.DrawImageUnscaled(image, imageRect);

                // Text begins 5 pixels right of the image. With imageRect.Left 10 and a 16-pixel
                // image, textRect.X becomes 31 and textRect.Width shrinks by 31.
                textRect.X = imageRect.Left + image.Width + 5;
                textRect.Width -= imageRect.Left + image.Width + 5;
            }

            // Text is skipped when it is null or empty, when there is no brush, or when the image
            // leaves no width for it.
            if (text != null && text.Length > 0 && brush != null && textRect.Width > 0)
            {
                g.DrawString(text, font, brush, textRect, format);
            }

            // Returns the x coordinate where text starts: the shifted value when an image is
            // present, otherwise the caller's original textRect.X.
            return textRect.X;

            #endregion
        }
        

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="rect">The rect.</param>
        /// <param name="font">The font.</param>
        /// <param name="text">The text.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        /// <param name="format">The format.</param>
        /// <param name="drawTextTransparent">if set to <c>true</c> the text is drawn.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="image">The image.</param>
        /// <param name="fillGradient">if set to <c>true</c> the header gradient is painted.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes"),
            SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public void a(Graphics g, Rectangle rect, Font font, string text, bool enabled, bool pressed, StringFormat format, bool drawTextTransparent, Brush brush, Image image, bool fillGradient, VisualStyle visualStyle, Janusat style)
        {
            // rect becomes the inner area left after the frame, so the header fill, image and text
            // all stay inside the borders.
            rect = a(g, rect, enabled, pressed, visualStyle, style);

            #region Image and Text

            if (fillGradient)
            {
                LinearGradientBrush gradientBrush;

                // The brush rectangle is one pixel taller than the filled rectangle, so every
                // filled row lies inside the gradient's span rather than on its edge. The height
                // is restored before filling.
                Rectangle gradientRect = rect;
                gradientRect.Height += 1;
                gradientBrush = new LinearGradientBrush
                    (gradientRect, this.headerGradientStart, this.headerGradientEnd, 90);
                gradientRect.Height--;

                g.FillRectangle(gradientBrush, gradientRect);
                
                gradientBrush.Dispose();
                gradientBrush = null;

                using (Pen pen = new Pen(this.headerLineColor))
                {
                    // A one-pixel line in headerLineColor is drawn along the bottom row of the
                    // filled area, over the last gradient row.
                    g.DrawLine(pen, gradientRect.Left, gradientRect.Bottom - 1, gradientRect.Right - 1, gradientRect.Bottom - 1);
                }
            }

            if (image != null)
            {
                // The image keeps rect's top before centering; with a 20-pixel rect and a 16-pixel
                // image, the y offset is (20-16)/2 = 2.
                Rectangle imageRect = rect;
                imageRect.Width = image.Width;

                imageRect.X += 4;
                imageRect.Y += (rect.Height - image.Height) / 2;

               g.DrawImageUnscaled(image,imageRect);

                // The image sits 4 pixels in from the left edge, and text starts 6 pixels past the
                // image width from the original left. For example, from rect.X 0, a 16-pixel image
                // covers 4 to 20 and text starts at 22.
                rect.X += imageRect.Width + 6;
                rect.Width -= (imageRect.Width + 6);
                // This changes the caller's StringFormat, so the near alignment stays on that
                // object after this call.
                format.Alignment = StringAlignment.Near;
            }

           
            // drawTextTransparent acts as an on/off switch for text. Text also needs a brush,
            // non-empty content and positive remaining width.
            if (drawTextTransparent && brush != null && text != null && text.Length > 0 && rect.Width > 0)
            {
                g.DrawString(text, font, brush, rect, format);
            }
            #endregion
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Paints the background and borders of the button and returns the area left for its content.
        /// </summary>
        private Rectangle a(Graphics g, Rectangle rect, bool enabled, bool pressed, VisualStyle visualStyle, Janusat style)
        {
            Brush brush;
            // In the Office 2003 style the rectangle is filled with a vertical gradient and
            // decorated only on the sides selected by the Janusat flags. The rectangle is returned
            // without any inset.
            if (visualStyle == VisualStyle.Office2003)
            {
                // The gradient brush is built one pixel taller than the area it fills, then the
                // height is restored before filling.
                rect.Height += 1;
                brush = new LinearGradientBrush(rect, this.office2003GradientStart, this.office2003GradientEnd, 90F);
                rect.Height -= 1;
                g.FillRectangle(brush, rect);

                Pen borderPen = new Pen(this.office2003BorderColor);
                // Janusat.b draws a highlight on the left edge inset 4 pixels at each end, and
                // Janusat.c draws a highlight along the top.
                if ((style & Janusat.b) != 0)
                    g.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Top + 4, rect.Left, rect.Bottom - 4);
                if ((style & Janusat.c) != 0)
                    g.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                // Janusat.e draws a border along the bottom row, and Janusat.d draws one on the
                // right column running from 3 pixels below the top to 5 above the bottom.
                if ((style & Janusat.e) != 0)
                    g.DrawLine(borderPen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                if ((style & Janusat.d) != 0)
                    g.DrawLine(borderPen, rect.Right - 1, rect.Top + 3, rect.Right - 1, rect.Bottom - 5);

                borderPen.Dispose();
                brush.Dispose();
                return rect;
            }

            // The pressed state uses the reversed gradient; the brush is created here and disposed
            // right after filling.
            brush = pressed ? this.a(rect) : this.a(rect, 90F);
            g.FillRectangle(brush, rect);
            brush.Dispose();

            // Pressed wins over enabled: only the bottom and right shadow lines are drawn, and the
            // content shrinks 2 pixels on every side. For example, (0,0,100,20) becomes
            // (2,2,96,16).
            if (pressed)
            {
                g.DrawLine(this.c(), rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(this.c(), rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                rect.Inflate(-2, -2);
            }
            else if (enabled)
            {
                // The edge gradient spans one row above rect and one row taller, so the top line
                // is drawn inside the gradient's range.
                Rectangle edgeRect = new Rectangle(rect.X, rect.Y - 1, rect.Width, rect.Height + 1);
                using (Brush edgeBrush = new LinearGradientBrush(edgeRect, Janusm.a(this.lightColor, this.hotColor, 0.5f), Janusm.a(Color.Red, this.hotColor, 0.35f), 90F))
                using (Pen edgePen = new Pen(edgeBrush))
                {
                    g.DrawLine(edgePen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                    g.DrawLine(edgePen, rect.Left, rect.Bottom - 1, rect.Left, rect.Top);
                    g.DrawLine(this.c(), rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    g.DrawLine(this.c(), rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

                    // After the outer lines, the frame steps in one pixel and draws a second ring.
                    // It then trims one pixel from the right and bottom for a third ring.
                    rect.Inflate(-1, -1);
                    g.DrawLine(edgePen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    g.DrawLine(edgePen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

                    rect.Width -= 1;
                    rect.Height -= 1;
                    g.DrawLine(edgePen, rect.Left, rect.Top, rect.Right - 2, rect.Top);
                    g.DrawLine(edgePen, rect.Left, rect.Bottom - 1, rect.Left, rect.Top + 1);
                    g.DrawLine(edgePen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    g.DrawLine(edgePen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                }
                // The enabled result for (0,0,100,20) is (1,1,96,16): the 1-pixel inflate, then
                // two more 1-pixel trims of width and height.
                rect.Width -= 1;
                rect.Height -= 1;
            }
            else
            {
                // Disabled and not pressed: light top and left lines, then three shadow pens of
                // decreasing depth on the bottom and right. The shrink steps match the enabled
                // path, also giving (1,1,96,16) for (0,0,100,20).
                g.DrawLine(this.g(), rect.Left, rect.Bottom - 1, rect.Left, rect.Top);
                g.DrawLine(this.g(), rect.Left, rect.Top, rect.Right - 1, rect.Top);
                g.DrawLine(this.c(), rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(this.c(), rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

                rect.Inflate(-1, -1);
                g.DrawLine(this.b(), rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(this.b(), rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

                rect.Width -= 1;
                rect.Height -= 1;
                g.DrawLine(this.e(), rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(this.e(), rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

                rect.Width -= 1;
                rect.Height -= 1;
            }
            return rect;
        }

        #endregion

        #endregion
    }
}
