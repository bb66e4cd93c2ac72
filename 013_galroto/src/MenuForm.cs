/*
 * Diagnostics window for a controller, built as four tabs (performance, networking, system info
 * and logging), each with its own View menu that is swapped in when its tab is selected. Loading
 * the form posts Connect, which maps bound network addresses to devices and opens a SysManager
 * session to the controller on port 5800. On success it starts a timer that polls performance on
 * thread-pool threads, and starts a thread that tails the controller's log. Results from
 * background threads and from the agent, controller and tail events are marshalled to the UI
 * thread with BeginInvoke before any control is touched. Logging is started and stopped through
 * the agent, and each change is confirmed by polling the controller's syslog configuration for up
 * to 30 seconds.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;

using Quasario;
using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces.IDE;

using log4net;

namespace galroto
{

	/// <summary>
	/// Owns the SysManager session and the tail connection and closes both in Dispose, where the
	/// event subscriptions made by the agent constructor are also removed.
	/// </summary>
	public class MenuForm : System.Windows.Forms.Form
	{
		#region Nested types

		/// <summary>
		/// One system-info entry for a device. The XML element name serves as both Description and
		/// Command, and Result holds the element text with line feeds widened to CRLF so the
		/// multiline TextBox shows the line breaks.
		/// </summary>
		private class CommandInfo
		{
			public string Description;
			public string Command;
			public string Result;
		}

		#endregion

		#region Windows Forms Controls

		private System.Windows.Forms.MainMenu					m_mainMenu;
		private System.Windows.Forms.TabControl					m_tabControl;
		private System.Windows.Forms.MenuItem					menuItem1;
		private System.Windows.Forms.MenuItem					menuItem2;
		private System.Windows.Forms.TabPage					m_processTab;
		private System.Windows.Forms.TabPage					m_networkTab;
		private System.Windows.Forms.TabPage					m_systemTab;
		private System.Windows.Forms.TabPage					m_logTab;
		private System.Windows.Forms.GroupBox					groupBox1;
		private RealTimeGraph									m_cpuGraph;
		private System.Windows.Forms.GroupBox					groupBox2;
		private RealTimeGraph									m_memoryGraph;
		private System.Windows.Forms.ListView					m_processList;
		private System.Windows.Forms.ColumnHeader				columnHeader1;
		private System.Windows.Forms.ColumnHeader				columnHeader2;
		private System.Windows.Forms.ColumnHeader				columnHeader3;
		private System.Windows.Forms.Label						label1;
		private System.Windows.Forms.TextBox					m_directorMessagesBox;
		private System.Windows.Forms.Button						m_messageHistoryButton;
		private System.ComponentModel.IContainer				components;
		private RealTimeMeter									m_cpuMeter;
		private System.Windows.Forms.GroupBox					groupBox3;
		private System.Windows.Forms.GroupBox					groupBox4;
		private RealTimeMeter									m_memoryMeter;
		private System.Windows.Forms.Timer						m_performanceTimer;
		private System.Windows.Forms.MenuItem					menuItem4;
		private System.Windows.Forms.MenuItem					menuItem5;
		private System.Windows.Forms.MenuItem					menuItem6;
		private System.Windows.Forms.MenuItem					menuItem7;
		private System.Windows.Forms.MenuItem					menuItem8;
		private System.Windows.Forms.MenuItem					menuItem9;
		private System.Windows.Forms.MenuItem					m_performanceMenu;
		private System.Windows.Forms.ToolTip m_tooltip;
		private System.Windows.Forms.Button m_testInternetButton;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label m_statusBox;
		private System.Windows.Forms.Label m_macBox;
		private System.Windows.Forms.Label m_interfaceBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.Label m_gatewayBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label m_ipAddressBox;
		private System.Windows.Forms.Label m_netmaskBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label m_dhcpBox;
		private System.Windows.Forms.Label m_server3Box;
		private System.Windows.Forms.Label m_server1Box;
		private System.Windows.Forms.Label m_server2Box;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label m_dnsDHCPBox;
		private System.Windows.Forms.MenuItem menuItem10;
		/// <summary>
		/// Stays null until Connect runs. GetNetworkInfo, IsLogging and the test button check it
		/// for null for that reason.
		/// </summary>
		private SysManager						m_sysman;
		private System.Windows.Forms.TreeView	m_tree;
		private System.Windows.Forms.TextBox	m_textBox;
		private System.Windows.Forms.Button		m_saveButton;
		private System.Windows.Forms.Panel		panel1;
		private System.Windows.Forms.Splitter	splitter1;
		private System.Windows.Forms.MenuItem	m_networkMenu;
		private System.Windows.Forms.MenuItem	m_sysinfoMenu;
		private System.Windows.Forms.MenuItem	menuItem3;
		private System.Windows.Forms.MenuItem	menuItem11;
		private System.Windows.Forms.MenuItem	m_loggingMenu;
		private System.Windows.Forms.Button		m_viewScheduledButton;
		private System.Windows.Forms.Button		m_saveLogButton;
		private System.Windows.Forms.MenuItem menuItem16;
		/// <summary>
		/// Set only by the constructor that takes an Agent. The parameterless constructor leaves it
		/// null, which Dispose and GetSysInfo allow for.
		/// </summary>
		private Agent							m_agent;
		private System.Windows.Forms.ListView	m_logList;
		private System.Windows.Forms.ColumnHeader	columnHeader4;
		private System.Windows.Forms.ColumnHeader	columnHeader5;
		private System.Windows.Forms.ColumnHeader	columnHeader6;
		/// <summary>
		/// Every controller status line seen since the form opened, oldest first. The text box
		/// shows only the newest line and the History button shows them all.
		/// </summary>
		private StringCollection				m_directorMessages = new StringCollection();
		/// <summary>
		/// Maps a connection address to its bound Device. It is filled once in Connect, and
		/// OnNewLogMessage uses it to show a device name in place of a host.
		/// </summary>
		private Hashtable						m_networkBindings	= new Hashtable();
		/// <summary>
		/// Held by whichever GetPerformanceInfo call is polling. A call that finds it taken returns
		/// at once instead of waiting, so timer ticks never stack up requests to the controller.
		/// </summary>
		private Mutex							m_pollMutext;
		private Button							m_startLogButton;
		private Button							m_stopLogButton;
		private Button							m_clearLogOutputButton;
		/// <summary>
		/// Follows the controller log. Its ReceivedMessage handler checks InvokeRequired, because
		/// the event may arrive off the UI thread.
		/// </summary>
		private Tail							m_tail	= new Tail();
		/// <summary>
		/// Read once in the agent constructor. SysManager, the tail connection and the UNC log
		/// paths all use this value.
		/// </summary>
		private string							m_controllerIP;
		private MenuItem						menuItem12;
		private MenuItem						m_startloggingMenu;
		private MenuItem						m_stopLoggingMenu;
		private MenuItem						m_clearLogOutputMenu;
		private MenuItem						m_savelogOutputMenu;
		private CheckBox						m_autoScrollCheck;

		#endregion

		/// <summary>
		/// Column the process list was last sorted on. The initial -1 matches no column, so the
		/// first click on any column sorts ascending.
		/// </summary>
		private int								m_sortColumnProcess = -1;
		/// <summary>
		/// Result flag of BackupControllerLog, read by StartLogging right after that call. Each
		/// backup resets it to false before trying.
		/// </summary>
		private bool							m_logBackedUp = false;

		/// <summary>
		/// Builds the controls only. No agent, controller address, mutex or event subscriptions are
		/// set up here.
		/// </summary>
		public MenuForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public MenuForm(Agent agent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_controllerIP = C4System.Instance.Controller.IPAddress;
			// Created without initial ownership. GetPerformanceInfo takes it with a zero timeout.
			m_pollMutext = new Mutex(false);

			// Only the performance tab's menu shows at start. OnSelectedTabChanged then keeps
			// exactly one of the four View menus visible.
			m_performanceMenu.Visible = true;
			m_networkMenu.Visible = false;
			m_sysinfoMenu.Visible = false;
			m_loggingMenu.Visible = false;

			this.Icon = Utility.LoadApplicationIcon();

			m_agent = agent;
			// All three subscriptions are removed in Dispose. The handlers may be called on other
			// threads and re-post themselves to the UI thread.
			C4System.Instance.ControllerStatusChanged += new ControllerStatusChangedEventHandler(OnControllerStatusChanged);
			m_agent.ReceivedSysInfo += new ReceivedSysInfoEventHandler(OnSysInfoReceived);
			m_tail.ReceivedMessage += new TailMessageEventHandler(OnReceivedTailMessage);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing. The handlers are detached before the
			// session and tail are closed, so no later event reaches this form.
			if( disposing )
			{
				// Removing a freshly created delegate works because delegate equality compares
				// target and method, so it matches the one added in the constructor.
				C4System.Instance.ControllerStatusChanged -= new ControllerStatusChangedEventHandler(OnControllerStatusChanged);
				if (m_agent != null)
					m_agent.ReceivedSysInfo -= new ReceivedSysInfoEventHandler(OnSysInfoReceived);
				m_tail.ReceivedMessage -= new TailMessageEventHandler(OnReceivedTailMessage);

				if (m_sysman != null)
				{
					m_sysman.Close();
				}

				m_tail.Close();

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.m_performanceMenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.m_networkMenu = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.m_sysinfoMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.m_loggingMenu = new System.Windows.Forms.MenuItem();
			this.m_startloggingMenu = new System.Windows.Forms.MenuItem();
			this.m_stopLoggingMenu = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.m_clearLogOutputMenu = new System.Windows.Forms.MenuItem();
			this.m_savelogOutputMenu = new System.Windows.Forms.MenuItem();
			this.m_tabControl = new System.Windows.Forms.TabControl();
			this.m_processTab = new System.Windows.Forms.TabPage();
			this.m_messageHistoryButton = new System.Windows.Forms.Button();
			this.m_directorMessagesBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_processList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_cpuGraph = new RealTimeGraph();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_memoryGraph = new RealTimeGraph();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_cpuMeter = new RealTimeMeter();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.m_memoryMeter = new RealTimeMeter();
			this.m_networkTab = new System.Windows.Forms.TabPage();
			this.m_testInternetButton = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.m_statusBox = new System.Windows.Forms.Label();
			this.m_macBox = new System.Windows.Forms.Label();
			this.m_interfaceBox = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.m_gatewayBox = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_ipAddressBox = new System.Windows.Forms.Label();
			this.m_netmaskBox = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.m_dhcpBox = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.m_server3Box = new System.Windows.Forms.Label();
			this.m_server1Box = new System.Windows.Forms.Label();
			this.m_server2Box = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.m_dnsDHCPBox = new System.Windows.Forms.Label();
			this.m_systemTab = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_textBox = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_tree = new System.Windows.Forms.TreeView();
			this.m_saveButton = new System.Windows.Forms.Button();
			this.m_logTab = new System.Windows.Forms.TabPage();
			this.m_autoScrollCheck = new System.Windows.Forms.CheckBox();
			this.m_logList = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.m_saveLogButton = new System.Windows.Forms.Button();
			this.m_clearLogOutputButton = new System.Windows.Forms.Button();
			this.m_startLogButton = new System.Windows.Forms.Button();
			this.m_stopLogButton = new System.Windows.Forms.Button();
			this.m_viewScheduledButton = new System.Windows.Forms.Button();
			this.m_performanceTimer = new System.Windows.Forms.Timer(this.components);
			this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
			this.m_tabControl.SuspendLayout();
			this.m_processTab.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.m_networkTab.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.m_systemTab.SuspendLayout();
			this.panel1.SuspendLayout();
			this.m_logTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_mainMenu
			// 
			this.m_mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem1,
			this.m_performanceMenu,
			this.m_networkMenu,
			this.m_sysinfoMenu,
			this.m_loggingMenu});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem2});
			this.menuItem1.Text = "&File";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "&Exit";
			this.menuItem2.Click += new System.EventHandler(this.OnClickExit);
			// 
			// m_performanceMenu
			// 
			this.m_performanceMenu.Index = 1;
			this.m_performanceMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem4,
			this.menuItem5});
			this.m_performanceMenu.Text = "&View";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.Text = "&Refresh Now";
			this.menuItem4.Click += new System.EventHandler(this.OnClickRefresh);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem6,
			this.menuItem7,
			this.menuItem8,
			this.menuItem9});
			this.menuItem5.Text = "&Update Speed";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 0;
			this.menuItem6.RadioCheck = true;
			this.menuItem6.Text = "&High";
			this.menuItem6.Click += new System.EventHandler(this.OnClickUpdateHigh);
			// 
			// menuItem7
			// 
			this.menuItem7.Checked = true;
			this.menuItem7.Index = 1;
			this.menuItem7.RadioCheck = true;
			this.menuItem7.Text = "&Normal";
			this.menuItem7.Click += new System.EventHandler(this.OnClickUpdateNormal);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.RadioCheck = true;
			this.menuItem8.Text = "&Low";
			this.menuItem8.Click += new System.EventHandler(this.OnClickUpdateLow);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.RadioCheck = true;
			this.menuItem9.Text = "&Paused";
			this.menuItem9.Click += new System.EventHandler(this.OnClickUpdatePaused);
			// 
			// m_networkMenu
			// 
			this.m_networkMenu.Index = 2;
			this.m_networkMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem10});
			this.m_networkMenu.Text = "&View";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "&Refresh Now";
			this.menuItem10.Click += new System.EventHandler(this.OnClickRefreshNetwork);
			// 
			// m_sysinfoMenu
			// 
			this.m_sysinfoMenu.Index = 3;
			this.m_sysinfoMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem3,
			this.menuItem11});
			this.m_sysinfoMenu.Text = "&View";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "&Refresh Now";
			this.menuItem3.Click += new System.EventHandler(this.OnClickRefreshSysInfo);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 1;
			this.menuItem11.Text = "&Save To File...";
			this.menuItem11.Click += new System.EventHandler(this.OnClickSaveSysInfo);
			// 
			// m_loggingMenu
			// 
			this.m_loggingMenu.Index = 4;
			this.m_loggingMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.m_startloggingMenu,
			this.m_stopLoggingMenu,
			this.menuItem12,
			this.menuItem16,
			this.m_clearLogOutputMenu,
			this.m_savelogOutputMenu});
			this.m_loggingMenu.Text = "&View";
			// 
			// m_startloggingMenu
			// 
			this.m_startloggingMenu.Index = 0;
			this.m_startloggingMenu.Text = "Start &Logging...";
			this.m_startloggingMenu.Click += new System.EventHandler(this.OnStartLogging);
			// 
			// m_stopLoggingMenu
			// 
			this.m_stopLoggingMenu.Index = 1;
			this.m_stopLoggingMenu.Text = "&Stop logging";
			this.m_stopLoggingMenu.Click += new System.EventHandler(this.OnClickStopLogging);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 2;
			this.menuItem12.Text = "&Open Log on Controller";
			this.menuItem12.Click += new System.EventHandler(this.OnClickOpenLog);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 3;
			this.menuItem16.Text = "-";
			// 
			// m_clearLogOutputMenu
			// 
			this.m_clearLogOutputMenu.Index = 4;
			this.m_clearLogOutputMenu.Text = "&Clear List Contents";
			this.m_clearLogOutputMenu.Click += new System.EventHandler(this.OnClickClearLogList);
			// 
			// m_savelogOutputMenu
			// 
			this.m_savelogOutputMenu.Index = 5;
			this.m_savelogOutputMenu.Text = "&Save To File...";
			this.m_savelogOutputMenu.Click += new System.EventHandler(this.OnClickSaveLogOutputToFile);
			// 
			// m_tabControl
			// 
			this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tabControl.Controls.Add(this.m_processTab);
			this.m_tabControl.Controls.Add(this.m_networkTab);
			this.m_tabControl.Controls.Add(this.m_systemTab);
			this.m_tabControl.Controls.Add(this.m_logTab);
			this.m_tabControl.Location = new System.Drawing.Point(8, 8);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new System.Drawing.Size(712, 456);
			this.m_tabControl.TabIndex = 0;
			this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.OnSelectedTabChanged);
			// 
			// m_processTab
			// 
			this.m_processTab.Controls.Add(this.m_messageHistoryButton);
			this.m_processTab.Controls.Add(this.m_directorMessagesBox);
			this.m_processTab.Controls.Add(this.label1);
			this.m_processTab.Controls.Add(this.m_processList);
			this.m_processTab.Controls.Add(this.groupBox1);
			this.m_processTab.Controls.Add(this.groupBox2);
			this.m_processTab.Controls.Add(this.groupBox3);
			this.m_processTab.Controls.Add(this.groupBox4);
			this.m_processTab.Location = new System.Drawing.Point(4, 22);
			this.m_processTab.Name = "m_processTab";
			this.m_processTab.Size = new System.Drawing.Size(704, 430);
			this.m_processTab.TabIndex = 0;
			this.m_processTab.Text = "Controller Performance";
			this.m_processTab.UseVisualStyleBackColor = true;
			// 
			// m_messageHistoryButton
			// 
			this.m_messageHistoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_messageHistoryButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_messageHistoryButton.Location = new System.Drawing.Point(616, 400);
			this.m_messageHistoryButton.Name = "m_messageHistoryButton";
			this.m_messageHistoryButton.Size = new System.Drawing.Size(75, 23);
			this.m_messageHistoryButton.TabIndex = 7;
			this.m_messageHistoryButton.Text = "History...";
			this.m_tooltip.SetToolTip(this.m_messageHistoryButton, "Shows the Director messages history");
			this.m_messageHistoryButton.Click += new System.EventHandler(this.OnClickMessageHistory);
			// 
			// m_directorMessagesBox
			// 
			this.m_directorMessagesBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_directorMessagesBox.Location = new System.Drawing.Point(112, 401);
			this.m_directorMessagesBox.Name = "m_directorMessagesBox";
			this.m_directorMessagesBox.Size = new System.Drawing.Size(496, 20);
			this.m_directorMessagesBox.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(8, 400);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "Director Messages:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_processList
			// 
			this.m_processList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_processList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3});
			this.m_processList.FullRowSelect = true;
			this.m_processList.HideSelection = false;
			this.m_processList.Location = new System.Drawing.Point(8, 240);
			this.m_processList.Name = "m_processList";
			this.m_processList.Size = new System.Drawing.Size(688, 152);
			this.m_processList.TabIndex = 4;
			this.m_processList.UseCompatibleStateImageBehavior = false;
			this.m_processList.View = System.Windows.Forms.View.Details;
			this.m_processList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumClickProcessList);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Process";
			this.columnHeader1.Width = 243;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "CPU (%)";
			this.columnHeader2.Width = 103;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Memory (KB)";
			this.columnHeader3.Width = 96;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.m_cpuGraph);
			this.groupBox1.Location = new System.Drawing.Point(112, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(582, 100);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CPU Usage History";
			// 
			// m_cpuGraph
			// 
			this.m_cpuGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_cpuGraph.BackColor = System.Drawing.SystemColors.Control;
			this.m_cpuGraph.Location = new System.Drawing.Point(10, 18);
			this.m_cpuGraph.Maximum = 100;
			this.m_cpuGraph.Minimum = 0;
			this.m_cpuGraph.Name = "m_cpuGraph";
			this.m_cpuGraph.Size = new System.Drawing.Size(562, 72);
			this.m_cpuGraph.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.m_memoryGraph);
			this.groupBox2.Location = new System.Drawing.Point(112, 128);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(582, 100);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Memory Usage History";
			// 
			// m_memoryGraph
			// 
			this.m_memoryGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_memoryGraph.BackColor = System.Drawing.SystemColors.Control;
			this.m_memoryGraph.Location = new System.Drawing.Point(10, 18);
			this.m_memoryGraph.Maximum = 100;
			this.m_memoryGraph.Minimum = 0;
			this.m_memoryGraph.Name = "m_memoryGraph";
			this.m_memoryGraph.Size = new System.Drawing.Size(562, 72);
			this.m_memoryGraph.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.m_cpuMeter);
			this.groupBox3.Location = new System.Drawing.Point(16, 16);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(88, 100);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "CPU Usage";
			// 
			// m_cpuMeter
			// 
			this.m_cpuMeter.BackColor = System.Drawing.SystemColors.Control;
			this.m_cpuMeter.Location = new System.Drawing.Point(10, 18);
			this.m_cpuMeter.Maximum = 100;
			this.m_cpuMeter.Minimum = 0;
			this.m_cpuMeter.Name = "m_cpuMeter";
			this.m_cpuMeter.Size = new System.Drawing.Size(68, 72);
			this.m_cpuMeter.TabIndex = 0;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.m_memoryMeter);
			this.groupBox4.Location = new System.Drawing.Point(16, 128);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(88, 100);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Memory";
			// 
			// m_memoryMeter
			// 
			this.m_memoryMeter.BackColor = System.Drawing.SystemColors.Control;
			this.m_memoryMeter.Location = new System.Drawing.Point(10, 18);
			this.m_memoryMeter.Maximum = 100;
			this.m_memoryMeter.Minimum = 0;
			this.m_memoryMeter.Name = "m_memoryMeter";
			this.m_memoryMeter.Size = new System.Drawing.Size(68, 72);
			this.m_memoryMeter.TabIndex = 0;
			// 
			// m_networkTab
			// 
			this.m_networkTab.Controls.Add(this.groupBox5);
			this.m_networkTab.Controls.Add(this.groupBox7);
			this.m_networkTab.Controls.Add(this.groupBox6);
			this.m_networkTab.Controls.Add(this.m_testInternetButton);
			this.m_networkTab.Location = new System.Drawing.Point(4, 22);
			this.m_networkTab.Name = "m_networkTab";
			this.m_networkTab.Size = new System.Drawing.Size(704, 430);
			this.m_networkTab.TabIndex = 1;
			this.m_networkTab.Text = "Controller Networking";
			this.m_networkTab.UseVisualStyleBackColor = true;
			this.m_networkTab.Paint += new System.Windows.Forms.PaintEventHandler(this.OnNetworkTabPaint);
			// 
			// m_testInternetButton
			// 
			this.m_testInternetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_testInternetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_testInternetButton.Location = new System.Drawing.Point(534, 344);
			this.m_testInternetButton.Name = "m_testInternetButton";
			this.m_testInternetButton.Size = new System.Drawing.Size(152, 23);
			this.m_testInternetButton.TabIndex = 3;
			this.m_testInternetButton.Text = "Test Internet Connection...";
			this.m_tooltip.SetToolTip(this.m_testInternetButton, "Test the controller\'s internet connection");
			this.m_testInternetButton.Click += new System.EventHandler(this.OnClickTestInternetConnection);
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.m_statusBox);
			this.groupBox6.Controls.Add(this.m_macBox);
			this.groupBox6.Controls.Add(this.m_interfaceBox);
			this.groupBox6.Controls.Add(this.label6);
			this.groupBox6.Controls.Add(this.label2);
			this.groupBox6.Controls.Add(this.m_statusLabel);
			this.groupBox6.Location = new System.Drawing.Point(17, 16);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(670, 80);
			this.groupBox6.TabIndex = 0;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Active Interface";
			// 
			// m_statusBox
			// 
			this.m_statusBox.Location = new System.Drawing.Point(376, 24);
			this.m_statusBox.Name = "m_statusBox";
			this.m_statusBox.Size = new System.Drawing.Size(104, 23);
			this.m_statusBox.TabIndex = 5;
			this.m_statusBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_macBox
			// 
			this.m_macBox.Location = new System.Drawing.Point(144, 48);
			this.m_macBox.Name = "m_macBox";
			this.m_macBox.Size = new System.Drawing.Size(168, 23);
			this.m_macBox.TabIndex = 3;
			this.m_macBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_interfaceBox
			// 
			this.m_interfaceBox.Location = new System.Drawing.Point(144, 24);
			this.m_interfaceBox.Name = "m_interfaceBox";
			this.m_interfaceBox.Size = new System.Drawing.Size(168, 23);
			this.m_interfaceBox.TabIndex = 2;
			this.m_interfaceBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(24, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 23);
			this.label6.TabIndex = 1;
			this.label6.Text = "MAC:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(24, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "Interface:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_statusLabel.Location = new System.Drawing.Point(328, 24);
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.Size = new System.Drawing.Size(56, 23);
			this.m_statusLabel.TabIndex = 4;
			this.m_statusLabel.Text = "Status:";
			this.m_statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.m_gatewayBox);
			this.groupBox5.Controls.Add(this.label4);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.m_ipAddressBox);
			this.groupBox5.Controls.Add(this.m_netmaskBox);
			this.groupBox5.Controls.Add(this.label7);
			this.groupBox5.Controls.Add(this.m_dhcpBox);
			this.groupBox5.Location = new System.Drawing.Point(17, 108);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(670, 104);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "IP Address";
			// 
			// m_gatewayBox
			// 
			this.m_gatewayBox.Location = new System.Drawing.Point(144, 72);
			this.m_gatewayBox.Name = "m_gatewayBox";
			this.m_gatewayBox.Size = new System.Drawing.Size(168, 23);
			this.m_gatewayBox.TabIndex = 5;
			this.m_gatewayBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(24, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 23);
			this.label4.TabIndex = 1;
			this.label4.Text = "Subnet mask:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(24, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 23);
			this.label5.TabIndex = 2;
			this.label5.Text = "Gateway:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(24, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 0;
			this.label3.Text = "IP address:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ipAddressBox
			// 
			this.m_ipAddressBox.Location = new System.Drawing.Point(144, 24);
			this.m_ipAddressBox.Name = "m_ipAddressBox";
			this.m_ipAddressBox.Size = new System.Drawing.Size(168, 23);
			this.m_ipAddressBox.TabIndex = 3;
			this.m_ipAddressBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_netmaskBox
			// 
			this.m_netmaskBox.Location = new System.Drawing.Point(144, 48);
			this.m_netmaskBox.Name = "m_netmaskBox";
			this.m_netmaskBox.Size = new System.Drawing.Size(168, 23);
			this.m_netmaskBox.TabIndex = 4;
			this.m_netmaskBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(328, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 23);
			this.label7.TabIndex = 6;
			this.label7.Text = "Using DHCP:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_dhcpBox
			// 
			this.m_dhcpBox.Location = new System.Drawing.Point(408, 24);
			this.m_dhcpBox.Name = "m_dhcpBox";
			this.m_dhcpBox.Size = new System.Drawing.Size(72, 23);
			this.m_dhcpBox.TabIndex = 7;
			this.m_dhcpBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.m_server3Box);
			this.groupBox7.Controls.Add(this.m_server1Box);
			this.groupBox7.Controls.Add(this.m_server2Box);
			this.groupBox7.Controls.Add(this.label9);
			this.groupBox7.Controls.Add(this.label10);
			this.groupBox7.Controls.Add(this.label11);
			this.groupBox7.Controls.Add(this.label8);
			this.groupBox7.Controls.Add(this.m_dnsDHCPBox);
			this.groupBox7.Location = new System.Drawing.Point(17, 220);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(670, 104);
			this.groupBox7.TabIndex = 2;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "DNS Servers";
			// 
			// m_server3Box
			// 
			this.m_server3Box.Location = new System.Drawing.Point(144, 72);
			this.m_server3Box.Name = "m_server3Box";
			this.m_server3Box.Size = new System.Drawing.Size(168, 23);
			this.m_server3Box.TabIndex = 5;
			this.m_server3Box.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_server1Box
			// 
			this.m_server1Box.Location = new System.Drawing.Point(144, 24);
			this.m_server1Box.Name = "m_server1Box";
			this.m_server1Box.Size = new System.Drawing.Size(168, 23);
			this.m_server1Box.TabIndex = 3;
			this.m_server1Box.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_server2Box
			// 
			this.m_server2Box.Location = new System.Drawing.Point(144, 48);
			this.m_server2Box.Name = "m_server2Box";
			this.m_server2Box.Size = new System.Drawing.Size(168, 23);
			this.m_server2Box.TabIndex = 4;
			this.m_server2Box.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(24, 72);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 2;
			this.label9.Text = "DNS server 3:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(24, 48);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 23);
			this.label10.TabIndex = 1;
			this.label10.Text = "DNS server 2:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(24, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 23);
			this.label11.TabIndex = 0;
			this.label11.Text = "DNS server 1:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(328, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 23);
			this.label8.TabIndex = 6;
			this.label8.Text = "Using DHCP:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_dnsDHCPBox
			// 
			this.m_dnsDHCPBox.Location = new System.Drawing.Point(408, 24);
			this.m_dnsDHCPBox.Name = "m_dnsDHCPBox";
			this.m_dnsDHCPBox.Size = new System.Drawing.Size(72, 23);
			this.m_dnsDHCPBox.TabIndex = 7;
			this.m_dnsDHCPBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_systemTab
			// 
			this.m_systemTab.Controls.Add(this.panel1);
			this.m_systemTab.Controls.Add(this.m_saveButton);
			this.m_systemTab.Location = new System.Drawing.Point(4, 22);
			this.m_systemTab.Name = "m_systemTab";
			this.m_systemTab.Size = new System.Drawing.Size(704, 430);
			this.m_systemTab.TabIndex = 2;
			this.m_systemTab.Text = "System Info";
			this.m_systemTab.UseVisualStyleBackColor = true;
			this.m_systemTab.Paint += new System.Windows.Forms.PaintEventHandler(this.OnSystemTabPaint);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.m_textBox);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.m_tree);
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(688, 384);
			this.panel1.TabIndex = 4;
			// 
			// m_textBox
			// 
			this.m_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_textBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_textBox.Location = new System.Drawing.Point(195, 0);
			this.m_textBox.Multiline = true;
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.m_textBox.Size = new System.Drawing.Size(493, 384);
			this.m_textBox.TabIndex = 1;
			this.m_textBox.WordWrap = false;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(192, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 384);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// m_tree
			// 
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_tree.FullRowSelect = true;
			this.m_tree.HideSelection = false;
			this.m_tree.Location = new System.Drawing.Point(0, 0);
			this.m_tree.Name = "m_tree";
			this.m_tree.Size = new System.Drawing.Size(192, 384);
			this.m_tree.Sorted = true;
			this.m_tree.TabIndex = 0;
			this.m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterSelectTreeNode);
			this.m_tree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeSelectTreeNode);
			// 
			// m_saveButton
			// 
			this.m_saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_saveButton.Location = new System.Drawing.Point(600, 400);
			this.m_saveButton.Name = "m_saveButton";
			this.m_saveButton.Size = new System.Drawing.Size(96, 23);
			this.m_saveButton.TabIndex = 0;
			this.m_saveButton.Text = "Save To File...";
			this.m_tooltip.SetToolTip(this.m_saveButton, "Saves the system info for all devices");
			this.m_saveButton.Click += new System.EventHandler(this.OnClickSaveSysInfo);
			// 
			// m_logTab
			// 
			this.m_logTab.Controls.Add(this.m_autoScrollCheck);
			this.m_logTab.Controls.Add(this.m_logList);
			this.m_logTab.Controls.Add(this.m_saveLogButton);
			this.m_logTab.Controls.Add(this.m_clearLogOutputButton);
			this.m_logTab.Controls.Add(this.m_startLogButton);
			this.m_logTab.Controls.Add(this.m_stopLogButton);
			this.m_logTab.Controls.Add(this.m_viewScheduledButton);
			this.m_logTab.Location = new System.Drawing.Point(4, 22);
			this.m_logTab.Name = "m_logTab";
			this.m_logTab.Size = new System.Drawing.Size(704, 430);
			this.m_logTab.TabIndex = 3;
			this.m_logTab.Text = "Logging";
			this.m_logTab.UseVisualStyleBackColor = true;
			// 
			// m_autoScrollCheck
			// 
            this.m_autoScrollCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_autoScrollCheck.Checked = true;
            this.m_autoScrollCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_autoScrollCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_autoScrollCheck.Location = new System.Drawing.Point(8, 368);
            this.m_autoScrollCheck.Name = "m_autoScrollCheck";
            this.m_autoScrollCheck.Size = new System.Drawing.Size(120, 24);
            this.m_autoScrollCheck.TabIndex = 6;
            this.m_autoScrollCheck.Text = "Auto Scroll Output";
			// 
			// m_logList
			// 
			this.m_logList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_logList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader4,
			this.columnHeader5,
			this.columnHeader6});
			this.m_logList.FullRowSelect = true;
			this.m_logList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_logList.Location = new System.Drawing.Point(136, 8);
			this.m_logList.Name = "m_logList";
			this.m_logList.Size = new System.Drawing.Size(560, 384);
			this.m_logList.TabIndex = 3;
			this.m_logList.UseCompatibleStateImageBehavior = false;
			this.m_logList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Time";
			this.columnHeader4.Width = 88;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Device";
			this.columnHeader5.Width = 111;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Message";
			this.columnHeader6.Width = 809;
			// 
			// m_saveLogButton
			// 
			this.m_saveLogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_saveLogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_saveLogButton.Location = new System.Drawing.Point(568, 400);
			this.m_saveLogButton.Name = "m_saveLogButton";
			this.m_saveLogButton.Size = new System.Drawing.Size(128, 23);
			this.m_saveLogButton.TabIndex = 5;
			this.m_saveLogButton.Text = "Save Output To File...";
			this.m_tooltip.SetToolTip(this.m_saveLogButton, "Saves the contents of the log window");
			this.m_saveLogButton.Click += new System.EventHandler(this.OnClickSaveLogOutputToFile);
			// 
			// m_clearLogOutputButton
			// 
			this.m_clearLogOutputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_clearLogOutputButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_clearLogOutputButton.Location = new System.Drawing.Point(464, 400);
			this.m_clearLogOutputButton.Name = "m_clearLogOutputButton";
			this.m_clearLogOutputButton.Size = new System.Drawing.Size(96, 23);
			this.m_clearLogOutputButton.TabIndex = 4;
			this.m_clearLogOutputButton.Text = "Clear Output";
			this.m_tooltip.SetToolTip(this.m_clearLogOutputButton, "Clear the contents of the log window");
			this.m_clearLogOutputButton.Click += new System.EventHandler(this.OnClickClearLogList);
			// 
			// m_startLogButton
			// 
			this.m_startLogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_startLogButton.Location = new System.Drawing.Point(8, 8);
			this.m_startLogButton.Name = "m_startLogButton";
			this.m_startLogButton.Size = new System.Drawing.Size(120, 23);
			this.m_startLogButton.TabIndex = 0;
			this.m_startLogButton.Text = "Start Logging...";
			this.m_startLogButton.Click += new System.EventHandler(this.OnStartLogging);
			// 
			// m_stopLogButton
			// 
			this.m_stopLogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_stopLogButton.Location = new System.Drawing.Point(8, 40);
			this.m_stopLogButton.Name = "m_stopLogButton";
			this.m_stopLogButton.Size = new System.Drawing.Size(120, 23);
			this.m_stopLogButton.TabIndex = 1;
			this.m_stopLogButton.Text = "Stop Logging";
			this.m_stopLogButton.Click += new System.EventHandler(this.OnClickStopLogging);
			// 
			// m_viewScheduledButton
			// 
			this.m_viewScheduledButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_viewScheduledButton.Location = new System.Drawing.Point(8, 72);
			this.m_viewScheduledButton.Name = "m_viewScheduledButton";
			this.m_viewScheduledButton.Size = new System.Drawing.Size(120, 23);
			this.m_viewScheduledButton.TabIndex = 2;
			this.m_viewScheduledButton.Text = "Open Controller Log";
			this.m_viewScheduledButton.Click += new System.EventHandler(this.OnClickOpenLog);
			// 
			// m_performanceTimer
			// 
			this.m_performanceTimer.Interval = 5000;
			this.m_performanceTimer.Tick += new System.EventHandler(this.OnPerformanceTimerTick);
			// 
			// MenuForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(728, 473);
			this.Controls.Add(this.m_tabControl);
			this.Menu = this.m_mainMenu;
			this.MinimumSize = new System.Drawing.Size(550, 470);
			this.Name = "MenuForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "System Diagnostics";
			this.Load += new System.EventHandler(this.OnLoad);
			this.m_tabControl.ResumeLayout(false);
			this.m_processTab.ResumeLayout(false);
			this.m_processTab.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.m_networkTab.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.m_systemTab.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.m_logTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Connecting

		/// <summary>
		/// Posting Connect with BeginInvoke lets the load finish and the form appear before the
		/// blocking connection attempt runs on the UI thread.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			this.BeginInvoke(new MethodInvoker(Connect));
		}

		private void Connect()
		{
			// Update forces a repaint now, because Connect holds the message loop until it
			// returns.
			Cursor.Current = Cursors.WaitCursor;
			this.Update();

			// Get all of the devices we are bound to on the network
			Hashtable hash = C4System.Instance.BindingManager.GetNetworkConnections();
			// Only connections with a device are kept, keyed by address. A later connection with
			// the same address overwrites the earlier device.
			foreach (Connection c in hash.Values)
			{
				if (c.Device != null)
				{
					m_networkBindings[c.Address] = c.Device;
				}
			}

			m_sysman = new SysManager();
			// If the connection fails the form reports it and closes itself, and the timer is
			// never enabled.
			if (!m_sysman.Connect(m_controllerIP, 5800))
			{
				this.Update();
				MessageBox.Show(this, "Could not connect to the Master Controller.\n\nMake sure you are not running a Virtual Director and try again.", "Could not connect", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
			else
			{
				// 2500 ms matches the Normal speed item that the designer checks, and replaces the
				// designer's 5000 ms.
				m_performanceTimer.Interval = 2500;
				m_performanceTimer.Enabled = true;
				// One immediate poll, so the graphs don't wait for the first tick, plus one tail
				// attempt, which does nothing unless logging is already on.
				ThreadPool.QueueUserWorkItem(new WaitCallback(GetPerformanceInfo));
				ThreadPool.QueueUserWorkItem(new WaitCallback(TailLogFile));

				UpdateLoggingButtons();
				// The output list starts empty, so the clear and save buttons start disabled.
				m_clearLogOutputButton.Enabled = false;
				m_saveLogButton.Enabled = false;
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Hides the other three View menus and shows the one that belongs to the selected tab.
		/// </summary>
		private void OnSelectedTabChanged(object sender, System.EventArgs e)
		{
			if (m_tabControl.SelectedTab == m_processTab)
			{
				m_networkMenu.Visible = false;
				m_sysinfoMenu.Visible = false;
				m_loggingMenu.Visible = false;
				m_performanceMenu.Visible = true;
			}
			else if (m_tabControl.SelectedTab == m_networkTab)
			{
				m_performanceMenu.Visible = false;
				m_sysinfoMenu.Visible = false;
				m_loggingMenu.Visible = false;
				m_networkMenu.Visible = true;
			}
			else if (m_tabControl.SelectedTab == m_systemTab)
			{
				m_performanceMenu.Visible = false;
				m_networkMenu.Visible = false;
				m_loggingMenu.Visible = false;
				m_sysinfoMenu.Visible = true;
			}
			else if (m_tabControl.SelectedTab == m_logTab)
			{
				m_performanceMenu.Visible = false;
				m_networkMenu.Visible = false;
				m_sysinfoMenu.Visible = false;
				m_loggingMenu.Visible = true;
			}
		}

		#endregion

		#region Menus

		private void OnClickExit(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OnClickRefresh(object sender, System.EventArgs e)
		{
			ThreadPool.QueueUserWorkItem(new WaitCallback(GetPerformanceInfo));
		}

		/// <summary>
		/// The four speed handlers share one pattern. Each re-enables the timer if it is paused and
		/// sets the interval (High 1000, Normal 2500, Low 5000 ms). It then clears the check on
		/// every sibling in the parent menu and checks the sender, which gives radio-style
		/// selection.
		/// </summary>
		private void OnClickUpdateHigh(object sender, System.EventArgs e)
		{
			if(!m_performanceTimer.Enabled)
			{
				m_performanceTimer.Enabled = true;
			}

			m_performanceTimer.Interval = 1000;

			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				foreach (MenuItem i in item.Parent.MenuItems)
				{
					i.Checked = false;
				}
				item.Checked = true;
			}
		}

		private void OnClickUpdateNormal(object sender, System.EventArgs e)
		{
			if(!m_performanceTimer.Enabled)
			{
				m_performanceTimer.Enabled = true;
			}

			m_performanceTimer.Interval = 2500;

			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				foreach (MenuItem i in item.Parent.MenuItems)
				{
					i.Checked = false;
				}
				item.Checked = true;
			}
		}

		private void OnClickUpdateLow(object sender, System.EventArgs e)
		{
			if(!m_performanceTimer.Enabled)
			{
				m_performanceTimer.Enabled = true;
			}

			m_performanceTimer.Interval = 5000;

			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				foreach (MenuItem i in item.Parent.MenuItems)
				{
					i.Checked = false;
				}
				item.Checked = true;
			}
		}

		/// <summary>
		/// Pausing only disables the timer. Refresh Now can still queue a one-off poll.
		/// </summary>
		private void OnClickUpdatePaused(object sender, System.EventArgs e)
		{
			m_performanceTimer.Enabled = false;

			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				foreach (MenuItem i in item.Parent.MenuItems)
				{
					i.Checked = false;
				}
				item.Checked = true;
			}
		}

		#endregion

		#region Director Messages

		/// <summary>
		/// When called off the UI thread, the method re-posts itself with the same status through
		/// BeginInvoke and returns, and the second pass runs on the UI thread.
		/// </summary>
		private void OnControllerStatusChanged(string status)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(
					new ControllerStatusChangedEventHandler(OnControllerStatusChanged),
					new object[] { status }
				);
				return;
			}

			// The "T" long-time format follows the current culture. For example, status Ready at
			// 14:05:09 becomes "14:05:09 - Ready".
			string message = string.Format("{0} - {1}", DateTime.Now.ToString("T"), status);
			m_directorMessages.Add(message);
			m_directorMessagesBox.Text = message;
		}

		#endregion

		#region Performance Monitor

		private void OnPerformanceTimerTick(object sender, System.EventArgs e)
		{
			// Poll on a background thread, so the UI doesn't lock up while waiting for a response
			ThreadPool.QueueUserWorkItem(new WaitCallback(GetPerformanceInfo));
		}

		/// <summary>
		/// Runs on a thread-pool thread. WaitOne with a zero timeout tries the mutex without
		/// blocking, so a call that overlaps a slow poll is skipped rather than queued.
		/// </summary>
		private void GetPerformanceInfo(object state)
		{
			if (m_pollMutext.WaitOne(0, false))
			{
				PerformanceInfo info = m_sysman.PollProcessInfo();
				// The form may have closed while PollProcessInfo was blocking. Posting to a
				// disposed form or one without a handle would throw, so the result is dropped
				// then; a null result is dropped as well.
				if (this.IsHandleCreated && !this.IsDisposed && info != null)
				{
					this.BeginInvoke( 
						new UpdatePerformanceViewDelegate(UpdatePerformanceView),
						new object[] { info }
					);
				}
				// Released on the thread that acquired it, as a Mutex requires.
				m_pollMutext.ReleaseMutex();
			}
		}

		private delegate void UpdatePerformanceViewDelegate(PerformanceInfo info);

		/// <summary>
		/// Runs on the UI thread. Used memory is total minus free; its fraction of total feeds the
		/// graph and meter, and used divided by 1024 is shown as MB. Example: total 65536 and free
		/// 16384 give used 49152, a fraction of 0.75, 75 on the meter and "48 MB".
		/// </summary>
		private void UpdatePerformanceView(PerformanceInfo info)
		{
			try
			{
				float mem = info.MemoryTotal - info.MemoryFree;
				float percent = mem / info.MemoryTotal;
				int percentPrint = Convert.ToInt32(percent * 100f);
				m_memoryGraph.AddValue(percentPrint);
				mem = Convert.ToInt32(mem / 1024);
				m_memoryMeter.SetValue(string.Format("{0} MB", mem), percentPrint);

				m_cpuGraph.AddValue(info.CPULoad);
				m_cpuMeter.SetValue(string.Format("{0} %", info.CPULoad), info.CPULoad);

				// Redraw is suspended while rows are updated, removed and added, so the list
				// paints once at the end.
				ListViewAPI.SetRedraw(m_processList, false);

				// Update existing processes, or delete no longer existant ones.
				for (int i = 0; i < m_processList.Items.Count; i++)
				{
					ListViewItem item = m_processList.Items[i];
					string pid = item.Tag as string;
					// Rows are matched to processes by the PID kept in Tag. A matched process is
					// removed from info.Processes, so that only new processes are left for the add
					// loop below.
					ProcessInfo pi = info.Processes[pid] as ProcessInfo;

					// If this process still exists, update its stats. Otherwise, remove it from the view
					if (pi != null)
					{
						item.SubItems[1].Text = pi.CPU;
						item.SubItems[2].Text = pi.Memory;
						info.Processes.Remove(pid);
					}
					else
					{
						item.Remove();
						// Stepping back after Remove keeps the loop on the row that moved into
						// this slot.
						i--;
					}
				}

				// Create the remaining new processes
				foreach (ProcessInfo process in info.Processes.Values)
				{
					string[] columns = 
						{
							process.Name,
							process.CPU,
							process.Memory
						};
					ListViewItem item = new ListViewItem(columns);
					// The PID goes in Tag for matching on the next poll. Existing rows only have
					// their CPU and memory columns refreshed, never the name.
					item.Tag = process.PID;
					m_processList.Items.Add(item);
				}

				ListViewAPI.SetRedraw(m_processList, true);
				m_processList.Update();
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Clicking a new column sorts it ascending, and clicking the same column again flips the
		/// order. Column 0 sorts as text, while the CPU and memory columns use the Percent sort
		/// type. Assigning ListViewItemSorter makes the ListView sort at once.
		/// </summary>
		private void OnColumClickProcessList(object sender, ColumnClickEventArgs e)
		{		
			Cursor.Current = Cursors.WaitCursor;

			if (e.Column != m_sortColumnProcess)
			{
				m_sortColumnProcess = e.Column;
				m_processList.Sorting = SortOrder.Ascending;
			}
			else
			{
				if (m_processList.Sorting == SortOrder.Ascending)
					m_processList.Sorting = SortOrder.Descending;
				else
					m_processList.Sorting = SortOrder.Ascending;
			}
			
			// Call the sort method to manually sort.
			m_processList.ListViewItemSorter = new ListViewItemComparer(
				e.Column, 
				m_processList.Sorting, 
				(e.Column == 0 ? SortType.String : SortType.Percent));

			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region Director Messages History

		/// <summary>
		/// Joins the stored status lines with CRLF, oldest first, and shows them in a modal
		/// TextViewer.
		/// </summary>
		private void OnClickMessageHistory(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			StringBuilder sb = new StringBuilder();
			foreach (string message in m_directorMessages)
			{
				sb.AppendFormat("{0}\r\n", message);
			}

			TextViewer viewer = new TextViewer();
			viewer.Text = "Director Message History";
			viewer.Content = sb.ToString();
			viewer.ShowDialog();

            Cursor.Current = Cursors.Default;
        }

		#endregion

		#region Network Settings

		private void OnNetworkTabPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The read on the network settings can take awhile. We don't want to block the display
			// of the window waiting for them. So have the window display first, then queue up a 
			// read from the network settings.
			this.BeginInvoke(new MethodInvoker(GetNetworkInfo));
			// The handler removes itself, so the automatic read happens once. Later reads come
			// only from Refresh Now.
			m_networkTab.Paint -= new PaintEventHandler(OnNetworkTabPaint);
		}

		private void OnClickRefreshNetwork(object sender, EventArgs e)
		{
			GetNetworkInfo();
		}

		/// <summary>
		/// Runs on the UI thread and blocks it while SysManager reads the status. Ethernet is
		/// preferred, and wireless is checked only when Ethernet is disabled. If neither is
		/// enabled, the detail labels keep their previous text and only the interface label
		/// changes.
		/// </summary>
		private void GetNetworkInfo()
		{
			Cursor.Current = Cursors.WaitCursor;

			if (m_sysman != null)
			{
				SysManager.Interface inter = m_sysman.EthernetStatus;
				if (inter.Enabled)
				{
					m_interfaceBox.Text = "Ethernet";
				}
				else if (!inter.Enabled)
				{
					inter = m_sysman.WirelessStatus;
					if (inter.Enabled)
					{
						m_interfaceBox.Text = "Wireless";
					}
					else if (!inter.Enabled)
					{
						m_interfaceBox.Text = "No interface enabled";
						inter = null;
					}
				}

				if (inter != null)
				{
					m_macBox.Text = inter.MAC;
					m_statusBox.Text = inter.Connected ? "Connected" : "Diconnected";
					m_ipAddressBox.Text = inter.Address;
					m_netmaskBox.Text = inter.Netmask;
					m_gatewayBox.Text = inter.Gateway;
					// Only the exact string "dhcp" shows Yes. Any other value, including null,
					// shows No.
					m_dhcpBox.Text = inter.Type == "dhcp" ? "Yes" : "No";
				}

				// The name servers come from a separate status read and are filled in even when no
				// interface is enabled.
				SysManager.NetStatus net = m_sysman.NetworkStatus;
				if (net != null)
				{
					m_server1Box.Text = net.NameServer1;
					m_server2Box.Text = net.NameServer2;
					m_server3Box.Text = net.NameServer3;
					m_dnsDHCPBox.Text = (net.NameserverType == "dhcp" ? "Yes" : "No"); 
				}
			}

			Cursor.Current = Cursors.Default;
		}

		private void OnClickTestInternetConnection(object sender, System.EventArgs e)
		{
			if (m_sysman != null)
			{
				TestConnectionForm form = new TestConnectionForm();
				form.ShowDialog();
			}
		}

		#endregion

		#region System Info

		private void OnSystemTabPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The read on the system info can take awhile. We don't want to block the display
			// of the window waiting for them. So have the window display first, then queue up a 
			// read from the system info.
			this.BeginInvoke(new MethodInvoker(GetSysInfo));
			// Same pattern as the network tab: the first paint posts the read once and then
			// unsubscribes.
			m_systemTab.Paint -= new PaintEventHandler(OnSystemTabPaint);
		}

		/// <summary>
		/// Clears the tree, asks the agent for system info, then sleeps one second on the UI
		/// thread. Replies reach OnSysInfoReceived, which posts itself to the UI thread, so they
		/// are added to the tree after this method returns.
		/// </summary>
		private void GetSysInfo()
		{
			m_tree.Nodes.Clear();
			this.Update();

			Cursor.Current = Cursors.WaitCursor;

			if (m_agent != null)
			{
				m_agent.RequestSysInfo();
			}

			// Let the messages start to come before return to caller.
			Thread.Sleep(1000);

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Each reply adds command nodes under its device's node. That node is created on the first
		/// reply for the device and found again by reference through Tag. A second reply for the
		/// same device appends its commands again, so a refresh relies on GetSysInfo clearing the
		/// tree first.
		/// </summary>
		private void OnSysInfoReceived(Device device, XmlNode dataNode)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(
					new ReceivedSysInfoEventHandler(OnSysInfoReceived),
					new object[] { device, dataNode }
				);
				return;
			}

			// See if we already have a node for this device. If not, create it
			TreeNode deviceNode = null;
			foreach (TreeNode n in m_tree.Nodes)
			{
				if (n.Tag == device)
				{	
					deviceNode = n;
					break;
				}
			}
			if (deviceNode == null)
			{
				deviceNode = new TreeNode(device.ToString());
				deviceNode.Tag = device;
				m_tree.Nodes.Add(deviceNode);
			}

			// Add each command and its contents to the tree
			foreach (XmlNode node in dataNode.ChildNodes)
			{
				CommandInfo ci			= new CommandInfo();
				ci.Description	= node.Name;
				ci.Command		= node.Name;
				// Example: element uptime with text "a\nb" becomes a node labelled uptime whose
				// Result is "a\r\nb".
				ci.Result		= node.InnerText.Replace("\n", "\r\n");
				
				TreeNode commandNode	= new TreeNode(ci.Description);
				commandNode.Tag			= ci;
				deviceNode.Nodes.Add(commandNode);
			}
		}

		private void OnBeforeSelectTreeNode(object sender, TreeViewCancelEventArgs e)
		{
			// Selecting a collapsed device node by mouse or keyboard also expands it. Selections
			// made from code report Unknown and are left alone.
			if (e.Node != null && e.Node.Tag is Device && !e.Node.IsExpanded)
			{
				if (e.Action != TreeViewAction.Unknown)		// allow the expansion icon settings to expand as needed
				{
					e.Node.Expand();
				}
			}
		}

		/// <summary>
		/// A device node shows a centred prompt and a command node shows its stored output
		/// left-aligned. Nodes with any other tag leave the text box unchanged.
		/// </summary>
		private void OnAfterSelectTreeNode(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (m_tree.SelectedNode != null)
			{
				Device device = m_tree.SelectedNode.Tag as Device;
				CommandInfo commandInfo = m_tree.SelectedNode.Tag as CommandInfo;

				if (device != null)
				{
					m_textBox.TextAlign = HorizontalAlignment.Center;
					m_textBox.Text = string.Format("\r\n{0}\r\n\r\nClick on a sub-category to view its information", device.ToString());
				}
				else if (commandInfo != null)
				{
					m_textBox.TextAlign = HorizontalAlignment.Left;
					m_textBox.Text = commandInfo.Result;
				}
			}
		}

		/// <summary>
		/// Writes the tree as indented XML. The sysinfo root holds one device element per device
		/// node, with id, name and model attributes. Each device element holds a command element
		/// per command node, with the output wrapped in CRLFs. The Device is cast to SystemItem to
		/// read its ID.
		/// </summary>
		private string GetAllSysInfoXml()
		{
			Cursor.Current = Cursors.WaitCursor;

			StringWriter sw					= new StringWriter();
			XmlTextWriter writer			= new XmlTextWriter(sw);
			writer.Formatting				= Formatting.Indented;

			writer.WriteStartElement("sysinfo");
			foreach (TreeNode deviceNode in m_tree.Nodes)
			{
				Device device = deviceNode.Tag as Device;
				if (device != null)
				{
					writer.WriteStartElement("device");
					writer.WriteAttributeString("id", ((SystemItem)device).ID.ToString());
					writer.WriteAttributeString("name", device.ToString());
					writer.WriteAttributeString("model", device.Model);
					foreach (TreeNode commandNode in deviceNode.Nodes)
					{
						CommandInfo commandInfo = commandNode.Tag as CommandInfo;
						if (commandInfo != null)
						{
							writer.WriteStartElement("command");
							writer.WriteAttributeString("name", commandInfo.Command);
							writer.WriteAttributeString("description", commandInfo.Description);
							writer.WriteString("\r\n" + commandInfo.Result + "\r\n");
							writer.WriteEndElement();
						}
					}
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
			writer.Close();

			Cursor.Current = Cursors.Default;

            return sw.ToString();
        }


		private void OnClickRefreshSysInfo(object sender, EventArgs e)
		{
			GetSysInfo();
		}

		private void OnClickEmailSysInfo(object sender, System.EventArgs e)
		{
			MessageBox.Show("Not Implemented");
		}

		private void OnClickSaveSysInfo(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Text Files(*.txt)|*.txt";
			if (DialogResult.OK == sfd.ShowDialog(this))
			{
				try
				{
                    // The XML is built before the file is created. An exception from either step
                    // is shown in a message box and nothing more happens.
                    string contents = GetAllSysInfoXml();
					using (StreamWriter writer = File.CreateText(sfd.FileName))
					{
                        writer.Write(contents);
                    }
                }
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		#endregion

		#region Logging

		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The share-relative log name, which RemoteLogPath combines with the controller IP and an
		/// extension. s_logFileLocal is the path passed to the tail on the controller.
		/// </summary>
		private static string s_logFileSamba = @"\log\diagnostics";
		private static string s_logFileLocal = "/var/log/diagnostics";

		/// <summary>
		/// Logging counts as on when the syslog configuration text returned for diagnostics is
		/// longer than one character; null, empty or one character means off. Each call goes to the
		/// controller, and the loops below call it repeatedly.
		/// </summary>
		private bool IsLogging()
		{
			bool isLogging = false;
			if (m_sysman != null)
			{
				string text = m_sysman.GetSyslogConfig("diagnostics");
				if (text != null && text.Length > 1)
				{
					// If we did get some text back from the conf for our program, it shouldn't
					// just say: "diagnostics" this means that we have stuff in our log conf
					isLogging = true;
				}
			}
			return isLogging;
		}

		private string RemoteLogPath(string extension)
		{
			// Example: controller IP X with extension ".1" gives \\X\log\diagnostics.1.
			string path = string.Format(@"\\{0}{1}{2}",m_controllerIP, s_logFileSamba, extension);
			return path;
		}

		/// <summary>
		/// Deletes the current log and then its .1 file over the share. If one delete throws, a
		/// warning is logged and the other file is still tried. The returned string is the .1 path.
		/// </summary>
		private string DeleteLogs()
		{
			// Delete all of the old logs from before
			string path = RemoteLogPath("");
			if (File.Exists(path))
			{
				try
				{
					File.Delete(path);
				}
				catch (Exception ex)
				{
					log.Warn("Error deleting diagnostics log", ex);
				}
			}

			path = RemoteLogPath(".1");
			if (File.Exists(path))
			{
				try
				{
					File.Delete(path);
				}
				catch (Exception ex)
				{
					log.Warn("Error deleting diagnostics log", ex);
				}
			}

			return path;
		}

		/// <summary>
		/// Prefers the current log and falls back to the .1 file. Returns an empty string when
		/// neither exists, and callers test for that.
		/// </summary>
		private string GetLastLogPath()
		{
			string path = RemoteLogPath("");
			if (!File.Exists(path))
			{
				// If this log doesn't exist, fall back to the original
				path = RemoteLogPath(".1");
				if (!File.Exists(path))
				{
					path = "";
				}
			}
			return path;
		}

		/// <summary>
		/// Start and stop are mutually exclusive on both the buttons and the menu items, and both
		/// follow IsLogging's remote check.
		/// </summary>
		private void UpdateLoggingButtons()
		{
			bool isLogging = IsLogging();
			if (isLogging)
			{
				m_startLogButton.Enabled = false;
				m_startloggingMenu.Enabled = false;
				m_stopLogButton.Enabled = true;
				m_stopLoggingMenu.Enabled = true;
			}
			else
			{
				m_startLogButton.Enabled = true;
				m_startloggingMenu.Enabled = true;
				m_stopLogButton.Enabled = false;
				m_stopLoggingMenu.Enabled = false;
			}
		}

		private void UpdateLogOutputButtons()
		{
			if (m_logList.Items.Count > 0)
			{
				m_clearLogOutputButton.Enabled = true;
				m_clearLogOutputMenu.Enabled = true;
				m_saveLogButton.Enabled = true;
				m_savelogOutputMenu.Enabled = true;
			}
			else
			{
				m_clearLogOutputButton.Enabled = false;
				m_clearLogOutputMenu.Enabled = false;
				m_saveLogButton.Enabled = false;
				m_savelogOutputMenu.Enabled = false;
			}
		}

		/// <summary>
		/// Joins five subitems per row, matching the layout that OnNewLogMessage builds.
		/// </summary>
		private string GetAllLogInfo()
		{
			Cursor.Current = Cursors.WaitCursor;
			StringBuilder sb = new StringBuilder();
			foreach (ListViewItem item in m_logList.Items)
			{
				sb.AppendFormat("{0} {1} {2} {3} {4}\r\n",
					item.SubItems[0].Text,
					item.SubItems[1].Text,
					item.SubItems[2].Text,
					item.SubItems[3].Text,
					item.SubItems[4].Text);
			}
			Cursor.Current = Cursors.Default;
			return sb.ToString();
		}

		/// <summary>
		/// Builds a five-column row of time, severity, host, header and message. A host that
		/// matches a bound connection address is replaced by its device's name.
		/// </summary>
		private void OnNewLogMessage(DateTime timestamp, Syslog.Severity severity, string host, string header, string message)
		{
			// Attempt mapping the port to a device name
			Device device = m_networkBindings[host] as Device;
			if (device != null)
			{
				host = device.ToString();
			}

			string [] columns = 
			{
				timestamp.ToString("HH:mm:ss"),
				severity.ToString(),
				host,
				header,
				message
			};

			ListViewItem item = new ListViewItem(columns);
			m_logList.Items.Add(item);

			UpdateLogOutputButtons();
		}

		private void OnStartLogging(object sender, System.EventArgs e)
		{
			// Posted so the click handler returns before the dialogs and the blocking wait in
			// StartLogging run.
			this.BeginInvoke(new MethodInvoker(StartLogging));
		}

		private void StartLogging()
		{
			bool perform = true;
			try		// backup present log
			{
				string last = GetLastLogPath();
				if (last != "")
				{
					// Cancel leaves perform false and nothing starts. Yes starts only once the
					// backup is written. An exception while checking for the log skips the
					// prompt and still starts.
					perform = false;
					DialogResult result = MessageBox.Show(this,
						"Starting a new log will overwrite the current log file on the controller.\n" +
						"Do you want to backup the current log file?",
						"System Diagnostics",
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Warning);

					if (result == DialogResult.No)
					{
						perform = true;
					}
					else if (result == DialogResult.Yes)
					{
						BackupControllerLog(last);
						perform = m_logBackedUp;
					}
				}
			}
			catch (Exception ex)	// failure to access the present log
			{
				log.Error("Error backing up old log", ex);
			}

			if (perform)
			{
				// After OK, the list is cleared and the old logs on the share are deleted before
				// the agent is asked to start with the chosen categories.
				StartLoggingForm form = new StartLoggingForm();
				if (form.ShowDialog() == DialogResult.OK)
				{
					this.Update();
					Cursor.Current = Cursors.WaitCursor;
					m_logList.Items.Clear();

					DeleteLogs();
					m_agent.StartLogging(form.Categories);

					// 30 seconds * 2 checks a second
					for (int i = 0; !IsLogging() && i < (30 * 2); i++)
					{
						// Blocks the UI thread for up to 30 s. IsLogging runs before each 500 ms
						// sleep, and the loop ends early once logging is seen.
						Thread.Sleep(500);
					}

					if (IsLogging())
					{
						// Tailing starts only after logging is confirmed, and TailLogFile checks
						// IsLogging again itself.
						ThreadPool.QueueUserWorkItem(new WaitCallback(TailLogFile));
					}
					else
					{
						MessageBox.Show(this, "A timeout occured while trying to start logging.\n\nCheck your network connections in 'Tools | Network Status' and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					Cursor.Current = Cursors.Default;
				}

				form.Dispose();
			}

			// Runs on every path, including Cancel, so the controls match what the controller
			// reports.
			UpdateLoggingButtons();
			UpdateLogOutputButtons();
		}

		/// <summary>
		/// Runs on a thread-pool thread and does nothing unless logging is on. When it is on, it
		/// connects the tail to the controller and follows the log file there, and it reports a
		/// failed connection in a message box.
		/// </summary>
		private void TailLogFile(object state)
		{
			if (IsLogging())
			{
				if (!m_tail.Connect(m_controllerIP))
				{
					MessageBox.Show(
						this,
						"Error receiving log file contents from the controller.\nLog messages will not be displayed in real-time.",
						"System Diagnostics",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}

				m_tail.TailFile(s_logFileLocal);
			}
		}

		private void StopTail()
		{
			m_tail.Close();
		}

		/// <summary>
		/// Asks the agent to stop, then polls IsLogging every 500 ms for up to 30 s on the UI
		/// thread. Only a confirmed stop closes the tail and updates the buttons. After a timeout
		/// both are left as they were.
		/// </summary>
		private void OnClickStopLogging(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			m_agent.StopLogging();

			// 30 seconds * 2 checks a second
			for (int i = 0; IsLogging() && i < (30 * 2); i++)
			{
				Thread.Sleep(500);
			}

			if (!IsLogging())
			{
				StopTail();
				UpdateLoggingButtons();
			}
			else
			{
				MessageBox.Show(this, "A timeout occured while trying to stop logging.\n\nCheck your network connections in 'Tools | Network Status' and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Cursor.Current = Cursors.Default;
		}

		private void OnClickOpenLog(object sender, System.EventArgs e)
		{
			OpenControllerLog();
		}

		/// <summary>
		/// With rows present, No clears the list, Yes clears it only if the save succeeded, and
		/// Cancel keeps everything. The buttons are updated in every case.
		/// </summary>
		private void OnClickClearLogList(object sender, System.EventArgs e)
		{
			bool perform = true;
			if (m_logList.Items.Count > 0)
			{
				perform = false;
				DialogResult result = MessageBox.Show(this,
					"Do you want to save the current log output?",
					"System Diagnostics",
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Warning);

				if (result == DialogResult.No)
				{
					perform = true;
				}
				else if (result == DialogResult.Yes)
				{
					if (BackupOutputWindow())
						perform = true;
				}
			}

			if (perform)
			{
				m_logList.Items.Clear();
			}
			UpdateLogOutputButtons();
		}

		private void OnClickSaveLogOutputToFile(object sender, System.EventArgs e)
		{
			BackupOutputWindow();
		}

		/// <summary>
		/// Writes the first three columns of each row, separated by spaces. Returns true only when
		/// the file was written; a cancelled dialog or an exception returns false.
		/// </summary>
		private bool BackupOutputWindow()
		{
			bool saved = false;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Text Files(*.txt)|*.txt";
			if (DialogResult.OK == sfd.ShowDialog(this))
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					using (StreamWriter writer = File.CreateText(sfd.FileName))
					{
						string msg = "";
						foreach (ListViewItem item in m_logList.Items)
						{
							msg = string.Format("{0} {1} {2}", item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text);
							writer.WriteLine(msg);
						}
					}
					saved = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				Cursor.Current = Cursors.Default;
			}			

			return saved;
		}

		/// <summary>
		/// Copies the controller log line by line into a temp file and opens that file in Notepad.
		/// FileShare.ReadWrite lets the open succeed while another process has the log open for
		/// writing.
		/// </summary>
		private void OpenControllerLog()
		{
			Cursor.Current = Cursors.WaitCursor;
			string path = GetLastLogPath();
			if (path == "")
			{
				MessageBox.Show(this, "A log file could not be found on the controller.", "System Diagonostics", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				string fileName = Path.GetTempFileName();
				using (StreamWriter writer = File.CreateText(fileName))
				{
					using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					{
						string line = "";
						while ((line= reader.ReadLine()) != null)
						{
							writer.WriteLine(line);
						}
					}
				}

				Process p = new Process();
				p.StartInfo.FileName = "notepad.exe";
				p.StartInfo.Arguments = fileName;
				p.Start();
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Cancelling the dialog or hitting an exception leaves m_logBackedUp false, and
		/// StartLogging then does not start.
		/// </summary>
		private void BackupControllerLog(string path)
		{
			m_logBackedUp = false;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Text Files(*.txt)|*.txt";
			if (DialogResult.OK == sfd.ShowDialog(this))
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					if (File.Exists(path))
					{
                        using (StreamWriter writer = File.CreateText(sfd.FileName))
						{
							using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
							{
								string line = "";
								while ((line = reader.ReadLine()) != null)
								{
									writer.WriteLine(line);
								}
							}
						}
					}
					m_logBackedUp = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

                Cursor.Current = Cursors.Default;
            }
		}

		private void OnReceivedTailMessage(string message)
		{
			// Logging error on the controller that file does not exist
			// Tail again until the file shows up.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(
					new TailMessageEventHandler(OnReceivedTailMessage),
					new object[] { message }
				);
				return;
			}

			// A missing-file message closes the tail and queues TailLogFile again. That call
			// retries only while IsLogging reports logging on.
			if (message.IndexOf("No such file or directory") != -1)
			{
				m_tail.Close();
				ThreadPool.QueueUserWorkItem(new WaitCallback(TailLogFile));
				return;
			}

			// Do not log the standard output confirmation message from tail
			if (message.StartsWith("tail:"))
			{
				return;
			}

			// Date takes the first three space-separated tokens, Device the next token, and
			// Message the rest. Example: "Jan 5 10:20:30 ctl app: started" gives Date "Jan 5
			// 10:20:30", Device "ctl" and Message "app: started". A line that doesn't match adds
			// no row.
			Match match = Regex.Match(message, @"(?<Date>.+?\s.+?\s.+?[^\s]+)\s+(?<Device>.?[^\s]+)\s+(?<Message>.*)", RegexOptions.Multiline);			
			if (match.Success)
			{
				string date = match.Groups["Date"].Value;
				string device = match.Groups["Device"].Value;
				string msg = match.Groups["Message"].Value;

				string [] columns = 
				{
					date,
					device,
					msg
				};

				ListViewItem item = new ListViewItem(columns);
				m_logList.Items.Add(item);
				// Scrolls only when the checkbox is on, so older rows can be read while new ones
				// arrive.
				if (m_autoScrollCheck.Checked)
					item.EnsureVisible();
				m_logList.Update();
			}

			UpdateLogOutputButtons();
		}

		#endregion
	}
}
