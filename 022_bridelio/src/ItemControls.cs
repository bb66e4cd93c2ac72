using System;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace bridelio
{
	/// <summary>The open/closed conditionals, as "If" or, for a loop, "While" items.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The contact's opened/closed events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>The contact as the Design view shows it: its name and its state (Opened/Closed).</summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Right, 80)
		{
			m_driver = driver;
			UpdateState();
			m_driver.StateChanged += new StateChangedEventHandler(OnStateChanged);
		}

		protected override string StateText
		{
			get { return m_driver.CurrentState.Label; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.StateChanged -= new StateChangedEventHandler(OnStateChanged);
			}
			base.Dispose(disposing);
		}

		private void OnStateChanged(DriverBase driver)
		{
			UpdateState();
		}
	}
}
