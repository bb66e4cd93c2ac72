namespace fenbenex
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	public partial class CommandsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.RadioButton radioButtonActivateScene;
		private System.Windows.Forms.RadioButton radioButtonDeactivateScene;
		private readonly Agent m_agent;
		private System.Windows.Forms.RadioButton ToggleScene_radioButton;
		private System.Windows.Forms.Label RoomBase_label;
		private System.Windows.Forms.ComboBox RoomList_comboBox;

		private SceneCommands m_CurrentCommand;
		private bool m_AllInitialized;
		private RoomSpecifier m_DefaultRoomSpecifier;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.radioButtonActivateScene = new System.Windows.Forms.RadioButton();
			this.radioButtonDeactivateScene = new System.Windows.Forms.RadioButton();
			this.ToggleScene_radioButton = new System.Windows.Forms.RadioButton();
			this.RoomBase_label = new System.Windows.Forms.Label();
			this.RoomList_comboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// m_list
			// 
			this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
																		| System.Windows.Forms.AnchorStyles.Left)
																	   | System.Windows.Forms.AnchorStyles.Right)));
			this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			                                                                     	this.columnHeader1});
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.Location = new System.Drawing.Point(0, 64);
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(384, 176);
			this.m_list.TabIndex = 2;
			this.m_list.UseCompatibleStateImageBehavior = false;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Media Scenes";
			this.columnHeader1.Width = 256;
			// 
			// radioButtonActivateScene
			// 
			this.radioButtonActivateScene.Checked = true;
			this.radioButtonActivateScene.Location = new System.Drawing.Point(8, 8);
			this.radioButtonActivateScene.Name = "radioButtonActivateScene";
			this.radioButtonActivateScene.Size = new System.Drawing.Size(64, 16);
			this.radioButtonActivateScene.TabIndex = 3;
			this.radioButtonActivateScene.TabStop = true;
			this.radioButtonActivateScene.Tag = "ACTIVATE";
			this.radioButtonActivateScene.Text = "Activate";
			this.radioButtonActivateScene.Click += new System.EventHandler(this.CommandRadioButton_click);
			// 
			// radioButtonDeactivateScene
			// 
			this.radioButtonDeactivateScene.Location = new System.Drawing.Point(80, 8);
			this.radioButtonDeactivateScene.Name = "radioButtonDeactivateScene";
			this.radioButtonDeactivateScene.Size = new System.Drawing.Size(80, 16);
			this.radioButtonDeactivateScene.TabIndex = 4;
			this.radioButtonDeactivateScene.Tag = "DEACTIVATE";
			this.radioButtonDeactivateScene.Text = "Deactivate";
			this.radioButtonDeactivateScene.Click += new System.EventHandler(this.CommandRadioButton_click);
			// 
			// ToggleScene_radioButton
			// 
			this.ToggleScene_radioButton.Location = new System.Drawing.Point(176, 8);
			this.ToggleScene_radioButton.Name = "ToggleScene_radioButton";
			this.ToggleScene_radioButton.Size = new System.Drawing.Size(104, 16);
			this.ToggleScene_radioButton.TabIndex = 5;
			this.ToggleScene_radioButton.Tag = "TOGGLE";
			this.ToggleScene_radioButton.Text = "Toggle";
			this.ToggleScene_radioButton.Click += new System.EventHandler(this.CommandRadioButton_click);
			// 
			// RoomBase_label
			// 
			this.RoomBase_label.Location = new System.Drawing.Point(16, 36);
			this.RoomBase_label.Name = "RoomBase_label";
			this.RoomBase_label.Size = new System.Drawing.Size(52, 16);
			this.RoomBase_label.TabIndex = 6;
			this.RoomBase_label.Text = "Based on ";
			// 
			// RoomList_comboBox
			// 
			this.RoomList_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
																				  | System.Windows.Forms.AnchorStyles.Right)));
			this.RoomList_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RoomList_comboBox.Items.AddRange(new object[] {
			                                                   	c_LastSelectedRoomStr});
			this.RoomList_comboBox.Location = new System.Drawing.Point(80, 32);
			this.RoomList_comboBox.Name = "RoomList_comboBox";
			this.RoomList_comboBox.Size = new System.Drawing.Size(288, 21);
			this.RoomList_comboBox.TabIndex = 7;
			this.RoomList_comboBox.SelectedValueChanged += new System.EventHandler(this.RoomList_comboBox_SelectedValueChanged);
			// 
			// CommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.RoomList_comboBox);
			this.Controls.Add(this.RoomBase_label);
			this.Controls.Add(this.ToggleScene_radioButton);
			this.Controls.Add(this.radioButtonDeactivateScene);
			this.Controls.Add(this.radioButtonActivateScene);
			this.Controls.Add(this.m_list);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(384, 240);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.DockChanged += new System.EventHandler(this.CommandsControl_DockChanged);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
