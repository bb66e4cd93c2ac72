/*
 * Edits the driver's vacation heat and cool setpoints with two numeric boxes. On Load each box
 * takes its limits and current value from the driver, or is hidden with its labels if the driver
 * cannot heat or cool. OK writes back only the supported setpoints, as whole numbers; Cancel
 * writes nothing.
 */
using System;
using System.Windows.Forms;



namespace thermostatV2.cyvetro
{
    //====================
    public partial class VacationParameters : System.Windows.Forms.Form
    {
        //====================
        private Driver m_driver;

        //--------------------
        public VacationParameters(Driver driver)
        {
            // The driver is stored before the form is built; it is read only later, in Load and in
            // the button handlers.
            m_driver = driver;
            InitializeComponent();
        }

        //--------------------
        private void VacationParameters_Load(object sender, EventArgs e)
        {
            // Both unit labels show the same abbreviation from the driver's scale.
            UnitsAbbreviation = m_driver.MasterScale.Abbreviation;

            if (m_driver.CanHeat)
            {
                // Maximum and Minimum are set before Value because NumericUpDown throws
                // ArgumentOutOfRangeException for a Value outside its range.
                ud_HeatValue.Maximum = (decimal)m_driver.VacationHeatPoint.MaxValue;
                ud_HeatValue.Minimum = (decimal)m_driver.VacationHeatPoint.MinValue;
                ud_HeatValue.Value = (decimal)m_driver.VacationHeatPoint.CurValue;
            }
            else
            {
                // The label, the box and its unit label are hidden together, so no half of a heat
                // row is left showing.
                lb_VacHeatSetpoint.Visible = false;
                ud_HeatValue.Visible = false;
                lb_HeatUnits.Visible = false;
            }

            if (m_driver.CanCool)
            {
                ud_CoolValue.Maximum = (decimal)m_driver.VacationCoolPoint.MaxValue;
                ud_CoolValue.Minimum = (decimal)m_driver.VacationCoolPoint.MinValue;
                ud_CoolValue.Value = (decimal)m_driver.VacationCoolPoint.CurValue;
            }
            else
            {
                lb_VacCoolSetpoint.Visible = false;
                ud_CoolValue.Visible = false;
                lb_CoolUnits.Visible = false;
            }
        }

        //--------------------
        private string UnitsAbbreviation
        {
            // Write-only property: it sets the text of both unit labels.
            set
            {
                lb_HeatUnits.Text = value;
                lb_CoolUnits.Text = value;
            }
        }

        //--------------------
        private void bu_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        //--------------------
        private void bu_OK_Click(object sender, EventArgs e)
        {
            if (m_driver.CanHeat)
            {
                // The decimal-to-int cast drops any fraction, e.g. 68.7 becomes 68.
                m_driver.VacationHeatSetpoint = (int)ud_HeatValue.Value;
            }
            if (m_driver.CanCool)
            {
                m_driver.VacationCoolSetpoint = (int)ud_CoolValue.Value;
            }
            // The result is set after the driver has been updated, so a caller that sees OK finds
            // the new setpoints already stored.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

    }
}
