using System;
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

	/// <summary>The keypad's MAC address and firmware version, asked for when shown and kept up to date.</summary>
	public class PropertiesControl : UserControl
	{
		private Label labelMAC = new Label();
		private Label labelVersion = new Label();
		private readonly Driver m_driver;

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			AddRow("MAC Address:", labelMAC, 8);
			AddRow("Firmware Version:", labelVersion, 32);
			labelMAC.Name = "labelMAC";
			labelVersion.Name = "labelVersion";
			Size = new System.Drawing.Size(320, 64);
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(OnUpdateDisplay);
			OnUpdateDisplay();
			Load += new EventHandler(PropertiesControl_Load);
		}

		private void AddRow(string text, Label value, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, top, 112, 20);
			value.SetBounds(120, top, 192, 20);
			Controls.Add(label);
			Controls.Add(value);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(OnUpdateDisplay);
			base.Dispose(disposing);
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			m_driver.GetProperties();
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
