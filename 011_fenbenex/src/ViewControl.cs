/*
 * Shows and edits the rooms of the selected media scene: a scene properties control comes first,
 * then one RoomVolumeControl per room, laid out in a grid inside a scrolling panel. Events from
 * the agent (selection change, empty list, save request, display update) and the shared system's
 * item-removed event drive it, and each handler first re-invokes itself on the UI thread when
 * needed. Selecting a scene sends any pending edits for the old scene, then rebuilds the room list
 * from the XML returned by FireGetScene. Edits go back as XML built by CurrentSceneToXml, where
 * each RoomVolumeInfo.ToString adds one room element, through FireModifyScene; m_bDisableSaveData
 * blocks saves during a rebuild and m_save marks unsaved changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Common;
using Quasario.Designer.Controls;


namespace fenbenex
{
    public class ViewControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The int values of these members are the codes passed to CMySort and GetSortedRoom; this
        /// file itself only ever sorts by Name.
        /// </summary>
        public enum enuSortOrder {
            DeviceID,
            Name,
            Room
        }

        /// <summary>
        /// Comparer handed to ArrayList.Sort over RoomVolumeInfo entries; the int code from the
        /// constructor picks the field, and any element of another type makes the cast throw.
        /// </summary>
        private class CMySort : System.Collections.IComparer
        {
            int intCompType;

            public CMySort(int sortOrder)
            {
                this.intCompType = sortOrder;
            }

            public int Compare(Object x, Object y)
            {

                switch (intCompType)
                {
                    // Device IDs compare as integers, so 12 sorts before 104, unlike a text
                    // comparison.
                    case (int)enuSortOrder.DeviceID:
                        return ((RoomVolumeInfo)x).DeviceID.CompareTo(((RoomVolumeInfo)y).DeviceID);
                    case (int)enuSortOrder.Name:
                        // Compares the rooms' ToString text with the culture-sensitive string
                        // comparison; the default branch does the same, so unknown codes fall back
                        // to name order.
                        return ((RoomVolumeInfo)x).room.ToString().CompareTo(((RoomVolumeInfo)y).room.ToString());                        
                    case (int)enuSortOrder.Room:
                        return ((RoomVolumeInfo)x).room.ID.CompareTo(((RoomVolumeInfo)y).room.Name);
                    default:
                        return ((RoomVolumeInfo)x).room.ToString().CompareTo(((RoomVolumeInfo)y).room.ToString());
                }
            }
        }

        /// <summary>
        /// Pairs a Room with the control that edits its scene settings; DeviceID is copied from the
        /// room at construction, and RoomVolume is assigned afterwards, once the control exists.
        /// </summary>
        public class RoomVolumeInfo {
            public int DeviceID;
            public Room room;
            public Control RoomVolume;

            public RoomVolumeInfo(Room r) {
                DeviceID = r.ID;
                room = r;
            }

            /// <summary>
            /// Builds this room's fragment of the scene XML that PopulateViewControls reads back:
            /// deviceid, volumeLevel and five flags written as 1 or 0 from the check boxes. For
            /// device 37 at volume 20 with only the volume link checked, the fragment is
            /// &lt;room&gt;&lt;deviceid&gt;37&lt;/deviceid&gt;&lt;volumeLevel&gt;20&lt;/volumeLevel&gt;
            /// followed by selectionsLinked 0, volumeLinked 1 and the rest 0. If RoomVolume is not
            /// a RoomVolumeControl the result is an empty string, so that entry adds nothing to the
            /// rooms element.
            /// </summary>
            public override string ToString()
            {
                string roomInfo = "";

                RoomVolumeControl rvc = RoomVolume as RoomVolumeControl;
                if (rvc != null) {
                    roomInfo = "<room>";
                    roomInfo += "<deviceid>" + DeviceID.ToString() + "</deviceid>";
                    roomInfo += "<volumeLevel>" + Convert.ToString(rvc.numericUpDownVolume.Value) + "</volumeLevel>";
                    if (rvc.checkBoxLinkSelections.Checked) {
                        roomInfo += "<selectionsLinked>1</selectionsLinked>";
                    } else {
                        roomInfo += "<selectionsLinked>0</selectionsLinked>";
                    }
                    if (rvc.checkBoxLinkVolume.Checked) {
                        roomInfo += "<volumeLinked>1</volumeLinked>";
                    } else {
                        roomInfo += "<volumeLinked>0</volumeLinked>";
                    }
                    if (rvc.checkBoxLinkMute.Checked) {
                        roomInfo += "<muteLinked>1</muteLinked>";
                    } else {
                        roomInfo += "<muteLinked>0</muteLinked>";
                    }
                    if (rvc.checkBoxLinkRoomOff.Checked) {
                        roomInfo += "<roomOffLinked>1</roomOffLinked>";
                    } else {
                        roomInfo += "<roomOffLinked>0</roomOffLinked>";
                    }
                    if (rvc.checkBoxInitialVolume.Checked) {
                        roomInfo += "<setInitialVolume>1</setInitialVolume>";
                    } else {
                        roomInfo += "<setInitialVolume>0</setInitialVolume>";
                    }
                    roomInfo += "</room>";
                }
                    
                

                return roomInfo;
            }

            /// <summary>
            /// Write-only switch for the initial-volume check box, slider and numeric box together;
            /// callers pass the negation of the scene's HasDiscreteVolume, so these inputs are off
            /// for discrete-volume scenes.
            /// </summary>
            public bool InitialVolumeEnabled {
                set {
                    RoomVolumeControl rvc = RoomVolume as RoomVolumeControl;
                    if (rvc != null)
                    {
                        rvc.checkBoxInitialVolume.Enabled = value;
                        rvc.trackBarLevel.Enabled = value;
                        rvc.numericUpDownVolume.Enabled = value;
                    }
                }
            }

        }


        /// <summary>
        /// Names longer than this many characters get a tooltip in AddToolTip.
        /// </summary>
        private int MAX_NAME_LENGTH = 26;
        private System.ComponentModel.Container components;
        /// <summary>
        /// True while OnNavSelectionChanged rebuilds the room list; SaveScene returns at once in
        /// that state, so a half-built scene is never sent to the agent.
        /// </summary>
        private bool m_bDisableSaveData;
        private Quasario.Designer.Controls.GradientPanel gradientPanel1;
        private Quasario.Designer.Controls.GradientPanel m_subHeader;
        private readonly Agent m_agent;
        /// <summary>
        /// Scene whose rooms are shown; stays 0 until a scene is chosen, and navigation items with
        /// SceneID 0 are ignored.
        /// </summary>
        private int m_CurrSceneID;
        private string m_CurrSceneName;
        /// <summary>
        /// RoomVolumeInfo entries kept sorted by room text; this order is both the layout order and
        /// the order of room elements in the saved XML.
        /// </summary>
        private ArrayList m_RoomList;
        private System.Windows.Forms.Button buttonAddRoom;
        /// <summary>
        /// Null means no scene is selected, which disables the buttons and makes Add Room show a
        /// message instead of the dialog.
        /// </summary>
        private NavigationControl.NavListItem m_selectedItem;
        private System.Windows.Forms.Panel panelContainer;
        /// <summary>
        /// Unsaved-change flag: set when rooms are added or removed, cleared after a scene rebuild
        /// and by the Save button.
        /// </summary>
        private bool m_save;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonActivateScene;
        private System.Windows.Forms.Button buttonDeactivateScene;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Last scene XML fetched in buttonAddRoom_Click, used to pre-check the rooms already in
        /// the scene.
        /// </summary>
        public string AddRemoveScene;
        /// <summary>
        /// Set in the Load handler; until then ActivateFeedbackStatus ignores assigned values.
        /// </summary>
        private bool m_IsLoaded = false;
        /// <summary>
        /// Created on the first PopulateViewControls call and reused for every later scene;
        /// RecalculatePositions always places it first.
        /// </summary>
        private ScenePropertiesControl m_SceneControl;

        /// <summary>
        /// Every subscription made here is removed again in Dispose; the three scene buttons start
        /// disabled until Namedisp sees a selection.
        /// </summary>
        public ViewControl(Agent agent)
        {
            SetStyle(ControlStyles.ResizeRedraw,true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint| ControlStyles.DoubleBuffer,true);

            InitializeComponent();
            m_agent = agent;
            m_RoomList = new ArrayList();
            m_agent.SelectedItemChanged += new NavSelectionChangedHandler(this.OnNavSelectionChanged);
           m_agent.ListEmpty += new NavListEmptyHandler(ListEmpty);
            // C4System.Instance is a process-wide object, so this handler keeps the control
            // reachable and called until Dispose unsubscribes it.
            C4System.Instance.ItemRemoved += new ItemRemovedEventHandler(OnItemRemoved);
            m_agent.SaveSceneNow +=new ViewSceneSaveHandler(SaveScene);
            m_agent.OnFirstNavSelectionChanged += new OnFistDefaultSelection(OnFirstNavSelectionChanged);
            m_agent.OnUpdateDisplay += new UpdateDisplay(OnUpdateDisplay);
            buttonAddRoom.Enabled = false;
            buttonActivateScene.Enabled = false;  
            buttonDeactivateScene.Enabled = false;   
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Removing with new delegate instances works because delegates with the same target
            // and method compare equal.
            if( disposing )
            {
                m_agent.SelectedItemChanged -= new NavSelectionChangedHandler(this.OnNavSelectionChanged);
                m_agent.ListEmpty -= new NavListEmptyHandler(ListEmpty);
                C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler(OnItemRemoved);
                m_agent.SaveSceneNow -=new ViewSceneSaveHandler(SaveScene);
                m_agent.OnFirstNavSelectionChanged -= new OnFistDefaultSelection(OnFirstNavSelectionChanged);
                m_agent.OnUpdateDisplay -= new UpdateDisplay(OnUpdateDisplay);
                if(components != null)
                    components.Dispose();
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
            this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
            this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonDeactivateScene = new System.Windows.Forms.Button();
            this.buttonAddRoom = new System.Windows.Forms.Button();
            this.buttonActivateScene = new System.Windows.Forms.Button();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_subHeader.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.SubtleGray;
            this.gradientPanel1.Size = new System.Drawing.Size(800, 23);
            this.gradientPanel1.TabIndex = 18;
            this.gradientPanel1.Text = "Media Scenes";
            // 
            // m_subHeader
            // 
            this.m_subHeader.Controls.Add(this.buttonSave);
            this.m_subHeader.Controls.Add(this.buttonDeactivateScene);
            this.m_subHeader.Controls.Add(this.buttonAddRoom);
            this.m_subHeader.Controls.Add(this.buttonActivateScene);
            this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_subHeader.HasBottomBorder = true;
            this.m_subHeader.HasTopBorder = false;
            this.m_subHeader.Location = new System.Drawing.Point(0, 23);
            this.m_subHeader.Name = "m_subHeader";
            this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Plain;
            this.m_subHeader.Size = new System.Drawing.Size(800, 23);
            this.m_subHeader.TabIndex = 19;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))); 
            this.buttonSave.BackColor = System.Drawing.Color.White;
            this.buttonSave.Enabled = false;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSave.Location = new System.Drawing.Point(516, 1);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(118, 21);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Save ";
            this.buttonSave.Visible = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonDeactivateScene
            // 
            this.buttonDeactivateScene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))); 
            this.buttonDeactivateScene.BackColor = System.Drawing.Color.White;
            this.buttonDeactivateScene.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDeactivateScene.Location = new System.Drawing.Point(385, 1);
            this.buttonDeactivateScene.Name = "buttonDeactivateScene";
            this.buttonDeactivateScene.Size = new System.Drawing.Size(118, 21);
            this.buttonDeactivateScene.TabIndex = 7;
            this.buttonDeactivateScene.Text = "Deactivate Scene";
            this.buttonDeactivateScene.Click += new System.EventHandler(this.buttonDeactiveScene_Click);
            // 
            // buttonAddRoom
            // 
            this.buttonAddRoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))); 
            this.buttonAddRoom.BackColor = System.Drawing.Color.White;
            this.buttonAddRoom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAddRoom.Location = new System.Drawing.Point(166, 1);
            this.buttonAddRoom.Name = "buttonAddRoom";
            this.buttonAddRoom.Size = new System.Drawing.Size(75, 21);
            this.buttonAddRoom.TabIndex = 5;
            this.buttonAddRoom.Text = "Add Room";
            this.buttonAddRoom.Click += new System.EventHandler(this.buttonAddRoom_Click);
            // 
            // buttonActivateScene
            // 
            this.buttonActivateScene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))); 
            this.buttonActivateScene.BackColor = System.Drawing.Color.White;
            this.buttonActivateScene.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonActivateScene.Location = new System.Drawing.Point(254, 1);
            this.buttonActivateScene.Name = "buttonActivateScene";
            this.buttonActivateScene.Size = new System.Drawing.Size(118, 21);
            this.buttonActivateScene.TabIndex = 6;
            this.buttonActivateScene.Text = "Activate Scene";
            this.buttonActivateScene.Click += new System.EventHandler(this.buttonActivateScene_Click);
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Controls.Add(this.label1);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 46);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(800, 602);
            this.panelContainer.TabIndex = 20;
            this.panelContainer.Click += new System.EventHandler(this.panelContainer_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 562);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(800, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "Note:  Discrete volume settings are only applicable to sources that support disc" +
                               "rete volumes.  If Selections are linked between rooms any room that is part of" +
                               " the scene but can not select the source will be issued a Room Off command.\n" +
                               "Linking volumes of different device types may result in undesired behavior.";
            // 
            // ViewControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.m_subHeader);
            this.Controls.Add(this.gradientPanel1);
            this.Name = "ViewControl";
            this.Size = new System.Drawing.Size(800, 648);
            this.Load += new System.EventHandler(this.ViewControl_Load);
            this.SizeChanged += new System.EventHandler(this.ViewControl_SizeChanged);
            this.m_subHeader.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Mirrors the selection into the header text and button states; the Save button is only
        /// ever disabled here, and enabling it is left to the edit paths.
        /// </summary>
        private void Namedisp()
        {
            if (m_selectedItem != null)
            {
                m_subHeader.Text =m_selectedItem.Text;

                buttonAddRoom.Enabled = true;
                buttonActivateScene.Enabled = true;  
                buttonDeactivateScene.Enabled = true;
            }
            else {
                m_subHeader.Text = "";
 
                buttonAddRoom.Enabled = false;
                buttonActivateScene.Enabled = false;    
                buttonDeactivateScene.Enabled = false;
        
                buttonSave.Enabled = false;
            }      
        }    

        /// <summary>
        /// With a non-null item, pending edits of the old scene are sent first, then the method
        /// returns early for SceneID 0 or for the scene already shown, so reselecting a scene does
        /// not rebuild it. A null item skips straight to rebuilding the current scene, which
        /// OnFirstNavSelectionChanged relies on.
        /// </summary>
        public void OnNavSelectionChanged(Object item)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NavSelectionChangedHandler(OnNavSelectionChanged), new Object[] {item});
                return;
            }

            if (item != null)
            {
                if (m_save == true)
                   SaveScene();

                buttonSave.Enabled = false;
                // The item must be a NavListItem; any other type leaves m_selectedItem null and
                // the SceneID check throws.
                m_selectedItem = item as NavigationControl.NavListItem;
                if(m_selectedItem.SceneID == 0)
                    return;
                if (m_selectedItem.SceneID == m_CurrSceneID)
                    return;
                    
                // Saving stays blocked from here until EnableSaveData after the rebuild, so
                // filling the controls does not trigger writes.
                DisableSaveData();
                m_CurrSceneID = m_selectedItem.SceneID; 
                m_CurrSceneName = m_selectedItem.Text;
                Namedisp();
            }

            // Old room controls are removed from the panel and disposed before the new scene's
            // controls are created.
            foreach (RoomVolumeInfo r in m_RoomList)
            {
                panelContainer.Controls.Remove(r.RoomVolume);
                r.RoomVolume.Dispose();
            }
            m_RoomList.Clear();

            PopulateViewControls(m_CurrSceneID);

            EnableSaveData();
            m_save = false;

            // Queries the agent so the Activate and Deactivate buttons match the newly shown
            // scene.
            ActivateFeedbackStatus = m_agent.SceneIsActivated(m_CurrSceneID);
        }

        /// <summary>
        /// Keeps the two buttons mutually exclusive: an active scene enables only Deactivate, an
        /// inactive one only Activate; values set before Load are dropped.
        /// </summary>
        bool ActivateFeedbackStatus
        {
            set
            {
                if (m_IsLoaded)
                {
                    buttonActivateScene.Enabled = !value;  
                    buttonDeactivateScene.Enabled =value;
                    if (m_SceneControl != null)
                        m_SceneControl.IsActive = value;
                }
            }
        }

        /// <summary>
        /// Opens a room picker, removes rooms the user unchecked, and adds a control for each newly
        /// checked room, sending the scene to the agent after each change.
        /// </summary>
        private void buttonAddRoom_Click(object sender, System.EventArgs e)
        {
            string error;
            if (m_selectedItem != null)
            {
                BrowseSystemItemsForm addRooms = new BrowseSystemItemsForm();
                addRooms.Description = "Check the rooms you would like in the scene.";
                
                addRooms.DeviceTypes = new string[]{ "roomdevice.c4i"};

                // Pre-checking happens only when rooms are already listed; with an empty list the
                // dialog opens with nothing checked.
                if (m_RoomList.Count > 0)
                {
                    if (m_CurrSceneID > 0)
                        AddRemoveScene = m_agent.FireGetScene(m_CurrSceneID);

                    ArrayList arrRoomID = new ArrayList() ;


                    if (AddRemoveScene != null)
                    {
                        System.Xml.XmlDocument returnDoc = new System.Xml.XmlDocument();
                        returnDoc.XmlResolver = null;
                        returnDoc.LoadXml(AddRemoveScene);

                        if (returnDoc != null)
                        {
                            System.Xml.XmlNode list = returnDoc.SelectSingleNode("//rooms");
                            if (list != null)
                            {
                                foreach (System.Xml.XmlNode roomNode in list.ChildNodes)
                                {
                                    // Each child of the rooms element is expected to carry a
                                    // numeric deviceid; IDs the item manager does not know are
                                    // skipped.
                                    int roomId = Convert.ToInt32(roomNode.SelectSingleNode("deviceid").InnerText);
                                    SystemItem systemItem = C4System.Instance.ItemManager.ItemFromID(roomId);
                                    if (systemItem != null)
                                    {
                                        arrRoomID.Add(systemItem);
                                    }
                                }
                            }
                        }
                    }

                    addRooms.CheckedItems = arrRoomID;
                    
                }

                    
                if (addRooms.ShowDialog() == DialogResult.OK)
                {
                    // Starts from a copy of all current rooms and drops every one still checked,
                    // leaving those the user unchecked; with current rooms 5, 8 and 9 and checked
                    // rooms 8, 9 and 12, only room 5 is left to remove.
                    ArrayList ReferenceRoomArray = new ArrayList(m_RoomList);

                    if (m_RoomList.Count != 0)
                    {
                        foreach (SystemItem r in addRooms.CheckedItems)
                        {
                            foreach (RoomVolumeInfo rr in m_RoomList)
                            {
                                if (rr.DeviceID == r.ID)
                                    ReferenceRoomArray.Remove(rr);
                            }
                        }
                    }

                    if (ReferenceRoomArray.Count != 0)
                    {
                        foreach (RoomVolumeInfo rr in ReferenceRoomArray)
                        {
                            // The loop walks the copy because OnRemoveRoomEvent removes entries
                            // from m_RoomList.
                            OnRemoveRoomEvent(rr, rr.DeviceID);
                        }
                        SaveScene();

                    }


                    // The flag below is set when the checked room is already in the list; only
                    // rooms with no match get a new control.
                    foreach (SystemItem r in addRooms.CheckedItems)
                    {

                        bool RoomIsUnique = false;
                        foreach (RoomVolumeInfo rr in m_RoomList)
                        {
                            if (rr.DeviceID == r.ID)
                            {
                                RoomIsUnique = true;
                                break;
                            }
                        }
                        if (RoomIsUnique == false)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            RoomVolumeInfo vInfo = new RoomVolumeInfo(r as Room);
                            Room room = r as Room;
                            if (room != null)
                            {                
                                RoomVolumeControl rvc = new RoomVolumeControl(this, vInfo.room);
                                rvc.RemoveRoomEvent += new RemoveRoomHandler(this.OnRemoveRoomEvent);
                                vInfo.RoomVolume = rvc;
                                m_RoomList.Add(vInfo);

                                // Re-sorts after each insertion so the list stays in room-name
                                // order.
                                GetSortedRoom((int)ViewControl.enuSortOrder.Name);
                            }
                            m_save = true;
                            buttonSave.Enabled = true;

                            // Each added room sends the whole scene XML to the agent again.
                            SaveScene();
                        }
                    }

                    // Puts every control in the list into the panel and lays them out.
                    AddControl(m_RoomList);
                    Cursor.Current = Cursors.Default;
                }
                addRooms.Dispose();
            }
            else
            {
                error = "Sorry no scene is selected";
                MessageBox.Show(this, error, "Create Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Lays out a grid with 5-pixel margins and gaps: the scene control sits at (5,5), then
        /// rooms flow left to right. The number of columns per row is the control width divided by
        /// 160 with integer division, and at least one. At width 800 that gives 5 columns, so the
        /// first row holds the scene control plus 4 rooms and later rows hold 5. At width 150 every
        /// room gets its own row. Each new row starts below the previous one by the height of the
        /// room that wraps, plus 5.
        /// </summary>
        private void RecalculatePositions()
        {
            int column = 0;
            int nextY = 5;
            int nextX = 5;

            if (m_SceneControl != null)
            {
                m_SceneControl.Location = new Point(nextX, nextY);
                nextX += m_SceneControl.Size.Width + 5;
                column++;
            }

            // Resets this control's scroll offset to the origin when its vertical scroll bar is
            // showing, before positions are assigned.
            if (this.VScroll)
            {
                Point pnt = new Point(0, 0);
                this.AutoScrollPosition = pnt;
            }

            foreach (RoomVolumeInfo vi in m_RoomList)
            {
                decimal maxColumn = Decimal.Round((decimal)(this.Size.Width / 160), 0);
                int endPoint = 0;
                if (maxColumn > 0)
                    endPoint = Convert.ToInt16(maxColumn) - 1;


                if (column > endPoint)
                {
                    nextX = 5;
                    nextY += vi.RoomVolume.Size.Height + 5;
                    column = 0;
                }

                    vi.RoomVolume.Location = new Point(nextX, nextY);
                    nextX += vi.RoomVolume.Size.Width + 5;
                    column++;
                
            }
        }

        /// <summary>
        /// Setting the flag also enables or disables the Save button to match.
        /// </summary>
        public bool SceneDirty
        {
            get
            { 
                return m_save;
            }
            set
            {
                m_save = value;
                buttonSave.Enabled = m_save;
            }
        }
        /// <summary>
        /// Sends the whole current scene as XML unless a rebuild is in progress, then disables the
        /// Save button; m_save is left for callers to clear.
        /// </summary>
        public void SaveScene()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ViewSceneSaveHandler(SaveScene));
                return;
            }

            if (m_bDisableSaveData == true)
                return;

            string SceneData = CurrentSceneToXml();

            m_agent.FireModifyScene(m_CurrSceneID, SceneData);

            buttonSave.Enabled = false;
        }

        /// <summary>
        /// Pending edits are sent before the activate request; the message box follows the request,
        /// not any reply from the agent.
        /// </summary>
        private void buttonActivateScene_Click(object sender, System.EventArgs e)
        {
            if (m_save == true)
                SaveScene();

            if (m_selectedItem != null)
            {
                m_agent.FireActivateScene(m_CurrSceneID);

                string inactive = "The '" + m_CurrSceneName + "' scene is active";
                MessageBox.Show(this, inactive, "Activate Media Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string notify = "Please select a scene first!";
                MessageBox.Show(this, notify, "Select Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
 
        }

        /// <summary>
        /// Same flow as activation: pending edits are sent first, then the deactivate request and a
        /// message.
        /// </summary>
        private void buttonDeactiveScene_Click(object sender, System.EventArgs e)
        {
            if (m_save == true)
                SaveScene();

            if (m_selectedItem != null)
            {
                m_agent.FireDeactivateScene(m_CurrSceneID);

                string inactive = "The '" + m_CurrSceneName + "' scene is inactive";
                MessageBox.Show(this, inactive, "Deactivate Media Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                                string notify = "Please select a scene first!";
                MessageBox.Show(this, notify, "Select Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// DisableSaveData and EnableSaveData bracket the scene rebuild in OnNavSelectionChanged.
        /// </summary>
        private void DisableSaveData()
        {
            m_bDisableSaveData = true;
        }

        private void EnableSaveData()
        {
            m_bDisableSaveData = false;
        }

        /// <summary>
        /// SaveScene disables the button but leaves m_save set; this handler clears both.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            SaveScene();
            buttonSave.Enabled = m_save = false;
        }

        /// <summary>
        /// Builds the scene XML by string concatenation; only the name is escaped, so "A &amp; B"
        /// becomes "A &amp;amp; B". A scene with no rooms gives
        /// &lt;scene&gt;&lt;name&gt;X&lt;/name&gt;&lt;sceneid&gt;3&lt;/sceneid&gt;&lt;rooms&gt;&lt;/rooms&gt;&lt;/scene&gt;.
        /// </summary>
        public string CurrentSceneToXml()
        {
            string SceneData = "<scene>";
            SceneData+="<name>"+System.Security.SecurityElement.Escape(m_CurrSceneName)+"</name>";
            SceneData+= "<sceneid>"+m_CurrSceneID+"</sceneid>";
            
            SceneData += "<rooms>";
            foreach (RoomVolumeInfo vInfo in m_RoomList)
            {
                SceneData += vInfo.ToString();
            }
            SceneData += "</rooms>";

            SceneData += "</scene>";

            return SceneData;

        }

        /// <summary>
        /// Finds the first entry whose DeviceID matches (the item argument is not used), removes it
        /// and its control from the panel, then saves and redoes the layout. The break is required
        /// because changing the ArrayList inside foreach makes the next iteration throw. The
        /// removed control is not disposed here.
        /// </summary>
        void OnRemoveRoomEvent(Object item, int deviceID)
        {
            foreach (RoomVolumeInfo r in m_RoomList)
            {
                if (r.DeviceID == deviceID)
                {
                    m_RoomList.Remove(r);
                    panelContainer.Controls.Remove(r.RoomVolume);

                    m_save = true;
                    SaveScene();
                    RecalculatePositions();
                    Refresh();
                    break;
                }
            }
        }

        /// <summary>
        /// Takes the room controls off the panel and clears the selection; the m_RoomList entries
        /// remain until the next rebuild, and the agent's first-select scene ID is reset to 0.
        /// </summary>
        public void ListEmpty()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NavListEmptyHandler(ListEmpty));
                return;
            }

            foreach (RoomVolumeInfo r in m_RoomList)
            {
                panelContainer.Controls.Remove(r.RoomVolume);
            }
               

            m_selectedItem = null;
            m_agent.m_CurrSceneIDFirstSelect = 0;
            Namedisp();
        }

        /// <summary>
        /// Ensures the scene control exists and is placed, then fetches the scene XML. An empty
        /// string leaves the room list empty. Otherwise each child of the rooms element must
        /// contain deviceid, volumeLevel and the five flag elements, and any nonzero flag checks
        /// its box.
        /// </summary>
        public void PopulateViewControls(int SceneID)
        {
            if (m_SceneControl == null)
                m_SceneControl = new ScenePropertiesControl(this, m_agent);

            RecalculatePositions();
            panelContainer.Controls.Add(m_SceneControl);
            UpdateSceneControl();

            string SceneData = m_agent.FireGetScene(SceneID);

            if (SceneData.Length > 0)
            {
                System.Xml.XmlDocument returnDoc = new System.Xml.XmlDocument();
                returnDoc.XmlResolver = null;
                returnDoc.LoadXml(SceneData);

                System.Xml.XmlNode list = returnDoc.SelectSingleNode("//rooms");
                if (list != null)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    foreach (System.Xml.XmlNode deviceNode in list.ChildNodes)
                    {
                        int deviceId = Convert.ToInt32(deviceNode.SelectSingleNode("deviceid").InnerText);
                        // Rooms the item manager cannot find are skipped, so they disappear from
                        // the scene at the next save.
                        Room room = C4System.Instance.ItemManager.RoomFromID(deviceId);
                        if (room != null)
                        {
                            RoomVolumeInfo vInfoNew = new RoomVolumeInfo(room);

                            RoomVolumeControl rvcnew = new RoomVolumeControl(this, vInfoNew.room);
                            rvcnew.RemoveRoomEvent += new RemoveRoomHandler(this.OnRemoveRoomEvent);
                            
                            // NumericUpDown throws ArgumentOutOfRangeException for a value outside
                            // its Minimum to Maximum range.
                            rvcnew.numericUpDownVolume.Value =  Convert.ToInt32(deviceNode.SelectSingleNode("volumeLevel").InnerText);

                            int SelectionIsLinked = Convert.ToInt32(deviceNode.SelectSingleNode("selectionsLinked").InnerText);
                            if (SelectionIsLinked == 0)
                                rvcnew.checkBoxLinkSelections.Checked = false;
                            else
                            {
                                rvcnew.checkBoxLinkSelections.Checked = true;
                                
                            }


                            int VolumeIsLinked = Convert.ToInt32(deviceNode.SelectSingleNode("volumeLinked").InnerText);
                            if (VolumeIsLinked == 0)
                                rvcnew.checkBoxLinkVolume.Checked = false;
                            else
                            {
                                rvcnew.checkBoxLinkVolume.Checked = true;    
                            }

                            int MuteIsLinked = Convert.ToInt32(deviceNode.SelectSingleNode("muteLinked").InnerText);
                            if (MuteIsLinked == 0)
                                rvcnew.checkBoxLinkMute.Checked = false;
                            else
                                rvcnew.checkBoxLinkMute.Checked = true;

                            int RoomOffIslinked = Convert.ToInt32(deviceNode.SelectSingleNode("roomOffLinked").InnerText);
                            if (RoomOffIslinked == 0)
                                rvcnew.checkBoxLinkRoomOff.Checked = false;
                            else
                                rvcnew.checkBoxLinkRoomOff.Checked = true;

                            int setInitialVolume = Convert.ToInt32(deviceNode.SelectSingleNode("setInitialVolume").InnerText);
                            if (setInitialVolume == 0)
                                rvcnew.checkBoxInitialVolume.Checked = false;
                            else
                                rvcnew.checkBoxInitialVolume.Checked = true;


                            // Runs after the flags are set, so the room control sees the loaded
                            // settings.
                            rvcnew.PopulateControls();
                            vInfoNew.RoomVolume = rvcnew;
                            // Uses the scene control's current discrete-volume flag, which
                            // UpdateSceneControl set before the fetch.
                            vInfoNew.InitialVolumeEnabled = !m_SceneControl.HasDiscreteVolume;
                            m_RoomList.Add(vInfoNew);

                            // Sorting after each insertion keeps the list in room-name order while
                            // it grows.
                            GetSortedRoom((int)ViewControl.enuSortOrder.Name);
                        }
                    }
                    AddControl(m_RoomList);
                }
                Cursor.Current = Cursors.Default;
            }



        }

        /// <summary>
        /// Hides the panel while the controls are added one at a time, redoing the layout and
        /// repaint after each, and shows it again at the end.
        /// </summary>
        private void AddControl(ArrayList RoomArray)
        {
            panelContainer.Visible = false;

            foreach (RoomVolumeInfo vInfo in RoomArray)
            {
                panelContainer.Controls.Add(vInfo.RoomVolume);
                RecalculatePositions();
                Refresh();

            }
            panelContainer.Visible = true;
        }

        /// <summary>
        /// Sorts m_RoomList in place by the given code and returns one line per room (name, tab,
        /// control text); the callers in this file discard the returned text.
        /// </summary>
        public string GetSortedRoom(int xlngSortOrder)
        {
            m_RoomList.Sort(new CMySort(xlngSortOrder));
            return GetRoomData(m_RoomList);
        }

        private string GetRoomData(ArrayList xArrRoom)
        {
            string xRoom = "";
            for (int xlngCtr = 0; xlngCtr < xArrRoom.Count; xlngCtr++)
            {
                xRoom = xRoom + ((RoomVolumeInfo)xArrRoom[xlngCtr]).room.ToString() + "\t" + ((RoomVolumeInfo)xArrRoom[xlngCtr]).RoomVolume + "\n";
            }
            return xRoom;
        }

        /// <summary>
        /// Fires for any removed system item; only an ID match with a listed room removes it, and
        /// that removal also sends the scene to the agent.
        /// </summary>
        void OnItemRemoved(SystemItem sitem)
        {

                    if (this.InvokeRequired)
                    {
                        this.Invoke(new ItemRemovedEventHandler(OnItemRemoved), new Object[] { sitem });
                        return;
                    }

                    foreach (RoomVolumeInfo x in m_RoomList)
                    {
                        if (x.room.ID == sitem.ID)
                        {
                            OnRemoveRoomEvent(sitem, sitem.ID);
                            break;
                        }
                    }
                    this.Invalidate();
        }

        private void ViewControl_SizeChanged(object sender, System.EventArgs e)
        {
            RecalculatePositions();
            Refresh();
        }
        /// <summary>
        /// Re-runs selection handling with the current item: a null item rebuilds the current
        /// scene, and the scene already shown returns right after the pending-save check.
        /// </summary>
        public void OnFirstNavSelectionChanged(bool IsFirstSelection)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OnFistDefaultSelection(OnFirstNavSelectionChanged), new Object[] { IsFirstSelection });
                return;
            }

            if (IsFirstSelection)
                OnNavSelectionChanged(m_selectedItem);
            IsFirstSelection = false;

        }

        /// <summary>
        /// Only names over MAX_NAME_LENGTH get a tooltip, and each call creates a new ToolTip.
        /// </summary>
        public void AddToolTip(String NameString, Quasario.Designer.Controls.GradientPanel NameGPanel)
        {
            ToolTip toolTip1 = new ToolTip();

            if (NameString.Length > MAX_NAME_LENGTH)
                toolTip1.SetToolTip(NameGPanel, NameString.ToString());
        }
        /// <summary>
        /// Refreshes the activation buttons and the scene control from the agent's current values.
        /// </summary>
        public void OnUpdateDisplay()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateDisplay(OnUpdateDisplay));
                return;
            }

            ActivateFeedbackStatus = m_agent.SceneIsActivated(m_CurrSceneID);
            UpdateSceneControl();
        }

        /// <summary>
        /// The flag is set first, so the ActivateFeedbackStatus assignment inside OnUpdateDisplay
        /// takes effect.
        /// </summary>
        private void ViewControl_Load(object sender, System.EventArgs e)
        {
            m_IsLoaded = true;
            OnUpdateDisplay();
        }

        public int CurrentSceneID
        {
            get{return m_CurrSceneID;}
        }

        /// <summary>
        /// Copies the agent's current-scene volume settings into the scene control, then enables or
        /// disables every room's initial-volume inputs to match.
        /// </summary>
        private void UpdateSceneControl()
        {
            if (m_SceneControl != null)
            {
                m_SceneControl.HasDiscreteVolume = m_agent.CurrentSceneIsDiscrete;
                m_SceneControl.InitialVolume = m_agent.CurrentSceneInitialVolume;
                m_SceneControl.CurrentVolume = m_agent.CurrentSceneCurrentVolume;

                foreach (RoomVolumeInfo vInfo in m_RoomList)
                    vInfo.InitialVolumeEnabled = !m_SceneControl.HasDiscreteVolume;
            }
        }

        /// <summary>
        /// Clicking empty panel space moves the focus to the panel.
        /// </summary>
        private void panelContainer_Click(object sender, System.EventArgs e)
        {
            panelContainer.Focus();
        }
    }
}
