using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	public class InterfacesTests
	{
		// The agents view asks Properties and Navigation and lists an agent that answers Driver; the agents
		// answer NavigationControl/ViewControl (031) and AgentNavigationControl/AgentViewControl (037).
		[Fact]
		public void AgentPanelNamesMeetTheHost()
		{
			Assert.Equal(DriverControlType.Navigation, DriverControlType.NavigationControl);
			Assert.Equal(DriverControlType.Navigation, DriverControlType.AgentNavigationControl);
			Assert.Equal(DriverControlType.Driver, DriverControlType.Navigation);
			Assert.Equal(DriverControlType.Properties, DriverControlType.ViewControl);
			Assert.Equal(DriverControlType.Properties, DriverControlType.AgentViewControl);
			Assert.NotEqual(DriverControlType.Navigation, DriverControlType.View);
			Assert.Equal(CodeItemType.Command, (CodeItemType)DispatchCommand.ELEMENT_TYPE.DEVICE);
		}
	}
}
