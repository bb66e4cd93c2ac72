using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The control panel windows the device tree opens, the XM tuner's channel list and traps, the light's level
	/// conditional, the IO Extender's report and the button pictures, as the host joins them on the controller stand-in.
	/// </summary>
	[Collection("C4System")]
	public class DriverPanelFixTests : PluginTestBase
	{
		private static void Mouse(Control c, string handler, int clicks, Point p)
		{
			typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0) });
		}

		private static TreeNode Node(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Tag == tag ? node : Node(node.Nodes, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		// A double-click on the keypad in the device tree, while the relay is still selected, opens the keypad's panel.
		[Fact]
		public void DeviceTreeOpensThePanelOfTheDeviceDoubleClicked()
		{
			Device relay = Add("talvonor.c4i");
			Device keypad = Add("garrinia.c4i");
			DeviceTree tree = Show(new DeviceTree());
			tree.Initialize();
			tree.ExpandAll();
			tree.SelectedNode = Node(tree.Nodes, relay);
			Rectangle bounds = Node(tree.Nodes, keypad).Bounds;
			string opened = null;
			WithDialog(delegate
			{
				Mouse(tree, "OnMouseDown", 2, bounds.Location + new Size(4, 4));
				Mouse(tree, "OnMouseUp", 1, bounds.Location + new Size(4, 4));
				Application.DoEvents();
			}, delegate(Form dialog) { opened = dialog.Text; dialog.Close(); });
			Assert.Equal(keypad.Name, opened);
		}

		// The tuner's channel list holds every group it reports, by category; a channel picked in it is selected.
		[Fact]
		public void TunerXMListsTheChannelsReportedAndSelectsOne()
		{
			Device dev = Add("tunerXM.c4i");
			Control control = Show(dev.ControlsControl);
			dev.Driver.OnDataToUI("<current_state><xmchannels><channels><channel><channel>20</channel><category>Rock</category><name>Deep Tracks</name></channel></channels>"
				+ "<channels><channel><channel>47</channel><category>Jazz</category><name>Real Jazz</name></channel></channels></xmchannels></current_state>");
			Application.DoEvents();
			ListView list = Find<ListView>(control, "listChannels");
			Assert.Equal(new[] { "20", "47" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			Find<ComboBox>(control, "comboCategory").SelectedIndex = 2;
			Assert.Equal("Real Jazz", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
			list.Items[0].Selected = true;
			Find<Button>(control, "buttonSelect").PerformClick();
			AssertSent(dev, "<devicecommand><command>XM_SELECT_CHANNEL</command><params><param><name>CHANNEL</name><value type=\"INTEGER\"><static>47</static></value></param></params></devicecommand>");
		}

		// The tuner's properties turn its traps on and off.
		[Fact]
		public void TunerXMPropertiesTurnTheTrapsOnAndOff()
		{
			Device dev = Add("tunerXM.c4i");
			Control properties = Show(dev.PropertiesControl);
			Find<Button>(properties, "buttonTrapsOn").PerformClick();
			AssertSent(dev, "<devicecommand><command>ENABLE_TRAPS</command></devicecommand>");
			Find<Button>(properties, "buttonTrapsOff").PerformClick();
			AssertSent(dev, "<devicecommand><command>DISABLE_TRAPS</command></devicecommand>");
		}

		// The light's conditionals offer its level compared with a percentage, as If and While items.
		[Fact]
		public void LightConditionalComparesTheLevel()
		{
			Device dev = Add("light.c4i");
			Control loops = Show(dev.LoopsControl);
			ListBox list = Find<ListBox>(loops, "listItems");
			list.SelectedIndex = list.Items.Count - 1;
			Find<ComboBox>(loops, "comboLogic").SelectedIndex = 3;
			Find<NumericUpDown>(loops, "numericLevel").Value = 50;
			Assert.Equal(Tuple.Create(CodeItemType.Loop, "While the level of " + dev.Name + " is greater than 50%",
				"<deviceconditional><conditional>LEVEL</conditional><logic>GREATER_THAN</logic><params><param><name>LEVEL</name><value type=\"INTEGER\"><static>50</static></value></param></params></deviceconditional>"), m_items.Last());
		}

		// What the IO Extender reports reaches its properties page.
		[Fact]
		public void IOExtenderReportReachesItsPanel()
		{
			Device dev = Add("renretra.c4i");
			Control properties = Show(dev.PropertiesControl);
			dev.Driver.OnDataToUI("<iox><firmware_version>1.4</firmware_version><inputs><input1>closed</input1></inputs></iox>");
			Application.DoEvents();
			Assert.Equal(new[] { "firmware_version 1.4", "input1 closed" },
				Find<ListView>(properties, "listData").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
		}

		// The buttons drawn only as pictures (the routing grid, the tuner's digits, the keypad's keys) can be seen, at their size.
		[Fact]
		public void PictureButtonsAreVisibleAtTheirSize()
		{
			Device proxy = Add("avswitch_ip_quasario.c4i").Children.OfType<ProxyDevice>().Single();
			Control grid = Show(proxy.ControlsControl).Controls.Find("IOButtonTemplate", true).First();
			Device tuner = Add("tuner.c4i");
			Control digit = Show(tuner.CommandsControl).Controls.Find("one", true).Single();
			Device keypad = Add("garrinia.c4i");
			Control key = Show(keypad.ControlsControl).Controls.Find("buttonOne", true).Single();
			foreach (Bitmap image in new[] { (Bitmap)grid.GetType().GetProperty("Normal").GetValue(grid, null), (Bitmap)digit.GetType().GetProperty("Normal").GetValue(digit, null), (Bitmap)key.BackgroundImage })
				Assert.Equal(255, image.GetPixel(0, 0).A);
			Assert.Equal(grid.Size, ((Image)grid.GetType().GetProperty("Normal").GetValue(grid, null)).Size);
			Assert.Equal(key.Size, key.BackgroundImage.Size);
		}
	}
}
