using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The default programming list panel's comparing conditionals, and the TV's and VCR's item descriptions.</summary>
	[Collection("C4System")]
	public class ControllerLogicTests : PluginTestBase
	{
		private void Choose(Control panel, string name)
		{
			ListBox list = panel.Controls.OfType<ListBox>().Single();
			list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(name);
		}

		// The comparison chosen fills LOGIC and goes into the conditional's logic, as the parts' own panels write it.
		[Fact]
		public void AComparingConditionalFillsLogic()
		{
			Control conditionals = Show(Add("tv.c4i").ConditionalsControl);
			Choose(conditionals, "LAST_CHANNEL");
			Find<ComboBox>(conditionals, "LOGIC").SelectedIndex = 3;
			Find<NumericUpDown>(conditionals, "CHANNEL").Value = 5;
			Assert.Equal(Tuple.Create(CodeItemType.Conditional, "If the last channel is greater than 5 on the NAME",
				"<deviceconditional><conditional>LAST_CHANNEL</conditional><logic>GREATER_THAN</logic><params><param><name>CHANNEL</name><value type=\"INTEGER\"><static>5</static></value></param></params></deviceconditional>"), m_items.Last());
		}

		// The value entered stands apart from "on the NAME".
		[Fact]
		public void TheChannelStandsApartFromTheName()
		{
			Control commands = Show(Add("vcr.c4i").CommandsControl);
			Choose(commands, "SET_CHANNEL");
			Find<NumericUpDown>(commands, "CHANNEL").Value = 5;
			Assert.Equal("Set channel to 5 on the NAME", ((Tuple<CodeItemType, string, string>)m_items.Last()).Item2);
		}
	}
}
