/*
 * Registers the Programming designer view. Initialize creates an events panel as navigation and a
 * programming panel as the client area, and forwards the events panel's EventSourceChanged to the
 * programming panel. It also loads 24- and 16-pixel icons from embedded resources. The class
 * publishes shared CompareOperation instances for the condition editors and keeps the last
 * constructed view in a static Instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces ;

namespace Quasario.Designer.Programming
{
	public class ProgrammingView : DesignerView
	{
		[Flags]
		public enum InitializeFlags
		{
			None          = 0,
			HideVariables = 1,
			HideLoops     = 2,
		}
		
		/// <summary>
		/// Equality is shown as "=" in the drop-down but written to the XML as "==".
		/// </summary>
		public static CompareOperation CompareEqual              		= new CompareOperation( "="  , "EQUAL TO"					, "=="  );
		public static CompareOperation CompareNotEqual					= new CompareOperation( "!=" , "NOT EQUAL TO"				, "!="  );
		public static CompareOperation CompareLessThan					= new CompareOperation( "<"  , "LESS THAN"					, "<"   );
		public static CompareOperation CompareLessThanEqual				= new CompareOperation( "<=" , "LESS THAN OR EQUAL TO"		, "<="  );
		public static CompareOperation CompareGreaterThan				= new CompareOperation( ">"  , "GREATER THAN"				, ">"   );
		public static CompareOperation CompareGreaterThanEqual			= new CompareOperation( ">=" , "GREATER THAN OR EQUAL TO"	, ">="  );


		internal static ProgrammingView Instance
		{
			get { return m_this; }
		}

		public ProgrammingView()
		{
			Name = "Programming";
			// Instance returns the most recently constructed view and is null until one exists.
			m_this = this;
		}

		public override void Initialize(int flags)
		{
			// The int is cast directly, so bit 1 means HideVariables and bit 2 means HideLoops.
			InitFlags = (InitializeFlags)flags;

			m_eventsPanel = new EventsPanel();
			m_programmingPanel = new ProgrammingPanel();

			m_eventsPanel.EventSourceChanged += new EventSourceChangedHandler(OnEventSourceChanged);

			NavControl = m_eventsPanel;
			ClientControl = m_programmingPanel;

			System.IO.Stream largeStream = GetType().Assembly.GetManifestResourceStream( "Quasario.Designer.Programming.programming_24.png" );
			// GDI+ needs the source stream for the whole lifetime of a Bitmap built from it. The
			// image is therefore copied into a new Bitmap before the source and stream are
			// released.
			Bitmap largeSource = new Bitmap( largeStream );
			LargeImage = new Bitmap( largeSource );
			largeSource.Dispose();
			largeStream.Close();

			System.IO.Stream smallStream = GetType().Assembly.GetManifestResourceStream( "Quasario.Designer.Programming.programming_16.png" );
			Bitmap smallSource = new Bitmap( smallStream );
			SmallImage = new Bitmap( smallSource );
			smallSource.Dispose();
			smallStream.Close();
		}


		private void OnEventSourceChanged(SystemItem item, int eventID, string description)
		{
			m_programmingPanel.OnEventSourceChanged(item, eventID, description);
		}


		private static ProgrammingView m_this;
		private EventsPanel m_eventsPanel;
		private ProgrammingPanel m_programmingPanel;
		public InitializeFlags InitFlags = InitializeFlags.None;
	}
}
