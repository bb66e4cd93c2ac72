using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace blindV2
{
	/// <summary>
	/// The blinds as the Design view shows them: their name and whether they are open. A
	/// double-click opens their controls.
	/// </summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Left, 56)
		{
			m_driver = driver;
			m_driver.PositionChanged += new EventHandlerPositionChanged(UpdateState);
			m_driver.EnsureInitialized();
			UpdateState();
		}

		protected override string StateText
		{
			get { return m_driver.IsOpen ? "Open" : "Closed"; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PositionChanged -= new EventHandlerPositionChanged(UpdateState);
			}
			base.Dispose(disposing);
		}
	}
}
