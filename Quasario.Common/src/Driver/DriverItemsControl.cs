using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

namespace Quasario.Common.Driver
{
	/// <summary>
	/// The default commands, conditionals, loops or events panel: a list of the driver's items.
	/// Choosing one reports it as a code item (commands and conditionals) or an event. Under the list
	/// stands an editor for each parameter the chosen item declares; its value takes the place of the
	/// description's INTEGER (or STRING) and goes into the item's XML, reported again as it changes. A conditional
	/// that compares (LOGIC in its description) gets a comparison first, which fills LOGIC and the XML's logic.
	/// </summary>
	public class DriverItemsControl : UserControl, ICodeItemControl, IEventControl
	{
		private static readonly string[] s_logicText = { "equal to", "not equal to", "less than", "greater than", "less than or equal to", "greater than or equal to" };
		private static readonly string[] s_logic = { "EQUAL", "NOT_EQUAL", "LESS_THAN", "GREATER_THAN", "LESS_THAN_OR_EQUAL", "GREATER_THAN_OR_EQUAL" };

		private readonly DriverBase m_driver;
		private readonly CodeItemType m_type;
		private readonly bool m_events;
		private ListBox m_list = new ListBox();
		private FlowLayoutPanel m_parameters = new FlowLayoutPanel();
		private ComboBox m_logic;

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
			m_parameters.Dock = DockStyle.Bottom;
			m_parameters.AutoSize = true;
			Controls.Add(m_list);
			Controls.Add(m_parameters);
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
			else
			{
				ShowParameters((DriverCodeItem)item);
				Report();
			}
		}

		/// <summary>A label and a value editor for each declared parameter: a list to pick from, a number in its range, or text.</summary>
		private void ShowParameters(DriverCodeItem item)
		{
			m_parameters.Controls.Clear();
			m_logic = null;
			DriverConditional conditional = item as DriverConditional;
			if (conditional != null && item.RawDescription.Contains("LOGIC"))
			{
				Label label = new Label();
				label.AutoSize = true;
				label.Text = "LOGIC";
				label.Anchor = AnchorStyles.Left;
				m_logic = new ComboBox();
				m_logic.Name = "LOGIC";
				m_logic.DropDownStyle = ComboBoxStyle.DropDownList;
				m_logic.Width = 150;
				m_logic.Items.AddRange(s_logicText);
				m_logic.SelectedIndex = conditional.Condition != null ? Math.Max(0, Array.IndexOf(s_logic, conditional.Condition.ToString())) : 0;
				m_logic.SelectedIndexChanged += delegate { Report(); };
				m_parameters.Controls.Add(label);
				m_parameters.Controls.Add(m_logic);
			}
			foreach (DriverParameter parameter in item.DeclaredParameters)
			{
				DriverParameter set = item.GetParameter(parameter.Name);
				string value = set != null ? set.Value : null;
				Label label = new Label();
				label.AutoSize = true;
				label.Text = parameter.Name;
				label.Anchor = AnchorStyles.Left;
				Control editor;
				if (parameter.Items.Count > 0)
				{
					ComboBox combo = new ComboBox();
					combo.DropDownStyle = ComboBoxStyle.DropDownList;
					combo.Items.AddRange(parameter.Items.ToArray());
					combo.SelectedIndex = Math.Max(0, parameter.Items.IndexOf(value));
					combo.SelectedIndexChanged += delegate { Report(); };
					editor = combo;
				}
				else if (parameter.Type == "INTEGER")
				{
					NumericUpDown numeric = new NumericUpDown();
					numeric.Minimum = parameter.Minimum;
					numeric.Maximum = parameter.Maximum;
					int number;
					numeric.Value = int.TryParse(value, out number) ? Math.Min(Math.Max(number, parameter.Minimum), parameter.Maximum) : parameter.Minimum;
					numeric.ValueChanged += delegate { Report(); };
					numeric.TextChanged += delegate { Report(); };
					editor = numeric;
				}
				else
				{
					editor = new TextBox();
					editor.Text = value ?? "";
					editor.TextChanged += delegate { Report(); };
				}
				editor.Name = parameter.Name;
				editor.Tag = parameter;
				m_parameters.Controls.Add(label);
				m_parameters.Controls.Add(editor);
			}
		}

		/// <summary>The chosen item with its parameters' values, each in the place of the first INTEGER or STRING left.</summary>
		private void Report()
		{
			DriverCodeItem item = m_list.SelectedItem as DriverCodeItem;
			if (item == null)
			{
				return;
			}
			string description = Description(item);
			if (m_logic != null)
			{
				((DriverConditional)item).Condition = new ConditionLogic(s_logic[m_logic.SelectedIndex]);
				description = description.Replace("LOGIC", s_logicText[m_logic.SelectedIndex]);
			}
			foreach (Control editor in m_parameters.Controls)
			{
				DriverParameter parameter = editor.Tag as DriverParameter;
				if (parameter == null)
				{
					continue;
				}
				// A number typed reaches Value only once the box is left (by Tab, under Mono), and its text follows
				// a value set only after ValueChanged: a text that reads as a number in range is taken, else the value.
				NumericUpDown numeric = editor as NumericUpDown;
				decimal typed;
				string value = numeric == null ? editor.Text : (decimal.TryParse(numeric.Text, out typed) && typed >= numeric.Minimum && typed <= numeric.Maximum ? typed : numeric.Value).ToString();
				item.AddStaticParameter(parameter.Name, parameter.Type, value);
				string place = parameter.Type == "INTEGER" ? "INTEGER" : "STRING";
				int at = description.IndexOf(place);
				if (at >= 0)
				{
					description = description.Substring(0, at) + value + description.Substring(at + place.Length);
				}
			}
			if (CodeItemChanged != null)
			{
				CodeItemChanged(m_type, description, item.Data);
			}
		}
	}
}
