/*
 * Plugs variable editing into the designer. VariableAgent reports that it offers a navigation
 * control and a view control and builds them on request. VariableNavControl lists variable
 * containers (bindings) and then variables from C4System.Instance.VariableManager and keeps that
 * list in step through the singleton's add, remove, rename and modify events. It forwards the
 * selected row's Tag through VariableAgent.OnSelectionChanged to SelectionChanged subscribers. New
 * entries come from NewVarBindingForm, which rejects empty or duplicate names before it closes
 * with OK. Adds and deletes go to the manager, and the list itself changes only in the event
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Variables
{
    /// <summary>
    /// Agent for the "Variables" entry in the designer; the controls it creates hold a reference to
    /// it, and the navigation control reports selection back through OnSelectionChanged.
    /// </summary>
    public class VariableAgent : IAgent
    {
        internal delegate void SelectionChangedEventHandler(object selection);
        /// <summary>
        /// Internal, so only code in this assembly can subscribe; it is raised with the selected
        /// list item's Tag, which is a Variable or a VariableBinding, or with null when nothing is
        /// selected.
        /// </summary>
        internal event SelectionChangedEventHandler SelectionChanged;
        public event SendToDeviceEventHandler SendToDevice;
        public event SendToDeviceExEventHandler SendToDeviceEx;

        public VariableAgent()
        {
        }

        #region IAgent Members

        public bool AllowUserToAdd
        {
            get
            {
                return true;
            }
        }

        public bool AllowUserToDelete
        {
            get
            {
                return true;
            }
        }

        public void Initialize()
        {
        }

        #endregion

        /// <summary>
        /// With no subscriber attached the call does nothing, so the navigation control can report
        /// selection before any view has hooked in.
        /// </summary>
        internal void OnSelectionChanged(object selection)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(selection);
            }
        }

        public void OnDataFromDriver(string xml)
        {
        }

        private void DataToDriver(string data)
        {
            if (SendToDevice != null)
            {
                SendToDevice(data);
            }
        }

        /// <summary>
        /// Returns the subscriber's reply, or null when no handler is attached, so a caller must
        /// treat null as "nothing answered".
        /// </summary>
        private string DataToDriverEx(string data)
        {
            if (SendToDeviceEx != null)
            {
                return SendToDeviceEx(data);
            }
            return null;
        }

        public string Assembly
        {
            get
            {
                return null;
            }
        }

        public int DeviceID
        {
            get
            {
                // Comes from a static VariableManager value rather than from instance state, so
                // every VariableAgent reports the same ID.
                return VariableManager.VariableAgentID;
            }
        }

        public string Name
        {
            get
            {
                return "Variables";
            }
        }

        public virtual string ConfigData
        {
            get
            {
                // A fixed driver element built the same way on each call; subclasses can override
                // it because it is virtual.
                return String.Format("<driver>{0}</driver>", "100001");
            }
        }

        public string SmallImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

        public string LargeImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

        /// <summary>
        /// True only for AgentViewControl and AgentNavigationControl; this must stay in step with
        /// CreateControl, which returns null for any other type.
        /// </summary>
        public virtual bool HasControl(DriverControlType controlType)
        {
            bool ret = false;

            switch (controlType)
            {
                case DriverControlType.AgentViewControl:
                    ret = true;
                    break;

                case DriverControlType.AgentNavigationControl:
                    ret = true;
                    break;

                default:
                    ret = false;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Builds a new control bound to this agent on every call, so two calls give two
        /// independent controls.
        /// </summary>
        public virtual Control CreateControl(DriverControlType controlType)
        {
            Control ret = null;

            switch (controlType)
            {
                case DriverControlType.AgentNavigationControl:
                    ret = new VariableNavControl(this);
                    break;

                case DriverControlType.AgentViewControl:
                    ret = new VariableViewControl(this);
                    break;

                default:
                    ret = null;
                    break;
            }

            return ret;
        }
    }

    /// <summary>
    /// Modal dialog. The caller passes the names already in use, shows the dialog, and after an OK
    /// result reads VariableName, VariableType and NewContainer.
    /// </summary>
    public class NewVarBindingForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_nameBox;
        private System.Windows.Forms.ComboBox m_typeCombo;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Label m_typeLabel;
        private System.Windows.Forms.RadioButton m_variableRadio;
        private System.Windows.Forms.RadioButton m_containerButton;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Names already taken, compared in OnClosing by exact, case-sensitive equality.
        /// </summary>
        private StringCollection m_names;

        // The upper-case names are other spellings of the same types: a type is offered and shown by its own name.
        private static bool IsAlias(string name)
        {
            // A name counts as an alias when upper-casing leaves it unchanged; for example "ABC"
            // is an alias and "Abc" is not, and a name with no letters at all also counts.
            return name == name.ToUpperInvariant();
        }

        internal static string TypeName(VariableType type)
        {
            // Walks the enum names in order and returns the first non-alias name whose value
            // equals type, so a value shared by a mixed-case name and an all-caps alias shows the
            // mixed-case name.
            foreach (string s in System.Enum.GetNames(typeof(VariableType)))
                if (!IsAlias(s) && type.Equals(System.Enum.Parse(typeof(VariableType), s)))
                    return s;
            // Reached when every name for the value is an alias or the value has no name; ToString
            // then gives an alias or the bare number.
            return type.ToString();
        }

        public NewVarBindingForm(StringCollection names)
        {
            this.InitializeComponent();
            m_names = names;
            // Offers every non-alias name except "Media". Because the combo is Sorted, the entries
            // appear alphabetically whatever the enum order.
            foreach (string s in System.Enum.GetNames(typeof(VariableType)))
            {
				// doesn't much sense to allow a media variable, since a media binding always has to be simple.
                if ( s != "Media" && !IsAlias(s) )
                {
	                m_typeCombo.Items.Add(s);
	            }
            }
            // Picks the alphabetically first type. At least one name must qualify, or setting
            // index 0 on an empty combo throws.
            m_typeCombo.SelectedIndex = 0;
            // The radio starts unchecked, so this change raises CheckedChanged and runs
            // OnVariableCheckChanged. That replaces the designer's container title and label with
            // the variable wording.
            m_variableRadio.Checked = true;
        }

        public string VariableName
        {
            get 
            {
                return m_nameBox.Text;
            }
        }

        public VariableType VariableType
        {
            get
            {
                // Parsing Text back is reliable because the DropDownList style lets the user pick
                // only the enum names added in the constructor, and Enum.Parse matches them
                // case-sensitively.
                return (VariableType)System.Enum.Parse(typeof(VariableType), m_typeCombo.Text);
            }
        }

        public bool NewContainer
        {
            get
            {
                // The two radios share a parent, so checking one unchecks the other; false
                // therefore means a plain variable.
                return m_containerButton.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.m_typeLabel = new System.Windows.Forms.Label();
            this.m_nameBox = new System.Windows.Forms.TextBox();
            this.m_typeCombo = new System.Windows.Forms.ComboBox();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_variableRadio = new System.Windows.Forms.RadioButton();
            this.m_containerButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_typeLabel
            // 
            this.m_typeLabel.Location = new System.Drawing.Point(8, 72);
            this.m_typeLabel.Name = "m_typeLabel";
            this.m_typeLabel.Size = new System.Drawing.Size(88, 23);
            this.m_typeLabel.TabIndex = 2;
            this.m_typeLabel.Text = "Container Type:";
            this.m_typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_nameBox
            // 
            this.m_nameBox.Location = new System.Drawing.Point(96, 40);
            this.m_nameBox.MaxLength = 100;
            this.m_nameBox.Name = "m_nameBox";
            this.m_nameBox.Size = new System.Drawing.Size(128, 20);
            this.m_nameBox.TabIndex = 1;
            this.m_nameBox.Text = "";
            // 
            // m_typeCombo
            // 
            this.m_typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_typeCombo.Location = new System.Drawing.Point(96, 72);
            this.m_typeCombo.Name = "m_typeCombo";
            this.m_typeCombo.Size = new System.Drawing.Size(128, 21);
            this.m_typeCombo.Sorted = true;
            this.m_typeCombo.TabIndex = 3;
            // 
            // m_okButton
            // 
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_okButton.Location = new System.Drawing.Point(240, 8);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.TabIndex = 6;
            this.m_okButton.Text = "OK";
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_cancelButton.Location = new System.Drawing.Point(240, 40);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.TabIndex = 7;
            this.m_cancelButton.Text = "Cancel";
            // 
            // m_variableRadio
            // 
            this.m_variableRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_variableRadio.Location = new System.Drawing.Point(8, 8);
            this.m_variableRadio.Name = "m_variableRadio";
            this.m_variableRadio.Size = new System.Drawing.Size(88, 24);
            this.m_variableRadio.TabIndex = 4;
            this.m_variableRadio.Text = "New Variable";
            this.m_variableRadio.CheckedChanged += new System.EventHandler(this.OnVariableCheckChanged);
            // 
            // m_containerButton
            // 
            this.m_containerButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_containerButton.Location = new System.Drawing.Point(112, 8);
            this.m_containerButton.Name = "m_containerButton";
            this.m_containerButton.Size = new System.Drawing.Size(96, 24);
            this.m_containerButton.TabIndex = 5;
            this.m_containerButton.Text = "New Container";
            this.m_containerButton.CheckedChanged += new System.EventHandler(this.OnContainerCheckChanged);
            // 
            // NewVarBindingForm
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(320, 104);
            this.ControlBox = false;
            this.Controls.Add(this.m_containerButton);
            this.Controls.Add(this.m_variableRadio);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_typeCombo);
            this.Controls.Add(this.m_nameBox);
            this.Controls.Add(this.m_typeLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewVarBindingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Variable Container";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs on every close, but validates only when the OK button set DialogResult to OK.
        /// Setting e.Cancel keeps the dialog open, so the caller never gets OK with an empty or
        /// duplicate name. For example, if names holds "Temp", typing "Temp" is refused while
        /// "temp" is accepted.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (m_nameBox.Text.Length < 1)
                {
                    // The wording follows whichever radio is checked, so the message names the
                    // kind of item being created.
                    string message = string.Format("Enter a name for the {0}.", m_variableRadio.Checked ? "Variable" : "Container");
                    MessageBox.Show(this, message, "Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_nameBox.Focus();
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // Linear scan over every existing name; the first match stops the loop and the
                    // close.
                    foreach (string name in m_names)
                    {
                        if (name == m_nameBox.Text)
                        {
                            string message = string.Format("A variable or container with the name '{0}' already exits.", name);
                            MessageBox.Show(this, message, "Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_nameBox.Focus();
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
        }

        private void OnVariableCheckChanged(object sender, System.EventArgs e)
        {
            // Sets the title and type label to the variable wording; OnContainerCheckChanged sets
            // the container wording.
            this.Text = "New Variable";
            m_typeLabel.Text = "Variable Type:";
        }

        private void OnContainerCheckChanged(object sender, System.EventArgs e)
        {
            this.Text = "New Container";
            m_typeLabel.Text = "Container Type:";
        }
    }

    /// <summary>
    /// Navigation pane listing containers and variables. It mirrors C4System state through events
    /// and reports the selection to the agent.
    /// </summary>
    class VariableNavControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Button m_newButton;
        private System.Windows.Forms.ListView m_list;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.ComponentModel.Container components = null;
        private GradientPanel gradientPanel1;
        private System.Windows.Forms.Button m_deleteButton;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private VariableAgent m_agent;
        /// <summary>
        /// -1 means no column has been sorted yet, so the first header click always sorts
        /// ascending.
        /// </summary>
        private int m_sortColumn = -1;

        public VariableNavControl(VariableAgent agent)
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Double buffering with all painting done in WM_PAINT, plus a redraw on resize, avoids
            // flicker when the docked list and header panel resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            m_agent = agent;

            // The singleton outlives this control and keeps every subscriber reachable, so each
            // handler added here must be removed in Dispose.
            C4System.Instance.SystemChanged += new SystemChangedEventHandler(OnSystemChanged);
            C4System.Instance.VariableAdded += new VariableAddedEventHandler(OnVariableAdded);
            C4System.Instance.VariableRemoved += new VariableRemovedEventHandler(OnVariableRemoved);
            C4System.Instance.VariableRenamed += new VariableRenamedEventHandler(OnVariableRenamed);
            C4System.Instance.VariableModified += new VariableModifiedEventHandler(OnVariableModified);
            C4System.Instance.VariableBindingAdded += new VariableBindingAddedEventHandler(OnBindingAdded);
            C4System.Instance.VariableBindingRemoved += new VariableBindingRemovedEventHandler(OnBindingRemoved);
            C4System.Instance.VariableBindingRenamed += new VariableBindingRenamedEventHandler(OnBindingRenamed);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Removing with a new delegate works because delegates compare equal when their
                // target and method match.
                C4System.Instance.SystemChanged -= new SystemChangedEventHandler(OnSystemChanged);
                C4System.Instance.VariableAdded -= new VariableAddedEventHandler(OnVariableAdded);
                C4System.Instance.VariableRemoved -= new VariableRemovedEventHandler(OnVariableRemoved);
                C4System.Instance.VariableRenamed -= new VariableRenamedEventHandler(OnVariableRenamed);
                C4System.Instance.VariableModified -= new VariableModifiedEventHandler(OnVariableModified);
                C4System.Instance.VariableBindingAdded -= new VariableBindingAddedEventHandler(OnBindingAdded);
                C4System.Instance.VariableBindingRemoved -= new VariableBindingRemovedEventHandler(OnBindingRemoved);
                C4System.Instance.VariableBindingRenamed -= new VariableBindingRenamedEventHandler(OnBindingRenamed);
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.m_newButton = new System.Windows.Forms.Button();
            this.m_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
            this.m_deleteButton = new System.Windows.Forms.Button();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_newButton
            // 
            this.m_newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_newButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_newButton.Location = new System.Drawing.Point(144, 2);
            this.m_newButton.Name = "m_newButton";
            this.m_newButton.Size = new System.Drawing.Size(48, 19);
            this.m_newButton.TabIndex = 0;
            this.m_newButton.Text = "New...";
            this.m_newButton.Click += new System.EventHandler(this.OnClickNew);
            // 
            // m_list
            // 
            this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.columnHeader1,
                                                                                      this.columnHeader2,
                                                                                      this.columnHeader3});
            this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.LabelEdit = false;
            this.m_list.Location = new System.Drawing.Point(0, 23);
            this.m_list.MultiSelect = false;
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(256, 233);
            this.m_list.TabIndex = 1;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedBindingChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 104;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 57;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Class";
            this.columnHeader3.Width = 51;
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Controls.Add(this.m_deleteButton);
            this.gradientPanel1.Controls.Add(this.m_newButton);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.Light;
            this.gradientPanel1.Size = new System.Drawing.Size(256, 23);
            this.gradientPanel1.TabIndex = 2;
            this.gradientPanel1.Text = "Variables";
            // 
            // m_deleteButton
            // 
            this.m_deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_deleteButton.Location = new System.Drawing.Point(200, 2);
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.Size = new System.Drawing.Size(48, 19);
            this.m_deleteButton.TabIndex = 1;
            this.m_deleteButton.Text = "Delete";
            this.m_deleteButton.Click += new System.EventHandler(this.OnClickDelete);
            // 
            // VariableNavControl
            // 
            this.Controls.Add(this.m_list);
            this.Controls.Add(this.gradientPanel1);
            this.Name = "VariableNavControl";
            this.Size = new System.Drawing.Size(256, 256);
            this.Load += new System.EventHandler(this.VariableNavControl_Load);
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the list from scratch: first containers, then variables. It then selects the
        /// first row, which raises SelectedIndexChanged and informs the agent. With no rows, no
        /// selection event fires, so the agent is told null directly.
        /// </summary>
        private void BuildList()
        {
            Cursor.Current = Cursors.WaitCursor;

            m_list.Items.Clear();

            // add variable containers first

            ArrayList bindings = C4System.Instance.VariableManager.GetVariableBindings();
            foreach (VariableBinding binding in bindings)
            {
                AddBindingToList(binding);
            }

            // next add variables

            ArrayList variables = C4System.Instance.VariableManager.GetVariables(true);
            foreach (Variable variable in variables)
            {
				AddVariableToList(variable);
            }

            if (m_list.Items.Count > 0)
            {
                m_list.Items[0].Selected = true;
            }
            else
            {
                m_agent.OnSelectionChanged(null);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The list is filled on Load rather than in the constructor.
        /// </summary>
        private void VariableNavControl_Load(object sender, System.EventArgs e)
        {
            BuildList();
        }

        private void OnSystemChanged()
        {
            // Any system-wide change discards the list and rebuilds it, so the per-item handlers
            // need not cover it.
            BuildList();
        }

		void AddBindingToList(VariableBinding binding)
		{
			// Columns are name, the fixed kind "container", and the display type from TypeName.
			// The Tag keeps the binding so later handlers can tell rows apart with 'as'.
			ListViewItem li = new ListViewItem(new String[] { String.Format("{0}", binding.Name), "container", NewVarBindingForm.TypeName(binding.VariableType) });
            li.Tag = binding;
            m_list.Items.Add(li);
	    }

        void AddVariableToList(Variable variable)
        {
            // Same layout as a container row, with the kind "variable" and the Variable object as
            // Tag.
            ListViewItem li = new ListViewItem(new String[] { String.Format("{0}", variable.Name), "variable", NewVarBindingForm.TypeName(variable.VariableType) });
            li.Tag = variable;
            m_list.Items.Add(li);
        }

        /// <summary>
        /// Collects the name of every row, container or variable, so the dialog can refuse a name
        /// already shown in the list.
        /// </summary>
        private void OnClickNew(object sender, System.EventArgs e)
        {
            StringCollection names = new StringCollection();
            foreach (ListViewItem item in m_list.Items)
            {
                Variable v = item.Tag as Variable;
                if (v != null)
                {
                    names.Add(v.Name);
                }
                else
                {
                    VariableBinding b = item.Tag as VariableBinding;
                    if (b != null)
                    {
                        names.Add(b.Name);
                    }
                }
            }

            NewVarBindingForm newVarForm = new NewVarBindingForm(names);
            DialogResult result = newVarForm.ShowDialog(this);
            if (DialogResult.OK == result)
            {
                if (newVarForm.NewContainer)
                {
                    // Only asks the manager to add the container; the row appears when
                    // OnBindingAdded runs, not here.
                    C4System.Instance.VariableManager.AddVariableBinding(newVarForm.VariableName, newVarForm.VariableType, null);
                }
                else
                {
                    // The starting value is "0" for every type except String, which starts empty;
                    // for example, Float gives "0" and String gives "".
                    string val = "";
                    switch (newVarForm.VariableType)
                    {
                        case VariableType.Number:
                            {
                                val = "0";
                                break;
                            }
                        case VariableType.Float:
                            {
                                val = "0";
                                break;
                            }
                        case VariableType.String:
                            {
                                val = "";
                                break;
                            }
                        case VariableType.Image:
                            {
                                val = "0";
                                break;
                            }
                        default:
                            val = "0";
                            break;
                    }
                    C4System.Instance.VariableManager.AddVariable(newVarForm.VariableName, val, newVarForm.VariableType, false);
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once its values have been read.
            newVarForm.Dispose();
        }

        private void OnVariableAdded(Variable variable)
        {
            // Manager events may arrive on another thread. BeginInvoke re-posts this handler with
            // the same arguments to the UI thread, where the second call takes the else branch. It
            // does not wait, so the row appears later.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VariableAddedEventHandler(this.OnVariableAdded), new Object[] { variable });
            }
            else
            {
				AddVariableToList(variable);
            }
        }

        private void OnVariableRemoved(int deviceID, int variableID)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VariableRemovedEventHandler(this.OnVariableRemoved), new Object[] { deviceID, variableID });
            }
            else
            {
                // Matches on variableID only; deviceID is not compared.
                bool changed = false;
                foreach (ListViewItem item in m_list.Items)
                {
                    Variable v = item.Tag as Variable;
                    if (v != null && v.VariableID == variableID)
                    {

                        if (item.Selected)
                        {
                            changed = true;
                        }
                        item.Remove();
                        // Stops at the first match, which also avoids continuing a foreach over a
                        // collection that was just changed.
                        break;
                    }
                }
                // Only when the removed row was selected does selection move. It goes to the first
                // remaining row, or the agent gets null if the list is now empty; for example,
                // removing the selected second of three rows selects the first.
                if (changed)
                {
                    if (m_list.Items.Count > 0)
                    {
                        m_list.Items[0].Selected = true;
                    }
                    else
                    {
                        m_agent.OnSelectionChanged(null);
                    }
                }
            }
        }

        private void OnVariableRenamed(int deviceID, int variableID, string name)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VariableRenamedEventHandler(this.OnVariableRenamed), new Object[] { deviceID, variableID, name });
            }
            else
            {
                foreach (ListViewItem item in m_list.Items)
                {
                    Variable v = item.Tag as Variable;
                    if (v != null && variableID == v.VariableID)
                    {
                        // Updates both the shown text and the Tag object's Name for every matching
                        // row; the list is not re-sorted.
                        item.SubItems[0].Text = name;
                        v.Name = name;
                    }
                }
            }
        }

        private void OnVariableModified(int deviceID, int variableID, string value)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VariableModifiedEventHandler(this.OnVariableModified), new Object[] { deviceID, variableID, value });
            }
            else
            {
                foreach (ListViewItem item in m_list.Items)
                {
                    Variable v = item.Tag as Variable;
                    if (v != null && variableID == v.VariableID)
                    {
	                    // No column shows the value, so only the Tag object changes and the row is
	                    // not redrawn.
	                    v.Value = value;
                    }
                }
            }
        }

        private void OnBindingAdded(VariableBinding binding)
        {
            if (this.InvokeRequired)
            {
                // Marshals to the UI thread exactly as OnVariableAdded does, but for containers.
                this.BeginInvoke(new VariableBindingAddedEventHandler(this.OnBindingAdded), new Object[] { binding });
            }
            else
            {
				AddBindingToList(binding);
            }
        }

        private void OnBindingRemoved(int bindingID)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VariableBindingRemovedEventHandler(this.OnBindingRemoved), new Object[] { bindingID });
            }
            else
            {
                bool changed = false;
                foreach (ListViewItem item in m_list.Items)
                {
                    VariableBinding b = item.Tag as VariableBinding;
                    // Containers match on their ID property; the same first-match removal and
                    // selection fallback as for variables follows.
                    if (b != null && bindingID == b.ID)
                    {
                        if (item.Selected)
                        {
                            changed = true;
                        }
                        item.Remove();
                        break;
                    }
                }
                if (changed)
                {
                    if (m_list.Items.Count > 0)
                    {
                        m_list.Items[0].Selected = true;
                    }
                    else
                    {
                        m_agent.OnSelectionChanged(null);
                    }
                }
            }
        }

        private void OnBindingRenamed(int bindingID, string name)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VariableBindingRenamedEventHandler(this.OnBindingRenamed), new Object[] { bindingID, name });
            }
            else
            {
                foreach (ListViewItem item in m_list.Items)
                {
                    VariableBinding b = item.Tag as VariableBinding;
                    if (b != null && bindingID == b.ID)
                    {
                        // Same double update as for variables: the cell text and the Tag object's
                        // Name.
                        item.SubItems[0].Text = name;
                        b.Name = name;
                    }
                }
            }
        }

        private void OnSelectedBindingChanged(object sender, System.EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected. Moving between rows can first
            // report an empty selection, so the agent may briefly receive null.
            if (m_list.SelectedItems.Count > 0)
            {
                m_agent.OnSelectionChanged(m_list.SelectedItems[0].Tag);
            }
            else
            {
                m_agent.OnSelectionChanged(null);
            }
        }

        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete in the list behaves like the Delete button.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelection();
            }
        }

        private void DeleteSelection()
        {
            if (m_list.SelectedItems.Count > 0)
            {
                VariableBinding binding = m_list.SelectedItems[0].Tag as VariableBinding;
                Variable variable = m_list.SelectedItems[0].Tag as Variable;
                // A Tag is exactly one of the two types, so at most one prompt appears. After Yes,
                // the row goes away only when the matching Removed event reaches this control.
                if (binding != null)
                {
                    DialogResult result = MessageBox.Show(this, String.Format("Are you sure you want to delete the container '{0}'?", binding.Name), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.Yes)
                    {
                        C4System.Instance.VariableManager.RemoveVariableBinding(binding);
                    }
                }
                if (variable != null)
                {
                    DialogResult result = MessageBox.Show(this, String.Format("Are you sure you want to delete the variable '{0}'?", variable.Name), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.Yes)
                    {
                        C4System.Instance.VariableManager.RemoveVariable(variable);
                    }
                }
            }
        }

        private void OnClickDelete(object sender, System.EventArgs e)
        {
            DeleteSelection();
        }

        private void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Clicking the same column flips the order, and a new column starts ascending. For
            // example, Name gives ascending, Name again gives descending, and then Type gives
            // ascending.
            Cursor.Current = Cursors.WaitCursor;

            // determine the sort order
            if (e.Column != m_sortColumn)
            {
                // sort it in ascending order, changing sort column
                m_sortColumn = e.Column;
                m_list.Sorting = SortOrder.Ascending;
            }
            else
            {
                // determine what the last sort order was and change it
                if (m_list.Sorting == SortOrder.Ascending)
                {
                    m_list.Sorting = SortOrder.Descending;
                }
                else
                {
                    m_list.Sorting = SortOrder.Ascending;
                }
            }
            // A comparer is built from the clicked column and the chosen order; assigning it to
            // ListViewItemSorter makes the list re-sort.
            m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting);

            Cursor.Current = Cursors.Default;
        }
    }
}
