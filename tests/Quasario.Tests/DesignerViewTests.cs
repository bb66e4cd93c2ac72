using System.Collections;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Design;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>Faults found by use on the merged Designer: the List View's tiles and Network Tools' connections.</summary>
	public class DesignerViewTests : PluginTestBase
	{
		// The blind's, draromex's and talvonor's icons snap their width; docked to fill a List View tile they keep the
		// tile's width, instead of being resized against it without end (the Designer hung on leaving the List View).
		[Theory]
		[InlineData("blind.c4i")]
		[InlineData("draromex.c4i")]
		[InlineData("talvonor.c4i")]
		public void AListViewTileLetsItsIconSettle(string c4i)
		{
			DeviceControl tile = new DeviceControl(Add(c4i));
			Control icon = tile.Controls[0];
			int resizes = 0;
			// A loop that would not end is broken after 50 resizes, so that the test fails instead of hanging.
			icon.Resize += delegate { if (++resizes > 50) icon.Dock = DockStyle.None; };
			Form form = new Form();
			m_forms.Add(form);
			form.Controls.Add(tile);
			tile.Width = 240;
			form.Show();
			for (int i = 0; i < 3; i++)
			{
				tile.Visible = !tile.Visible;
				Application.DoEvents();
			}
			Assert.InRange(resizes, 0, 10);
			Assert.Equal(tile.DisplayRectangle.Width, icon.Width);
		}

		// Tools > Network Tools lists a connection for each device's network binding: online once addressed.
		[Fact]
		public void NetworkToolsListsTheDevicesConnections()
		{
			Device dev = Add("avswitch_ip_quasario.c4i");
			m_sys.BindingManager.AddNetworkBinding(dev, 6001, AddressType.IP, "192.168.7.40");
			DirectorProcess.Wait(() => m_sys.BindingManager.GetNetworkConnections().Count > 0);
			ArrayList connections = new ArrayList(m_sys.BindingManager.GetNetworkConnections().Values);
			Connection connection = Assert.IsType<Connection>(Assert.Single(connections));
			Assert.Equal("192.168.7.40", connection.Address);
			Assert.True(connection.Connected);
			Assert.Equal("TCP/IP", connection.Name);
		}
	}
}
