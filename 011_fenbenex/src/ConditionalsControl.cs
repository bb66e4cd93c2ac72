/*
 * A Windows Forms panel lets the user pick a scene from a list the agent fills, and choose whether
 * it is activated or deactivated. From that pair it builds a driver conditional. On load the list
 * is filled and, if it has items, the first scene and "Is Activated" are preselected. Each radio
 * click or selection change rebuilds the conditional and raises CodeItemChanged with an "If" or
 * "While" description and the conditional's data. Nothing is raised while no scene is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

namespace fenbenex
{
	public class ConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		public event CodeItemChangedEventHandler CodeItemChanged = null;

		private System.Windows.Forms.RadioButton IsActivated_radioButton;
		private System.Windows.Forms.RadioButton IsDeactivated_radioButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private readonly Agent m_agent;
		private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.ColumnHeader columnHeader1;

		private readonly CodeItemType m_type;
		
		private enum ConditionChoices {IS_ACTIVATED, IS_DEACTIVATED};
		/// <summary>
		/// Starts as IS_ACTIVATED, the enum's zero value, until SetupConditions or a radio click
		/// sets it.
		/// </summary>
		private ConditionChoices m_CurrentActionChoice;

		
		public ConditionalsControl( Agent agent, CodeItemType type)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_agent = agent;
			m_type = type;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
            this.IsActivated_radioButton = new System.Windows.Forms.RadioButton();
            this.IsDeactivated_radioButton = new System.Windows.Forms.RadioButton();
            this.m_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // IsActivated_radioButton
            // 
            this.IsActivated_radioButton.Location = new System.Drawing.Point(16, 24);
            this.IsActivated_radioButton.Name = "IsActivated_radioButton";
            this.IsActivated_radioButton.Size = new System.Drawing.Size(136, 24);
            this.IsActivated_radioButton.TabIndex = 0;
            this.IsActivated_radioButton.Tag = "ISACTIVATED";
            this.IsActivated_radioButton.Text = "Is Activated";
            this.IsActivated_radioButton.Click += new System.EventHandler(this.ActionChoice_radioClicked);
            // 
            // IsDeactivated_radioButton
            // 
            this.IsDeactivated_radioButton.Location = new System.Drawing.Point(16, 64);
            this.IsDeactivated_radioButton.Name = "IsDeactivated_radioButton";
            this.IsDeactivated_radioButton.Size = new System.Drawing.Size(136, 24);
            this.IsDeactivated_radioButton.TabIndex = 1;
            this.IsDeactivated_radioButton.Tag = "ISDEACTIVATED";
            this.IsDeactivated_radioButton.Text = "Is Deactivated";
            this.IsDeactivated_radioButton.Click += new System.EventHandler(this.ActionChoice_radioClicked);
            // 
            // m_list
            // 
            this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.Location = new System.Drawing.Point(0, 96);
            this.m_list.MultiSelect = false;
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(320, 256);
            this.m_list.TabIndex = 3;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Media Scenes";
            this.columnHeader1.Width = 256;
            // 
            // ConditionalsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_list);
            this.Controls.Add(this.IsDeactivated_radioButton);
            this.Controls.Add(this.IsActivated_radioButton);
            this.Name = "ConditionalsControl";
            this.Size = new System.Drawing.Size(328, 376);
            this.Load += new System.EventHandler(this.ConditionalsControl_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void ConditionalsControl_Load(object sender, EventArgs e)
		{
			SetupConditions();
			UpdateDisplay();
		}

		private void UpdateDisplay()
		{
			if (m_list.SelectedItems.Count > 0)
			{
				ListViewItem scene = m_list.SelectedItems[0];
				
				// The enum member's name, such as "IS_DEACTIVATED", becomes the conditional's
				// name; a scene "Intro" with that choice gets the description "Intro is
				// Deactivated.".
				string name = m_CurrentActionChoice.ToString();
				string description = scene.Text;
				switch(m_CurrentActionChoice)
				{
					case ConditionChoices.IS_ACTIVATED:
						description += " is Activated.";
						break;
					case ConditionChoices.IS_DEACTIVATED:
						description += " is Deactivated.";
						break;
				}
				
				DriverConditional conditional = new DriverConditional(0, name, description);
				// The selected item's Tag becomes SCENE_ID, so every listed item needs a non-null
				// Tag or ToString throws here.
				conditional.AddStaticParameter("SCENE_ID", "STRING", scene.Tag.ToString());
				
				// Only WHILE_Condition gets "While"; every other item type is prefixed "If".
				string prefix = ((m_type == CodeItemType.WHILE_Condition)?"While":"If");
				string desc = String.Format("{0} {1}", prefix, conditional.RawDescription);
				if (CodeItemChanged != null)
				{
					CodeItemChanged(m_type, desc, conditional.Data);
				}
			}			
		}

		private void SetupConditions()
		{
			m_agent.BuildList(m_list);
			// With no scenes, all three inputs are disabled, so no event can ask for a
			// conditional.
			if ( m_list.Items.Count > 0 )
			{
				ControlsEnabled = true;
				
				IsActivated_radioButton.Checked = true;
				// The choice is set before selecting a row, so any update that selection raises
				// already uses IS_ACTIVATED.
				m_CurrentActionChoice = ConditionChoices.IS_ACTIVATED;
				m_list.Items[0].Selected = true;
			}
			else
			{
				ControlsEnabled = false;
			}
		}
		
		private bool ControlsEnabled
		{
			set
			{
				IsActivated_radioButton.Enabled = value;
				IsDeactivated_radioButton.Enabled = value;
				m_list.Enabled = value;
			}
		}
		
		private void ActionChoice_radioClicked(object sender, EventArgs e)
		{
			RadioButton radio = sender as RadioButton;
			// A tag other than the two known ones leaves the choice unchanged but still refreshes.
			switch(radio.Tag.ToString())
			{
				case "ISACTIVATED":
					m_CurrentActionChoice = ConditionChoices.IS_ACTIVATED;
					break;
				case "ISDEACTIVATED":
					m_CurrentActionChoice = ConditionChoices.IS_DEACTIVATED;
					break;
			}
			
			UpdateDisplay();
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateDisplay();
		}
		
	}
}
