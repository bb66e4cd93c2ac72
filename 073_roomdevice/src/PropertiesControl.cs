using System;
using System.Collections;
using System.Windows.Forms;

namespace roomdevice
{
	/// <summary>
	/// The room's properties page: the order of each device list (checked entries are shown,
	/// the others hidden), the default volumes, the IR mask and whether the room is hidden. Every
	/// change is sent to the room driver at once.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBoxOrder;
		private System.Windows.Forms.ComboBox comboBoxLists;
		private System.Windows.Forms.CheckedListBox checkedListBoxDevices;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.GroupBox groupBoxVolume;
		private System.Windows.Forms.CheckBox checkBoxUseDefaultVolumes;
		private System.Windows.Forms.Label labelAudioVolume;
		private System.Windows.Forms.NumericUpDown numericUpDownAudioVolume;
		private System.Windows.Forms.Label labelVideoVolume;
		private System.Windows.Forms.NumericUpDown numericUpDownVideoVolume;
		private System.Windows.Forms.Label labelIRMask;
		private System.Windows.Forms.NumericUpDown numericUpDownIRMask;
		private System.Windows.Forms.CheckBox checkBoxHidden;
		private System.Windows.Forms.CheckBox checkBoxTempHidden;

		private readonly Driver m_driver;
		// Set while values are shown, so that showing them sends nothing back to the room.
		private bool m_loading;

		public PropertiesControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;
			m_loading = true;

			foreach (DeviceGroupList list in driver.AllDeviceLists)
				comboBoxLists.Items.Add(list);

			DefaultVolInfo volumes = driver.GetDefaultVolumeInfo();
			checkBoxUseDefaultVolumes.Checked = volumes.UseDefaultVols;
			// Both volume boxes keep the default range 0..100, and the mask box 0..int.MaxValue. A
			// stored value outside its range throws ArgumentOutOfRangeException.
			numericUpDownAudioVolume.Value = volumes.DefaultAudioVolume;
			numericUpDownVideoVolume.Value = volumes.DefaultVideoVolume;
			// These are set here as well because CheckedChanged fires only when Checked changes.
			// An unchecked box would otherwise leave both levels enabled.
			numericUpDownAudioVolume.Enabled = volumes.UseDefaultVols;
			numericUpDownVideoVolume.Enabled = volumes.UseDefaultVols;

			numericUpDownIRMask.Value = driver.GetIRMask();
			checkBoxHidden.Checked = driver.IsRoomHidden();
			checkBoxTempHidden.Checked = driver.IsTempHidden();

