/*
 * Turns button, spinner and combo-box choices into tuner commands and hands each one to listeners
 * through the CodeItemChanged event as a command type, a description text and the command's data.
 * Each handler first clears checked marks: UncheckGroup clears the four channel-set buttons and
 * UncheckForm clears the nineteen other buttons. It then looks up a DriverCommand in the driver's
 * Commands by a Command enum name and passes it to Send. Set-channel, set-input and set-preset
 * also attach a static parameter and put the user's value into the description. On Load the
 * driver's capability flags decide which controls stay enabled, and two fields remember the last
 * channel-move direction and mode.
 */
namespace tuner
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Quasario.Common.Driver;
    using Quasario.Designer.Interfaces;

    public class CommandsControl : UserControl, ICodeItemControl
    {
        private Container components;
        private C4Button buttonOff;
        private GroupBox groupBox2;
        private Panel panel1;
        private NumericUpDown numericPreset;
        private C4Button buttonPreset;
        private Panel panel2;
        private Panel panel3;
        private C4Button buttonPresetUp;
        private C4Button buttonPresetDown;
        /// <summary>
        /// Supplies the command table, the input list and the capability flags read on Load;
        /// assigned once in the constructor.
        /// </summary>
        private readonly Driver m_driver;
        private C4Button buttonOn;
        private C4Button zero;
        private C4Button nine;
        private C4Button eight;
        private C4Button seven;
        private C4Button six;
        private C4Button five;
        private C4Button four;
        private C4Button three;
        private C4Button two;
        private C4Button one;
        private GroupBox grpChannelSet;
        private Label lblPulse;
        private Label lblStop;
        private Label lblStart;
        private C4Button radioStartChannelSet;
        private C4Button radioPulseChannelSet;
        private C4Button radioStopChannelSet;
        private Label lblSet;
        private C4Button radioSetChannel;
        private Label OffLabel;
        private Label OnLabel;
        private Label PowerLabel;
        private PictureBox OffPictureBox;
        private PictureBox OnPictureBox;
        private Label ToggleInputLabel;
        private C4Button c4Button7;
        private Label SetInputLabel;
        private ComboBox SetInputCombo;
        private C4Button ChannelSetUp;
        private C4Button ChannelSetDown;
        private C4Button radoInputToggle;
        private C4Button radioInputSet;
        private PictureBox pictureChannelSet;
        private NumericUpDown numericSetChannel;
        private Label PresetDown_label;
        private Label PresetUp_label;
        private C4Button StartSearchButton;
        private C4Button SearchDownButton;
        private Label SearchUpLabel;
        private Label SearchDownLabel;
        private Label SetPresetLabel;
        /// <summary>
        /// Raised by both Send overloads, and only when a handler is attached; with no subscriber a
        /// click sends nothing.
        /// </summary>
        public event CodeItemChangedEventHandler CodeItemChanged;
        /// <summary>
        /// True means up. ShowChannelSetMove combines it with m_ChannelSetMode to pick one of six
        /// commands.
        /// </summary>
        private bool m_ChannelSetDirection = true;
        /// <summary>
        /// Starts as pulse, so an up or down click before any mode is chosen sends a pulse command.
        /// </summary>
        private tuner.MoveModes m_ChannelSetMode = tuner.MoveModes.MODE_PULSE;

        public CommandsControl(Driver driver)
        {
            this.InitializeComponent();
            this.m_driver = driver;
        }

        private void ButtonPreset_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.SearchDownButton.Checked = false;
            this.StartSearchButton.Checked = false;
            this.buttonPresetDown.Checked = false;
            this.buttonPresetUp.Checked = false;
            this.ShowSetPreset();
        }

        /// <summary>
        /// Direction handlers change only the direction and keep the current mode, then resend the
        /// move command.
        /// </summary>
        private void ChannelSetDown_click(object sender, EventArgs e)
        {
            this.UncheckForm();
            this.m_ChannelSetDirection = false;
            this.ShowChannelSetMove();
        }

        /// <summary>
        /// Mode handlers change only the mode and keep the current direction, then resend the move
        /// command.
        /// </summary>
        private void ChannelSetPulse_click(object sender, EventArgs e)
        {
            this.UncheckForm();
            this.m_ChannelSetMode = tuner.MoveModes.MODE_PULSE;
            this.ShowChannelSetMove();
        }

        private void ChannelSetStart_click(object sender, EventArgs e)
        {
            this.UncheckForm();
            this.m_ChannelSetMode = tuner.MoveModes.MODE_START;
            this.ShowChannelSetMove();
        }

        private void ChannelSetStop_click(object sender, EventArgs e)
        {
            this.UncheckForm();
            this.m_ChannelSetMode = tuner.MoveModes.MODE_STOP;
            this.ShowChannelSetMove();
        }

        private void ChannelSetUp_click(object sender, EventArgs e)
        {
            this.UncheckForm();
            this.m_ChannelSetDirection = true;
            this.ShowChannelSetMove();
        }

        private void CommandsControl_Load(object sender, EventArgs e)
        {
            // Runs before any capability flag of the driver is read.
            this.m_driver.CheckInitialization();
            this.LoadInputs();
            this.radoInputToggle.Enabled = this.m_driver.ToadInputSelect;
            if (this.m_driver.CanSelectPreset)
            {
                // Minimum stays at 1 from the designer, so the spinner is 1-based. With
                // PresetCount 12 the user picks 1 to 12, and ShowSetPreset sends 0 to 11.
                this.numericPreset.Maximum = (decimal) this.m_driver.PresetCount;
            }
            else
            {
                // Seventeen controls: the preset label, set, up and down buttons, the spinner, two
                // labels, and all ten digit buttons, which are disabled along with the preset
                // controls.
                Control[] controlArray1 = new Control[0x11];
                controlArray1[0] = this.SetPresetLabel;
                controlArray1[1] = this.buttonPresetUp;
                controlArray1[2] = this.buttonPresetDown;
                controlArray1[3] = this.buttonPreset;
                controlArray1[4] = this.numericPreset;
                controlArray1[5] = this.PresetUp_label;
                controlArray1[6] = this.PresetDown_label;
                controlArray1[7] = this.zero;
                controlArray1[8] = this.nine;
                controlArray1[9] = this.eight;
                controlArray1[10] = this.seven;
                controlArray1[11] = this.six;
                controlArray1[12] = this.five;
                controlArray1[13] = this.four;
                controlArray1[14] = this.three;
                controlArray1[15] = this.two;
                controlArray1[0x10] = this.one;
                Control[] controlArray = controlArray1;
                foreach (Control control in controlArray)
                {
                    control.Enabled = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each digit button's Tag holds "0" to "9" (set in InitializeComponent), which is parsed
        /// to pick NUMBER_0 to NUMBER_9. A parsed value outside 0 to 9 matches no case and sends
        /// nothing.
        /// </summary>
        private void HandleDigit_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            C4Button button = sender as C4Button;
            switch (int.Parse(button.Tag.ToString()))
            {
                case 0:
                    this.Send(this.m_driver.Commands[Command.NUMBER_0.ToString()]);
                    break;

                case 1:
                    this.Send(this.m_driver.Commands[Command.NUMBER_1.ToString()]);
                    break;

                case 2:
                    this.Send(this.m_driver.Commands[Command.NUMBER_2.ToString()]);
                    break;

                case 3:
                    this.Send(this.m_driver.Commands[Command.NUMBER_3.ToString()]);
                    break;

                case 4:
                    this.Send(this.m_driver.Commands[Command.NUMBER_4.ToString()]);
                    break;

                case 5:
                    this.Send(this.m_driver.Commands[Command.NUMBER_5.ToString()]);
                    break;

                case 6:
                    this.Send(this.m_driver.Commands[Command.NUMBER_6.ToString()]);
                    break;

                case 7:
                    this.Send(this.m_driver.Commands[Command.NUMBER_7.ToString()]);
                    break;

                case 8:
                    this.Send(this.m_driver.Commands[Command.NUMBER_8.ToString()]);
                    break;

                case 9:
                    this.Send(this.m_driver.Commands[Command.NUMBER_9.ToString()]);
                    break;
            }
        }

        /// <summary>
        /// Builds the layout and loads every button image from the resources under
        /// "controlName.Property" keys. It also wires numericSetChannel.ValueChanged to
        /// SetChannel_click, so changing the channel value sends a command. numericPreset gets a 1
        /// to 20 range here until Load applies PresetCount.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(CommandsControl));
            this.OffLabel = new Label();
            this.OnLabel = new Label();
            this.buttonOff = new C4Button();
            this.PowerLabel = new Label();
            this.groupBox2 = new GroupBox();
            this.panel3 = new Panel();
            this.buttonPresetDown = new C4Button();
            this.PresetDown_label = new Label();
            this.panel2 = new Panel();
            this.buttonPresetUp = new C4Button();
            this.PresetUp_label = new Label();
            this.panel1 = new Panel();
            this.numericPreset = new NumericUpDown();
            this.SetPresetLabel = new Label();
            this.buttonPreset = new C4Button();
            this.OffPictureBox = new PictureBox();
            this.OnPictureBox = new PictureBox();
            this.buttonOn = new C4Button();
            this.zero = new C4Button();
            this.nine = new C4Button();
            this.eight = new C4Button();
            this.seven = new C4Button();
            this.six = new C4Button();
            this.five = new C4Button();
            this.four = new C4Button();
            this.three = new C4Button();
            this.two = new C4Button();
            this.one = new C4Button();
            this.grpChannelSet = new GroupBox();
            this.lblPulse = new Label();
            this.lblStop = new Label();
            this.lblStart = new Label();
            this.radioStartChannelSet = new C4Button();
            this.ChannelSetDown = new C4Button();
            this.ChannelSetUp = new C4Button();
            this.pictureChannelSet = new PictureBox();
            this.c4Button7 = new C4Button();
            this.radioSetChannel = new C4Button();
            this.lblSet = new Label();
            this.numericSetChannel = new NumericUpDown();
            this.radioPulseChannelSet = new C4Button();
            this.radioStopChannelSet = new C4Button();
            this.StartSearchButton = new C4Button();
            this.SearchDownButton = new C4Button();
            this.radoInputToggle = new C4Button();
            this.ToggleInputLabel = new Label();
            this.radioInputSet = new C4Button();
            this.SetInputLabel = new Label();
            this.SetInputCombo = new ComboBox();
            this.SearchUpLabel = new Label();
            this.SearchDownLabel = new Label();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.numericPreset).BeginInit();
            this.grpChannelSet.SuspendLayout();
            ((ISupportInitialize) this.numericSetChannel).BeginInit();
            base.SuspendLayout();
            this.OffLabel.AutoSize = true;
            this.OffLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.OffLabel.Location = new Point(200, 11);
            this.OffLabel.Name = "OffLabel";
            this.OffLabel.Size = new Size(20, 0x10);
            this.OffLabel.TabIndex = 0x3d;
            this.OffLabel.Text = "Off";
            this.OnLabel.AutoSize = true;
            this.OnLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.OnLabel.Location = new Point(0x60, 11);
            this.OnLabel.Name = "OnLabel";
            this.OnLabel.Size = new Size(20, 0x10);
            this.OnLabel.TabIndex = 60;
            this.OnLabel.Text = "On";
            this.buttonOff.BackColor = Color.Transparent;
            this.buttonOff.CheckAlign = ContentAlignment.MiddleCenter;
            this.buttonOff.Depress = (Image) manager.GetObject("buttonOff.Depress");
            this.buttonOff.Disabled = (Image) manager.GetObject("buttonOff.Disabled");
            this.buttonOff.Hover = (Image) manager.GetObject("buttonOff.Hover");
            this.buttonOff.Location = new Point(0xb0, 6);
            this.buttonOff.Name = "buttonOff";
            this.buttonOff.Normal = (Image) manager.GetObject("buttonOff.Normal");
            this.buttonOff.Selected = (Image) manager.GetObject("buttonOff.Selected");
            this.buttonOff.Size = new Size(0x18, 0x18);
            this.buttonOff.State = C4ButtonState.Normal;
            this.buttonOff.Style = C4Style.Checkbox;
            this.buttonOff.TabIndex = 0x3b;
            this.buttonOff.Click += new EventHandler(this.PowerOff_click);
            this.PowerLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.PowerLabel.Location = new Point(8, 14);
            this.PowerLabel.Name = "PowerLabel";
            this.PowerLabel.Size = new Size(0x30, 0x10);
            this.PowerLabel.TabIndex = 0x52;
            this.PowerLabel.Text = "Power";
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.groupBox2.Location = new Point(8, 0x110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x138, 0x60);
            this.groupBox2.TabIndex = 0x54;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Preset";
            this.panel3.Controls.Add(this.buttonPresetDown);
            this.panel3.Controls.Add(this.PresetDown_label);
            this.panel3.Location = new Point(8, 0x40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(240, 0x18);
            this.panel3.TabIndex = 0x59;
            this.buttonPresetDown.BackColor = Color.Transparent;
            this.buttonPresetDown.CheckAlign = ContentAlignment.MiddleCenter;
            this.buttonPresetDown.Depress = (Image) manager.GetObject("buttonPresetDown.Depress");
            this.buttonPresetDown.Disabled = (Image) manager.GetObject("buttonPresetDown.Disabled");
            this.buttonPresetDown.Hover = (Image) manager.GetObject("buttonPresetDown.Hover");
            this.buttonPresetDown.Location = new Point(0, 4);
            this.buttonPresetDown.Name = "buttonPresetDown";
            this.buttonPresetDown.Normal = (Image) manager.GetObject("buttonPresetDown.Normal");
            this.buttonPresetDown.Selected = (Image) manager.GetObject("buttonPresetDown.Selected");
            this.buttonPresetDown.Size = new Size(0x18, 0x18);
            this.buttonPresetDown.State = C4ButtonState.Normal;
            this.buttonPresetDown.Style = C4Style.Checkbox;
            this.buttonPresetDown.TabIndex = 0x67;
            this.buttonPresetDown.Click += new EventHandler(this.PresetDown_click);
            this.PresetDown_label.AutoSize = true;
            this.PresetDown_label.Location = new Point(0x20, 8);
            this.PresetDown_label.Name = "PresetDown_label";
            this.PresetDown_label.Size = new Size(0x22, 0x10);
            this.PresetDown_label.TabIndex = 0x56;
            this.PresetDown_label.Text = "Down";
            this.panel2.Controls.Add(this.buttonPresetUp);
            this.panel2.Controls.Add(this.PresetUp_label);
            this.panel2.Location = new Point(8, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0xe8, 0x18);
            this.panel2.TabIndex = 0x58;
            this.buttonPresetUp.BackColor = Color.Transparent;
            this.buttonPresetUp.CheckAlign = ContentAlignment.MiddleCenter;
            this.buttonPresetUp.Depress = (Image) manager.GetObject("buttonPresetUp.Depress");
            this.buttonPresetUp.Disabled = (Image) manager.GetObject("buttonPresetUp.Disabled");
            this.buttonPresetUp.Hover = (Image) manager.GetObject("buttonPresetUp.Hover");
            this.buttonPresetUp.Location = new Point(0, 4);
            this.buttonPresetUp.Name = "buttonPresetUp";
            this.buttonPresetUp.Normal = (Image) manager.GetObject("buttonPresetUp.Normal");
            this.buttonPresetUp.Selected = (Image) manager.GetObject("buttonPresetUp.Selected");
            this.buttonPresetUp.Size = new Size(0x18, 0x18);
            this.buttonPresetUp.State = C4ButtonState.Normal;
            this.buttonPresetUp.Style = C4Style.Checkbox;
            this.buttonPresetUp.TabIndex = 0x66;
            this.buttonPresetUp.Click += new EventHandler(this.PresetUp_click);
            this.PresetUp_label.AutoSize = true;
            this.PresetUp_label.Location = new Point(0x20, 8);
            this.PresetUp_label.Name = "PresetUp_label";
            this.PresetUp_label.Size = new Size(0x13, 0x10);
            this.PresetUp_label.TabIndex = 0x54;
            this.PresetUp_label.Text = "Up";
            this.panel1.Controls.Add(this.numericPreset);
            this.panel1.Controls.Add(this.SetPresetLabel);
            this.panel1.Controls.Add(this.buttonPreset);
            this.panel1.Location = new Point(8, 0x10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0xe8, 0x18);
            this.panel1.TabIndex = 0x57;
            this.numericPreset.Location = new Point(0x70, 0);
            this.numericPreset.Maximum = 20M;
            this.numericPreset.Minimum = 1M;
            this.numericPreset.Name = "numericPreset";
            this.numericPreset.Size = new Size(0x30, 20);
            this.numericPreset.TabIndex = 0x59;
            this.numericPreset.Value = 1M;
            this.numericPreset.ValueChanged += new EventHandler(this.NumericPreset_ValueChanged);
            this.SetPresetLabel.AutoSize = true;
            this.SetPresetLabel.Location = new Point(0x20, 2);
            this.SetPresetLabel.Name = "SetPresetLabel";
            this.SetPresetLabel.Size = new Size(0x16, 0x10);
            this.SetPresetLabel.TabIndex = 0x58;
            this.SetPresetLabel.Text = "Set";
            this.buttonPreset.BackColor = Color.Transparent;
            this.buttonPreset.CheckAlign = ContentAlignment.MiddleCenter;
            this.buttonPreset.Depress = (Image) manager.GetObject("buttonPreset.Depress");
            this.buttonPreset.Disabled = (Image) manager.GetObject("buttonPreset.Disabled");
            this.buttonPreset.Hover = (Image) manager.GetObject("buttonPreset.Hover");
            this.buttonPreset.Location = new Point(0, -2);
            this.buttonPreset.Name = "buttonPreset";
            this.buttonPreset.Normal = (Image) manager.GetObject("buttonPreset.Normal");
            this.buttonPreset.Selected = (Image) manager.GetObject("buttonPreset.Selected");
            this.buttonPreset.Size = new Size(0x18, 0x18);
            this.buttonPreset.State = C4ButtonState.Normal;
            this.buttonPreset.Style = C4Style.Checkbox;
            this.buttonPreset.TabIndex = 0x57;
            this.buttonPreset.Click += new EventHandler(this.ButtonPreset_click);
            this.OffPictureBox.Image = (Image) manager.GetObject("OffPictureBox.Image");
            this.OffPictureBox.Location = new Point(230, 4);
            this.OffPictureBox.Name = "OffPictureBox";
            this.OffPictureBox.Size = new Size(0x20, 0x20);
            this.OffPictureBox.TabIndex = 0x56;
            this.OffPictureBox.TabStop = false;
            this.OnPictureBox.Image = (Image) manager.GetObject("OnPictureBox.Image");
            this.OnPictureBox.Location = new Point(0x7d, 5);
            this.OnPictureBox.Name = "OnPictureBox";
            this.OnPictureBox.Size = new Size(0x20, 0x20);
            this.OnPictureBox.TabIndex = 0x57;
            this.OnPictureBox.TabStop = false;
            this.buttonOn.AutoCheck = false;
            this.buttonOn.BackColor = Color.Transparent;
            this.buttonOn.CheckAlign = ContentAlignment.MiddleCenter;
            this.buttonOn.Depress = (Image) manager.GetObject("buttonOn.Depress");
            this.buttonOn.Disabled = (Image) manager.GetObject("buttonOn.Disabled");
            this.buttonOn.Hover = (Image) manager.GetObject("buttonOn.Hover");
            this.buttonOn.Location = new Point(0x40, 6);
            this.buttonOn.Name = "buttonOn";
            this.buttonOn.Normal = (Image) manager.GetObject("buttonOn.Normal");
            this.buttonOn.Selected = (Image) manager.GetObject("buttonOn.Selected");
            this.buttonOn.Size = new Size(0x18, 0x16);
            this.buttonOn.State = C4ButtonState.Normal;
            this.buttonOn.Style = C4Style.Checkbox;
            this.buttonOn.TabIndex = 0x62;
            this.buttonOn.Click += new EventHandler(this.PowerOn_click);
            this.zero.BackColor = Color.Transparent;
            this.zero.CheckAlign = ContentAlignment.MiddleCenter;
            this.zero.Depress = (Image) manager.GetObject("zero.Depress");
            this.zero.Disabled = (Image) manager.GetObject("zero.Disabled");
            this.zero.Hover = (Image) manager.GetObject("zero.Hover");
            this.zero.Location = new Point(0x120, 0x178);
            this.zero.Name = "zero";
            this.zero.Normal = (Image) manager.GetObject("zero.Normal");
            this.zero.Selected = (Image) manager.GetObject("zero.Selected");
            this.zero.Size = new Size(0x20, 0x1a);
            this.zero.State = C4ButtonState.Normal;
            this.zero.Style = C4Style.Image;
            this.zero.TabIndex = 0xd6;
            this.zero.Tag = "0";
            this.zero.Click += new EventHandler(this.HandleDigit_click);
            this.nine.BackColor = Color.Transparent;
            this.nine.CheckAlign = ContentAlignment.MiddleCenter;
            this.nine.Depress = (Image) manager.GetObject("nine.Depress");
            this.nine.Disabled = (Image) manager.GetObject("nine.Disabled");
            this.nine.Hover = (Image) manager.GetObject("nine.Hover");
            this.nine.Location = new Point(0x100, 0x178);
            this.nine.Name = "nine";
            this.nine.Normal = (Image) manager.GetObject("nine.Normal");
            this.nine.Selected = (Image) manager.GetObject("nine.Selected");
            this.nine.Size = new Size(0x20, 0x1a);
            this.nine.State = C4ButtonState.Normal;
            this.nine.Style = C4Style.Image;
            this.nine.TabIndex = 0xd5;
            this.nine.Tag = "9";
            this.nine.Click += new EventHandler(this.HandleDigit_click);
            this.eight.BackColor = Color.Transparent;
            this.eight.CheckAlign = ContentAlignment.MiddleCenter;
            this.eight.Depress = (Image) manager.GetObject("eight.Depress");
            this.eight.Disabled = (Image) manager.GetObject("eight.Disabled");
            this.eight.Hover = (Image) manager.GetObject("eight.Hover");
            this.eight.Location = new Point(0xe0, 0x178);
            this.eight.Name = "eight";
            this.eight.Normal = (Image) manager.GetObject("eight.Normal");
            this.eight.Selected = (Image) manager.GetObject("eight.Selected");
            this.eight.Size = new Size(0x20, 0x1a);
            this.eight.State = C4ButtonState.Normal;
            this.eight.Style = C4Style.Image;
            this.eight.TabIndex = 0xd4;
            this.eight.Tag = "8";
            this.eight.Click += new EventHandler(this.HandleDigit_click);
            this.seven.BackColor = Color.Transparent;
            this.seven.CheckAlign = ContentAlignment.MiddleCenter;
            this.seven.Depress = (Image) manager.GetObject("seven.Depress");
            this.seven.Disabled = (Image) manager.GetObject("seven.Disabled");
            this.seven.Hover = (Image) manager.GetObject("seven.Hover");
            this.seven.Location = new Point(0xc0, 0x178);
            this.seven.Name = "seven";
            this.seven.Normal = (Image) manager.GetObject("seven.Normal");
            this.seven.Selected = (Image) manager.GetObject("seven.Selected");
            this.seven.Size = new Size(0x20, 0x1a);
            this.seven.State = C4ButtonState.Normal;
            this.seven.Style = C4Style.Image;
            this.seven.TabIndex = 0xd3;
            this.seven.Tag = "7";
            this.seven.Click += new EventHandler(this.HandleDigit_click);
            this.six.BackColor = Color.Transparent;
            this.six.CheckAlign = ContentAlignment.MiddleCenter;
            this.six.Depress = (Image) manager.GetObject("six.Depress");
            this.six.Disabled = (Image) manager.GetObject("six.Disabled");
            this.six.Hover = (Image) manager.GetObject("six.Hover");
            this.six.Location = new Point(160, 0x178);
            this.six.Name = "six";
            this.six.Normal = (Image) manager.GetObject("six.Normal");
            this.six.Selected = (Image) manager.GetObject("six.Selected");
            this.six.Size = new Size(0x20, 0x1b);
            this.six.State = C4ButtonState.Normal;
            this.six.Style = C4Style.Image;
            this.six.TabIndex = 210;
            this.six.Tag = "6";
            this.six.Click += new EventHandler(this.HandleDigit_click);
            this.five.BackColor = Color.Transparent;
            this.five.CheckAlign = ContentAlignment.MiddleCenter;
            this.five.Depress = (Image) manager.GetObject("five.Depress");
            this.five.Disabled = (Image) manager.GetObject("five.Disabled");
            this.five.Hover = (Image) manager.GetObject("five.Hover");
            this.five.Location = new Point(0x80, 0x178);
            this.five.Name = "five";
            this.five.Normal = (Image) manager.GetObject("five.Normal");
            this.five.Selected = (Image) manager.GetObject("five.Selected");
            this.five.Size = new Size(0x20, 0x1b);
            this.five.State = C4ButtonState.Normal;
            this.five.Style = C4Style.Image;
            this.five.TabIndex = 0xd1;
            this.five.Tag = "5";
            this.five.Click += new EventHandler(this.HandleDigit_click);
            this.four.BackColor = Color.Transparent;
            this.four.CheckAlign = ContentAlignment.MiddleCenter;
            this.four.Depress = (Image) manager.GetObject("four.Depress");
            this.four.Disabled = (Image) manager.GetObject("four.Disabled");
            this.four.Hover = (Image) manager.GetObject("four.Hover");
            this.four.Location = new Point(0x60, 0x178);
            this.four.Name = "four";
            this.four.Normal = (Image) manager.GetObject("four.Normal");
            this.four.Selected = (Image) manager.GetObject("four.Selected");
            this.four.Size = new Size(0x20, 0x1b);
            this.four.State = C4ButtonState.Normal;
            this.four.Style = C4Style.Image;
            this.four.TabIndex = 0xd0;
            this.four.Tag = "4";
            this.four.Click += new EventHandler(this.HandleDigit_click);
            this.three.BackColor = Color.Transparent;
            this.three.CheckAlign = ContentAlignment.MiddleCenter;
            this.three.Depress = (Image) manager.GetObject("three.Depress");
            this.three.Disabled = (Image) manager.GetObject("three.Disabled");
            this.three.Hover = (Image) manager.GetObject("three.Hover");
            this.three.Location = new Point(0x40, 0x178);
            this.three.Name = "three";
            this.three.Normal = (Image) manager.GetObject("three.Normal");
            this.three.Selected = (Image) manager.GetObject("three.Selected");
            this.three.Size = new Size(0x20, 0x1a);
            this.three.State = C4ButtonState.Normal;
            this.three.Style = C4Style.Image;
            this.three.TabIndex = 0xcf;
            this.three.Tag = "3";
            this.three.Click += new EventHandler(this.HandleDigit_click);
            this.two.BackColor = Color.Transparent;
            this.two.CheckAlign = ContentAlignment.MiddleCenter;
            this.two.Depress = (Image) manager.GetObject("two.Depress");
            this.two.Disabled = (Image) manager.GetObject("two.Disabled");
            this.two.Hover = (Image) manager.GetObject("two.Hover");
            this.two.Location = new Point(0x20, 0x178);
            this.two.Name = "two";
            this.two.Normal = (Image) manager.GetObject("two.Normal");
            this.two.Selected = (Image) manager.GetObject("two.Selected");
            this.two.Size = new Size(0x20, 0x1a);
            this.two.State = C4ButtonState.Normal;
            this.two.Style = C4Style.Image;
            this.two.TabIndex = 0xce;
            this.two.Tag = "2";
            this.two.Click += new EventHandler(this.HandleDigit_click);
            this.one.BackColor = Color.Transparent;
            this.one.CheckAlign = ContentAlignment.MiddleCenter;
            this.one.Depress = (Image) manager.GetObject("one.Depress");
            this.one.Disabled = (Image) manager.GetObject("one.Disabled");
            this.one.Hover = (Image) manager.GetObject("one.Hover");
            this.one.Location = new Point(0, 0x178);
            this.one.Name = "one";
            this.one.Normal = (Image) manager.GetObject("one.Normal");
            this.one.Selected = (Image) manager.GetObject("one.Selected");
            this.one.Size = new Size(0x20, 0x1a);
            this.one.State = C4ButtonState.Normal;
            this.one.Style = C4Style.Image;
            this.one.TabIndex = 0xcd;
            this.one.Tag = "1";
            this.one.Click += new EventHandler(this.HandleDigit_click);
            this.grpChannelSet.Controls.Add(this.lblPulse);
            this.grpChannelSet.Controls.Add(this.lblStop);
            this.grpChannelSet.Controls.Add(this.lblStart);
            this.grpChannelSet.Controls.Add(this.radioStartChannelSet);
            this.grpChannelSet.Controls.Add(this.ChannelSetDown);
            this.grpChannelSet.Controls.Add(this.ChannelSetUp);
            this.grpChannelSet.Controls.Add(this.pictureChannelSet);
            this.grpChannelSet.Controls.Add(this.c4Button7);
            this.grpChannelSet.Controls.Add(this.radioSetChannel);
            this.grpChannelSet.Controls.Add(this.lblSet);
            this.grpChannelSet.Controls.Add(this.numericSetChannel);
            this.grpChannelSet.Controls.Add(this.radioPulseChannelSet);
            this.grpChannelSet.Controls.Add(this.radioStopChannelSet);
            this.grpChannelSet.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.grpChannelSet.Location = new Point(8, 0x60);
            this.grpChannelSet.Name = "grpChannelSet";
            this.grpChannelSet.Size = new Size(0x129, 0x68);
            this.grpChannelSet.TabIndex = 0xd7;
            this.grpChannelSet.TabStop = false;
            this.grpChannelSet.Text = "Channel Set";
            this.lblPulse.AutoSize = true;
            this.lblPulse.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPulse.Location = new Point(0x21, 0x44);
            this.lblPulse.Name = "lblPulse";
            this.lblPulse.Size = new Size(0x22, 0x10);
            this.lblPulse.TabIndex = 0x39;
            this.lblPulse.Tag = "";
            this.lblPulse.Text = "Pulse";
            this.lblStop.AutoSize = true;
            this.lblStop.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblStop.Location = new Point(0x21, 0x2b);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new Size(0x1c, 0x10);
            this.lblStop.TabIndex = 0x35;
            this.lblStop.Tag = "";
            this.lblStop.Text = "Stop";
            this.lblStart.AutoSize = true;
            this.lblStart.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblStart.Location = new Point(0x21, 20);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new Size(0x1d, 0x10);
            this.lblStart.TabIndex = 50;
            this.lblStart.Tag = "";
            this.lblStart.Text = "Start";
            this.radioStartChannelSet.BackColor = Color.Transparent;
            this.radioStartChannelSet.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioStartChannelSet.Depress = (Image) manager.GetObject("radioStartChannelSet.Depress");
            this.radioStartChannelSet.Disabled = (Image) manager.GetObject("radioStartChannelSet.Disabled");
            this.radioStartChannelSet.Hover = (Image) manager.GetObject("radioStartChannelSet.Hover");
            this.radioStartChannelSet.Image = (Image) manager.GetObject("radioStartChannelSet.Image");
            this.radioStartChannelSet.Location = new Point(8, 0x10);
            this.radioStartChannelSet.Name = "radioStartChannelSet";
            this.radioStartChannelSet.Normal = (Image) manager.GetObject("radioStartChannelSet.Normal");
            this.radioStartChannelSet.Selected = (Image) manager.GetObject("radioStartChannelSet.Selected");
            this.radioStartChannelSet.Size = new Size(0x18, 0x18);
            this.radioStartChannelSet.State = C4ButtonState.Normal;
            this.radioStartChannelSet.Style = C4Style.Checkbox;
            this.radioStartChannelSet.TabIndex = 0x4c;
            this.radioStartChannelSet.Tag = "START_CHANNEL_SET";
            this.radioStartChannelSet.Click += new EventHandler(this.ChannelSetStart_click);
            this.ChannelSetDown.BackColor = Color.Transparent;
            this.ChannelSetDown.CheckAlign = ContentAlignment.MiddleCenter;
            this.ChannelSetDown.Depress = (Image) manager.GetObject("ChannelSetDown.Depress");
            this.ChannelSetDown.Disabled = (Image) manager.GetObject("ChannelSetDown.Disabled");
            this.ChannelSetDown.Hover = (Image) manager.GetObject("ChannelSetDown.Hover");
            this.ChannelSetDown.Image = (Image) manager.GetObject("ChannelSetDown.Image");
            this.ChannelSetDown.Location = new Point(0x6d, 0x3e);
            this.ChannelSetDown.Name = "ChannelSetDown";
            this.ChannelSetDown.Normal = (Image) manager.GetObject("ChannelSetDown.Normal");
            this.ChannelSetDown.Selected = (Image) manager.GetObject("ChannelSetDown.Selected");
            this.ChannelSetDown.Size = new Size(0x18, 0x18);
            this.ChannelSetDown.State = C4ButtonState.Normal;
            this.ChannelSetDown.Style = C4Style.Image;
            this.ChannelSetDown.TabIndex = 0x21;
            this.ChannelSetDown.Click += new EventHandler(this.ChannelSetDown_click);
            this.ChannelSetUp.BackColor = Color.Transparent;
            this.ChannelSetUp.CheckAlign = ContentAlignment.MiddleCenter;
            this.ChannelSetUp.Depress = (Image) manager.GetObject("ChannelSetUp.Depress");
            this.ChannelSetUp.Disabled = (Image) manager.GetObject("ChannelSetUp.Disabled");
            this.ChannelSetUp.Hover = (Image) manager.GetObject("ChannelSetUp.Hover");
            this.ChannelSetUp.Image = (Image) manager.GetObject("ChannelSetUp.Image");
            this.ChannelSetUp.Location = new Point(0x6d, 14);
            this.ChannelSetUp.Name = "ChannelSetUp";
            this.ChannelSetUp.Normal = (Image) manager.GetObject("ChannelSetUp.Normal");
            this.ChannelSetUp.Selected = (Image) manager.GetObject("ChannelSetUp.Selected");
            this.ChannelSetUp.Size = new Size(0x18, 0x18);
            this.ChannelSetUp.State = C4ButtonState.Normal;
            this.ChannelSetUp.Style = C4Style.Image;
            this.ChannelSetUp.TabIndex = 0x20;
            this.ChannelSetUp.Click += new EventHandler(this.ChannelSetUp_click);
            this.pictureChannelSet.BackColor = Color.White;
            this.pictureChannelSet.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.pictureChannelSet.Image = (Image) manager.GetObject("pictureChannelSet.Image");
            this.pictureChannelSet.Location = new Point(0x42, 0x12);
            this.pictureChannelSet.Name = "pictureChannelSet";
            this.pictureChannelSet.Size = new Size(0x48, 0x40);
            this.pictureChannelSet.TabIndex = 0x1f;
            this.pictureChannelSet.TabStop = false;
            this.c4Button7.BackColor = Color.Transparent;
            this.c4Button7.CheckAlign = ContentAlignment.MiddleCenter;
            this.c4Button7.Depress = (Image) manager.GetObject("c4Button7.Depress");
            this.c4Button7.Disabled = (Image) manager.GetObject("c4Button7.Disabled");
            this.c4Button7.Hover = (Image) manager.GetObject("c4Button7.Hover");
            this.c4Button7.Image = (Image) manager.GetObject("c4Button7.Image");
            this.c4Button7.Location = new Point(0x68, 0x10);
            this.c4Button7.Name = "c4Button7";
            this.c4Button7.Normal = (Image) manager.GetObject("c4Button7.Normal");
            this.c4Button7.Selected = (Image) manager.GetObject("c4Button7.Selected");
            this.c4Button7.Size = new Size(0x18, 0x18);
            this.c4Button7.State = C4ButtonState.Normal;
            this.c4Button7.Style = C4Style.Checkbox;
            this.c4Button7.TabIndex = 0x4c;
            this.c4Button7.Tag = "STOP_CHANNEL_SET";
            this.radioSetChannel.BackColor = Color.Transparent;
            this.radioSetChannel.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioSetChannel.Depress = (Image) manager.GetObject("radioSetChannel.Depress");
            this.radioSetChannel.Disabled = (Image) manager.GetObject("radioSetChannel.Disabled");
            this.radioSetChannel.Hover = (Image) manager.GetObject("radioSetChannel.Hover");
            this.radioSetChannel.Image = (Image) manager.GetObject("radioSetChannel.Image");
            this.radioSetChannel.Location = new Point(0x98, 40);
            this.radioSetChannel.Name = "radioSetChannel";
            this.radioSetChannel.Normal = (Image) manager.GetObject("radioSetChannel.Normal");
            this.radioSetChannel.Selected = (Image) manager.GetObject("radioSetChannel.Selected");
            this.radioSetChannel.Size = new Size(0x18, 0x18);
            this.radioSetChannel.State = C4ButtonState.Normal;
            this.radioSetChannel.Style = C4Style.Checkbox;
            this.radioSetChannel.TabIndex = 0x4a;
            this.radioSetChannel.Tag = "SET_CHANNEL";
            this.radioSetChannel.Click += new EventHandler(this.SetChannel_click);
            this.lblSet.AutoSize = true;
            this.lblSet.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblSet.Location = new Point(0xb0, 0x30);
            this.lblSet.Name = "lblSet";
            this.lblSet.Size = new Size(0x16, 0x10);
            this.lblSet.TabIndex = 0x4b;
            this.lblSet.Text = "Set";
            this.numericSetChannel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.numericSetChannel.Location = new Point(0xd0, 40);
            this.numericSetChannel.Name = "numericSetChannel";
            this.numericSetChannel.Size = new Size(0x36, 20);
            this.numericSetChannel.TabIndex = 0x49;
            this.numericSetChannel.Value = 1M;
            this.numericSetChannel.ValueChanged += new EventHandler(this.SetChannel_click);
            this.radioPulseChannelSet.BackColor = Color.Transparent;
            this.radioPulseChannelSet.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioPulseChannelSet.Depress = (Image) manager.GetObject("radioPulseChannelSet.Depress");
            this.radioPulseChannelSet.Disabled = (Image) manager.GetObject("radioPulseChannelSet.Disabled");
            this.radioPulseChannelSet.Hover = (Image) manager.GetObject("radioPulseChannelSet.Hover");
            this.radioPulseChannelSet.Image = (Image) manager.GetObject("radioPulseChannelSet.Image");
            this.radioPulseChannelSet.Location = new Point(8, 0x40);
            this.radioPulseChannelSet.Name = "radioPulseChannelSet";
            this.radioPulseChannelSet.Normal = (Image) manager.GetObject("radioPulseChannelSet.Normal");
            this.radioPulseChannelSet.Selected = (Image) manager.GetObject("radioPulseChannelSet.Selected");
            this.radioPulseChannelSet.Size = new Size(0x18, 0x18);
            this.radioPulseChannelSet.State = C4ButtonState.Normal;
            this.radioPulseChannelSet.Style = C4Style.Checkbox;
            this.radioPulseChannelSet.TabIndex = 0x4b;
            this.radioPulseChannelSet.Tag = "PULSE_CHANNEL_SET";
            this.radioPulseChannelSet.Click += new EventHandler(this.ChannelSetPulse_click);
            this.radioStopChannelSet.BackColor = Color.Transparent;
            this.radioStopChannelSet.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioStopChannelSet.Depress = (Image) manager.GetObject("radioStopChannelSet.Depress");
            this.radioStopChannelSet.Disabled = (Image) manager.GetObject("radioStopChannelSet.Disabled");
            this.radioStopChannelSet.Hover = (Image) manager.GetObject("radioStopChannelSet.Hover");
            this.radioStopChannelSet.Image = (Image) manager.GetObject("radioStopChannelSet.Image");
            this.radioStopChannelSet.Location = new Point(8, 40);
            this.radioStopChannelSet.Name = "radioStopChannelSet";
            this.radioStopChannelSet.Normal = (Image) manager.GetObject("radioStopChannelSet.Normal");
            this.radioStopChannelSet.Selected = (Image) manager.GetObject("radioStopChannelSet.Selected");
            this.radioStopChannelSet.Size = new Size(0x18, 0x18);
            this.radioStopChannelSet.State = C4ButtonState.Normal;
            this.radioStopChannelSet.Style = C4Style.Checkbox;
            this.radioStopChannelSet.TabIndex = 0x4a;
            this.radioStopChannelSet.Tag = "STOP_CHANNEL_SET";
            this.radioStopChannelSet.Click += new EventHandler(this.ChannelSetStop_click);
            this.StartSearchButton.BackColor = Color.Transparent;
            this.StartSearchButton.CheckAlign = ContentAlignment.MiddleCenter;
            this.StartSearchButton.Depress = (Image) manager.GetObject("StartSearchButton.Depress");
            this.StartSearchButton.Disabled = (Image) manager.GetObject("StartSearchButton.Disabled");
            this.StartSearchButton.Hover = (Image) manager.GetObject("StartSearchButton.Hover");
            this.StartSearchButton.Image = (Image) manager.GetObject("StartSearchButton.Image");
            this.StartSearchButton.Location = new Point(0x10, 0xd0);
            this.StartSearchButton.Name = "StartSearchButton";
            this.StartSearchButton.Normal = (Image) manager.GetObject("StartSearchButton.Normal");
            this.StartSearchButton.Selected = (Image) manager.GetObject("StartSearchButton.Selected");
            this.StartSearchButton.Size = new Size(0x18, 0x18);
            this.StartSearchButton.State = C4ButtonState.Normal;
            this.StartSearchButton.Style = C4Style.Checkbox;
            this.StartSearchButton.TabIndex = 0x4c;
            this.StartSearchButton.Tag = "";
            this.StartSearchButton.Click += new EventHandler(this.SearchUp_click);
            this.SearchDownButton.BackColor = Color.Transparent;
            this.SearchDownButton.CheckAlign = ContentAlignment.MiddleCenter;
            this.SearchDownButton.Depress = (Image) manager.GetObject("SearchDownButton.Depress");
            this.SearchDownButton.Disabled = (Image) manager.GetObject("SearchDownButton.Disabled");
            this.SearchDownButton.Hover = (Image) manager.GetObject("SearchDownButton.Hover");
            this.SearchDownButton.Image = (Image) manager.GetObject("SearchDownButton.Image");
            this.SearchDownButton.Location = new Point(0x10, 240);
            this.SearchDownButton.Name = "SearchDownButton";
            this.SearchDownButton.Normal = (Image) manager.GetObject("SearchDownButton.Normal");
            this.SearchDownButton.Selected = (Image) manager.GetObject("SearchDownButton.Selected");
            this.SearchDownButton.Size = new Size(0x18, 0x18);
            this.SearchDownButton.State = C4ButtonState.Normal;
            this.SearchDownButton.Style = C4Style.Checkbox;
            this.SearchDownButton.TabIndex = 0x4a;
            this.SearchDownButton.Tag = "";
            this.SearchDownButton.Click += new EventHandler(this.SearchDown_click);
            this.radoInputToggle.BackColor = Color.Transparent;
            this.radoInputToggle.CheckAlign = ContentAlignment.MiddleCenter;
            this.radoInputToggle.Depress = (Image) manager.GetObject("radoInputToggle.Depress");
            this.radoInputToggle.Disabled = (Image) manager.GetObject("radoInputToggle.Disabled");
            this.radoInputToggle.Hover = (Image) manager.GetObject("radoInputToggle.Hover");
            this.radoInputToggle.Image = (Image) manager.GetObject("radoInputToggle.Image");
            this.radoInputToggle.Location = new Point(0x10, 0x30);
            this.radoInputToggle.Name = "radoInputToggle";
            this.radoInputToggle.Normal = (Image) manager.GetObject("radoInputToggle.Normal");
            this.radoInputToggle.Selected = (Image) manager.GetObject("radoInputToggle.Selected");
            this.radoInputToggle.Size = new Size(0x18, 0x18);
            this.radoInputToggle.State = C4ButtonState.Normal;
            this.radoInputToggle.Style = C4Style.Checkbox;
            this.radoInputToggle.TabIndex = 0x51;
            this.radoInputToggle.Tag = "INPUT_TOGGLE";
            this.radoInputToggle.Click += new EventHandler(this.ToggleInput_click);
            this.ToggleInputLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ToggleInputLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.ToggleInputLabel.Location = new Point(40, 0x30);
            this.ToggleInputLabel.Name = "ToggleInputLabel";
            this.ToggleInputLabel.Size = new Size(0x48, 0x17);
            this.ToggleInputLabel.TabIndex = 0xd9;
            this.ToggleInputLabel.Text = "Toggle Input";
            this.ToggleInputLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.radioInputSet.BackColor = Color.Transparent;
            this.radioInputSet.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioInputSet.Depress = (Image) manager.GetObject("radioInputSet.Depress");
            this.radioInputSet.Disabled = (Image) manager.GetObject("radioInputSet.Disabled");
            this.radioInputSet.Hover = (Image) manager.GetObject("radioInputSet.Hover");
            this.radioInputSet.Image = (Image) manager.GetObject("radioInputSet.Image");
            this.radioInputSet.Location = new Point(0x88, 0x30);
            this.radioInputSet.Name = "radioInputSet";
            this.radioInputSet.Normal = (Image) manager.GetObject("radioInputSet.Normal");
            this.radioInputSet.Selected = (Image) manager.GetObject("radioInputSet.Selected");
            this.radioInputSet.Size = new Size(0x18, 0x18);
            this.radioInputSet.State = C4ButtonState.Normal;
            this.radioInputSet.Style = C4Style.Checkbox;
            this.radioInputSet.TabIndex = 0x51;
            this.radioInputSet.Tag = "INPUT_SET";
            this.radioInputSet.Click += new EventHandler(this.SetInput_click);
            this.SetInputLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.SetInputLabel.Location = new Point(160, 0x30);
            this.SetInputLabel.Name = "SetInputLabel";
            this.SetInputLabel.Size = new Size(0x38, 0x17);
            this.SetInputLabel.TabIndex = 0xda;
            this.SetInputLabel.Text = "Set Input";
            this.SetInputLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.SetInputCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SetInputCombo.Location = new Point(0xe0, 0x30);
            this.SetInputCombo.Name = "SetInputCombo";
            this.SetInputCombo.Size = new Size(0x58, 0x15);
            this.SetInputCombo.TabIndex = 0xdb;
            this.SetInputCombo.SelectedIndexChanged += new EventHandler(this.InputCombo_changed);
            this.SearchUpLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.SearchUpLabel.Location = new Point(0x30, 0xd0);
            this.SearchUpLabel.Name = "SearchUpLabel";
            this.SearchUpLabel.TabIndex = 220;
            this.SearchUpLabel.Text = "Search Up";
            this.SearchUpLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.SearchDownLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.SearchDownLabel.Location = new Point(0x30, 240);
            this.SearchDownLabel.Name = "SearchDownLabel";
            this.SearchDownLabel.TabIndex = 0xdd;
            this.SearchDownLabel.Text = "Search Down";
            this.SearchDownLabel.TextAlign = ContentAlignment.MiddleLeft;
            base.BackColor = Color.White;
            base.Controls.Add(this.SearchDownLabel);
            base.Controls.Add(this.SearchUpLabel);
            base.Controls.Add(this.SetInputCombo);
            base.Controls.Add(this.SetInputLabel);
            base.Controls.Add(this.ToggleInputLabel);
            base.Controls.Add(this.grpChannelSet);
            base.Controls.Add(this.zero);
            base.Controls.Add(this.nine);
            base.Controls.Add(this.eight);
            base.Controls.Add(this.seven);
            base.Controls.Add(this.six);
            base.Controls.Add(this.five);
            base.Controls.Add(this.four);
            base.Controls.Add(this.three);
            base.Controls.Add(this.two);
            base.Controls.Add(this.one);
            base.Controls.Add(this.buttonOn);
            base.Controls.Add(this.OnPictureBox);
            base.Controls.Add(this.OffPictureBox);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.PowerLabel);
            base.Controls.Add(this.OffLabel);
            base.Controls.Add(this.OnLabel);
            base.Controls.Add(this.buttonOff);
            base.Controls.Add(this.radoInputToggle);
            base.Controls.Add(this.radioInputSet);
            base.Controls.Add(this.StartSearchButton);
            base.Controls.Add(this.SearchDownButton);
            base.Name = "CommandsControl";
            base.Size = new Size(0x158, 0x1b8);
            base.Load += new EventHandler(this.CommandsControl_Load);
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize) this.numericPreset).EndInit();
            this.grpChannelSet.ResumeLayout(false);
            ((ISupportInitialize) this.numericSetChannel).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Sends the set-input command first, then, for RF inputs only, fits the channel spinner to
        /// the input. Non-RF inputs leave the previous channel range in place.
        /// </summary>
        private void InputCombo_changed(object sender, EventArgs e)
        {
            this.ShowSetInput();
            DriverConnectionInfo selectedItem = this.SetInputCombo.SelectedItem as DriverConnectionInfo;
            if (selectedItem.IsRF)
            {
                // Maximum and Minimum are set before Value, so the input's current channel is
                // checked against its own range, not the old one.
                this.numericSetChannel.Maximum = selectedItem.ChannelMax;
                this.numericSetChannel.Minimum = selectedItem.ChannelMin;
                this.numericSetChannel.Increment = selectedItem.ChannelInc;
                // If this changes the value, the spinner's ValueChanged runs SetChannel_click, so
                // a SET_CHANNEL command follows the SET_INPUT one.
                this.numericSetChannel.Value = selectedItem.CurrentChannel;
                // A fractional step gets one decimal place: an increment of 0.5 shows 0.5 steps,
                // while 1 or more shows whole numbers.
                this.numericSetChannel.DecimalPlaces = (selectedItem.ChannelInc < 1.0M) ? 1 : 0;
            }
        }

        private void LoadInputs()
        {
            // Cleared first so that a repeated load does not duplicate entries.
            this.SetInputCombo.Items.Clear();
            if (this.m_driver.DiscreteInputSelect)
            {
                foreach (DriverConnectionInfo info in this.m_driver.m_Inputs.Values)
                {
                    this.SetInputCombo.Items.Add(info);
                }
                // Turning on Sorted after the items are added orders them by their ToString text.
                this.SetInputCombo.Sorted = true;
                if (this.SetInputCombo.Items.Count > 0)
                {
                    // Selecting the first entry raises SelectedIndexChanged, so InputCombo_changed
                    // runs and a set-input command is sent during Load.
                    this.SetInputCombo.SelectedIndex = 0;
                }
            }
            else
            {
                // Without discrete input selection the combo stays empty and disabled, so
                // ShowSetInput cannot be reached from the combo or the set-input button.
                this.SetInputCombo.Enabled = false;
                this.radioInputSet.Enabled = false;
            }
        }

        /// <summary>
        /// Sends the preset and then marks buttonPreset, so the set-preset button shows that the
        /// spinner's value was sent.
        /// </summary>
        private void NumericPreset_ValueChanged(object sender, EventArgs e)
        {
            this.ShowSetPreset();
            this.UncheckGroup();
            this.SearchDownButton.Checked = false;
            this.StartSearchButton.Checked = false;
            this.buttonPresetDown.Checked = false;
            this.buttonPresetUp.Checked = false;
            this.buttonPreset.Checked = true;
        }

        /// <summary>
        /// Only the channel-set buttons are cleared here; the other buttons keep their checked
        /// state.
        /// </summary>
        private void PowerOff_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.Send(this.m_driver.Commands[Command.OFF.ToString()]);
        }

        private void PowerOn_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.Send(this.m_driver.Commands[Command.ON.ToString()]);
        }

        /// <summary>
        /// Clears the set and up preset buttons and leaves this button's own state alone.
        /// </summary>
        private void PresetDown_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.buttonPreset.Checked = false;
            this.buttonPresetUp.Checked = false;
            this.Send(this.m_driver.Commands[Command.PRESET_DOWN.ToString()]);
        }

        private void PresetUp_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.buttonPreset.Checked = false;
            this.buttonPresetDown.Checked = false;
            this.Send(this.m_driver.Commands[Command.PRESET_UP.ToString()]);
        }

        /// <summary>
        /// Uses the command's own RawDescription as the text.
        /// </summary>
        private void Send(DriverCommand command)
        {
            if (this.CodeItemChanged != null)
            {
                this.CodeItemChanged(CodeItemType.Command, command.RawDescription, command.Data);
            }
        }

        /// <summary>
        /// Used when the description has had a user value put into it.
        /// </summary>
        private void Send(DriverCommand command, string text)
        {
            if (this.CodeItemChanged != null)
            {
                this.CodeItemChanged(CodeItemType.Command, text, command.Data);
            }
        }

        /// <summary>
        /// Search down maps to SCAN_REV and search up to SCAN_FWD.
        /// </summary>
        private void SearchDown_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.buttonPreset.Checked = false;
            this.Send(this.m_driver.Commands[Command.SCAN_REV.ToString()]);
        }

        private void SearchUp_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.buttonPreset.Checked = false;
            this.Send(this.m_driver.Commands[Command.SCAN_FWD.ToString()]);
        }

        /// <summary>
        /// Also runs on every value change of numericSetChannel, not just on a click. It clears all
        /// non-channel buttons and marks radioSetChannel only after sending.
        /// </summary>
        private void SetChannel_click(object sender, EventArgs e)
        {
            this.UncheckForm();
            // The value takes the place of the description's INTEGER, for example "Set channel to 7 on the NAME".
            string text = this.m_driver.Commands[Command.SET_CHANNEL.ToString()].RawDescription;
            text = text.Replace("INTEGER", this.numericSetChannel.Value.ToString());
            DriverCommand command = this.m_driver.Commands[Command.SET_CHANNEL.ToString()];
            // The value is sent as decimal text, so with a 0.5 increment a channel can go out as
            // "5.5".
            command.AddStaticParameter("CHANNEL", "INT", this.numericSetChannel.Value.ToString());
            this.Send(command, text);
            this.radioSetChannel.Checked = true;
        }

        private void SetInput_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.ShowSetInput();
        }

        /// <summary>
        /// Chooses from a three-by-two table. For example, mode MODE_STOP with direction false
        /// sends STOP_CH_DOWN and checks the stop button.
        /// </summary>
        private void ShowChannelSetMove()
        {
            DriverCommand command = null;
            switch (this.m_ChannelSetMode)
            {
                case tuner.MoveModes.MODE_START:
                    command = this.m_ChannelSetDirection ? this.m_driver.Commands[Command.START_CH_UP.ToString()] : this.m_driver.Commands[Command.START_CH_DOWN.ToString()];
                    this.radioStartChannelSet.Checked = true;
                    break;

                case tuner.MoveModes.MODE_STOP:
                    command = this.m_ChannelSetDirection ? this.m_driver.Commands[Command.STOP_CH_UP.ToString()] : this.m_driver.Commands[Command.STOP_CH_DOWN.ToString()];
                    this.radioStopChannelSet.Checked = true;
                    break;

                case tuner.MoveModes.MODE_PULSE:
                    command = this.m_ChannelSetDirection ? this.m_driver.Commands[Command.PULSE_CH_UP.ToString()] : this.m_driver.Commands[Command.PULSE_CH_DOWN.ToString()];
                    this.radioPulseChannelSet.Checked = true;
                    break;
            }
            this.Send(command);
        }

        private void ShowSetInput()
        {
            // Called from both the set-input button and a combo selection change.
            string rawDescription = this.m_driver.Commands[Command.SET_INPUT.ToString()].RawDescription;
            // The combo's display text takes the place of the description's INTEGER, while the
            // parameter below carries the input's ID.
            rawDescription = rawDescription.Replace("INTEGER", this.SetInputCombo.SelectedItem.ToString());
            DriverConnectionInfo selectedItem = this.SetInputCombo.SelectedItem as DriverConnectionInfo;
            DriverCommand command = this.m_driver.Commands[Command.SET_INPUT.ToString()];
            // Sends the input's ID, not its position in the sorted list.
            command.AddStaticParameter("INPUT", "INT", selectedItem.ID.ToString());
            this.Send(command, rawDescription);
        }

        private void ShowSetPreset()
        {
            DriverCommand command = this.m_driver.Commands[Command.SET_PRESET.ToString()];
            // The description is used as a format string with the 1-based spinner value, while the
            // parameter is 0-based. A spinner value of 3 shows 3 in the text and sends PRESET "2".
            string text = string.Format(command.RawDescription, this.numericPreset.Value);
            command.AddStaticParameter("PRESET", "INT", (this.numericPreset.Value - 1).ToString());
            this.Send(command, text);
        }

        private void ToggleInput_click(object sender, EventArgs e)
        {
            this.UncheckGroup();
            this.Send(this.m_driver.Commands[Command.INPUT_TOGGLE.ToString()]);
        }

        /// <summary>
        /// Covers the power, input, search, preset and digit buttons. It leaves out the four
        /// channel-set buttons, the channel up and down buttons and c4Button7.
        /// </summary>
        private void UncheckForm()
        {
            C4Button[] buttonArray1 = new C4Button[0x13];
            buttonArray1[0] = this.buttonOff;
            buttonArray1[1] = this.buttonOn;
            buttonArray1[2] = this.radoInputToggle;
            buttonArray1[3] = this.radioInputSet;
            buttonArray1[4] = this.StartSearchButton;
            buttonArray1[5] = this.SearchDownButton;
            buttonArray1[6] = this.buttonPreset;
            buttonArray1[7] = this.buttonPresetUp;
            buttonArray1[8] = this.buttonPresetDown;
            buttonArray1[9] = this.zero;
            buttonArray1[10] = this.nine;
            buttonArray1[11] = this.eight;
            buttonArray1[12] = this.seven;
            buttonArray1[13] = this.six;
            buttonArray1[14] = this.five;
            buttonArray1[15] = this.four;
            buttonArray1[0x10] = this.three;
            buttonArray1[0x11] = this.two;
            buttonArray1[0x12] = this.one;
            C4Button[] buttonArray = buttonArray1;
            foreach (C4Button button in buttonArray)
            {
                button.Checked = false;
            }
        }

        /// <summary>
        /// Clears only the four channel-set buttons, so that a command from elsewhere no longer
        /// shows a channel mode as chosen.
        /// </summary>
        private void UncheckGroup()
        {
            C4Button[] buttonArray1 = new C4Button[4];
            buttonArray1[0] = this.radioStartChannelSet;
            buttonArray1[1] = this.radioStopChannelSet;
            buttonArray1[2] = this.radioPulseChannelSet;
            buttonArray1[3] = this.radioSetChannel;
            C4Button[] buttonArray = buttonArray1;
            foreach (C4Button button in buttonArray)
            {
                button.Checked = false;
            }
        }
    }
}
