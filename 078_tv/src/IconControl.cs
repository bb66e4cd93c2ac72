using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace tv
{
	/// <summary>
	/// The television as the Design view shows it: its name and whether it is on. A double-click
	/// opens its remote.
	/// </summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Left, 48)
		{
			m_driver = driver;
			labelState.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			m_driver.PowerChanged += new EventHandlerPowerChanged(UpdateState);
			UpdateState();
		}

		protected override string StateText
		{
			get { return m_driver.PowerState ? "On" : "Off"; }
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(UpdateState);
			}
			base.Dispose(disposing);
		}
	}
}
