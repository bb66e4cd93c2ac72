/*
 * Shows and edits a Driver's relay settings in a WinForms page: invert, toggle or pulse mode,
 * pulse length, and contact-sensor debounce. On Load it subscribes to the driver's UpdateControls
 * event, hides or disables controls according to SupportsPulse and UseContactSensorFeedback, asks
 * the driver for relay status, then sets m_EverythingInitialized. Driver changes come back through
 * UpdatePropertiesPage, which is marshalled to the UI thread. User edits go out through click,
 * mouse-up and leave handlers. Dispose removes the subscription, and a nested up-down wraps at its
 * bounds and rewrites bad typed text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace talvonor
{
	public class PropertiesControl : UserControl
	{
		private System.Windows.Forms.CheckBox InvertRelay;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblPulseType;
		private System.Windows.Forms.Label lblToggleType;
		private System.Windows.Forms.RadioButton radioPulseType;
		private System.Windows.Forms.RadioButton radioToggleType;
		private System.Windows.Forms.Label lblmilliSeconds;
		private System.Windows.Forms.Label lblPusleLength;

		/// <summary>
		/// Driver whose properties this page reads and writes; its UpdateControls event is
		/// subscribed in Load and removed in Dispose.
		/// </summary>
		private Driver m_driver;
		private System.Windows.Forms.Label DebounceTime_label;
		private System.Windows.Forms.CheckBox DebounceTimer_checkbox;
		private System.Windows.Forms.NumericUpDown DebounceTime_numericUpDown;
		private CyclicNumericUpDown numUpDownPulseLen;
		private System.Windows.Forms.Label DebounceUnits_label;

		/// <summary>
		/// Set true only at the end of Load. Until then the invert, pulse-length and debounce
		/// handlers send nothing to the driver; the two radio handlers do not check it.
		/// </summary>
		private bool m_EverythingInitialized = false;

		/// <summary>
		/// Only stores the driver; the page does not subscribe to driver updates until Load runs.
		/// </summary>
		public PropertiesControl(Driver driver)
		{
			InitializeComponent();
			
			m_driver = driver;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) ) 
			{
				components.Dispose();
			}
			// The driver outlives the page: a page closed takes no more of its updates.
			if (disposing && m_driver != null)
				m_driver.UpdateControls -= new ControlUpdater(UpdatePropertiesPage);
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.InvertRelay = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblPulseType = new System.Windows.Forms.Label();
            this.lblToggleType = new System.Windows.Forms.Label();
            this.radioPulseType = new System.Windows.Forms.RadioButton();
            this.radioToggleType = new System.Windows.Forms.RadioButton();
            this.lblmilliSeconds = new System.Windows.Forms.Label();
            this.lblPusleLength = new System.Windows.Forms.Label();
            this.numUpDownPulseLen = new talvonor.PropertiesControl.CyclicNumericUpDown();
            this.DebounceTime_label = new System.Windows.Forms.Label();
            this.DebounceTimer_checkbox = new System.Windows.Forms.CheckBox();
            this.DebounceTime_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.DebounceUnits_label = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownPulseLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DebounceTime_numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // InvertRelay
            // 
            this.InvertRelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InvertRelay.Location = new System.Drawing.Point(16, 16);
            this.InvertRelay.Name = "InvertRelay";
            this.InvertRelay.Size = new System.Drawing.Size(104, 24);
            this.InvertRelay.TabIndex = 2;
            this.InvertRelay.Text = "Invert Relay ";
            this.InvertRelay.Click += new System.EventHandler(this.InvertRelay_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblPulseType);
            this.panel1.Controls.Add(this.lblToggleType);
            this.panel1.Controls.Add(this.radioPulseType);
            this.panel1.Controls.Add(this.radioToggleType);
            this.panel1.Location = new System.Drawing.Point(8, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(120, 48);
            this.panel1.TabIndex = 87;
            this.panel1.TabStop = true;
            // 
            // lblPulseType
            // 
            this.lblPulseType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPulseType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPulseType.Location = new System.Drawing.Point(33, 32);
            this.lblPulseType.Name = "lblPulseType";
            this.lblPulseType.Size = new System.Drawing.Size(76, 15);
            this.lblPulseType.TabIndex = 51;
            this.lblPulseType.Text = "Pulse Type:";
            this.lblPulseType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblToggleType
            // 
            this.lblToggleType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblToggleType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToggleType.Location = new System.Drawing.Point(32, 8);
            this.lblToggleType.Name = "lblToggleType";
            this.lblToggleType.Size = new System.Drawing.Size(76, 15);
            this.lblToggleType.TabIndex = 50;
            this.lblToggleType.Text = "Toggle Type";
            this.lblToggleType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioPulseType
            // 
            this.radioPulseType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioPulseType.Location = new System.Drawing.Point(8, 31);
            this.radioPulseType.Name = "radioPulseType";
            this.radioPulseType.Size = new System.Drawing.Size(16, 16);
            this.radioPulseType.TabIndex = 6;
            this.radioPulseType.Click += new System.EventHandler(this.radioPulseType_Click);
            // 
            // radioToggleType
            // 
            this.radioToggleType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioToggleType.Location = new System.Drawing.Point(8, 7);
            this.radioToggleType.Name = "radioToggleType";
            this.radioToggleType.Size = new System.Drawing.Size(16, 16);
            this.radioToggleType.TabIndex = 5;
            this.radioToggleType.Click += new System.EventHandler(this.radioToggleType_Click);
            // 
            // lblmilliSeconds
            // 
            this.lblmilliSeconds.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblmilliSeconds.Location = new System.Drawing.Point(209, 104);
            this.lblmilliSeconds.Name = "lblmilliSeconds";
            this.lblmilliSeconds.Size = new System.Drawing.Size(63, 16);
            this.lblmilliSeconds.TabIndex = 86;
            this.lblmilliSeconds.Text = "milliseconds.";
            this.lblmilliSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPusleLength
            // 
            this.lblPusleLength.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPusleLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPusleLength.Location = new System.Drawing.Point(19, 104);
            this.lblPusleLength.Name = "lblPusleLength";
            this.lblPusleLength.Size = new System.Drawing.Size(91, 20);
            this.lblPusleLength.TabIndex = 85;
            this.lblPusleLength.Text = "Pulse length is ";
            this.lblPusleLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUpDownPulseLen
            // 
            this.numUpDownPulseLen.Digits = 10;
            this.numUpDownPulseLen.Location = new System.Drawing.Point(126, 104);
            this.numUpDownPulseLen.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numUpDownPulseLen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownPulseLen.Name = "numUpDownPulseLen";
            this.numUpDownPulseLen.Size = new System.Drawing.Size(77, 20);
            this.numUpDownPulseLen.TabIndex = 89;
            this.numUpDownPulseLen.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownPulseLen.Leave += new System.EventHandler(this.numUpDownPulseLen_Leave);
            this.numUpDownPulseLen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.numUpDownPulseLen_MouseUp);
            // 
            // DebounceTime_label
            // 
            this.DebounceTime_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DebounceTime_label.Location = new System.Drawing.Point(16, 185);
            this.DebounceTime_label.Name = "DebounceTime_label";
            this.DebounceTime_label.Size = new System.Drawing.Size(104, 20);
            this.DebounceTime_label.TabIndex = 93;
            this.DebounceTime_label.Text = "Debounce Time:";
            // 
            // DebounceTimer_checkbox
            // 
            this.DebounceTimer_checkbox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DebounceTimer_checkbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DebounceTimer_checkbox.Location = new System.Drawing.Point(16, 153);
            this.DebounceTimer_checkbox.Name = "DebounceTimer_checkbox";
            this.DebounceTimer_checkbox.Size = new System.Drawing.Size(170, 24);
            this.DebounceTimer_checkbox.TabIndex = 91;
            this.DebounceTimer_checkbox.Text = "Enable Debounce Timer";
            this.DebounceTimer_checkbox.Visible = false;
            this.DebounceTimer_checkbox.Click += new System.EventHandler(this.DebounceTimer_checkbox_Click);
            // 
            // DebounceTime_numericUpDown
            // 
            this.DebounceTime_numericUpDown.Location = new System.Drawing.Point(126, 185);
            this.DebounceTime_numericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.DebounceTime_numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DebounceTime_numericUpDown.Name = "DebounceTime_numericUpDown";
            this.DebounceTime_numericUpDown.Size = new System.Drawing.Size(84, 20);
            this.DebounceTime_numericUpDown.TabIndex = 94;
            this.DebounceTime_numericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.DebounceTime_numericUpDown.Leave += new System.EventHandler(this.DebounceTime_numericUpDown_Leave);
            this.DebounceTime_numericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DebounceTime_numericUpDown_MouseUp);
            // 
            // DebounceUnits_label
            // 
            this.DebounceUnits_label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DebounceUnits_label.Location = new System.Drawing.Point(216, 185);
            this.DebounceUnits_label.Name = "DebounceUnits_label";
            this.DebounceUnits_label.Size = new System.Drawing.Size(63, 16);
            this.DebounceUnits_label.TabIndex = 95;
            this.DebounceUnits_label.Text = "milliseconds.";
            this.DebounceUnits_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PropertiesControl
            // 
            this.Controls.Add(this.DebounceUnits_label);
            this.Controls.Add(this.DebounceTime_numericUpDown);
            this.Controls.Add(this.DebounceTime_label);
            this.Controls.Add(this.DebounceTimer_checkbox);
            this.Controls.Add(this.numUpDownPulseLen);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblmilliSeconds);
            this.Controls.Add(this.lblPusleLength);
            this.Controls.Add(this.InvertRelay);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(319, 298);
            this.Load += new System.EventHandler(this.PropertiesControl_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownPulseLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DebounceTime_numericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			// Subscribing comes before QueryRelayStatus, so an UpdateControls raised in answer to
			// that query reaches this page.
			m_driver.UpdateControls += new ControlUpdater(UpdatePropertiesPage);
			if (m_driver.SupportsPulse)
			{
				// With contact-sensor feedback the toggle/pulse choice is locked and the debounce
				// controls are shown; without it the debounce controls stay hidden.
				if (m_driver.UseContactSensorFeedback)
				{
					radioPulseType.Enabled = false;
					radioToggleType.Enabled = false;
					lblPulseType.Enabled = false;
					lblToggleType.Enabled = false;
					DebounceTimer_checkbox.Visible = true;
					DebounceTime_label.Visible = true;
					DebounceTime_numericUpDown.Visible = true;
					DebounceUnits_label.Visible = true;
				}
				else
				{
					DebounceTimer_checkbox.Visible = false;
					DebounceTime_label.Visible = false;
					DebounceTime_numericUpDown.Visible = false;
					DebounceUnits_label.Visible = false;
				}
			}
			else
			{
				// Without pulse support every control but the invert checkbox is hidden.
				radioPulseType.Visible = false;
				radioToggleType.Visible = false;
				lblPulseType.Visible = false;
				lblToggleType.Visible = false;
				lblPusleLength.Visible = false;
				lblmilliSeconds.Visible = false;
				numUpDownPulseLen.Visible = false;
				DebounceTimer_checkbox.Visible = false;
				DebounceTime_label.Visible = false;
				DebounceTime_numericUpDown.Visible = false;
				DebounceUnits_label.Visible = false;
			}

			m_driver.QueryRelayStatus();
			
			m_EverythingInitialized = true;
		}

		private void UpdatePropertiesPage()
		{
			// UpdateControls may be raised off the UI thread; BeginInvoke reposts this same method
			// onto the UI thread and returns without waiting for it.
			if (InvokeRequired)
			{
				BeginInvoke((Delegate)(new ControlUpdater(UpdatePropertiesPage)));
				return;
			}
			
			InvertRelay.Checked = m_driver.InvertProperty;
			radioToggleType.Checked = !m_driver.PulseTypeProperty;
			radioPulseType.Checked = m_driver.PulseTypeProperty;
			if (m_driver.PulseTypeProperty)
			{
				numUpDownPulseLen.Enabled = true;
				// PulseLength must lie within the box's 1 to 1000 range, since NumericUpDown
				// throws ArgumentOutOfRangeException for a Value outside Minimum..Maximum.
				numUpDownPulseLen.Value = (decimal)m_driver.PulseLength;
			}
			else
			{
				// In toggle mode the length box is only disabled and keeps its last value.
				numUpDownPulseLen.Enabled = false;
			}

			// Debounce controls are refreshed only under contact-sensor feedback; otherwise they
			// are left as they are.
			if (m_driver.UseContactSensorFeedback)
			{
				DebounceTimer_checkbox.Checked = m_driver.SensorDebounceTimerEnabled;
				if (m_driver.SensorDebounceTimerEnabled)
				{
					DebounceTime_label.Enabled = true;
					DebounceTime_numericUpDown.Enabled = true;
					// The value must lie in 1 to 10000, the range set in InitializeComponent.
					DebounceTime_numericUpDown.Value = (decimal)m_driver.SensorDebounceTime;
				}
				else
				{
					DebounceTime_label.Enabled = false;
					DebounceTime_numericUpDown.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Writes straight to the driver on every click, with no initialization check.
		/// </summary>
		private void radioToggleType_Click(object sender, System.EventArgs e)
		{
			m_driver.PulseTypeProperty = false;
		}

		private void radioPulseType_Click(object sender, System.EventArgs e)
		{
			m_driver.PulseTypeProperty = true;
		}

		private void InvertRelay_Click(object sender, System.EventArgs e)
		{
			//only update if everything is initialized, to prevent the driver from being told every time the control is made
            if (m_EverythingInitialized)
            {
                m_driver.InvertProperty = InvertRelay.Checked;
            }
		}

		/// <summary>
		/// Mouse-up catches spin-arrow clicks and Leave catches typed values. The decimal-to-uint
		/// cast drops any fraction, and Minimum 1 keeps the value positive.
		/// </summary>
		private void numUpDownPulseLen_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_EverythingInitialized)
			{
				m_driver.PulseLength = (uint)numUpDownPulseLen.Value;
			}
		}

		private void numUpDownPulseLen_Leave(object sender, System.EventArgs e)
		{
			if (m_EverythingInitialized)
			{
				m_driver.PulseLength = (uint)numUpDownPulseLen.Value;
			}
		}

		private void DebounceTimer_checkbox_Click(object sender, System.EventArgs e)
		{
			//only update if everything is initialized, to prevent the driver from being told every time the control is made
			if (m_EverythingInitialized)
			{
				m_driver.SensorDebounceTimerEnabled = DebounceTimer_checkbox.Checked;
			}
		}

		private void DebounceTime_numericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//only update if everything is initialized, to prevent the driver from being told every time the control is made
			if (m_EverythingInitialized)
			{
				m_driver.SensorDebounceTime = (uint)DebounceTime_numericUpDown.Value;
			}
		}

		private void DebounceTime_numericUpDown_Leave(object sender, System.EventArgs e)
		{
			//only update if everything is initialized, to prevent the driver from being told every time the control is made
            if (m_EverythingInitialized)
            {
                m_driver.SensorDebounceTime = (uint)DebounceTime_numericUpDown.Value;
            }
		}
		
		        /// <summary>
		        /// NumericUpDown that wraps from Maximum to Minimum and back, and replaces typed
		        /// text it cannot accept with a bound during Validating.
		        /// </summary>
		        private class CyclicNumericUpDown : NumericUpDown
        {
                        /// <summary>
                        /// Longest accepted text length; the pulse-length box sets it to 10 through
                        /// Digits. With 4, typing "12345" is replaced by Maximum.
                        /// </summary>
                        private int NumDigits = 4;

            public CyclicNumericUpDown()
            {
                Validating += new CancelEventHandler(OnValidating);
            }
                        public int Digits
                        {
                                get { return NumDigits; }
                                set{ NumDigits = value;}
                        }

            /// <summary>
            /// For the pulse box, Up at 1000 gives 1 instead of stopping.
            /// </summary>
            public override void UpButton()
            {
                if (Value == Maximum)
                    Value = Minimum;
                else
                    base.UpButton();
            }

            /// <summary>
            /// Down at 1 gives 1000 for the pulse box.
            /// </summary>
            public override void DownButton()
            {
                if (Value == Minimum)
                    Value = Maximum;
                else
                    base.DownButton();
            }

            /// <summary>
            /// Replaces any text it cannot accept with a bound instead of rejecting it. Empty text,
            /// a leading minus sign, more than one dot or a dotted text that is no number gives
            /// Minimum. Otherwise the value is clamped into range.
            /// </summary>
            void OnValidating(object sender, CancelEventArgs e)
            {
                if (!Text.Equals(""))
                {
                    // Any text starting with a minus sign goes to Minimum rather than being
                    // parsed.
                    if (Text.Substring(0, 1) == "-")
                    {
                        Text = Minimum.ToString();
                        Value = Minimum;
                        return;
                    }

                    if (Text.Trim().IndexOf(".") >= 0)
                    {
                        // Counts the dots so that text like "1.2.3" is sent to Minimum rather than
                        // rounded.
                        System.Collections.IEnumerator enumerator = Text.Trim().ToCharArray().GetEnumerator();
                        int dotCount = 0;
                        while (enumerator.MoveNext())
                        {
                            if (enumerator.Current.ToString().Equals("."))
                                dotCount++;
                        }

                        decimal d;
                        if (dotCount == 1 && System.Decimal.TryParse(Text.Trim(), out d))
                        {
                            // Decimal.Round with no mode rounds halves to even: "2.5" gives 2 and
                            // "3.5" gives 4. "999.7" gives 1000, which is kept; "1000.6" gives
                            // 1001, which then becomes Maximum.
                            d = System.Decimal.Round(d, 0);
                                                        // The length check applies to the rounded number's
                                                        // text, so "0000000000001.2" passes as 1.
                                                        if (d.ToString().Length > NumDigits || d > Maximum)
                                                        {
                                Text = Maximum.ToString();
                                Value = Maximum;
                                return;
                            }
                            else if (d < Minimum)
                            {
                                Text = Minimum.ToString();
                                Value = Minimum;
                                return;
                            }

                            Text = d.ToString();
                            Value = d;
                        }
                        else
                        {
                            Text = Minimum.ToString();
                            Value = Minimum;
                            return;
                        }
                    }
                    else
                    {
                        // Text that is no number is left to ParseEditText, which keeps the last value.
                        decimal n;
                        // Undotted text longer than NumDigits, or parsing above Maximum, is
                        // replaced by Maximum: "5000" in the pulse box becomes 1000.
                        if (Text.Length > NumDigits || (System.Decimal.TryParse(Text, out n) && n > Maximum))
                        {
                            Text = Maximum.ToString();
                            Value = Maximum;
                            return;
                        }
                        else
                            ParseEditText();
                    }
                }
                else
                {
                    // Empty text is filled with Minimum, 1 in both boxes of this page.
                    Text = Minimum.ToString();
                    Value = Minimum;
                }
            }
        }
	}
}
