/*
 * Windows Forms editors that bind command parameters and Lua properties to text boxes, combo boxes
 * and numeric up-downs, plus a command type that reads its parameters from XML and builds a
 * DriverCommand from them. Each property control's constructor builds its widgets, stores its
 * property and calls DisplayPropertyValue to copy the model value into the widget. User edits only
 * set IsDirty, and UpdatePropertyValue later copies the widget value back into the property.
 * ParameterStringControl works differently: it writes every edit straight into its parameter and
 * at once asks its parent control to resend the selected command.
 */
using System;
using System.Collections;
using System.Xml;
using Quasario.Common;
using Quasario.Client;
using Quasario.Common.Driver;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

namespace lua_gen
{
    /// <summary>
    /// Edits one string parameter with the combo box, since the text box is built hidden; typed
    /// text is a static value, while picking a listed variable links the parameter to that
    /// variable's device and variable IDs.
    /// </summary>
    public class ParameterStringControl : ParameterBaseControl
    {
        private ParameterString m_MyParameterStringInfo = null;
        private CommandsControl m_ParentControl = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox ParamStringValue_textBox;
        private System.Windows.Forms.ComboBox ParamStringValue_comboBox;

        /// <summary>
        /// Builds the widgets only; both fields stay null here, and the handlers below read them,
        /// so they work only after the two-argument constructor.
        /// </summary>
        public ParameterStringControl()
		{
			InitializeComponent();
		}
        public ParameterStringControl(ParameterString MyParameterStringInfo, CommandsControl ParentControl) : base(MyParameterStringInfo)
        {
            InitializeComponent();
            m_ParentControl = ParentControl;
            m_MyParameterStringInfo = MyParameterStringInfo;
            // Handlers are detached while the stored value is loaded, otherwise loading would
            // write the value back, zero DevID and VarID through the combo handler and call
            // SendSelectedCommand during construction.
            this.ParamStringValue_textBox.TextChanged -= new System.EventHandler(this.ParamStringValue_textBox_TextChanged);
            this.ParamStringValue_comboBox.TextChanged -= new System.EventHandler(this.ParamStringValue_comboBox_TextChanged);
            ParamStringValue_textBox.Text = m_MyParameterStringInfo.CurValue;
            ParamStringValue_comboBox.Text = m_MyParameterStringInfo.CurValue;
            this.ParamStringValue_textBox.TextChanged += new System.EventHandler(this.ParamStringValue_textBox_TextChanged);
            this.ParamStringValue_comboBox.TextChanged += new System.EventHandler(this.ParamStringValue_comboBox_TextChanged);
            // Items are Variable objects, not strings, so the selection handler can cast
            // SelectedItem back to Variable; the combo shows each item through its ToString.
            ArrayList varlist = C4System.Instance.VariableManager.GetVariablesOfType(VariableType.STRING, true);
            if (varlist.Count > 0)
            {
                foreach (Variable aVar in varlist)
                {
                    this.ParamStringValue_comboBox.Items.Add(aVar);
                }
            }
       }

        private void ParamStringValue_textBox_TextChanged(object sender, System.EventArgs e)
        {
            m_MyParameterStringInfo.CurValue = ParamStringValue_textBox.Text;
            m_ParentControl.SendSelectedCommand();
        }

        /// <summary>
        /// Typing makes the value static: zero IDs make CommandGeneric.Command emit a static
        /// parameter instead of a variable link.
        /// </summary>
        private void ParamStringValue_comboBox_TextChanged(object sender, System.EventArgs e)
        {
            m_MyParameterStringInfo.CurValue = ParamStringValue_comboBox.Text;
            m_MyParameterStringInfo.DevID = 0;
            m_MyParameterStringInfo.VarID = 0;
            m_ParentControl.SendSelectedCommand();
        }

