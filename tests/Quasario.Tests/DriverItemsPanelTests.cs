using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The default programming list panel, as a driver that uses it hosts it.</summary>
	[Collection("C4System")]
	public class DriverItemsPanelTests : PluginTestBase
	{
		// The touch screen's SET_BACKLIGHT takes the LEVEL its .c4i declares: the value entered under the list takes the
		// place of the description's INTEGER and goes into the command.
		[Fact]
		public void AParameterValueGoesIntoTheDescriptionAndTheCommand()
		{
			Device dev = Add("quasario_touchscreen.c4i");
			Control commands = Show(dev.CommandsControl);
			ListBox list = commands.Controls.OfType<ListBox>().Single();
			list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("SET_BACKLIGHT");
			NumericUpDown level = Find<NumericUpDown>(commands, "LEVEL");
			Assert.Equal(255, level.Maximum);
			level.Value = 200;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Set the backlight of NAME to 200",
				"<devicecommand><command>SET_BACKLIGHT</command><params><param><name>LEVEL</name><value type=\"INTEGER\"><static>200</static></value></param></params></devicecommand>"), m_items.Last());
		}
	}
}
