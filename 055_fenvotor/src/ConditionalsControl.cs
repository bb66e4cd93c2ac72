/*
 * Presents a room drop-down and two radio buttons, and turns the chosen pair into a
 * DriverConditional that tests whether that room is or is not in a session. Every change to the
 * room or to the checked button goes through the private currentButtonSelection setter. That
 * setter builds the conditional, adds the room name and ID as static parameters and raises
 * CodeItemChanged with the item type, a caption and the conditional's Data. The caption begins
 * with "While" when the control was built for a Loop item and with "If" otherwise. Rooms are
 * loaded in the constructor, and the Load handler raises the first notification that listeners can
 * receive.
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
    public class ConditionalsControl : UserControl, ICodeItemControl
    {
        #region Types

        /// <summary>
        /// Values start at 1, so the field's initial 0 matches no case in the setter's switch. The
        /// numeric value is also passed on as the conditional's ID.
        /// </summary>
        private enum ButtonId
        {
            InSession = 1,
            NotInSession
        }

        #endregion Types

        public event CodeItemChangedEventHandler CodeItemChanged;

        #region Variables

        private System.ComponentModel.Container components;

        /// <summary>
        /// Chooses the caption prefix in Prepend and is handed to every CodeItemChanged listener;
        /// the parameterless constructor leaves it at the default value of CodeItemType.
        /// </summary>
        private readonly CodeItemType m_type;

        private System.Windows.Forms.RadioButton radioButtonNotInSession;
        private System.Windows.Forms.RadioButton radioButtonInSession;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxSelectedRoom;
        private readonly Driver m_driver = null;
        private ButtonId m_currentButtonSelection = 0;

        #endregion Variables

        #region Utility Private Methods
        /// <summary>
        /// Adds the rooms under the system root and selects the first one. Setting SelectedIndex
        /// raises SelectedIndexChanged, so a non-empty list already runs the setter here. An empty
        /// list leaves nothing selected, and the setter then does nothing.
        /// </summary>
        private void AddRoomsToDropDown(System.Windows.Forms.ComboBox dropdown)
        {
            ArrayList roomsInSystem = C4System.Instance.ItemManager.GetRoomsInItem( C4System.Instance.SystemRoot );
            foreach ( Room room in roomsInSystem ) {
                dropdown.Items.Add( room );
            }
            if ( dropdown.Items.Count > 0 ) {
                dropdown.SelectedIndex = 0;
            }
        }
        #endregion


        #region Construction
        public ConditionalsControl()
            : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the combo box and wires its handler.
            // The notification raised here reaches no one, because no listener can have subscribed
            // inside the constructor; the Load handler repeats it.
            AddRoomsToDropDown( this.comboBoxSelectedRoom );
        }

        public ConditionalsControl( Driver driver, CodeItemType type )
            : base()
        {
            InitializeComponent();
            m_driver = driver;
            m_type = type;
            AddRoomsToDropDown( this.comboBoxSelectedRoom );
        }
        #endregion

        /// <summary>
        /// Skips the raise when no handler is attached, which is the case while the constructor
        /// runs.
        /// </summary>
        private void NotifyListener( DriverConditional conditional, string text )
        {
            if ( this.CodeItemChanged != null ) {
                CodeItemChanged( m_type, text, conditional.Data );
            }
        }

        private string Prepend( DriverConditional conditional )
        {
            if ( m_type == CodeItemType.Loop ) {
                return "While " + conditional.RawDescription;
            } else {
                return "If " + conditional.RawDescription;
            }
        }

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
            this.radioButtonNotInSession = new System.Windows.Forms.RadioButton();
            this.radioButtonInSession = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxSelectedRoom = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // radioButtonNotInSession
            // 
            this.radioButtonNotInSession.Location = new System.Drawing.Point(16, 72);
            this.radioButtonNotInSession.Name = "radioButtonNotInSession";
            this.radioButtonNotInSession.TabIndex = 9;
            this.radioButtonNotInSession.Text = "Not in session";
            this.radioButtonNotInSession.CheckedChanged += new System.EventHandler(this.radioButtonNotInSession_CheckedChanged);
            // 
            // radioButtonInSession
            // 
            this.radioButtonInSession.Checked = true;
            this.radioButtonInSession.Location = new System.Drawing.Point(16, 48);
            this.radioButtonInSession.Name = "radioButtonInSession";
            this.radioButtonInSession.TabIndex = 8;
            this.radioButtonInSession.TabStop = true;
            this.radioButtonInSession.Text = "In a session";
            this.radioButtonInSession.CheckedChanged += new System.EventHandler(this.radioButtonInSession_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Room:";
            // 
            // comboBoxSelectedRoom
            // 
            this.comboBoxSelectedRoom.Location = new System.Drawing.Point(64, 8);
            this.comboBoxSelectedRoom.Name = "comboBoxSelectedRoom";
            this.comboBoxSelectedRoom.Size = new System.Drawing.Size(152, 21);
            this.comboBoxSelectedRoom.TabIndex = 6;
            this.comboBoxSelectedRoom.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedRoom_SelectedIndexChanged);
            // 
            // ConditionalsControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(320, 320);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.radioButtonNotInSession);
            this.Controls.Add(this.radioButtonInSession);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxSelectedRoom);
            this.Name = "ConditionalsControl";
            this.Size = new System.Drawing.Size(327, 208);
            this.Load += new System.EventHandler(this.ConditionalsControl_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Utility Private Methods

        /// <summary>
        /// Setting this is the one place where a conditional is built and sent. Without a selected
        /// room the value is not even stored and nothing is sent, so the SelectedItem casts below
        /// never see null.
        /// </summary>
        private ButtonId currentButtonSelection
        {
            get { return m_currentButtonSelection; }
            set
            {
                if ( comboBoxSelectedRoom.SelectedItem != null ) {

                    m_currentButtonSelection = value;

                    switch ( m_currentButtonSelection ) {
                        case ButtonId.InSession:
                            {
                                // The numeric button value becomes the first argument and its enum
                                // name the second, e.g. InSession gives 1 and "InSession"; the
                                // room's display text goes into the description.
                                DriverConditional definition = new DriverConditional( (int)m_currentButtonSelection, m_currentButtonSelection.ToString(), "the room " + comboBoxSelectedRoom.Text + " is in a session" );
                                string text = Prepend( definition );
                                // The caption is taken before any parameters are added; both the
                                // room's name and its ID are stored as strings.
                                definition.AddStaticParameter( "ROOM_NAME", "STRING", comboBoxSelectedRoom.Text );
                                Room room = (Room)comboBoxSelectedRoom.SelectedItem;
                                definition.AddStaticParameter( "ROOM_ID", "STRING", room.ID.ToString() );
                                NotifyListener( definition, text );
                                break;
                            }
                        case ButtonId.NotInSession:
                            {
                                DriverConditional definition = new DriverConditional( (int)m_currentButtonSelection, m_currentButtonSelection.ToString(), "the room " + comboBoxSelectedRoom.Text + " is not in a session" );
                                string text = Prepend( definition );
                                definition.AddStaticParameter( "ROOM_NAME", "STRING", comboBoxSelectedRoom.Text );
                                Room room = (Room)comboBoxSelectedRoom.SelectedItem;
                                definition.AddStaticParameter( "ROOM_ID", "STRING", room.ID.ToString() );
                                NotifyListener( definition, text );
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Re-sends the conditional for the newly selected room, using whichever radio button is
        /// checked.
        /// </summary>
        private void comboBoxSelectedRoom_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            if ( this.radioButtonInSession.Checked ) {
                currentButtonSelection = ButtonId.InSession;
            } else {
                currentButtonSelection = ButtonId.NotInSession;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both buttons when the choice moves, once for the cleared one and
        /// once for the newly set one. The Checked test lets only the newly checked button send.
        /// </summary>
        private void radioButtonInSession_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( this.radioButtonInSession.Checked ) {
                currentButtonSelection = ButtonId.InSession;
            }
        }

        private void radioButtonNotInSession_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( this.radioButtonNotInSession.Checked ) {
                this.currentButtonSelection = ButtonId.NotInSession;
            }
        }



        /// <summary>
        /// Sends the first conditional once listeners can be attached; it assumes "In a session" is
        /// the starting choice, matching the designer setting that button's Checked to true.
        /// </summary>
        private void ConditionalsControl_Load( object sender, System.EventArgs e )
        {
            this.currentButtonSelection = ButtonId.InSession;
        }
    }
}
