using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Common.Driver.WizardPages
{
	/// <summary>The manufacturer and model the new driver is saved under.</summary>
	public class InfoWizardPage : WizardPageControl
	{
		private readonly DriverBase m_driver;
		private TextBox m_manufacturer = new TextBox();
		private TextBox m_model = new TextBox();

		public InfoWizardPage(DriverBase driver, string title) : base(title, "Enter the manufacturer and the model of the device.")
		{
			m_driver = driver;
			AddField("Manufacturer:", m_manufacturer, 8);
			AddField("Model:", m_model, 40);
		}

		private void AddField(string text, TextBox box, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, top + 3, 100, 20);
			box.SetBounds(112, top, 320, 20);
			Controls.Add(label);
			Controls.Add(box);
		}

		public override void OnBeforeShow()
		{
			m_manufacturer.Text = m_driver.GetDeviceData("manufacturer");
			m_model.Text = m_driver.GetDeviceData("model");
		}

		public override void OnSaveData()
		{
			m_driver.SetDeviceData("manufacturer", m_manufacturer.Text);
			m_driver.SetDeviceData("model", m_model.Text);
		}
	}

	/// <summary>Edits the pronto code of each of the IR driver's command codes.</summary>
	public class SetCodesWizardPage : WizardPageControl
	{
		private readonly IRProtocolBase m_driver;
		private ListBox m_codes = new ListBox();
		private TextBox m_code = new TextBox();
		/// <summary>
		/// Edited text is kept here, keyed by its CommandCode. The codes themselves change only in
		/// OnSaveData.
		/// </summary>
		private Hashtable m_edited = new Hashtable();

		public SetCodesWizardPage(IRProtocolBase driver, string title) : base(title, "Choose a command and enter its IR code (pronto hex).")
		{
			m_driver = driver;
			m_codes.SetBounds(8, 8, 160, 244);
			m_codes.SelectedIndexChanged += new EventHandler(OnCodeSelected);
			m_code.Multiline = true;
			m_code.ScrollBars = ScrollBars.Vertical;
			m_code.SetBounds(176, 8, 272, 244);
			m_code.TextChanged += new EventHandler(OnCodeChanged);
			Controls.Add(m_codes);
			Controls.Add(m_code);
		}

		public override void OnBeforeShow()
		{
			m_codes.Items.Clear();
			foreach (CommandCode code in m_driver.CommandCodes)
			{
				// An entry is seeded only once, so edits survive the page being shown again.
				if (!m_edited.Contains(code))
				{
					m_edited[code] = code.Code;
				}
				m_codes.Items.Add(code);
			}
		}

		private void OnCodeSelected(object sender, EventArgs e)
		{
			// Setting the text raises OnCodeChanged, which writes the same text back under the
			// same code.
			m_code.Text = (string)m_edited[m_codes.SelectedItem];
		}

		private void OnCodeChanged(object sender, EventArgs e)
		{
			if (m_codes.SelectedItem != null)
			{
				m_edited[m_codes.SelectedItem] = m_code.Text;
			}
		}

		public override void OnSaveData()
		{
			foreach (DictionaryEntry entry in m_edited)
			{
				((CommandCode)entry.Key).Code = (string)entry.Value;
			}
		}
	}

	/// <summary>
	/// The audio/video inputs (isInput true) or outputs of the device, each a connection with a
	/// name and a kind; video connections are numbered from 1000 (outputs 2000), the others from
	/// 3000 (outputs 4000).
	/// </summary>
	public class AudioVideoWizardPage : WizardPageControl
	{
		/// <summary>
		/// This is both the combo's order, with Video as the default, and the set of kinds this
		/// page owns.
		/// </summary>
		private static readonly ConnectionType[] s_kinds = { ConnectionType.Video, ConnectionType.Audio, ConnectionType.COAX, ConnectionType.Other };
		private readonly DriverBase m_driver;
		private readonly bool m_isInput;
		private ListBox m_list = new ListBox();
		private TextBox m_name = new TextBox();
		private ComboBox m_kind = new ComboBox();

		public AudioVideoWizardPage(DriverBase driver, string title, bool isInput) : base(title, "Add the " + (isInput ? "inputs" : "outputs") + " of the device.")
		{
			m_driver = driver;
			m_isInput = isInput;
			m_list.SetBounds(8, 8, 280, 244);
			m_name.SetBounds(296, 8, 152, 20);
			m_kind.DropDownStyle = ComboBoxStyle.DropDownList;
			m_kind.SetBounds(296, 36, 152, 21);
			foreach (ConnectionType kind in s_kinds)
			{
				m_kind.Items.Add(kind);
			}
			m_kind.SelectedIndex = 0;
			Button add = new Button();
			add.Text = "Add";
			add.SetBounds(296, 64, 72, 24);
			add.Click += new EventHandler(OnAdd);
			Button remove = new Button();
			remove.Text = "Remove";
			remove.SetBounds(376, 64, 72, 24);
			remove.Click += new EventHandler(OnRemove);
			Controls.AddRange(new Control[] { m_list, m_name, m_kind, add, remove });
		}

		private bool IsMine(DriverConnection connection)
		{
			// Inputs are consumers and outputs providers. Connections of any other type belong to
			// other pages.
			return connection.Consumer == m_isInput && Array.IndexOf(s_kinds, connection.Type) >= 0;
		}

		public override void OnBeforeShow()
		{
			m_list.Items.Clear();
			foreach (DriverConnection connection in m_driver.Connections)
			{
				if (IsMine(connection))
				{
					m_list.Items.Add(connection);
				}
			}
		}

		private void OnAdd(object sender, EventArgs e)
		{
			if (m_name.Text.Length == 0)
			{
				return;
			}
			ConnectionType kind = (ConnectionType)m_kind.SelectedItem;
			// The base is only a floor; the new ID is one above the highest ID already listed,
			// whatever its kind. With video input 1000 and audio input 3000 listed, a new video
			// input gets 3001.
			int id = (kind == ConnectionType.Video ? 1000 : 3000) + (m_isInput ? 0 : 1000);
			foreach (DriverConnection connection in m_list.Items)
			{
				id = Math.Max(id, connection.ID + 1);
			}
			// The class name is the kind in capitals, such as "VIDEO". The connection lives only
			// in the list until OnSaveData.
			m_list.Items.Add(new DriverConnection(id, m_name.Text, kind, m_isInput, kind.ToString().ToUpper()));
			m_name.Text = "";
		}

		private void OnRemove(object sender, EventArgs e)
		{
			if (m_list.SelectedItem != null)
			{
				m_list.Items.Remove(m_list.SelectedItem);
			}
		}

		public override void OnSaveData()
		{
			// The values are copied first so that removing does not change the collection being
			// enumerated.
			foreach (DriverConnection connection in new ArrayList(m_driver.Connections.Values))
			{
				if (IsMine(connection))
				{
					m_driver.Connections.Remove(connection);
				}
			}
			// The list replaces all of this page's connections; connections owned by other pages
			// are left as they are.
			foreach (DriverConnection connection in m_list.Items)
			{
				m_driver.Connections.Add(connection);
			}
		}
	}

	/// <summary>How the controller turns the device on and off: the power_management_method and power_delay capabilities.</summary>
	public class PMMethodWizardPage : WizardPageControl
	{
		private readonly DriverBase m_driver;
		private ComboBox m_method = new ComboBox();
		private NumericUpDown m_delay = new NumericUpDown();

		public PMMethodWizardPage(DriverBase driver, string title) : base(title, "Choose how the device is turned on and off, and how long it needs to power up (ms).")
		{
			m_driver = driver;
			m_method.DropDownStyle = ComboBoxStyle.DropDownList;
			m_method.Items.AddRange(new object[] { "None", "Discrete", "Toggle" });
			m_method.SetBounds(8, 8, 200, 21);
			// The delay runs from 0 to 60000 ms. A stored power_delay outside that range throws
			// when the page is shown.
			m_delay.Maximum = 60000;
			m_delay.SetBounds(8, 40, 100, 20);
			Controls.Add(m_method);
			Controls.Add(m_delay);
		}

		public override void OnBeforeShow()
		{
			// The stored method is expected to be one of the three names listed.
			m_method.SelectedItem = m_driver.GetCapability("power_management_method", "None");
			m_delay.Value = Convert.ToDecimal(m_driver.GetCapability("power_delay", "0"));
		}

		public override void OnSaveData()
		{
			m_driver.AddCapability("power_management_method", (string)m_method.SelectedItem);
			m_driver.AddCapability("power_delay", m_delay.Value.ToString());
		}
	}

	/// <summary>A list of the driver's items whose text (a state's label, the others' description) the user edits in place.</summary>
	public class ItemsTextWizardPage : WizardPageControl
	{
		private ListView m_list = new ListView();
		private readonly IEnumerable m_items;
		private readonly bool m_editName;

		protected ItemsTextWizardPage(IEnumerable items, string title, bool editName)
			: base(title, editName ? "Click an item to rename it." : "Click an item to change its text; NAME stands for the device name.")
		{
			m_items = items;
			m_editName = editName;
			m_list.View = View.List;
			// In-place editing changes only the list item's Text; the driver items take it in
			// OnSaveData.
			m_list.LabelEdit = true;
			m_list.SetBounds(8, 8, 440, 244);
			Controls.Add(m_list);
		}

		public override void OnBeforeShow()
		{
			m_list.Items.Clear();
			foreach (DriverItem item in m_items)
			{
				// The Tag keeps the driver item so OnSaveData writes back to the same item.
				m_list.Items.Add(m_editName ? item.Name : item.RawDescription).Tag = item;
			}
		}

		public override void OnSaveData()
		{
			foreach (ListViewItem listItem in m_list.Items)
			{
				DriverItem item = (DriverItem)listItem.Tag;
				if (m_editName)
				{
					item.Name = listItem.Text;
				}
				else
				{
					item.RawDescription = listItem.Text;
				}
			}
		}
	}

	public class StateWizardPage : ItemsTextWizardPage
	{
		/// <summary>
		/// States are renamed; commands, conditionals and events have their descriptions edited.
		/// </summary>
		public StateWizardPage(DriverBase driver, string title) : base(driver.States, title, true)
		{
		}
	}

	public class CommandsWizardPage : ItemsTextWizardPage
	{
		public CommandsWizardPage(DriverBase driver, string title) : base(driver.Commands, title, false)
		{
		}
	}

	public class ConditionalsWizardPage : ItemsTextWizardPage
	{
		public ConditionalsWizardPage(DriverBase driver, string title) : base(driver.Conditionals, title, false)
		{
		}
	}

	public class EventsWizardPage : ItemsTextWizardPage
	{
		public EventsWizardPage(DriverBase driver, string title) : base(driver.Events, title, false)
		{
		}
	}
}