        private void ParamStringValue_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A non-zero DevID set here makes CommandGeneric.Command emit a variable parameter
            // built from these two IDs.
            Variable myVariable = this.ParamStringValue_comboBox.SelectedItem as Variable;
            m_MyParameterStringInfo.DevID = myVariable.DeviceID;
            m_MyParameterStringInfo.VarID = myVariable.VariableID;
            m_ParentControl.SendSelectedCommand();
        }
 
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
            this.ParamStringValue_textBox = new System.Windows.Forms.TextBox();
            this.ParamStringValue_comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ParamStringValue_textBox
            // 
            this.ParamStringValue_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ParamStringValue_textBox.Location = new System.Drawing.Point(151, 3);
            this.ParamStringValue_textBox.Name = "ParamStringValue_textBox";
            this.ParamStringValue_textBox.Size = new System.Drawing.Size(366, 20);
            this.ParamStringValue_textBox.TabIndex = 1;
            this.ParamStringValue_textBox.Visible = false;
            this.ParamStringValue_textBox.TextChanged += new System.EventHandler(this.ParamStringValue_textBox_TextChanged);
            // 
            // ParamStringValue_comboBox
            // 
            this.ParamStringValue_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ParamStringValue_comboBox.Location = new System.Drawing.Point(152, 3);
            this.ParamStringValue_comboBox.Name = "ParamStringValue_comboBox";
            this.ParamStringValue_comboBox.Size = new System.Drawing.Size(365, 21);
            this.ParamStringValue_comboBox.TabIndex = 5;
            this.ParamStringValue_comboBox.SelectedIndexChanged += new System.EventHandler(this.ParamStringValue_comboBox_SelectedIndexChanged);
            this.ParamStringValue_comboBox.TextChanged += new System.EventHandler(this.ParamStringValue_comboBox_TextChanged);
            // 
            // ParameterStringControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.ParamStringValue_comboBox);
            this.Controls.Add(this.ParamStringValue_textBox);
            this.Name = "ParameterStringControl";
            this.Size = new System.Drawing.Size(520, 27);
            this.Controls.SetChildIndex(this.ParamStringValue_textBox, 0);
            this.Controls.SetChildIndex(this.ParamStringValue_comboBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}

    /// <summary>
    /// Edits a ranged float in a free text box; the range is enforced only when focus leaves the
    /// box, not while typing.
    /// </summary>
    public class LuaPropertyRFloatControl : LuaPropertyControl
    {
        private PropertyRangedFloat m_MyLuaRFloatProperty = null;
        /// <summary>
        /// Bounds are copied once at construction, so later changes to the property's range are not
        /// seen by the Leave handler.
        /// </summary>
        private double m_MaximumValue;
        private double m_MinimumValue;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox RFloatPropertyValue_textBox;

        public LuaPropertyRFloatControl(PropertyRangedFloat MyLuaProperty) : base(MyLuaProperty)
		{
			InitializeComponent();
            m_MyLuaRFloatProperty = MyLuaProperty;
            m_MaximumValue = m_MyLuaRFloatProperty.MaximumValue;
            m_MinimumValue = m_MyLuaRFloatProperty.MinimumValue;
            RFloatPropertyValue_textBox.Enabled = !m_MyLuaRFloatProperty.IsReadOnly;
            DisplayPropertyValue();
       }

        /// <summary>
        /// Text that fails to parse leaves the stored value as it was; the redisplay then puts that
        /// stored value back in the box.
        /// </summary>
        public void SetValue(string value)
        {
            try { m_MyLuaRFloatProperty.CurrentValue = Double.Parse(value); }
            catch { }
            DisplayPropertyValue();
        }

        protected override void DisplayPropertyValue()
        {
            // The guard skips the update while the field is still null.
            if (m_MyLuaRFloatProperty != null)
            {
                RFloatPropertyValue_textBox.Text = m_MyLuaRFloatProperty.CurrentValue.ToString();
                base.DisplayPropertyValue();
            }
        }

        protected override void UpdatePropertyValue()
        {
            // Double.Parse throws on non-numeric text and nothing here clamps, so this relies on
            // the Leave handler having already replaced bad or out-of-range text.
            m_MyLuaRFloatProperty.CurrentValue = Double.Parse(RFloatPropertyValue_textBox.Text);
            base.UpdatePropertyValue();
        }

