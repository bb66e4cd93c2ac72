using System.Windows.Forms;

using Quasario.Common.Driver.WizardPages;

namespace light_ip_quasario
{
	public enum Property
	{
		online, top_led_on, top_led_off, bottom_led_on, bottom_led_off, top_led_link, bottom_led_link,
		button_attached, led_attached, hold_ramp_rate_up, hold_ramp_rate_down, show_load_profile,
		max_level, min_level, start_level, start_rate, mac_address, firmware_version
	}

	enum LedColor
	{
		top_on, top_off, bottom_on, bottom_off
	}

	public delegate void EventHandlerProperty(Property prop, object val);
	delegate string GetPropertiesEventHandler();

	/// <summary>
	/// The wizard page that tells a dimmer from a switch: the set_level capability the driver's
	/// panels read.
	/// </summary>
	public class ModelPage : WizardPageControl
	{
		private readonly Driver m_driver;
		private ComboBox m_model = new ComboBox();

		public ModelPage(Driver driver, string name) : base(name, "Choose whether the device is a dimmer or a switch.")
		{
			m_driver = driver;
			m_model.DropDownStyle = ComboBoxStyle.DropDownList;
			m_model.Items.AddRange(new object[] { "Dimmer", "Switch" });
			m_model.SetBounds(8, 8, 200, 21);
			Controls.Add(m_model);
		}

		public override void OnBeforeShow()
		{
			// Only "False" selects Switch; any other value, a missing capability too, selects
			// Dimmer.
			m_model.SelectedIndex = m_driver.GetCapability("set_level") == "False" ? 1 : 0;
		}

		public override void OnSaveData()
		{
			// Index 0 is "Dimmer" in the list above, so the item order and this test go together.
			m_driver.AddCapability("set_level", m_model.SelectedIndex == 0 ? "True" : "False");
		}
	}
}
