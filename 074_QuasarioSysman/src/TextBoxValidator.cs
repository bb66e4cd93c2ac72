/*
 * Extends each TextBox on a form with validation settings that the designer can set, and checks
 * the box's text against them. Settings are kept per control in a hashtable, and a control's entry
 * is created the first time any setter runs for it. That first setter call also hooks the
 * control's Validating and KeyUp events. Both handlers, ValidateControl and the summary properties
 * all go through GetErrorMessage, which returns an empty string for valid text or else one
 * message. When an ErrorProvider is assigned, those messages appear as error icons next to the
 * controls.
 */
namespace Quasario.Sysman
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    #endregion Using Directives

    #region Constants

    /// <summary>
    /// Each value is used as an index into the Types array, so the numbers must stay 0 to 8 and
    /// keep the same order as that array.
    /// </summary>
    public enum DataTypeConstants
    {
        StringType = 0,
        ByteType = 1,
        Int16Type = 2,
        Int32Type = 3,
        Int64Type = 4,
        SingleType = 5,
        DoubleType = 6,
        DecimalType = 7,
        DateTimeType = 8
    }

    /// <summary>
    /// A handler returns the error message for the control, or an empty string when its text is
    /// valid; with several handlers attached, only the last one's return value is used.
    /// </summary>
    public delegate string CustomValidationEventHandler(Control control);
    #endregion Constants

    /// <summary>
    /// Each name here is matched by a GetName/SetName method pair below, which the designer calls
    /// to read and store the value for one control.
    /// </summary>
    [ProvideProperty("MinLength", typeof(Control))]
    [ProvideProperty("DataType", typeof(Control))]
    [ProvideProperty("DisplayName", typeof(Control))]
    [ProvideProperty("MinValue", typeof(Control))]
    [ProvideProperty("MaxValue", typeof(Control))]
    [ProvideProperty("RegularExpression", typeof(Control))]
    [ProvideProperty("MaxLength", typeof(Control))]
    [ProvideProperty("Required", typeof(Control))]
    [ProvideProperty("ValidateOnKeyUp", typeof(Control))]
    [ProvideProperty("ValidationEnabled", typeof(Control))]
    [ProvideProperty("FormatMessage", typeof(Control))]
    [ProvideProperty("CustomValidation", typeof(Control))]
    public class TextBoxValidator : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider
    {
        #region Member Variables

        /// <summary>
        /// Indexed by (int)DataTypeConstants in GetErrorMessage; entry n is the type that text of
        /// data type n is converted to, e.g. Int32Type (3) maps to Int32.
        /// </summary>
        private readonly static System.Type[] Types = 
            new Type[]
            {
                typeof(String),
                typeof(Byte),
                typeof(Int16),
                typeof(Int32),
                typeof(Int64),
                typeof(float),
                typeof(double),
                typeof(decimal),
                typeof(DateTime)
             };
        
        private  System.ComponentModel.Container components;

        /// <summary>
        /// Maps each registered Control to its TextBoxValidatorProvidedProperties; only
        /// GetAddControl adds entries and nothing here removes them, so its keys are the controls
        /// that InvalidMessages checks.
        /// </summary>
        private Hashtable m_providerProperties = new Hashtable();

        /// <summary>
        /// May stay null; each place that shows an error checks for null first, so validation still
        /// yields messages but shows no icons.
        /// </summary>
        private ErrorProvider m_errorProvider = null;

        /// <summary>
        /// Raised from GetErrorMessage only for controls whose CustomValidation setting is true;
        /// its result replaces the type, pattern, length and range checks.
        /// </summary>
        public event CustomValidationEventHandler CustomValidation;
        #endregion Member Variables
        
        #region Construction
        /// <summary>
        /// Constructor -- adds the component to the given container
        /// </summary>
        public TextBoxValidator(System.ComponentModel.IContainer container)
        {
            // Adding to the container ties this component's disposal to the container's, as for
            // components placed on a form in the designer.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Constructor -- called when a new instance created
        /// </summary>
        public TextBoxValidator()
        {
            InitializeComponent();
        }
        #endregion Construction

        #region Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The inner container is released only on explicit disposal, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Overrides
        #region Methods
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// IExtenderProvider implementation
        /// </summary>
        public bool CanExtend(object extendee)
        {
            // Uses an is test, so classes derived from TextBox are extended too.
            if (extendee is TextBox)
                return true;

            return false;
        }
        #endregion Methods
        #region Properties

        [Description("The control used to display an icon and a validation error message for invalid controls")]
        public ErrorProvider ErrorProvider
        {
            get { return m_errorProvider; }
            set { m_errorProvider = value; }
        }

        [Browsable(false)]
        public ArrayList InvalidMessages
        {
            get
            {
                // Keyed by TabIndex so the messages come out in tab order, e.g. controls with
                // TabIndex 4 and 1 yield the message for 1 first.
                SortedList sortedList = new SortedList();
                String message;
                // Reading this property re-runs every check and sets error icons as a side effect;
                // Hashtable order is unspecified, so messages of controls sharing one TabIndex
                // follow that order.
                foreach (Control control in m_providerProperties.Keys)
                {
                    message = GetErrorMessage(control);
                    if (message != "")
                    {
                        // Sets the error icon only when ErrorProvider has been assigned.
                        if (this.ErrorProvider != null)
                            this.ErrorProvider.SetError(control, message);
                        // Invalid controls sharing a TabIndex keep their messages under one key.
                        ArrayList tabMessages = sortedList[control.TabIndex] as ArrayList;
                        if (tabMessages == null)
                        {
                            tabMessages = new ArrayList();
                            sortedList.Add(control.TabIndex, tabMessages);
                        }
                        tabMessages.Add(message);
                    }		 
                }
                
                // Flattens the per-TabIndex lists, in ascending key order, into one list of
                // strings.
                ArrayList alMessages = new ArrayList();
                foreach (ArrayList messages in sortedList.Values)
                {
                    alMessages.AddRange(messages);
                }

                return alMessages;
            }
        }

        [Browsable(false)]
        public String ValidationSummary
        {
            get
            {
                // Each read rebuilds InvalidMessages, so it revalidates all controls and updates
                // their icons; an empty result means every registered control passed.
                StringBuilder sb = new StringBuilder();
                foreach (String message in InvalidMessages)
                {
                    // The separator goes only between messages, so there is no trailing line
                    // break.
                    if (sb.Length > 0)
                        sb.Append("\r\n");

                    sb.Append(message);
                }

                return sb.ToString();
            }
        }
        #endregion Properties

        #region ProvidedPropertyHelpers
        /// <summary>
        /// Holds one control's settings; the bounds are kept as raw strings, with an empty string
        /// meaning that check is off, and are parsed only when GetErrorMessage runs.
        /// </summary>
        private class TextBoxValidatorProvidedProperties
        {
            /// <summary>
            /// Defaults to StringType (0), for which the type conversion accepts any text.
            /// </summary>
            public DataTypeConstants DataType;

            public String RegularExpression = string.Empty; 
            public String MinValue = string.Empty; 
            public String MaxValue = string.Empty;
            public String MinLength = string.Empty;
            public String MaxLength = string.Empty;
            public bool Required = false;
            public bool ValidateOnKeyUp = false;
            public bool CustomValidation = false;

            public string DisplayName = string.Empty;
            /// <summary>
            /// Starts true so a registered control is validated unless switched off.
            /// </summary>
            public bool ValidationEnabled = true;
            public string FormatMessage = string.Empty;
        }
        #endregion ProvidedPropertyHelpers

        #region Implementation
        #region ProvidedPropertyImplementation

        /// <summary>
        /// Returns the existing settings, or creates them and hooks the control's events; because
        /// the hooks are added only on creation, each handler is attached once per control.
        /// </summary>
        private TextBoxValidatorProvidedProperties GetAddControl(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                return m_providerProperties[control] as TextBoxValidatorProvidedProperties;
            }
            
            TextBoxValidatorProvidedProperties tbp = new TextBoxValidatorProvidedProperties();
            this.m_providerProperties.Add(control, tbp);

            // Subscribe to events
            control.Validating += new CancelEventHandler(this.OnValidatingControl);
            control.KeyUp += new KeyEventHandler(this.OnKeyUpControl);

            return tbp;
        }

        /// <summary>
        /// Lets code outside the event handlers validate on demand; passing an empty message to
        /// SetError clears the icon.
        /// </summary>
        public void ValidateControl(Control control)
        {
            String err = GetErrorMessage(control);
            if (ErrorProvider != null)
            {
                ErrorProvider.SetError(control, err);
            }
        }

        /// <summary>
        /// Runs when the control loses focus. e.Cancel is never set, so focus moves on even when
        /// the text is invalid, and the error shows only through the ErrorProvider.
        /// </summary>
        private void OnValidatingControl(Object sender, CancelEventArgs e)
        {
            Control control = sender as Control;

            String err = GetErrorMessage(control);
            if (ErrorProvider != null)
            {
                ErrorProvider.SetError(control, err);
            }
        }

        /// <summary>
        /// While typing, an icon is cleared as soon as the text becomes valid, but a new error is
        /// shown only when ValidateOnKeyUp is on; otherwise errors wait for Validating.
        /// </summary>
        private void OnKeyUpControl(Object sender, KeyEventArgs e)
        {
            Control control = sender as Control;
            // The Hashtable indexer returns null for a control that is not registered, which the
            // null check below handles.
            TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
            if (twp != null)
            {
                String err = GetErrorMessage(control);
                if (ErrorProvider != null)
                {
                    if (err.Length == 0)
                    {
                        ErrorProvider.SetError(control, err);
                    }
                    else if (twp.ValidateOnKeyUp)
                    {
                        ErrorProvider.SetError(control, err);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: required, custom, data type,
        /// pattern, minimum length, maximum length, minimum value, maximum value.
        /// </summary>
        public String GetErrorMessage(Control control)
        {
            TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
            if (twp != null)
            {
                // Disabled, hidden or switched-off controls count as valid whatever their text.
                if (!twp.ValidationEnabled || !control.Enabled || !control.Visible)
                {
                    return "";
                }

                String text = control.Text;

                String displayName;
                // With no DisplayName, messages use the control's Name, e.g. "textBox1 is
                // required."
                if (twp.DisplayName == string.Empty)
                {
                    displayName = control.Name;
                }
                else
                {
                    displayName = twp.DisplayName;
                }

                // Empty text ends the checks here: it fails only when Required is set, so
                // MinLength and the other checks never apply to an empty box.
                if (text.Length == 0)
                {
                    if (twp.Required)
                    {
                        return String.Format("{0} is required.", displayName);
                    }

                    return "";
                }

                // With CustomValidation on, the handler's answer is final and the type, pattern,
                // length and range checks below are skipped; with no handler attached, the text
                // counts as valid.
                if (twp.CustomValidation)
                {
                    if (CustomValidation != null)
                    {
                        return CustomValidation(control);
                    }

                    return "";
                }

                // DataType must be one of the enum's values, because an index outside 0 to 8
                // throws here, before the try.
                Type type = Types[(int)twp.DataType];

                try
                {
                    // ChangeType throws on text that isn't in the type's format or doesn't fit it,
                    // e.g. "300" as Byte, and the catch below turns that into the format message.
                    Convert.ChangeType(text, type);
                    if ((twp.DataType == DataTypeConstants.ByteType) ||
                        (twp.DataType == DataTypeConstants.Int16Type) ||
                        (twp.DataType == DataTypeConstants.Int32Type) ||
                        (twp.DataType == DataTypeConstants.Int64Type))
                                    
                    {
                        // For integer types the text is parsed both as decimal and as Int64 and
                        // the two are compared; any exception here also lands in the catch.
                        if (Decimal.Compare(Decimal.Parse(text), System.Int64.Parse(text)) != 0)
                            return String.Format("No fractional part is allowed in {0}",displayName);
                    }
                }
                catch (Exception)
                {
                    return String.Format("{0} does not match the expected format.",displayName);
                }

                if (twp.RegularExpression.Length > 0)
                {
                    // The pattern is wrapped in ^(?:...)$ so it must match the whole text, e.g.
                    // \d{3} accepts "123" but not "1234".
                    if (!Regex.IsMatch(text,String.Format("^(?:{0})$",twp.RegularExpression)))
                    {
                        // FormatMessage replaces the default text only for this pattern failure,
                        // not for the data type failure above.
                        if (twp.FormatMessage.Length > 0)
                        {
                            return twp.FormatMessage;
                        }
                        else
                        {
                            return String.Format("{0} does not match the expected format.",displayName);
                        }

                    }
                }

                // MinLength and MaxLength must hold integer strings; Int32.Parse runs outside the
                // try, so any other text throws out of this method.
                if (twp.MinLength.Length > 0)
                {
                    if (text.Length < Int32.Parse(twp.MinLength))
                    {
                        return String.Format("{0} is too short.",displayName);
                    }
                }

                if (twp.MaxLength.Length > 0)
                {
                    if (text.Length > Int32.Parse(twp.MaxLength))
                    {
                         return String.Format("{0} is too long.",displayName);
                    }
                }

                // MinValue and MaxValue are converted to the field's data type, as the text is above.
                if (twp.MinValue.Length > 0)
                {
                    // Uses the converted type's own CompareTo, so order depends on DataType: as
                    // Int32, text "9" against MinValue "10" is too small, but as StringType it is
                    // not, since "9" sorts after "10" as a string. A bound that can't be converted
                    // throws out of this method.
                    if (((IComparable)Convert.ChangeType(text, type)).CompareTo(Convert.ChangeType(twp.MinValue, type)) < 0)
                    {
                        return String.Format("{0} is too small.",displayName);
                    }
                }

                if (twp.MaxValue.Length > 0)
                {
                    // Same comparison as for MinValue; text equal to a bound passes both checks,
                    // so the range is inclusive.
                    if (((IComparable)Convert.ChangeType(text, type)).CompareTo(Convert.ChangeType(twp.MaxValue, type)) > 0)
                    {
                        return String.Format("{0} is too large.",displayName);
                    }
                }
            }

            // Reached when all checks pass or when the control was never registered.
            return "";
        }

        /// <summary>
        /// Getters never register a control; for an unregistered one they return a default value.
        /// </summary>
        public DataTypeConstants GetDataType(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.DataType;
            }

            return DataTypeConstants.StringType;
        }

        /// <summary>
        /// Every setter goes through GetAddControl, so setting any property for the first time
        /// registers the control and hooks its events.
        /// </summary>
        public void SetDataType(Control control, DataTypeConstants val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.DataType = val;
            }
        }

        public String GetRegularExpression(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.RegularExpression;
            }

            return String.Empty;
        }

        public void SetRegularExpression(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.RegularExpression = val;
            }
        }

        public String GetFormatMessage(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.FormatMessage;
            }

            return String.Empty;
        }

        /// <summary>
        /// FormatMessage is shown only when the RegularExpression check fails.
        /// </summary>
        public void SetFormatMessage(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.FormatMessage = val;
            }
        }

        public String GetMinValue(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.MinValue;
            }

            return String.Empty;
        }

        public void SetMinValue(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.MinValue = val;
            }
        }

        public String GetMaxValue(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.MaxValue;
            }

            return String.Empty;
        }

        public void SetMaxValue(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.MaxValue = val;
            }
        }

        public String GetMinLength(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.MinLength;
            }

            return String.Empty;
        }

        public void SetMinLength(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.MinLength = val;
            }
        }

        public String GetMaxLength(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.MaxLength;
            }

            return String.Empty;
        }

        public void SetMaxLength(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.MaxLength = val;
            }
        }

        /// <summary>
        /// Required matters only for empty text; non-empty text never gets the required message.
        /// </summary>
        public bool GetRequired(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.Required;
            }

            return false;
        }

        public void SetRequired(Control control, bool val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.Required = val;
            }
        }

        public bool GetValidateOnKeyUp(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.ValidateOnKeyUp;
            }

            return false;
        }

        public void SetValidateOnKeyUp(Control control, bool val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.ValidateOnKeyUp = val;
            }
        }

        public bool GetCustomValidation(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.CustomValidation;
            }

            return false;
        }

        /// <summary>
        /// Turning this on makes the CustomValidation event the only check for non-empty text.
        /// </summary>
        public void SetCustomValidation(Control control, bool val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.CustomValidation = val;
            }
        }

        public String GetDisplayName(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.DisplayName;
            }

            return String.Empty;
        }

        /// <summary>
        /// An empty value makes messages fall back to the control's Name.
        /// </summary>
        public void SetDisplayName(Control control, String val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.DisplayName = val;
            }
        }

        /// <summary>
        /// Returns false for a control that no setter has registered yet, while a newly registered
        /// control starts at true.
        /// </summary>
        public bool GetValidationEnabled(Control control)
        {
            if (m_providerProperties.Contains(control))
            {
                TextBoxValidatorProvidedProperties twp = m_providerProperties[control] as TextBoxValidatorProvidedProperties;
                return twp.ValidationEnabled;
            }

            return false;
        }

        /// <summary>
        /// Setting false makes GetErrorMessage return an empty string for the control without
        /// running any checks.
        /// </summary>
        public void SetValidationEnabled(Control control, bool val)
        {
            TextBoxValidatorProvidedProperties twp = GetAddControl(control);

            if (twp != null)
            {
                twp.ValidationEnabled = val;
            }
        }
        #endregion ProvidedPropertyImplementation
        #endregion Implementation
    }
}
