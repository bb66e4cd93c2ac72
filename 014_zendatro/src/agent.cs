/*
 * Registers a designer agent by passing an id, a display title and a name to the base constructor.
 * It reports which four driver control types it supplies and builds a new control for each,
 * handing each control this agent. Three internal events are raised only through the Fire methods,
 * which skip them when nobody subscribes.
 */
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace zendatro
{
    public class Agent : AgentBase
    {
		internal event TemplateSelectionChangedHandler OnTemplateChanged;
		internal event TemplateChangedHandler OnTemplateListChanged;
		internal event TemplateListChangedHandler OnListEmpty;

		public Agent() : base("113", "Email Notification", "zendatro")
        {
        }

		/// <summary>
		/// Incoming driver XML is ignored.
		/// </summary>
		public override void OnDataFromDriver(string xml) {}
		
		public override string SmallImage
        {
            get { return @"devices_sm\c4.gif"; }
        }

        public override string LargeImage
        {
            // Both image sizes return the same path.
            get { return @"devices_sm\c4.gif"; }
        }

		internal void FireTemplateSelectionChanged(object item)
        {
            // Invoking a delegate with no subscribers would throw a NullReferenceException, so
            // each Fire method checks for null first.
            if (OnTemplateChanged != null)
            {
                OnTemplateChanged(item);
            }
        }

		internal void FireListisEmpty()
        {
            if (OnListEmpty != null)
            {
                OnListEmpty();
            }
        }

		internal void FireTemplateListChanged()
        {
            if (OnTemplateListChanged != null)
            {
                OnTemplateListChanged();
            }
        }

		/// <summary>
		/// This returns true for exactly the four types that CreateControl builds, so the two
		/// switches must stay in step when a type is added or removed.
		/// </summary>
		public override bool HasControl(DriverControlType controlType)
        {
            bool result = false;

            switch (controlType)
            {
                case DriverControlType.Navigation: result = true; break;
                case DriverControlType.View: result = true; break;
                case DriverControlType.Commands: result = true; break;
                case DriverControlType.Events: result = true; break;
                default: result = false; break;
            }
            return result;
        }

        public override System.Windows.Forms.Control CreateControl(DriverControlType controlType)
        {
            Control result = null;

            switch (controlType)
            {
                case DriverControlType.Navigation: result = new NavigationControl(this); break;
                case DriverControlType.View: result = new ViewControl(this); break;
                case DriverControlType.Commands: result = new CommandsControl(this); break;
                case DriverControlType.Events: result = new EventsControl(this); break;
                // Unsupported types yield null, which matches the false that HasControl returns
                // for them.
                default: result = null; break;
            }

            return result;
        }
	
	}
}
