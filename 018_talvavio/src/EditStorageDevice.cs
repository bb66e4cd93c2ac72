/*
 * A dialog in which the user picks the device that stores the pictures and whether the letterbox
 * is gray. The caller fills StorageDevices and sets StorageDeviceID before showing it; the
 * matching device is selected only on Load. After OK, StorageDevice and UseGrayLetterbox give the
 * choice.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Quasario.Client;

namespace talvavio
{
	/// <summary>
	/// Configure: the storage device that holds the screensaver's pictures, and whether their letterbox is gray or black.
	/// </summary>
	public class EditStorageDevice : Form
	{
		private readonly ComboBox m_devices = new ComboBox();
		private readonly CheckBox m_grayLetterbox = new CheckBox();
		private int m_storageDeviceID;

		public EditStorageDevice()
		{
			Text = "Photo Screensaver";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(320, 124);

			Label label = new Label();
			label.Text = "Storage device:";
			label.SetBounds(12, 14, 100, 20);
			m_devices.Name = "m_devices";
			m_devices.DropDownStyle = ComboBoxStyle.DropDownList;
			m_devices.SetBounds(112, 12, 196, 21);
			m_grayLetterbox.Name = "m_grayLetterbox";
			m_grayLetterbox.Text = "Gray letterbox background";
			m_grayLetterbox.SetBounds(12, 48, 296, 20);

			Button ok = new Button();
			ok.Name = "m_okButton";
			ok.Text = "OK";
			// Because the buttons carry a DialogResult, clicking either one closes a ShowDialog
			// form with that result, with no click handler needed.
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(152, 88, 75, 24);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(233, 88, 75, 24);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { label, m_devices, m_grayLetterbox, ok, cancel });
			Load += new EventHandler(OnLoad);
		}

		/// <summary>
		/// The devices offered (Device items).
		/// </summary>
		public ArrayList StorageDevices
		{
			set
			{
				m_devices.Items.Clear();
				// A null value throws here. The items are replaced, so a second assignment does
				// not add duplicates.
				m_devices.Items.AddRange(value.ToArray());
			}
		}

		/// <summary>
		/// The device selected when the form opens.
		/// </summary>
		public int StorageDeviceID
		{
			set { m_storageDeviceID = value; }
		}

		public bool UseGrayLetterbox
		{
			get { return m_grayLetterbox.Checked; }
			set { m_grayLetterbox.Checked = value; }
		}

		/// <summary>
		/// The device chosen, null when none is.
		/// </summary>
		public Device StorageDevice
		{
			// The as cast gives null both when nothing is selected and when the selected item is
			// not a Device.
			get { return m_devices.SelectedItem as Device; }
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The foreach casts every item to Device, so StorageDevices must hold only Device
			// objects. If no ID matches, for example 0, nothing is selected and StorageDevice
			// returns null.
			foreach (Device device in m_devices.Items)
			{
				if (device.ID == m_storageDeviceID)
				{
					m_devices.SelectedItem = device;
				}
			}
		}
	}
}
