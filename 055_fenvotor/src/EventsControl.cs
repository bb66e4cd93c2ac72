/*
 * Lets the user pick one of three session events (enter, leave, or session end in a chosen room)
 * and reports the choice through EventItemChanged as an integer event ID plus a caption. All radio
 * and room-list handlers funnel into the private currentButtonSelection setter, which works out
 * the ID and text and calls Send. Enter and leave use their enum values, 1 and 2. The
 * room-specific event adds the room's ID to a fixed offset of 20. Rooms are loaded only when the
 * control loads, not at construction.
 */
#region Imports

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

#endregion

namespace fenvotor
{
    public class EventsControl : System.Windows.Forms.UserControl, IEventControl
    {
        #region Types

        private enum ButtonId
        {
            EnterSession = 1,
            LeaveSession,
            QueueEnds
        }

        #endregion Types

        #region Variables

        public event EventItemChangedEventHandler EventItemChanged;

        /// <summary>
        /// Added to the room ID for the room-specific event, so a room with ID 5 yields event 25.
        /// </summary>
        private const int m_iEventIdQueueEndsOffsest = 20;

        private System.ComponentModel.Container components;

        private System.Windows.Forms.RadioButton radioButtonEnterSession;
        private System.Windows.Forms.RadioButton radioButtonLeavesSession;
        private readonly Driver m_driver = null;
        private System.Windows.Forms.RadioButton radioButton_queueEnds;
        private System.Windows.Forms.ComboBox comboBox_Room;

        /// <summary>
        /// 0 matches none of the enum members, so it stands for no choice until a button is
        /// checked.
        /// </summary>
        private ButtonId m_currentButtonSelection = 0;

        #endregion Variables

        #region Construction
        public EventsControl()
            : base()
        {
            InitializeComponent();
            // Runs after InitializeComponent has wired CheckedChanged, so this goes through the
            // setter and calls Send. Nothing can have subscribed yet, so that call raises nothing.
            radioButtonEnterSession.Checked = true;
        }

        public EventsControl( Driver driver )
            : base()
        {
            InitializeComponent();
            m_driver = driver;
            radioButtonEnterSession.Checked = true;
        }

        /// <summary>
        /// Fills the room list from the system root and selects the first entry. The
        /// SelectedIndexChanged this causes sends only if the room-specific button is already
        /// checked, which is not so right after construction.
        /// </summary>
        private void OnLoad( object sender, EventArgs e )
        {
            ArrayList roomsInSystem = C4System.Instance.ItemManager.GetRoomsInItem( C4System.Instance.SystemRoot );
            foreach ( Room room in roomsInSystem ) {
                comboBox_Room.Items.Add( room );
            }
            if ( comboBox_Room.Items.Count > 0 ) {
                comboBox_Room.SelectedIndex = 0;
            }
        }
        #endregion Construction

        #region Utility Private Methods

