using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using Quasario.Designer.Interfaces;

namespace garrinia
{
	/// <summary>The keypad's commands (from its catalogue entry) as a list; choosing one reports it as a code item.</summary>
	public class CommandsControl : DriverItemsControl
	{
		public CommandsControl(Driver driver) : base(driver, CodeItemType.Command)
		{
		}
	}

	/// <summary>The LED conditionals, as "If" or, for a loop, "While" items.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The buttons' press and release events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>
	/// The keypad's buttons, one at a time: the LED's on and off colours (a swatch opens the colour dialog and sends
	/// SET_LED_ON or SET_LED_OFF), whether the driver manages the LED state (SET_MANAGED_STATE) and whether the LED
	/// follows the colour of the bound device (SET_FOLLOW_BOUND_COLOR); below them the MAC address and firmware
	/// version. The settings are asked for when shown and kept up to date from the keypad's reports.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private ComboBox comboButton = new ComboBox();
		private PictureBox pictureBoxLedOn = new PictureBox();
		private PictureBox pictureBoxLedOff = new PictureBox();
		private CheckBox checkBoxManaged = new CheckBox();
		private CheckBox checkBoxFollowColor = new CheckBox();
		private Label labelMAC = new Label();
		private Label labelVersion = new Label();
		private ColorDialog colorDialogLED = new ColorDialog();
		private readonly Driver m_driver;
		private bool m_updating;

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			AddRow(this, "Button:", comboButton, 8);
			comboButton.Name = "comboButton";
			comboButton.DropDownStyle = ComboBoxStyle.DropDownList;
			// The two-button keypad's buttons are indices 0 and 2, shown as buttons 1 and 2.
			for (int i = 0; i <= m_driver.MaxButtonIndex; i++)
				if (m_driver.ButtonCount != Driver.c_TwoButtonSpecialCase || i != 1)
					comboButton.Items.Add(new ButtonItem(i, comboButton.Items.Count + 1));
			comboButton.SelectedIndexChanged += new EventHandler(OnUpdateDisplay);

			GroupBox groupLED = AddGroup("LED", 40, 72);
			AddRow(groupLED, "On Color:", pictureBoxLedOn, 20);
			pictureBoxLedOn.Name = "pictureBoxLedOn";
			pictureBoxLedOn.Click += new EventHandler(pictureBoxLedOn_Click);
			AddRow(groupLED, "Off Color:", pictureBoxLedOff, 44);
			pictureBoxLedOff.Name = "pictureBoxLedOff";
			pictureBoxLedOff.Click += new EventHandler(pictureBoxLedOff_Click);
			foreach (PictureBox swatch in new PictureBox[] { pictureBoxLedOn, pictureBoxLedOff })
			{
				swatch.BorderStyle = BorderStyle.Fixed3D;
				swatch.Size = new System.Drawing.Size(24, 16);
			}

			GroupBox groupOptions = AddGroup("Options", 120, 72);
			checkBoxManaged.Name = "checkBoxManaged";
			checkBoxManaged.Text = "The driver manages the LED state";
			checkBoxManaged.SetBounds(16, 20, 300, 20);
			checkBoxManaged.CheckedChanged += new EventHandler(checkBoxManaged_CheckedChanged);
			checkBoxFollowColor.Name = "checkBoxFollowColor";
			checkBoxFollowColor.Text = "The LED follows the bound device's color";
			checkBoxFollowColor.SetBounds(16, 44, 300, 20);
			checkBoxFollowColor.CheckedChanged += new EventHandler(checkBoxFollowColor_CheckedChanged);
			groupOptions.Controls.Add(checkBoxManaged);
			groupOptions.Controls.Add(checkBoxFollowColor);

