using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace tuner
{
	/// <summary>
	/// The tuner as the Design view shows it: its name, and its input and channel while it is on. A
	/// double-click opens its controls.
	/// </summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Right, 96)
		{
			m_driver = driver;
			m_driver.PowerChanged += new EventHandlerPowerChanged(UpdateState);
			m_driver.InputChanged += new EventHandlerInputChanged(UpdateState);
			m_driver.ChannelChanged += new EventHandlerChannelChanged(UpdateState);
			UpdateState();
		}

		protected override string StateText
		{
			get { return m_driver.PowerState ? m_driver.CurrentInput + " " + m_driver.CurrentChannel : "Off"; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(UpdateState);
				m_driver.InputChanged -= new EventHandlerInputChanged(UpdateState);
				m_driver.ChannelChanged -= new EventHandlerChannelChanged(UpdateState);
			}
			base.Dispose(disposing);
		}
	}
}
