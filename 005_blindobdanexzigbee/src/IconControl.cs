using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace blind_obdanex_zigbee
{
	/// <summary>
	/// The shade controller as the Design view shows it: its name and the position of each port's
	/// motor, e.g. "A:50% B:0%".
	/// </summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Right, 120)
		{
			m_driver = driver;
			m_driver.PropertyChanged += new EventHandlerProperty(OnStatusChanged);
			m_driver.GetStatus();
		}

		protected override string StateText
		{
			get { return string.Format("A:{0}% B:{1}%", m_driver.m_motorPositionPct[0], m_driver.m_motorPositionPct[1]); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PropertyChanged -= new EventHandlerProperty(OnStatusChanged);
			}
			base.Dispose(disposing);
		}

		private void OnStatusChanged(Property prop, object val)
		{
			if (prop == Property.status)
				UpdateState();
		}
	}
}
