using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace quasario_10button_keypad
{
	/// <summary>
	/// The keypad's settings. A value changed here is sent to the keypad (Driver.SetProperties);
	/// the values the keypad reports are shown. Dispose unsubscribes from the driver.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		private bool m_updating;
		private CheckBox checkEncoderReversed = new CheckBox();
		private CheckBox checkTicks = new CheckBox();
		private NumericUpDown numericBacklight = new NumericUpDown();
		private NumericUpDown numericSleepLevel = new NumericUpDown();
		private NumericUpDown numericSleepTimeout = new NumericUpDown();
		private TextBox textFirmware = new TextBox();
		private TextBox textMac = new TextBox();

		/// <summary>
		/// The backlight and sleep levels keep the default range of 0..100. The sleep timeout runs
		/// from 0 to 3600 seconds.
		/// </summary>
		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			checkEncoderReversed.Name = "checkEncoderReversed";
			checkEncoderReversed.Text = "Reverse the dial direction";
			checkEncoderReversed.CheckedChanged += new EventHandler(OnEncoderChanged);
			checkTicks.Name = "checkTicks";
			checkTicks.Text = "Ticks on";
			checkTicks.CheckedChanged += new EventHandler(OnTicksChanged);
			numericBacklight.Name = "numericBacklight";
			numericBacklight.ValueChanged += new EventHandler(OnBacklightChanged);
			numericSleepLevel.Name = "numericSleepLevel";
			numericSleepLevel.ValueChanged += new EventHandler(OnSleepLevelChanged);
			numericSleepTimeout.Name = "numericSleepTimeout";
			numericSleepTimeout.Maximum = 3600;
			numericSleepTimeout.ValueChanged += new EventHandler(OnSleepTimeoutChanged);
			textFirmware.Name = "textFirmware";
			textFirmware.ReadOnly = true;
			textMac.Name = "textMac";
			textMac.ReadOnly = true;

			// Labels and values pair by index, so the two arrays must stay the same length. An
			// empty label gives the check box the full width and no label.
			string[] labels = { "", "", "Backlight level", "Sleep backlight level", "Sleep timeout (s)", "Firmware version", "MAC address" };
			Control[] values = { checkEncoderReversed, checkTicks, numericBacklight, numericSleepLevel, numericSleepTimeout, textFirmware, textMac };
			for (int i = 0; i < values.Length; i++)
			{
				if (labels[i].Length > 0)
				{
					Label label = new Label();
					label.Text = labels[i];
					label.SetBounds(8, 10 + i * 28, 140, 20);
					Controls.Add(label);
					values[i].SetBounds(150, 8 + i * 28, 130, 20);
				}
				else
				{
					values[i].SetBounds(8, 8 + i * 28, 270, 20);
				}
				Controls.Add(values[i]);
			}
			Size = new Size(288, 232);

			// The handlers are attached here and removed in Dispose only when disposing is true.
			m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
			m_driver.OnGetProperties += new GetPropertiesEventHandler(OnGetProperties);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
				m_driver.OnGetProperties -= new GetPropertiesEventHandler(OnGetProperties);
			}
			base.Dispose(disposing);
		}

		/// <summary>The settings as Driver.SetProperties reads them.</summary>
		private string OnGetProperties()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xml = new XmlTextWriter(stringWriter);
			xml.WriteStartElement("properties");
			xml.WriteElementString("encoder_dir", checkEncoderReversed.Checked ? "1" : "0");
			xml.WriteElementString("ticks_onoff", checkTicks.Checked ? "1" : "0");
			xml.WriteElementString("backlight_level", numericBacklight.Value.ToString());
			xml.WriteElementString("sleep_timeout", numericSleepTimeout.Value.ToString());
			xml.WriteElementString("sleep_level", numericSleepLevel.Value.ToString());
			xml.WriteEndElement();
			return stringWriter.ToString();
		}

		/// <summary>
		/// Each change sends a document holding one element: a backlight of 40 sends
		/// &lt;properties&gt;&lt;backlight_level&gt;40&lt;/backlight_level&gt;&lt;/properties&gt;.
		/// Nothing is sent while m_updating is set.
		/// </summary>
		private void Send(string element, string value)
		{
			if (!m_updating)
			{
				m_driver.SetProperties(string.Format("<properties><{0}>{1}</{0}></properties>", element, value));
			}
		}

		private void OnEncoderChanged(object sender, EventArgs e)
		{
			Send("encoder_dir", checkEncoderReversed.Checked ? "1" : "0");
		}

		private void OnTicksChanged(object sender, EventArgs e)
		{
			Send("ticks_onoff", checkTicks.Checked ? "1" : "0");
		}

		private void OnBacklightChanged(object sender, EventArgs e)
		{
			Send("backlight_level", numericBacklight.Value.ToString());
		}

		private void OnSleepLevelChanged(object sender, EventArgs e)
		{
			Send("sleep_level", numericSleepLevel.Value.ToString());
		}

		private void OnSleepTimeoutChanged(object sender, EventArgs e)
		{
			Send("sleep_timeout", numericSleepTimeout.Value.ToString());
		}

		/// <summary>
		/// Settings arrive as int, and the firmware and MAC as string; any other type makes the
		/// cast throw. A value outside a box's range makes the Value setter throw, and finally
		/// clears m_updating even then. Properties not listed are ignored.
		/// </summary>
		private void OnPropertyChanged(Property prop, object val)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] { prop, val });
				return;
			}
			m_updating = true;
			try
			{
				switch (prop)
				{
					case Property.encoder_direction:
						// Any nonzero value means reversed, and for ticks it means on.
						checkEncoderReversed.Checked = (int)val != 0;
						break;
					case Property.ticks_onoff:
						checkTicks.Checked = (int)val != 0;
						break;
					case Property.backlight_level:
						numericBacklight.Value = (int)val;
						break;
					case Property.sleep_level:
						numericSleepLevel.Value = (int)val;
						break;
					case Property.sleep_timeout:
						numericSleepTimeout.Value = (int)val;
						break;
					case Property.firmware_version:
						textFirmware.Text = (string)val;
						break;
					case Property.mac_address:
						textMac.Text = (string)val;
						break;
				}
			}
			finally
			{
				m_updating = false;
			}
		}
	}
}
