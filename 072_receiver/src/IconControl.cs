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
    public class IconControl : UserControl
    {
        private Label labelName;
        private Label labelPower;
        private readonly Driver m_driver;

        public IconControl(Driver driver)
        {
            InitializeComponent();
            m_driver = driver;

            labelName.Text = m_driver.Name;
            m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
            m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
            OnPowerChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
                m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelPower = new Label();
            this.SuspendLayout();
            this.labelName.Dock = DockStyle.Fill;
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            this.labelName.UseMnemonic = false;
            this.labelName.Name = "labelName";
            this.labelName.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
            this.labelPower.Dock = DockStyle.Left;
            this.labelPower.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.labelPower.TextAlign = ContentAlignment.MiddleCenter;
            this.labelPower.Name = "labelPower";
            this.labelPower.Size = new Size(40, 32);
            this.labelPower.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
            this.BackColor = Color.White;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelPower);
            this.Name = "IconControl";
            this.Size = new Size(320, 32);
            this.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
            this.ResumeLayout(false);
        }

        private void OnPowerChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandlerPowerChanged(OnPowerChanged));
                return;
            }
            labelPower.Text = m_driver.PowerState ? "On" : "Off";
        }

        private void OnNameChanged(string name)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new NameChangedEventHandler(OnNameChanged), new object[] { name });
                return;
            }
            labelName.Text = name;
        }

        private void IconControl_DoubleClick(object sender, EventArgs e)
        {
            FormPopup f = new FormPopup();
            f.AddControl(m_driver.ControlControl);
            f.Text = m_driver.Name;
            f.ShowDialog();
        }
    }
}
