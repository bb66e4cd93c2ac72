/*
 * Builds the driver's Commands panel. Each button handler reads its form controls, packs the
 * values into a DriverCommand named by one of Driver's constants, and passes the command's Data to
 * DataToDriver. The constructor fills a button list from the driver's m_ButtonsInfoArray and
 * records a column index for Output, Mode and Image Size. The selection handlers use those indexes
 * to copy a row into three combo boxes and to write combo box edits back to the selected rows. The
 * radio handlers keep the destination choices exclusive and enable only the inputs each display
 * mode reads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace quasario_touchscreen_c57
{
	public partial class CommandsControl : DriverControlBase
	{
        /// <summary>
        /// Placeholder for each row's Output cell until an output is chosen.
        /// </summary>
        private string m_NoElementString = "--- Please Select ---";

        /// <summary>
        /// Column indexes returned by Columns.Add in the constructor. The list handlers use them to
        /// address a row's sub-items, so they must match the order in which the constructor adds
        /// sub-items to each row.
        /// </summary>
        private int m_btnColumnIndex;
        private int m_btnModeIndex;
        private int m_btnOutputIndex;
        private int m_btnImageSizeIndex;
        /// <summary>
        /// Set while lvButtonColumn_SelectedIndexChanged copies a row into the combo boxes, so a
        /// selection change raised during that copy returns at once instead of running the copy
        /// again.
        /// </summary>
        private bool m_ignoreSelectionChangedEvent = false;

		#region Class Initialization
		/// <summary>
		/// Skips InitializeComponent and the list setup, so the column indexes stay at zero and the
		/// controls the handlers use are not prepared by this constructor.
		/// </summary>
		public CommandsControl():base()
		{
		}

        /// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="drv">parent driver</param>
        public CommandsControl(Driver drv):base(drv)
		{

			// This call is required by the Windows Form Designer.
			InitializeComponent();

            // initialize values
            teBacklight.Value = 0;
            teBacklightPr.Value = 0;
			teCustomDisplayTime.Value = 5;
			teCustomPhotoInterval.Value = 5;
            
            // Default texts let the Set Status and Show Message handlers pass their empty-text
            // check at once. The delays are set through Text, but the handlers later send their
            // Value.
            teStatusMessage.Text = "This is a status message.";
            teStatusDelay.Text = "6";

            teMessage.Text = "This is a message.";
            teMessageDelay.Text = "6";

            // Columns.Add(...).Index is the column index used later to address sub-items. Sub-items
            // added to a row must follow the column order: Output, Mode, Image Size.
            m_btnColumnIndex = lvButtonColumn.Columns.Add("Name").Index;
            // Each combo box starts on its first entry, which requires each to already hold at
            // least one item.
            cbOutput.SelectedIndex = 0;          
            cbScreenSaverMode.SelectedIndex = 0;
            cbCustomLayout.SelectedIndex = 0;
            m_btnOutputIndex = lvButtonColumn.Columns.Add("Output").Index;

            cbButtonID.Items.Clear();
            // With the driver shown, this list holds four entries, Button 1 to Button 4. The list
            // view therefore gets four rows, and cbButtonID gets <BID 0> to <BID 3>.
            ArrayList ButtonsArray = ((Driver)ParentDriver).m_ButtonsInfoArray;

            for (int Counter = 0; Counter < ButtonsArray.Count; Counter++)
            {
                ButtonSelectionInfo BtnInfo = (ButtonSelectionInfo)ButtonsArray[Counter];
                lvButtonColumn.Items.Add(new ListViewItem(BtnInfo.Name));
                // Rows after the first get their three cells here, before the Mode and Image Size
                // columns exist. A ListViewItem built from a name already holds that name as
                // sub-item 0, so these cells land at sub-items 1, 2 and 3. If the list view starts
                // with no columns, those positions match Output index 1, Mode index 2 and Image
                // Size index 3 once all columns are added.
                if (Counter > 0)
                    lvButtonColumn.Items[Counter].SubItems.AddRange(new string[] { m_NoElementString, "UP/DOWN", "SMALL" });
                // Each entry's position equals the counter, and bttnSetLED_Click sends
                // SelectedIndex rather than the text, so selecting <BID 2> sends BUTTON_ID 2.
                cbButtonID.Items.Add("<BID " + Counter + ">");
           }

			// Throws if the loop added no entries, that is, when the driver's button list is
			// empty.
			cbButtonID.SelectedIndex = 0;

            // The first row receives its Output, Mode and Image Size cells here; the other rows
            // received theirs in the loop above. This needs at least one entry in the driver's
            // button list.
            lvButtonColumn.Items[0].SubItems.Add(m_NoElementString);

            // Mode and Image Size columns are added only after every row already holds its cells.
            // The indexes recorded here still line up with sub-items 2 and 3.
            m_btnModeIndex = lvButtonColumn.Columns.Add("Mode").Index;
            lvButtonColumn.Items[0].SubItems.Add("UP/DOWN");
            m_btnImageSizeIndex = lvButtonColumn.Columns.Add("Image Size").Index;
            lvButtonColumn.Items[0].SubItems.Add("SMALL");
            
            // No row is selected yet, so if the TextChanged handlers run here they find no
            // selection and change nothing.
            cbImageSize.SelectedIndex = 0;
            cbButtonMode.SelectedIndex = 0;

        }
		#endregion
        #region Settings Menu
        
        /// <summary>
        /// Each Settings handler builds its command from a single control and sends it at once,
        /// with no check on the value.
        /// </summary>
        private void bttnSetPlayClick_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.PlayClickString);
            DataToDriver(cmd.Data);
        }

        private void bttnSetBacklight_Click(object sender, EventArgs e)
        {
            // Sends teBacklight.Value as is. The driver's BacklightLevel setter, by contrast,
            // scales a percent to 0-255 through PercentToByte before sending, and this path
            // applies no such scaling.
            DriverCommand cmd = new DriverCommand(Driver.BacklightLevelString);
            cmd.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", teBacklight.Value.ToString());
            DataToDriver(cmd.Data);
        }

        private void bttnSetBacklightPr_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.BacklightPresetLevelString);
            cmd.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", teBacklightPr.Value.ToString());
            DataToDriver(cmd.Data);
        }

        private void bttnScreenSaver_Click(object sender, EventArgs e)
        {
            // The mode goes out as the combo box's displayed text, so the item text itself is what
            // the device receives as MODE.
            DriverCommand cmd = new DriverCommand(Driver.ScreenSaverModeString);
            cmd.AddStaticParameter(Driver.c_ModeParamString, "STRING", cbScreenSaverMode.Text);
            DataToDriver(cmd.Data);
        }

        #endregion

        #region Display Menu
        private void bttnCustomDisplayMedia_Click(object sender, EventArgs e)
        {
            // An empty output box makes this handler, and each Display handler below, return
            // silently. The message handlers show a dialog instead.
            if (teCustomMedia.Text == String.Empty)
                return;
            DriverCommand cmd = new DriverCommand(Driver.CustomDisplayMediaString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            // The layout choice goes out under MODE, typed BOOL, taken from the combo box text
            // rather than a checked value.
            cmd.AddStaticParameter(Driver.c_ModeParamString, "BOOL", cbCustomLayout.Text);
            DataToDriver(cmd.Data);
        }

        private void bttnCustomDisplayTime_Click(object sender, EventArgs e)
        {
            if (teCustomMedia.Text == String.Empty || teCustomDisplayTime.Text == String.Empty)
                return;
            DriverCommand cmd;
            // Time display reuses CUSTOM_DISPLAY_MEDIA with MODE set to TIME rather than using the
            // separate CustomDisplayTimeString constant. Date, temperature and photo follow the
            // same pattern with DATE, ROOMTEMP and PHOTO.
            cmd = new DriverCommand(Driver.CustomDisplayMediaString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            cmd.AddStaticParameter(Driver.c_ModeParamString, "STRING", "TIME");
            cmd.AddStaticParameter(Driver.c_TimeParamString, "INTEGER", teCustomDisplayTime.Value.ToString());
            DataToDriver(cmd.Data);
        }

        private void bttnCustomDisplayDate_Click(object sender, EventArgs e)
        {
            if (teCustomMedia.Text == String.Empty)
                return;
            DriverCommand cmd;
            cmd = new DriverCommand(Driver.CustomDisplayMediaString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            cmd.AddStaticParameter(Driver.c_ModeParamString, "STRING", "DATE");
            DataToDriver(cmd.Data);
        }

        private void bttnCustomDisplayTemp_Click(object sender, EventArgs e)
        {
            if (teCustomMedia.Text == String.Empty)
                return;
            DriverCommand cmd = new DriverCommand(Driver.CustomDisplayMediaString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            cmd.AddStaticParameter(Driver.c_ModeParamString, "STRING", "ROOMTEMP");
            DataToDriver(cmd.Data);
        }

        private void bttnCustomDisplayPhoto_Click(object sender, EventArgs e)
        {
            // All three boxes must be non-empty because photo mode is set up by three commands,
            // and every one of them needs the output value.
            if (teCustomMedia.Text == String.Empty || teCustomDisplayTime.Text == String.Empty || teCustomPhotoInterval.Text == String.Empty)
                return;
            DriverCommand cmd;
            cmd = new DriverCommand(Driver.CustomDisplayMediaString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            cmd.AddStaticParameter(Driver.c_ModeParamString, "STRING", "PHOTO");
            cmd.AddStaticParameter(Driver.c_TimeParamString, "INTEGER", teCustomDisplayTime.Value.ToString());
            // Three commands go out in order: the PHOTO media command with its TIME, then the
            // shuffle flag, then the interval. An exception after this first DataToDriver call
            // leaves the earlier command already sent.
            DataToDriver(cmd.Data);

            cmd = new DriverCommand(Driver.CustomPhotoShuffleString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            cmd.AddStaticParameter(Driver.c_ModeParamString, "BOOL", cbPhotoShuffle.Value.ToString());
            DataToDriver(cmd.Data);

            cmd = new DriverCommand(Driver.CustomPhotoIntervalString);
            cmd.AddStaticParameter(Driver.c_OutputParamString, "INTEGER", teCustomMedia.Value.ToString());
            // The interval travels under the MODE parameter name typed INTEGER, not under TIME.
            cmd.AddStaticParameter(Driver.c_ModeParamString, "INTEGER", teCustomPhotoInterval.Value.ToString());
            DataToDriver(cmd.Data);
        }

        #endregion

        #region Behavior Menu
        /// <summary>
        /// This handler sends the speaker click state from cbClick. Button animation is sent by the
        /// next handler, from cbButtonAnimation.
        /// </summary>
        private void bttnAnimation_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.SpeakerClickStateString);
            cmd.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", cbClick.Value.ToString());
            DataToDriver(cmd.Data);
        }

        private void bttnButtonAnimation_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.ButtonAnimationClickStateString);
            cmd.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", cbButtonAnimation.Value.ToString());
            DataToDriver(cmd.Data);
        }


        private void bttnSetLED_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.LEDStateString);
            // The ID is the combo box position, so the item order must stay in step with the
            // constructor's loop over the driver's button list.
            cmd.AddStaticParameter(Driver.c_ParamButtonIDStr, "INTEGER", cbButtonID.SelectedIndex.ToString());
            cmd.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", cbLEDState.Text);
            DataToDriver(cmd.Data);
        }
        #endregion

        #region User Interface
        private void bttnHideMessage_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.HidePopupString);
            DataToDriver(cmd.Data);
        }

        private void bttnShowMessage_Click(object sender, EventArgs e)
        {
            // Only an empty message stops the send, with a dialog. The delay, OK flag, image file
            // name and size are sent as they are, so IMGURL and SIZE go out on every popup even
            // when no image is named.
            string msg = teMessage.Text;
            if (msg == String.Empty)
            {
                MessageBox.Show("Please specify a message", "Incomplete Settings");
                return;
            }
            DriverCommand cmd = new DriverCommand(Driver.ShowPopupString);
            cmd.AddStaticParameter(Driver.c_MessageParamString, "STRING", msg);
            cmd.AddStaticParameter(Driver.c_DelayParamString, "INTEGER", teMessageDelay.Value.ToString());
            cmd.AddStaticParameter(Driver.c_OKButtonString, "BOOL", cbOKButton.Value.ToString());
            cmd.AddStaticParameter(Driver.c_ImageParamString, "STRING", teImageFilename.Text);
            cmd.AddStaticParameter(Driver.c_ImageSizeString, "STRING", cbImageSize.Text);
            DataToDriver(cmd.Data);
        }

        private void bttnClearMessage_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.ClearStatusMessageString);
            DataToDriver(cmd.Data);
        }
        
        private void bttnSetMessage_Click(object sender, EventArgs e)
        {
            // Same empty-message check as the popup handler, but only the message and its delay
            // are sent.
            string msg = teStatusMessage.Text;
            if (msg == String.Empty)
            {
                MessageBox.Show("Please specify a message", "Incomplete Settings");
                return;
            }
            DriverCommand cmd = new DriverCommand(Driver.SetStatusMessageString);
            cmd.AddStaticParameter(Driver.c_MessageParamString, "STRING", msg);
            cmd.AddStaticParameter(Driver.c_DelayParamString, "INTEGER", teStatusDelay.Value.ToString());
            DataToDriver(cmd.Data);
        }

        private void lvButtonColumn_SelectedIndexChanged(object sender, EventArgs e)	
        {
            // Nothing is copied when no row is selected. With several rows selected, only the
            // first one fills the combo boxes.
            if (lvButtonColumn.SelectedItems != null && lvButtonColumn.SelectedItems .Count > 0)
            {
                if (m_ignoreSelectionChangedEvent)
                {
                    return;
                }
                // The flag is raised before the three assignments because each one can raise combo
                // box change events, and their handlers write back into the selected rows.
                m_ignoreSelectionChangedEvent = true;
                cbOutput.SelectedItem = lvButtonColumn.SelectedItems[0].SubItems[m_btnOutputIndex].Text;
                cbButtonMode.SelectedItem = lvButtonColumn.SelectedItems[0].SubItems[m_btnModeIndex].Text;
                cbImageSize.SelectedItem = lvButtonColumn.SelectedItems[0].SubItems[m_btnImageSizeIndex].Text;
                m_ignoreSelectionChangedEvent = false;
            }
        }

        private void cbButtonMode_TextChanged(object sender, EventArgs e)
        {
            // Copies the Mode combo box text into the Mode cell of every selected row, so one
            // choice applies to several buttons at once. For example, with Button 2 and Button 4
            // selected, picking a mode writes it to sub-item 2 of both rows.
            if (lvButtonColumn.SelectedItems != null && lvButtonColumn.SelectedItems.Count > 0)
            {
                int Count = lvButtonColumn.SelectedItems.Count;

                if (Count > 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        lvButtonColumn.SelectedItems[i].SubItems[m_btnModeIndex].Text = cbButtonMode.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the Mode handler, writing cbOutput's text into the Output cell of each
        /// selected row.
        /// </summary>
        private void cbButtonOutput_TextChanged(object sender, EventArgs e)
        {
            if (lvButtonColumn.SelectedItems != null && lvButtonColumn.SelectedItems.Count > 0)
            {
                int Count = lvButtonColumn.SelectedItems.Count;

                if (Count > 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        lvButtonColumn.SelectedItems[i].SubItems[m_btnOutputIndex].Text = cbOutput.Text;
                    }
                }
            }    
        }  
      
        /// <summary>
        /// Same pattern again, for the Image Size cell and cbImageSize's text.
        /// </summary>
        private void cbImageSize_TextChanged(object sender, EventArgs e)
        {

            if (lvButtonColumn.SelectedItems != null && lvButtonColumn.SelectedItems.Count > 0)
            {
                int Count = lvButtonColumn.SelectedItems.Count;

                if (Count > 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        lvButtonColumn.SelectedItems[i].SubItems[m_btnImageSizeIndex].Text = cbImageSize.Text;
                    }
                }
            }
        }
        #endregion

        #region Variable Toggle

        /// <summary>
        /// Checked states are set by hand in each handler so that the three media choices, On
        /// Screen, Status and Message act as one exclusive set. Each media handler also checks
        /// rbOnScreen.
        /// </summary>
        private void rbCustomMedia_Click(object sender, EventArgs e)
        {
            // The output box's upper limit depends on the destination: 8 for the on-screen
            // choices, 24 for Status and 0 for Message.
            teCustomMedia.Maximum = 8;
            rbStatus.Checked = false;
            rbMessage.Checked = false;
            rbOnScreen.Checked = true;
            rbCustomMedia.Checked = true;
            rbPhotoMedia.Checked = false;
            rbTimeMedia.Checked = false;
            // Custom media enables the plain media, date and temperature buttons and the layout
            // choice. It disables the time and photo inputs those buttons do not read.
            teCustomMedia.Enabled = true;
            teCustomDisplayTime.Enabled = false;
            bttnCustomDisplayDate.Enabled = true;
            bttnCustomDisplayMedia.Enabled = true;
            bttnCustomDisplayPhoto.Enabled = false;
            bttnCustomDisplayTemp.Enabled = true;
            bttnCustomDisplayTime.Enabled = false;
            cbCustomLayout.Enabled = true;
            cbPhotoShuffle.Enabled = false;
            teCustomPhotoInterval.Enabled = false;
            
        }

        /// <summary>
        /// Photo mode enables only the photo button plus the display time, shuffle and interval
        /// inputs that bttnCustomDisplayPhoto_Click reads.
        /// </summary>
        private void rbPhotoMedia_Click(object sender, EventArgs e)
        {
            teCustomMedia.Maximum = 8;
            rbStatus.Checked = false;
            rbMessage.Checked = false;
            rbOnScreen.Checked = true;
            rbCustomMedia.Checked = false;
            rbPhotoMedia.Checked = true;
            rbTimeMedia.Checked = false;
            teCustomMedia.Enabled = true;
            teCustomDisplayTime.Enabled = true;
            bttnCustomDisplayDate.Enabled = false;
            bttnCustomDisplayMedia.Enabled = false;
            bttnCustomDisplayPhoto.Enabled = true;
            bttnCustomDisplayTemp.Enabled = false;
            bttnCustomDisplayTime.Enabled = false;
            cbCustomLayout.Enabled = false;
            cbPhotoShuffle.Enabled = true;
            teCustomPhotoInterval.Enabled = true;
            

        }

        /// <summary>
        /// Time mode enables only the time button and the display time box that
        /// bttnCustomDisplayTime_Click reads.
        /// </summary>
        private void rbTimeMedia_Click(object sender, EventArgs e)
        {
            teCustomMedia.Maximum = 8;
            rbStatus.Checked = false;
            rbMessage.Checked = false;
            rbOnScreen.Checked = true;
            rbCustomMedia.Checked = false;
            rbPhotoMedia.Checked = false;
            rbTimeMedia.Checked = true;
            teCustomMedia.Enabled = true;
            teCustomDisplayTime.Enabled = true;
            bttnCustomDisplayDate.Enabled = false;
            bttnCustomDisplayMedia.Enabled = false;
            bttnCustomDisplayPhoto.Enabled = false;
            bttnCustomDisplayTemp.Enabled = false;
            bttnCustomDisplayTime.Enabled = true;
            cbCustomLayout.Enabled = false;
            cbPhotoShuffle.Enabled = false;
            teCustomPhotoInterval.Enabled = false;
            
        }

        /// <summary>
        /// Choosing On Screen by itself leaves the media radio buttons and the Display buttons'
        /// enabled state as the last media handler set them.
        /// </summary>
        private void rbOnScreen_Click(object sender, EventArgs e)
        {
            teCustomMedia.Maximum = 8;
            rbStatus.Checked = false;
            rbMessage.Checked = false;
            rbOnScreen.Checked = true;
            teCustomMedia.Enabled = true;
            cbPhotoShuffle.Enabled = false;
        }

        /// <summary>
        /// Status and Message disable the output box but leave the Display buttons' enabled state
        /// unchanged.
        /// </summary>
        private void rbStatus_Click(object sender, EventArgs e)
        {
            teCustomMedia.Maximum = 24;
            rbStatus.Checked = true;
            rbMessage.Checked = false;
            rbOnScreen.Checked = false;
            teCustomMedia.Enabled = false;
            cbPhotoShuffle.Enabled = false;
        }

        private void rbMessage_Click(object sender, EventArgs e)
        {
            teCustomMedia.Maximum = 0;
            rbStatus.Checked = false;
            rbMessage.Checked = true;
            rbOnScreen.Checked = false;
            teCustomMedia.Enabled = false;
            cbPhotoShuffle.Enabled = false;
        }

        #endregion

        
        /// <summary>
        /// Uses the two-argument AddStaticParameter overload with FOLLOW, the same call the
        /// driver's VolumeFollowsSelected setter makes, here taking the value from
        /// cbVolumeFollowRoom.
        /// </summary>
        private void bttnVolumeFollowsRoom_Click(object sender, EventArgs e)
        {
            DriverCommand cmd = new DriverCommand(Driver.c_SetVolumeFollowRoomCommand);
            cmd.AddStaticParameter("FOLLOW", cbVolumeFollowRoom.Value.ToString());
            DataToDriver(cmd.Data);
        }


      
	}
}
