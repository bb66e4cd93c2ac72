using System;
using System.Windows.Forms;
using Quasario.Client;

namespace selnevex_wakeup
{
	/// <summary>
	/// A settings panel around one number (a volume, a level, a set point): a change is reported, and a value typed out
	/// of range is brought back into it.
	/// </summary>
	public class NumberControl : ControlBase
	{
		protected readonly NumericUpDown m_number = new NumericUpDown();

		protected NumberControl(string name, string text, int top, int minimum, int maximum)
		{
			m_number.Name = name;
			m_number.Minimum = minimum;
			m_number.Maximum = maximum;
			m_number.ValueChanged += new EventHandler(OnChanged);
			m_number.KeyUp += delegate(object sender, KeyEventArgs e) { ValidateNumericUpDown(m_number); FireSettingsChanged(); };
			AddField(text, m_number, top);
		}

		protected void AddField(string text, Control field, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, top + 3, 72, 16);
			field.SetBounds(80, top, 100, 21);
			m_clientPanel.Controls.Add(label);
			m_clientPanel.Controls.Add(field);
		}

		protected void OnChanged(object sender, EventArgs e)
		{
			FireSettingsChanged();
		}

		/// <summary>
		/// Shows stored settings, silently.
		/// </summary>
		protected void ShowSettings(bool enabled, int number)
		{
			Initializing = true;
			Checked = enabled;
			m_number.Value = Math.Max(m_number.Minimum, Math.Min(m_number.Maximum, number));
			Initializing = false;
		}
	}

	/// <summary>
	/// The media of a scene: a source (one of the project's audio/video devices) and the volume.
	/// </summary>
	public class MediaControl : NumberControl
	{
		private readonly ComboBox m_source = new ComboBox();

		public MediaControl()
			: base("m_volume", "Volume (%):", 40, 0, 100)
		{
			m_source.Name = "m_source";
			m_source.DropDownStyle = ComboBoxStyle.DropDownList;
			m_source.Items.AddRange(C4System.Instance.ItemManager.GetDevicesFromCategory("Audio/Video").ToArray());
			m_source.SelectedIndexChanged += new EventHandler(OnChanged);
			AddField("Source:", m_source, 8);
		}

		public MediaSettings MediaSettings
		{
			get
			{
				MediaSettings settings = new MediaSettings();
				settings.Enabled = Checked;
				Device source = m_source.SelectedItem as Device;
				settings.SourceID = source != null ? source.ID : 0;
				settings.Volume = (int)m_number.Value;
				return settings;
			}
			set
			{
				Initializing = true;
				m_source.SelectedItem = null;
				foreach (Device device in m_source.Items)
				{
					if (device.ID == value.SourceID)
					{
						m_source.SelectedItem = device;
					}
				}
				ShowSettings(value.Enabled, value.Volume);
			}
		}
	}

	/// <summary>The lights of a scene: the level, in percent.</summary>
	public class LightControl : NumberControl
	{
		public LightControl()
			: base("m_level", "Level (%):", 8, 0, 100)
		{
		}

		public LightSettings LightSettings
		{
			get
			{
				LightSettings settings = new LightSettings();
				settings.Enabled = Checked;
				settings.Level = (int)m_number.Value;
				return settings;
			}
			set { ShowSettings(value.Enabled, value.Level); }
		}
	}

	/// <summary>The temperature of a scene: the set point.</summary>
	public class TempControl : NumberControl
	{
		public TempControl()
			: base("m_setPoint", "Set point:", 8, 32, 99)
		{
		}

		public TemperatureSettings TemperatureSettings
		{
			get
			{
				TemperatureSettings settings = new TemperatureSettings();
				settings.Enabled = Checked;
				settings.SetPoint = (int)m_number.Value;
				return settings;
			}
			set { ShowSettings(value.Enabled, value.SetPoint); }
		}
	}
}
