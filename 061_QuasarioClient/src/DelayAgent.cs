using System;
using System.Reflection;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using System.Runtime.CompilerServices;

namespace Quasario.Client
{
    /// <summary>
    ///  This class is an implementation of delay agent, an agent  
    ///  that provides control over timed pause and wait 
    ///  has one Property page that is user editable
    /// </summary>
    public class DelayAgent : IAgent
    {
        /// <summary>
        /// Built only from inside this assembly. It keeps no state, so every property below is
        /// fixed.
        /// </summary>
        internal DelayAgent()
        {}

        public void Initialize()
        {}

        
        /// <summary>
        /// Users may both add and delete this agent from the system tree.
        /// </summary>
        public bool AllowUserToAdd
        {
            get{return true;}
        }

        public bool AllowUserToDelete
        {
            get{return true;}
        }

        //
        // No additional data from driver being spied on
        //
        public void OnDataFromDriver(string xml)
        {
        }

        // delegates the data up the chain to agent host
        // which in turn sends it down to the agent manager
        // event must be fired from the agent host which
        // delgates it to the managers.
        public event SendToDeviceEventHandler SendToDevice;

        /// <summary>
        /// Unlike SendToDevice, this one returns the reply, so at most one useful answer comes back
        /// even with several subscribers.
        /// </summary>
        public event SendToDeviceExEventHandler SendToDeviceEx;

        private void DataToDriver(string data)
        {
            // have to force fire this event. No one else gonna do it.
            if (SendToDevice != null)
                SendToDevice(data);
        }

        /// <summary>
        /// Returns null when nothing is subscribed, the same as an empty reply, so callers cannot
        /// tell the two apart.
        /// </summary>
        private string DataToDriverEx(string data)
        {
            if (SendToDeviceEx != null)
                return SendToDeviceEx(data);
            else
                return null;
        }

        /// <summary>
        /// Driver File name is not applicable, returns null
        /// </summary>
        /// <value></value>
        public string Assembly
        {
            get{return null;}
        }

        /// <summary>
        /// Static Device ID of '100000' is the device ID of a delay agent
        /// </summary>
        /// <value></value>
        public int DeviceID
        {
            get{return (100000);}
        }

        /// <summary>
        /// The string 'Programming Control' is the name of a Delay Agent
        /// </summary>
        /// <value></value>
        public string Name
        {
            get{return ("Programming Control");}
        }

        /// <summary>
        /// The returned config date indicates that the driver ID 100000 should be associated with the instantiated Agent.
        /// </summary>
        /// <value></value>
        public virtual string ConfigData
        {
            // Built from DeviceID, so overriding DeviceID changes this config as well, e.g.
            // "<driver>100000</driver>".
            get{return String.Format("<driver>{0}</driver>", DeviceID);}
        }

        /// <summary>
        /// The Device Icon displayed for a Delay Agent in the System Tree.
        /// </summary>
        /// <value></value>
        public string SmallImage
        {
            get{return ("devices_sm\\c4.gif");}
        }

        /// <summary>
        /// The Device Icon displayed for a Delay Agent
        /// </summary>
        /// <value></value>
        public string LargeImage
        {
            get{return ("devices_sm\\c4.gif");}
        }

        /// <summary>
        /// Only the commands control is offered. This must stay in step with CreateControl, which
        /// builds a control only for that same type.
        /// </summary>
        public virtual bool HasControl(DriverControlType controlType)
        {
            bool ret = false;

            switch (controlType)
            {
                case DriverControlType.CommandsControl:
                    ret = true;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// This is the .NET Framework function that constructs the DelayCommandsControl
        /// </summary>
        /// <param name="controlType"></param>
        /// <returns></returns>
        public virtual Control CreateControl(DriverControlType controlType)
        {
            // Returns a new control on each call, and null for any type that HasControl reports
            // false.
            Control ctl = null;
        
            switch (controlType)
            {
                case DriverControlType.CommandsControl:
                {
                    ctl = new DelayCommandsControl();
                    break;
                }
                default:
                    ctl = null;
                    break;
            }
            return ctl;
        }

    }
}