        private void RFloatPropertyValue_textBox_TextChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// When focus leaves the box, out-of-range text is replaced by the nearest bound. With a
        /// range of 0 to 10, typing 15 gives 10. Text that fails to parse is replaced by the stored
        /// value.
        /// </summary>
        private void RFloatPropertyValue_textBox_Leave(object sender, System.EventArgs e)
        {
            double CurrentValue = 0;

            try { CurrentValue = Double.Parse(RFloatPropertyValue_textBox.Text); }
            catch
            {
                // Falls back to the stored value, which then goes through the same bound checks;
                // with a stored 4 and text "abc", the box shows 4.
                CurrentValue = m_MyLuaRFloatProperty.CurrentValue;
                RFloatPropertyValue_textBox.Text = CurrentValue.ToString();
            }
            // Only the text is replaced; the property itself changes later, when
            // UpdatePropertyValue parses the clamped text.
            if (CurrentValue > m_MaximumValue)
            {
                RFloatPropertyValue_textBox.Text = m_MaximumValue.ToString();
            }
            if (CurrentValue < m_MinimumValue)
            {
                RFloatPropertyValue_textBox.Text = m_MinimumValue.ToString();
            }
            // Marked dirty on every leave, even when the text was not changed.
            IsDirty = true;
        }

 
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
            this.RFloatPropertyValue_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // RFloatPropertyValue_textBox
            // 
            this.RFloatPropertyValue_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RFloatPropertyValue_textBox.Location = new System.Drawing.Point(154, 3);
            this.RFloatPropertyValue_textBox.Name = "RFloatPropertyValue_textBox";
            this.RFloatPropertyValue_textBox.Size = new System.Drawing.Size(148, 20);
            this.RFloatPropertyValue_textBox.TabIndex = 3;
            this.RFloatPropertyValue_textBox.Leave += new System.EventHandler(this.RFloatPropertyValue_textBox_Leave);
            this.RFloatPropertyValue_textBox.TextChanged += new System.EventHandler(this.RFloatPropertyValue_textBox_TextChanged);
            // 
            // LuaPropertyRFloatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.RFloatPropertyValue_textBox);
            this.Name = "LuaPropertyRFloatControl";
            this.Controls.SetChildIndex(this.RFloatPropertyValue_textBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}

    /// <summary>
    /// Holds one command read from XML: a required name and description and an optional list of
    /// typed parameters, and turns them into a DriverCommand.
    /// </summary>
    public class CommandGeneric
    {
        private List<ParameterBase> m_parameters = new List<ParameterBase>();
        private string m_CommandName = "";
        private string m_RawDescription = "";

        public CommandGeneric(XmlNode CommandNode)
        {
            // The name and description children must exist, since a missing one makes
            // SelectSingleNode return null and InnerText throw.
            m_CommandName = CommandNode.SelectSingleNode("name").InnerText;
            m_RawDescription = CommandNode.SelectSingleNode("description").InnerText;
            XmlNode ParamsNode = CommandNode.SelectSingleNode("params");
            if (ParamsNode != null)
            {
                AddParameters(ParamsNode);
            }
        }

        void AddParameters(XmlNode ParamsNode)
        {
            // Indices are 1-based positions among all param elements, and count is advanced even
            // for rejected ones; with three params where the factory returns null for the second,
            // the kept two get 1 and 3.
            int count = 1;
            ParameterBase myParameter;
            foreach (XmlNode param in ParamsNode.SelectNodes("param"))
            {
                myParameter = ParameterBase.CreateNewParameter(param, count++);
                if (myParameter != null)
                {
                    m_parameters.Add(myParameter);
                }
            }
        }

        public string Name 
        { 
            get { return m_CommandName; } 
        }

        public string Description 
        {
            // Rebuilt on every read: each parameter rewrites the text produced by the ones before
            // it, in list order.
            get
            {
                string NewDescription = m_RawDescription;
                foreach (ParameterBase p in m_parameters)
                {
                    NewDescription = p.AugmentDescription(NewDescription);
                }
                return NewDescription;
            } 
        }

