/*
 * Connects the designer's timer UI to a timer driver. Agent builds driver command strings and
 * sends them through DataToDriver or DataToDriverEx, turns XML replies into Timer objects, and
 * raises events that its UI controls listen to. Timer events pushed by the driver reach
 * subscribers through OnDataFromDriver and TimerStatusChanged as an id and offset pair. The
 * currently selected timer is state shared between controls: it is written by
 * FireSelectedItemChanged and read through SelectedTimer. Each control made by CreateControl gets
 * this agent, so all of them share those events and that state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Quasario;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;


namespace zalrilio
{
    /// <summary>
    /// Carries no arguments, so handlers must read Agent.SelectedTimer, which is already updated
    /// when this is raised.
    /// </summary>
    internal delegate void SelectedTimerChangedHandler();
    /// <summary>
    /// Raised after AddTimer gets a reply and after every DeleteTimer. It carries no list, so
    /// listeners must query the timers again themselves.
    /// </summary>
    internal delegate void TimerListChangedHandler();
    /// <summary>
    /// id and eventOffset are the integer id and offset attributes of the driver's event element,
    /// passed on unchanged.
    /// </summary>
    internal delegate void TimerStatusChangedHandler(int id, int eventOffset);

    /// <summary>
    /// A mutable holder for one timer's settings as the driver reports them. It does no timing of
    /// its own.
    /// </summary>
    public class Timer
    {
        public const int DEFAULT_INTERVAL = 5000; // 5 seconds
        public const bool DEFAULT_REPEATING = false;
        /// <summary>
        /// Event offsets 0, 1 and 2 for expired, started and stopped. They sit beside the offset
        /// value that TimerStatusChanged delivers.
        /// </summary>
        public const int EXPIRED_OFFSET = 0;
        public const int STARTED_OFFSET = 1;
        public const int STOPPED_OFFSET = 2;

        #region Private Members

        private int m_id;
        private string m_name;
        private int m_interval;
        private bool m_repeating;
        /// <summary>
        /// Set by GetTimers from the driver's status attribute. Any nonzero status counts as
        /// running.
        /// </summary>
        private bool m_running;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Values are stored as given, with no range or null checks.
        /// </summary>
        public Timer(int id, string name, int interval, bool repeating, bool running)
        {
            m_id = id;
            m_name = name;
            m_interval = interval;
            m_repeating = repeating;
            m_running = running;
        }

        #endregion

        #region Public Properties

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int Interval
        {
            get { return m_interval; }
            set { m_interval = value; }
        }

        public bool Repeating
        {
            get { return m_repeating; }
            set { m_repeating = value; }
        }

        public bool Running
        {
            get { return m_running; }
            set { m_running = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// List and combo controls display items through ToString, so a timer appears under its
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion
    }

    public class Agent : AgentBase
    {
        #region Data Members

        internal event SelectedTimerChangedHandler SelectedTimerChanged;
        internal event TimerListChangedHandler TimerListChanged;
        internal event TimerStatusChangedHandler TimerStatusChanged;

        /// <summary>
        /// Null until FireSelectedItemChanged is first called. It holds the same Timer instance the
        /// caller passed.
        /// </summary>
        Timer m_selectedTimer;

        #endregion

        #region Constructors

        public Agent()
            : base("120", "Timer", "zalrilio")
        {
        }

        #endregion

        #region System Overrides

        /// <summary>
        /// Called when there is new data from the driver. Reads the timer event
        /// and passes it on to listening UIs.
        /// </summary>
        /// <param name="xml"></param>
        public override void OnDataFromDriver(string xml)
        {
            // A null or empty push is ignored. Otherwise the text must hold an event element with
            // integer id and offset attributes.
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xml);

                // The "//event" query takes the first event element at any depth.
                XmlNode node = xmlDocument.SelectSingleNode("//event");
                int id = Convert.ToInt32(node.Attributes["id"].Value);
                int offset = Convert.ToInt32(node.Attributes["offset"].Value);

                // The delegate is null when nothing has subscribed, hence the check before
                // invoking.
                if (TimerStatusChanged != null)
                {
                    TimerStatusChanged(id, offset);
                }
            }
        }

        #endregion

        #region Internal Methods

        internal Timer SelectedTimer
        {
            get
            {
                return m_selectedTimer;
            }
        }

        /// <summary>
        /// Stores the selected timer and fires an event for it
        /// </summary>
        /// <param name="timer"></param>
        internal void FireSelectedItemChanged(Timer timer)
        {
            // The field is stored before the event is raised, so handlers reading SelectedTimer
            // see the new timer.
            m_selectedTimer = timer;

            // Fire the event to listening UIs.
            if (SelectedTimerChanged != null)
            {
                SelectedTimerChanged();
            }
        }

        #endregion

        #region Quasario.Designer.Interfaces.SmartAgentBase Overrides

        public override string SmallImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

        public override string LargeImage
        {
            get
            {
                return "devices_lg\\c4.gif";
            }
        }

        /// <summary>
        /// Reports the five control types listed here and returns false for any other type.
        /// </summary>
        public override bool HasControl(Quasario.Designer.Interfaces.DriverControlType controlType)
        {
            switch (controlType)
            {
                case DriverControlType.Events:
                case DriverControlType.Commands:
                case DriverControlType.Conditionals:
                case DriverControlType.View:
                case DriverControlType.Navigation:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each control is given this agent to reach its commands and events. Loops reuses
        /// ConditionalsControl with the Loop item type, and any unlisted type yields null.
        /// </summary>
        public override Control CreateControl(DriverControlType controlType)
        {
            switch (controlType)
            {
                case DriverControlType.Navigation:
                    return new NavigationControl(this);
                case DriverControlType.Commands:
                    return new CommandsControl(this);
                case DriverControlType.Conditionals:
                    return new ConditionalsControl(this, CodeItemType.Conditional);
                case DriverControlType.Loops:
                    return new ConditionalsControl(this, CodeItemType.Loop);
                case DriverControlType.Events:
                    return new EventsControl(this);
                case DriverControlType.View:
                    return new ViewControl(this);
            }

            return null;
        }

        #endregion

        #region Driver Communication Methods

        /// <summary>
        /// Uses DataToDriverEx because it needs the reply. An empty reply yields an empty list.
        /// Children of the timers element not named timer are skipped. For example, repeating="0"
        /// status="3" gives a timer with Repeating false and Running true.
        /// </summary>
        internal List<Timer> GetTimers()
        {
            DriverCommand driverCommand = new DriverCommand("GetTimers");
            string xml = DataToDriverEx(driverCommand.Data);

            List<Timer> timers = new List<Timer>();

            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xml);

                // The reply is expected to contain a timers element, whose direct children are
                // read.
                XmlNode node = xmlDocument.SelectSingleNode("//timers");
                foreach (XmlNode timerNode in node)
                {
                    if (timerNode.Name == "timer")
                    {
                        int id = Convert.ToInt32(timerNode.Attributes["id"].Value);
                        string name = timerNode.Attributes["name"].Value;
                        int timeval = Convert.ToInt32(timerNode.Attributes["timeval"].Value);
                        bool repeating = (Convert.ToInt32(timerNode.Attributes["repeating"].Value) == 0) ? false : true;
                        bool running = (Convert.ToInt32(timerNode.Attributes["status"].Value) == 0) ? false : true;

                        timers.Add(new Timer(id, name, timeval, repeating, running));
                    }
                }
            }

            return timers;
        }

        /// <summary>
        /// Returns the new timer's id from the reply's id element. An empty reply throws instead.
        /// TimerListChanged is raised before the id is read, so handlers run while the id is still
        /// unknown to the caller.
        /// </summary>
        internal int AddTimer(string name, int interval, bool repeating)
        {
            DriverCommand driverCommand = new DriverCommand("AddTimer");
            driverCommand.AddStaticParameter("name", name);
            driverCommand.AddStaticParameter("timeval", interval);
            // Booleans travel as 1 or 0, matching how GetTimers reads any nonzero value as true.
            driverCommand.AddStaticParameter("repeating", (repeating) ? 1 : 0);

            string xml = DataToDriverEx(driverCommand.Data);

            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xml);

                if (TimerListChanged != null)
                {
                    TimerListChanged();
                }

                XmlNode node = xmlDocument.SelectSingleNode("//id");
                return Convert.ToInt32(node.InnerText);
            }
            else
            {
                throw new Exception("Error adding the timer \"" + name + "\".");
            }
        }

        /// <summary>
        /// Sent without waiting for a reply, and TimerListChanged is raised whatever the driver
        /// does.
        /// </summary>
        internal void DeleteTimer(Timer timer)
        {
            DriverCommand driverCommand = new DriverCommand("DeleteTimer");
            driverCommand.AddStaticParameter("id", timer.Id);
            DataToDriver(driverCommand.Data);

            if (TimerListChanged != null)
            {
                TimerListChanged();
            }
        }

        /// <summary>
        /// Sends id, name, interval and repeating, but not the running state. It raises no event.
        /// </summary>
        internal void ModifyTimer(Timer timer)
        {
            DriverCommand driverCommand = new DriverCommand("ModifyTimer");
            driverCommand.AddStaticParameter("id", timer.Id);
            driverCommand.AddStaticParameter("name", timer.Name);
            driverCommand.AddStaticParameter("timeval", timer.Interval);
            driverCommand.AddStaticParameter("repeating", (timer.Repeating) ? 1 : 0);
            DataToDriver(driverCommand.Data);
        }

        /// <summary>
        /// Each Start, Stop and Reset method sends exactly the string its Build method returns.
        /// Callers that only need the command text can use the Build method without sending
        /// anything.
        /// </summary>
        internal void StartTimer(Timer timer)
        {
            DataToDriver(BuildStartTimerCommand(timer));
        }

        internal string BuildStartTimerCommand(Timer timer)
        {
            DriverCommand driverCommand = new DriverCommand("StartTimer");
            driverCommand.AddStaticParameter("id", timer.Id);
            return driverCommand.Data;
        }

        internal void StopTimer(Timer timer)
        {
            DataToDriver(BuildStopTimerCommand(timer));
        }

        internal string BuildStopTimerCommand(Timer timer)
        {
            DriverCommand driverCommand = new DriverCommand("StopTimer");
            driverCommand.AddStaticParameter("id", timer.Id);
            return driverCommand.Data;
        }

        internal void ResetTimer(Timer timer)
        {
            DataToDriver(BuildResetTimerCommand(timer));
        }

        internal string BuildResetTimerCommand(Timer timer)
        {
            DriverCommand driverCommand = new DriverCommand("ResetTimer");
            driverCommand.AddStaticParameter("id", timer.Id);
            return driverCommand.Data;
        }

        /// <summary>
        /// The timer id is used both as the conditional's id and as its INTEGER id parameter. The
        /// condition names RUNNING and STOPPED tell this method and the next apart.
        /// </summary>
        internal string BuildTimerRunningConditional(Timer timer, string description)
        {
            DriverConditional driverConditional = new DriverConditional(timer.Id, "RUNNING", description);
            driverConditional.AddStaticParameter("id", "INTEGER", timer.Id.ToString());
            return driverConditional.Data;
        }

        internal string BuildTimerNotRunningConditional(Timer timer, string description)
        {
            DriverConditional driverConditional = new DriverConditional(timer.Id, "STOPPED", description);
            driverConditional.AddStaticParameter("id", "INTEGER", timer.Id.ToString());
            return driverConditional.Data;
        }

        /// <summary>
        /// Builds a ModifyTimer command carrying only id and timeval, with no name or repeating
        /// flag. For example, interval 3000 produces timeval 3000.
        /// </summary>
        internal string BuildChangeIntervalCommand(Timer timer, int interval)
        {
            DriverCommand driverCommand = new DriverCommand("ModifyTimer");
            driverCommand.AddStaticParameter("id", "INTEGER", timer.Id.ToString());

            // timeval starts at 0 and stays 0 if the parse fails.
            int timeval = 0;
            int.TryParse(interval.ToString(), out timeval);
            driverCommand.AddStaticParameter("timeval", timeval);

            return driverCommand.Data;
        }

        #endregion
    }
}
