/*
 * Holds a shared static set of fonts, colours and brushes for painting headers and panes. The
 * static constructor fixes the fonts and band heights, then calls CalcColors with default colours.
 * CalcColors disposes every existing brush and rebuilds all of them from four supplied colours, so
 * colours can be switched at run time. The properties hand out the shared brush objects
 * themselves, so a brush fetched before a later CalcColors call is disposed and must be read
 * again.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
    public class Scheme
    {

        // static variables
        private static Brush m_headerTextBrush;
        private static Brush m_headerDarkBrush;
        private static Brush m_headerLightBrush;
        private static Brush m_paneDarkBrush;
        private static Brush m_paneLightBrush;
        private static Brush m_headerBrush;
        private static Brush m_subHeaderBrush;
        private static Brush m_subHeaderTextBrush;
        private static Brush m_selectedSubHeaderTabBrush;

        private static Color m_headerLightColor;
        private static Color m_headerDarkColor;
        private static Color m_paneLightColor;
        private static Color m_paneDarkColor;

        public static readonly Font HeaderLargeFont;
        public static readonly Font HeaderSmallFont;
        public static readonly Font HeaderTabFont;
        public static readonly Font SubHeaderFont;
		
        public static readonly int SubHeaderHeight;
        public static readonly int HeaderHeight;

        static Scheme()
        {
            HeaderLargeFont = new Font("Arial", 12, FontStyle.Bold);
            HeaderSmallFont = new Font("Arial", 12, FontStyle.Regular);
            HeaderTabFont = new Font("Arial", 10, FontStyle.Regular);

            SubHeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
            // The heights are assigned before CalcColors because the gradient brushes take their
            // rectangle heights from them. If CalcColors ran earlier, those heights would still be
            // zero.
            SubHeaderHeight = 23;
            HeaderHeight = 23;

            // The arguments are, in order: header light, header dark, sub-header light and
            // sub-header dark; the last two become PaneLightColor and PaneDarkColor.
            CalcColors(Color.FromArgb(89,135,214), Color.FromArgb(0,45,150),Color.FromArgb(203,225,252),Color.FromArgb(125,165,224));
		}
		
		/// <summary>
		/// The null checks let the first call, from the static constructor, run while no brushes
		/// exist yet. Later calls free the old brushes before replacing them.
		/// </summary>
		public static void CalcColors(Color headerLight, Color headerDark, Color subHeaderLight, Color subHeaderDark)
		{	
			if (m_headerTextBrush != null)
				m_headerTextBrush.Dispose();
				
			if (m_headerDarkBrush != null)
				m_headerDarkBrush.Dispose();

			if (m_headerLightBrush != null)
				m_headerLightBrush.Dispose();

			if (m_paneDarkBrush != null)
				m_paneDarkBrush.Dispose();

			if (m_paneLightBrush != null)
				m_paneLightBrush.Dispose();

			if (m_headerBrush != null)
				m_headerBrush.Dispose();

			if (m_subHeaderBrush != null)
				m_subHeaderBrush.Dispose();

			if (m_subHeaderTextBrush != null)
				m_subHeaderTextBrush.Dispose();

			if (m_selectedSubHeaderTabBrush != null)
				m_selectedSubHeaderTabBrush.Dispose();

			// The colour fields are set before any brush is created, because the brushes read the
			// colours back through the properties.
			m_headerLightColor = headerLight;
            m_headerDarkColor = headerDark;
            m_paneLightColor = subHeaderLight;
            m_paneDarkColor = subHeaderDark;

            m_headerTextBrush = new SolidBrush(HeaderTextColor);
            m_headerDarkBrush = new SolidBrush(HeaderDarkColor);
            m_headerLightBrush = new SolidBrush(HeaderLightColor);
            m_paneDarkBrush = new SolidBrush(PaneDarkColor);
            m_paneLightBrush = new SolidBrush(PaneLightColor);

            m_subHeaderTextBrush = new SolidBrush(SubHeaderTextColor);
 
            // Vertical mode puts the light colour at the top and the dark colour at the bottom of
            // a band SubHeaderHeight tall. The brush's default tiling repeats this gradient when
            // it fills a taller area.
            m_subHeaderBrush = new LinearGradientBrush(
                new Rectangle(0,0,10,SubHeaderHeight), 
                PaneLightColor,PaneDarkColor, LinearGradientMode.Vertical);

            m_headerBrush = new LinearGradientBrush(
                new Rectangle(0, 0, 10, HeaderHeight),
                HeaderLightColor, HeaderDarkColor, LinearGradientMode.Vertical); 

            // ControlPaint.LightLight yields a much lighter tint of the pane light colour for the
            // selected sub-header tab.
            m_selectedSubHeaderTabBrush = new SolidBrush(ControlPaint.LightLight(PaneLightColor));
        }

        public static Color HeaderLightColor
        {
            get { return m_headerLightColor;  }
        }
        public static Color HeaderDarkColor
        {
            get { return m_headerDarkColor;  }
        }
        /// <summary>
        /// The text colours are fixed and do not change when CalcColors is called.
        /// </summary>
        public static Color HeaderTextColor
        {
            get { return Color.White; }
        }
        public static Color SubHeaderTextColor
        {
            get { return Color.Black; }
        }
        public static Color PaneLightColor
        {
            get { return m_paneLightColor; }
        }
        public static Color PaneDarkColor
        {
            get { return m_paneDarkColor; }
        }
        /// <summary>
        /// The border follows the header dark colour, so it changes with each CalcColors call.
        /// </summary>
        public static Color BorderColor
        {
            get { return m_headerDarkColor; }
        }
        public static Brush HeaderTextBrush
        {
        	get{return m_headerTextBrush ;}
        }
        public static Brush HeaderDarkBrush
        {
        	get{return m_headerDarkBrush;}
        }
        public static Brush HeaderLightBrush
        {
        	get{return m_headerLightBrush;}
        }
        public static Brush PaneDarkBrush
        {
        	get{return m_paneDarkBrush;}
        }
        public static Brush PaneLightBrush
        {
        	get{return m_paneLightBrush ;}
        }
        public static Brush SubHeaderBrush
        {
        	get{return m_subHeaderBrush ;}
        }
        public static Brush SubHeaderTextBrush
        {
        	get{return m_subHeaderTextBrush ;}
        }
        public static Brush HeaderBrush
        {
            get{return m_headerBrush ;}
        }
        public static Brush SelectedSubHeaderTabBrush
        {
            get{return m_selectedSubHeaderTabBrush;}
        }
    }
}
