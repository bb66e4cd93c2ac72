using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace quasario_10button_keypad
{
	/// <summary>
	/// The keypad's commands: set the backlight to a level, or notify (the keypad signals the user).
	/// </summary>
	public class CommandsControl : UserControl, ICodeItemControl
	{
		public event CodeItemChangedEventHandler CodeItemChanged;

		private readonly Driver m_driver;
		private RadioButton radioBacklight = new RadioButton();
		private RadioButton radioNotify = new RadioButton();
		private NumericUpDown numericLevel = new NumericUpDown();

		/// <summary>
		/// Neither radio button starts checked, so no command is reported until one is chosen.
		/// numericLevel keeps the default minimum of 0, giving 0..100.
		/// </summary>
		public CommandsControl(Driver driver)
		{
			m_driver = driver;
			radioBacklight.Name = "radioBacklight";
			radioBacklight.Text = "Set the backlight level to";
			radioBacklight.SetBounds(8, 8, 170, 20);
			radioBacklight.CheckedChanged += new EventHandler(OnChanged);
			numericLevel.Name = "numericLevel";
			numericLevel.SetBounds(180, 8, 60, 20);
			numericLevel.Maximum = 100;
			numericLevel.ValueChanged += new EventHandler(OnChanged);
			radioNotify.Name = "radioNotify";
			radioNotify.Text = "Notify";
			radioNotify.SetBounds(8, 36, 170, 20);
			radioNotify.CheckedChanged += new EventHandler(OnChanged);
			Controls.AddRange(new Control[] { radioBacklight, numericLevel, radioNotify });
			Size = new Size(288, 232);
		}

		/// <summary>
		/// Both the radio being cleared and the one being checked raise CheckedChanged, and each
		/// call reports whichever is checked at that moment. A level change while Notify is checked
		/// reports Notify again.
		/// </summary>
		private void OnChanged(object sender, EventArgs e)
		{
			DriverCommand command;
			string description;
			if (radioBacklight.Checked)
			{
				// The command name is the name of the Command member.
				command = new DriverCommand(Command.SET_BACKLIGHT.ToString());
				command.AddStaticParameter("LEVEL", "INTEGER", numericLevel.Value.ToString());
				description = string.Format("Set the backlight level on NAME to {0}", numericLevel.Value);
			}
			else if (radioNotify.Checked)
			{
				command = new DriverCommand(Command.NOTIFY.ToString());
				description = "Notify on NAME";
			}
			else
			{
				return;
			}
			if (CodeItemChanged != null)
			{
				CodeItemChanged(CodeItemType.Command, description, command.Data);
			}
		}
	}
}
