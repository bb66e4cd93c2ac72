/*
 * Shows and edits a driver's channel number. On load it sends a GET_CHANNEL command, reads the
 * first channel_number element from the XML reply into the driver, shows the driver's channel in
 * the box, and then subscribes to the driver's channel-change event. Dispose removes that
 * subscription. The Set button stores the box value on the driver and sends it as SET_CHANNEL.
 */
using System;
using System.Windows.Forms;
using Quasario.Common.Driver;
using System.Xml;

namespace quasario_modulator
{
    public partial class PropertiesControl : UserControl
    {
        private readonly Driver m_driver;

        public PropertiesControl()
        {
            InitializeComponent();
        }

        public PropertiesControl(Driver driver)
        {
            InitializeComponent();
            m_driver = driver;
        }

        private void PropertiesControl_Load(object sender, EventArgs e)
        {
            DriverCommand c;
            String dataIn;
            XmlDocument driverData;
            XmlNode ChannelInfo;

            c = new DriverCommand(0, "GET_CHANNEL", "", true);

            dataIn = m_driver.DataToDriverEx(c.Data);

            driverData = new XmlDocument();

            // LoadXml throws if the reply is not well-formed XML.
            driverData.LoadXml(dataIn);

            // If no channel_number element is found, the driver's current ChannelNumber is shown
            // unchanged.
            ChannelInfo = driverData.SelectSingleNode("//channel_number");

            if (ChannelInfo != null)
            {
                // An element holding "42" gives 42. Non-numeric text throws.
                m_driver.ChannelNumber = Convert.ToInt32(ChannelInfo.InnerXml);
            }

            // NumericUpDown accepts only 0 to 500 and throws outside that range. Showing the
            // channel sends nothing: SET_CHANNEL goes out only from the Set button.
            numericChannelNumber.Value = Convert.ToDecimal(m_driver.ChannelNumber);

            // Subscribing after the first display means later driver changes keep the box in step.
            m_driver.ChannelNumberChanged += new EventHandlerLevelChanged(this.OnChannelChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added on load.
                m_driver.ChannelNumberChanged -= new EventHandlerLevelChanged(this.OnChannelChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void OnChannelChanged(int channel)
        {
            // The same 0 to 500 limit applies.
            numericChannelNumber.Value = channel;
        }

        private void button_Set_Click(object sender, EventArgs e)
        {
            DriverCommand c;

            m_driver.ChannelNumber = Convert.ToInt32(numericChannelNumber.Value);

            c = new DriverCommand(0, "SET_CHANNEL", "", true);

            // The number is sent as its decimal text, so 42 becomes "42".
            c.AddStaticParameter("CHANNEL_NUMBER", "INTEGER", m_driver.ChannelNumber.ToString());

            m_driver.DataToDriver(c.Data);
        }
    }
}
