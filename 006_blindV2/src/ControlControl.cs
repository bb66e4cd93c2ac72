using System;
using System.Drawing;
using System.Windows.Forms;

namespace blindV2
{
	/// <summary>
	/// Moves the blinds and the louvers: open, close, stop, toggle, a preset and a level for each.
	/// Only what the device reports it has is enabled.
	/// </summary>
	public class ControlControl : System.Windows.Forms.UserControl
	{
		private readonly Driver m_driver;
		private GroupBox groupBlinds;
		private GroupBox groupLouvers;
		private NumericUpDown numericBlindsLevel;
		private NumericUpDown numericLouversLevel;
		private ComboBox comboBlindsPreset;
		private ComboBox comboLouversPreset;
		/// <summary>
		/// True while levels are written from the driver, so the ValueChanged handlers don't send
		/// them back as commands.
		/// </summary>
		private bool m_updating;

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();
			m_driver.ConfigurationChanged += new EventHandlerConfigurationChanged(OnConfigurationChanged);
			m_driver.PositionChanged += new EventHandlerPositionChanged(OnPositionChanged);
			// Called after subscribing so that no change is missed. The call that follows shows
			// whatever is already known.
			m_driver.EnsureInitialized();
			OnConfigurationChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.ConfigurationChanged -= new EventHandlerConfigurationChanged(OnConfigurationChanged);
				m_driver.PositionChanged -= new EventHandlerPositionChanged(OnPositionChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The four actions must follow MakeGroup's button order: Open, Close, Stop, Toggle. Preset
		/// indices are sent 1-based, so the first item sends 1.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBlinds = MakeGroup("Blinds", 8, out numericBlindsLevel, out comboBlindsPreset,
				delegate { m_driver.SetBlindsOpen(0); }, delegate { m_driver.SetBlindsClosed(0); },
				delegate { m_driver.SendBlindsStopCommand(); }, delegate { m_driver.SendBlindsToggleCommand(); });
			this.groupLouvers = MakeGroup("Louvers", 144, out numericLouversLevel, out comboLouversPreset,
				delegate { m_driver.SetLouversOpen(0); }, delegate { m_driver.SetLouversClose(0); },
				delegate { m_driver.SendLouversStopCommand(); }, delegate { m_driver.SendLouversToggleCommand(); });
			this.numericBlindsLevel.ValueChanged += delegate { if (!m_updating) m_driver.CurrentBlindLevel = (int)numericBlindsLevel.Value; };
			this.numericLouversLevel.ValueChanged += delegate { if (!m_updating) m_driver.CurrentLouverLevel = (int)numericLouversLevel.Value; };
			this.comboBlindsPreset.SelectionChangeCommitted += delegate { m_driver.SetBlindsPreset(comboBlindsPreset.SelectedIndex + 1); };
			this.comboLouversPreset.SelectionChangeCommitted += delegate { m_driver.SetLouversPreset(comboLouversPreset.SelectedIndex + 1); };
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBlinds);
			this.Controls.Add(this.groupLouvers);
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(288, 144);
		}

		// A group of four buttons (named e.g. buttonBlindsOpen), a preset list and a level.
		private static GroupBox MakeGroup(string title, int x, out NumericUpDown level, out ComboBox preset, params EventHandler[] actions)
		{
			GroupBox group = new GroupBox();
			group.Text = title;
			group.Name = "group" + title;
			group.Location = new Point(x, 8);
			group.Size = new Size(128, 128);
			// actions[i] goes with names[i]. Passing fewer than four actions throws
			// IndexOutOfRangeException.
			string[] names = { "Open", "Close", "Stop", "Toggle" };
			for (int i = 0; i < names.Length; i++)
			{
				Button button = new Button();
				button.Name = "button" + title + names[i];
				button.Text = names[i];
				// Two columns of two buttons each. Toggle (i = 3) lands at (66, 42).
				button.Location = new Point(8 + (i % 2) * 58, 16 + (i / 2) * 26);
				button.Size = new Size(54, 23);
				button.Click += actions[i];
				group.Controls.Add(button);
			}
			preset = new ComboBox();
			preset.Name = "combo" + title + "Preset";
			preset.DropDownStyle = ComboBoxStyle.DropDownList;
			preset.Location = new Point(8, 70);
			preset.Size = new Size(112, 21);
			level = new NumericUpDown();
			level.Name = "numeric" + title + "Level";
			level.Location = new Point(8, 98);
			level.Size = new Size(56, 20);
			group.Controls.Add(preset);
			group.Controls.Add(level);
			return group;
		}

		private void OnConfigurationChanged()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandlerConfigurationChanged(OnConfigurationChanged));
				return;
			}
			groupBlinds.Enabled = m_driver.HasBlinds;
			groupLouvers.Enabled = m_driver.HasLouvers;
			// Found by the name MakeGroup builds, "button" + title + "Stop". If a group's title
			// changes, this lookup returns null.
			groupBlinds.Controls["buttonBlindsStop"].Enabled = m_driver.CanBlindsStop;
			groupLouvers.Controls["buttonLouversStop"].Enabled = m_driver.CanLouversStop;
			FillPresets(comboBlindsPreset, m_driver.HasBlindsPresets ? m_driver.BlindPresetCount : 0);
			FillPresets(comboLouversPreset, m_driver.HasLouversPresets ? m_driver.LouverPresetCount : 0);
			numericBlindsLevel.Enabled = m_driver.CanSetBlindsLevels;
			numericLouversLevel.Enabled = m_driver.CanSetLouversLevels;
			// Levels are refreshed after the controls are enabled or disabled, so they match the
			// new configuration.
			OnPositionChanged();
		}

		private static void FillPresets(ComboBox combo, int count)
		{
			combo.Items.Clear();
			for (int i = 1; i <= count; i++)
				combo.Items.Add("Preset " + i);
			combo.Enabled = count > 0;
		}

		private void OnPositionChanged()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandlerPositionChanged(OnPositionChanged));
				return;
			}
			m_updating = true;
			// Clamped to 0..100, the default range of the NumericUpDown, because its setter throws
			// outside that range.
			numericBlindsLevel.Value = Math.Max(0, Math.Min(100, m_driver.CurrentBlindLevel));
			numericLouversLevel.Value = Math.Max(0, Math.Min(100, m_driver.CurrentLouverLevel));
			m_updating = false;
		}
	}
}