			GroupBox groupNetwork = AddGroup("Network", 200, 72);
			AddRow(groupNetwork, "MAC Address:", labelMAC, 20);
			AddRow(groupNetwork, "Firmware Version:", labelVersion, 44);
			labelMAC.Name = "labelMAC";
			labelVersion.Name = "labelVersion";
			Size = new System.Drawing.Size(344, 280);
			if (comboButton.Items.Count > 0)
				comboButton.SelectedIndex = 0;
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(OnUpdateDisplay);
			OnUpdateDisplay();
			Load += new EventHandler(PropertiesControl_Load);
		}

		/// <summary>A button in the list: its index on the keypad, shown by its number.</summary>
		private class ButtonItem
		{
			public readonly int Index;
			private readonly int m_number;

			public ButtonItem(int index, int number)
			{
				Index = index;
				m_number = number;
			}

			public override string ToString()
			{
				return "Button " + m_number;
			}
		}

		private GroupBox AddGroup(string text, int top, int height)
		{
			GroupBox group = new GroupBox();
			group.Text = text;
			group.SetBounds(8, top, 328, height);
			Controls.Add(group);
			return group;
		}

		private static void AddRow(Control parent, string text, Control value, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(16, top, 104, 20);
			value.SetBounds(120, top, 192, 20);
			parent.Controls.Add(label);
			parent.Controls.Add(value);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(OnUpdateDisplay);
				colorDialogLED.Dispose();
			}
			base.Dispose(disposing);
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			m_driver.GetProperties();
		}

		private int Selected
		{
			get { return ((ButtonItem)comboButton.SelectedItem).Index; }
		}

		/// <summary>An LED string of six hex digits (RRGGBB) as a colour; a shorter one gives none.</summary>
		private static Color ToColor(string rgb)
		{
			if (rgb == null || rgb.Length < 6)
				return Color.Empty;
			return Color.FromArgb(Convert.ToInt32(rgb.Substring(0, 2), 16), Convert.ToInt32(rgb.Substring(2, 2), 16), Convert.ToInt32(rgb.Substring(4, 2), 16));
		}

		/// <summary>The colour the user picks, starting from the swatch's, as the driver's RRGGBB text; null when cancelled.</summary>
		private string ChooseColor(PictureBox swatch)
		{
			colorDialogLED.Color = swatch.BackColor;
			if (DialogResult.OK != colorDialogLED.ShowDialog())
				return null;
			swatch.BackColor = colorDialogLED.Color;
			return colorDialogLED.Color.R.ToString("x02") + colorDialogLED.Color.G.ToString("x02") + colorDialogLED.Color.B.ToString("x02");
		}

		private void pictureBoxLedOn_Click(object sender, EventArgs e)
		{
			string rgb = ChooseColor(pictureBoxLedOn);
			if (rgb != null)
				m_driver.OnLed(Selected, rgb);
		}

		private void pictureBoxLedOff_Click(object sender, EventArgs e)
		{
			string rgb = ChooseColor(pictureBoxLedOff);
			if (rgb != null)
				m_driver.OffLed(Selected, rgb);
		}

		private void checkBoxManaged_CheckedChanged(object sender, EventArgs e)
		{
			// Only what the user changes is sent, not what the keypad reports.
			if (!m_updating)
				m_driver.ManagedFlag(Selected, checkBoxManaged.Checked);
		}

		private void checkBoxFollowColor_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_updating)
				m_driver.FollowColorFlag(Selected, checkBoxFollowColor.Checked);
		}

		private void OnUpdateDisplay(object sender, EventArgs e)
		{
			OnUpdateDisplay();
		}

		private void OnUpdateDisplay()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerDisplayUpdate(OnUpdateDisplay));
				return;
			}
			labelMAC.Text = m_driver.CurrentMAC;
			labelVersion.Text = m_driver.CurrentFirmwareVersion;
			if (comboButton.SelectedItem == null)
				return;
			m_updating = true;
			pictureBoxLedOn.BackColor = ToColor(m_driver.OnLed(Selected));
			pictureBoxLedOff.BackColor = ToColor(m_driver.OffLed(Selected));
			checkBoxManaged.Checked = m_driver.ManagedFlag(Selected);
			checkBoxFollowColor.Checked = m_driver.FollowColorFlag(Selected);
			m_updating = false;
		}
	}

	/// <summary>The wizard page choosing the keypad model (2, 3 or 6 buttons) and its link (Zigbee or TCP/IP).</summary>
	public class ModelPage : WizardPageControl
	{
		private ComboBox comboModel = new ComboBox();
		private CheckBox checkZigbee = new CheckBox();
		private readonly Driver m_driver;

		public ModelPage(Driver driver, string title) : base(title, "Choose the keypad model and how it is connected.")
		{
			m_driver = driver;
			comboModel.DropDownStyle = ComboBoxStyle.DropDownList;
			comboModel.Items.AddRange(new object[] { "2-Button Keypad", "3-Button Keypad", "6-Button Keypad" });
			comboModel.SetBounds(8, 8, 200, 21);
			checkZigbee.Text = "Zigbee";
			checkZigbee.SetBounds(8, 40, 200, 20);
			Controls.Add(comboModel);
			Controls.Add(checkZigbee);
		}

		public override void OnBeforeShow()
		{
			comboModel.SelectedIndex = m_driver.ButtonCount == 6 ? 2 : (m_driver.ButtonCount == 3 ? 1 : 0);
			checkZigbee.Checked = m_driver.IsZigbee;
		}

		public override void OnSaveData()
		{
			m_driver.ButtonCount = new int[] { 2, 3, 6 }[comboModel.SelectedIndex];
			m_driver.IsZigbee = checkZigbee.Checked;
		}
	}
}
