/*
 * Fills a drop-down with the names of the driver's audio/video inputs, then its audio inputs, and
 * selects the driver's current default on load. Picking an entry sends its name to the driver as
 * the default, and Clear asks the driver to drop it. m_loading brackets both selection changes the
 * code makes itself, so they are never sent back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;

namespace tv
{
	/// <summary>
	/// The television's settings: the input it selects by default, chosen from its audio/video and
	/// audio inputs, or cleared.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboDefaultInput;
		private System.Windows.Forms.Button buttonClear;

		private readonly Driver m_driver;
		/// <summary>True while the panel shows the driver's value, so that it is not sent back.</summary>
		private bool m_loading;

		public PropertiesControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.comboDefaultInput = new System.Windows.Forms.ComboBox();
			this.buttonClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.Text = "Default Input:";
			// 
			// comboDefaultInput
			// 
			this.comboDefaultInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDefaultInput.Location = new System.Drawing.Point(96, 8);
			this.comboDefaultInput.Name = "comboDefaultInput";
			this.comboDefaultInput.Size = new System.Drawing.Size(160, 21);
			this.comboDefaultInput.SelectedIndexChanged += new System.EventHandler(this.comboDefaultInput_SelectedIndexChanged);
			// 
			// buttonClear
			// 
			this.buttonClear.Location = new System.Drawing.Point(264, 7);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(64, 23);
			this.buttonClear.Text = "Clear";
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// PropertiesControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.comboDefaultInput);
			this.Controls.Add(this.label1);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(336, 40);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The default input is set only in discrete or toad input select, as the driver sets it;
		/// otherwise the panel is shown disabled.
		/// </summary>
		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			m_loading = true;
			ArrayList inputs = m_driver.GetInputs(ConnectionType.AudioVideo);
			inputs.AddRange(m_driver.GetInputs(ConnectionType.Audio));
			foreach (DriverConnection input in inputs)
			{
				// The two lists can hold the same name, so each name is listed once.
				if (!comboDefaultInput.Items.Contains(input.Name))
				{
					comboDefaultInput.Items.Add(input.Name);
				}
			}
			comboDefaultInput.SelectedItem = m_driver.DefaultInput;
			Enabled = m_driver.DiscreteInputSelect || m_driver.ToadInputSelect;
			m_loading = false;
		}

		private void comboDefaultInput_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A null selection means the box was emptied, and that is never sent as an input.
			if (!m_loading && comboDefaultInput.SelectedItem != null)
			{
				m_driver.DefaultInput = comboDefaultInput.SelectedItem.ToString();
			}
		}

		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			// The driver is cleared first, then the flag keeps emptying the box from reaching the
			// driver.
			m_driver.ClearDefaultInput();
			m_loading = true;
			comboDefaultInput.SelectedIndex = -1;
			m_loading = false;
		}
	}
}
