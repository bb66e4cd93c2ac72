/*
 * Edits a variable whose value is a device ID, using a drop-down list of every device sorted by
 * display text. SetVariable parses the value and selects the matching device, or selects nothing
 * when the ID is unknown or not a number. A user choice writes that device's ID back through
 * VariableManager as text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;

namespace Quasario.Designer.Variables
{
	public class EditDeviceControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox m_valueBox;

		private Variable m_variable;
		private bool m_updating;

private class DeviceItemComparer : IComparer
{
	#region IComparer Members

	/// <summary>
	/// Orders items by their ToString text with string.Compare. If ToString throws, for example on
	/// a null item, the pair reports -1.
	/// </summary>
	public int Compare(object x, object y)
	{
		int compareResult = -1;
		try
		{
			compareResult = string.Compare( x.ToString(), y.ToString() );
		}
		catch( Exception )
		{
		}

		return compareResult;
	}

	#endregion

	
}


		public EditDeviceControl()
		{
			InitializeComponent();
			ArrayList devices = C4System.Instance.ItemManager.GetAllDevices();
// sort
devices.Sort( new DeviceItemComparer() );
			m_valueBox.DataSource = devices;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
            this.label1 = new System.Windows.Forms.Label();
            this.m_valueBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Value:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_valueBox
            // 
            this.m_valueBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_valueBox.ItemHeight = 13;
            this.m_valueBox.Location = new System.Drawing.Point(64, 16);
            this.m_valueBox.MaxDropDownItems = 20;
            this.m_valueBox.Name = "m_valueBox";
            this.m_valueBox.Size = new System.Drawing.Size(256, 21);
            this.m_valueBox.TabIndex = 2;
            this.m_valueBox.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // EditDeviceControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_valueBox);
            this.Controls.Add(this.label1);
            this.Name = "EditDeviceControl";
            this.Size = new System.Drawing.Size(344, 48);
            this.ResumeLayout(false);

        }
		#endregion

		public void SetVariable(Variable variable)
		{
			m_variable = variable;
			try
			{
				// Set before any selection changes so that the SelectedIndexChanged events raised
				// here do not write the value back.
				m_updating = true;
				int deviceID = Convert.ToInt32(variable.Value);
				Device device = C4System.Instance.ItemManager.DeviceFromID(deviceID);
				if (device != null)
				{
					m_valueBox.SelectedItem = device;
				}
				else
				{
					m_valueBox.SelectedItem = null;
				}
			}
			catch (System.Exception)
			{
				m_valueBox.SelectedItem = null;
			}
			finally
			{
				m_updating = false;
			}
		}

		private void OnValueChanged(object sender, System.EventArgs e)
		{
			// The null check matters here. Binding DataSource in the constructor can select the
			// first device and raise this event before any variable is set.
			if (!m_updating && m_variable != null)
			{
				Device device = m_valueBox.SelectedItem as Device;
				if (device != null)
				{
					string value = device.ID.ToString();
					C4System.Instance.VariableManager.ModifyVariable(m_variable, value);
				}
			}
		}
	}
}
