/*
 * Lets the user pick one of the keypad button's two events. Checking a radio button raises
 * EventItemChanged with the matching Event value as an int and its description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

namespace quasario_10button_keypad
{
	/// <summary>The keypad's events: its select button pressed or released.</summary>
	public class EventsControl : UserControl, IEventControl
	{
		public event EventItemChangedEventHandler EventItemChanged;

		private readonly Driver m_driver;
		private RadioButton radioPressed = new RadioButton();
		private RadioButton radioReleased = new RadioButton();

		public EventsControl(Driver driver)
		{
			m_driver = driver;
			radioPressed.Name = "radioPressed";
			radioPressed.Text = "When the button is pressed";
			radioPressed.SetBounds(8, 8, 250, 20);
			radioPressed.CheckedChanged += new EventHandler(OnChanged);
			radioReleased.Name = "radioReleased";
			radioReleased.Text = "When the button is released";
			radioReleased.SetBounds(8, 36, 250, 20);
			radioReleased.CheckedChanged += new EventHandler(OnChanged);
			Controls.AddRange(new Control[] { radioPressed, radioReleased });
			Size = new Size(288, 232);
		}

		/// <summary>
		/// Both radios share this handler, and CheckedChanged also fires on the one losing its
		/// check. Only the newly checked one reports, so each choice raises one event, and none is
		/// raised without a subscriber.
		/// </summary>
		private void OnChanged(object sender, EventArgs e)
		{
			RadioButton radio = (RadioButton)sender;
			if (radio.Checked && EventItemChanged != null)
			{
				Event ev = radio == radioPressed ? Event.BUB_PRESSED : Event.BUB_RELEASED;
				EventItemChanged((int)ev, radio == radioPressed ? "When the button on NAME is pressed" : "When the button on NAME is released");
			}
		}
	}
}