			// The flag is cleared before the first list is selected, since filling the device list
			// sets and clears it on its own.
			m_loading = false;
			// This raises SelectedIndexChanged, which fills the device list. With no device lists,
			// this index throws ArgumentOutOfRangeException.
			comboBoxLists.SelectedIndex = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBoxOrder = new System.Windows.Forms.GroupBox();
			this.comboBoxLists = new System.Windows.Forms.ComboBox();
			this.checkedListBoxDevices = new System.Windows.Forms.CheckedListBox();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonDown = new System.Windows.Forms.Button();
			this.groupBoxVolume = new System.Windows.Forms.GroupBox();
			this.checkBoxUseDefaultVolumes = new System.Windows.Forms.CheckBox();
			this.labelAudioVolume = new System.Windows.Forms.Label();
			this.numericUpDownAudioVolume = new System.Windows.Forms.NumericUpDown();
			this.labelVideoVolume = new System.Windows.Forms.Label();
			this.numericUpDownVideoVolume = new System.Windows.Forms.NumericUpDown();
			this.labelIRMask = new System.Windows.Forms.Label();
			this.numericUpDownIRMask = new System.Windows.Forms.NumericUpDown();
			this.checkBoxHidden = new System.Windows.Forms.CheckBox();
			this.checkBoxTempHidden = new System.Windows.Forms.CheckBox();
			this.groupBoxOrder.SuspendLayout();
			this.groupBoxVolume.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAudioVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVideoVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownIRMask)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxOrder
			// 
			this.groupBoxOrder.Controls.Add(this.comboBoxLists);
			this.groupBoxOrder.Controls.Add(this.checkedListBoxDevices);
			this.groupBoxOrder.Controls.Add(this.buttonUp);
			this.groupBoxOrder.Controls.Add(this.buttonDown);
			this.groupBoxOrder.Location = new System.Drawing.Point(8, 8);
			this.groupBoxOrder.Name = "groupBoxOrder";
			this.groupBoxOrder.Size = new System.Drawing.Size(296, 200);
			this.groupBoxOrder.TabIndex = 0;
			this.groupBoxOrder.TabStop = false;
			this.groupBoxOrder.Text = "Device Order (checked devices are shown)";
			// 
			// comboBoxLists
			// 
			this.comboBoxLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLists.Location = new System.Drawing.Point(8, 20);
			this.comboBoxLists.Name = "comboBoxLists";
			this.comboBoxLists.Size = new System.Drawing.Size(200, 21);
			this.comboBoxLists.TabIndex = 0;
			this.comboBoxLists.SelectedIndexChanged += new System.EventHandler(this.comboBoxLists_SelectedIndexChanged);
			// 
			// checkedListBoxDevices
			// 
			this.checkedListBoxDevices.CheckOnClick = true;
			this.checkedListBoxDevices.DisplayMember = "Name";
			this.checkedListBoxDevices.Location = new System.Drawing.Point(8, 48);
			this.checkedListBoxDevices.Name = "checkedListBoxDevices";
			this.checkedListBoxDevices.Size = new System.Drawing.Size(200, 139);
			this.checkedListBoxDevices.TabIndex = 1;
			this.checkedListBoxDevices.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxDevices_ItemCheck);
			// 
			// buttonUp
			// 
			this.buttonUp.Location = new System.Drawing.Point(216, 48);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(72, 23);
			this.buttonUp.TabIndex = 2;
			this.buttonUp.Text = "Up";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// buttonDown
			// 
			this.buttonDown.Location = new System.Drawing.Point(216, 80);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(72, 23);
			this.buttonDown.TabIndex = 3;
			this.buttonDown.Text = "Down";
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// groupBoxVolume
			// 
			this.groupBoxVolume.Controls.Add(this.checkBoxUseDefaultVolumes);
			this.groupBoxVolume.Controls.Add(this.labelAudioVolume);
			this.groupBoxVolume.Controls.Add(this.numericUpDownAudioVolume);
			this.groupBoxVolume.Controls.Add(this.labelVideoVolume);
			this.groupBoxVolume.Controls.Add(this.numericUpDownVideoVolume);
			this.groupBoxVolume.Location = new System.Drawing.Point(8, 216);
			this.groupBoxVolume.Name = "groupBoxVolume";
			this.groupBoxVolume.Size = new System.Drawing.Size(296, 104);
			this.groupBoxVolume.TabIndex = 1;
			this.groupBoxVolume.TabStop = false;
			this.groupBoxVolume.Text = "Default Volumes";
			// 
			// checkBoxUseDefaultVolumes
			// 
			this.checkBoxUseDefaultVolumes.Location = new System.Drawing.Point(8, 20);
			this.checkBoxUseDefaultVolumes.Name = "checkBoxUseDefaultVolumes";
			this.checkBoxUseDefaultVolumes.Size = new System.Drawing.Size(200, 24);
			this.checkBoxUseDefaultVolumes.TabIndex = 0;
			this.checkBoxUseDefaultVolumes.Text = "Use default volumes";
			this.checkBoxUseDefaultVolumes.CheckedChanged += new System.EventHandler(this.checkBoxUseDefaultVolumes_CheckedChanged);
			// 
			// labelAudioVolume
			// 
			this.labelAudioVolume.Location = new System.Drawing.Point(24, 50);
			this.labelAudioVolume.Name = "labelAudioVolume";
			this.labelAudioVolume.Size = new System.Drawing.Size(120, 20);
			this.labelAudioVolume.Text = "Audio volume:";
			// 
			// numericUpDownAudioVolume
			// 
			this.numericUpDownAudioVolume.Location = new System.Drawing.Point(152, 48);
			this.numericUpDownAudioVolume.Name = "numericUpDownAudioVolume";
			this.numericUpDownAudioVolume.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownAudioVolume.TabIndex = 1;
			this.numericUpDownAudioVolume.ValueChanged += new System.EventHandler(this.numericUpDownAudioVolume_ValueChanged);
			// 
			// labelVideoVolume
			// 
			this.labelVideoVolume.Location = new System.Drawing.Point(24, 76);
			this.labelVideoVolume.Name = "labelVideoVolume";
			this.labelVideoVolume.Size = new System.Drawing.Size(120, 20);
			this.labelVideoVolume.Text = "Video volume:";
			// 
			// numericUpDownVideoVolume
			// 
			this.numericUpDownVideoVolume.Location = new System.Drawing.Point(152, 74);
			this.numericUpDownVideoVolume.Name = "numericUpDownVideoVolume";
			this.numericUpDownVideoVolume.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownVideoVolume.TabIndex = 2;
			this.numericUpDownVideoVolume.ValueChanged += new System.EventHandler(this.numericUpDownVideoVolume_ValueChanged);
			// 
			// labelIRMask
			// 
			this.labelIRMask.Location = new System.Drawing.Point(8, 332);
			this.labelIRMask.Name = "labelIRMask";
			this.labelIRMask.Size = new System.Drawing.Size(144, 20);
			this.labelIRMask.Text = "IR mask:";
			// 
			// numericUpDownIRMask
			// 
			this.numericUpDownIRMask.Location = new System.Drawing.Point(160, 330);
			this.numericUpDownIRMask.Maximum = new decimal(int.MaxValue);
			this.numericUpDownIRMask.Name = "numericUpDownIRMask";
			this.numericUpDownIRMask.Size = new System.Drawing.Size(96, 20);
			this.numericUpDownIRMask.TabIndex = 2;
			this.numericUpDownIRMask.ValueChanged += new System.EventHandler(this.numericUpDownIRMask_ValueChanged);
			// 
			// checkBoxHidden
			// 
			this.checkBoxHidden.Location = new System.Drawing.Point(8, 360);
			this.checkBoxHidden.Name = "checkBoxHidden";
			this.checkBoxHidden.Size = new System.Drawing.Size(248, 24);
			this.checkBoxHidden.TabIndex = 3;
			this.checkBoxHidden.Text = "Hide this room";
			this.checkBoxHidden.CheckedChanged += new System.EventHandler(this.checkBoxHidden_CheckedChanged);
			// 
			// checkBoxTempHidden
			// 
			this.checkBoxTempHidden.Location = new System.Drawing.Point(8, 384);
			this.checkBoxTempHidden.Name = "checkBoxTempHidden";
			this.checkBoxTempHidden.Size = new System.Drawing.Size(248, 24);
			this.checkBoxTempHidden.TabIndex = 4;
			this.checkBoxTempHidden.Text = "Hide this room temporarily";
			this.checkBoxTempHidden.CheckedChanged += new System.EventHandler(this.checkBoxTempHidden_CheckedChanged);
			// 
			// PropertiesControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBoxOrder);
			this.Controls.Add(this.groupBoxVolume);
			this.Controls.Add(this.labelIRMask);
			this.Controls.Add(this.numericUpDownIRMask);
			this.Controls.Add(this.checkBoxHidden);
			this.Controls.Add(this.checkBoxTempHidden);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(312, 416);
			this.groupBoxOrder.ResumeLayout(false);
			this.groupBoxVolume.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownAudioVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVideoVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownIRMask)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// All of a list's devices, hidden ones included, or only the shown ones.
		/// </summary>
		private ArrayList GetDevices(string list, bool getHidden)
		{
			// Lists are matched on their shown text. An unknown name gives an empty list.
			switch (list)
			{
				case "Radio": return m_driver.GetRadioDevices(getHidden);
				case "Music": return m_driver.GetMusicDevices(getHidden);
				case "TV": return m_driver.GetTVDevices(getHidden);
				case "Video": return m_driver.GetMovieDevices(getHidden);
				case "Lights": return m_driver.GetLightDevices(getHidden);
				case "Lighting Scenes": return m_driver.GetLightScenes(getHidden);
				case "IP Cameras": return m_driver.GetCameraDevices(getHidden);
				case "Pools": return m_driver.GetPoolDevices(getHidden);
				case "Watch": return m_driver.GetWatchDevices(getHidden);
				case "Listen": return m_driver.GetListenDevices(getHidden);
			}
			return new ArrayList();
		}

		private void comboBoxLists_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Shown devices are matched by GetId, not by reference, so the check does not depend
			// on both calls returning the same objects.
			ArrayList shown = new ArrayList();
			foreach (object item in GetDevices(comboBoxLists.Text, false))
				shown.Add(m_driver.GetId(item));

			// Clearing and adding checked entries raise ItemCheck; the flag keeps that from saving
			// a half-filled list.
			m_loading = true;
			checkedListBoxDevices.Items.Clear();
			foreach (object item in GetDevices(comboBoxLists.Text, true))
				checkedListBoxDevices.Items.Add(item, shown.Contains(m_driver.GetId(item)));
			m_loading = false;
		}

		/// <summary>
		/// Sends the list in its shown order, checked entries as visible and the rest as hidden.
		/// ItemCheck comes before the check changes, so the changed entry's new state is passed in.
		/// </summary>
		private void SaveOrder(int changedIndex, bool changedShown)
		{
			ArrayList visible = new ArrayList();
			ArrayList hidden = new ArrayList();
			for (int i = 0; i < checkedListBoxDevices.Items.Count; i++)
			{
				bool shown = (i == changedIndex) ? changedShown : checkedListBoxDevices.GetItemChecked(i);
				if (shown)
					visible.Add(checkedListBoxDevices.Items[i]);
				else
					hidden.Add(checkedListBoxDevices.Items[i]);
			}
			// Both lists keep the shown order. A checked, B unchecked and C checked sends A and C
			// as visible and B as hidden.
			m_driver.SetOrderedDeviceList(comboBoxLists.Text, visible, hidden);
		}

		private void checkedListBoxDevices_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (!m_loading)
				SaveOrder(e.Index, e.NewValue == CheckState.Checked);
		}

		private void MoveSelected(int offset)
		{
			int index = checkedListBoxDevices.SelectedIndex;
			int newIndex = index + offset;
			// With no selection, Up on the first entry or Down on the last, nothing happens.
			if (index < 0 || newIndex < 0 || newIndex >= checkedListBoxDevices.Items.Count)
				return;

			object item = checkedListBoxDevices.Items[index];
			// The state is read before removal, because removal drops the entry's check state.
			bool shown = checkedListBoxDevices.GetItemChecked(index);
			// Removing, inserting and re-checking raise ItemCheck on half-moved states. These are
			// held back and the order is saved once, with -1 meaning no pending change.
			m_loading = true;
			checkedListBoxDevices.Items.RemoveAt(index);
			checkedListBoxDevices.Items.Insert(newIndex, item);
			checkedListBoxDevices.SetItemChecked(newIndex, shown);
			checkedListBoxDevices.SelectedIndex = newIndex;
			m_loading = false;
			SaveOrder(-1, false);
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			MoveSelected(-1);
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			MoveSelected(1);
		}

		private void checkBoxUseDefaultVolumes_CheckedChanged(object sender, EventArgs e)
		{
			// The levels follow the box even while loading; only the driver call is held back.
			numericUpDownAudioVolume.Enabled = checkBoxUseDefaultVolumes.Checked;
			numericUpDownVideoVolume.Enabled = checkBoxUseDefaultVolumes.Checked;
			if (!m_loading)
				m_driver.EnableDefaultVolume(checkBoxUseDefaultVolumes.Checked);
		}

		private void numericUpDownAudioVolume_ValueChanged(object sender, EventArgs e)
		{
			if (!m_loading)
				m_driver.SetDefaultAudioVolume((int)numericUpDownAudioVolume.Value);
		}

		private void numericUpDownVideoVolume_ValueChanged(object sender, EventArgs e)
		{
			if (!m_loading)
				m_driver.SetDefaultVideoVolume((int)numericUpDownVideoVolume.Value);
		}

		private void numericUpDownIRMask_ValueChanged(object sender, EventArgs e)
		{
			if (!m_loading)
				m_driver.SetIRMask((int)numericUpDownIRMask.Value);
		}

		private void checkBoxHidden_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_loading)
				m_driver.SetRoomHidden(checkBoxHidden.Checked);
		}

		private void checkBoxTempHidden_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_loading)
				m_driver.SetTempHidden(checkBoxTempHidden.Checked);
		}
	}
}
