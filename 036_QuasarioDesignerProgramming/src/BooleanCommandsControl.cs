/*
 * Builds the command a boolean variable should run, as a one-line description and a small XML
 * fragment, from four choices: set true, set false, toggle, or copy another boolean variable. The
 * radio buttons record the choice in m_CurrentSelectionType through their Tag strings. Every
 * change of a radio button or the combo box reruns UpdateCodeItem, which rebuilds both outputs and
 * raises CodeItemChanged. OnLoad fills the source-variable list before the first full update.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quasario.Client;
using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Programming
{
	public class BooleanCommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		public event CodeItemChangedEventHandler CodeItemChanged;

		private System.ComponentModel.Container components = null;
		private RadioButton m_trueButton;
		private RadioButton m_toogleButton;
		private RadioButton m_falseButton;
		private RadioButton m_setValueButton;
		private ComboBox m_variableListComboBox;
		private Variable m_variable;
		/// <summary>
		/// Stays Unknown for a read-only variable, because the constructor then checks no button,
		/// so the switch in UpdateCodeItem writes no name attribute.
		/// </summary>
		private SelectionTypes m_CurrentSelectionType;

		private enum SelectionTypes
		{
			Unknown = 0, SetTrue, SetFalse, Toggle, SetValue
		}

		public BooleanCommandsControl(Variable variable)
		{
			m_variable = variable;

			InitializeComponent();

			// read only variable?
			if( variable.ReadOnly )
			{
				// Labels are only greyed so their text stays readable, while every other child
				// control is disabled.
				foreach( Control control in Controls )
				{
					if( control is Label )
					{
						control.ForeColor = SystemColors.GrayText;
					}
					else
					{
						control.Enabled = false;
					}
				}
			}
			else
			{
				// Checking this button already runs UpdateCodeItem through OnRadioCheckChanged,
				// but nothing can have subscribed to CodeItemChanged during the constructor, so
				// that first output reaches no handler.
				m_trueButton.Checked = true;
				m_CurrentSelectionType = SelectionTypes.SetTrue;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_trueButton = new System.Windows.Forms.RadioButton();
			this.m_toogleButton = new System.Windows.Forms.RadioButton();
			this.m_falseButton = new System.Windows.Forms.RadioButton();
			this.m_setValueButton = new System.Windows.Forms.RadioButton();
			this.m_variableListComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// m_trueButton
			// 
			this.m_trueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_trueButton.Location = new System.Drawing.Point(16, 16);
			this.m_trueButton.Name = "m_trueButton";
			this.m_trueButton.Size = new System.Drawing.Size(80, 24);
			this.m_trueButton.TabIndex = 0;
			this.m_trueButton.Tag = "SetTrue";
			this.m_trueButton.Text = "Set to True";
			this.m_trueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_toogleButton
			// 
			this.m_toogleButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_toogleButton.Location = new System.Drawing.Point(16, 96);
			this.m_toogleButton.Name = "m_toogleButton";
			this.m_toogleButton.Size = new System.Drawing.Size(64, 24);
			this.m_toogleButton.TabIndex = 2;
			this.m_toogleButton.Tag = "Toggle";
			this.m_toogleButton.Text = "Toggle";
			this.m_toogleButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_falseButton
			// 
			this.m_falseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_falseButton.Location = new System.Drawing.Point(16, 56);
			this.m_falseButton.Name = "m_falseButton";
			this.m_falseButton.Size = new System.Drawing.Size(80, 24);
			this.m_falseButton.TabIndex = 1;
			this.m_falseButton.Tag = "SetFalse";
			this.m_falseButton.Text = "Set to False";
			this.m_falseButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_setValueButton
			// 
			this.m_setValueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_setValueButton.Location = new System.Drawing.Point(16, 136);
			this.m_setValueButton.Name = "m_setValueButton";
			this.m_setValueButton.TabIndex = 3;
			this.m_setValueButton.Tag = "SetValue";
			this.m_setValueButton.Text = "Set to Value of ";
			this.m_setValueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_variableListComboBox
			// 
			this.m_variableListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_variableListComboBox.Location = new System.Drawing.Point(32, 160);
			this.m_variableListComboBox.Name = "m_variableListComboBox";
			this.m_variableListComboBox.Size = new System.Drawing.Size(272, 21);
			this.m_variableListComboBox.Sorted = true;
			this.m_variableListComboBox.TabIndex = 4;
			this.m_variableListComboBox.Text = "-";
			this.m_variableListComboBox.SelectedIndexChanged += new System.EventHandler(this.VariableListIndexChanged);
			// 
			// BooleanCommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_variableListComboBox);
			this.Controls.Add(this.m_setValueButton);
			this.Controls.Add(this.m_falseButton);
			this.Controls.Add(this.m_toogleButton);
			this.Controls.Add(this.m_trueButton);
			this.Name = "BooleanCommandsControl";
			this.Size = new System.Drawing.Size(320, 232);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// For example, SetTrue on a variable with ID 7 named Lamp gives the description
		/// "NAME-&gt;Lamp = True". It also gives a devicecommand element with
		/// owneridtype="variable", owneriditem="7", name="=" and one int param "value" holding 1.
		/// Toggle writes name="toggle" with no params.
		/// </summary>
		private void UpdateCodeItem()
		{
			string description = "";
			string xml = "";
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(stringWriter);
			writer.WriteStartElement("devicecommand");
			writer.WriteAttributeString("owneridtype","variable");
			writer.WriteAttributeString("owneriditem",m_variable.VariableID.ToString());

			// The source-variable list is usable only for the SetValue choice, and this runs on
			// every update so it follows each radio change.
			m_variableListComboBox.Enabled = m_CurrentSelectionType == SelectionTypes.SetValue;

			switch (m_CurrentSelectionType)
			{
				case SelectionTypes.SetTrue :
					description = string.Format("NAME->{0} = True", m_variable.Name);
					// The name attribute is written in each case before any param child is opened,
					// because XmlTextWriter attaches an attribute to whichever element was started
					// last.
					writer.WriteAttributeString("name","=");
					writer.WriteStartElement("param");
					writer.WriteAttributeString("name","value");
					writer.WriteAttributeString("type","int");
					writer.WriteString("1");
					writer.WriteEndElement();
					break;
				case SelectionTypes.SetFalse :
					description = string.Format("NAME->{0} = False", m_variable.Name);
					writer.WriteAttributeString("name","=");
					writer.WriteStartElement("param");
					writer.WriteAttributeString("name","value");
					writer.WriteAttributeString("type","int");
					writer.WriteString("0");
					writer.WriteEndElement();
					break;
				case SelectionTypes.Toggle :
					description = string.Format("Toggle NAME->{0}", m_variable.Name);
					writer.WriteAttributeString("name","toggle");
					break;
				case SelectionTypes.SetValue :
					// SetValue writes an empty "variable" param, followed by the source variable's
					// device ID and variable ID as int params.
					Variable comparingVar = m_variableListComboBox.SelectedItem as Variable;
					description = string.Format(   "Set NAME->{0} to the value of {1}"
												, m_variable.Name
												, comparingVar.ToString() );
					writer.WriteAttributeString("name","=");
					writer.WriteStartElement("param");
					writer.WriteAttributeString("name","variable");
					writer.WriteAttributeString("type","int");
					writer.WriteEndElement();
					writer.WriteStartElement("param");
					writer.WriteAttributeString("name","deviceid");
					writer.WriteAttributeString("type","int");
					writer.WriteString(comparingVar.DeviceID.ToString());
					writer.WriteEndElement();
					writer.WriteStartElement("param");
					writer.WriteAttributeString("name","variableid");
					writer.WriteAttributeString("type","int");
					writer.WriteString(comparingVar.VariableID.ToString());
					writer.WriteEndElement();
					break;
			}

			writer.WriteEndElement();
			writer.Close();
			xml = stringWriter.ToString();

			if (CodeItemChanged != null)
			{
				CodeItemChanged(CodeItemType.Command, description, xml);
			}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Fills the sorted drop-down with Boolean variables. If none are found, both the list
			// and the SetValue radio button are disabled, so that choice cannot be made.
			ArrayList vars = C4System.Instance.VariableManager.GetVariablesOfType( VariableType.Boolean , true );
			if( vars.Count > 0 )
			{
				foreach( Variable var in vars )
				{
					m_variableListComboBox.Items.Add( var );
				}
			}

			// add items to the combo box
			// if no options are availible, disable the combo box
			if( m_variableListComboBox.Items.Count > 0 )
			{
				m_variableListComboBox.SelectedIndex = 0;
			}
			else
			{
				m_variableListComboBox.Enabled = false;
				m_setValueButton.Enabled = false;
			}

			UpdateCodeItem();
		}

		private void OnRadioCheckChanged(object sender, System.EventArgs e)
		{
			RadioButton button = sender as RadioButton;

			// The Tag strings set in InitializeComponent map each button to a SelectionTypes
			// value, and any other Tag leaves the current selection unchanged.
			switch (button.Tag.ToString())
			{
				case "SetTrue" : m_CurrentSelectionType = SelectionTypes.SetTrue;
					break;
				case "SetFalse" : m_CurrentSelectionType = SelectionTypes.SetFalse;
					break;
				case "Toggle" : m_CurrentSelectionType = SelectionTypes.Toggle;
					break;
				case "SetValue" : m_CurrentSelectionType = SelectionTypes.SetValue;
					break;
			}
			
			UpdateCodeItem();
		}

		private void VariableListIndexChanged(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}
	}
}
