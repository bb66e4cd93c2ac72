/*
 * Builds the driver's properties panel: setup notes, a serial debug checkbox, a view of the last
 * serial data received with its decoded meaning, and a box for sending raw data. The panel
 * subscribes to the driver's OnEvent on Load and unsubscribes on Dispose. It reads and resets the
 * driver's public debug fields directly, so the two classes share that text. User actions go back
 * to the driver as DriverCommand XML through DataToDriver.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Common.Driver;

namespace pool_232_pentair_intellitouch
{
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox debugTextBox;
        private System.Windows.Forms.Label DecodedText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ImageList imageList1;
		
		/// <summary>
		/// This is the driver the panel reads from and sends through; the constructor sets it once.
		/// </summary>
		private readonly Driver m_driver = null;

		public PropertiesControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.m_driver = driver;		
		}
		private void Send(string data)
		{
			m_driver.DataToDriver(data);			
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detaches the handler attached in PropertiesControl_Load so the driver no longer
				// calls into a disposed control.
				m_driver.OnEvent -= new EventHandlerEvent(OnEvent);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertiesControl));
			this.debugTextBox = new System.Windows.Forms.TextBox();
			this.DecodedText = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// debugTextBox
			// 
			this.debugTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
			this.debugTextBox.Location = new System.Drawing.Point(8, 31);
			this.debugTextBox.Name = "debugTextBox";
			this.debugTextBox.Size = new System.Drawing.Size(360, 20);
			this.debugTextBox.TabIndex = 5;
			this.debugTextBox.Text = "";
			// 
			// DecodedText
			// 
			this.DecodedText.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.DecodedText.Location = new System.Drawing.Point(8, 56);
			this.DecodedText.Name = "DecodedText";
			this.DecodedText.Size = new System.Drawing.Size(423, 27);
			this.DecodedText.TabIndex = 11;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.debugTextBox);
			this.groupBox1.Controls.Add(this.DecodedText);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Location = new System.Drawing.Point(16, 336);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 88);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Last Serial Command Received ";
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Transparent;
			this.button1.CausesValidation = false;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.ForeColor = System.Drawing.SystemColors.Window;
			this.button1.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.button1.ImageIndex = 4;
			this.button1.ImageList = this.imageList1;
			this.button1.Location = new System.Drawing.Point(376, 24);
			this.button1.Name = "button1";
			this.button1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.button1.Size = new System.Drawing.Size(24, 24);
			this.button1.TabIndex = 34;
			this.button1.TabStop = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(24, 304);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox1.Size = new System.Drawing.Size(176, 24);
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "Serial Debug";
			this.checkBox1.Click += new System.EventHandler(this.checkBox1_Clicked);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBox1);
			this.groupBox2.Location = new System.Drawing.Point(16, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(448, 264);
			this.groupBox2.TabIndex = 33;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Panel Setup Instructions ";
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox1.Location = new System.Drawing.Point(16, 21);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(409, 235);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "PENTAIR INTELLITOUCH i9+3 setup notes\n" +
				"\n" +
				"Install the Load/Power Center, Personality Panel, and I-Link module according to " +
				"their instructions. \n" +
				"\n" +
				"Connect the I-Link module to the Media Controller using a Straight-Through serial" +
				" cable.\n" +
				"\n" +
				"DO NOT change the command characters for the I-Link adaptor.\n" +
				"\n" +
				"All temperatures are in Farenheit unless you change the scale on the pool control" +
				"ler.\n" +
				"\n" +
				"You may change the names of any of the Auxiliary buttons in the upper Properties" +
				" window by changing the text in the text box above and pressing the \'Set\' button " +
				"next to the text box.\n" +
				"\n" +
				"Check the Serial Debug box to see if commands are correctly being received by the" +
				" Media Controller.\n" +
				"\n" +
				"Because the pool and spa share the same temperature sensor, the pool temperature " +
				"is valid only if the Pump is On and Spa is Off.  The spa temperature is only vali" +
				"d if the Spa is On.\n" +
				"\n" +
				"\t\t\t\t";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(24, 280);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(352, 20);
			this.textBox2.TabIndex = 35;
			this.textBox2.Text = "";
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.button2.Location = new System.Drawing.Point(400, 280);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(16, 16);
			this.button2.TabIndex = 36;
			this.button2.Text = "button2";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// PropertiesControl
			// 
			this.AllowDrop = true;
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(0, 10);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.button2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.checkBox1);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(496, 440);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Turns a raw reply into readable text from the two characters at index 1 and 2, plus any
		/// text from index 5 for some codes. E.g. "a00b" (length 4) gives "00 COMMAND REPLY" with
		/// no decoded part, and a three-character value gives "CODE TOO SHORT".
		/// </summary>
		private string Interpret(string val)
		{
			string code = "";
		
			string decode = "";

			if (val.Length < 4)
				return "CODE TOO SHORT";
            
            code = val.Substring(1,2);

			if (val.Length > 4)
				decode = val.Substring(5);
            
            // Matching is case-sensitive, so "1F" falls through to "Unknown Command".
            switch (val.Substring(1,2))
			{
				case "00" : return code + " COMMAND REPLY";
				case "01" : return code + " INVALID COMMAND";
				case "02" : return code + " BAD COMMAND FORM";
				case "11" : return code + " 485 SET/GET VALUE TIME OUT ";
				case "22" : return code + " AUX OFF: DIMMER CTL IGNORED ";
				case "23" : return code + " OPTION SWITCH NOT SET ";
				case "88" : return code + " INTERFACE BUSY ";
				case "98" : return code + " UNKNOWN ERROR CONDITION";
				case "99" : return code + " UNKNOWN COMMAND VALUE " + decode;
				case "1f" : return code + " Thermostat Status " + decode;
				case "25" : return code + " Message Status " + decode;
				case "27" : return code + " Security Code Validation " + decode;
				case "29" : return code + " Status Summary Message " + decode;
				case "2d" : return code + " Zone Ready Status " + decode;
			}
			return "Unknown Command";
		}

	   private void OnEvent(Event e, string val)
		{
			// Driver events may arrive on another thread; BeginInvoke re-posts the same call to
			// the UI thread without waiting for it. Display and ScaleChanged events are not
			// handled in this switch.
			if (this.InvokeRequired)
			{
				EventHandlerEvent method = new EventHandlerEvent(OnEvent);
				this.BeginInvoke(method, new object[] {e, val});
				return;
			}

			switch (e)
			{
				case Event.SerialDebug :
					// The box shows the debug state the controller reports, as Load shows the one
					// reported before. Only "0" clears the panel and the driver's stored texts; any
					// other value leaves them as they are.
					checkBox1.Checked = (val == "1");
					if (val == "0")
                    {
                        debugTextBox.Text = "";
                        DecodedText.Text = "";
                        m_driver.m_decodedtext = "";
                        m_driver.m_propDebugText = "";
						button1.ImageIndex = 4;
					}
					break;
				case Event.DebugText :
                    // Any incoming debug text ticks the box, and button1 alternates between images
                    // 0 and 1 so each new message visibly changes it.
                    checkBox1.Checked = true;
					debugTextBox.Text = val;
                    DecodedText.Text = Interpret(val);
                    // Stored on the driver so a newly loaded panel can show the last decoded text.
                    m_driver.m_decodedtext = DecodedText.Text;
					if (button1.ImageIndex == 1)
						button1.ImageIndex = 0;
					else
						button1.ImageIndex = 1;
					break;
				case Event.RecvError :
					// Image 3 and the fixed label mark a receive error; the raw error text stays
					// in the text box.
					button1.ImageIndex = 3;
					debugTextBox.Text = val;
					DecodedText.Text = "RS232 Error";
					break;
			 }
		}

		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			// Subscribes before calling GetProperties so that events raised afterwards reach this
			// panel, then shows the values the driver already holds.
			m_driver.OnEvent += new EventHandlerEvent(OnEvent);
			m_driver.GetProperties();
			debugTextBox.Text = m_driver.DebugText;
			DecodedText.Text = m_driver.m_decodedtext;
			if (m_driver.DebugOn)
				checkBox1.Checked = true;
			else
				checkBox1.Checked = false;
		}

		private void checkBox1_Clicked(object sender, System.EventArgs e)
		{
			// The checkbox state after the click decides the Debug parameter: 1 when checked, 0
			// when cleared.
			DriverCommand command = new DriverCommand(0, "DebugToggle", "", false);
			
			if (checkBox1.Checked)
				command.AddStaticParameter("Debug", "INTEGER", "1");
			else
				command.AddStaticParameter("Debug", "INTEGER", "0");

			this.Send(command.Data);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Sends the text box content unchanged as a RAWDATA string; any exception while
				// building or sending is caught and its message dropped.
				DriverCommand command = new DriverCommand(0, "RAWDATA", "", false);
				command.AddStaticParameter("data", "STRING", textBox2.Text);
				this.Send(command.Data);
			}
			catch (Exception ex)
            {
                string crash = ex.Message.ToString();
            }
			
        }
		private void celsiusSelected_Click(object sender, System.EventArgs e)
		{
			// Sends a SCALE command whose celsius parameter is "C"; the Fahrenheit handler below
			// sends "F" in the same form.
			DriverCommand command = new DriverCommand(0, "SCALE", "", false);
			command.AddStaticParameter("celsius", "STRING", "C");
			this.Send(command.Data);
		}

		private void fahrenheitSelected_Click(object sender, System.EventArgs e)
		{
			DriverCommand command = new DriverCommand(0, "SCALE", "", false);
			command.AddStaticParameter("celsius", "STRING", "F");
			this.Send(command.Data);
		}
    }

}
