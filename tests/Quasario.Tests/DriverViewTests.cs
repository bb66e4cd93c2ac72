using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Design;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// Faults found by use in drivers 038-079 on the merged code, each through the part as the Designer
	/// joins it: added to a room on the controller stand-in, its panels shown as the Designer shows them.
	/// </summary>
	[Collection("C4System")]
	public class DriverViewTests : PluginTestBase
	{
		// A light's List View tile docks its icon to fill; a resized tile must not set off an endless resize between
		// the icon's width steps and the tile (the Designer hung on leaving the List View).
		[Fact]
		public void LightTileSettlesWhenTheListViewIsResized()
		{
			Device light = ((ProtocolDevice)Add("outlet_ip_quasario.c4i")).Proxies.Cast<Device>().Single();
			DeviceControl tile = new DeviceControl(light);
			Control icon = tile.Controls[0];
			Show(tile);
			int resizes = 0;
			icon.SizeChanged += delegate { resizes++; };
			foreach (int width in new[] { 260, 90, 330 })
			{
				tile.Parent.Width = width;
				for (int i = 0; i < 10; i++)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
			}
			Assert.InRange(resizes, 1, 12);
			Assert.Equal(tile.DisplayRectangle.Width, icon.Width);
		}

		// The Lua driver's property rows keep room for their value editors.
		[Fact]
		public void LuaPropertyRowsShowTheirValueEditors()
		{
			Control properties = Show(Add("lua_gen.c4i").PropertiesControl);
			TextBox host = properties.Controls.Find("StringPropertyValue_textBox", true).Cast<TextBox>().Single();
			Assert.True(host.Width > 40 && host.Right <= host.Parent.ClientSize.Width, host.Bounds + " in " + host.Parent.ClientSize);
		}

		// Connections > Identify lists the devices with a network binding: a controller and an IP outlet with an
		// identify panel each get one.
		[Theory]
		[InlineData("quasario_lg200.c4i")]
		[InlineData("outlet_ip_quasario.c4i")]
		public void DeviceWithAnIdentifyPanelGetsANetworkBinding(string c4i)
		{
			Device dev = Add(c4i);
			Assert.True(dev.HasIdentifyControl);
			Assert.NotEmpty(m_sys.BindingManager.GetNetworkBindingsByDevice(dev));
		}

		// The outlet's properties ask for them and show the firmware and MAC the outlet reports.
		[Fact]
		public void OutletPropertiesShowTheReportedFirmwareAndMac()
		{
			Control properties = Show(Add("outlet_ip_quasario.c4i").PropertiesControl);
			TextBox mac = Find<TextBox>(properties, "MACTextBox");
			DirectorProcess.Wait(() => mac.Text != "-");
			Assert.Equal("00:00:00:00:00:00", mac.Text);
			Assert.Matches(@"^\d+(\.\d+)+$", Find<TextBox>(properties, "VersionTextBox").Text);
		}
	}
}
