using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The audio/video proxies (receiver, tuner, DVD) as the host joins them: added to a room on the
	/// controller stand-in, their panels made by the host and shown, and what they send read there.
	/// </summary>
	[Collection("C4System")]
	public class AvPluginTests : PluginTestBase
	{
		// The room's rules bind the room's audio selection and volume slots (audio, video audio) to a receiver.
		[Fact]
		public void ReceiverBecomesTheRoomsAudioDevice()
		{
			Device dev = Add("receiver.c4i");
			foreach (string bindingClass in new[] { "AUDIO_SELECTION", "AUDIO_VOLUME" })
			{
				ProviderBinding binding = m_sys.BindingManager.GetProviderBindingsByClass(dev.ID, bindingClass).Cast<ProviderBinding>().Single();
				Assert.Equal(new SystemItem[] { m_room, m_room }, binding.Consumers.Select(c => c.Device));
			}
		}

		// A volume chosen in the commands, a comparison in the conditionals; the controls select an input on the output.
		[Fact]
		public void ReceiverPanelsSetTheVolumeAndSelectAnInput()
		{
			Device dev = Add("receiver.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<ListBox>(commands, "listItems").SelectedIndex = 0;
			Find<NumericUpDown>(commands, "numericValue").Value = 40;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Set the volume to 40 on the NAME", "<devicecommand><command>SET_VOLUME_LEVEL</command><params><param><name>LEVEL</name><value type=\"INTEGER\"><static>40</static></value></param></params></devicecommand>"), m_items.Last());

			Control conditionals = Show(dev.ConditionalsControl);
			Find<ListBox>(conditionals, "listItems").SelectedIndex = 3;
			Find<ComboBox>(conditionals, "comboLogic").SelectedIndex = 3;
			Assert.Equal(Tuple.Create(CodeItemType.Conditional, "If the current output volume on NAME is greater than 0", "<deviceconditional><conditional>CURRENT_OUTPUT_VOLUME_LEVEL</conditional><logic>GREATER_THAN</logic><params><param><name>LEVEL</name><value type=\"INTEGER\"><static>0</static></value></param></params></deviceconditional>"), m_items.Last());

			Control controls = Show(dev.ControlsControl);
			Find<ComboBox>(controls, "comboInputs").SelectedIndex = 1;
			Find<Button>(controls, "buttonInput").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_INPUT</command><params><param><name>OUTPUT</name><value type=\"INTEGER\"><static>1</static></value></param><param><name>INPUT</name><value type=\"INTEGER\"><static>3002</static></value></param></params></devicecommand>");
		}

		// The tuner's keys and presets are code items; its controls send a preset step.
		[Fact]
		public void TunerPanelsOfferItsKeysAndStepThePreset()
		{
			Device dev = Add("tuner.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<RadioButton>(commands, "one").PerformClick();
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Enter '1' on the NAME", "<devicecommand><command>NUMBER_1</command></devicecommand>"), m_items.Last());
			Find<NumericUpDown>(commands, "numericPreset").Value = 3;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Set preset to 3 on the NAME", "<devicecommand><command>SET_PRESET</command><params><param><name>PRESET</name><value type=\"INT\"><static>2</static></value></param></params></devicecommand>"), m_items.Last());
			NumericUpDown channel = Find<NumericUpDown>(commands, "numericSetChannel");
			channel.Value = channel.Maximum;
			Assert.Equal("Set channel to " + channel.Value + " on the NAME", ((Tuple<CodeItemType, string, string>)m_items.Last()).Item2);

			Control controls = Show(dev.ControlsControl);
			Find<Button>(controls, "buttonPresetUp").PerformClick();
			AssertSent(dev, "<devicecommand><command>PRESET_UP</command></devicecommand>");
		}

		// The tuner reports what it holds after a command that changes it: its controls show it powered on at once, and
		// opened again, show it on and, as it answers, at the channel set, an FM one too.
		[Fact]
		public void TunerControlsFollowWhatTheTunerReports()
		{
			Device dev = Add("tuner.c4i");
			Control controls = Show(dev.ControlsControl);
			Label power = Find<Label>(controls, "labelPower");
			Find<Button>(controls, "buttonOn").PerformClick();
			DirectorProcess.Wait(() => power.Text == "Power: On");
			Assert.Equal("Power: On", power.Text);
			Find<NumericUpDown>(controls, "numericChannel").Value = 1250;
			Find<Button>(controls, "buttonSetChannel").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_CHANNEL</command><params><param><name>CHANNEL</name><value type=\"INT\"><static>1250</static></value></param></params></devicecommand>");
			controls.FindForm().Dispose();
			controls = Show(dev.ControlsControl);
			Assert.Equal("Power: On", Find<Label>(controls, "labelPower").Text);
			NumericUpDown channel = Find<NumericUpDown>(controls, "numericChannel");
			DirectorProcess.Wait(() => channel.Value == 1250);
			Assert.Equal(1250, channel.Value);

			ComboBox inputs = Find<ComboBox>(controls, "comboInputs");
			inputs.SelectedIndex = inputs.FindStringExact("FM");
			channel.Value = 107.9M;
			Find<Button>(controls, "buttonSetChannel").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_CHANNEL</command><params><param><name>CHANNEL</name><value type=\"INT\"><static>107.9</static></value></param></params></devicecommand>");
			controls.FindForm().Dispose();
			channel = Find<NumericUpDown>(Show(dev.ControlsControl), "numericChannel");
			DirectorProcess.Wait(() => channel.Value == 107.9M);
			Assert.Equal(107.9M, channel.Value);
		}

		// A report that switches the band with its channel spacing gives the step to that band and leaves the one before
		// as it was.
		[Fact]
		public void TunerTakesTheSpacingReportedWithANewBand()
		{
			Device dev = Add("tuner.c4i");
			Control controls = Show(dev.ControlsControl);
			NumericUpDown channel = Find<NumericUpDown>(controls, "numericChannel");
			ComboBox inputs = Find<ComboBox>(controls, "comboInputs");
			m_director.Say(dev.ID + " <current_state><current_input>2</current_input><channel_spacing>10</channel_spacing></current_state>");
			Received(dev, "<channel_spacing>10</channel_spacing>");
			Assert.Equal("FM", inputs.Text);
			Assert.Equal(0.1M, channel.Increment);
			inputs.SelectedIndex = inputs.FindStringExact("AM");
			Assert.Equal(10M, channel.Increment);
		}

		// The tuner's tile opens its controls in a popup; once it is closed, the controls opened next follow the tuner (the
		// closed ones stayed on its reports, threw, and the later ones were never told).
		[Fact]
		public void TunerControlsOpenedAgainFromItsTileFollowTheTuner()
		{
			Device dev = Add("tuner.c4i");
			Control tile = Show(dev.IconControl);
			CloseMessageBoxes(() => typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tile, new object[] { EventArgs.Empty }));
			Control controls = Show(dev.ControlsControl);
			Label power = Find<Label>(controls, "labelPower");
			Find<Button>(controls, "buttonOn").PerformClick();
			DirectorProcess.Wait(() => power.Text == "Power: On");
			Assert.Equal("Power: On", power.Text);
		}

		// A DVD command chosen in the host's list is programmed on the controller.
		[Fact]
		public void DvdProgramsACommand()
		{
			Device dev = Add("dvd.c4i");
			Control commands = Show(dev.CommandsControl);
			ListBox list = commands.Controls.OfType<ListBox>().Single();
			list.SelectedIndex = 2;
			Tuple<CodeItemType, string, string> play = Tuple.Create(CodeItemType.Command, "Start playing on the NAME", "<devicecommand><command>PLAY</command></devicecommand>");
			Assert.Equal(play, m_items.Last());

			CodeItem added = null;
			m_sys.CodeItemAdded += delegate(int s, int e, int p, int b, CodeItem item) { added = item; };
			m_sys.CodeItemManager.AddCodeItem(m_sys.CodeItemManager.GetCodeItems(dev, 1), null, play.Item1, dev.ID, play.Item2, play.Item3);
			DirectorProcess.Wait(() => added != null);
			Assert.Equal(play.Item3, added.XmlData);
		}
	}
}
