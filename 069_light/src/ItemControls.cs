using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace light
{
	/// <summary>
	/// The light's conditionals, as "If" or, for a loop, "While" items: on, off, and its level
	/// compared with a percentage (LEVEL, which the driver's Conditional list names).
	/// </summary>
	public class ConditionalsControl : UserControl, ICodeItemControl
	{
		/// <summary>
		/// Parallel to s_logic: the index chosen in comboLogic picks the condition sent, so both
		/// lists keep the same order and length.
		/// </summary>
		private static readonly string[] s_logicText = { "equal to", "not equal to", "less than", "greater than", "less than or equal to", "greater than or equal to" };
		private static readonly string[] s_logic = { "EQUAL", "NOT_EQUAL", "LESS_THAN", "GREATER_THAN", "LESS_THAN_OR_EQUAL", "GREATER_THAN_OR_EQUAL" };

		private readonly Driver m_driver;
		private readonly CodeItemType m_type;
		private ListBox listItems = new ListBox();
		private ComboBox comboLogic = new ComboBox();
		private NumericUpDown numericLevel = new NumericUpDown();

		public event CodeItemChangedEventHandler CodeItemChanged;

		public ConditionalsControl(Driver driver, CodeItemType type)
		{
			m_driver = driver;
			m_type = type;
			listItems.Name = "listItems";
			listItems.IntegralHeight = false;
			listItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listItems.SetBounds(8, 36, 284, 152);
			listItems.FormattingEnabled = true;
			listItems.Format += new ListControlConvertEventHandler(OnFormat);
			listItems.SelectedIndexChanged += new EventHandler(OnItemChanged);
			comboLogic.Name = "comboLogic";
			comboLogic.DropDownStyle = ComboBoxStyle.DropDownList;
			comboLogic.SetBounds(8, 8, 150, 21);
			comboLogic.Items.AddRange(s_logicText);
			// Set before the handler below is attached, as the level range is, so nothing is
			// reported while the control is built.
			comboLogic.SelectedIndex = 0;
			comboLogic.SelectedIndexChanged += new EventHandler(OnItemChanged);
			numericLevel.Name = "numericLevel";
			numericLevel.SetBounds(166, 8, 56, 20);
			numericLevel.Minimum = Driver.c_LightMinLevel;
			numericLevel.Maximum = Driver.c_LightMaxLevel;
			numericLevel.ValueChanged += new EventHandler(OnItemChanged);
			Controls.AddRange(new Control[] { listItems, comboLogic, numericLevel });
			BackColor = Color.White;
			Size = new Size(300, 196);

			bool hasLevel = false;
			foreach (DriverConditional conditional in driver.Conditionals)
			{
				listItems.Items.Add(conditional);
				hasLevel |= conditional.Name == Conditional.LEVEL.ToString();
			}
			// LEVEL is matched by name; when the driver lists none, one is added so the level
			// conditional is always offered.
			if (!hasLevel)
			{
				listItems.Items.Add(new DriverConditional((int)Conditional.LEVEL, Conditional.LEVEL.ToString(), "the level of NAME is LOGIC INTEGER%"));
			}
			// With nothing selected this only disables the logic and level boxes; no
			// CodeItemChanged is raised.
			OnItemChanged(null, EventArgs.Empty);
		}

		private void OnFormat(object sender, ListControlConvertEventArgs e)
		{
			e.Value = ((DriverCodeItem)e.ListItem).RawDescription.Replace("NAME", m_driver.Name);
		}

		/// <summary>The level and comparison go with LEVEL only: LEVEL (INTEGER) and the logic.</summary>
		private void OnItemChanged(object sender, EventArgs e)
		{
			DriverConditional item = listItems.SelectedItem as DriverConditional;
			bool isLevel = item != null && item.Name == Conditional.LEVEL.ToString();
			comboLogic.Enabled = numericLevel.Enabled = isLevel;
			if (item == null)
			{
				return;
			}
			string text = item.RawDescription.Replace("NAME", m_driver.Name);
			if (isLevel)
			{
				// The listed item itself is changed, so item.Data carries the comparison and level
				// chosen last.
				item.Condition = new ConditionLogic(s_logic[comboLogic.SelectedIndex]);
				item.AddStaticParameter("LEVEL", "INTEGER", numericLevel.Value.ToString());
				text = text.Replace("LOGIC", comboLogic.Text).Replace("INTEGER", numericLevel.Value.ToString());
			}
			// Loops read "While ...", every other type "If ...".
			text = (m_type == CodeItemType.Loop ? "While " : "If ") + text;
			if (CodeItemChanged != null)
			{
				CodeItemChanged(m_type, text, item.Data);
			}
		}
	}

	/// <summary>The light's events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}
}