        public List< ParameterBase > AllParameters
        {
            // Returns the live list, so changes made by callers change what Command and
            // Description produce.
            get { return m_parameters; }
        }

        /// <summary>
        /// Return a DriverCommand initialized with the values of this CommandGeneric.
        /// </summary>
        public DriverCommand Command
        {
            get
            {
                DriverCommand dc = new DriverCommand(Name);
                foreach (ParameterBase p in m_parameters)
                {
                    // A zero DevID means a static value; otherwise the parameter is sent as a
                    // variable link typed "STRING" whatever the parameter's own type, with IDs as
                    // decimal text, so DevID 12 and VarID 5 give "12" and "5".
                    if (p.DevID == 0)
                        dc.AddStaticParameter(p.Name, p.ParamValue);
                    else
                        dc.AddVarParameter(p.Name, "STRING", p.DevID.ToString(), p.VarID.ToString());
                }
                // Uses the augmented description, so the parameter rewrites are carried into the
                // command.
                dc.RawDescription = this.Description;
                return dc;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// Edits a ranged integer with a NumericUpDown whose own Minimum and Maximum keep the value
    /// inside the property's range.
    /// </summary>
    public class LuaPropertyRIntegerControl : LuaPropertyControl
    {
        private PropertyRangedInteger m_MyLuaRIntegerProperty = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NumericUpDown RIntegerPropertyValue_numericUpDown;

		public LuaPropertyRIntegerControl(PropertyRangedInteger MyLuaProperty) : base(MyLuaProperty)
		{
			InitializeComponent();
            m_MyLuaRIntegerProperty = MyLuaProperty;
            RIntegerPropertyValue_numericUpDown.Maximum = m_MyLuaRIntegerProperty.MaximumValue;
            RIntegerPropertyValue_numericUpDown.Minimum = m_MyLuaRIntegerProperty.MinimumValue;
            RIntegerPropertyValue_numericUpDown.Enabled = !m_MyLuaRIntegerProperty.IsReadOnly;
            DisplayPropertyValue();
       }

        public void SetValue(string value)
        {
            // Unparsable text is ignored, as in the float control.
            try { m_MyLuaRIntegerProperty.CurrentValue = Int32.Parse(value); }
            catch { }
            DisplayPropertyValue();
        }

        protected override void DisplayPropertyValue()
        {
            if (m_MyLuaRIntegerProperty != null)
            {
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside its range,
                // so the stored value must lie within the property's bounds.
                RIntegerPropertyValue_numericUpDown.Value = m_MyLuaRIntegerProperty.CurrentValue;
                base.DisplayPropertyValue();
            }
        }

        protected override void UpdatePropertyValue()
        {
            // The cast cannot overflow in practice because the widget holds the value between the
            // property's integer bounds.
            m_MyLuaRIntegerProperty.CurrentValue = (Int32)RIntegerPropertyValue_numericUpDown.Value;
            base.UpdatePropertyValue();
        }

        /// <summary>
        /// NumericUpDown raises ValueChanged for programmatic changes too, so DisplayPropertyValue
        /// setting a different value also comes through here.
        /// </summary>
        private void RIntegerPropertyValue_numericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
 
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
            this.RIntegerPropertyValue_numericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.RIntegerPropertyValue_numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // RIntegerPropertyValue_numericUpDown
            // 
            this.RIntegerPropertyValue_numericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RIntegerPropertyValue_numericUpDown.Location = new System.Drawing.Point(154, 3);
            this.RIntegerPropertyValue_numericUpDown.Name = "RIntegerPropertyValue_numericUpDown";
            this.RIntegerPropertyValue_numericUpDown.Size = new System.Drawing.Size(148, 20);
            this.RIntegerPropertyValue_numericUpDown.TabIndex = 3;
            this.RIntegerPropertyValue_numericUpDown.ValueChanged += new System.EventHandler(this.RIntegerPropertyValue_numericUpDown_ValueChanged);
            // 
            // LuaPropertyRIntegerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.RIntegerPropertyValue_numericUpDown);
            this.Name = "LuaPropertyRIntegerControl";
            this.Controls.SetChildIndex(this.RIntegerPropertyValue_numericUpDown, 0);
            ((System.ComponentModel.ISupportInitialize)(this.RIntegerPropertyValue_numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}

    /// <summary>
    /// Edits a property limited to a fixed set of strings; DropDownList stops free typing, so only
    /// PossibleValues can be chosen.
    /// </summary>
    public class LuaPropertyListControl : LuaPropertyControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox ListPropertyValue_comboBox;
        private PropertyList m_MyLuaListProperty = null;
        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
        private void InitializeComponent()
        {
            this.ListPropertyValue_comboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ListPropertyValue_comboBox
            // 
            this.ListPropertyValue_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListPropertyValue_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ListPropertyValue_comboBox.FormattingEnabled = true;
            this.ListPropertyValue_comboBox.Location = new System.Drawing.Point(154, 3);
            this.ListPropertyValue_comboBox.Name = "ListPropertyValue_comboBox";
            this.ListPropertyValue_comboBox.Size = new System.Drawing.Size(148, 21);
            this.ListPropertyValue_comboBox.TabIndex = 3;
            this.ListPropertyValue_comboBox.SelectedIndexChanged += new System.EventHandler(this.ListPropertyValue_comboBox_SelectedIndexChanged);
            // 
            // LuaPropertyListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.ListPropertyValue_comboBox);
            this.Name = "LuaPropertyListControl";
            this.Controls.SetChildIndex(this.ListPropertyValue_comboBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        public LuaPropertyListControl(PropertyList MyLuaProperty): base(MyLuaProperty)
		{
			InitializeComponent();
            m_MyLuaListProperty = MyLuaProperty;
            foreach (string item in m_MyLuaListProperty.PossibleValues)
            {
                ListPropertyValue_comboBox.Items.Add(item);
            }
            ListPropertyValue_comboBox.Enabled = !m_MyLuaListProperty.IsReadOnly;
            DisplayPropertyValue();
       }

        public void SetValue(string value)
        {
            m_MyLuaListProperty.CurrentValue = value;
            DisplayPropertyValue();
        }

        protected override void DisplayPropertyValue()
        {
            if (m_MyLuaListProperty != null)
            {
                // Selection matches by string equality against the items added from
                // PossibleValues.
                ListPropertyValue_comboBox.SelectedItem = m_MyLuaListProperty.CurrentValue;
                base.DisplayPropertyValue();
            }
        }

        protected override void UpdatePropertyValue()
        {
            // SelectedItem is null when nothing is selected, and ToString would then throw, so an
            // item must be selected before this runs.
            m_MyLuaListProperty.CurrentValue = ListPropertyValue_comboBox.SelectedItem.ToString();
            base.UpdatePropertyValue();
        }

        private void ListPropertyValue_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
    }

    /// <summary>
    /// Integer parameter whose minimum and maximum come from XML; every assignment is clamped, and
    /// the value starts at the minimum.
    /// </summary>
    public class ParameterRangedInteger : ParameterBase
    {
        private int m_Minimum = 0;
        private int m_Maximum = 100;
        private int m_CurValue = 0;

        public ParameterRangedInteger(XmlNode ParamNode, int ParamIndex): base (ParamNode, ParamIndex)
        {
            // Both bounds must be parsed before CurValue is set, or the clamp would use the
            // defaults 0 and 100; the children must exist and hold integers.
            m_Minimum = Int32.Parse(ParamNode.SelectSingleNode("minimum").InnerText);
            m_Maximum = Int32.Parse(ParamNode.SelectSingleNode("maximum").InnerText);
            CurValue = Minimum;
        }

        public int CurValue
        {
            get { return m_CurValue; }
            set 
            {
                // With minimum 1 and maximum 10, 15 becomes 10 and -3 becomes 1; the maximum is
                // tested first, so with minimum 10 and maximum 5 the start value 10 becomes 5.
                if (value > Maximum)
                    m_CurValue = Maximum;
                else if (value < Minimum)
                    m_CurValue = Minimum;
                else
                    m_CurValue = value; 
            }
        }

        public int Minimum
        {
            get { return m_Minimum; }
        }

        public int Maximum
        {
            get { return m_Maximum; }
        }

        public override string ParamValue
        {
            get
            {
                return CurValue.ToString();
            }
            set
            {
                // Non-numeric text makes Int32.Parse throw; a number outside the range is clamped
                // by CurValue.
                CurValue = Int32.Parse(value);
            }
        }
    }

    /// <summary>
    /// Edits a free-form string property in a text box, using the same display, update and dirty
    /// cycle as the other property controls.
    /// </summary>
    public class LuaPropertyStringControl : LuaPropertyControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox StringPropertyValue_textBox;
        private PropertyLuaString m_MyLuaStringProperty = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.StringPropertyValue_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // StringPropertyValue_textBox
            // 
            this.StringPropertyValue_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StringPropertyValue_textBox.Location = new System.Drawing.Point(154, 3);
            this.StringPropertyValue_textBox.Name = "StringPropertyValue_textBox";
            this.StringPropertyValue_textBox.Size = new System.Drawing.Size(148, 20);
            this.StringPropertyValue_textBox.TabIndex = 3;
            this.StringPropertyValue_textBox.TextChanged += new System.EventHandler(this.StringPropertyValue_textBox_TextChanged);
            // 
            // LuaPropertyStringControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.StringPropertyValue_textBox);
            this.Name = "LuaPropertyStringControl";
            this.Controls.SetChildIndex(this.StringPropertyValue_textBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public LuaPropertyStringControl(PropertyLuaString MyLuaProperty)
            : base(MyLuaProperty)
        {
            InitializeComponent();
            m_MyLuaStringProperty = MyLuaProperty;
            StringPropertyValue_textBox.Enabled = !m_MyLuaStringProperty.IsReadOnly;
            DisplayPropertyValue();
        }

        /// <summary>
        /// Unlike the numeric controls, any string is accepted and stored as given.
        /// </summary>
        public void SetValue(string value)
        {
            m_MyLuaStringProperty.CurrentValue = value;
            DisplayPropertyValue();
        }

        protected override void DisplayPropertyValue()
        {
            if (m_MyLuaStringProperty != null)
            {
                StringPropertyValue_textBox.Text = m_MyLuaStringProperty.CurrentValue;
                base.DisplayPropertyValue();
            }
        }

        protected override void UpdatePropertyValue()
        {
            m_MyLuaStringProperty.CurrentValue = StringPropertyValue_textBox.Text;
            base.UpdatePropertyValue();
        }

        private void StringPropertyValue_textBox_TextChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
    }
}

/// <summary>
/// RichScrollBox is a WinForms textbox that scrolls to the bottom whenever its text changes,
/// so you may continually append new lines to it.
/// It does interfere with editing text within the control since it always moves down to the last line.
/// Use as a scrolling textbox where you do not need to edit text.
/// </summary>
public class RichScrollBox : TextBox
{
    /// <summary>
    /// Win32 vertical-scroll message and its scroll-to-bottom code.
    /// </summary>
    const int WM_VSCROLL = 277;
    readonly IntPtr SB_BOTTOM = new IntPtr(7);

    public RichScrollBox() : base()
    {
        this.TextChanged += new EventHandler(ScrollText_TextChanged);
    }

    private void ScrollText_TextChanged(object sender, EventArgs e)
    {
        // Reading Handle creates the window handle if none exists yet; the message goes straight
        // to the default window procedure, which moves the view to the last line.
        Message msg = Message.Create(this.Handle, WM_VSCROLL, SB_BOTTOM, IntPtr.Zero);
        this.DefWndProc(ref msg);
    }
}
