using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using Quasario.Common;
using Quasario.Common.Driver;

namespace bridelio
{
	public class PropertiesControl : UserControl
	{
		private System.ComponentModel.Container components = null;
		private CheckBox InvertSensor;
    	private CheckBox chkbxDebouneTimer;
		private readonly Driver m_driver;  

		private CyclicNumericUpDown numericDeBounce;

		private System.Windows.Forms.Button buttonSet;
		private System.Windows.Forms.Label label1;
		private bool DeBounceTimer;

		private class CyclicNumericUpDown : NumericUpDown
		{
			public int Digits
			{
				get { return NumDigits; }
				set {NumDigits = value;}
			}
			private int NumDigits = 5;

			public CyclicNumericUpDown()
			{
				this.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
			}

			public override void UpButton()
			{
				if (Value == Maximum)
				{
					Value = Minimum;
				}
				else
				{
					base.UpButton();
				}
			}

			public override void DownButton()
			{
				if (Value == Minimum) 
				{
					Value = Maximum;
				}
				else
				{
					base.DownButton();
				}
			}

			private bool ExceedsMaximum(string text)
			{
				decimal parsed;
				return decimal.TryParse(text, out parsed) && (parsed > Maximum);
			}

			private void OnValidating(object sender, System.ComponentModel.CancelEventArgs e)
			{
				if (this.Text.Equals("")) 
				{
					this.Text = Minimum.ToString();
					Value = Minimum;
				}
				else
				{
					if (this.Text.Substring(0, 1) == "-") 
					{
						this.Text = Minimum.ToString();
						Value = Minimum;
					}
					else if (this.Text.Trim().IndexOf(".") >= 0)
					{
						System.Collections.IEnumerator enumerator;
						enumerator = this.Text.Trim().ToCharArray().GetEnumerator();
						int dotCount;

						dotCount = 0;
						while (enumerator.MoveNext())
						{
							if (enumerator.Current.ToString().Equals("."))
                            {
								dotCount = dotCount+1;
                            }
                        }

                        decimal val;
                        if ((dotCount == 1) && decimal.TryParse(this.Text.Trim(), out val))
                        {
							val = decimal.Round(val, 0);
                            if ((val.ToString().Length > NumDigits) || (val > Maximum))
                            {
								this.Text = Maximum.ToString();
								Value = Maximum;
                            }
							else   if (val < Minimum)
							{
								this.Text = Minimum.ToString();
								Value = Minimum;
							}
							else
							{
								this.Text = val.ToString();
								Value = val;
							}
                        }
						else
						{
							this.Text = Minimum.ToString();
							Value = Minimum;
						}
					}
					else if ((this.Text.Length > NumDigits) || ExceedsMaximum(this.Text))
					{
						this.Text = Maximum.ToString();
						Value = Maximum;
					}
					else
					{
						ParseEditText();
					}
				}
			}
	}

		public PropertiesControl(Driver driver)
		{
			InitializeComponent();
			m_driver = driver;

			DeBounceTimer = true;

		}

		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer

		private void InitializeComponent()
		{
			this.InvertSensor = new System.Windows.Forms.CheckBox();
            this.numericDeBounce = new PropertiesControl.CyclicNumericUpDown();
			this.chkbxDebouneTimer = new System.Windows.Forms.CheckBox();
			this.buttonSet = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericDeBounce)).BeginInit();
			this.SuspendLayout();
			// 
			// InvertSensor
			// 
			this.InvertSensor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.InvertSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.InvertSensor.Location = new System.Drawing.Point(16, 16);
			this.InvertSensor.Name = "InvertSensor";
			this.InvertSensor.TabIndex = 0;
			this.InvertSensor.Text = "Invert Sensor";
			this.InvertSensor.MouseHover += new System.EventHandler(this.InvertSensor_MouseHover);
			this.InvertSensor.CheckedChanged += new System.EventHandler(this.InvertSensor_CheckedChanged);
			// 
			// numericDeBounce
			// 
			this.numericDeBounce.Digits = 10;
			this.numericDeBounce.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericDeBounce.Location = new System.Drawing.Point(136, 80);
			this.numericDeBounce.Maximum = new decimal(new int[] {
																	 10000,
																	 0,
																	 0,
																	 0});
			this.numericDeBounce.Minimum = new decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.numericDeBounce.Name = "numericDeBounce";
			this.numericDeBounce.Size = new System.Drawing.Size(64, 20);
			this.numericDeBounce.TabIndex = 2;
			this.numericDeBounce.Value = new decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.numericDeBounce.Visible = false;


