namespace receiver
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Quasario.Common.Driver;

    /// <summary>
    /// The receiver as the Design view shows it: its name and whether it is on. A double-click
    /// opens its controls.
    /// </summary>
    public class IconControl : DriverIconControl
    {
        private readonly Driver m_driver;

        public IconControl(Driver driver) : base(driver, DockStyle.Left, 40)
        {
            m_driver = driver;
            labelState.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            m_driver.PowerChanged += new EventHandlerPowerChanged(UpdateState);
            UpdateState();
        }

        protected override string StateText
        {
            get { return m_driver.PowerState ? "On" : "Off"; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_driver.PowerChanged -= new EventHandlerPowerChanged(UpdateState);
            }
            base.Dispose(disposing);
        }
    }
}
