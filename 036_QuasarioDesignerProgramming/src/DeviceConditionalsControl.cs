/*
 * Builds a "deviceconditional" XML condition that tests the edited variable against a device,
 * either a constant device or the value of another variable. The caller's CodeItemType selects the
 * "If" or "While" wording and is passed back with each change. Each row has its own comparison
 * combo, filled with CompareOperation objects in OnLoad. m_CheckType records which row is active.
 * UpdateCodeItem does nothing until m_IsLoaded is set, so events raised while the constructor and
 * OnLoad fill the controls are ignored. After that, every radio, operator or operand change
 * rebuilds the description and XML, enables only the active row's inputs, and raises
 * CodeItemChanged.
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
	/// Summary description for DeviceConditionalsControl.
	/// </summary>
	public class DeviceConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
        private event CodeItemChangedEventHandler _codeItemChangedEventHandler;

        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox m_operatorsCombo;
		private System.Windows.Forms.RadioButton m_operatorButton;
		private System.Windows.Forms.ComboBox m_operandBox;
        private System.Windows.Forms.ComboBox VariableList_ComboBox;
        private System.Windows.Forms.Label ValueOf_label;
        private System.Windows.Forms.ComboBox CompareOperation_ComboBox;
        private System.Windows.Forms.RadioButton Variable_RadioButton;
        /// <summary>
        /// Variable being tested; supplies owneriditem and the NAME in the description.
        /// </summary>
        private Variable m_variable;
        /// <summary>
        /// Item kind reported to listeners; also picks "If" or "While" in ConditionalString.
        /// </summary>
        private CodeItemType m_type;

        /// <summary>
        /// Orders devices by ToString text; if ToString throws, the result stays -1.
        /// </summary>
        private class DeviceItemComparer : System.Collections.IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                int returnValue = -1;
                try
                {
                    returnValue = String.Compare(x.ToString(), y.ToString());
                }
                catch (Exception )
                {
                }

                return returnValue;
            }

            #endregion
        }
        /// <summary>
        /// Which row is active; DEFAULT aliases CONSTANT, so both equal 0.
        /// </summary>
        private enum CheckAgainst : int
        {
            CONSTANT,
            VARIABLE,
            DEFAULT = CONSTANT,
        }

        private CheckAgainst m_CheckType;

        /// <summary>
        /// Stays false until OnLoad has replaced the designer's string operators with
        /// CompareOperation items; UpdateCodeItem returns early while false.
        /// </summary>
        private bool m_IsLoaded;

		public DeviceConditionalsControl(Variable variable, CodeItemType type)
		{
			m_variable = variable;

			InitializeComponent();

            System.Collections.ArrayList devices = C4System.Instance.ItemManager.GetAllDevices();
            devices.Sort(new DeviceItemComparer());
            // Binding and selecting raise OnOperandChanged here, but the m_IsLoaded guard turns
            // those calls into no-ops.
            m_operandBox.DataSource = devices;
			if (m_operandBox.Items.Count > 0)
				m_operandBox.SelectedIndex = 0;

            // Raises OnRadioCheckChanged, which is also ignored at this point; the next line sets
            // the mode explicitly.
            m_operatorButton.Checked = true;
            m_CheckType = CheckAgainst.CONSTANT;

            m_type = type;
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
			this.m_operatorButton = new System.Windows.Forms.RadioButton();
			this.m_operatorsCombo = new System.Windows.Forms.ComboBox();
			this.m_operandBox = new System.Windows.Forms.ComboBox();
            this.VariableList_ComboBox = new System.Windows.Forms.ComboBox();
            this.ValueOf_label = new System.Windows.Forms.Label();
            this.CompareOperation_ComboBox = new System.Windows.Forms.ComboBox();
            this.Variable_RadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
			// 
			// m_operatorButton
			// 
			this.m_operatorButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_operatorButton.Location = new System.Drawing.Point(16, 16);
			this.m_operatorButton.Name = "m_operatorButton";
			this.m_operatorButton.Size = new System.Drawing.Size(40, 24);
			this.m_operatorButton.TabIndex = 8;
			this.m_operatorButton.Tag = "CONSTANT";
			this.m_operatorButton.Text = "Is";
			this.m_operatorButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_operatorsCombo
			// 
			this.m_operatorsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_operatorsCombo.Items.AddRange(new object[] {
                                                                  "=",
																  "!="});
			this.m_operatorsCombo.Location = new System.Drawing.Point(56, 16);
			this.m_operatorsCombo.Name = "m_operatorsCombo";
			this.m_operatorsCombo.Size = new System.Drawing.Size(48, 21);
			this.m_operatorsCombo.TabIndex = 9;
			this.m_operatorsCombo.SelectedIndexChanged += new System.EventHandler(this.OnOperatorChanged);
			// 
			// m_operandBox
			// 
			this.m_operandBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_operandBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_operandBox.ItemHeight = 13;
			this.m_operandBox.Location = new System.Drawing.Point(112, 14);
			this.m_operandBox.MaxDropDownItems = 20;
			this.m_operandBox.Name = "m_operandBox";
			this.m_operandBox.Size = new System.Drawing.Size(184, 21);
			this.m_operandBox.TabIndex = 10;
			this.m_operandBox.SelectedIndexChanged += new System.EventHandler(this.OnOperandChanged);
			// 
			// VariableList_ComboBox
			// 
			this.VariableList_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.VariableList_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.VariableList_ComboBox.Location = new System.Drawing.Point(32, 80);
			this.VariableList_ComboBox.Name = "VariableList_ComboBox";
			this.VariableList_ComboBox.Size = new System.Drawing.Size(264, 21);
			this.VariableList_ComboBox.Sorted = true;
			this.VariableList_ComboBox.TabIndex = 25;
			this.VariableList_ComboBox.Text = "comboBox1";
			this.VariableList_ComboBox.SelectedIndexChanged += new System.EventHandler(this.OnOperandChanged);
			// 
			// ValueOf_label
			// 
			this.ValueOf_label.Location = new System.Drawing.Point(112, 48);
			this.ValueOf_label.Name = "ValueOf_label";
			this.ValueOf_label.Size = new System.Drawing.Size(64, 23);
			this.ValueOf_label.TabIndex = 24;
			this.ValueOf_label.Text = "the value of";
			this.ValueOf_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CompareOperation_ComboBox
			// 
			this.CompareOperation_ComboBox.Items.AddRange(new object[] {
                                                                           "=",
																		   "!="});
			this.CompareOperation_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CompareOperation_ComboBox.Location = new System.Drawing.Point(56, 48);
			this.CompareOperation_ComboBox.Name = "CompareOperation_ComboBox";
			this.CompareOperation_ComboBox.Size = new System.Drawing.Size(48, 21);
			this.CompareOperation_ComboBox.TabIndex = 23;
			this.CompareOperation_ComboBox.Text = "-";
			this.CompareOperation_ComboBox.SelectedIndexChanged += new System.EventHandler(this.OnOperatorChanged);
			// 
			// Variable_RadioButton
			// 
			this.Variable_RadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Variable_RadioButton.Location = new System.Drawing.Point(16, 48);
			this.Variable_RadioButton.Name = "Variable_RadioButton";
			this.Variable_RadioButton.Size = new System.Drawing.Size(40, 24);
			this.Variable_RadioButton.TabIndex = 22;
			this.Variable_RadioButton.Tag = "VARIABLE";
			this.Variable_RadioButton.Text = "Is";
			this.Variable_RadioButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// DeviceConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.VariableList_ComboBox);
			this.Controls.Add(this.ValueOf_label);
			this.Controls.Add(this.CompareOperation_ComboBox);
			this.Controls.Add(this.Variable_RadioButton);
			this.Controls.Add(this.m_operandBox);
			this.Controls.Add(this.m_operatorsCombo);
			this.Controls.Add(this.m_operatorButton);
			this.Name = "DeviceConditionalsControl";
			this.Size = new System.Drawing.Size(304, 128);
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

        private void UpdateCodeItem()
        {
            // Before OnLoad the combos still hold the plain strings "=" and "!=", so SelectedItem
            // as CompareOperation would give null.
            if (!m_IsLoaded)
                return;

            string strDescription = "";
            string strDefinition = "";

            // Both rows are disabled first, and the active branch re-enables only its own row, so
            // exactly one row is editable after each rebuild.
            this.ConstantBoxesEnabled = false;
            this.VariableBoxesEnabled = false;

            CompareOperation operation = null;

            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlTextWriter xml = new XmlTextWriter(sw);
            // The "name" attribute is written inside a case, after the owner attributes but before
            // the first param element, while the writer still accepts attributes on the root.
            xml.WriteStartElement("deviceconditional");
            xml.WriteAttributeString("owneridtype", "variable");
            xml.WriteAttributeString("owneriditem", m_variable.VariableID.ToString());
            switch (m_CheckType)
            {
                case CheckAgainst.CONSTANT:
                    {
                        this.ConstantBoxesEnabled = true;

                        operation = m_operatorsCombo.SelectedItem as CompareOperation;
                        Device device = m_operandBox.SelectedValue as Device;
                        // With no device selected, the writer is closed and no event is raised, so
                        // listeners keep the previous definition.
                        if (device == null)
                        {
                            xml.Close();
                            return;
                        }

                        // Example shape: "If NAME->Lamp", then the operation's DescriptionStr and
                        // the device text; the operation's XmlStr becomes the root name attribute.
                        strDescription = String.Format("{0} NAME->{1} {2} {3}", ConditionalString, m_variable.Name, operation.DescriptionStr, device.ToString());
                        xml.WriteAttributeString("name", operation.XmlStr);
                        xml.WriteStartElement("param");
                        xml.WriteAttributeString("name", "value");
                        xml.WriteAttributeString("type", "int");
                        xml.WriteString(device.ID.ToString());
                        xml.WriteEndElement();
                    }
                    break;
                case CheckAgainst.VARIABLE:
                    {
                        this.VariableBoxesEnabled = true;
                                        
                        operation = CompareOperation_ComboBox.SelectedItem as CompareOperation;
                        Variable variable = VariableList_ComboBox.SelectedItem as Variable;

                        // The source variable is encoded as an empty "variable" param plus its
                        // deviceid and variableid params.
                        strDescription = String.Format("{0} NAME->{1} is {2} the value in {3}", ConditionalString, m_variable.Name, operation.DescriptionStr, variable.ToString());

                        xml.WriteAttributeString("name", operation.XmlStr);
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
            xml.WriteEndElement();
            xml.Close();
            strDefinition = sw.ToString();

            if (_codeItemChangedEventHandler != null)
                _codeItemChangedEventHandler(m_type, strDescription, strDefinition);
        }

        private void OnLoad(Object sender, EventArgs e)
        {
            // Both combos are refilled before m_IsLoaded is set, so their SelectedIndex changes do
            // not rebuild early.
            FillComparisonComboBox(this.m_operatorsCombo);
            FillComparisonComboBox(this.CompareOperation_ComboBox);

            System.Collections.ArrayList arrVariableList = C4System.Instance.VariableManager.GetVariablesOfType(VariableType.EnterableList, true);

            if (arrVariableList.Count > 0)
            {
                foreach (Variable variable in arrVariableList)
                {
                    VariableList_ComboBox.Items.Add(variable);
                }
            }

            // With no candidate variables, the VARIABLE radio is disabled, so only the constant
            // row can become active.
            if (VariableList_ComboBox.Items.Count > 0)
                VariableList_ComboBox.SelectedIndex = 0;
            else
            {
                VariableList_ComboBox.Enabled = false;
                Variable_RadioButton.Enabled = false;
            }

            // Set only after all lists are filled; the call below is the first rebuild that
            // produces output.
            m_IsLoaded = true;

            UpdateCodeItem();
        }

        /// <summary>
        /// Write-only switch for the constant row: the operator combo and the device list.
        /// </summary>
        private bool ConstantBoxesEnabled
        {
            set
            {
                m_operatorsCombo.Enabled = value;
                m_operandBox.Enabled = value;
            }
        }

        /// <summary>
        /// Write-only switch for the variable row, including its "the value of" label.
        /// </summary>
        private bool VariableBoxesEnabled
        {
            set
            {
                this.CompareOperation_ComboBox.Enabled = value;
                this.ValueOf_label.Enabled = value;
                this.VariableList_ComboBox.Enabled = value;
            }
        }

        private void OnRadioCheckChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            // Ignores non-RadioButton senders; the mode comes from the Tag strings set in
            // InitializeComponent.
            if (radioButton != null)
            {
                switch (radioButton.Tag.ToString())
                {
                    case "CONSTANT":
                        m_CheckType = CheckAgainst.CONSTANT;
                        break;
                    case "VARIABLE":
                        m_CheckType = CheckAgainst.VARIABLE;
                        break;
                }
                UpdateCodeItem();
            }
        }

        private void OnOperatorChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }

        private void OnOperandChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }

        private void CompareOperation_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }

        private void VariableList_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }


        /// <summary>
        /// Any type other than Conditional gives "While".
        /// </summary>
        private String ConditionalString
        {
            get
            { 
                return ((m_type == CodeItemType.Conditional) ? "If" : "While" );
            }
        }

        /// <summary>
        /// Replaces the existing items with the two shared CompareOperation instances and selects
        /// index 0, the equality operation.
        /// </summary>
        private void FillComparisonComboBox(ComboBox CurComboBox)
        {
            CurComboBox.Items.Clear();
            CurComboBox.Items.Add(ProgrammingView.CompareEqual);
            CurComboBox.Items.Add(ProgrammingView.CompareNotEqual);
            CurComboBox.SelectedIndex = 0;
        }
    }
}
