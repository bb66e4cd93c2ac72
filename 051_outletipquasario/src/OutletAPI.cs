using System.Windows.Forms;

namespace outlet_ip_quasario
{
	public enum Property
	{
		online, firmware_version, mac_address, led_state, relay_1_state, relay_2_state, bound_1_state, bound_2_state,
		device_1_state, device_2_state, settling_1_time, settling_2_time,
		hold_ramp_rate_up_1, hold_ramp_rate_down_1, hold_ramp_rate_up_2, hold_ramp_rate_down_2
	}

	public enum BindingState { BINDING_NONE, BINDING_LIGHT, BINDING_RELAY, BINDING_CONTACT }

	public enum SettlingTime { FAST = 0, MEDIUM = 1, SLOW = 2 }

	public enum PowerState { ON, OFF, UNLEARNED }

	/// <summary>
	/// The type of val depends on the property.
	/// </summary>
	public delegate void EventHandlerProperty(Property prop, object val);
	delegate string GetPropertiesEventHandler();

	/// <summary>
	/// Switches the two outlets' relays and the module's LED, and follows the states the module reports.
	/// </summary>
	public class ControlControl : UserControl
	{
		private readonly Driver m_driver;
		private CheckBox m_outlet1 = new CheckBox();
		private CheckBox m_outlet2 = new CheckBox();
		private CheckBox m_led = new CheckBox();
		private bool m_updating;

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			m_outlet1.Name = "outlet1";
			m_outlet1.Text = "Outlet 1 on";
			m_outlet1.SetBounds(8, 8, 160, 24);
			m_outlet2.Name = "outlet2";
			m_outlet2.Text = "Outlet 2 on";
			m_outlet2.SetBounds(8, 36, 160, 24);
			m_led.Name = "led";
			m_led.Text = "LED on";
			m_led.SetBounds(8, 64, 160, 24);
			Controls.Add(m_outlet1);
			Controls.Add(m_outlet2);
			Controls.Add(m_led);
			m_updating = true;
			m_outlet1.Checked = m_driver.Relay1Flag;
			m_outlet2.Checked = m_driver.Relay2Flag;
			m_led.Checked = m_driver.LEDStateFlag;
			m_updating = false;
			// The handlers are attached after the initial states are shown, so loading writes
			// nothing back to the driver.
			m_outlet1.CheckedChanged += delegate { if (!m_updating) m_driver.Relay1Flag = m_outlet1.Checked; };
			m_outlet2.CheckedChanged += delegate { if (!m_updating) m_driver.Relay2Flag = m_outlet2.Checked; };
			m_led.CheckedChanged += delegate { if (!m_updating) m_driver.LEDStateFlag = m_led.Checked; };
			m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
		}

		protected override void Dispose(bool disposing)
		{
			// The handler is removed whether or not disposing is set.
			m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
			base.Dispose(disposing);
		}

		/// <summary>
		/// For the three properties handled, val must be a boxed bool or the cast throws. All other
		/// properties are ignored.
		/// </summary>
		private void OnPropertyChanged(Property prop, object val)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] { prop, val });
				return;
			}
			// m_updating stops the CheckedChanged handlers from writing the reported state back to
			// the driver.
			m_updating = true;
			if (prop == Property.relay_1_state)
				m_outlet1.Checked = (bool)val;
			else if (prop == Property.relay_2_state)
				m_outlet2.Checked = (bool)val;
			else if (prop == Property.led_state)
				m_led.Checked = (bool)val;
			m_updating = false;
		}
	}
}
