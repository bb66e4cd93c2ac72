/*
 * Models a single contact sensor as a driver proxy. The constructor registers its conditionals,
 * events, one contact connection and two states, then starts in state 1. XML pushed in through
 * OnDataFromDriver is parsed for a state element, and ContactState maps its value onto a state:
 * true becomes state 2 and false becomes state 1. The invert and debounce properties only store
 * values on this object. The designer controls, and the wizard on request, are built around this
 * instance.
 */
using System;






using System.Xml;

using Quasario.Common;

using Quasario.Common.Driver;

using System.Windows.Forms;

using Quasario.Designer.Interfaces;

using Quasario.Common.Driver.WizardPages;



namespace bridelio

{
    #region Driver Conditionals

    /// <summary>
    /// These values become conditional ids through an int cast. Their ToString text becomes the
    /// registered name, so renaming a member changes that name.
    /// </summary>
    enum Conditional

    {

        IS_OPEN = 0,

        IS_CLOSED = 1,

    }

    #endregion

    #region Driver Events

    /// <summary>
    /// Event ids start at 1, unlike the conditional ids, which start at 0.
    /// </summary>
    enum Event

    {

        OPENED = 1,

        CLOSED = 2,

    }

    #endregion

    #region Driver Connections



    enum ControlConnection

    {
        CONTACT_SENSOR = 1
    }

    #endregion

    #region Driver Variables

    enum Variable

    {
        CONTACT_STATE = 1000,
    }

    #endregion


    #region Driver Properties

    enum Property

    {
        InvertSensor = 0,
        Debouncetime = 1,
        DebounceType = 2,
    }

    #endregion

    public class Driver : ProxyProtocolBase
    {
        /// <summary>
        /// Stays in step with the current state: true matches state 2 and false matches state 1.
        /// </summary>
        private bool m_contact = false; //contact state of device

        // The id the property page's commands carry.
        public enum OutConnections
        {
            Driver = 0
        }


        #region run time variables

        private bool m_bInvertSensor = false;
        private bool m_bDebounceType = false;
        private int m_bdebounce = 100;

        #endregion


        public Driver()
            : base("100007", "bridelio")
        {
           
            #region Driver Conditionals
            this.Conditionals.Add(new DriverConditional((int)Conditional.IS_OPEN, Conditional.IS_OPEN.ToString(), "NAME is open"));

            this.Conditionals.Add(new DriverConditional((int)Conditional.IS_CLOSED, Conditional.IS_CLOSED.ToString(), "NAME is closed"));


            #endregion

            #region Driver Events
            this.Events.Add(new DriverEvent((int)Event.OPENED, "Opened", "When NAME opens"));


            this.Events.Add(new DriverEvent((int)Event.CLOSED, "Closed", "When NAME closes"));


            #endregion

            #region Driver Connections

            this.Connections.Add(new DriverConnection((int)ControlConnection.CONTACT_SENSOR, "Contact Sensor", 1, true, ControlConnection.CONTACT_SENSOR.ToString()));

           
            #endregion

            #region Driver States
            this.States.Add(new DriverState(1, "Opened"));

            this.States.Add(new DriverState(2, "Closed"));


            // Starting in state 1 matches m_contact's default of false.
            SetState(1);
            #endregion
        }

        public void GetProperties()
        {
            // Only sends the literal request string. Nothing in this method reads a reply.
            DataToDriver("CURRENT_SETTINGS");

        }
        #region Driver Variables
        public bool ContactState
        {
            get
            {
                return this.m_contact;
            }
            set
            {
                // Every assignment calls SetState, even when the value is unchanged. Repeated
                // readings still re-apply the state.
                this.m_contact = value;

                // A contact reading of true selects state 2, which is registered as "Closed".
                if(m_contact == true)
                {
                    SetState(2);
                }
                else
                {
                    SetState(1);
                }
             

            } // set

        }
        #endregion 



        #region Driver properties

        public bool InvertSensor
        {
            get
            {
                return this.m_bInvertSensor;
            }
            set
            {
                // The comparison only skips an identical assignment. No state change or driver
                // message follows either way.
                if (value != this.m_bInvertSensor)
                {
                    this.m_bInvertSensor = value;
                }
            }
        }
        public bool DebounceType
        {
            get
            {
                return this.m_bDebounceType;
            }
            set
            {
                if (value != this.m_bDebounceType)
                {
                    this.m_bDebounceType = value;
                }
            }
        }
        /// <summary>
        /// Defaults to 100. The setter stores any int, including zero or negative values.
        /// </summary>
        public int Debouncetime
        {
            get
            {
                return this.m_bdebounce;
            }
            set
            {
                if (value != this.m_bdebounce)
                {
                    this.m_bdebounce = value;
                }
            }
        }
        #endregion

        #region Wizard Functions
        protected override Form OnGetWizardForm()
        {
            // Pages are added in this sequence: information, states, conditional text, event text.
            VirtualDriverWizard wizard = new VirtualDriverWizard("Single Contact");
            wizard.AddPage(new InfoWizardPage(this, "Information"));
            wizard.AddPage(new StateWizardPage(this, "Define States"));
            wizard.AddPage(new ConditionalsWizardPage(this, "Define Conditionals Text"));
            wizard.AddPage(new EventsWizardPage(this, "Define Events Text"));

            return wizard;
        }
        #endregion

        #region Driver data functions

        public override void OnDataFromDriver(string xml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities that the
                // payload references.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);
                // "//state" takes the first state element at any depth. A payload without one
                // leaves ContactState unchanged.
                XmlNode nd = xmlDoc.SelectSingleNode("//state");
                if (nd != null)
                {
                    // bool.Parse ignores case and surrounding whitespace. For example,
                    // <state>True</state> sets ContactState to true, which selects state 2. Text
                    // such as "1" throws, and the catch below handles it.
                    this.ContactState = bool.Parse(nd.InnerXml);
                }

            }
            catch (Exception ex)
            {
                // Malformed XML and unparsable state text end here. The message is kept only in
                // this local, and the current state stays as it was.
                string ss = ex.Message;

            }

        }
     #endregion
        #region Designer Control Creation
        public override Control IconControl
        {
            get
            {
                // Each read builds a new control, so callers get a separate instance every time.
                return new IconControl(this);
            }
        }

        public override Control ConditionalsControl
        {
            get
            {
                // Loops and conditionals share one control class, told apart by the CodeItemType
                // argument.
                return new ConditionalsControl(this, CodeItemType.Conditional);
            }
        }

        public override Control LoopsControl
        {
            get
            {
                return new ConditionalsControl(this, CodeItemType.Loop);
            }
        }

        public override Control EventsControl
        {
            get
            {
                return new EventsControl(this);
            }
        }

        public override Control PropertiesControl
        {
            get
            {
                return new PropertiesControl(this);
            }
        }
        #endregion

    }
}
