/*
 * Shows the driver's master weekly schedule as a grid of entry controls, one column per weekday
 * and one row per entry slot, with a read-only name beside each row. The grid is built on Load,
 * which also hooks the driver's UpdateDisplay event; Dispose unhooks it. Double-clicking an entry
 * opens ScheduleEditDialog, and on OK the schedule's ApplyCopies receives the entry and the
 * ApplyTo choices. Restore Default and the 12/24-hour buttons change the schedule directly, after
 * which the entry controls are refreshed. OK calls CommitPendingChanges and Cancel calls
 * CancelPendingChanges before the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



using thermostatV2.cyvetro;



namespace thermostatV2
{
    //====================
    public partial class NewScheduleDialog : System.Windows.Forms.Form
    {
        //====================
        const int c_EntryGridStartX = 124;
        /// <summary>
        /// The column step per weekday and the row step per entry slot. Each row moves both the
        /// entry controls and the row name down by 70 pixels.
        /// </summary>
        const int c_EntryGridStartY = 48;
        const int c_EntryGridIntervalHorz = 80;
        const int c_EntryGridIntervalVert = 70;

        /// <summary>
        /// The row name starts 26 pixels below its row of entry controls (74 - 48).
        /// </summary>
        const int c_NameLabelStartX = 12;
        const int c_NameLabelStartY = 74;

        /// <summary>
        /// Only the X positions are fixed for the bottom buttons; Load sets their Y from the number
        /// of rows.
        /// </summary>
        const int c_ButtonOK_XLoc = 612;
        const int c_ButtonCancel_XLoc = 532;
        const int c_ButtonRestor_XLoc = 36;

        /// <summary>
        /// The dialog width is fixed, while Load works out the height.
        /// </summary>
        const int c_DialogHorzSize = 714;
        const int c_TimeDisplayPanel_XLoc = 272;

        //====================
        private Driver m_driver;

        //--------------------
        public NewScheduleDialog(Driver driver)
        {
            InitializeComponent();
            m_driver = driver;
        }

        //--------------------
        protected override void Dispose(bool disposing)
        {
            // Removes the handler that Load added. Without this, the driver would keep a reference
            // to the disposed form and keep calling into it. A new delegate for the same method
            // and target compares equal, so the removal works.
            m_driver.UpdateDisplay -= new UpdateDisplayHandler(UpdateScheduleControlDisplay);
            base.Dispose(disposing);
        }

        /// <summary>
        /// The positions set here for the buttons and panel are placeholders; Load moves them below
        /// the generated grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRestore = new System.Windows.Forms.Button();
            this.lb_Sunday = new System.Windows.Forms.Label();
            this.lb_Monday = new System.Windows.Forms.Label();
            this.lb_Tuesday = new System.Windows.Forms.Label();
            this.lb_Wednesday = new System.Windows.Forms.Label();
            this.lb_Thursday = new System.Windows.Forms.Label();
            this.lb_Friday = new System.Windows.Forms.Label();
            this.lb_Saturday = new System.Windows.Forms.Label();
            this.panel_TimeDisplay = new System.Windows.Forms.Panel();
            this.rb_12HourDisplay = new System.Windows.Forms.RadioButton();
            this.rb_24HourDisplay = new System.Windows.Forms.RadioButton();
            this.panel_TimeDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(c_ButtonOK_XLoc, 662);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "Ok";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            //
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(c_ButtonCancel_XLoc, 662);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = c_NameLabelStartX;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonRestore
            // 
            this.buttonRestore.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonRestore.Location = new System.Drawing.Point(c_ButtonRestor_XLoc, 662);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(104, 23);
            this.buttonRestore.TabIndex = 66;
            this.buttonRestore.Text = "Restore Default";
            this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // lb_Sunday
            // 
            this.lb_Sunday.AutoSize = true;
            this.lb_Sunday.Location = new System.Drawing.Point(139, 32);
            this.lb_Sunday.Name = "lb_Sunday";
            this.lb_Sunday.Size = new System.Drawing.Size(49, 13);
            this.lb_Sunday.TabIndex = 67;
            this.lb_Sunday.Text = "Sunday";
            // 
            // lb_Monday
            // 
            this.lb_Monday.AutoSize = true;
            this.lb_Monday.Location = new System.Drawing.Point(218, 32);
            this.lb_Monday.Name = "lb_Monday";
            this.lb_Monday.Size = new System.Drawing.Size(51, 13);
            this.lb_Monday.TabIndex = 68;
            this.lb_Monday.Text = "Monday";
            // 
            // lb_Tuesday
            // 
            this.lb_Tuesday.AutoSize = true;
            this.lb_Tuesday.Location = new System.Drawing.Point(295, 32);
            this.lb_Tuesday.Name = "lb_Tuesday";
            this.lb_Tuesday.Size = new System.Drawing.Size(55, 13);
            this.lb_Tuesday.TabIndex = 69;
            this.lb_Tuesday.Text = "Tuesday";
            // 
            // lb_Wednesday
            // 
            this.lb_Wednesday.AutoSize = true;
            this.lb_Wednesday.Location = new System.Drawing.Point(365, 32);
            this.lb_Wednesday.Name = "lb_Wednesday";
            this.lb_Wednesday.Size = new System.Drawing.Size(73, 13);
            this.lb_Wednesday.TabIndex = c_EntryGridIntervalVert;
            this.lb_Wednesday.Text = "Wednesday";
            // 
            // lb_Thursday
            // 
            this.lb_Thursday.AutoSize = true;
            this.lb_Thursday.Location = new System.Drawing.Point(454, 32);
            this.lb_Thursday.Name = "lb_Thursday";
            this.lb_Thursday.Size = new System.Drawing.Size(59, 13);
            this.lb_Thursday.TabIndex = 71;
            this.lb_Thursday.Text = "Thursday";
            // 
            // lb_Friday
            // 
            this.lb_Friday.AutoSize = true;
            this.lb_Friday.Location = new System.Drawing.Point(542, 32);
            this.lb_Friday.Name = "lb_Friday";
            this.lb_Friday.Size = new System.Drawing.Size(41, 13);
            this.lb_Friday.TabIndex = 72;
            this.lb_Friday.Text = "Friday";
            // 
            // lb_Saturday
            // 
            this.lb_Saturday.AutoSize = true;
            this.lb_Saturday.Location = new System.Drawing.Point(616, 32);
            this.lb_Saturday.Name = "lb_Saturday";
            this.lb_Saturday.Size = new System.Drawing.Size(57, 13);
            this.lb_Saturday.TabIndex = 73;
            this.lb_Saturday.Text = "Saturday";
            // 
            // panel_TimeDisplay
            // 
            this.panel_TimeDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_TimeDisplay.Controls.Add(this.rb_24HourDisplay);
            this.panel_TimeDisplay.Controls.Add(this.rb_12HourDisplay);
            this.panel_TimeDisplay.Location = new System.Drawing.Point(c_TimeDisplayPanel_XLoc, 640);
            this.panel_TimeDisplay.Name = "panel_TimeDisplay";
            this.panel_TimeDisplay.Size = new System.Drawing.Size(136, 45);
            this.panel_TimeDisplay.TabIndex = c_NameLabelStartY;
            // 
            // rb_12HourDisplay
            // 
            this.rb_12HourDisplay.AutoSize = true;
            this.rb_12HourDisplay.Location = new System.Drawing.Point(4, 4);
            this.rb_12HourDisplay.Name = "rb_12HourDisplay";
            this.rb_12HourDisplay.Size = new System.Drawing.Size(115, 17);
            this.rb_12HourDisplay.TabIndex = 0;
            this.rb_12HourDisplay.TabStop = true;
            this.rb_12HourDisplay.Text = "12 Hour Display";
            this.rb_12HourDisplay.UseVisualStyleBackColor = true;
            this.rb_12HourDisplay.Click += new System.EventHandler(this.rb_12HourDisplay_Click);
            // 
            // rb_24HourDisplay
            // 
            this.rb_24HourDisplay.AutoSize = true;
            this.rb_24HourDisplay.Location = new System.Drawing.Point(4, 23);
            this.rb_24HourDisplay.Name = "rb_24HourDisplay";
            this.rb_24HourDisplay.Size = new System.Drawing.Size(115, 17);
            this.rb_24HourDisplay.TabIndex = 1;
            this.rb_24HourDisplay.TabStop = true;
            this.rb_24HourDisplay.Text = "24 Hour Display";
            this.rb_24HourDisplay.UseVisualStyleBackColor = true;
            this.rb_24HourDisplay.Click += new System.EventHandler(this.rb_24HourDisplay_Click);
            // 
            // NewScheduleDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.ClientSize = new System.Drawing.Size(c_DialogHorzSize, 724);
            this.Controls.Add(this.panel_TimeDisplay);
            this.Controls.Add(this.lb_Saturday);
            this.Controls.Add(this.lb_Friday);
            this.Controls.Add(this.lb_Thursday);
            this.Controls.Add(this.lb_Wednesday);
            this.Controls.Add(this.lb_Tuesday);
            this.Controls.Add(this.lb_Monday);
            this.Controls.Add(this.lb_Sunday);
            this.Controls.Add(this.buttonRestore);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewScheduleDialog";
            this.Text = "Schedule";
            this.Load += new System.EventHandler(this.NewScheduleDialog_Load);
            this.panel_TimeDisplay.ResumeLayout(false);
            this.panel_TimeDisplay.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        //--------------------
        private Button buttonOK;
        private Button buttonCancel;

        //--------------------
        private WeeklySchedule m_Schedule;

        //--------------------
        private Button buttonRestore;
        private Label lb_Sunday;
        private Label lb_Monday;
        private Label lb_Tuesday;
        private Label lb_Wednesday;
        private Label lb_Thursday;
        private Label lb_Friday;
        private Label lb_Saturday;

        private Panel panel_TimeDisplay;
        private RadioButton rb_24HourDisplay;
        private RadioButton rb_12HourDisplay;

        //====================
        private void NewScheduleDialog_Load(object sender, EventArgs e)
        {
            // m_Schedule is set only here, so the button and radio handlers depend on Load having
            // run first.
            m_Schedule = m_driver.MasterSchedule;
            int NumLines = m_Schedule.EntriesPerDay;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewScheduleDialog));
            // Layout is suspended while 8 controls per row are added, so the form lays out once at
            // PerformLayout.
            this.SuspendLayout();

            // add the schedule entry grid
            int yPos = c_EntryGridStartY;
            int labelYPos = c_NameLabelStartY;
            for (int EntryIndex = 0; EntryIndex < NumLines; EntryIndex++)
            {
                int xPos = c_EntryGridStartX;

                // the 7 schedule blocks
                for (int DayIndex = 0; DayIndex < 7; DayIndex++)
                {
                    // DayIndex 0 to 6 is cast to DayOfWeek, which runs Sunday (0) to Saturday (6).
                    // This matches the left-to-right order of the weekday headers, e.g. column 3
                    // at X = 124 + 3*80 = 364 is Wednesday.
                    ScheduleEntryControl tempEntry = new ScheduleEntryControl(m_Schedule.GetEntry((DayOfWeek)DayIndex, EntryIndex));
                    tempEntry.Location = new Point(xPos, yPos);
                    // The name holds the day and then the row, e.g. "EntryControl3_1" for
                    // Wednesday, second row.
                    tempEntry.Name = "EntryControl" + DayIndex.ToString() + "_" + EntryIndex.ToString();
                    tempEntry.DoubleClick += new EventHandler(this.ScheduleEntry_DoubleClick);
                    // There are two ways to start an edit: the control's own DoubleClick, and its
                    // DoubleBubbleEvent, which passes the ScheduleEntry directly.
                    tempEntry.DoubleBubbleEvent += new ScheduleEntryControl.DoubleBubbleDelegate(this.DoubleClickHandle);
                    this.Controls.Add(tempEntry);
                    xPos += c_EntryGridIntervalHorz;
                }

                // and the label
                TextBox label = new TextBox();
                label.BackColor = System.Drawing.SystemColors.Control;
                label.BorderStyle = System.Windows.Forms.BorderStyle.None;
                label.Location = new Point(c_NameLabelStartX, labelYPos);
                label.Name = "EntryLabel_" + EntryIndex.ToString();
                label.Size = new Size(100, 20);
                label.Text = m_Schedule.GetEntryLabel(EntryIndex);
                label.TextAlign = HorizontalAlignment.Right;
                label.ReadOnly = true;
                this.Controls.Add(label);

                yPos += c_EntryGridIntervalVert;
                labelYPos += c_EntryGridIntervalVert;
            }

            // adjust bottom controls
            this.buttonOK.Location = new Point(c_ButtonOK_XLoc, labelYPos);
            this.buttonCancel.Location = new Point(c_ButtonCancel_XLoc, labelYPos);
            this.buttonRestore.Location = new Point(c_ButtonRestor_XLoc, labelYPos);
            this.panel_TimeDisplay.Location = new Point(c_TimeDisplayPanel_XLoc, labelYPos);
            // One more interval of margin, giving a client height of 424 in the 4-row case.
            labelYPos += c_EntryGridIntervalVert;

            // size the dialog
            this.ClientSize = new Size(c_DialogHorzSize, labelYPos);

            this.ResumeLayout(false);
            this.PerformLayout();

            // If TimeMode matches neither value, neither radio button starts checked.
            rb_12HourDisplay.Checked = m_Schedule.TimeMode == TimeDisplay.ModeType.DISP_12;
            rb_24HourDisplay.Checked = m_Schedule.TimeMode == TimeDisplay.ModeType.DISP_24;

            // The handler is added last, so a driver update can reach the controls only after they
            // exist.
            m_driver.UpdateDisplay += new UpdateDisplayHandler(this.UpdateScheduleControlDisplay);
        }

        //--------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_Schedule.CommitPendingChanges();
            Close();
        }

        //--------------------
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_Schedule.CancelPendingChanges();
            Close();
        }

        //--------------------
        private void buttonRestore_Click(object sender, System.EventArgs e)
        {
            m_Schedule.SetToDefault();
            UpdateAllEntryControls(false);
        }

        //--------------------
        public void DoubleClickHandle(ScheduleEntry TargetEntry)
        {
            // Every control is refreshed, not only the one edited, because ApplyCopies may change
            // other entries too.
            EditEntry(TargetEntry);
            UpdateAllEntryControls(false);
        }

        //--------------------
        private void ScheduleEntry_DoubleClick(object sender, EventArgs e)
        {
            // Only ScheduleEntryControls are wired to this handler, so the cast is expected to
            // succeed.
            ScheduleEntryControl EntryControl = sender as ScheduleEntryControl;
            EditEntry(EntryControl.Entry);
            UpdateAllEntryControls(false);
        }

        //--------------------
        private void EditEntry(ScheduleEntry TargetEntry)
        {
            // The edit dialog fills in ApplyTo. Only an OK result passes it to ApplyCopies; any
            // other result leaves the schedule unchanged here.
            ApplyTo ApplyEntryTo = new ApplyTo();

            Form EditForm = new ScheduleEditDialog(TargetEntry, ApplyEntryTo);
            DialogResult ShowDialog = EditForm.ShowDialog(this);

            switch (ShowDialog)
            {
                case DialogResult.OK:
                    m_Schedule.ApplyCopies(TargetEntry, ApplyEntryTo);
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }

        //--------------------
        private void UpdateAllEntryControls()
        {
            // Time-mode changes and driver updates call this overload with true, while edits and
            // Restore pass false.
            UpdateAllEntryControls(true);
        }

        //--------------------
        private void UpdateAllEntryControls(bool ForceControlSync)
        {
            // Only ScheduleEntryControls are refreshed; labels, buttons and the panel are skipped
            // by the cast.
            foreach (object Control in this.Controls)
            {
                ScheduleEntryControl EntryControl = Control as ScheduleEntryControl;
                if (EntryControl != null)
                {
                    EntryControl.UpdateControl(ForceControlSync);
                }
            }

            this.Invalidate();
        }

        //--------------------
        private void rb_12HourDisplay_Click(object sender, EventArgs e)
        {
            m_Schedule.TimeMode = TimeDisplay.ModeType.DISP_12;
            UpdateAllEntryControls();
        }

        //--------------------
        private void rb_24HourDisplay_Click(object sender, EventArgs e)
        {
            m_Schedule.TimeMode = TimeDisplay.ModeType.DISP_24;
            UpdateAllEntryControls();
        }

        //--------------------
        private void UpdateScheduleControlDisplay()
        {
            // UpdateDisplay may be raised on another thread. BeginInvoke queues this same method
            // on the UI thread without blocking, and there InvokeRequired is false, so the refresh
            // runs.
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new UpdateDisplayHandler(UpdateScheduleControlDisplay));
            }
            else
            {
                UpdateAllEntryControls();
            }
        }
    }
}
