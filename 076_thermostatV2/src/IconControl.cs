using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace thermostatV2
{
	/// <summary>
	/// The thermostat as the Design view shows it: its name and current temperature. A double-click
	/// opens its controls.
	/// </summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Left, 64)
		{
			m_driver = driver;
			labelState.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			m_driver.UpdateDisplay += new UpdateDisplayHandler(UpdateState);
			m_driver.QueryThermostatInfo(false);
			UpdateState();
		}

		protected override string StateText
		{
			get { return m_driver.CurrentTemperatureStr; }
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				m_driver.UpdateDisplay -= new UpdateDisplayHandler(UpdateState);
			}
			base.Dispose(disposing);
		}
	}
}