        protected override void Dispose( bool disposing )
        {
            if ( disposing ) {
                if ( components != null ) {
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
            this.radioButtonEnterSession = new System.Windows.Forms.RadioButton();
            this.radioButtonLeavesSession = new System.Windows.Forms.RadioButton();
            this.radioButton_queueEnds = new System.Windows.Forms.RadioButton();
            this.comboBox_Room = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // radioButtonEnterSession
            // 
            this.radioButtonEnterSession.Location = new System.Drawing.Point(8, 8);
            this.radioButtonEnterSession.Name = "radioButtonEnterSession";
            this.radioButtonEnterSession.TabIndex = 0;
            this.radioButtonEnterSession.Text = "Enters Session";
            this.radioButtonEnterSession.CheckedChanged += new System.EventHandler(this.radioButtonEnterSession_CheckedChanged);
            // 
            // radioButtonLeavesSession
            // 
            this.radioButtonLeavesSession.Location = new System.Drawing.Point(8, 40);
            this.radioButtonLeavesSession.Name = "radioButtonLeavesSession";
            this.radioButtonLeavesSession.TabIndex = 1;
            this.radioButtonLeavesSession.Text = "Leaves Session";
            this.radioButtonLeavesSession.CheckedChanged += new System.EventHandler(this.radioButtonLeavesSession_CheckedChanged);
            // 
            // radioButton_queueEnds
            // 
            this.radioButton_queueEnds.Location = new System.Drawing.Point(8, 72);
            this.radioButton_queueEnds.Name = "radioButton_queueEnds";
            this.radioButton_queueEnds.Size = new System.Drawing.Size(136, 24);
            this.radioButton_queueEnds.TabIndex = 2;
            this.radioButton_queueEnds.Text = "Session Ends in room";
            this.radioButton_queueEnds.CheckedChanged += new System.EventHandler(this.radioButton_queueEnds_CheckedChanged);
            // 
            // comboBox_Room
            // 
            this.comboBox_Room.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Room.Location = new System.Drawing.Point(152, 72);
            this.comboBox_Room.Name = "comboBox_Room";
            this.comboBox_Room.Size = new System.Drawing.Size(96, 21);
            this.comboBox_Room.TabIndex = 3;
            this.comboBox_Room.SelectedIndexChanged += new System.EventHandler(this.comboBox_Room_SelectedIndexChanged);
            // 
            // EventsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.comboBox_Room);
            this.Controls.Add(this.radioButton_queueEnds);
            this.Controls.Add(this.radioButtonLeavesSession);
            this.Controls.Add(this.radioButtonEnterSession);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(288, 232);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Raises EventItemChanged only when at least one handler is attached; otherwise the call
        /// is dropped.
        /// </summary>
        private void Send( int eventID, string description )
        {
            if ( this.EventItemChanged != null ) {
                this.EventItemChanged( eventID, description );
            }
        }
        #endregion Utility Private Methods

        private void comboBoxSelectedRoom_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            if ( this.radioButtonEnterSession.Checked ) {
                currentButtonSelection = ButtonId.EnterSession;
            } else {
                currentButtonSelection = ButtonId.LeaveSession;
            }
        }

        private void radioButtonEnterSession_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( this.radioButtonEnterSession.Checked ) {
                this.currentButtonSelection = ButtonId.EnterSession;
            }
        }

        private void radioButtonLeavesSession_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( radioButtonLeavesSession.Checked ) {
                currentButtonSelection = ButtonId.LeaveSession;
            }
        }

        /// <summary>
        /// Stores the value first and then sends. Enter and leave need no room, while the
        /// room-specific case sends only when a room is selected.
        /// </summary>
        private ButtonId currentButtonSelection
        {
            get { return m_currentButtonSelection; }
            set
            {
                m_currentButtonSelection = value;

                switch ( m_currentButtonSelection ) {
                    case ButtonId.EnterSession:
                        {
                            string text = string.Format( "When a room enters a session" );
                            Send( (int)m_currentButtonSelection, text );
                            break;
                        }
                    case ButtonId.LeaveSession:
                        {
                            string text = string.Format( "When a room leaves a session" );
                            Send( (int)m_currentButtonSelection, text );
                            break;
                        }
                    case ButtonId.QueueEnds:
                        {
                            // The list style is DropDownList, so a non-null selection is one of
                            // the Room objects added in OnLoad.
                            Room room = (Room)comboBox_Room.SelectedItem; ;
                            if ( room == null ) {
                                break;
                            }
                            int id = room.ID;
                            string name = room.Name;
                            string text = string.Format( "When session ends in room \"" + name + "\"" );
                            // For example, a room "Hall" with ID 3 sends event 23 with the caption
                            // When session ends in room "Hall".
                            Send( m_iEventIdQueueEndsOffsest + id, text );
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// A room change matters only for the room-specific event. For enter or leave the room is
        /// not part of the event, so nothing is sent.
        /// </summary>
        private void comboBox_Room_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            if ( radioButton_queueEnds.Checked ) {
                currentButtonSelection = ButtonId.QueueEnds;
            }
        }

        /// <summary>
        /// Fires for both the cleared and the newly checked button, and only the check sends. With
        /// no room selected, the setter sends nothing.
        /// </summary>
        private void radioButton_queueEnds_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( radioButton_queueEnds.Checked ) {
                currentButtonSelection = ButtonId.QueueEnds;
            }
        }
    }


}