			//
			// chkbxDebouneTimer
			//
			this.chkbxDebouneTimer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkbxDebouneTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkbxDebouneTimer.Location = new System.Drawing.Point(16, 48);
			this.chkbxDebouneTimer.Name = "chkbxDebouneTimer";
			this.chkbxDebouneTimer.Size = new System.Drawing.Size(160, 24);
			this.chkbxDebouneTimer.TabIndex = 1;
			this.chkbxDebouneTimer.Text = "Enable Debounce Timer";
			this.chkbxDebouneTimer.Visible = false;
			this.chkbxDebouneTimer.CheckedChanged += new System.EventHandler(this.chkbxDebouneTimer_CheckedChanged);
			// 
			// buttonSet
			// 
			this.buttonSet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSet.Location = new System.Drawing.Point(136, 104);
			this.buttonSet.Name = "buttonSet";
			this.buttonSet.Size = new System.Drawing.Size(64, 23);
			this.buttonSet.TabIndex = 37;
			this.buttonSet.Text = "Set";
			this.buttonSet.Visible = false;
			this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.TabIndex = 38;
			this.label1.Text = "Debounce Time(ms):";
			// 
			// PropertiesControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonSet);
			this.Controls.Add(this.chkbxDebouneTimer);
			this.Controls.Add(this.InvertSensor);
			this.Controls.Add(this.numericDeBounce);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(416, 168);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericDeBounce)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region callbacks
 
		private void InvertSensor_CheckedChanged(object sender, System.EventArgs e)
		{
			m_driver.InvertSensor = InvertSensor.Checked;
        	//set status in built-in driver
			DriverCommand oCommand = new DriverCommand((int)Driver.OutConnections.Driver,"SET_SENSOR_TYPE","", true);
			string sCheck = "false";
			if(m_driver.InvertSensor)
				sCheck = "true";
			oCommand.AddStaticParameter("INVERT_SENSOR", "INTEGER", sCheck);
			m_driver.DataToDriver(oCommand.Data);
		}

		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			//Check deafault state of Invert Sensor
			DriverCommand oCommand = new DriverCommand((int)Driver.OutConnections.Driver,"GET_SENSOR_TYPE","", true);
			string returnData = m_driver.DataToDriverEx(oCommand.Data);
			XmlDocument oDoc = new XmlDocument();
			oDoc.LoadXml(returnData);
			XmlNode oStatus = oDoc.SelectSingleNode("//type");
			try
			{
				//check if contact is nc 
				if((oStatus != null) && (oStatus.InnerText == "true"))
				{
					m_driver.InvertSensor = true;
				}
				else
				{
					m_driver.InvertSensor = false;
				}
			}
			catch (Exception err)
			{
				string str = err.Message;
			}
			InvertSensor.Checked = m_driver.InvertSensor;

			// if debounce timer is present - display debounce UI
			if (DeBounceTimer)
			{
				chkbxDebouneTimer.Visible    = 
					numericDeBounce.Visible  =
					buttonSet.Visible        = true;

				DriverCommand cmd = new DriverCommand((int)Driver.OutConnections.Driver,"GET_DEBOUNCETIME","", true);
				string retData = m_driver.DataToDriverEx(cmd.Data);
				XmlDocument xDoc = new XmlDocument();
				xDoc.LoadXml(retData);
				numericDeBounce.Value = System.Convert.ToDecimal(xDoc.SelectSingleNode("//debouncetime").InnerXml);

				m_driver.DebounceType = xDoc.SelectSingleNode("//debouncestate").InnerXml.Equals("1");

				// enable - disable debounce buttons accordingyl
				if(m_driver.DebounceType)
				{
					chkbxDebouneTimer.Checked   = true;
					numericDeBounce.Enabled     = 
						buttonSet.Enabled       = true;
				}
				else
				{
					chkbxDebouneTimer.Checked   = false;
					numericDeBounce.Enabled     = 
						buttonSet.Enabled       = false;
				}
			}
		}

		private void InvertSensor_MouseHover(object sender, System.EventArgs e)
		{
			ToolTip ttp = new ToolTip();
			ttp.ShowAlways = true;
			ttp.SetToolTip(InvertSensor,"Invert the Sensor");
		}

		private void buttonSet_Click(object sender, System.EventArgs e)
		{
			numericDeBounce.Enabled = true;
			DriverCommand cmd = new DriverCommand("SET_DEBOUNCETIME");
			cmd.AddStaticParameter("TIME", "INT",   numericDeBounce.Value.ToString());
			cmd.AddStaticParameter("SETDEBOUNCE",  "BOOL",  m_driver.DebounceType.ToString());
			m_driver.DataToDriver(cmd.Data);
		}

		private void chkbxDebouneTimer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkbxDebouneTimer.Checked)
			{
				numericDeBounce.Enabled = true;
				buttonSet.Enabled = true;
				m_driver.DebounceType = true;
				DriverCommand cmd = new DriverCommand("SET_DEBOUNCETIME");				
				cmd.AddStaticParameter("TIME", "INT",  numericDeBounce.Value.ToString());
				cmd.AddStaticParameter("SETDEBOUNCE",  "BOOL",  m_driver.DebounceType.ToString());
				m_driver.DataToDriver(cmd.Data);
			}
			else
			{
				numericDeBounce.Enabled = false;
				buttonSet.Enabled = false;
				m_driver.DebounceType = false;
				DriverCommand cmd = new DriverCommand("SET_DEBOUNCETIME");
				cmd.AddStaticParameter("TIME", "INT",  numericDeBounce.Value.ToString());
				cmd.AddStaticParameter("SETDEBOUNCE",  "BOOL",  m_driver.DebounceType.ToString());
				m_driver.DataToDriver(cmd.Data);
			}
		}

		#endregion
    }
}
