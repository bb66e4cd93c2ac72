/*
 * Builds a "devicecommand" XML action that assigns a device to the edited variable, and reports it
 * through CodeItemChanged. The value is either a constant device picked from a sorted list or the
 * value of another variable picked from a list of enterable-list variables. The radio buttons set
 * m_CurrentSelectionType. Every selection change calls UpdateCodeItem, which rebuilds the
 * description and XML from the current control state. UpdateCodeItem also sets which input is
 * enabled and raises the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using Quasario.Client;
using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Programming
{
	/// <summary>
	/// Summary description for DeviceCommandsControl.
	/// </summary>
	public class DeviceCommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
        /// <summary>
        /// Backing delegate for CodeItemChanged; UpdateCodeItem raises it only when at least one
        /// listener is attached.
        /// </summary>
        private event CodeItemChangedEventHandler _codeItemChangedEventHandler;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton m_valueButton;
        private System.Windows.Forms.ComboBox m_valueBox;
        private System.Windows.Forms.ComboBox m_variableListComboBox;
        private System.Windows.Forms.RadioButton m_setValueButton;
		/// <summary>
		/// Target variable: its VariableID becomes owneriditem, its Name appears in descriptions,
		/// and its ReadOnly flag locks every input.
		/// </summary>
		private Variable m_variable;
        /// <summary>
        /// Current mode, starting at SetConst (value 0) until a radio handler changes it.
        /// </summary>
        private SelectionTypes m_CurrentSelectionType;

        /// <summary>
        /// Orders devices by their ToString text using String.Compare.
        /// </summary>
        private class DeviceItemComparer : System.Collections.IComparer
        {
            #region IComparer Members

            /// <summary>
            /// If ToString throws, for example on a null item, the result stays -1 and x sorts
            /// before y.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnValue = -1;
                try
                {
                    returnValue = String.Compare( x.ToString(), y.ToString() );
                }
                catch (Exception )
                {
                }

                return returnValue;
            }

            #endregion
        }

        /// <summary>
        /// Default is an alias of SetConst, so both equal 0.
        /// </summary>
        private enum SelectionTypes:int
        {
            SetConst,
            SetValue,
            Default = SetConst,
        }

		public DeviceCommandsControl(Variable variable)
		{
			m_variable = variable;

			InitializeComponent();

            // Devices are sorted before binding so the drop-down lists them alphabetically.
            System.Collections.ArrayList devices = C4System.Instance.ItemManager.GetAllDevices();
            devices.Sort(new DeviceItemComparer());

			// Binding can raise SelectedIndexChanged and run UpdateCodeItem inside the
			// constructor, before any listener can have subscribed.
			m_valueBox.DataSource = devices;
			if (m_valueBox.Items.Count > 0)
			    m_valueBox.SelectedIndex = 0;

			// For a read-only variable, labels are greyed and every other child is disabled,
			// including both radio buttons, so the mode cannot change.
			if (variable.ReadOnly == true)
			{
				foreach (Control c in Controls)
				{
					if (c is Label)
						c.ForeColor = SystemColors.GrayText;
					else
						c.Enabled = false;
				}
			}
			else
			{
				// Checking this raises OnRadioCheckChanged, which sets SetConst and rebuilds the
				// item.
				m_valueButton.Checked = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}		
			}
			
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_valueButton = new System.Windows.Forms.RadioButton();
			this.m_valueBox = new System.Windows.Forms.ComboBox();
			this.m_variableListComboBox = new System.Windows.Forms.ComboBox();
			this.m_setValueButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// m_valueButton
			// 
			this.m_valueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_valueButton.Location = new System.Drawing.Point(16, 16);
			this.m_valueButton.Name = "m_valueButton";
			this.m_valueButton.Size = new System.Drawing.Size(80, 24);
			this.m_valueButton.TabIndex = 0;
			this.m_valueButton.Tag = "SetConst";
			this.m_valueButton.Text = "Set to Value";
			this.m_valueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_valueBox
			// 
			this.m_valueBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_valueBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_valueBox.ItemHeight = 13;
			this.m_valueBox.Location = new System.Drawing.Point(104, 16);
			this.m_valueBox.MaxDropDownItems = 20;
			this.m_valueBox.Name = "m_valueBox";
			this.m_valueBox.Size = new System.Drawing.Size(144, 21);
			this.m_valueBox.TabIndex = 1;
			this.m_valueBox.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
			// 
			// m_variableListComboBox
			// 
			this.m_variableListComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_variableListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_variableListComboBox.Location = new System.Drawing.Point(32, 80);
			this.m_variableListComboBox.Name = "m_variableListComboBox";
			this.m_variableListComboBox.Size = new System.Drawing.Size(216, 21);
			this.m_variableListComboBox.Sorted = true;
			this.m_variableListComboBox.TabIndex = 6;
			this.m_variableListComboBox.SelectedIndexChanged += new System.EventHandler(this.VariableListIndexChanged);
			// 
			// m_setValueButton
			// 
			this.m_setValueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_setValueButton.Location = new System.Drawing.Point(16, 56);
			this.m_setValueButton.Name = "m_setValueButton";
			this.m_setValueButton.TabIndex = 5;
			this.m_setValueButton.Tag = "SetValue";
			this.m_setValueButton.Text = "Set to Value of ";
			this.m_setValueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// DeviceCommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_variableListComboBox);
			this.Controls.Add(this.m_setValueButton);
			this.Controls.Add(this.m_valueBox);
			this.Controls.Add(this.m_valueButton);
			this.Name = "DeviceCommandsControl";
			this.Size = new System.Drawing.Size(264, 128);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}
		#endregion

        #region ICodeItemControl Members

        public event CodeItemChangedEventHandler CodeItemChanged
        {
            add { _codeItemChangedEventHandler += value; }
            remove { _codeItemChangedEventHandler -= value; }
        }

        #endregion

        /// <summary>
        /// Rebuilds the whole item from current control state each time, with no caching. For a
        /// variable with ID 7 and device ID 12 in SetConst mode it yields &lt;devicecommand
        /// name="=" owneridtype="variable" owneriditem="7"&gt;&lt;param name="value"
        /// type="int"&gt;12&lt;/param&gt;&lt;/devicecommand&gt;.
        /// </summary>
        private void UpdateCodeItem()
        {
            string strDescription = "";
            string strDefinition = "";

            // No WriteStartDocument call is made, so the string holds only the element, without an
            // XML declaration.
            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlTextWriter xml = new XmlTextWriter(sw);
            xml.WriteStartElement("devicecommand");
            xml.WriteAttributeString("name", "=");
            xml.WriteAttributeString("owneridtype", "variable");
            xml.WriteAttributeString("owneriditem", m_variable.VariableID.ToString());

            // Enabled state is derived from the mode on every rebuild, so the two inputs never
            // disagree with the selected radio button; a read-only variable keeps both disabled.
            m_valueBox.Enabled = (m_variable.ReadOnly != true) && (m_CurrentSelectionType == SelectionTypes.SetConst);
            m_variableListComboBox.Enabled = (m_variable.ReadOnly != true) && (m_CurrentSelectionType == SelectionTypes.SetValue);

            switch (m_CurrentSelectionType)
            {
                case SelectionTypes.SetConst:
                    {
                        // With no ValueMember set, SelectedValue is the bound Device object
                        // itself. If nothing is selected, no param is written, but the event still
                        // fires with an empty description.
                        Device device = m_valueBox.SelectedValue as Device;
                        if( device != null )
                        {
                            strDescription = String.Format("NAME->{0} = {1}", m_variable.Name, device.ToString() );
                            xml.WriteStartElement("param");
                            xml.WriteAttributeString("name", "value");
                            xml.WriteAttributeString("type", "int");
                            xml.WriteString(device.ID.ToString());
                            xml.WriteEndElement();
                        }
                    }
                    break;
                case SelectionTypes.SetValue:
                    {
                        // The source variable is described by three params: an empty "variable"
                        // marker, then its deviceid and its variableid.
                        Variable variable = m_variableListComboBox.SelectedItem as Variable;
                        strDescription = String.Format("Set NAME->{0} to the value of {1}", m_variable.Name, variable.ToString());
                        xml.WriteStartElement("param");
                        xml.WriteAttributeString("name", "variable");
                        xml.WriteAttributeString("type", "int");
                        xml.WriteEndElement();
                        xml.WriteStartElement("param");
                        xml.WriteAttributeString("name", "deviceid");
                        xml.WriteAttributeString("type", "int");
                        xml.WriteString(variable.DeviceID.ToString());
                        xml.WriteEndElement();
                        xml.WriteStartElement("param");
                        xml.WriteAttributeString("name", "variableid");
                        xml.WriteAttributeString("type", "int");
                        xml.WriteString(variable.VariableID.ToString());
                        xml.WriteEndElement();
                    }
                    break;
            }

            // Closes the root element; Close flushes the writer so sw holds the complete text.
            xml.WriteEndElement();
            xml.Close();
            strDefinition = sw.ToString();

            if (_codeItemChangedEventHandler != null)
                _codeItemChangedEventHandler(CodeItemType.Action, strDescription, strDefinition);
        }

        private void OnLoad(Object sender, EventArgs e)
        {
            // Only EnterableList variables are offered as a source for the value.
            System.Collections.ArrayList arrVariableList = C4System.Instance.VariableManager.GetVariablesOfType(VariableType.EnterableList, true);

            if (arrVariableList.Count > 0)
            {
                foreach (Variable variable in arrVariableList)
                {
                    m_variableListComboBox.Items.Add(variable);
                }
            }

            // With no candidate variables, the SetValue radio button is disabled, so only the
            // constant mode can be reached.
            if (m_variableListComboBox.Items.Count > 0)
                m_variableListComboBox.SelectedIndex = 0;
            else
            {
                m_variableListComboBox.Enabled = false;
                m_setValueButton.Enabled = false;
            }

            // Initial rebuild, so listeners get a definition once the control is shown.
            UpdateCodeItem();
        }

        /// <summary>
        /// Sets the mode from the sender's Tag, which must match the Tag strings set in
        /// InitializeComponent; any other Tag leaves the mode unchanged.
        /// </summary>
        private void OnRadioCheckChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            switch (radioButton.Tag.ToString())
            {
                case "SetConst":
                    m_CurrentSelectionType = SelectionTypes.SetConst;
                    break;
                case "SetValue":
                    m_CurrentSelectionType = SelectionTypes.SetValue;
                    break;
            }
            UpdateCodeItem();
        }

        /// <summary>
        /// Device and variable selection changes only rebuild the item; the mode is unaffected.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }
        private void VariableListIndexChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }
    }
}
