/*
 * Builds an If or While condition on a boolean variable, as a description and a deviceconditional
 * XML fragment. The condition tests whether the variable is false, true, or equal or not equal to
 * another boolean variable. The radio buttons set m_CheckType through their Tag strings, and each
 * radio or combo change calls UpdateCodeItem. UpdateCodeItem rebuilds both outputs and raises
 * CodeItemChanged with the CodeItemType given at construction. It does nothing until OnLoad has
 * filled both combo boxes and set m_IsLoaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quasario.Client;
using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Programming
{
	public class BooleanConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		public event CodeItemChangedEventHandler CodeItemChanged;

		private System.ComponentModel.Container components = null;
		private RadioButton m_falseButton;
		private RadioButton m_trueButton;
		private RadioButton Variable_RadioButton;
		private Label ValueOf_label;
		private ComboBox VariableList_ComboBox;
		private ComboBox CompareOperation_ComboBox;
		private Variable m_variable;
		private CodeItemType m_type;
		/// <summary>
		/// FALSE is the starting check, and DEFAULT shares its value 0.
		/// </summary>
		private enum CheckAgainst
		{
			FALSE = 0, TRUE, VARIABLE, DEFAULT = 0
		}
		private CheckAgainst m_CheckType;
		/// <summary>
		/// Guards UpdateCodeItem, because the constructor's default check and OnLoad's
		/// SelectedIndex assignments raise change events before the combo boxes hold
		/// CompareOperation and Variable items.
		/// </summary>
		private bool m_IsLoaded = false;

		public BooleanConditionalsControl(Variable variable, CodeItemType type )
		{
			m_variable = variable;

			InitializeComponent();

			// set "if variable is false" as default
			m_falseButton.Checked = true;
			m_CheckType = CheckAgainst.FALSE;
			// Decides the If or While wording in ConditionalString and is the type passed with
			// CodeItemChanged.
			m_type = type;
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
			this.m_falseButton = new System.Windows.Forms.RadioButton();
			this.m_trueButton = new System.Windows.Forms.RadioButton();
			this.Variable_RadioButton = new System.Windows.Forms.RadioButton();
			this.CompareOperation_ComboBox = new System.Windows.Forms.ComboBox();
			this.ValueOf_label = new System.Windows.Forms.Label();
			this.VariableList_ComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// m_falseButton
			// 
			this.m_falseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_falseButton.Location = new System.Drawing.Point(16, 16);
			this.m_falseButton.Name = "m_falseButton";
			this.m_falseButton.Size = new System.Drawing.Size(72, 24);
			this.m_falseButton.TabIndex = 8;
			this.m_falseButton.Tag = "FALSE";
			this.m_falseButton.Text = "Is False";
			this.m_falseButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_trueButton
			// 
			this.m_trueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_trueButton.Location = new System.Drawing.Point(16, 48);
			this.m_trueButton.Name = "m_trueButton";
			this.m_trueButton.Size = new System.Drawing.Size(72, 24);
			this.m_trueButton.TabIndex = 9;
			this.m_trueButton.Tag = "TRUE";
			this.m_trueButton.Text = "Is True";
			this.m_trueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// Variable_RadioButton
			// 
			this.Variable_RadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Variable_RadioButton.Location = new System.Drawing.Point(16, 80);
			this.Variable_RadioButton.Name = "Variable_RadioButton";
			this.Variable_RadioButton.Size = new System.Drawing.Size(40, 24);
			this.Variable_RadioButton.TabIndex = 10;
			this.Variable_RadioButton.Tag = "VARIABLE";
			this.Variable_RadioButton.Text = "Is";
			this.Variable_RadioButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// CompareOperation_ComboBox
			// 
			this.CompareOperation_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CompareOperation_ComboBox.Items.AddRange(new object[] {
																		   "=",
																		   "!="});
			this.CompareOperation_ComboBox.Location = new System.Drawing.Point(56, 80);
			this.CompareOperation_ComboBox.Name = "CompareOperation_ComboBox";
			this.CompareOperation_ComboBox.Size = new System.Drawing.Size(48, 21);
			this.CompareOperation_ComboBox.TabIndex = 11;
			this.CompareOperation_ComboBox.Text = "-";
			this.CompareOperation_ComboBox.SelectedIndexChanged += new System.EventHandler(this.CompareOperation_ComboBox_SelectedIndexChanged);
			// 
			// ValueOf_label
			// 
			this.ValueOf_label.Location = new System.Drawing.Point(112, 80);
			this.ValueOf_label.Name = "ValueOf_label";
			this.ValueOf_label.Size = new System.Drawing.Size(64, 23);
			this.ValueOf_label.TabIndex = 12;
			this.ValueOf_label.Text = "the value of";
			this.ValueOf_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// VariableList_ComboBox
			// 
			this.VariableList_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.VariableList_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.VariableList_ComboBox.Location = new System.Drawing.Point(32, 112);
			this.VariableList_ComboBox.Name = "VariableList_ComboBox";
			this.VariableList_ComboBox.Size = new System.Drawing.Size(272, 21);
			this.VariableList_ComboBox.Sorted = true;
			this.VariableList_ComboBox.TabIndex = 13;
			this.VariableList_ComboBox.Text = "comboBox1";
			this.VariableList_ComboBox.SelectedIndexChanged += new System.EventHandler(this.VariableList_ComboBox_SelectedIndexChanged);
			// 
			// BooleanConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.VariableList_ComboBox);
			this.Controls.Add(this.ValueOf_label);
			this.Controls.Add(this.CompareOperation_ComboBox);
			this.Controls.Add(this.Variable_RadioButton);
			this.Controls.Add(this.m_trueButton);
			this.Controls.Add(this.m_falseButton);
			this.Name = "BooleanConditionalsControl";
			this.Size = new System.Drawing.Size(312, 176);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}

		#endregion

		private void UpdateCodeItem()
		{
			if( m_IsLoaded )
			{
				string description = "";
				string xml = "";
				// The selected item is a CompareOperation only after OnLoad has replaced the
				// designer's plain "=" and "!=" strings.
				CompareOperation selectedCompareOp =  CompareOperation_ComboBox.SelectedItem as CompareOperation;
				StringWriter stringWriter = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(stringWriter);
				writer.WriteStartElement("deviceconditional");
				writer.WriteAttributeString("owneridtype","variable");
				writer.WriteAttributeString("owneriditem",m_variable.VariableID.ToString());

				switch(m_CheckType)
				{
					case CheckAgainst.FALSE : 
						// The comparison controls are enabled only for the VARIABLE check, so each
						// case sets them.
						VariableBoxesEnabled = false;
						description = string.Format("{0} NAME->{1} is False", ConditionalString, m_variable.Name);
						// Written before any param child is opened, because XmlTextWriter attaches
						// an attribute to the element started last.
						writer.WriteAttributeString("name", "==");
						writer.WriteStartElement("param");
						writer.WriteAttributeString("name","value");
						writer.WriteAttributeString("type","int");
						writer.WriteString("0");
						writer.WriteEndElement();
						break;
					case CheckAgainst.TRUE :
						VariableBoxesEnabled = false;
						description = string.Format("{0} NAME->{1} is True", ConditionalString, m_variable.Name);
						writer.WriteAttributeString("name","==");
						writer.WriteStartElement("param");
						writer.WriteAttributeString("name","value");
						writer.WriteAttributeString("type","int");
						writer.WriteString("1");
						writer.WriteEndElement();
						break;
					case CheckAgainst.VARIABLE :
						Variable comparingVar = VariableList_ComboBox.SelectedItem as Variable;
						VariableBoxesEnabled = true;
						description = string.Format(   "{0} NAME->{1} is {2} the value in {3}"
													, ConditionalString, m_variable.Name, selectedCompareOp.DescriptionStr, comparingVar.ToString() );

						// The XML operator comes from the chosen CompareOperation, for example
						// "==" for CompareEqual, while the description uses its phrase such as
						// "EQUAL TO".
						writer.WriteAttributeString("name",selectedCompareOp.XmlStr);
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
					CodeItemChanged(m_type, description, xml);
				}
			}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Replaces the designer's string items with CompareEqual and CompareNotEqual so
			// SelectedItem can be read as a CompareOperation, and preselects the first one.
			CompareOperation_ComboBox.Items.Clear();
			CompareOperation_ComboBox.Items.Add( ProgrammingView.CompareEqual );
			CompareOperation_ComboBox.Items.Add( ProgrammingView.CompareNotEqual );
			CompareOperation_ComboBox.SelectedIndex = 0;

			// Fills the sorted list with Boolean variables. If none are found, the list and the
			// "Is" radio button are disabled, so the VARIABLE check cannot be chosen.
			ArrayList vars = C4System.Instance.VariableManager.GetVariablesOfType( VariableType.Boolean , true );
			if( vars.Count > 0 )
			{
				foreach( Variable var in vars )
				{
					VariableList_ComboBox.Items.Add( var );
				}
			}

			// add items to the combo box
			// if no options are availible, disable the combo box
			if( VariableList_ComboBox.Items.Count > 0 )
			{
				VariableList_ComboBox.SelectedIndex = 0;
			}
			else
			{
				VariableList_ComboBox.Enabled = false;
				Variable_RadioButton.Enabled = false;
			}

			// Set only after both lists are filled, so this single update publishes the default
			// "is False" condition.
			m_IsLoaded = true;
			UpdateCodeItem();
		}

		/// <summary>
		/// Write-only switch that enables or disables the operator list, its label and the variable
		/// list together.
		/// </summary>
		private bool VariableBoxesEnabled
		{
			set
			{
				CompareOperation_ComboBox.Enabled = value;
				ValueOf_label.Enabled    = value;
				VariableList_ComboBox.Enabled    = value;
			}
		}

		private void OnRadioCheckChanged(object sender, System.EventArgs e)
		{
			RadioButton button = sender as RadioButton;
			// Senders that are not radio buttons are ignored, and an unknown Tag keeps the current
			// check type but still regenerates.
			if ( button != null )
			{
				switch (button.Tag.ToString())
				{
					case "FALSE" : 
						m_CheckType = CheckAgainst.FALSE;
						break;
					case "TRUE" : 
						m_CheckType = CheckAgainst.TRUE;
						break;
					case "VARIABLE" :
						m_CheckType = CheckAgainst.VARIABLE;
						break;
				}
			
				UpdateCodeItem();
			}
		}


		private void CompareOperation_ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		private void VariableList_ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateCodeItem();
		}

		/// <summary>
		/// Returns "If" for CodeItemType.If and "While" for every other type, used as the first
		/// word of the description, as in "If NAME-&gt;Door is True".
		/// </summary>
		private string ConditionalString
		{
			get
			{
				string retVal;

				if( m_type == CodeItemType.If )
				{
					retVal = "If";
				}
				else
				{
					retVal = "While";
				}

				return retVal;
			}
		}
	}
}
