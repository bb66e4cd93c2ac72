/*
 * Lists the media scenes that an Agent supplies and lets the user pick one scene and one of three
 * actions: activated, deactivated or changed. The agent fills the list when the control loads and
 * again whenever its ItemsChanged event fires. Each change of selection or action builds a
 * readable description and sends it to EventItemChanged subscribers, together with an ID made from
 * the scene ID plus the action's offset. The constructor subscribes to the agent and Dispose
 * unsubscribes, so a null agent throws at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;


namespace fenbenex
{
    public class EventsControl : System.Windows.Forms.UserControl, IEventControl
    {
        private System.Windows.Forms.ListView m_list;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.RadioButton Activate_radioButton;
        private System.Windows.Forms.RadioButton Deactivate_radioButton;
        private System.Windows.Forms.RadioButton Change_radioButton;
        private System.ComponentModel.Container components = null;
        public delegate void formclose();

        /// <summary>
        /// Supplies the list contents through BuildList and announces when they change.
        /// </summary>
        private readonly Agent m_agent;

        public EventsControl(Agent agent)
        {
            // Redraw when resized to avoid common .Net background painting issue.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // This turns on double buffering which dramatically reduces flicker. This
            // lets you draw the background in this control's OnPaintBackground
            // method and then draw directly in the OnPaint method and have the result
            // double buffered.
            this.SetStyle(
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                true);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_agent = agent;

            // The agent's delegate holds a reference to this control, so Dispose must remove the
            // handler to release the control and stop calls into it.
            m_agent.ItemsChanged += ItemsChanged;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_agent.ItemsChanged -= ItemsChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.Activate_radioButton = new System.Windows.Forms.RadioButton();
            this.Deactivate_radioButton = new System.Windows.Forms.RadioButton();
            this.Change_radioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.columnHeader1});
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.Location = new System.Drawing.Point(0, 8);
            this.m_list.MultiSelect = false;
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(296, 144);
            this.m_list.TabIndex = 2;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Media Scenes";
            this.columnHeader1.Width = 266;
            // 
            // Activate_radioButton
            // 
            this.Activate_radioButton.Location = new System.Drawing.Point(8, 168);
            this.Activate_radioButton.Name = "Activate_radioButton";
            this.Activate_radioButton.TabIndex= 3;
            this.Activate_radioButton.Tag = "ACTIVATE";
            this.Activate_radioButton.Text = "Scene Activated";
            this.Activate_radioButton.Click += new EventHandler(RadioButton_clicked);
            // 
            // Deactivate_radioButton
            // 
            this.Deactivate_radioButton.Location = new System.Drawing.Point(8, 192);
            this.Deactivate_radioButton.Name = "Deactivate_radioButton";
            this.Deactivate_radioButton.Size = new System.Drawing.Size(168, 24);
            this.Deactivate_radioButton.TabIndex = 4;
            this.Deactivate_radioButton.Tag = "DEACTIVATE";
            this.Deactivate_radioButton.Text = "Scene Deactivated";
            this.Deactivate_radioButton.Click += new EventHandler(RadioButton_clicked);
            // 
            // Change_radioButton
            // 
            this.Change_radioButton.Location = new System.Drawing.Point(8, 216);
            this.Change_radioButton.Name = "Change_radioButton";
            this.Change_radioButton.TabIndex = 5;
            this.Change_radioButton.Tag = "CHANGE";
            this.Change_radioButton.Text = "Scene Changed";
            this.Change_radioButton.Click += new EventHandler(RadioButton_clicked);
            // 
            // EventsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.Change_radioButton);
            this.Controls.Add(this.Deactivate_radioButton);
            this.Controls.Add(this.Activate_radioButton);
            this.Controls.Add(this.m_list);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(304, 416);
            this.Load += new System.EventHandler(this.EventsControl_Load);
            this.ResumeLayout(false);

        }
		
        #endregion

	
        public void EventsControl_Load(object sender, System.EventArgs e)
        {
            ItemsChanged();
        }

        /// <summary>
        /// Holds the action whose offset is added to the scene ID; each rebuild of a non-empty list
        /// resets it to ACTIVATE.
        /// </summary>
        Agent.EventOffsetIDs m_CurEventAction = Agent.EventOffsetIDs.ACTIVATE;

        bool RadioButtonsEnabled
        {
            set
            {
                Activate_radioButton.Enabled = value;
                Deactivate_radioButton.Enabled = value;
                Change_radioButton.Enabled = value;
            }
        }

        /// <summary>
        /// Rebuilds the list, then puts the UI back in its default state; an empty list disables
        /// the action buttons and reports nothing.
        /// </summary>
        void ItemsChanged()
        {
            m_agent.BuildList(m_list);

            if (m_list.Items.Count>0)
            {
                RadioButtonsEnabled = true;
                // Select the first item if one exists.
                m_CurEventAction = Agent.EventOffsetIDs.ACTIVATE;
                Activate_radioButton.Checked = true;
                // Selecting the item raises SelectedIndexChanged, so subscribers hear about the
                // default scene and action straight away.
                m_list.Items[0].Selected = true;
            }
            else
            {
                RadioButtonsEnabled = false;
            }
        }

        #region Event Handlers

        private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateEventView();
        }

        void UpdateEventView()
        {
            // Does nothing when no one has subscribed, so the selection only matters once a
            // listener is attached.
            if (m_eventItemChanged != null)
            {
                NavigationControl.NavListItem nli = null;
                // MultiSelect is off, so at most one item is selected. When a deselection raises
                // the event with nothing selected, nli stays null and nothing is sent.
                foreach(ListViewItem item in m_list.SelectedItems)
                {
                    // The item's Tag must hold a scene ID that converts to a 16-bit integer;
                    // otherwise Convert throws here.
                    nli = new NavigationControl.NavListItem(item.Text, Convert.ToInt16(item.Tag));
                    break;
                }
                if (nli != null)
                {
                    string eventText = "When media scene '" + nli.Text + "' ";
                    switch (m_CurEventAction)
                    {
                        case Agent.EventOffsetIDs.ACTIVATE:
                            eventText += "activates";
                            break;
                        case Agent.EventOffsetIDs.DEACTIVATE:
                            eventText += "deactivates";
                            break;
                        case Agent.EventOffsetIDs.CHANGE:
                            eventText += "changes";
                            break;
                    }
                    // For example, if SceneID is 100 and the current action's value is 2,
                    // subscribers receive 102 together with the text.
                    m_eventItemChanged(nli.SceneID + (int)m_CurEventAction, eventText);
                }
            }
        }

        /// <summary>
        /// All three buttons share this handler and are told apart by their Tag string. An
        /// unrecognised tag leaves the action as it was, but the view is still refreshed.
        /// </summary>
        private void RadioButton_clicked(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                switch (rb.Tag.ToString())
                {
                    case "ACTIVATE":
                        m_CurEventAction = Agent.EventOffsetIDs.ACTIVATE;
                        break;
                    case "DEACTIVATE":
                        m_CurEventAction = Agent.EventOffsetIDs.DEACTIVATE;
                        break;
                    case "CHANGE":
                        m_CurEventAction = Agent.EventOffsetIDs.CHANGE;
                        break;
                }
                UpdateEventView();
            }
        }
         

        #endregion

        private EventItemChangedEventHandler m_eventItemChanged;
        /// <summary>
        /// The add and remove accessors are synchronized on the instance, so concurrent
        /// subscriptions do not lose delegates.
        /// </summary>
        public event EventItemChangedEventHandler EventItemChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
                add
            {
                m_eventItemChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
                remove
            {
                m_eventItemChanged -= value;
            }
        }
    }
}
