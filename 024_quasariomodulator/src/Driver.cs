/*
 * Describes a modulator device to its host framework: it registers two connection points, supplies
 * a two-page setup wizard and a properties control, and keeps a signal type string and a channel
 * number. The signal type moves from the wizard page into stype, is written to configuration as a
 * signal_type element on save, and is read back on load. ChannelNumber notifies subscribers
 * through ChannelNumberChanged only when the stored value actually changes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using quasario_modulator;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace quasario_modulator
{
    public delegate void EventHandlerLevelChanged(int Chnumber);

    internal enum AV : int
    {
        RF_CHANNEL = 1000,
        SIGNAL_OUT = 2006,
        
    }

    internal enum Property : int
    {
        channelNumber = 0
        
    }

    public class Driver : Quasario.Common.Driver.ProxyProtocolBase
    {
        //Variables
        public string m_stype = "";

        /// <summary>
        /// Channel number used until the setter is called; assigning 300 again raises no event.
        /// </summary>
        int m_channelnumber = 300;

        //Events
        public event EventHandlerLevelChanged ChannelNumberChanged;

        public Driver()
            : base("100048", "quasario_modulator")       
        {

            // Connection ids come from AV, so the ids registered are 1000 and 2006; the two
            // entries differ only in name, id and the boolean flag.
            Connections.Add(new Quasario.Common.Driver.DriverConnection(
                (int)AV.RF_CHANNEL, "RF_CHANNEL", ConnectionType.CustomizedSingle, false, ""));

            Connections.Add(new Quasario.Common.Driver.DriverConnection(
                (int)AV.SIGNAL_OUT, "SIGNAL_OUT", ConnectionType.CustomizedSingle, true, ""));
        
        }       

        protected override System.Windows.Forms.Form OnGetWizardForm()
        {
            VirtualDriverWizard v = new VirtualDriverWizard("Quasario Modulator");

            // Pages are shown in the order they are added: the information page first, then the
            // signal type page.
            v.AddPage(new InfoWizardPage(this,
                "Information"));
            
            v.AddPage(new RfMod_AudioVideoWizardPage(this,
                "Audio/Video Signal Type to Consume"));

            return v;
        }

        public override System.Windows.Forms.Control PropertiesControl
        {
            get
            {
                // Each read builds a new control bound to this driver.
                return new PropertiesControl(this);
            }
        }

        public int ChannelNumber
        {
            get { return m_channelnumber; }
            set
            {
                if (value != m_channelnumber)
                {
                    m_channelnumber = value;
                    if (ChannelNumberChanged != null)
                    {
                        ChannelNumberChanged(m_channelnumber);
                    }
                }
            }
        }


        public override void OnDataFromDriver(string xml)
        {
        }

        public string stype
        {
            get { return m_stype; }        
            set
            {
                m_stype = value;

            }
        }


        protected override void OnLoadConfigData(System.Xml.XmlNode node)
        {


            // The XPath searches the whole document for the first signal_type element, not only
            // the children of node.
            if ((this["signal_type"]) != null)
            {
                m_stype = Convert.ToString((node.SelectSingleNode("//signal_type")).InnerText);
            }




        }


        protected override void OnSaveConfigData(System.Xml.XmlWriter writer)
        {

            // Any stored signal_type entry is dropped before the element is written, and the base
            // class writes its own data after it.
            RemoveConfig("signal_type");
            writer.WriteElementString("signal_type", m_stype.ToString());
            base.OnSaveConfigData(writer);

        }


    }
}
