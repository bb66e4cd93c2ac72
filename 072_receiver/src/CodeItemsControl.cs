namespace receiver
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using Quasario.Common;
    using Quasario.Common.Driver;
    using Quasario.Designer.Interfaces;

    /// <summary>
    /// The receiver's commands or conditionals in a list. An item whose description holds INTEGER
    /// takes the value below the list (the input chosen, for the input items), and one that holds
    /// LOGIC takes the comparison. Choosing an item or a value reports the code item.
    /// </summary>
    public class CodeItemsControl : UserControl, ICodeItemControl
    {
        /// <summary>
        /// Parallel to s_logic: comboLogic's index picks the condition, so both keep the same order
        /// and length.
        /// </summary>
        private static readonly string[] s_logicText = { "equal to", "not equal to", "less than", "greater than", "less than or equal to", "greater than or equal to" };
        private static readonly string[] s_logic = { "EQUAL", "NOT_EQUAL", "LESS_THAN", "GREATER_THAN", "LESS_THAN_OR_EQUAL", "GREATER_THAN_OR_EQUAL" };

        private ListBox listItems;
        private ComboBox comboLogic;
        private NumericUpDown numericValue;
        private ComboBox comboInput;
        private readonly Driver m_driver;
        private readonly CodeItemType m_type;

        public event CodeItemChangedEventHandler CodeItemChanged;

        protected CodeItemsControl(Driver driver, CodeItemType type, IEnumerable items)
        {
            InitializeComponent();
            m_driver = driver;
            m_type = type;

            // Inputs are loaded before the input box is filled; with none, no input is selected
            // and input items report nothing.
            m_driver.EnsureInputsLoaded();
            foreach (DriverConnection input in m_driver.Inputs.Values)
                comboInput.Items.Add(input);
            if (comboInput.Items.Count > 0)
                comboInput.SelectedIndex = 0;
            comboLogic.Items.AddRange(s_logicText);
            comboLogic.SelectedIndex = 0;
            // Handlers are attached in InitializeComponent, so the selections set above already
            // call OnItemChanged, which returns while no item is selected.
            foreach (object item in items)
                listItems.Items.Add(item);
        }

        private void InitializeComponent()
        {
            this.listItems = new ListBox();
            this.comboLogic = new ComboBox();
            this.numericValue = new NumericUpDown();
            this.comboInput = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericValue)).BeginInit();
            this.SuspendLayout();
            // 
            // listItems
            // 
            this.listItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listItems.IntegralHeight = false;
            this.listItems.FormattingEnabled = true;
            this.listItems.Location = new Point(8, 8);
            this.listItems.Name = "listItems";
            this.listItems.Size = new Size(304, 248);
            this.listItems.Format += new ListControlConvertEventHandler(this.listItems_Format);
            this.listItems.SelectedIndexChanged += new EventHandler(this.OnItemChanged);
            // 
            // comboLogic
            // 
            this.comboLogic.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.comboLogic.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboLogic.Location = new Point(8, 264);
            this.comboLogic.Name = "comboLogic";
            this.comboLogic.Size = new Size(144, 21);
            this.comboLogic.SelectedIndexChanged += new EventHandler(this.OnItemChanged);
            // 
            // numericValue
            // 
            this.numericValue.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.numericValue.Location = new Point(160, 264);
            this.numericValue.Name = "numericValue";
            this.numericValue.Size = new Size(56, 20);
            this.numericValue.ValueChanged += new EventHandler(this.OnItemChanged);
            // 
            // comboInput
            // 
            this.comboInput.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.comboInput.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboInput.Location = new Point(8, 292);
            this.comboInput.Name = "comboInput";
            this.comboInput.Size = new Size(208, 21);
            this.comboInput.SelectedIndexChanged += new EventHandler(this.OnItemChanged);
            // 
            // CodeItemsControl
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.listItems);
            this.Controls.Add(this.comboLogic);
            this.Controls.Add(this.numericValue);
            this.Controls.Add(this.comboInput);
            this.Name = "CodeItemsControl";
            this.Size = new Size(320, 320);
            ((System.ComponentModel.ISupportInitialize)(this.numericValue)).EndInit();
            this.ResumeLayout(false);
        }

        private void listItems_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((DriverCodeItem)e.ListItem).RawDescription.Replace("NAME", m_driver.Name);
        }

        /// <summary>
        /// The value goes in as LEVEL, MODE for the surround items, INPUT (the input's connection ID)
        /// for the input items; the text is "If" or "While" for conditionals and loops, then the
        /// description with the value and comparison in it.
        /// </summary>
        private void OnItemChanged(object sender, EventArgs e)
        {
            DriverCodeItem item = listItems.SelectedItem as DriverCodeItem;
            if (item == null)
                return;

            string text = item.RawDescription;
            bool hasValue = text.IndexOf("INTEGER") >= 0;
            // Input items are found by INPUT in the name, value items by INTEGER in the
            // description.
            bool isInput = item.Name.IndexOf("INPUT") >= 0;
            comboLogic.Enabled = text.IndexOf("LOGIC") >= 0;
            numericValue.Enabled = hasValue && !isInput;
            comboInput.Enabled = hasValue && isInput;

            // An item whose description holds LOGIC must be a DriverConditional, else the cast
            // throws.
            if (comboLogic.Enabled)
            {
                ((DriverConditional)item).Condition = new ConditionLogic(s_logic[comboLogic.SelectedIndex]);
                text = text.Replace("LOGIC", comboLogic.Text);
            }
            if (comboInput.Enabled)
            {
                DriverConnection input = comboInput.SelectedItem as DriverConnection;
                if (input == null)
                    return;
                item.AddStaticParameter("INPUT", "INTEGER", input.ID.ToString());
                // The parameter takes the connection ID, the text the input's name.
                text = text.Replace("INTEGER", input.Name);
            }
            else if (numericValue.Enabled)
            {
                // With the default range 0 to 100, e.g. 40 on a SURROUND item adds MODE 40, on any
                // other item LEVEL 40.
                item.AddStaticParameter(item.Name.IndexOf("SURROUND") >= 0 ? "MODE" : "LEVEL", "INTEGER", numericValue.Value.ToString());
                text = text.Replace("INTEGER", numericValue.Value.ToString());
            }

            // Commands get no prefix.
            if (m_type == CodeItemType.Conditional)
                text = "If " + text;
            else if (m_type == CodeItemType.Loop)
                text = "While " + text;

            if (CodeItemChanged != null)
                CodeItemChanged(m_type, text, item.Data);
        }
    }

    public class CommandsControl : CodeItemsControl
    {
        public CommandsControl(Driver driver) : base(driver, CodeItemType.Command, driver.Commands)
        {
        }
    }

    public class ConditionalsControl : CodeItemsControl
    {
        public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type, driver.Conditionals)
        {
        }
    }

    /// <summary>
    /// The receiver's events, with the volume, mute and surround events of each output and an
    /// event for each input on each output.
    /// </summary>
    public class EventsControl : DriverItemsControl
    {
        public EventsControl(Driver driver) : base(Loaded(driver))
        {
        }

        /// <summary>
        /// Called in the base-call argument so the inputs are loaded before the DriverItemsControl
        /// constructor runs.
        /// </summary>
        private static Driver Loaded(Driver driver)
        {
            driver.EnsureInputsLoaded();
            return driver;
        }
    }
}
