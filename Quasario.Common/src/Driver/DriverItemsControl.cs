using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

namespace Quasario.Common.Driver
{
	/// <summary>
	/// The default commands, conditionals, loops or events panel: a list of the driver's items.
	/// Choosing one reports it as a code item (commands and conditionals) or an event.
	/// </summary>
	public class DriverItemsControl : UserControl, ICodeItemControl, IEventControl
	{
		private readonly DriverBase m_driver;
		private readonly CodeItemType m_type;
		private readonly bool m_events;
		private ListBox m_list = new ListBox();

		public event CodeItemChangedEventHandler CodeItemChanged;
		public event EventItemChangedEventHandler EventItemChanged;

		public DriverItemsControl(DriverBase driver, CodeItemType type)
		{
			m_driver = driver;
			m_type = type;
			m_list.Dock = DockStyle.Fill;
			m_list.IntegralHeight = false;
			m_list.FormattingEnabled = true;
			m_list.Format += new ListControlConvertEventHandler(OnFormat);
			m_list.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			Controls.Add(m_list);
			Size = new Size(300, 200);
			Fill(type == CodeItemType.Command ? (IEnumerable)driver.Commands : driver.Conditionals);
		}

		/// <summary>The events panel.</summary>
		public DriverItemsControl(DriverBase driver) : this(driver, CodeItemType.Command)
		{
			m_events = true;
			m_list.Items.Clear();
			Fill(driver.Events);
		}

		private void Fill(IEnumerable items)
		{
			foreach (object item in items)
			{
				m_list.Items.Add(item);
			}
		}

		/// <summary>"If", "While" or nothing, then the description.</summary>
		private string Description(object item)
		{
			if (item is DriverEvent)
			{
				return ((DriverEvent)item).RawDescription;
			}
			string description = ((DriverCodeItem)item).RawDescription;
			if (m_type == CodeItemType.Conditional)
			{
				return "If " + description;
			}
			if (m_type == CodeItemType.Loop)
			{
				return "While " + description;
			}
			return description;
		}

		private void OnFormat(object sender, ListControlConvertEventArgs e)
		{
			e.Value = Description(e.ListItem).Replace("NAME", m_driver.Name);
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			object item = m_list.SelectedItem;
			if (item == null)
			{
				return;
			}
			if (m_events)
			{
				if (EventItemChanged != null)
				{
					EventItemChanged(((DriverEvent)item).ID, Description(item));
				}
			}
			else if (CodeItemChanged != null)
			{
				CodeItemChanged(m_type, Description(item), ((DriverCodeItem)item).Data);
			}
		}
	}
}
