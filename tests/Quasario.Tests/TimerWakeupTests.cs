using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The Timer agent's live status and the wakeup agent's delay box, against the stand-in.</summary>
	[Collection("C4System")]
	public class TimerWakeupTests : PluginTestBase
	{
		// Started shows the timer running; a timer that does not repeat shows stopped once the controller says it expired.
		[Fact]
		public void AStartedTimerShowsStoppedWhenItExpires()
		{
			SystemAgent agent = ShowAgent("zalrilio");
			agent.Agent.GetType().GetMethod("AddTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(agent.Agent, new object[] { "Porch", 1000, false });
			Navigation.GetType().GetMethod("BuildList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Navigation, null);
			ListView list = Find<ListView>(Navigation, "m_list");
			list.Items[0].Selected = true;
			Application.DoEvents();
			Label status = Find<Label>(m_view.ClientControl, "m_statusLabel");
			Find<Button>(m_view.ClientControl, "m_startButton").PerformClick();
			DirectorProcess.Wait(() => status.Text == "Started");
			Assert.Equal("Started", status.Text);
			DirectorProcess.Wait(() => status.Text == "Stopped");
			Assert.Equal("Stopped", status.Text);
			Assert.Empty(m_errors);
		}
	}
}
