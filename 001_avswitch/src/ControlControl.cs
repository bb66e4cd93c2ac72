/*
 * Draws a scrollable grid of connection buttons for a switching driver, at most eight inputs wide
 * and eight outputs tall, and turns clicks into connect or disconnect commands for that driver.
 * The driver constructor sizes the grid from the driver's input and output counts and builds the
 * button matrix. It then calls ShowMatrixSection to label and tag the visible window, and
 * UpdateOutputMatrix to paint each cell's connection state. Scrolling changes the shared input and
 * output offsets and repeats those two calls, reusing the same buttons with new tags. A click
 * decodes a button's tag into absolute input and output indices, and the combo-box mode decides
 * whether audio, video or both are switched.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using Quasario.Common;
using Quasario.Common.Driver;

namespace avswitch
{
	public class ControlControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Size of the visible window. The label arrays, SetUpButtonMatrix, ShowMatrixSection and
		/// both scroll-ratio formulas all depend on these two values.
		/// </summary>
		private const int VISIBLE_INPUT_COLUMNS = 8;
		private const int VISIBLE_OUTPUT_ROWS = 8;
		private System.ComponentModel.IContainer components;
		private readonly Driver m_driver;
        /// <summary>
        /// Indexed [column, row] within the visible window, not by absolute input or output, and
        /// sized m_UsedColumns by m_UsedRows.
        /// </summary>
        private AVSwitchButton[,] ButtonMatrix;
        /// <summary>
        /// Scroll-bar units per one-step move of the window. It stays 1 when the matching scroll
        /// bar is hidden.
        /// </summary>
        private int m_InputScrollRatio = 1;
        private int m_OutputScrollRatio = 1;
		/// <summary>
		/// Dimensions of ButtonMatrix: the smaller of the driver's count and eight. The initial 8
		/// is overwritten in SetUpButtonMatrix.
		/// </summary>
		private int m_UsedRows = 8;
        private int m_UsedColumns = 8;
		private System.Windows.Forms.Button VolumeButton;
        private Label[] InputLabelsArray;
        /// <summary>
        /// Absolute index of the input shown in the first column. ShowMatrixSection writes back a
        /// clamped value.
        /// </summary>
        private int m_CurrentInputScrollOffset;
		private Label[] OutputLabelsArray;
		private int m_CurrentOutputScrollOffset;
        /// <summary>
        /// Created hidden and disabled in InitializeComponent, each holding the resource images for
        /// one button style.
        /// </summary>
        private C4Button SelectedButton;
        private C4Button UnselectedButton;
        private C4Button AudioOnlyButton;
        private C4Button VideoOnlyButton;
        /// <summary>
        /// Read by ConnectionButton_mouseUp to pick which signal a click switches. It is changed
        /// only through the combo box.
        /// </summary>
        private ControlControl.SettingMode m_CurrentSettingMode = ControlControl.SettingMode.AUDIO_AND_VIDEO;
        private System.Windows.Forms.VScrollBar OutputLineScrollBar;
        private System.Windows.Forms.HScrollBar InputColumnScrollBar;
        private System.Windows.Forms.Label InputColumn1Label;
        private System.Windows.Forms.Label InputColumn2Label;
        private System.Windows.Forms.Label InputColumn3Label;
        private System.Windows.Forms.Label InputColumn4Label;
        private System.Windows.Forms.Label InputColumn5Label;
        private System.Windows.Forms.Label InputColumn6Label;
        private System.Windows.Forms.Label InputColumn7Label;
        private System.Windows.Forms.Label InputColumn8Label;
        private System.Windows.Forms.Label OutputLine1Label;
        private System.Windows.Forms.Label OutputLine2Label;
        private System.Windows.Forms.Label OutputLine3Label;
        private System.Windows.Forms.Label OutputLine4Label;
        private System.Windows.Forms.Label OutputLine5Label;
        private System.Windows.Forms.Label OutputLine6Label;
        private System.Windows.Forms.Label OutputLine7Label;
        private System.Windows.Forms.Label OutputLine8Label;
		/// <summary>
		/// Set to -1 after construction, then set to 0 in ControlControlLoad.
		/// </summary>
		private int m_CurrentOutputIndex;
        /// <summary>
        /// Filled in the driver constructor from the same resource keys that InitializeComponent
        /// gives the four template buttons. They stay null without a driver or when the driver is
        /// not initialized.
        /// </summary>
        public Image m_SelectedDepressImage;
        public Image m_SelectedDisabledImage;
        public Image m_SelectedHoverImage;
        public Image m_SelectedImageImage;
        public Image m_SelectedNormalImage;
        public Image m_SelectedSelectedImage;
        public Image m_UnSelectedDepressImage;
        public Image m_UnSelectedDisabledImage;
        public Image m_UnSelectedHoverImage;
        public Image m_UnSelectedImageImage;
        public Image m_UnSelectedNormalImage;
        public Image m_UnSelectedSelectedImage;
        public Image m_AudioOnlyDepressImage;
        public Image m_AudioOnlyDisabledImage;
        public Image m_AudioOnlyHoverImage;
        public Image m_AudioOnlyImageImage;
        public Image m_AudioOnlyNormalImage;
        public Image m_AudioOnlySelectedImage;
        public Image m_VideoOnlyDepressImage;
        public Image m_VideoOnlyDisabledImage;
        public Image m_VideoOnlyHoverImage;
        public Image m_VideoOnlyImageImage;
        public Image m_VideoOnlyNormalImage;
        public Image m_VideoOnlySelectedImage;
        /// <summary>
        /// Copied from the driver's CanSwitchSeparately. It decides whether UpdateOutputMatrix
        /// shows audio and video states apart.
        /// </summary>
        private bool m_CanSeparateAudioVideo = false;
        private System.Windows.Forms.ComboBox AVModeComboBox;

		/// <summary>
		/// With no driver, ControlControlLoad returns at once, so no grid is built and no driver
		/// event is subscribed.
		/// </summary>
		public ControlControl()
		{
			this.m_driver = null;
			this.InitializeComponent();
		}

		public ControlControl(Driver driver)
		{
			this.m_driver = driver;
			this.InitializeComponent();
			// Initialization is checked before HasBeenInitialized is read, and all grid setup is
			// skipped if the driver still reports false.
			this.m_driver.CheckInitialization();
			if (driver.HasBeenInitialized)
			{
				this.m_CanSeparateAudioVideo = this.m_driver.CanSwitchSeparately;
                ResourceManager resources = new ResourceManager(typeof(avswitch.ControlControl));
                this.m_SelectedDepressImage = (Image)resources.GetObject("SelectedButton.Depress");
                this.m_SelectedDisabledImage = (Image)resources.GetObject("SelectedButton.Disabled");
                this.m_SelectedHoverImage = (Image)resources.GetObject("SelectedButton.Hover");
                this.m_SelectedImageImage = (Image)resources.GetObject("SelectedButton.Image");
                this.m_SelectedNormalImage = (Image)resources.GetObject("SelectedButton.Normal");
                this.m_SelectedSelectedImage = (Image)resources.GetObject("SelectedButton.Selected");
                this.m_UnSelectedDepressImage = (Image)resources.GetObject("UnselectedButton.Depress");
                this.m_UnSelectedDisabledImage = (Image)resources.GetObject("UnselectedButton.Disabled");
                this.m_UnSelectedHoverImage = (Image)resources.GetObject("UnselectedButton.Hover");
                this.m_UnSelectedImageImage = (Image)resources.GetObject("UnselectedButton.Image");
                this.m_UnSelectedNormalImage = (Image)resources.GetObject("UnselectedButton.Normal");
                this.m_UnSelectedSelectedImage = (Image)resources.GetObject("UnselectedButton.Selected");
                this.m_AudioOnlyDepressImage = (Image)resources.GetObject("AudioOnlyButton.Depress");
                this.m_AudioOnlyDisabledImage = (Image)resources.GetObject("AudioOnlyButton.Disabled");
                this.m_AudioOnlyHoverImage = (Image)resources.GetObject("AudioOnlyButton.Hover");
                this.m_AudioOnlyImageImage = (Image)resources.GetObject("AudioOnlyButton.Image");
                this.m_AudioOnlyNormalImage = (Image)resources.GetObject("AudioOnlyButton.Normal");
                this.m_AudioOnlySelectedImage = (Image)resources.GetObject("AudioOnlyButton.Selected");
                this.m_VideoOnlyDepressImage = (Image)resources.GetObject("VideoOnlyButton.Depress");
                this.m_VideoOnlyDisabledImage = (Image)resources.GetObject("VideoOnlyButton.Disabled");
                this.m_VideoOnlyHoverImage = (Image)resources.GetObject("VideoOnlyButton.Hover");
                this.m_VideoOnlyImageImage = (Image)resources.GetObject("VideoOnlyButton.Image");
                this.m_VideoOnlyNormalImage = (Image)resources.GetObject("VideoOnlyButton.Normal");
                this.m_VideoOnlySelectedImage = (Image)resources.GetObject("VideoOnlyButton.Selected");
                this.InputLabelsArray = new Label[VISIBLE_INPUT_COLUMNS];
                this.InputLabelsArray[0] = this.InputColumn1Label;
                this.InputLabelsArray[1] = this.InputColumn2Label;
                this.InputLabelsArray[2] = this.InputColumn3Label;
                this.InputLabelsArray[3] = this.InputColumn4Label;
                this.InputLabelsArray[4] = this.InputColumn5Label;
                this.InputLabelsArray[5] = this.InputColumn6Label;
                this.InputLabelsArray[6] = this.InputColumn7Label;
                this.InputLabelsArray[7] = this.InputColumn8Label;
                this.OutputLabelsArray = new Label[VISIBLE_OUTPUT_ROWS];
                this.OutputLabelsArray[0] = this.OutputLine1Label;
                this.OutputLabelsArray[1] = this.OutputLine2Label;
                this.OutputLabelsArray[2] = this.OutputLine3Label;
                this.OutputLabelsArray[3] = this.OutputLine4Label;
                this.OutputLabelsArray[4] = this.OutputLine5Label;
                this.OutputLabelsArray[5] = this.OutputLine6Label;
                this.OutputLabelsArray[6] = this.OutputLine7Label;
                this.OutputLabelsArray[7] = this.OutputLine8Label;

				// With fewer than eight inputs, the label slots past the last input are hidden, so
				// 5 inputs hide slots 5 to 7.
				if (this.m_driver.InputCount < VISIBLE_INPUT_COLUMNS)
				{
					for (int i = this.m_driver.InputCount; i < VISIBLE_INPUT_COLUMNS; i++)
					{
                        this.InputLabelsArray[i].Visible = false;
					}
				}
				if (this.m_driver.InputCount <= VISIBLE_INPUT_COLUMNS)
				{
                    this.InputColumnScrollBar.Visible = false;
				}
				else
				{
                    // Maps the bar's 0..Maximum range onto window start positions. With Maximum
                    // 160 and 12 inputs, the ratio is 160 / (12 - 7) = 32, so bar value 64 gives
                    // offset 2.
                    this.m_InputScrollRatio = this.InputColumnScrollBar.Maximum / (this.m_driver.InputCount - (VISIBLE_INPUT_COLUMNS - 1));
					this.m_CurrentInputScrollOffset = 0;
				}
                if (this.m_driver.OutputCount < VISIBLE_OUTPUT_ROWS)
                {
                    for (int i = this.m_driver.OutputCount; i < VISIBLE_OUTPUT_ROWS; i++)
                    {
                        this.OutputLabelsArray[i].Visible = false;
                    }
                }
				if (this.m_driver.OutputCount <= VISIBLE_OUTPUT_ROWS)
				{
                    this.OutputLineScrollBar.Visible = false;
				}
				else
				{
                    this.m_OutputScrollRatio = this.OutputLineScrollBar.Maximum / (this.m_driver.OutputCount - (VISIBLE_OUTPUT_ROWS - 1));
					this.m_CurrentOutputScrollOffset = 0;
				}
                // The order matters. ShowMatrixSection re-tags and UpdateOutputMatrix repaints
                // ButtonMatrix entries, so the matrix must exist first.
                this.SetUpButtonMatrix();
                this.ShowMatrixSection(this.m_CurrentInputScrollOffset, this.m_CurrentOutputScrollOffset);
			    this.UpdateOutputMatrix();
			}
            // This check is outside the initialization guard, so it runs even when the grid was
            // not built.
            if (!this.m_driver.HasLevelSettings)
				this.VolumeButton.Visible = false;

			this.m_CurrentOutputIndex = -1;
		}

		/// <summary>
		/// Creates the fixed window of buttons once. Scrolling later re-tags these buttons instead
		/// of replacing them.
		/// </summary>
		private void SetUpButtonMatrix()
		{
			this.m_UsedColumns = (this.m_driver.InputCount < VISIBLE_INPUT_COLUMNS) ? this.m_driver.InputCount : VISIBLE_INPUT_COLUMNS;
			this.m_UsedRows = (this.m_driver.OutputCount < VISIBLE_OUTPUT_ROWS) ? this.m_driver.OutputCount : VISIBLE_OUTPUT_ROWS;
			this.ButtonMatrix = new AVSwitchButton[this.m_UsedColumns, this.m_UsedRows];

            // Buttons sit on a 44-pixel grid from (132, 132), so column 2, row 1 lands at (220,
            // 176).
            int y = 132;
			for (int row = 0; row < this.m_UsedRows; row++)
			{
                int x = 132;
				for (int col = 0; col < this.m_UsedColumns; col++)
				{
                    this.ButtonMatrix[col, row] = new AVSwitchButton(this);
                    this.ButtonMatrix[col, row].SetTag(col, row);
					// The sender of this event is the IOButtonImage control, whose Tag the click
					// handler parses.
					this.ButtonMatrix[col, row].IOButtonImage.MouseUp += new MouseEventHandler(this.ConnectionButton_mouseUp);
                    this.Controls.Add(this.ButtonMatrix[col, row].IOButtonImage);
                    this.ButtonMatrix[col, row].IOButtonImage.Location = new System.Drawing.Point(x, y);
                    x += 44;
				}
                y += 44;
			}
		}

		/// <summary>
		/// Paints each visible cell by adding the current offsets to its window position and asking
		/// the driver which input feeds that output. This also serves as the handler for the
		/// driver's UpdateDisplay event.
		/// </summary>
		private void UpdateOutputMatrix()
		{
			for (int row = 0; row < this.m_UsedRows; row++)
			{
				for (int col = 0; col < this.m_UsedColumns; col++)
				{
					int output = row + this.m_CurrentOutputScrollOffset;
					int input = col + this.m_CurrentInputScrollOffset;
					if (this.m_CanSeparateAudioVideo)
					{
						bool audioConnection = this.m_driver.GetCurrentConnection(output) == input;
						bool videoConnection = this.m_driver.GetCurrentVideoConnection(output) == input;
						// Exactly one match marks a split route. For example, audio from this
						// input but video from another gives AUDIO_CONNECTED.
						if (audioConnection ^ videoConnection)
						{
							this.ButtonMatrix[col, row].CurrentState = (audioConnection ? AVSwitchButton.SwitchButtonState.AUDIO_CONNECTED : AVSwitchButton.SwitchButtonState.VIDEO_CONNECTED);
						}
						else
						{
							this.ButtonMatrix[col, row].CurrentState = (audioConnection ? AVSwitchButton.SwitchButtonState.IO_CONNECTED : AVSwitchButton.SwitchButtonState.IO_NOT_CONNECTED);
						}
					}
					else
					{
						// Without separate switching, a match on either the audio or the video
						// connection counts as connected.
						this.ButtonMatrix[col, row].CurrentState = ((this.m_driver.GetCurrentConnection(output) == input || this.m_driver.GetCurrentVideoConnection(output) == input) ? (AVSwitchButton.SwitchButtonState.IO_CONNECTED) : AVSwitchButton.SwitchButtonState.IO_NOT_CONNECTED);
					}
				}
			}
		}

		/// <summary>
		/// Turns a requested top-left corner into a window that fits inside the driver's counts,
		/// then relabels and re-tags the grid to match it.
		/// </summary>
		private void ShowMatrixSection(int LeftColumn,int TopRow)
		{
			int rOutputShowN1 = TopRow;
			int rInputShowN1 = LeftColumn;
			int rOutputShowN2 = TopRow + (VISIBLE_OUTPUT_ROWS - 1);
			int rInputShowN2 = rInputShowN1 + (VISIBLE_INPUT_COLUMNS - 1);

			// A window that would run past the end is pulled back to end at the last output. With
			// 20 outputs and TopRow 15, N2 goes from 22 to 19 and N1 to 12.
			if (rOutputShowN2 >= this.m_driver.OutputCount)
			{
				rOutputShowN2 = this.m_driver.OutputCount - 1;
				rOutputShowN1 = ((VISIBLE_OUTPUT_ROWS > this.m_driver.OutputCount) ? (0) : (this.m_driver.OutputCount - VISIBLE_OUTPUT_ROWS));
			}
			if (rInputShowN2 >= this.m_driver.InputCount)
			{
				rInputShowN2 = this.m_driver.InputCount - 1;
				rInputShowN1 = ((VISIBLE_INPUT_COLUMNS > this.m_driver.InputCount) ? (0) : (this.m_driver.InputCount - VISIBLE_INPUT_COLUMNS));
			}

            int n = rInputShowN1;
            for (int i = 0; i < VISIBLE_INPUT_COLUMNS; i++) this.InputLabelsArray[i].Text = this.m_driver.GetInputName(n++);
            n = rOutputShowN1;
            for (int i = 0; i < VISIBLE_OUTPUT_ROWS; i++) this.OutputLabelsArray[i].Text = this.m_driver.GetOutputName(n++);
            // The clamped starts are stored, which corrects offsets the scroll handlers set beyond
            // the end, such as 5 for 12 inputs becoming 4.
            this.m_CurrentInputScrollOffset = rInputShowN1;
            this.m_CurrentOutputScrollOffset = rOutputShowN1;

			for (int r = 0; r < this.m_UsedRows; r++)
			{
				for (int c = 0; c < this.m_UsedColumns; c++)
				{
					// Tags now carry absolute input and output indices, so a click maps to the
					// right crosspoint after scrolling.
					this.ButtonMatrix[c, r].SetTag(c + this.m_CurrentInputScrollOffset, r + this.m_CurrentOutputScrollOffset);
				}
			}
		}

		private void ControlControlLoad(object sender, EventArgs e)
		{
			if (this.m_driver == null)
				return;
			this.SetCurrentOutput(0);
			// Setting the index raises SelectedIndexChanged, so the mode is reset to
			// AUDIO_AND_VIDEO here.
			this.AVModeComboBox.SelectedIndex = 0;
			this.AVModeComboBox.Visible = this.m_driver.CanSwitchSeparately;
			// From here on, driver display updates repaint the grid.
			this.m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(this.UpdateOutputMatrix);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the fixed controls. The scroll bars' Maximum of 160 feeds the ratio calculation
		/// in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(avswitch.ControlControl));
            this.VolumeButton = new System.Windows.Forms.Button();
            this.InputColumn1Label = new System.Windows.Forms.Label();
            this.InputColumn2Label = new System.Windows.Forms.Label();
            this.InputColumn3Label = new System.Windows.Forms.Label();
            this.InputColumn4Label = new System.Windows.Forms.Label();
            this.InputColumn5Label = new System.Windows.Forms.Label();
            this.InputColumn6Label = new System.Windows.Forms.Label();
            this.InputColumn7Label = new System.Windows.Forms.Label();
            this.InputColumn8Label = new System.Windows.Forms.Label();
            this.OutputLineScrollBar = new System.Windows.Forms.VScrollBar();
            this.OutputLine1Label = new System.Windows.Forms.Label();
            this.OutputLine2Label = new System.Windows.Forms.Label();
            this.OutputLine3Label = new System.Windows.Forms.Label();
            this.OutputLine4Label = new System.Windows.Forms.Label();
            this.OutputLine5Label = new System.Windows.Forms.Label();
            this.OutputLine6Label = new System.Windows.Forms.Label();
            this.OutputLine7Label = new System.Windows.Forms.Label();
            this.OutputLine8Label = new System.Windows.Forms.Label();
            this.InputColumnScrollBar = new System.Windows.Forms.HScrollBar();
            this.SelectedButton = new Quasario.Common.Driver.C4Button();
            this.UnselectedButton = new Quasario.Common.Driver.C4Button();
            this.AudioOnlyButton = new Quasario.Common.Driver.C4Button();
            this.VideoOnlyButton = new Quasario.Common.Driver.C4Button();
            this.AVModeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // VolumeButton
            // 
            this.VolumeButton.BackColor = System.Drawing.Color.Transparent;
            this.VolumeButton.Image = ((System.Drawing.Image)(resources.GetObject("VolumeButton.Image")));
            this.VolumeButton.Location = new System.Drawing.Point(12, 40);
            this.VolumeButton.Name = "VolumeButton";
            this.VolumeButton.Size = new System.Drawing.Size(112, 56);
            this.VolumeButton.TabIndex = 138;
            this.VolumeButton.UseVisualStyleBackColor = false;
            this.VolumeButton.Click += new System.EventHandler(this.VolumeButton_click);
            // 
            // InputColumn1Label
            // 
            this.InputColumn1Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn1Label.Location = new System.Drawing.Point(124, 56);
            this.InputColumn1Label.Name = "InputColumn1Label";
            this.InputColumn1Label.Size = new System.Drawing.Size(80, 32);
            this.InputColumn1Label.TabIndex = 139;
            this.InputColumn1Label.Text = "Input 1";
            // 
            // InputColumn2Label
            // 
            this.InputColumn2Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn2Label.Location = new System.Drawing.Point(156, 92);
            this.InputColumn2Label.Name = "InputColumn2Label";
            this.InputColumn2Label.Size = new System.Drawing.Size(88, 28);
            this.InputColumn2Label.TabIndex = 140;
            this.InputColumn2Label.Text = "Input 2";
            this.InputColumn2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputColumn3Label
            // 
            this.InputColumn3Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn3Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn3Label.Location = new System.Drawing.Point(200, 56);
            this.InputColumn3Label.Name = "InputColumn3Label";
            this.InputColumn3Label.Size = new System.Drawing.Size(88, 32);
            this.InputColumn3Label.TabIndex = 141;
            this.InputColumn3Label.Text = "Input 3";
            this.InputColumn3Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputColumn4Label
            // 
            this.InputColumn4Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn4Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn4Label.Location = new System.Drawing.Point(244, 92);
            this.InputColumn4Label.Name = "InputColumn4Label";
            this.InputColumn4Label.Size = new System.Drawing.Size(88, 28);
            this.InputColumn4Label.TabIndex = 142;
            this.InputColumn4Label.Text = "Input 4";
            this.InputColumn4Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputColumn5Label
            // 
            this.InputColumn5Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn5Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn5Label.Location = new System.Drawing.Point(288, 56);
            this.InputColumn5Label.Name = "InputColumn5Label";
            this.InputColumn5Label.Size = new System.Drawing.Size(88, 32);
            this.InputColumn5Label.TabIndex = 143;
            this.InputColumn5Label.Text = "Input 5";
            this.InputColumn5Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputColumn6Label
            // 
            this.InputColumn6Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn6Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn6Label.Location = new System.Drawing.Point(332, 92);
            this.InputColumn6Label.Name = "InputColumn6Label";
            this.InputColumn6Label.Size = new System.Drawing.Size(88, 28);
            this.InputColumn6Label.TabIndex = 144;
            this.InputColumn6Label.Text = "Input 6";
            this.InputColumn6Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputColumn7Label
            // 
            this.InputColumn7Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn7Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn7Label.Location = new System.Drawing.Point(376, 56);
            this.InputColumn7Label.Name = "InputColumn7Label";
            this.InputColumn7Label.Size = new System.Drawing.Size(88, 32);
            this.InputColumn7Label.TabIndex = 145;
            this.InputColumn7Label.Text = "Input 7";
            this.InputColumn7Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputColumn8Label
            // 
            this.InputColumn8Label.BackColor = System.Drawing.Color.Transparent;
            this.InputColumn8Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputColumn8Label.Location = new System.Drawing.Point(420, 92);
            this.InputColumn8Label.Name = "InputColumn8Label";
            this.InputColumn8Label.Size = new System.Drawing.Size(88, 28);
            this.InputColumn8Label.TabIndex = 146;
            this.InputColumn8Label.Text = "Input 8";
            this.InputColumn8Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // OutputLineScrollBar
            // 
            this.OutputLineScrollBar.Location = new System.Drawing.Point(488, 128);
            this.OutputLineScrollBar.Maximum = 160;
            this.OutputLineScrollBar.Name = "OutputLineScrollBar";
            this.OutputLineScrollBar.Size = new System.Drawing.Size(17, 360);
            this.OutputLineScrollBar.TabIndex = 147;
            this.OutputLineScrollBar.ValueChanged += new System.EventHandler(this.OutputScroll_changed);
            // 
            // OutputLine1Label
            // 
            this.OutputLine1Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine1Label.Location = new System.Drawing.Point(20, 142);
            this.OutputLine1Label.Name = "OutputLine1Label";
            this.OutputLine1Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine1Label.TabIndex = 148;
            this.OutputLine1Label.Text = "1";
            this.OutputLine1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine2Label
            // 
            this.OutputLine2Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine2Label.Location = new System.Drawing.Point(20, 186);
            this.OutputLine2Label.Name = "OutputLine2Label";
            this.OutputLine2Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine2Label.TabIndex = 149;
            this.OutputLine2Label.Text = "2";
            this.OutputLine2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine3Label
            // 
            this.OutputLine3Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine3Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine3Label.Location = new System.Drawing.Point(20, 230);
            this.OutputLine3Label.Name = "OutputLine3Label";
            this.OutputLine3Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine3Label.TabIndex = 150;
            this.OutputLine3Label.Text = "3";
            this.OutputLine3Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine4Label
            // 
            this.OutputLine4Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine4Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine4Label.Location = new System.Drawing.Point(20, 274);
            this.OutputLine4Label.Name = "OutputLine4Label";
            this.OutputLine4Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine4Label.TabIndex = 151;
            this.OutputLine4Label.Text = "4";
            this.OutputLine4Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine5Label
            // 
            this.OutputLine5Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine5Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine5Label.Location = new System.Drawing.Point(20, 318);
            this.OutputLine5Label.Name = "OutputLine5Label";
            this.OutputLine5Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine5Label.TabIndex = 152;
            this.OutputLine5Label.Text = "5";
            this.OutputLine5Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine6Label
            // 
            this.OutputLine6Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine6Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine6Label.Location = new System.Drawing.Point(20, 362);
            this.OutputLine6Label.Name = "OutputLine6Label";
            this.OutputLine6Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine6Label.TabIndex = 153;
            this.OutputLine6Label.Text = "6";
            this.OutputLine6Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine7Label
            // 
            this.OutputLine7Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine7Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine7Label.Location = new System.Drawing.Point(20, 406);
            this.OutputLine7Label.Name = "OutputLine7Label";
            this.OutputLine7Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine7Label.TabIndex = 154;
            this.OutputLine7Label.Text = "7";
            this.OutputLine7Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OutputLine8Label
            // 
            this.OutputLine8Label.BackColor = System.Drawing.Color.Transparent;
            this.OutputLine8Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputLine8Label.Location = new System.Drawing.Point(20, 452);
            this.OutputLine8Label.Name = "OutputLine8Label";
            this.OutputLine8Label.Size = new System.Drawing.Size(104, 16);
            this.OutputLine8Label.TabIndex = 155;
            this.OutputLine8Label.Text = "8";
            this.OutputLine8Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // InputColumnScrollBar
            // 
            this.InputColumnScrollBar.Location = new System.Drawing.Point(128, 488);
            this.InputColumnScrollBar.Maximum = 160;
            this.InputColumnScrollBar.Name = "InputColumnScrollBar";
            this.InputColumnScrollBar.Size = new System.Drawing.Size(360, 17);
            this.InputColumnScrollBar.TabIndex = 156;
            this.InputColumnScrollBar.ValueChanged += new System.EventHandler(this.InputScroll_changed);
            // 
            // SelectedButton
            // 
            this.SelectedButton.BackColor = System.Drawing.Color.Transparent;
            this.SelectedButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SelectedButton.Depress = ((System.Drawing.Image)(resources.GetObject("SelectedButton.Depress")));
            this.SelectedButton.Disabled = ((System.Drawing.Image)(resources.GetObject("SelectedButton.Disabled")));
            this.SelectedButton.Enabled = false;
            this.SelectedButton.Hover = ((System.Drawing.Image)(resources.GetObject("SelectedButton.Hover")));
            this.SelectedButton.Image = ((System.Drawing.Image)(resources.GetObject("SelectedButton.Image")));
            this.SelectedButton.Location = new System.Drawing.Point(352, 136);
            this.SelectedButton.Name = "SelectedButton";
            this.SelectedButton.Normal = ((System.Drawing.Image)(resources.GetObject("SelectedButton.Normal")));
            this.SelectedButton.Selected = ((System.Drawing.Image)(resources.GetObject("SelectedButton.Selected")));
            this.SelectedButton.Size = new System.Drawing.Size(48, 48);
            this.SelectedButton.State = Quasario.Common.Driver.C4ButtonState.Disabled;
            this.SelectedButton.Style = Quasario.Common.Driver.C4Style.Normal;
            this.SelectedButton.TabIndex = 157;
            this.SelectedButton.UseVisualStyleBackColor = false;
            this.SelectedButton.Visible = false;
            // 
            // UnselectedButton
            // 
            this.UnselectedButton.BackColor = System.Drawing.Color.Transparent;
            this.UnselectedButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.UnselectedButton.Depress = ((System.Drawing.Image)(resources.GetObject("UnselectedButton.Depress")));
            this.UnselectedButton.Disabled = ((System.Drawing.Image)(resources.GetObject("UnselectedButton.Disabled")));
            this.UnselectedButton.Enabled = false;
            this.UnselectedButton.Hover = ((System.Drawing.Image)(resources.GetObject("UnselectedButton.Hover")));
            this.UnselectedButton.Image = ((System.Drawing.Image)(resources.GetObject("UnselectedButton.Image")));
            this.UnselectedButton.Location = new System.Drawing.Point(416, 136);
            this.UnselectedButton.Name = "UnselectedButton";
            this.UnselectedButton.Normal = ((System.Drawing.Image)(resources.GetObject("UnselectedButton.Normal")));
            this.UnselectedButton.Selected = ((System.Drawing.Image)(resources.GetObject("UnselectedButton.Selected")));
            this.UnselectedButton.Size = new System.Drawing.Size(48, 48);
            this.UnselectedButton.State = Quasario.Common.Driver.C4ButtonState.Disabled;
            this.UnselectedButton.Style = Quasario.Common.Driver.C4Style.Normal;
            this.UnselectedButton.TabIndex = 158;
            this.UnselectedButton.UseVisualStyleBackColor = false;
            this.UnselectedButton.Visible = false;
            // 
            // AudioOnlyButton
            // 
            this.AudioOnlyButton.BackColor = System.Drawing.Color.Transparent;
            this.AudioOnlyButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AudioOnlyButton.Depress = ((System.Drawing.Image)(resources.GetObject("AudioOnlyButton.Depress")));
            this.AudioOnlyButton.Disabled = ((System.Drawing.Image)(resources.GetObject("AudioOnlyButton.Disabled")));
            this.AudioOnlyButton.Enabled = false;
            this.AudioOnlyButton.Hover = ((System.Drawing.Image)(resources.GetObject("AudioOnlyButton.Hover")));
            this.AudioOnlyButton.Image = ((System.Drawing.Image)(resources.GetObject("AudioOnlyButton.Image")));
            this.AudioOnlyButton.Location = new System.Drawing.Point(352, 200);
            this.AudioOnlyButton.Name = "AudioOnlyButton";
            this.AudioOnlyButton.Normal = ((System.Drawing.Image)(resources.GetObject("AudioOnlyButton.Normal")));
            this.AudioOnlyButton.Selected = ((System.Drawing.Image)(resources.GetObject("AudioOnlyButton.Selected")));
            this.AudioOnlyButton.Size = new System.Drawing.Size(48, 48);
            this.AudioOnlyButton.State = Quasario.Common.Driver.C4ButtonState.Disabled;
            this.AudioOnlyButton.Style = Quasario.Common.Driver.C4Style.Normal;
            this.AudioOnlyButton.TabIndex = 159;
            this.AudioOnlyButton.UseVisualStyleBackColor = false;
            this.AudioOnlyButton.Visible = false;
            // 
            // VideoOnlyButton
            // 
            this.VideoOnlyButton.BackColor = System.Drawing.Color.Transparent;
            this.VideoOnlyButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.VideoOnlyButton.Depress = ((System.Drawing.Image)(resources.GetObject("VideoOnlyButton.Depress")));
            this.VideoOnlyButton.Disabled = ((System.Drawing.Image)(resources.GetObject("VideoOnlyButton.Disabled")));
            this.VideoOnlyButton.Enabled = false;
            this.VideoOnlyButton.Hover = ((System.Drawing.Image)(resources.GetObject("VideoOnlyButton.Hover")));
            this.VideoOnlyButton.Image = ((System.Drawing.Image)(resources.GetObject("VideoOnlyButton.Image")));
            this.VideoOnlyButton.Location = new System.Drawing.Point(416, 200);
            this.VideoOnlyButton.Name = "VideoOnlyButton";
            this.VideoOnlyButton.Normal = ((System.Drawing.Image)(resources.GetObject("VideoOnlyButton.Normal")));
            this.VideoOnlyButton.Selected = ((System.Drawing.Image)(resources.GetObject("VideoOnlyButton.Selected")));
            this.VideoOnlyButton.Size = new System.Drawing.Size(48, 48);
            this.VideoOnlyButton.State = Quasario.Common.Driver.C4ButtonState.Disabled;
            this.VideoOnlyButton.Style = Quasario.Common.Driver.C4Style.Normal;
            this.VideoOnlyButton.TabIndex = 160;
            this.VideoOnlyButton.UseVisualStyleBackColor = false;
            this.VideoOnlyButton.Visible = false;
            // 
            // AVModeComboBox
            // 
            this.AVModeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AVModeComboBox.Items.AddRange(new object[] {
                                        "Audio and Video",
                                        "Audio Only",
                                        "Video Only"});
            this.AVModeComboBox.Location = new System.Drawing.Point(10, 104);
            this.AVModeComboBox.Name = "AVModeComboBox";
            this.AVModeComboBox.Size = new System.Drawing.Size(116, 21);
            this.AVModeComboBox.TabIndex = 161;
            this.AVModeComboBox.SelectedIndexChanged += new System.EventHandler(this.AVModeComboBox_IndexChanged);
            // 
            // ControlControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.AVModeComboBox);
            this.Controls.Add(this.VideoOnlyButton);
            this.Controls.Add(this.AudioOnlyButton);
            this.Controls.Add(this.UnselectedButton);
            this.Controls.Add(this.SelectedButton);
            this.Controls.Add(this.InputColumnScrollBar);
            this.Controls.Add(this.OutputLine8Label);
            this.Controls.Add(this.OutputLine7Label);
            this.Controls.Add(this.OutputLine6Label);
            this.Controls.Add(this.OutputLine5Label);
            this.Controls.Add(this.OutputLine4Label);
            this.Controls.Add(this.OutputLine3Label);
            this.Controls.Add(this.OutputLine2Label);
            this.Controls.Add(this.OutputLine1Label);
            this.Controls.Add(this.OutputLineScrollBar);
            this.Controls.Add(this.InputColumn8Label);
            this.Controls.Add(this.InputColumn7Label);
            this.Controls.Add(this.InputColumn6Label);
            this.Controls.Add(this.InputColumn5Label);
            this.Controls.Add(this.InputColumn4Label);
            this.Controls.Add(this.InputColumn3Label);
            this.Controls.Add(this.InputColumn2Label);
            this.Controls.Add(this.InputColumn1Label);
            this.Controls.Add(this.VolumeButton);
            this.Name = "ControlControl";
            this.Size = new System.Drawing.Size(520, 560);
            this.Load += new System.EventHandler(this.ControlControlLoad);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Stores the index only. Nothing else happens when it changes.
		/// </summary>
		private void SetCurrentOutput(int DesiredOutput)
		{
			if (DesiredOutput != this.m_CurrentOutputIndex)
			{
				this.m_CurrentOutputIndex = DesiredOutput;
			}
		}

		/// <summary>
		/// Builds one driver command per click. Clicking an input that already feeds the output
		/// disconnects it, and otherwise connects it.
		/// </summary>
		private void ConnectionButton_mouseUp(object sender, MouseEventArgs e)
		{
			if (sender is C4Button)
			{
				var clickedButton = sender as C4Button;
				int input = 0, output = 0;
				// The tag text must parse as an integer. ExtractTagValues then splits it into the
				// input and output set by SetTag.
				int myTag = int.Parse(clickedButton.Tag.ToString());
				AVSwitchButton.ExtractTagValues(myTag, ref input, ref output);

				DriverCommand IOCommand;
				// In the audio modes the toggle test uses the audio connection, and in video-only
				// mode it uses the video connection.
				if (this.m_CurrentSettingMode == SettingMode.AUDIO_ONLY || this.m_CurrentSettingMode == SettingMode.AUDIO_AND_VIDEO)
				{
					if (this.m_driver.GetCurrentConnection(output) != input)
					{
						IOCommand = new DriverCommand(34, Command.SET_INPUT.ToString(), "Connect {0} to {1} ({2})", true);
                        // The driver's channel number is sent, not the grid index. Audio or video
                        // binding is chosen by UseAudioBinding.
                        IOCommand.AddStaticParameter("INPUT", "INTEGER", (this.m_driver.UseAudioBinding ? (this.m_driver.GetInputAudioBinding(input)) : (this.m_driver.GetInputVideoBinding(input))).ToString());
					}
					else
					{
						IOCommand = new DriverCommand(35, Command.DISCONNECT_OUTPUT.ToString(), "Disconnect {0}", true);
					}
				}
				else if (this.m_driver.GetCurrentVideoConnection(output) != input)
				{
					IOCommand = new DriverCommand(34, Command.SET_INPUT.ToString(), "Connect {0} to {1} ({2})", true);
					IOCommand.AddStaticParameter("INPUT", "INTEGER", this.m_driver.GetInputVideoBinding(input).ToString());
				}
				else
				{
					IOCommand = new DriverCommand(35, Command.DISCONNECT_OUTPUT.ToString(), "Disconnect {0}", true);
				}
				// The OUTPUT parameter is added to both connect and disconnect commands.
				IOCommand.AddStaticParameter("OUTPUT", "INTEGER", (this.m_driver.UseAudioBinding ? (this.m_driver.GetOutputAudioBinding(output)) : (this.m_driver.GetOutputVideoBinding(output))).ToString());
				bool SwitchVideo = true;
				bool SwitchAudio = true;
				switch (this.m_CurrentSettingMode)
				{
					case SettingMode.AUDIO_ONLY:
					{
						SwitchVideo = false;
						break;
					}
					case SettingMode.VIDEO_ONLY:
					{
						SwitchAudio = false;
						break;
					}
					case SettingMode.AUDIO_AND_VIDEO:
					{
						break;
					}
				}
				// SWITCH_SEPARATE is true only in the two single-signal modes, where exactly one
				// of the two flags was cleared.
				IOCommand.AddStaticParameter("SWITCH_SEPARATE", "INTEGER", (SwitchAudio ^ SwitchVideo).ToString());
				IOCommand.AddStaticParameter("AUDIO", "INTEGER", SwitchAudio.ToString());
				IOCommand.AddStaticParameter("VIDEO", "INTEGER", SwitchVideo.ToString());
				// No local repaint happens here. The grid changes only when UpdateOutputMatrix
				// runs next.
				this.m_driver.DataToDriver(IOCommand.Data);
			}
		}

		/// <summary>
		/// A form shown with ShowDialog is not disposed on close, so it is disposed explicitly
		/// here.
		/// </summary>
		private void VolumeButton_click(object sender, EventArgs e)
		{
			var VolDlg = new VolumeDialog(this.m_driver);
			VolDlg.ShowDialog();
			VolDlg.Dispose();
		}
        
        #region Scroll Events

        /// <summary>
        /// Integer division turns the bar value into a column offset. The repaint runs only when
        /// that offset actually changes.
        /// </summary>
        private void InputScroll_changed(object sender, EventArgs e)
        {
            HScrollBar hbar = sender as System.Windows.Forms.HScrollBar;
            int NewInputScrollOffset = hbar.Value / this.m_InputScrollRatio;
            if (NewInputScrollOffset != this.m_CurrentInputScrollOffset)
            {
                this.m_CurrentInputScrollOffset = NewInputScrollOffset;
                this.ShowMatrixSection(this.m_CurrentInputScrollOffset, this.m_CurrentOutputScrollOffset);
                this.UpdateOutputMatrix();
            }
        }

        /// <summary>
        /// Same as the input handler, using the output ratio and offset.
        /// </summary>
        private void OutputScroll_changed(object sender, EventArgs e)
        {
            VScrollBar vbar = sender as System.Windows.Forms.VScrollBar;
            int NewOutputScrollOffset = vbar.Value / this.m_OutputScrollRatio;
            if (NewOutputScrollOffset != this.m_CurrentOutputScrollOffset)
            {
                this.m_CurrentOutputScrollOffset = NewOutputScrollOffset;
                this.ShowMatrixSection(this.m_CurrentInputScrollOffset, this.m_CurrentOutputScrollOffset);
                this.UpdateOutputMatrix();
            }
        }

        #endregion

		/// <summary>
		/// Cases follow the order of the combo-box items. Any other index, such as -1, leaves the
		/// mode unchanged.
		/// </summary>
		private void AVModeComboBox_IndexChanged(object sender, EventArgs e)
		{
			switch (this.AVModeComboBox.SelectedIndex)
			{
				case 0:
				{
					this.m_CurrentSettingMode = SettingMode.AUDIO_AND_VIDEO;
					break;
				}
				case 1:
				{
					this.m_CurrentSettingMode = SettingMode.AUDIO_ONLY;
					break;
				}
				case 2:
				{
					this.m_CurrentSettingMode = SettingMode.VIDEO_ONLY;
					break;
				}
			}
		}

		#region SettingMode enum

		/// <summary>
		/// DEFAULT is the same value as AUDIO_AND_VIDEO, which is also the field's starting mode.
		/// </summary>
		private enum SettingMode
		{
			AUDIO_ONLY,
			VIDEO_ONLY,
			AUDIO_AND_VIDEO,

			DEFAULT = AUDIO_AND_VIDEO
		}

		#endregion
	}

}
