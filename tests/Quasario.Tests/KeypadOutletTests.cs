using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The keypad's buttons as the controller stand-in reports them, and the outlet module's own control panel, opened
	/// from the device tree.
	/// </summary>
	[Collection("C4System")]
	public class KeypadOutletTests : PluginTestBase
	{
		private const string LedState = "<devicecommand><command>SET_LED_STATE</command><params><param><name>STATE</name><value type=\"BOOL\"><static>{0}</static></value></param><param><name>BUTTON_ID</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>";

		// A button left unmanaged on the properties page is reported so by the keypad: the box stays clear, and the
		// control panel turns its LED on, then (once the keypad reports it on) off.
		[Fact]
		public void KeypadReportsAButtonUnmanagedAndItsLedSet()
		{
			Device dev = Add("garrinia.c4i");
			CheckBox managed = Find<CheckBox>(Show(dev.PropertiesControl), "checkBoxManaged");
			managed.Checked = false;
			AssertSent(dev, "<devicecommand><command>SET_MANAGED_STATE</command><params><param><name>STATE</name><value type=\"BOOL\"><static>False</static></value></param><param><name>BUTTON_ID</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>");
			Control controls = Show(dev.ControlsControl);
			Button ledOn = Find<Button>(controls, "ButtonLEDOn");
			DirectorProcess.Wait(() => ledOn.Enabled && !managed.Checked);
			Assert.True(ledOn.Enabled);
			Assert.False(managed.Checked);
			ledOn.PerformClick();
			AssertSent(dev, string.Format(LedState, "True"));
			DirectorProcess.Wait(() => (bool)dev.Driver.GetType().GetMethod("CurState", new[] { typeof(int) }).Invoke(dev.Driver, new object[] { 0 }));
			Find<Button>(controls, "ButtonLEDOff").PerformClick();
			AssertSent(dev, string.Format(LedState, "False"));
		}

		// Enter on the outlet in the device tree opens the module's own panel, which switches an outlet and the LED.
		[Fact]
		public void OutletPanelOpensFromTheTreeAndSwitchesTheRelayAndLed()
		{
			ProxyDevice outlet = Add("outlet_ip_quasario.c4i").Children.OfType<ProxyDevice>().Single();
			DeviceTree tree = Show(new DeviceTree());
			tree.Initialize();
			tree.ExpandAll();
			tree.SelectedNode = Node(tree.Nodes, outlet);
			WithDialog(delegate
			{
				typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { new KeyPressEventArgs('\r') });
				Application.DoEvents();
			}, delegate(Form dialog)
			{
				Find<CheckBox>(dialog, "outlet2").Checked = false;
				Find<CheckBox>(dialog, "led").Checked = false;
				dialog.Close();
			});
			AssertSent(outlet.ProtocolDevice, "<devicecommand><command>SET_RELAY_STATE</command><params><param><name>ID</name><value type=\"INTEGER\"><static>2</static></value></param><param><name>State</name><value type=\"INTEGER\"><static>STATE_OPENED</static></value></param></params></devicecommand>");
			AssertSent(outlet.ProtocolDevice, "<devicecommand><command>SET_LED_STATE</command><params><param><name>LED_State</name><value type=\"INTEGER\"><static>False</static></value></param></params></devicecommand>");
		}

		private static TreeNode Node(TreeNodeCollection nodes, object tag)
		{
			return nodes.Cast<TreeNode>().Select(n => n.Tag == tag ? n : Node(n.Nodes, tag)).FirstOrDefault(n => n != null);
		}
	}
}
