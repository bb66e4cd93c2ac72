/*
 * Defines three dialog windows and some event delegate types. The logging dialog turns its
 * checkbox states into a flag set and refuses to close while no category is selected. The
 * connection dialog opens a SysManager link to the controller on port 5800, then asks it to reach
 * each listed host in turn. It steps through the list by posting itself back onto the UI message
 * queue after every row. The text viewer shows read-only text and scrolls to the end whenever its
 * content is replaced.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Reflection;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;
using Quasario.Client;
using Divelements.WizardFramework;

namespace galroto
{
    /// <summary>
    /// Handler signature that receives a Device together with an XmlNode of data.
    /// </summary>
    internal delegate void ReceivedSysInfoEventHandler(Device device, XmlNode dataNode);
    /// <summary>
    /// StartLoggingForm allows the user to select which categories
    /// of logging to activate.
    /// </summary>
    public class StartLoggingForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_startButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.CheckBox m_driversBox;
        private System.Windows.Forms.CheckBox m_audioBox;
        private System.Windows.Forms.CheckBox m_fileSharingBox;
        private System.Windows.Forms.CheckBox m_timersBox;
        private System.Windows.Forms.CheckBox m_programmingBox;
        private System.Windows.Forms.CheckBox m_socketsBox;
        private System.Windows.Forms.CheckBox m_infoBox;
        private System.Windows.Forms.CheckBox m_errorBox;
        private InformationBox informationBox1;
        private CheckBox m_zServerBox;
        private CheckBox m_dtServerBox;

        /// <summary>
        /// Stays null unless designer-added components need it; Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public StartLoggingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_infoBox = new System.Windows.Forms.CheckBox();
            this.m_errorBox = new System.Windows.Forms.CheckBox();
            this.m_fileSharingBox = new System.Windows.Forms.CheckBox();
            this.m_audioBox = new System.Windows.Forms.CheckBox();
            this.m_timersBox = new System.Windows.Forms.CheckBox();
            this.m_programmingBox = new System.Windows.Forms.CheckBox();
            this.m_socketsBox = new System.Windows.Forms.CheckBox();
            this.m_driversBox = new System.Windows.Forms.CheckBox();
            this.m_startButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.informationBox1 = new Divelements.WizardFramework.InformationBox();
            this.m_zServerBox = new System.Windows.Forms.CheckBox();
            this.m_dtServerBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_zServerBox);
            this.groupBox1.Controls.Add(this.m_dtServerBox);
            this.groupBox1.Controls.Add(this.m_infoBox);
            this.groupBox1.Controls.Add(this.m_errorBox);
            this.groupBox1.Controls.Add(this.m_fileSharingBox);
            this.groupBox1.Controls.Add(this.m_audioBox);
            this.groupBox1.Controls.Add(this.m_timersBox);
            this.groupBox1.Controls.Add(this.m_programmingBox);
            this.groupBox1.Controls.Add(this.m_socketsBox);
            this.groupBox1.Controls.Add(this.m_driversBox);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 280);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Logging Categories";
            // 
            // m_infoBox
            // 
            this.m_infoBox.Checked = true;
            this.m_infoBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_infoBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_infoBox.Location = new System.Drawing.Point(32, 48);
            this.m_infoBox.Name = "m_infoBox";
            this.m_infoBox.Size = new System.Drawing.Size(192, 24);
            this.m_infoBox.TabIndex = 9;
            this.m_infoBox.Text = "Director Information";
            // 
            // m_errorBox
            // 
            this.m_errorBox.Checked = true;
            this.m_errorBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_errorBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_errorBox.Location = new System.Drawing.Point(32, 24);
            this.m_errorBox.Name = "m_errorBox";
            this.m_errorBox.Size = new System.Drawing.Size(192, 24);
            this.m_errorBox.TabIndex = 8;
            this.m_errorBox.Text = "Errors";
            // 
            // m_fileSharingBox
            // 
            this.m_fileSharingBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_fileSharingBox.Location = new System.Drawing.Point(32, 192);
            this.m_fileSharingBox.Name = "m_fileSharingBox";
            this.m_fileSharingBox.Size = new System.Drawing.Size(192, 24);
            this.m_fileSharingBox.TabIndex = 6;
            this.m_fileSharingBox.Text = "Network and USB file sharing";
            // 
            // m_audioBox
            // 
            this.m_audioBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_audioBox.Location = new System.Drawing.Point(32, 168);
            this.m_audioBox.Name = "m_audioBox";
            this.m_audioBox.Size = new System.Drawing.Size(192, 24);
            this.m_audioBox.TabIndex = 5;
            this.m_audioBox.Text = "Digital and analog audio streaming";
            // 
            // m_timersBox
            // 
            this.m_timersBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_timersBox.Location = new System.Drawing.Point(32, 144);
            this.m_timersBox.Name = "m_timersBox";
            this.m_timersBox.Size = new System.Drawing.Size(192, 24);
            this.m_timersBox.TabIndex = 4;
            this.m_timersBox.Text = "Timers";
            // 
            // m_programmingBox
            // 
            this.m_programmingBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_programmingBox.Location = new System.Drawing.Point(32, 96);
            this.m_programmingBox.Name = "m_programmingBox";
            this.m_programmingBox.Size = new System.Drawing.Size(192, 24);
            this.m_programmingBox.TabIndex = 3;
            this.m_programmingBox.Text = "Programming && Variables";
            // 
            // m_socketsBox
            // 
            this.m_socketsBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_socketsBox.Location = new System.Drawing.Point(32, 120);
            this.m_socketsBox.Name = "m_socketsBox";
            this.m_socketsBox.Size = new System.Drawing.Size(192, 24);
            this.m_socketsBox.TabIndex = 2;
            this.m_socketsBox.Text = "Networking";
            // 
            // m_driversBox
            // 
            this.m_driversBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_driversBox.Location = new System.Drawing.Point(32, 72);
            this.m_driversBox.Name = "m_driversBox";
            this.m_driversBox.Size = new System.Drawing.Size(192, 24);
            this.m_driversBox.TabIndex = 1;
            this.m_driversBox.Text = "Drivers";
            // 
            // m_startButton
            // 
            this.m_startButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_startButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_startButton.Location = new System.Drawing.Point(92, 360);
            this.m_startButton.Name = "m_startButton";
            this.m_startButton.TabIndex = 2;
            this.m_startButton.Text = "Start";
            this.m_startButton.Click += new System.EventHandler(this.OnClickStart);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_cancelButton.Location = new System.Drawing.Point(173, 360);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            // 
            // informationBox1
            // 
            this.informationBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.informationBox1.Icon = Divelements.WizardFramework.SystemIconType.Asterisk;
            this.informationBox1.Location = new System.Drawing.Point(8, 304);
            this.informationBox1.Name = "informationBox1";
            this.informationBox1.Size = new System.Drawing.Size(240, 40);
            this.informationBox1.TabIndex = 4;
            this.informationBox1.Text = "Logging will stop when a log size of 5.0 MB is reached.";
            // 
            // m_zServerBox
            // 
            this.m_zServerBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_zServerBox.Location = new System.Drawing.Point(32, 216);
            this.m_zServerBox.Name = "m_zServerBox";
            this.m_zServerBox.Size = new System.Drawing.Size(192, 24);
            this.m_zServerBox.TabIndex = 11;
            this.m_zServerBox.Text = "ZigBee Communications";
            // 
            // m_dtServerBox
            // 
            this.m_dtServerBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dtServerBox.Location = new System.Drawing.Point(32, 240);
            this.m_dtServerBox.Name = "m_dtServerBox";
            this.m_dtServerBox.Size = new System.Drawing.Size(192, 24);
            this.m_dtServerBox.TabIndex = 10;
            this.m_dtServerBox.Text = "I/O Communications";
            // 
            // StartLoggingForm
            // 
            this.AcceptButton = this.m_startButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(258, 400);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_startButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.informationBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartLoggingForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Start Logging";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds a fresh flag set on every read, starting from None and OR-ing in one flag per
        /// checked box. With only the two boxes checked by default (Errors and Info) it returns
        /// Errors | Info. With every box cleared it stays None, which OnClickStart rejects.
        /// </summary>
        public Agent.LogCatergories Categories
        {
            get
            {
                Agent.LogCatergories categories = Agent.LogCatergories.None;
                if ( m_errorBox.Checked )
                    categories |= Agent.LogCatergories.Errors;

                if ( m_infoBox.Checked )
                    categories |= Agent.LogCatergories.Info;

                if ( m_driversBox.Checked )
                    categories |= Agent.LogCatergories.Drivers;

                if ( m_programmingBox.Checked )
                    categories |= Agent.LogCatergories.Programming;

                if ( m_socketsBox.Checked )
                    categories |= Agent.LogCatergories.Sockets;

                if ( m_timersBox.Checked )
                    categories |= Agent.LogCatergories.Timers;

                if ( m_audioBox.Checked )
                    categories |= Agent.LogCatergories.Audio;

                if ( m_fileSharingBox.Checked )
                    categories |= Agent.LogCatergories.FileSharing;

                // The box captioned ZigBee Communications maps to ZServer, and the I/O
                // Communications box maps to DTServer.
                if ( m_zServerBox.Checked )
                    categories |= Agent.LogCatergories.ZServer;
                if ( m_dtServerBox.Checked )
                    categories |= Agent.LogCatergories.DTServer;

                return categories;
            }
        }

        /// <summary>
        /// The Start button carries DialogResult.OK, so a click would normally close the dialog as
        /// accepted. This handler runs first and blocks that close when no category is selected.
        /// </summary>
        void OnClickStart( object sender, EventArgs e )
        {
            if ( Categories == Agent.LogCatergories.None )
            {
                MessageBox.Show(this,"At least one logging category must be selected.","Start Logging",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop );
                // Setting the result back to None cancels the close that the button's OK result
                // would otherwise cause, so the user stays on the form to pick a category.
                this.DialogResult = DialogResult.None;
            }
        }
    }

    /// <summary>
    /// TestConnectionForm runs a test and displays the results in a
    /// form.
    /// </summary>
    public class TestConnectionForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button m_closeButton;
        private System.Windows.Forms.ListView m_list;
        private System.Windows.Forms.ColumnHeader column1;
        private System.Windows.Forms.ColumnHeader column2;
        private System.Windows.Forms.ProgressBar m_progress;
        private System.Windows.Forms.Label m_testLabel;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Created in StartTest and closed in Dispose; it is null if the form is disposed before
        /// the test starts, hence the null check there.
        /// </summary>
        private SysManager m_sysman;

        /// <summary>
        /// Each row stores its target host and port in Tag. DoTest reads them back by row index, so
        /// the order of rows here is the order in which they are tested.
        /// </summary>
        public TestConnectionForm()
        {
            InitializeComponent();
            ListViewItem item;

            item = new ListViewItem( new string[] { "CD & DVD Lookup Service", "" } );
            item.Tag = new Connection( "dmr.allmusic.com", 80 );
            m_list.Items.Add( item );

            item = new ListViewItem( new string[] { "Media Web Service", "" } );
            item.Tag = new Connection( "services.vendor.example", 80 );
            m_list.Items.Add( item );

            item = new ListViewItem( new string[] { "Updates Web Service", "" } );
            item.Tag = new Connection( "update.vendor.example", 80 );
            m_list.Items.Add( item );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( m_sysman != null )
                    m_sysman.Close();
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_list = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.m_testLabel = new System.Windows.Forms.Label();
            this.m_progress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_closeButton.Location = new System.Drawing.Point(256, 168);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.TabIndex = 0;
            this.m_closeButton.Text = "Close";
            // 
            // m_list
            // 
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.column1,
                                                                                      this.column2});
            this.m_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_list.Location = new System.Drawing.Point(8, 48);
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(320, 112);
            this.m_list.TabIndex = 1;
            this.m_list.View = System.Windows.Forms.View.Details;
            // 
            // column1
            // 
            this.column1.Text = "Host";
            this.column1.Width = 150;
            // 
            // column2
            // 
            this.column2.Text = "Status";
            this.column2.Width = 164;
            // 
            // m_testLabel
            // 
            this.m_testLabel.Location = new System.Drawing.Point(8, 8);
            this.m_testLabel.Name = "m_testLabel";
            this.m_testLabel.Size = new System.Drawing.Size(168, 32);
            this.m_testLabel.TabIndex = 2;
            this.m_testLabel.Text = "Testing the controller\'s internet connection...";
            this.m_testLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_progress
            // 
            this.m_progress.Location = new System.Drawing.Point(176, 16);
            this.m_progress.Name = "m_progress";
            this.m_progress.Size = new System.Drawing.Size(152, 16);
            this.m_progress.TabIndex = 3;
            // 
            // TestConnectionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_closeButton;
            this.ClientSize = new System.Drawing.Size(338, 200);
            this.Controls.Add(this.m_progress);
            this.Controls.Add(this.m_testLabel);
            this.Controls.Add(this.m_list);
            this.Controls.Add(this.m_closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestConnectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Internet Connection";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Update paints the form first. BeginInvoke defers StartTest until after Load returns, so
        /// the dialog is already visible while the blocking connect runs.
        /// </summary>
        private void OnLoad( object sender, EventArgs e )
        {
            this.Update();
            BeginInvoke( new MethodInvoker( this.StartTest ) );
        }

        private void StartTest()
        {
            m_progress.Minimum = 0;
            // The progress value doubles as the index of the next row to test. With three rows,
            // values 0, 1 and 2 select rows, and 3 ends the run.
            m_progress.Maximum = m_list.Items.Count;
            m_progress.Value = 0;
            this.Update();

            m_sysman = new SysManager();
            // A successful connect to the controller queues the first test step. A failed one
            // reports the error and closes the form without testing any row.
            if ( m_sysman.Connect( C4System.Instance.Controller.IPAddress, 5800 ) )
                BeginInvoke( new MethodInvoker( this.DoTest ) );
            else
            {
                MessageBox.Show( this, "Could not connect to controller",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop );
                Close();
            }
        }

        /// <summary>
        /// Each call tests one row, advances the progress value and then re-posts itself with
        /// BeginInvoke. The message loop therefore runs between rows, and the window repaints
        /// instead of staying frozen for the whole run.
        /// </summary>
        private void DoTest()
        {
            Cursor.Current = Cursors.WaitCursor;
            if ( m_progress.Value < m_list.Items.Count )
            {
                ListViewItem item = m_list.Items[m_progress.Value];
                Connection conn = item.Tag as Connection;
                if ( conn != null )
                {
                    string msg = m_sysman.TestInternetConnection( conn.Host, conn.Port );
                    // A null or empty reply leaves that row's Status column blank.
                    if ( !string.IsNullOrEmpty( msg ) )
                    {
                        // The raw host in the reply is swapped for the row's display name. Every
                        // occurrence of the port's digits is then removed, so with port 80 any
                        // "80" anywhere in the message disappears.
                        msg = msg.Replace( conn.Host, item.SubItems[0].Text );
                        msg = msg.Replace( conn.Port.ToString(), "" );
                        item.SubItems[1].Text = msg;
                    }
                }
                m_progress.Value++;
                Update();
                // Sleeping here blocks the UI thread for half a second after each row.
                Thread.Sleep( 500 ); // for show
                BeginInvoke( new MethodInvoker( this.DoTest ) );
            }
            else
            {
                m_testLabel.Text = "Test Complete";
                Update();
            }
            // The cursor is reset at the end of every step, so the wait cursor only holds while a
            // single row is being tested.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Plain host and port pair kept in a list row's Tag for DoTest to read.
        /// </summary>
        private class Connection
        {
            public string Host;
            public int Port;
            public Connection( string host, int port )
            {
                Host = host;
                Port = port;
            }
        }
    }

    /// <summary>
    /// Shows text in a borderless, read-only rich text box that fills the window, with the icon
    /// from Utility.LoadApplicationIcon.
    /// </summary>
    public class TextViewer : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RichTextBox m_textBox;
        private System.ComponentModel.Container components = null;

        public TextViewer()
        {
            InitializeComponent();

            this.Icon = Utility.LoadApplicationIcon();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_textBox
            // 
            this.m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textBox.Location = new System.Drawing.Point(0, 0);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.ReadOnly = true;
            this.m_textBox.Size = new System.Drawing.Size(488, 422);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.Text = "";
            // 
            // TextViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 422);
            this.Controls.Add(this.m_textBox);
            this.Name = "TextViewer";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Reading returns the box's current text. Setting it replaces all the text, then places a
        /// zero-length selection at the end and scrolls to it, so the last lines stay in view.
        /// </summary>
        public string Content
        {
            get { return m_textBox.Text; }
            set
            {
                this.m_textBox.Text = value;
                this.m_textBox.SelectionStart = this.m_textBox.Text.Length;
                this.m_textBox.SelectionLength = 0;
                this.m_textBox.ScrollToCaret();
            }
        }
    }

    /// <summary>
    /// Callback signatures: one for a single message string, and one for a log entry given as
    /// timestamp, Syslog.Severity, host, header and message.
    /// </summary>
    public delegate void TailMessageEventHandler( string message );
    public delegate void NewLogMessageEventHandler( DateTime timestamp, Syslog.Severity severity, string host, string header, string message );
}
