/*
 * A Windows Forms editor that shows one announcement at a time. Its popup section holds the text
 * or image, delay, timeout, OK button and target navigators, and its audio section holds the wave
 * file, delay and rooms. The agent's selection event drives AnnouncementSelectionChanged, which
 * reloads every control with m_updating raised so that the change handlers do not save half-loaded
 * values. An edit is saved either at once through SaveAnnouncement, which copies every control
 * value into the announcement and calls ModifyAnnouncement, or after a one-second timer whose Tag
 * remembers the announcement to save. Audio files live in media\announcements on the controller,
 * and a new file is copied there only if its wave header passes a PCM format check and the folder
 * stays within a total size limit.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quasario;
using Quasario.Client;

using Quasario.Designer.Controls;
using System.IO;

namespace prirador
{
    public partial class ViewControl : UserControl
    {
        #region Constructors
        /// <summary>
        /// Builds the controls only. With no agent, no selection events arrive, so the editing
        /// controls keep the disabled state that InitializeComponent gives them.
        /// </summary>
        public ViewControl()
        {
            InitializeComponent();
        }

        // -- Constructor passing the Agent parameter.
        public ViewControl(Agent agent): this()
        {
            // Chaining to this() makes sure the controls exist before the handler can fire. The
            // subscription is what feeds announcements into this control, and Dispose removes it
            // again.
            m_agent = agent;

            m_agent.AnnouncementSelectionChanged += new AnnouncementSelectionChangedHandler(AnnouncementSelectionChanged);
        }
        #endregion Constructors

        #region Class Overrides
        /*
         * Overrides
         */
        protected override void Dispose(bool disposing)
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. Unsubscribing stops the agent from calling into a disposed control.
            // m_agent is null when the parameterless constructor was used.
            if (m_agent != null)
                m_agent.AnnouncementSelectionChanged -= new AnnouncementSelectionChangedHandler(AnnouncementSelectionChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Class Overrides

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.groupBoxAudio = new System.Windows.Forms.GroupBox();
            this.checkBoxAudio = new System.Windows.Forms.CheckBox();
            this.comboBoxAudioFiles = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonAudioAdd = new System.Windows.Forms.Button();
            this.numericUpDownAudioDelay = new System.Windows.Forms.NumericUpDown();
            this.buttonAudioDelete = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonAddRoom = new System.Windows.Forms.Button();
            this.panel = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonAddNav = new System.Windows.Forms.Button();
            this.listBoxNavigators = new System.Windows.Forms.ListBox();
            this.checkBoxNav = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxOKButton = new System.Windows.Forms.CheckBox();
            this.buttonModifyNav = new System.Windows.Forms.Button();
            this.comboBoxTime = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownNavDelay = new System.Windows.Forms.NumericUpDown();
            this.textBoxNav = new System.Windows.Forms.TextBox();
            this.SaveAnnouncementTimer = new System.Windows.Forms.Timer(this.components);
            this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
            this.buttonExecuteAnnouncement = new System.Windows.Forms.Button();
            this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
            this.panelContainer.SuspendLayout();
            this.groupBoxAudio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAudioDelay)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNavDelay)).BeginInit();
            this.m_subHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Controls.Add(this.groupBoxAudio);
            this.panelContainer.Controls.Add(this.groupBox4);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(1, 47);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(798, 622);
            this.panelContainer.TabIndex = 20;
            // 
            // groupBoxAudio
            // 
            this.groupBoxAudio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBoxAudio.Controls.Add(this.checkBoxAudio);
            this.groupBoxAudio.Controls.Add(this.comboBoxAudioFiles);
            this.groupBoxAudio.Controls.Add(this.label4);
            this.groupBoxAudio.Controls.Add(this.buttonAudioAdd);
            this.groupBoxAudio.Controls.Add(this.numericUpDownAudioDelay);
            this.groupBoxAudio.Controls.Add(this.buttonAudioDelete);
            this.groupBoxAudio.Controls.Add(this.label5);
            this.groupBoxAudio.Controls.Add(this.groupBox1);
            this.groupBoxAudio.Location = new System.Drawing.Point(8, 264);
            this.groupBoxAudio.Name = "groupBoxAudio";
            this.groupBoxAudio.Size = new System.Drawing.Size(779, 351);
            this.groupBoxAudio.TabIndex = 1;
            this.groupBoxAudio.TabStop = false;
            this.groupBoxAudio.Text = " Audio Announcement ";
            // 
            // checkBoxAudio
            // 
            this.checkBoxAudio.AutoSize = true;
            this.checkBoxAudio.Enabled = false;
            this.checkBoxAudio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAudio.Location = new System.Drawing.Point(11, 23);
            this.checkBoxAudio.Name = "checkBoxAudio";
            this.checkBoxAudio.Size = new System.Drawing.Size(149, 17);
            this.checkBoxAudio.TabIndex = 0;
            this.checkBoxAudio.Text = "Play Audio File (.wav)";
            this.checkBoxAudio.UseVisualStyleBackColor = true;
            this.checkBoxAudio.CheckedChanged += new System.EventHandler(this.checkBoxAudio_CheckedChanged);
            // 
            // comboBoxAudioFiles
            // 
            this.comboBoxAudioFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAudioFiles.Enabled = false;
            this.comboBoxAudioFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxAudioFiles.FormattingEnabled = true;
            this.comboBoxAudioFiles.Location = new System.Drawing.Point(170, 21);
            this.comboBoxAudioFiles.Name = "comboBoxAudioFiles";
            this.comboBoxAudioFiles.Size = new System.Drawing.Size(227, 21);
            this.comboBoxAudioFiles.TabIndex = 1;
            this.comboBoxAudioFiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxAudioFiles_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(674, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "seconds";
            // 
            // buttonAudioAdd
            // 
            this.buttonAudioAdd.Enabled = false;
            this.buttonAudioAdd.Location = new System.Drawing.Point(405, 20);
            this.buttonAudioAdd.Name = "buttonAudioAdd";
            this.buttonAudioAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAudioAdd.TabIndex = 2;
            this.buttonAudioAdd.Text = "Add...";
            this.buttonAudioAdd.UseVisualStyleBackColor = true;
            this.buttonAudioAdd.Click += new System.EventHandler(this.buttonAudioAdd_Click);
            // 
            // numericUpDownAudioDelay
            // 
            this.numericUpDownAudioDelay.Enabled = false;
            this.numericUpDownAudioDelay.Location = new System.Drawing.Point(622, 21);
            this.numericUpDownAudioDelay.Name = "numericUpDownAudioDelay";
            this.numericUpDownAudioDelay.Size = new System.Drawing.Size(46, 20);
            this.numericUpDownAudioDelay.TabIndex = 5;
            this.numericUpDownAudioDelay.ValueChanged += new System.EventHandler(this.numericUpDownAudioDelay_ValueChanged);
            // 
            // buttonAudioDelete
            // 
            this.buttonAudioDelete.Enabled = false;
            this.buttonAudioDelete.Location = new System.Drawing.Point(487, 20);
            this.buttonAudioDelete.Name = "buttonAudioDelete";
            this.buttonAudioDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonAudioDelete.TabIndex = 3;
            this.buttonAudioDelete.Text = "Delete...";
            this.buttonAudioDelete.UseVisualStyleBackColor = true;
            this.buttonAudioDelete.Click += new System.EventHandler(this.buttonAudioDelete_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(578, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Delay";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.buttonAddRoom);
            this.groupBox1.Controls.Add(this.panel);
            this.groupBox1.Location = new System.Drawing.Point(9, 50);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(764, 295);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "  Enabled Rooms  ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(13, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(542, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "NOTE: Volume for the announcement can only be set on devices with discrete volume" +
                " control.";
            // 
            // buttonAddRoom
            // 
            this.buttonAddRoom.BackColor = System.Drawing.Color.White;
            this.buttonAddRoom.Enabled = false;
            this.buttonAddRoom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAddRoom.Location = new System.Drawing.Point(123, -1);
            this.buttonAddRoom.Name = "buttonAddRoom";
            this.buttonAddRoom.Size = new System.Drawing.Size(114, 21);
            this.buttonAddRoom.TabIndex = 0;
            this.buttonAddRoom.Text = "Add/Remove...";
            this.buttonAddRoom.UseVisualStyleBackColor = false;
            this.buttonAddRoom.Click += new System.EventHandler(this.buttonAddRoom_Click);
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.AutoScroll = true;
            this.panel.Location = new System.Drawing.Point(16, 47);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(730, 235);
            this.panel.TabIndex = 1;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.groupBox2);
            this.groupBox4.Controls.Add(this.checkBoxNav);
            this.groupBox4.Controls.Add(this.groupBox3);
            this.groupBox4.Location = new System.Drawing.Point(8, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(779, 238);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "  Popup Announcement  ";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.buttonAddNav);
            this.groupBox2.Controls.Add(this.listBoxNavigators);
            this.groupBox2.Location = new System.Drawing.Point(527, 50);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(246, 174);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "  Navigators  ";
            // 
            // buttonAddNav
            // 
            this.buttonAddNav.Enabled = false;
            this.buttonAddNav.Location = new System.Drawing.Point(97, 0);
            this.buttonAddNav.Name = "buttonAddNav";
            this.buttonAddNav.Size = new System.Drawing.Size(114, 23);
            this.buttonAddNav.TabIndex = 0;
            this.buttonAddNav.Text = "Add/Remove...";
            this.buttonAddNav.UseVisualStyleBackColor = true;
            this.buttonAddNav.Click += new System.EventHandler(this.buttonAddNav_Click);
            // 
            // listBoxNavigators
            // 
            this.listBoxNavigators.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxNavigators.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxNavigators.Enabled = false;
            this.listBoxNavigators.FormattingEnabled = true;
            this.listBoxNavigators.Location = new System.Drawing.Point(6, 31);
            this.listBoxNavigators.Name = "listBoxNavigators";
            this.listBoxNavigators.Size = new System.Drawing.Size(234, 130);
            this.listBoxNavigators.TabIndex = 1;
            // 
            // checkBoxNav
            // 
            this.checkBoxNav.AutoSize = true;
            this.checkBoxNav.Enabled = false;
            this.checkBoxNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxNav.Location = new System.Drawing.Point(11, 23);
            this.checkBoxNav.Name = "checkBoxNav";
            this.checkBoxNav.Size = new System.Drawing.Size(243, 17);
            this.checkBoxNav.TabIndex = 0;
            this.checkBoxNav.Text = "Display Navigator Text / Image Popup";
            this.checkBoxNav.UseVisualStyleBackColor = true;
            this.checkBoxNav.CheckedChanged += new System.EventHandler(this.checkBoxNav_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.checkBoxOKButton);
            this.groupBox3.Controls.Add(this.buttonModifyNav);
            this.groupBox3.Controls.Add(this.comboBoxTime);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.pictureBoxImage);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.numericUpDownNavDelay);
            this.groupBox3.Controls.Add(this.textBoxNav);
            this.groupBox3.Location = new System.Drawing.Point(9, 50);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(507, 174);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "  Text / Image Message  ";
            // 
            // checkBoxOKButton
            // 
            this.checkBoxOKButton.AutoSize = true;
            this.checkBoxOKButton.Checked = true;
            this.checkBoxOKButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOKButton.Enabled = false;
            this.checkBoxOKButton.Location = new System.Drawing.Point(182, 143);
            this.checkBoxOKButton.Name = "checkBoxOKButton";
            this.checkBoxOKButton.Size = new System.Drawing.Size(105, 17);
            this.checkBoxOKButton.TabIndex = 5;
            this.checkBoxOKButton.Text = "Show OK Button";
            this.checkBoxOKButton.UseVisualStyleBackColor = true;
            this.checkBoxOKButton.CheckedChanged += new System.EventHandler(this.checkBoxOKButton_CheckedChanged);
            // 
            // buttonModifyNav
            // 
            this.buttonModifyNav.Enabled = false;
            this.buttonModifyNav.Location = new System.Drawing.Point(153, 0);
            this.buttonModifyNav.Name = "buttonModifyNav";
            this.buttonModifyNav.Size = new System.Drawing.Size(114, 23);
            this.buttonModifyNav.TabIndex = 0;
            this.buttonModifyNav.Text = "Edit Text / Image...";
            this.buttonModifyNav.UseVisualStyleBackColor = true;
            this.buttonModifyNav.Click += new System.EventHandler(this.buttonModifyNav_Click);
            // 
            // comboBoxTime
            // 
            this.comboBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTime.Enabled = false;
            this.comboBoxTime.FormattingEnabled = true;
            this.comboBoxTime.Items.AddRange(new object[] {
            "5 seconds",
            "10 seconds",
            "15 seconds",
            "20 seconds",
            "25 seconds",
            "30 seconds",
            "1 minute",
            "5 minutes",
            "10 minutes"});
            this.comboBoxTime.Location = new System.Drawing.Point(373, 141);
            this.comboBoxTime.Name = "comboBoxTime";
            this.comboBoxTime.Size = new System.Drawing.Size(120, 21);
            this.comboBoxTime.TabIndex = 7;
            this.comboBoxTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxTime_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(110, 145);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "seconds";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(305, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Close after";
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxImage.ErrorImage = global::prirador.Properties.Resources.NoImage;
            this.pictureBoxImage.InitialImage = global::prirador.Properties.Resources.NoImage;
            this.pictureBoxImage.Location = new System.Drawing.Point(16, 29);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxImage.TabIndex = 31;
            this.pictureBoxImage.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(14, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Delay";
            // 
            // numericUpDownNavDelay
            // 
            this.numericUpDownNavDelay.Enabled = false;
            this.numericUpDownNavDelay.Location = new System.Drawing.Point(58, 141);
            this.numericUpDownNavDelay.Name = "numericUpDownNavDelay";
            this.numericUpDownNavDelay.Size = new System.Drawing.Size(46, 20);
            this.numericUpDownNavDelay.TabIndex = 3;
            this.numericUpDownNavDelay.ValueChanged += new System.EventHandler(this.numericUpDownNavDelay_ValueChanged);
            // 
            // textBoxNav
            // 
            this.textBoxNav.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNav.Location = new System.Drawing.Point(123, 29);
            this.textBoxNav.MaxLength = 200;
            this.textBoxNav.Multiline = true;
            this.textBoxNav.Name = "textBoxNav";
            this.textBoxNav.ReadOnly = true;
            this.textBoxNav.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxNav.Size = new System.Drawing.Size(370, 100);
            this.textBoxNav.TabIndex = 1;
            // 
            // SaveAnnouncementTimer
            // 
            this.SaveAnnouncementTimer.Interval = 1000;
            this.SaveAnnouncementTimer.Tick += new System.EventHandler(this.SaveAnnouncementTimer_Tick);
            // 
            // m_subHeader
            // 
            this.m_subHeader.Controls.Add(this.buttonExecuteAnnouncement);
            this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_subHeader.HasBottomBorder = true;
            this.m_subHeader.HasTopBorder = false;
            this.m_subHeader.Location = new System.Drawing.Point(1, 24);
            this.m_subHeader.Name = "m_subHeader";
            this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Secondary;
            this.m_subHeader.Size = new System.Drawing.Size(798, 23);
            this.m_subHeader.TabIndex = 19;
            // 
            // buttonExecuteAnnouncement
            // 
            this.buttonExecuteAnnouncement.BackColor = System.Drawing.Color.White;
            this.buttonExecuteAnnouncement.Enabled = false;
            this.buttonExecuteAnnouncement.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonExecuteAnnouncement.Location = new System.Drawing.Point(349, 0);
            this.buttonExecuteAnnouncement.Name = "buttonExecuteAnnouncement";
            this.buttonExecuteAnnouncement.Size = new System.Drawing.Size(100, 21);
            this.buttonExecuteAnnouncement.TabIndex = 1;
            this.buttonExecuteAnnouncement.Text = "Execute";
            this.buttonExecuteAnnouncement.UseVisualStyleBackColor = false;
            this.buttonExecuteAnnouncement.Click += new System.EventHandler(this.buttonExecuteAnnouncement_Click);
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new System.Drawing.Point(1, 1);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.Primary;
            this.gradientPanel1.Size = new System.Drawing.Size(798, 23);
            this.gradientPanel1.TabIndex = 18;
            this.gradientPanel1.Text = "Announcement";
            // 
            // ViewControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.m_subHeader);
            this.Controls.Add(this.gradientPanel1);
            this.MinimumSize = new System.Drawing.Size(800, 670);
            this.Name = "ViewControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(800, 670);
            this.panelContainer.ResumeLayout(false);
            this.groupBoxAudio.ResumeLayout(false);
            this.groupBoxAudio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAudioDelay)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNavDelay)).EndInit();
            this.m_subHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Designer generated code

        #region Event Handlers


        /// <summary>
        /// Fills every control from the given announcement, or clears and disables them all when it
        /// is null. It is called by the agent's selection event and by buttonModifyNav_Click to
        /// refresh the controls after a dialog edit.
        /// </summary>
        private void AnnouncementSelectionChanged(Announcement announcement)
        {
            // Invoke blocks until the UI thread has run this same method with the same argument.
            // The call on the worker thread then returns without touching any control.
            if (this.InvokeRequired)
            {
                // We're running on the wrong thread...switch threads.
                this.Invoke(new AnnouncementSelectionChangedHandler(AnnouncementSelectionChanged), new object[] { announcement });
                return;
            }

            // A pending delayed save still belongs to the announcement the controls show now, so
            // it is written before the controls are reloaded.
            if (SaveAnnouncementTimer.Enabled)
            {
                SaveAnnouncementTimer.Stop();
                SaveAnnouncement((Announcement)SaveAnnouncementTimer.Tag);
            }

            // Stays true until the end, so the programmatic changes below to check boxes, spinners
            // and combo boxes do not trigger saves.
            m_updating = true;

            m_currAnnouncement = announcement;

            if (announcement != null)
            {
                m_subHeader.Text = m_currAnnouncement.Name;
                buttonExecuteAnnouncement.Enabled = true;

                // Update the navigator UI
                checkBoxNav.Enabled = true;
                // The popup section counts as in use when there is an image, some display text, or
                // a display device ID and a variable ID that are both non-zero. For example, empty
                // text, no image, device ID 12 and variable ID 0 gives false.
                bool displayNav = !string.IsNullOrEmpty(m_currAnnouncement.ImageFile) || !string.IsNullOrEmpty(m_currAnnouncement.DisplayText) || (m_currAnnouncement.DisplayDeviceID != 0 && m_currAnnouncement.DisplayVariableID != 0);
                // Changing Checked raises checkBoxNav_CheckedChanged, which calls
                // UpdateNavSection. When the state already matches, no event fires, so the else
                // branch calls it directly and the section is refreshed exactly once either way.
                if (checkBoxNav.Checked != displayNav)
                    checkBoxNav.Checked = displayNav;
                else
                    UpdateNavSection();

                // Update the audio UI
                checkBoxAudio.Enabled = true;
                // Audio is in use only when AudioFile is non-empty. The same set-or-refresh
                // pattern as the navigator check box follows.
                bool playAudio = !string.IsNullOrEmpty(m_currAnnouncement.AudioFile);
                if (checkBoxAudio.Checked != playAudio)
                    checkBoxAudio.Checked = playAudio;
                else
                    UpdateAudioSection();

            }
            else
            {
                // With no announcement every input is emptied and disabled, so Execute and the
                // Add/Remove buttons cannot be used until a selection arrives. ErrorImage doubles
                // as the "no image" picture.
                m_subHeader.Text = "";
                buttonExecuteAnnouncement.Enabled = false;

                checkBoxNav.Enabled = false;
                checkBoxNav.Checked = false;
                buttonModifyNav.Enabled = false;
                pictureBoxImage.Image = pictureBoxImage.ErrorImage;
                textBoxNav.Text = "";
                numericUpDownNavDelay.Enabled = false;
                numericUpDownNavDelay.Value = 0;
                checkBoxOKButton.Enabled = false;
                comboBoxTime.Enabled = false;
                comboBoxTime.SelectedIndex = 0;
                listBoxNavigators.Enabled = false;
                listBoxNavigators.Items.Clear();
                buttonAddNav.Enabled = false;

                checkBoxAudio.Enabled = false;
                checkBoxAudio.Checked = false;
                comboBoxAudioFiles.Enabled = false;
                comboBoxAudioFiles.SelectedIndex = -1;
                buttonAudioAdd.Enabled = false;
                buttonAudioDelete.Enabled = false;
                numericUpDownAudioDelay.Enabled = false;
                numericUpDownAudioDelay.Value = 0;
                buttonAddRoom.Enabled = false;
                // Room controls are disposed (from a copy of the list, which disposing shortens) before the panel is cleared, because clearing alone
                // would leave their handles alive.
                foreach(Control room in new ArrayList(panel.Controls))
                    room.Dispose();
                panel.Controls.Clear();

            }
            
            m_updating = false;
        }

        /// <summary>
        /// This button is enabled only while an announcement is selected, so m_currAnnouncement is
        /// non-null here. The announcement is run by ID through the agent and a confirmation is
        /// then shown; the result of ExecuteAnnouncement is not examined.
        /// </summary>
        private void buttonExecuteAnnouncement_Click(object sender, EventArgs e)
        {
            m_agent.ExecuteAnnouncement(m_currAnnouncement.ID);
            string message = "The '" + m_currAnnouncement.Name + "' Announcement has executed";
            MessageBox.Show(this, message, "Execute Announcement", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // -- Navigator


        private void checkBoxNav_CheckedChanged(object sender, EventArgs e)
        {
            // The section is refreshed first. When the box is unchecked, the cleared text, delay
            // and navigator list are therefore what SaveAnnouncement copies into the announcement.
            UpdateNavSection();

            // Save the announcement, unless we are just updating the UI.
            if (!m_updating)
                SaveAnnouncement(m_currAnnouncement);
        }

        /// <summary>
        /// Enables the popup controls to match checkBoxNav, then either fills them from
        /// m_currAnnouncement or resets them. m_currAnnouncement must be non-null whenever the box
        /// is checked, because every field below is read from it.
        /// </summary>
        private void UpdateNavSection()
        {
            buttonModifyNav.Enabled = checkBoxNav.Checked;
            numericUpDownNavDelay.Enabled = checkBoxNav.Checked;
            checkBoxOKButton.Enabled = checkBoxNav.Checked;
            comboBoxTime.Enabled = checkBoxNav.Checked;
            listBoxNavigators.Enabled = checkBoxNav.Checked;
            buttonAddNav.Enabled = checkBoxNav.Checked;

            if (checkBoxNav.Checked)
            {
                if (!String.IsNullOrEmpty(m_currAnnouncement.ImageFile))
                {
                    // Only addresses beginning with "http:" or "https:" are fetched as URLs. Any
                    // other non-empty value is treated as an image file name on the controller.
                    if (m_currAnnouncement.ImageFile.StartsWith("http:") || m_currAnnouncement.ImageFile.StartsWith("https:"))
                    {
                        // this is a url - try to load it
                        try
                        {
                            // The image is fetched in the background. The picture box shows its
                            // InitialImage while loading and its ErrorImage if the load fails.
                            pictureBoxImage.LoadAsync(m_currAnnouncement.ImageFile);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, "Unable to load specified URL: " + m_currAnnouncement.ImageFile + ". Reason: " + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // The URL is cleared only on the in-memory announcement, and the
                            // change reaches the controller with the next save.
                            m_currAnnouncement.ImageFile = "";
                        }
                    }
                    else
                    {
                        // Load the image from the controller.
                        Image img = C4System.Instance.FileManager.LoadAnnouncementImageOnController(m_currAnnouncement.ImageFile);
                        // A null image from the file manager is shown as the error picture, so the
                        // previous announcement's image does not stay on screen.
                        if (img != null)
                            pictureBoxImage.Image = img;
                        else
                            pictureBoxImage.Image = pictureBoxImage.ErrorImage;
                    }
                }
                else
                   pictureBoxImage.Image = pictureBoxImage.ErrorImage;

                // The stored text is shown first, and the variable check just below may replace
                // it.
                textBoxNav.Text = m_currAnnouncement.DisplayText;
                checkBoxOKButton.Checked = m_currAnnouncement.OKButton;

                // A bound variable takes the place of the typed text in the box. SaveAnnouncement
                // blanks DisplayText under the same condition, so the "Value of:" label is never
                // stored as text.
                if (m_currAnnouncement.DisplayDeviceID != 0 && m_currAnnouncement.DisplayVariableID != 0)
                    textBoxNav.Text = "Value of: " + m_currAnnouncement.VariableName;

                // The delay is stored in milliseconds and shown in seconds. SaveAnnouncement
                // multiplies by 1000 again, so a 4 in the spinner is saved as 4000.
                numericUpDownNavDelay.Value = Convert.ToInt32(m_currAnnouncement.VideoDelay / 1000);

                // DisplayTimeout is in milliseconds and maps onto the nine entries of the list;
                // see SetComboBoxTime for values that do not match.
                SetComboBoxTime(m_currAnnouncement.DisplayTimeout);

                // The list is rebuilt from the announcement, and SaveAnnouncement later copies the
                // list back. Navigators whose device is gone are skipped here, so they drop out of
                // the announcement at the next save.
                listBoxNavigators.Items.Clear();
                foreach (AnnouncementNavigator navigator in m_currAnnouncement.Navigators)
                {
                    if(navigator.Device != null) //If the Device has been deleted, show nothing...
                    {
                        listBoxNavigators.Items.Add(navigator);
                    }
                }

                if (listBoxNavigators.Items.Count > 0)
                    listBoxNavigators.SelectedIndex = 0;
            }
            else
            {
                // When the user unchecks the box, these cleared values become the saved state:
                // empty text, delay 0, the first timeout (5 seconds) and no navigators.
                pictureBoxImage.Image = pictureBoxImage.ErrorImage;
                textBoxNav.Text = "";
                numericUpDownNavDelay.Value = 0;
                comboBoxTime.SelectedIndex = 0;
                listBoxNavigators.Items.Clear();
            }
        }

        /// <summary>
        /// Opens the navigator editor on the current announcement. On OK the image, text and
        /// display variable are taken from the dialog, the announcement is saved, and all controls
        /// are reloaded. The dialog is disposed whether or not OK was chosen.
        /// </summary>
        private void buttonModifyNav_Click(object sender, EventArgs e)
        {
            NavigatorForm nform = new NavigatorForm(m_currAnnouncement);

            if (nform.ShowDialog() == DialogResult.OK)
            {
                m_currAnnouncement.ImageFile = nform.ImageFile;
                // The text goes into the text box rather than the announcement, because
                // SaveAnnouncement reads DisplayText from textBoxNav.
                textBoxNav.Text = nform.DisplayText;

                // The IDs are reset first so that choosing no variable in the dialog removes an
                // earlier binding. Both IDs must be non-zero for the announcement to count as
                // bound.
                m_currAnnouncement.DisplayDeviceID = 0;
                m_currAnnouncement.DisplayVariableID = 0;

                Variable var = nform.DisplayVar;
                if (var != null)
                {
                    m_currAnnouncement.VariableName = var.Name;
                    m_currAnnouncement.DisplayDeviceID = var.DeviceID;
                    m_currAnnouncement.DisplayVariableID = var.VariableID;
                }


                if (m_currAnnouncement.DisplayDeviceID != 0 && m_currAnnouncement.DisplayVariableID != 0)
                    textBoxNav.Text = "Value of: " + m_currAnnouncement.VariableName;

                SaveAnnouncement(m_currAnnouncement);

                // Reloading through the selection handler checks again whether the popup section
                // is in use and redraws the image and text with m_updating set.
                AnnouncementSelectionChanged(m_currAnnouncement);
            } 
            nform.Dispose();
        }

        /// <summary>
        /// A delay change is saved on the timer's one-second tick rather than for each step. The
        /// Tag fixes which announcement gets saved, and AnnouncementSelectionChanged saves that
        /// pending change early if the selection moves first.
        /// </summary>
        private void numericUpDownNavDelay_ValueChanged(object sender, EventArgs e)
        {
            if (m_updating)
                return;

            SaveAnnouncementTimer.Tag = m_currAnnouncement;
            SaveAnnouncementTimer.Start();
        }

        private void buttonAddNav_Click(object sender, EventArgs e)
        {
            // Browses devices of the listed types, with the announcement's current navigator
            // devices already checked. On OK the list box is replaced by the checked devices and
            // the announcement is saved.
            BrowseSystemItemsForm form = new BrowseSystemItemsForm();

            string[] typeList = { "quasario_10button_keypad.c4i",
                                  "quasario_10button_keypad_ip_quasario.c4i",
                                  "quasario_ec100.c4i",
                                  "quasario_lg200.c4i",
                                  "beldenix.c4i",
                                  "beldenixv2.c4i",
                                  "quasario_hc300.c4i",
                                  "quasario_hc300v2.c4i",
                                  "dravaren.c4i",
                                  "melvanex.c4i",
                                  "quasario_mediacontroller.c4i",
                                  "quasario_minicontroller.c4i",
                                  "quasario_minicontroller_v2.c4i",
                                  "quasario_touchscreen.c4i",
                                  "quasario_touchscreen_v2.c4i", 
                                  "telsavik.c4i",
                                  "telsavikp.c4i",
                                  "quasario_touchscreen_z10.c4i",
                                  "quasario_touchscreen_c5.c4i",
                                  "quasario_touchscreen_c7.c4i" };

            form.Description = "Choose the navigators to add or remove";
            // Only devices whose type name is one of these entries are offered.
            form.DeviceTypes = typeList;

            ArrayList checkedNavigators = new ArrayList();
            foreach (AnnouncementNavigator navigator in m_currAnnouncement.Navigators)
            {
                if (navigator.Device != null)
                {
                    checkedNavigators.Add(navigator.Device);
                }
            }
            // Navigators whose device has been deleted are left out of the checked set, so they
            // vanish once the dialog returns OK.
            form.CheckedItems = checkedNavigators;

            if (form.ShowDialog() == DialogResult.OK)
            {
                ArrayList items = form.CheckedItems;

                listBoxNavigators.Items.Clear();
                foreach (Device device in items)
                {
                    // Each checked device gets a new AnnouncementNavigator. SaveAnnouncement then
                    // copies these list entries into the announcement's Navigators.
                    listBoxNavigators.Items.Add(new AnnouncementNavigator(device));
                }

                SaveAnnouncement(m_currAnnouncement);
            }
            form.Dispose();
        }

        // -- Audio

        private void checkBoxAudio_CheckedChanged(object sender, EventArgs e)
        {
            // The section is refreshed first. Unchecking sets the file selection to -1, which
            // empties the combo text, so the save writes an empty AudioFile, and an empty
            // AudioFile is what marks audio as off.
            UpdateAudioSection();

            // Save the announcement, unless we are just updating the UI.
            if (!m_updating)
                SaveAnnouncement(m_currAnnouncement);
        }

        /// <summary>
        /// The audio counterpart of UpdateNavSection. It enables the audio controls to match
        /// checkBoxAudio, then fills or clears the file list, the delay and the room controls.
        /// </summary>
        private void UpdateAudioSection()
        {
            comboBoxAudioFiles.Enabled = checkBoxAudio.Checked;
            buttonAudioAdd.Enabled = checkBoxAudio.Checked;
            buttonAudioDelete.Enabled = checkBoxAudio.Checked;
            numericUpDownAudioDelay.Enabled = checkBoxAudio.Checked;
            buttonAddRoom.Enabled = checkBoxAudio.Checked;

            if (checkBoxAudio.Checked)
            {
                // During a reload this runs inside the caller's m_updating window. When the user
                // checks the box, the selection change made here can start a save of its own
                // before the check-box handler saves again.
                PopulateAudioFiles();
                comboBoxAudioFiles.Text = m_currAnnouncement.AudioFile;
                // Milliseconds are shown as seconds, as for the navigator delay.
                numericUpDownAudioDelay.Value = Convert.ToInt32(m_currAnnouncement.AudioDelay / 1000);

                // SuspendLayout keeps the flow panel from reflowing after each added room control
                // until ResumeLayout is called.
                panel.SuspendLayout();
                foreach (Control RoomControlItem in new ArrayList(panel.Controls))
                    RoomControlItem.Dispose();
                panel.Controls.Clear();

                // Add each Room to the flow layout panel
                foreach (AnnouncementRoom room in m_currAnnouncement.Rooms)
                {
                    //Only bother showing this room if it is still around. (ie it wasn't deleted.)
                    if(room.Room != null && room.Room.AudioSelectionDevice != null)  
                    {
                        // Each RoomControl is tagged with its AnnouncementRoom, so RemoveRoom and
                        // buttonAddRoom_Click can match controls by room ID. SaveAnnouncement
                        // reads the room back through the control's Room property.
                        RoomControl roomControl = new RoomControl(this, room);
                        roomControl.Tag = room;
                        roomControl.RemoveRoomEvent += new RemoveRoomHandler(RemoveRoom);
                        roomControl.VolumeChangedEvent += new VolumeChangedHandler(VolumeChanged);
                        panel.Controls.Add(roomControl);
                    }
                }

                panel.ResumeLayout();
            }
            else
            {
                // An index of -1 empties the combo text, so the next save writes an empty
                // AudioFile.
                comboBoxAudioFiles.SelectedIndex = -1;
                numericUpDownAudioDelay.Value = 0;

                foreach (Control RoomControlItem in new ArrayList(panel.Controls))
                    RoomControlItem.Dispose();
                panel.Controls.Clear();
            }
        }

        /// <summary>
        /// Choosing a different file saves at once, with no timer.
        /// </summary>
        private void comboBoxAudioFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_updating)
                return;

            SaveAnnouncement(m_currAnnouncement);
        }

        /// <summary>
        /// Copies each chosen .wav file that passes the format check to media\announcements on the
        /// controller, provided the total size of the wave files there stays within
        /// Agent.MAX_AUDIO_BYTES.
        /// </summary>
        private void buttonAudioAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select New Audio File";
            openFileDialog.Filter = "Wave files|*.wav";
            openFileDialog.Multiselect = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // This relative destination is passed to CopyFileToController. The size check
                // below reads the same folder through a UNC share built from the controller's IP
                // address, in the form \\<address>\media\announcements.
                string toPath = Path.Combine(
                    "media",
                    "announcements"
                    );

                string[] files = openFileDialog.FileNames;
                foreach (string fullPath in files)
                {
                    string fromDirectory = Path.GetDirectoryName(fullPath);
                    string fileName = Path.GetFileName(fullPath);
                    FileInfo fileInfo = new FileInfo(fullPath);
                    long newFileSize = fileInfo.Length;

                    // A file that fails the check is skipped after CheckWaveForSupportedFormats
                    // has shown its own error, and the remaining files are still tried.
                    if (CheckWaveForSupportedFormats(fileInfo))
                    {
                        
                            //Check to see if adding the file will not exceed the total size limit we have set aside for announcement audio.
                            string networkAnnouncementPath = string.Format("\\\\{0}\\{1}",
                                C4System.Instance.Controller.IPAddress,
                                Path.Combine("media", "announcements"));
                            // The size is measured again for every file, so files copied earlier
                            // in the same batch count toward the limit.
                            long currentFileSize = C4System.Instance.FileManager.GetDirectorySize(networkAnnouncementPath, "*.wav");
                            // For example, with 900 bytes used, a limit of 1000 and a 150-byte
                            // file, the total of 1050 is over the limit and the file is refused. A
                            // total of exactly 1000 is allowed.
                            if (currentFileSize + newFileSize <= Agent.MAX_AUDIO_BYTES)
                            {
                                //We are still within our limit, go ahead and add it to the controller.
                                C4System.Instance.FileManager.CopyFileToController(toPath, fromDirectory, fileName);
                                PopulateAudioFiles();
                            }
                            else 
                            {
                                // Files already copied in this batch stay on the controller.
                                MessageBox.Show("There is not enough space to add the audio file(s).\n" +
                                "Announcement audio files currently take up " + currentFileSize + " bytes out of " + Agent.MAX_AUDIO_BYTES + " allowed.\n" +
                                "Try deleting files that are not in use.",
                                "Audio file limit reached",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return; //Fail out instead of going on to see if more files will fit.
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the RIFF/WAVE header and returns true only for uncompressed PCM with at most 2
        /// channels, one of the listed sample rates, and 8 or 16 bits per sample. Every problem is
        /// raised as an exception inside the try, shown once by the catch, and turned into false.
        /// The finally block closes the stream on every path.
        /// </summary>
        private bool CheckWaveForSupportedFormats(FileInfo fileInfo)
        {
            FileStream fileStream = null;

            // 4 byte buffer to copy into from the file stream
            byte[] bufNextBytes = new byte[4];
            int numBytesRead = 0;

            try
            {
                // The expected layout is "RIFF", a 4-byte size, "WAVE", then chunks that each
                // begin with a 4-byte ID and a 4-byte little-endian length.
                fileStream = fileInfo.OpenRead();

                // Check to see that this wav file has a valid RIFF header
                numBytesRead = fileStream.Read(bufNextBytes, 0, 4);
                if (numBytesRead < 4 || Encoding.ASCII.GetString(bufNextBytes, 0, 4) != "RIFF")
                    throw new Exception("The file " + fileInfo.Name + " is not a WAV file or is corrupted.");

                // Discard Riff Chunk Size
                for (int i = 0; i < 4; i++)
                    if (fileStream.ReadByte() < 0)
                        throw new Exception("The file " + fileInfo.Name + " is corrupt. (No format chunk.)");

                // Check that this is wav file
                numBytesRead = fileStream.Read(bufNextBytes, 0, 4);
                if (numBytesRead < 4 || Encoding.ASCII.GetString(bufNextBytes, 0, 4) != "WAVE")
                    throw new Exception("The file " + fileInfo.Name + " is not a WAV file or is corrupted.");

                // We now know that the RIFF & WAVE headers are valid
                // Read the chunks until we find the "fmt" chunk

                bool fmtFound = false;

                // Chunks before "fmt " are skipped by their stated length. Reaching the end of the
                // file, or meeting a "data" chunk first, rejects the file.
                while (fmtFound == false)
                {

                    // Read a chunk type
                    numBytesRead = fileStream.Read(bufNextBytes, 0, 4);
                    if (numBytesRead < 4)
                        throw new Exception("The file " + fileInfo.Name + " is corrupt. (No format chunk.)");

                    string chunkType = Encoding.ASCII.GetString(bufNextBytes, 0, 4);

                    // Read the chunk length
                    int chunkLength = ReadValue(fileStream, 4, fileInfo);
                    // The format fields read below take 16 bytes (2+2+4+4+2+2). This length check
                    // applies to whatever chunk was just read.
                    if (chunkLength < 16)
                        throw new Exception("The file " + fileInfo.Name + " is corrupt. (Bad format chunk length.)");

                    if (chunkType == "fmt ")
                    {
                        fmtFound = true;

                        // In a WAV fmt chunk these fields are, in order, format tag, channel
                        // count, sample rate, byte rate, block align and bits per sample. Bytes
                        // after the first 16 are not read, and parsing ends once this chunk is
                        // found.
                        int audioFormat = ReadValue(fileStream, 2, fileInfo);
                        int numberOfChannels = ReadValue(fileStream, 2, fileInfo);
                        int sampleRate = ReadValue(fileStream, 4, fileInfo);
                        // Discard Bytes per second, block align
                        ReadValue(fileStream, 4, fileInfo);
                        ReadValue(fileStream, 2, fileInfo);
                        int bitsPerSample = ReadValue(fileStream, 2, fileInfo);

                        // A format tag of 1 means uncompressed PCM, so any compressed wave file is
                        // refused.
                        if (audioFormat != 1)
                            throw new Exception("The file " + fileInfo.Name + " is in an unsupported format.");

                        if (numberOfChannels > 2)
                            throw new Exception("The file " + fileInfo.Name + " has more than 2 channels of audio. (Only Mono and Stereo are supported.)");

                        // Only these seven rates are accepted. For example, 44100 passes, while
                        // 96000 is refused with the list of rates in the message.
                        switch (sampleRate)
                        {
                            case 8000:
                            case 16000:
                            case 32000:
                            case 48000:
                            case 11025:
                            case 22050:
                            case 44100:
                                break;

                            default:
                                throw new Exception("The file " + fileInfo.Name + " is encoded at a sample rate of " + sampleRate + ". (Supported rates are 8000, 16000, 32000, 48000, 11025, 22050, 44100.)");
                        }

                        switch (bitsPerSample)
                        {
                            case 8:
                            case 16:
                                break;

                            default:
                                throw new Exception("The file " + fileInfo.Name + " is encoded with " + bitsPerSample + " bits per sample. (Supported bits per sample are 8 and 16.)");
                        }
                    }
                    else if (chunkType == "data")
                        throw new Exception("The file " + fileInfo.Name + " is corrupt. (Illegal data found before format chunk.)");
                    else
                    {
                        // Discard the chunk, this chunk isn't supported by us
                        for (int i = 0; i < chunkLength; i++)
                            if (fileStream.ReadByte() < 0)
                                throw new Exception("The file " + fileInfo.Name + " is corrupt. (No format chunk.)");
                    }
                }
            }
            catch (Exception ax)
            {
                MessageBox.Show(this, ax.Message, "Error reading WAV file!", MessageBoxButtons.OK, MessageBoxIcon.Error);
               
                return false;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Reads the given number of bytes as a little-endian unsigned value. For example, the
        /// bytes 0x44 0xAC 0x00 0x00 give 0x44 + (0xAC &lt;&lt; 8) = 44100. It throws if the stream
        /// ends early.
        /// </summary>
        private int ReadValue(FileStream stream, int bytes, FileInfo fileInfo)
        {
            int value = 0;
            int nextInt = 0;

            for (int i = 0; i < bytes; i++)
            {
                nextInt = stream.ReadByte();
                if (nextInt >= 0)
                {
                    value += nextInt << (i * 8);
                }
                else
                {
                    throw new Exception("The file " + fileInfo.Name + "is corrupt.");
                }
            }

            return value;
        }

        /// <summary>
        /// Lists the wave files on the controller share, lets the user pick any of them to delete,
        /// deletes each one and refills the file list.
        /// </summary>
        private void buttonAudioDelete_Click(object sender, EventArgs e)
        {
            string networkAnnouncementPath = string.Format("\\\\{0}\\{1}",
                C4System.Instance.Controller.IPAddress,
                Path.Combine("media", "announcements"));

            ArrayList files = C4System.Instance.FileManager.GetAllFilesInDirectory(networkAnnouncementPath,"*.wav");

            if (files.Count != 0)
            {
                SelectMediaForm selectMediaForm = new SelectMediaForm(files,
                                                                      "Delete Announcement Audio");

                if (selectMediaForm.ShowDialog() == DialogResult.OK)
                {
                    // Check to see if any items are selected
                    ListBox.SelectedObjectCollection selectedFiles = selectMediaForm.SelectedFiles;

                    foreach (string fileName in selectedFiles)
                    {
                        if (fileName != "")
                        {
                            // Entries are handled as names without an extension, so ".wav" is
                            // appended; for example, "chime" deletes chime.wav.
                            string deleteFileName = fileName + ".wav";

                            // Delete media on controller
                            C4System.Instance.FileManager.DeleteFileOnController(Path.Combine("media",
                                                                                              "announcements"),
                                                                                 deleteFileName);
                        }
                    }
                    // If the announcement's own file was deleted, PopulateAudioFiles selects the
                    // first remaining file, if there is one.
                    PopulateAudioFiles();
                }
                selectMediaForm.Dispose();
            }
            else
                MessageBox.Show("Could not locate any wave files on controller.","Delete Audio File",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }

        /// <summary>
        /// An audio delay change is saved through the same one-second timer as the navigator delay.
        /// </summary>
        private void numericUpDownAudioDelay_ValueChanged(object sender, EventArgs e)
        {
            if (m_updating)
                return;

            SaveAnnouncementTimer.Tag = m_currAnnouncement;
            SaveAnnouncementTimer.Start();
        }

        /// <summary>
        /// Offers the announcement's current rooms, already checked, plus every room in the system
        /// that has an audio selection device. It then syncs the room controls with the rooms the
        /// user checked and saves.
        /// </summary>
        private void buttonAddRoom_Click(object sender, EventArgs e)
        {
            ArrayList availableRooms = new ArrayList();
            ArrayList checkedRooms = new ArrayList();

            //Add the already selected rooms to to the list of options, and to the list that it checked.
            foreach (AnnouncementRoom room in m_currAnnouncement.Rooms)
            {
                //Ignore the room if it has been deleted.
                if (room.Room != null)
                {
                    // Each existing room is looked up by ID so the browse form receives the system
                    // item for it.
                    SystemItem item = C4System.Instance.ItemManager.ItemFromID(room.ID);
                    availableRooms.Add(item);
                    checkedRooms.Add(item);
                }

            }

            //now add any unchecked rooms that exist for us to pick from.
            ArrayList allRoomsInSytem = C4System.Instance.ItemManager.GetRoomsInItem(C4System.Instance.SystemRoot);

            foreach (Room room in allRoomsInSytem)
	        {
                // Only rooms with an audio selection device can carry audio, and rooms already in
                // the list are not added twice.
                if (room.AudioSelectionDevice != null && !availableRooms.Contains(room))
                {
                    availableRooms.Add(room);
                }
	        }

            if (availableRooms.Count > 0)
            {
                BrowseSystemItemsForm form = new BrowseSystemItemsForm();

                string[] typeList = { "roomdevice.c4i" };

                form.Description = "Choose the rooms to add or remove";
                form.DeviceTypes = typeList;
                // The callback limits the items the browse form shows to the rooms collected
                // above.
                form.AddItemCallback = (SystemItem item) =>
                                            {
                                                return availableRooms.Contains(item);
                                            };
                form.CheckedItems = checkedRooms;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    //Add any new rooms to the UI
                    foreach (SystemItem roomItem in form.CheckedItems)
                    {
                        // A room is new if it was checked in the dialog and its ID is not in
                        // m_currAnnouncement.Rooms. Rooms still holds the last saved set, because
                        // only SaveAnnouncement rewrites it from the panel.
                        bool found = false;

                        //See if this room exists in the UI.
                        foreach(AnnouncementRoom ar in m_currAnnouncement.Rooms)
                        {
                            if (roomItem.ID == ar.ID)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            //Add the room.
                            AnnouncementRoom announcementRoom = new AnnouncementRoom((Room)roomItem, 0);
                            RoomControl roomControl = new RoomControl(this, announcementRoom);
                            roomControl.Tag = announcementRoom;
                            roomControl.RemoveRoomEvent += new RemoveRoomHandler(RemoveRoom);
                            roomControl.VolumeChangedEvent += new VolumeChangedHandler(VolumeChanged);
                            panel.Controls.Add(roomControl);
                        }
                    }

                    //Find any rooms we need to delete from the UI
                    ArrayList removeRoomsList = new ArrayList();
                    //go through all of the rooms in this Announcement
                    foreach (AnnouncementRoom ar in m_currAnnouncement.Rooms)
                    {
                        bool found = false;
                        //go through all of the checked rooms we got back from the browse list.
                        foreach (SystemItem roomItem in form.CheckedItems)
                        {
                            //see if we found it.
                            if(roomItem.ID == ar.ID)
                            {
                                found = true;
                                break;
                            }
                        }
                        //if we didn't find it in the list of checked rooms, then add it to our room remove list.
                        if(!found)
                        {
                            // IDs are collected first and removed afterwards, because controls
                            // cannot be removed from the room collection while it is being
                            // enumerated.
                            removeRoomsList.Add(ar.ID);
                        }
                    }

                    //now rescurse through the list of UI elements, and remove the UI element that are in our projected removal list.
                    foreach (int roomId in removeRoomsList)
                    {
                        foreach (Control roomItem in panel.Controls)
                        {
                            AnnouncementRoom  ar = (AnnouncementRoom)roomItem.Tag;
                            if (ar.ID == roomId)
                            {
                                //We got it, delete it and go on to the next ID.
                                panel.Controls.Remove(roomItem);
                                roomItem.Dispose();
                                // Leaving the inner loop right after Remove keeps the changed
                                // collection from being enumerated again.
                                break;
                            }
                        }
                    }

                    // Rooms is rebuilt from the panel, so the added and removed controls become
                    // the announcement's rooms.
                    SaveAnnouncement(m_currAnnouncement);
                }
                form.Dispose();
            }
            else
            {
                MessageBox.Show(this, "There are no rooms with an audio endpoint set.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // -- General


        private void SaveAnnouncement(Announcement announcement)
        {
            // Copies every control's value into the announcement and sends it through
            // ModifyAnnouncement, so the controls are the source of truth. The announcement comes
            // from the timer's Tag or from m_currAnnouncement and must be non-null.
            announcement.DisplayText = textBoxNav.Text;

            // When a variable is bound, no stored text is kept, which drops the "Value of:" label
            // shown in the box.
            if (announcement.DisplayDeviceID != 0 && announcement.DisplayVariableID != 0)
                announcement.DisplayText = "";

            // Seconds in the spinners are turned back into milliseconds; for example, 2 becomes
            // 2000.
            announcement.VideoDelay = Convert.ToInt32(numericUpDownNavDelay.Value * 1000);
            announcement.DisplayTimeout = GetComboBoxTime();

            announcement.AudioFile = comboBoxAudioFiles.Text;
            announcement.AudioDelay = Convert.ToInt32(numericUpDownAudioDelay.Value * 1000);

            announcement.OKButton = checkBoxOKButton.Checked;

            //save the list of navigators
            announcement.Navigators.Clear();
            // Navigators and Rooms are cleared and refilled from the list box and the panel. The
            // cast below requires every control in the panel to be a RoomControl.
            foreach (AnnouncementNavigator navigator in listBoxNavigators.Items)
            {
                announcement.Navigators.Add(navigator);
            }

            //save the list of audio endpoints
            announcement.Rooms.Clear();
            foreach (RoomControl room in panel.Controls)
            {
                announcement.Rooms.Add(room.Room);
            }

            string message;
            // On failure the agent's message is added to the error shown. The in-memory
            // announcement keeps the new values either way.
            if (!m_agent.ModifyAnnouncement(announcement, out message))
            {
                MessageBox.Show(this, "Unable to send changes to the controller. " + message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The timer is stopped first so that one start leads to one save. The Tag holds the
        /// announcement that was current when the edit began.
        /// </summary>
        private void SaveAnnouncementTimer_Tick(object sender, EventArgs e)
        {
            SaveAnnouncementTimer.Stop();
            SaveAnnouncement((Announcement)SaveAnnouncementTimer.Tag);
        }

        /// <summary>
        /// Maps a timeout in milliseconds to its list entry; for example, 15000 selects index 2,
        /// "15 seconds". An unlisted value such as 45000 falls back to index 5, "30 seconds", and
        /// GetComboBoxTime turns that into 30000 at the next save.
        /// </summary>
        private void SetComboBoxTime(int time)
        {
            int t = time;

            switch (t)
            {
                case 5000:
                    comboBoxTime.SelectedIndex = 0;
                    break;

                case 10000:
                    comboBoxTime.SelectedIndex = 1;
                    break;

                case 15000:
                    comboBoxTime.SelectedIndex = 2;
                    break;

                case 20000:
                    comboBoxTime.SelectedIndex = 3;
                    break;

                case 25000:
                    comboBoxTime.SelectedIndex = 4;
                    break;

                case 30000:
                    comboBoxTime.SelectedIndex = 5;
                    break;

                case 60000:
                    comboBoxTime.SelectedIndex = 6;
                    break;

                case 300000:
                    comboBoxTime.SelectedIndex = 7;
                    break;

                case 600000:
                    comboBoxTime.SelectedIndex = 8;
                    break;

                default:
                    comboBoxTime.SelectedIndex = 5;
                    break;

            }
            mLastSelectedIndex = comboBoxTime.SelectedIndex;
        }

        /// <summary>
        /// The reverse of SetComboBoxTime: it turns the selected index into milliseconds. An index
        /// of -1 or any index outside 0 to 8 gives 30000.
        /// </summary>
        private int GetComboBoxTime()
        {
            switch (comboBoxTime.SelectedIndex)
            {
                case 0:
                    return 5000;
                case 1:
                    return 10000;
                case 2:
                    return 15000;
                case 3:
                    return 20000;
                case 4:
                    return 25000;
                case 5:
                    return 30000;
                case 6:
                    return 60000;
                case 7:
                    return 300000;
                case 8:
                    return 600000;
                default:
                    return 30000;
            }
        }

        /// <summary>
        /// Raised by a RoomControl. The change is saved through the timer unless a reload is in
        /// progress.
        /// </summary>
        private void VolumeChanged()
        {
            if (m_updating)
                return;

            SaveAnnouncementTimer.Tag = m_currAnnouncement;
            SaveAnnouncementTimer.Start();
        }

        /// <summary>
        /// Raised by a RoomControl's remove event. It removes the control whose tagged room has
        /// this ID, leaving the loop right after Remove, and then saves so that Rooms is rebuilt
        /// without that room.
        /// </summary>
        private void RemoveRoom(int id)
        {
            foreach (Control RoomControlItem in panel.Controls)
            {
                AnnouncementRoom room = (AnnouncementRoom)RoomControlItem.Tag;
                if (room.ID == id)
                {
                    panel.Controls.Remove(RoomControlItem);
                    break;
                }
            }

            SaveAnnouncement(m_currAnnouncement);
        }

        /// <summary>
        /// Refills the file list from the controller share. If the share has no wave files, the
        /// list is left empty with no selection. Otherwise the announcement's file is selected if
        /// it is present, or the first entry if not.
        /// </summary>
        private void PopulateAudioFiles()
        {
            // Populate audio stuff
            comboBoxAudioFiles.Items.Clear();

            string networkAnnouncementPath = string.Format("\\\\{0}\\{1}",
                C4System.Instance.Controller.IPAddress,
                Path.Combine("media", "announcements"));

            ArrayList files = C4System.Instance.FileManager.GetAllFilesInDirectory(networkAnnouncementPath, "*.wav");

            if (files.Count == 0)
                return;

            foreach (string fileName in files)
            {
                comboBoxAudioFiles.Items.Add(fileName);
            }

            int index = 0;

            if (comboBoxAudioFiles.Items.Contains(m_currAnnouncement.AudioFile))
            {
                index = comboBoxAudioFiles.Items.IndexOf(m_currAnnouncement.AudioFile);
            }
            comboBoxAudioFiles.SelectedIndex = index;
        }

        /// <summary>
        /// Toggling the OK button option is saved through the timer.
        /// </summary>
        private void checkBoxOKButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_updating)
                return;

            SaveAnnouncementTimer.Tag = m_currAnnouncement;
            SaveAnnouncementTimer.Start();
        }

        /// <summary>
        /// The index is recorded before the timed save. During a reload, SetComboBoxTime records it
        /// instead.
        /// </summary>
        private void comboBoxTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_updating)
                return;

            mLastSelectedIndex = comboBoxTime.SelectedIndex;
            SaveAnnouncementTimer.Tag = m_currAnnouncement;
            SaveAnnouncementTimer.Start();
        }
        #endregion Event Handlers

        #region Data Members
        private IContainer components;
        private Quasario.Designer.Controls.GradientPanel gradientPanel1;
        private Quasario.Designer.Controls.GradientPanel m_subHeader;
        private System.Windows.Forms.Button buttonAddRoom;
        private System.Windows.Forms.Button buttonExecuteAnnouncement;
        private System.Windows.Forms.Panel panelContainer;
        private TextBox textBoxNav;
        private CheckBox checkBoxNav;
        private Button buttonModifyNav;
        private CheckBox checkBoxAudio;
        private ComboBox comboBoxAudioFiles;
        private Button buttonAudioDelete;
        private Button buttonAudioAdd;
        private ComboBox comboBoxTime;
        private Label label1;
        private Label label4;
        private NumericUpDown numericUpDownAudioDelay;
        private Label label5;
        private Label label2;
        private NumericUpDown numericUpDownNavDelay;
        private Button buttonAddNav;
        private ListBox listBoxNavigators;
        private Label label3;

        /// <summary>
        /// Supplies selection events and performs execute and modify calls. It is null only when
        /// the parameterless constructor was used.
        /// </summary>
        private readonly Agent m_agent;
        /// <summary>
        /// Null when nothing is selected. Handlers other than the selection handler assume it is
        /// non-null, because their controls are disabled while it is null.
        /// </summary>
        private Announcement m_currAnnouncement;

        /// <summary>
        /// Ticks once after 1000 ms, and its Tag carries the announcement that the pending save
        /// belongs to.
        /// </summary>
        private System.Windows.Forms.Timer SaveAnnouncementTimer;
        /// <summary>
        /// Holds only RoomControls, each tagged with its AnnouncementRoom.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel panel;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private GroupBox groupBoxAudio;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private CheckBox checkBoxOKButton;
        /// <summary>
        /// True only while AnnouncementSelectionChanged is reloading the controls.
        /// </summary>
        private bool m_updating;
        private Label label6;
        /// <summary>
        /// The timeout index last set either by SetComboBoxTime or by the user.
        /// </summary>
        private int mLastSelectedIndex;
        #endregion Data Members

    }
}
