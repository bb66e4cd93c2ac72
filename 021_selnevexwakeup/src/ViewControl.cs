/*
 * Edits one wakeup chosen by the agent, split into two scenes that each have media, light and
 * temperature settings, plus a switch and a delay that start the second scene. When the agent
 * reports a new selection, the handler moves to the UI thread, saves any edit still pending, then
 * fills every control from the wakeup while a flag blocks saves. After that, each edit restarts a
 * 500 ms timer, and when it ticks all controls are copied back into the wakeup and passed to the
 * agent's ModifyWakeup. The execute button asks for one room and has the agent run the current
 * wakeup there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;

using log4net;
using log4net.Core;

namespace selnevex_wakeup
{
    /// <summary>
    /// Summary description for ViewControl.
    /// </summary>
    public class ViewControl : System.Windows.Forms.UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Quasario.Designer.Controls.GradientPanel m_subHeader;
        private System.Windows.Forms.Button m_executeButton;
        private Quasario.Designer.Controls.GradientPanel m_header;
        private MediaControl m_media1;
        private LightControl m_light1;
        private TempControl m_temp1;
        private System.Windows.Forms.CheckBox m_sceneTwoCheckBox;
        private System.Windows.Forms.NumericUpDown m_delayBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private TempControl m_temp2;
        private LightControl m_light2;
        private MediaControl m_media2;
        /// <summary>
        /// Debounces saves; SaveWakeup restarts it on each edit and OnSaveTimerTick stops it before
        /// writing.
        /// </summary>
        private System.Windows.Forms.Timer m_saveTimer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True only while OnSelectionChanged is loading values, so the change events those
        /// assignments raise do not schedule a save.
        /// </summary>
        private bool m_bInitializing;

        private Agent m_agent;
        /// <summary>
        /// Null when nothing is selected or the agent returned no wakeup; saving and executing are
        /// skipped then.
        /// </summary>
        private Wakeup m_currentWakeup;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="agent">agent</param>
        public ViewControl(Agent agent)
        {
            InitializeComponent();

            m_agent = agent;
            m_agent.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            m_sceneTwoCheckBox.Checked = false;
            
            // The check box is already false by default, so no CheckedChanged event fires here;
            // UpdateUI is called explicitly to disable the scene-two controls.
            UpdateUI();
        }
 
        /// <summary>
        /// control dispose
        /// </summary>
        /// <param name="disposing"> bool</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The agent's event holds a delegate to this control, so the handler is removed on
                // dispose to stop the agent from calling into it afterward.
                m_agent.SelectionChanged -= new SelectionChangedEventHandler(OnSelectionChanged);
                if(components != null)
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
            this.components = new System.ComponentModel.Container();
            this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
            this.m_executeButton = new System.Windows.Forms.Button();
            this.m_header = new Quasario.Designer.Controls.GradientPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_media1 = new selnevex_wakeup.MediaControl();
            this.m_light1 = new selnevex_wakeup.LightControl();
            this.m_temp1 = new selnevex_wakeup.TempControl();
            this.m_sceneTwoCheckBox = new System.Windows.Forms.CheckBox();
            this.m_delayBox = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.m_temp2 = new selnevex_wakeup.TempControl();
            this.m_light2 = new selnevex_wakeup.LightControl();
            this.m_media2 = new selnevex_wakeup.MediaControl();
            this.m_saveTimer = new System.Windows.Forms.Timer(this.components);
            this.m_subHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_delayBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_subHeader
            // 
            this.m_subHeader.Controls.Add(this.m_executeButton);
            this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_subHeader.HasBottomBorder = true;
            this.m_subHeader.HasTopBorder = false;
            this.m_subHeader.Location = new System.Drawing.Point(0, 23);
            this.m_subHeader.Name = "m_subHeader";
            this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.CaptionBar;
            this.m_subHeader.Size = new System.Drawing.Size(688, 23);
            this.m_subHeader.TabIndex = 16;
            this.m_subHeader.Text = "Wakeup Scenes";
            // 
            // m_executeButton
            // 
            this.m_executeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_executeButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_executeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_executeButton.Location = new System.Drawing.Point(300, 2);
            this.m_executeButton.Name = "m_executeButton";
            this.m_executeButton.Size = new System.Drawing.Size(88, 19);
            this.m_executeButton.TabIndex = 4;
            this.m_executeButton.Text = "Execute Scene";
            this.m_executeButton.Click += new System.EventHandler(this.OnClickExecuteWakeup);
            // 
            // m_header
            // 
            this.m_header.AutoScroll = true;
            this.m_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_header.HasBottomBorder = true;
            this.m_header.HasTopBorder = false;
            this.m_header.Location = new System.Drawing.Point(0, 0);
            this.m_header.Name = "m_header";
            this.m_header.PanelType = Quasario.Designer.Controls.GradientPanelType.PrimaryHeader;
            this.m_header.Size = new System.Drawing.Size(688, 23);
            this.m_header.TabIndex = 15;
            this.m_header.Text = "Wakeup";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 56);
            this.label1.Name = "label1";
            this.label1.TabIndex = 17;
            this.label1.Text = "Scene One";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_media1
            // 
            this.m_media1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_media1.BackColor = System.Drawing.Color.White;
            this.m_media1.Checked = false;
            this.m_media1.DockPadding.All = 1;
            this.m_media1.Heading = "Media";
            this.m_media1.Location = new System.Drawing.Point(12, 88);
            this.m_media1.Name = "m_media1";
            this.m_media1.Size = new System.Drawing.Size(192, 296);
            this.m_media1.TabIndex = 18;
            this.m_media1.SettingsChanged += new selnevex_wakeup.SettingsChangedEventHandler(this.OnSettingsChanged);
            // 
            // m_light1
            // 
            this.m_light1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_light1.BackColor = System.Drawing.Color.White;
            this.m_light1.Checked = false;
            this.m_light1.DockPadding.All = 1;
            this.m_light1.Heading = "Lights";
            this.m_light1.Location = new System.Drawing.Point(220, 88);
            this.m_light1.Name = "m_light1";
            this.m_light1.Size = new System.Drawing.Size(192, 296);
            this.m_light1.TabIndex = 19;
            this.m_light1.SettingsChanged += new selnevex_wakeup.SettingsChangedEventHandler(this.OnSettingsChanged);
            // 
            // m_temp1
            // 
            this.m_temp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_temp1.BackColor = System.Drawing.Color.White;
            this.m_temp1.Checked = false;
            this.m_temp1.DockPadding.All = 1;
            this.m_temp1.Heading = "Temperature";
            this.m_temp1.Location = new System.Drawing.Point(428, 88);
            this.m_temp1.Name = "m_temp1";
            this.m_temp1.Size = new System.Drawing.Size(248, 296);
            this.m_temp1.TabIndex = 20;
            this.m_temp1.SettingsChanged += new selnevex_wakeup.SettingsChangedEventHandler(this.OnSettingsChanged);
            // 
            // m_sceneTwoCheckBox
            // 
            this.m_sceneTwoCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_sceneTwoCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_sceneTwoCheckBox.Location = new System.Drawing.Point(12, 400);
            this.m_sceneTwoCheckBox.Name = "m_sceneTwoCheckBox";
            this.m_sceneTwoCheckBox.Size = new System.Drawing.Size(120, 24);
            this.m_sceneTwoCheckBox.TabIndex = 21;
            this.m_sceneTwoCheckBox.Text = "Start Scene Two";
            this.m_sceneTwoCheckBox.CheckedChanged += new System.EventHandler(this.OnSceneTwoCheckChanged);
            // 
            // m_delayBox
            // 
            this.m_delayBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_delayBox.BackColor = System.Drawing.Color.White;
            this.m_delayBox.Location = new System.Drawing.Point(136, 400);
            this.m_delayBox.Maximum = new System.Decimal(new int[] {
                                                                       600,
                                                                       0,
                                                                       0,
                                                                       0});
            this.m_delayBox.Minimum = new System.Decimal(new int[] {
                                                                       1,
                                                                       0,
                                                                       0,
                                                                       0});
            this.m_delayBox.Name = "m_delayBox";
            this.m_delayBox.Size = new System.Drawing.Size(48, 20);
            this.m_delayBox.TabIndex = 23;
            this.m_delayBox.Value = new System.Decimal(new int[] {
                                                                     1,
                                                                     0,
                                                                     0,
                                                                     0});
            this.m_delayBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnDelayBoxKeyUp);
            this.m_delayBox.ValueChanged += new System.EventHandler(this.OnDelayBoxChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(192, 400);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 23);
            this.label2.TabIndex = 24;
            this.label2.Text = "minute(s) after Scene One";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_temp2
            // 
            this.m_temp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_temp2.BackColor = System.Drawing.Color.White;
            this.m_temp2.Checked = false;
            this.m_temp2.DockPadding.All = 1;
            this.m_temp2.Heading = "Temperature";
            this.m_temp2.Location = new System.Drawing.Point(428, 432);
            this.m_temp2.Name = "m_temp2";
            this.m_temp2.Size = new System.Drawing.Size(248, 296);
            this.m_temp2.TabIndex = 27;
            this.m_temp2.SettingsChanged += new selnevex_wakeup.SettingsChangedEventHandler(this.OnSettingsChanged);
            // 
            // m_light2
            // 
            this.m_light2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_light2.BackColor = System.Drawing.Color.White;
            this.m_light2.Checked = false;
            this.m_light2.DockPadding.All = 1;
            this.m_light2.Heading = "Lights";
            this.m_light2.Location = new System.Drawing.Point(220, 432);
            this.m_light2.Name = "m_light2";
            this.m_light2.Size = new System.Drawing.Size(192, 296);
            this.m_light2.TabIndex = 26;
            this.m_light2.SettingsChanged += new selnevex_wakeup.SettingsChangedEventHandler(this.OnSettingsChanged);
            // 
            // m_media2
            // 
            this.m_media2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.m_media2.BackColor = System.Drawing.Color.White;
            this.m_media2.Checked = false;
            this.m_media2.DockPadding.All = 1;
            this.m_media2.Heading = "Media";
            this.m_media2.Location = new System.Drawing.Point(12, 432);
            this.m_media2.Name = "m_media2";
            this.m_media2.Size = new System.Drawing.Size(192, 296);
            this.m_media2.TabIndex = 25;
            this.m_media2.SettingsChanged += new selnevex_wakeup.SettingsChangedEventHandler(this.OnSettingsChanged);
            // 
            // m_saveTimer
            // 
            this.m_saveTimer.Interval = 500;
            this.m_saveTimer.Tick += new System.EventHandler(this.OnSaveTimerTick);
            // 
            // ViewControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(672, 0);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_subHeader);
            this.Controls.Add(this.m_header);
            this.Controls.Add(this.m_temp2);
            this.Controls.Add(this.m_media1);
            this.Controls.Add(this.m_light2);
            this.Controls.Add(this.m_light1);
            this.Controls.Add(this.m_temp1);
            this.Controls.Add(this.m_sceneTwoCheckBox);
            this.Controls.Add(this.m_delayBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_media2);
            this.Name = "ViewControl";
            this.Size = new System.Drawing.Size(688, 744);
            this.m_subHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_delayBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The scene-two panels follow the "Start Scene Two" box and are only enabled while it is
        /// checked.
        /// </summary>
        private void UpdateUI()
        {
            m_media2.Enabled = m_sceneTwoCheckBox.Checked;;
            m_light2.Enabled = m_sceneTwoCheckBox.Checked;
            m_temp2.Enabled = m_sceneTwoCheckBox.Checked;
            
        }

        private void OnSettingsChanged(object sender)
        {
            SaveWakeup();
        }

        private void OnSceneTwoCheckChanged(object sender, System.EventArgs e)
        {
            SaveWakeup();
            UpdateUI();
        }

        private void OnDelayBoxChanged(object sender, System.EventArgs e)
        {
            SaveWakeup();
        }

        /// <summary>
        /// Typing into the spin box does not always raise ValueChanged, so each key release clamps
        /// the value and schedules a save.
        /// </summary>
        private void OnDelayBoxKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            ControlBase.ValidateNumericUpDown(sender as System.Windows.Forms.NumericUpDown);
            OnDelayBoxChanged(sender, e);
        }

        /// <summary>
        /// May be raised off the UI thread; BeginInvoke re-posts the same call to the control's
        /// thread and returns at once.
        /// </summary>
        private void OnSelectionChanged(int wakeupID)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SelectionChangedEventHandler(OnSelectionChanged), new object[] { wakeupID });
                return;
            }

            // Edits still waiting for the save timer belong to the wakeup shown so far: save them
            // before another wakeup, or none, is loaded.
            if (m_saveTimer.Enabled)
            {
                // A direct tick call stops the timer and writes into m_currentWakeup, which at
                // this point still refers to the previous wakeup.
                OnSaveTimerTick(this, System.EventArgs.Empty);
            }
            m_bInitializing = true;
            // A negative ID means no selection: the view is disabled and every control is reset to
            // defaults (no scene two, delay 1, fresh settings objects).
            if (wakeupID < 0)
            {
                this.Enabled = false;
                m_currentWakeup = null;
                m_sceneTwoCheckBox.Checked = false;
                m_delayBox.Value = 1;
                m_media1.MediaSettings = new MediaSettings();
                m_light1.LightSettings = new LightSettings();
                m_temp1.TemperatureSettings = new TemperatureSettings();
                m_media2.MediaSettings = new MediaSettings();
                m_light2.LightSettings = new LightSettings();
                m_temp2.TemperatureSettings = new TemperatureSettings();
            }
            else
            {
                Wakeup currentWakeup = m_agent.GetWakeup(wakeupID);
                m_currentWakeup = currentWakeup;
                // If the agent has no wakeup for the ID, the view is disabled and its controls
                // keep whatever they last showed.
                this.Enabled = (m_currentWakeup == null) ? false : true;
                if (m_currentWakeup != null)
                {
                    // Assignments run in order, so an exception partway leaves the earlier
                    // controls loaded and the later ones unchanged; it is only logged.
                    try
                    {
                        m_sceneTwoCheckBox.Checked = m_currentWakeup.SecondSceneEnabled;
                        m_delayBox.Value = m_currentWakeup.SecondSceneDelay;
                        m_media1.MediaSettings = m_currentWakeup.FirstScene.Media;
                        m_light1.LightSettings = m_currentWakeup.FirstScene.Light;
                        m_temp1.TemperatureSettings = m_currentWakeup.FirstScene.Temperature;
                        m_media2.MediaSettings = m_currentWakeup.SecondScene.Media;
                        m_light2.LightSettings = m_currentWakeup.SecondScene.Light;
                        m_temp2.TemperatureSettings = m_currentWakeup.SecondScene.Temperature;
                    }
                    catch (System.Exception ex)
                    {
                        log.Error("Error loading wakeup settings", ex);
                    }
                }
            }
            m_bInitializing = false;
        }

        /// <summary>
        /// Stop then Start restarts the 500 ms interval, so edits made at 0, 200 and 400 ms produce
        /// one save at about 900 ms.
        /// </summary>
        private void SaveWakeup()
        {
            if (!m_bInitializing)
            {
                m_saveTimer.Stop();
                m_saveTimer.Start();
            }
        }

        /// <summary>
        /// Writes every control's value back, not just the one that changed, so a single call
        /// covers all edits gathered during the delay.
        /// </summary>
        private void OnSaveTimerTick(object sender, System.EventArgs e)
        {
            m_saveTimer.Stop();
            System.Diagnostics.Trace.WriteLine("settings changed");
            if (m_currentWakeup != null)
            {
                m_currentWakeup.SecondSceneEnabled = m_sceneTwoCheckBox.Checked;
                // The spin box allows 1 to 600 minutes, so the decimal always fits in an int.
                m_currentWakeup.SecondSceneDelay = System.Convert.ToInt32(m_delayBox.Value);
                m_currentWakeup.FirstScene.Media = m_media1.MediaSettings;
                m_currentWakeup.FirstScene.Light = m_light1.LightSettings;
                m_currentWakeup.FirstScene.Temperature = m_temp1.TemperatureSettings;
                m_currentWakeup.SecondScene.Media = m_media2.MediaSettings;
                m_currentWakeup.SecondScene.Light = m_light2.LightSettings;
                m_currentWakeup.SecondScene.Temperature = m_temp2.TemperatureSettings;
                m_agent.ModifyWakeup(m_currentWakeup);
            }
        }

        /// <summary>
        /// Does nothing when no wakeup is selected, and nothing if the room dialog is cancelled.
        /// </summary>
        private void OnClickExecuteWakeup(object sender, System.EventArgs e)
        {
            if (m_currentWakeup != null)
            {
                Quasario.Designer.Controls.BrowseSystemItemsForm bsi = new Quasario.Designer.Controls.BrowseSystemItemsForm();
                bsi.Description = "Selected the room where you would like to execute the wakeup.";
                bsi.DeviceTypes = new string[] {"roomdevice.c4i"};
                bsi.MultiSelect = false;
                if (bsi.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // OK with nothing checked is reported as an error rather than ignored.
                    if (bsi.CheckedItems.Count < 1)
                    {
                        System.Windows.Forms.MessageBox.Show(this, "No room selected", "Execute Wakeup",
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    // A checked item that is not a Room is skipped silently, with no call and no
                    // message.
                    Room currentRoom = bsi.CheckedItems[0] as Room;
                    if (currentRoom != null)
                    {
                        m_agent.ExecuteWakeup(m_currentWakeup.ID, currentRoom.ID);
                        System.Windows.Forms.MessageBox.Show(this, string.Format("Wakeup executed in {0}", currentRoom.Name), 
                                        "Execute Wakeup",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    
                }
                
            }
            
        }

    }
}
