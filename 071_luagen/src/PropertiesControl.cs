using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace lua_gen
{
	/// <summary>
	/// The Lua driver's properties page: one editor row per property of the driver XML (Set sends
	/// UPDATE_PROPERTY), a button per action (LUA_ACTION), the documentation, and a Lua box whose
	/// Execute sends LUA_COMMANDS while the driver's LUA_OUTPUT is appended below it.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		private readonly Dictionary<string, LuaPropertyControl> m_propertyControls = new Dictionary<string, LuaPropertyControl>();
		private TabControl tabControl;
		private TabPage tabPageProperties;
		private TabPage tabPageDocumentation;
		private TabPage tabPageLua;
		private FlowLayoutPanel Properties_panel;
		private FlowLayoutPanel Actions_panel;
		private TextBox Documentation_textBox;
		private TextBox LuaCommands_textBox;
		private Button Execute_button;
		private RichScrollBox LuaOutput_textBox;

		public PropertiesControl(Driver driver)
		{
			InitializeComponent();
			m_driver = driver;

			// A property of a type with no editor gets no row, and its updates are then ignored.
			foreach (PropertyLua property in m_driver.LuaPropertiesList)
			{
				LuaPropertyControl control = CreatePropertyControl(property);
				if (control != null)
				{
					control.DriverHook = m_driver;
					// Rows are keyed by property name; with two of the same name both are shown
					// but only the last gets updates.
					m_propertyControls[property.PropertyName] = control;
					Properties_panel.Controls.Add(control);
				}
			}
			foreach (ActionLua action in m_driver.LuaActionsList)
			{
				Button button = new Button();
				button.AutoSize = true;
				button.Name = "Action_button";
				button.Text = action.ActionName;
				// The action is kept in Tag and read back when the button is clicked.
				button.Tag = action;
				button.Click += new EventHandler(Action_button_Click);
				Actions_panel.Controls.Add(button);
			}
			Documentation_textBox.Text = m_driver.LuaDocumentation;
			// The output so far is shown first; later output is appended by LuaOutputTextChanged.
			LuaOutput_textBox.Text = m_driver.LuaOutputText;

			// Each subscription here is removed in Dispose; the delegates compare equal by target
			// and method.
			m_driver.OnLuaPropertyChanged += new Driver.LuaPropertyChangedHandler(LuaPropertyChanged);
			m_driver.OnLuaPropertyAttribsChanged += new Driver.LuaPropertyAttribsChangedHandler(LuaPropertyAttribsChanged);
			m_driver.OnLuaOutputTextChanged += new Driver.LuaOutputTextChangedHandler(LuaOutputTextChanged);
		}

		private static LuaPropertyControl CreatePropertyControl(PropertyLua property)
		{
			if (property is PropertyLuaString)
				return new LuaPropertyStringControl((PropertyLuaString)property);
			if (property is PropertyRangedInteger)
				return new LuaPropertyRIntegerControl((PropertyRangedInteger)property);
			if (property is PropertyRangedFloat)
				return new LuaPropertyRFloatControl((PropertyRangedFloat)property);
			if (property is PropertyList)
				return new LuaPropertyListControl((PropertyList)property);
			if (property is LuaPropertyDeviceSelector)
				return new LuaPropertyDeviceSelectorControl((LuaPropertyDeviceSelector)property);
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.OnLuaPropertyChanged -= new Driver.LuaPropertyChangedHandler(LuaPropertyChanged);
				m_driver.OnLuaPropertyAttribsChanged -= new Driver.LuaPropertyAttribsChangedHandler(LuaPropertyAttribsChanged);
				m_driver.OnLuaOutputTextChanged -= new Driver.LuaOutputTextChangedHandler(LuaOutputTextChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Docking goes by the reverse of the order added: the Fill boxes are added before the Top
		/// and Bottom controls so those keep their edges and Fill takes the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.tabPageProperties = new TabPage();
			this.tabPageDocumentation = new TabPage();
			this.tabPageLua = new TabPage();
			this.Properties_panel = new FlowLayoutPanel();
			this.Actions_panel = new FlowLayoutPanel();
			this.Documentation_textBox = new TextBox();
			this.LuaCommands_textBox = new TextBox();
			this.Execute_button = new Button();
			this.LuaOutput_textBox = new RichScrollBox();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// Properties_panel
			// 
			this.Properties_panel.AutoScroll = true;
			this.Properties_panel.Dock = DockStyle.Fill;
			this.Properties_panel.FlowDirection = FlowDirection.TopDown;
			this.Properties_panel.WrapContents = false;
			this.Properties_panel.Name = "Properties_panel";
			// 
			// Actions_panel
			// 
			this.Actions_panel.AutoSize = true;
			this.Actions_panel.Dock = DockStyle.Bottom;
			this.Actions_panel.Name = "Actions_panel";
			// 
			// tabPageProperties
			// 
			this.tabPageProperties.Controls.Add(this.Properties_panel);
			this.tabPageProperties.Controls.Add(this.Actions_panel);
			this.tabPageProperties.Name = "tabPageProperties";
			this.tabPageProperties.Text = "Properties";
			// 
			// Documentation_textBox
			// 
			this.Documentation_textBox.Dock = DockStyle.Fill;
			this.Documentation_textBox.Multiline = true;
			this.Documentation_textBox.ReadOnly = true;
			this.Documentation_textBox.ScrollBars = ScrollBars.Vertical;
			this.Documentation_textBox.Name = "Documentation_textBox";
			this.tabPageDocumentation.Controls.Add(this.Documentation_textBox);
			this.tabPageDocumentation.Name = "tabPageDocumentation";
			this.tabPageDocumentation.Text = "Documentation";
			// 
			// LuaCommands_textBox, Execute_button, LuaOutput_textBox
			// 
			this.LuaCommands_textBox.Dock = DockStyle.Top;
			this.LuaCommands_textBox.Multiline = true;
			this.LuaCommands_textBox.ScrollBars = ScrollBars.Vertical;
			this.LuaCommands_textBox.Height = 120;
			this.LuaCommands_textBox.Name = "LuaCommands_textBox";
			this.Execute_button.Dock = DockStyle.Top;
			this.Execute_button.Name = "Execute_button";
			this.Execute_button.Text = "Execute";
			this.Execute_button.Click += new EventHandler(this.Execute_button_Click);
			this.LuaOutput_textBox.Dock = DockStyle.Fill;
			this.LuaOutput_textBox.Multiline = true;
			this.LuaOutput_textBox.ReadOnly = true;
			this.LuaOutput_textBox.ScrollBars = ScrollBars.Vertical;
			this.LuaOutput_textBox.Font = new Font(FontFamily.GenericMonospace, 8.25F);
			this.LuaOutput_textBox.Name = "LuaOutput_textBox";
			this.tabPageLua.Controls.Add(this.LuaOutput_textBox);
			this.tabPageLua.Controls.Add(this.Execute_button);
			this.tabPageLua.Controls.Add(this.LuaCommands_textBox);
			this.tabPageLua.Name = "tabPageLua";
			this.tabPageLua.Text = "Lua";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageProperties);
			this.tabControl.Controls.Add(this.tabPageDocumentation);
			this.tabControl.Controls.Add(this.tabPageLua);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			// 
			// PropertiesControl
			// 
			this.BackColor = Color.White;
			this.Controls.Add(this.tabControl);
			this.Name = "PropertiesControl";
			this.Size = new Size(360, 400);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		// The driver reports on its own thread; the rows are changed on the control's.
		private void LuaPropertyChanged(string name, string value)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Driver.LuaPropertyChangedHandler(LuaPropertyChanged), new object[] { name, value });
				return;
			}
			LuaPropertyControl control;
			if (!m_propertyControls.TryGetValue(name, out control))
				return;
			// Each row type takes the value through its own SetValue; a row type not listed here
			// drops it.
			if (control is LuaPropertyStringControl)
				((LuaPropertyStringControl)control).SetValue(value);
			else if (control is LuaPropertyRIntegerControl)
				((LuaPropertyRIntegerControl)control).SetValue(value);
			else if (control is LuaPropertyRFloatControl)
				((LuaPropertyRFloatControl)control).SetValue(value);
			else if (control is LuaPropertyListControl)
				((LuaPropertyListControl)control).SetValue(value);
			else if (control is LuaPropertyDeviceSelectorControl)
				((LuaPropertyDeviceSelectorControl)control).SetValue(value);
		}

		private void LuaPropertyAttribsChanged(string name, int attribs)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Driver.LuaPropertyAttribsChangedHandler(LuaPropertyAttribsChanged), new object[] { name, attribs });
				return;
			}
			LuaPropertyControl control;
			if (m_propertyControls.TryGetValue(name, out control))
				control.SetAttribs(attribs);
		}

		// Each LUA_OUTPUT is appended, so the box keeps the session's output.
		private void LuaOutputTextChanged(string text)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Driver.LuaOutputTextChangedHandler(LuaOutputTextChanged), new object[] { text });
				return;
			}
			LuaOutput_textBox.AppendText(text);
		}

		private void Action_button_Click(object sender, EventArgs e)
		{
			m_driver.SendLuaAction(((ActionLua)((Button)sender).Tag).ActionCommand);
		}

		private void Execute_button_Click(object sender, EventArgs e)
		{
			// The box text is sent as typed, also when empty.
			m_driver.SendLuaCommands(LuaCommands_textBox.Text);
		}
	}
}
