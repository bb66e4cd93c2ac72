/*
 * Runs the designer's main window: a status bar, a navigation bar whose panes come from view
 * assemblies loaded at run time, and menus whose items are tied to named commands. Startup goes
 * from the constructor (splash screen, restored window geometry, menus and commands) to OnLoad
 * (event subscriptions on the shared C4System instance, view loading), then to a posted
 * ShowStartupOnFirstRun. That method either acts on one command-line argument or loops the startup
 * dialog until a connection succeeds or the user exits. Controller event handlers post worker
 * methods with BeginInvoke, so status and menu changes happen on the UI thread. Connecting tries
 * an SSL port and then a plain port, and asks again for a password on SecurityException. Closing,
 * clearing, loading, connecting and disconnecting all first pass through the SaveSystem backup
 * prompt, and Cancel there stops the action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.NetworkStatus;

namespace Quasario.Designer
{
	/// <summary>
	/// Summary description for DesignerForm.
	/// </summary>
	public class DesignerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Logger keyed to the declaring type; used below for driver copy errors, launch failures
		/// and the fatal-error path.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private System.Windows.Forms.StatusBar m_statusBar;
		private System.Windows.Forms.Panel m_clientPanel;
		private System.Windows.Forms.Splitter m_splitter;
		/// <summary>
		/// Holds one NavigationPane per loaded view, and each pane's Tag is its DesignerView.
		/// OnSelectedPaneChanged, OnClickGoMenu and Dispose read that Tag back.
		/// </summary>
		private TD.Eyefinder.NavigationBar m_navigationBar;
		private System.Windows.Forms.Panel m_viewPanel;

		protected System.Windows.Forms.MainMenu m_mainMenu;
		/// <summary>
		/// The menu supplied by the selected view, inserted at index 1 of the main menu. It is kept
		/// so it can be removed when another pane is selected.
		/// </summary>
		private System.Windows.Forms.MenuItem m_paneMenu;
		/// <summary>
		/// Created at most once, in OnSystemChangedWorker. It is removed from Tools on every system
		/// change and added again only for controllers older than 1.3.0.0.
		/// </summary>
		private System.Windows.Forms.MenuItem m_updateMenu;
		/// <summary>
		/// Receives one item per loaded view in LoadView. It stays null if an overriding BuildMenus
		/// does not create it.
		/// </summary>
		private System.Windows.Forms.MenuItem m_goMenu;
		private System.Windows.Forms.StatusBarPanel m_messagePanel;
		private System.Windows.Forms.StatusBarPanel m_statusPanel;
		/// <summary>
		/// Its text is set with the current user name, and only for the cube-client target.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel m_userPanel;

		/// <summary>
		/// Maps command names to execute and update handlers and to the menu items that trigger
		/// them. It is filled in BuildMenus.
		/// </summary>
		protected CommandManager m_commandManager = new CommandManager();
		/// <summary>
		/// Draws pictures on menu items from its ImageList. Start(this) is called again after each
		/// change to the menu tree (pane menu, Tools agent items).
		/// </summary>
		protected OfficeMenus m_officeMenus = new OfficeMenus();
		/// <summary>
		/// Maps each Tools item made for a menu agent to its SystemAgent. OnClickMenuAgent finds
		/// the agent from the clicked item, and OnSystemChangedWorker uses the keys to remove the
		/// old items.
		/// </summary>
		private System.Collections.Hashtable m_menuAgentsTable = new System.Collections.Hashtable();
		/// <summary>
		/// Keyed by form Type, so at most one tracked modeless form of each type is open. Entries
		/// are removed in OnModelessFormClosed.
		/// </summary>
		private System.Collections.Hashtable m_modelessForms = new System.Collections.Hashtable();

		/// <summary>
		/// A one-shot timer of 1000 ms. Without a SynchronizingObject, System.Timers.Timer raises
		/// Elapsed on a thread-pool thread, so the handler marshals back with BeginInvoke.
		/// </summary>
		private System.Timers.Timer m_formTimer;
		/// <summary>
		/// A single pending slot. A second InvokeDelayedMethod call before the timer fires replaces
		/// the method, so only the latest one runs.
		/// </summary>
		private MethodInvoker m_formTimerMethod;
		/// <summary>
		/// The credentials are stored only on the cube-client path, so that
		/// ShowUpdatingControllerForm can reconnect with them after an update.
		/// </summary>
		private string m_username;
		private string m_password;
		private string m_fileName;
		private System.Drawing.Icon m_connectedIcon;
		private System.Drawing.Icon m_disconnectedIcon;
		/// <summary>
		/// The UUID of the last connect attempt. It is handed to UpdatingControllerForm and passed
		/// as the second argument to Updater.exe.
		/// </summary>
		private string m_controllerUUID;

		/// <summary>
		/// Non-null only while ShowStartup's loop is running. InStartupDialog reads it, and the
		/// disconnect and unhandled-exception paths do nothing while it is set.
		/// </summary>
		private StartupForm m_startupDialog;
		private SplashForm m_splash;

		private System.ComponentModel.Container components;
		/// <summary>
		/// Counts loaded views. The count supplies the digit of each Go item's Ctrl shortcut and
		/// the value given to ShowPanes.
		/// </summary>
		private int m_numPanes = 0;

		/// <summary>
		/// Chooses what SaveSystem asks first. None skips the question; Backup and
		/// BackupBeforeDelete differ only in the wording of the Yes/No/Cancel prompt.
		/// </summary>
		protected enum BackupPromptType
		{
			None,
			Backup,
			BackupBeforeDelete
		}
		/// <summary>
		/// Builds the fixed layout: a status bar with message and status panels, and a client panel
		/// holding the view panel, splitter and navigation bar. It also wires Load, Closing,
		/// SystemColorsChanged and SelectedPaneChanged. The Fill-docked view panel is added first,
		/// so docking lays it out last and it takes whatever space the other two leave.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_messagePanel = new System.Windows.Forms.StatusBarPanel();
			this.m_statusPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_userPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_clientPanel = new System.Windows.Forms.Panel();
			this.m_viewPanel = new System.Windows.Forms.Panel();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_navigationBar = new TD.Eyefinder.NavigationBar();
			this.m_mainMenu = new System.Windows.Forms.MainMenu();
			((System.ComponentModel.ISupportInitialize)(this.m_messagePanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusPanel)).BeginInit();
			this.m_clientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(0, 344);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						   this.m_messagePanel,
																						   this.m_statusPanel});
			this.m_statusBar.ShowPanels = true;
			this.m_statusBar.Size = new System.Drawing.Size(472, 22);
			this.m_statusBar.TabIndex = 0;
			// 
			// m_messagePanel
			// 
			this.m_messagePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_messagePanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.m_messagePanel.Text = "Director Status:";
			this.m_messagePanel.Width = 346;
			// 
			// m_statusPanel
			// 
			this.m_statusPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.m_statusPanel.Text = "Disconnected";
			this.m_statusPanel.Width = 110;
			// 
			// m_clientPanel
			// 
			this.m_clientPanel.BackColor = System.Drawing.SystemColors.Control;
			this.m_clientPanel.Controls.Add(this.m_viewPanel);
			this.m_clientPanel.Controls.Add(this.m_splitter);
			this.m_clientPanel.Controls.Add(this.m_navigationBar);
			this.m_clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_clientPanel.DockPadding.Bottom = 4;
			this.m_clientPanel.DockPadding.Left = 4;
			this.m_clientPanel.DockPadding.Right = 4;
			this.m_clientPanel.Location = new System.Drawing.Point(0, 0);
			this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Size = new System.Drawing.Size(472, 344);
			this.m_clientPanel.TabIndex = 7;
			// 
			// m_viewPanel
			// 
			this.m_viewPanel.BackColor = System.Drawing.SystemColors.Control;
			this.m_viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_viewPanel.Location = new System.Drawing.Point(248, 0);
			this.m_viewPanel.Name = "m_viewPanel";
			this.m_viewPanel.Size = new System.Drawing.Size(220, 340);
			this.m_viewPanel.TabIndex = 2;
			// 
			// m_splitter
			// 
			this.m_splitter.BackColor = System.Drawing.SystemColors.Control;
			this.m_splitter.Location = new System.Drawing.Point(244, 0);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(4, 340);
			this.m_splitter.TabIndex = 1;
			this.m_splitter.TabStop = false;
			// 
			// m_navigationBar
			// 
			this.m_navigationBar.DrawActionsButton = false;
			this.m_navigationBar.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_navigationBar.Location = new System.Drawing.Point(4, 0);
			this.m_navigationBar.Name = "m_navigationBar";
			this.m_navigationBar.PaneFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.m_navigationBar.SelectedPane = null;
			this.m_navigationBar.Size = new System.Drawing.Size(240, 340);
			this.m_navigationBar.TabIndex = 0;
			this.m_navigationBar.Text = "NavigationBar";
			this.m_navigationBar.SelectedPaneChanged += new System.EventHandler(this.OnSelectedPaneChanged);
			// 
			// DesignerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(472, 366);
			this.Controls.Add(this.m_clientPanel);
			this.Controls.Add(this.m_statusBar);
			this.Menu = this.m_mainMenu;
			this.Name = "DesignerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Product Name";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.SystemColorsChanged += new System.EventHandler(this.OnSystemColorsChanged);
			((System.ComponentModel.ISupportInitialize)(this.m_messagePanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusPanel)).EndInit();
			this.m_clientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds the File, Driver, Go, Tools and Help menus, then registers one named Command per
		/// action and binds each menu item as an instance of its command. Clicks reach the On...
		/// handlers through this binding. AddStrip cuts the 16x16-high strip into icons by width,
		/// so a 48-pixel-wide strip gives indices 0, 1 and 2, used here for Clear, Load and Backup.
		/// </summary>
		protected virtual void BuildMenus()
		{
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(16, 16);
			// If the embedded resource name does not match, GetManifestResourceStream returns null
			// and the Bitmap constructor throws, which aborts form construction.
			Stream stream = typeof(DesignerForm).Assembly.GetManifestResourceStream("Quasario.Designer.res.Example16.png");
			Bitmap icons = new Bitmap(stream);
			imageList.Images.AddStrip(icons);
			m_officeMenus.ImageList = imageList;

			MenuItem fileMenu = new MenuItem("&File");
			MenuItem fileNewMenu = new MenuItem("&Clear Project...");
			fileNewMenu.Shortcut = Shortcut.CtrlN;
			m_officeMenus.AddPicture(fileNewMenu, 0);
			MenuItem fileOpenMenu = new MenuItem("&Load Project...");
			fileOpenMenu.Shortcut = Shortcut.CtrlO;
			MenuItem fileInterviewMenu = new MenuItem("Run &Interview...");
			fileInterviewMenu.Shortcut = Shortcut.CtrlI;
			MenuItem sep1 = new MenuItem("-");
			MenuItem fileConnectMenu = new MenuItem("&Connect to Director...");
			MenuItem fileDisconnectMenu = new MenuItem("&Disconnect from Director");
			m_officeMenus.AddPicture(fileOpenMenu, 1);
			MenuItem sep2 = new MenuItem("-");
			MenuItem fileSaveMenu = new MenuItem("&Backup");
			fileSaveMenu.Shortcut = Shortcut.CtrlS;
			m_officeMenus.AddPicture(fileSaveMenu, 2);
			MenuItem fileSaveAsMenu = new MenuItem("Backup &As...");
			MenuItem sep3 = new MenuItem("-");
			MenuItem fileRefreshMenu = new MenuItem("Refresh");
			fileRefreshMenu.Shortcut = Shortcut.F5;
			MenuItem fileRefreshNavMenu = new MenuItem("Refresh Navigators");
			fileRefreshNavMenu.Shortcut = Shortcut.ShiftF5;
			MenuItem sep4 = new MenuItem("-");
			MenuItem exitMenu = new MenuItem("E&xit");
			// The array order is the on-screen order, and "-" entries become separators.
			fileMenu.MenuItems.AddRange(new MenuItem[]
				{
					fileNewMenu,
					fileOpenMenu,
					fileInterviewMenu,
					sep1,
					fileConnectMenu,
					fileDisconnectMenu,
					sep2,
					fileSaveMenu,
					fileSaveAsMenu,
					sep3,
					fileRefreshMenu,
					fileRefreshNavMenu,
					sep4,
					exitMenu
				});

			MenuItem driverMenu = new MenuItem("&Driver");
			MenuItem driverNewMenu = new MenuItem("Create &New Driver...");
			MenuItem driverCopyMenu = new MenuItem("&Copy Existing Driver...");
			MenuItem driverEditMenu = new MenuItem("&Edit Existing Driver...");
			MenuItem driverAddMenu = new MenuItem("&Add Driver...");
			MenuItem driverManageMenu = new MenuItem("&Manage Drivers...");

			driverMenu.MenuItems.AddRange(new MenuItem[]
				{
					driverNewMenu,
					driverCopyMenu,
					driverEditMenu,
					driverAddMenu,
					new MenuItem("-"),
					driverManageMenu
				});

			m_goMenu = new MenuItem("&Go");
			MenuItem toolsMenu = new MenuItem("&Tools");
			MenuItem toolsNetworkMenu = new MenuItem("&Network Tools");
			MenuItem toolsSystemManagerMenu = new MenuItem("&System Manager");
			// The network and system manager items are attached only when the target is not the
			// cube. Their commands are still registered and bound below, so on the cube they
			// simply have no visible menu item.
			if (C4System.Instance.ApplicationTarget() != C4System.appTarget.APPTARGET_CUBE)
			{
				toolsMenu.MenuItems.AddRange(new MenuItem[]{toolsNetworkMenu, toolsSystemManagerMenu});
			}

			MenuItem helpMenu = new MenuItem("&Help");
			MenuItem helpContentsMenu = new MenuItem("&Contents");
			helpContentsMenu.Shortcut = Shortcut.F1;
			MenuItem helpIndexMenu = new MenuItem("&Index");
			MenuItem helpSearchMenu = new MenuItem("&Search");
			MenuItem helpKbMenu = new MenuItem("&Knowledgebase");
			MenuItem helpAboutMenu = new MenuItem("&About " + Application.ProductName);
			helpMenu.MenuItems.AddRange(new MenuItem[]
				{
					helpContentsMenu,
					helpIndexMenu,
					new MenuItem("-"),
					helpKbMenu,
					new MenuItem("-"),
					helpAboutMenu
				});

			// A view's own menu is later inserted at index 1 of this list, between File and
			// Driver.
			m_mainMenu.MenuItems.AddRange(new MenuItem[]
				{
					fileMenu,
					driverMenu,
					m_goMenu,
					toolsMenu,
					helpMenu
				});

			//
			// Commands
			//
			m_commandManager.Commands.Add(new Command("File.New", new Command.ExecuteHandler(OnFileNew), null));
			// Commands with a null update handler keep whatever enabled state they have. Those
			// with one get cmd.Enabled set by it, and every update handler in this file sets true.
			m_commandManager.Commands.Add(new Command("File.Open", new Command.ExecuteHandler(OnFileOpen), null));
			m_commandManager.Commands.Add(new Command("File.Interview", new Command.ExecuteHandler(OnFileInterview), new Command.UpdateHandler(OnUpdateFileInterview)));
			m_commandManager.Commands.Add(new Command("File.Connect", new Command.ExecuteHandler(OnFileConnect), null));
			m_commandManager.Commands.Add(new Command("File.Disconnect", new Command.ExecuteHandler(OnFileDisconnect), new Command.UpdateHandler(OnUpdateFileDisconnect)));
			m_commandManager.Commands.Add(new Command("File.Save", new Command.ExecuteHandler(OnFileSave), new Command.UpdateHandler(OnUpdateFileSave)));
			m_commandManager.Commands.Add(new Command("File.SaveAs", new Command.ExecuteHandler(OnFileSaveAs), new Command.UpdateHandler(OnUpdateFileSaveAs)));
			m_commandManager.Commands.Add(new Command("File.Refresh", new Command.ExecuteHandler(OnFileRefresh), new Command.UpdateHandler(OnUpdateFileRefresh)));
			m_commandManager.Commands.Add(new Command("File.RefreshNav", new Command.ExecuteHandler(OnFileRefreshNav), new Command.UpdateHandler(OnUpdateFileRefreshNav)));
			m_commandManager.Commands.Add(new Command("File.Exit", new Command.ExecuteHandler(OnFileExit), null));

			m_commandManager.Commands.Add(new Command("Driver.New", new Command.ExecuteHandler(OnDriverNew), null));
			m_commandManager.Commands.Add(new Command("Driver.Copy", new Command.ExecuteHandler(OnDriverCopy), null));
			m_commandManager.Commands.Add(new Command("Driver.Edit", new Command.ExecuteHandler(OnDriverEdit), null));
			m_commandManager.Commands.Add(new Command("Driver.Add", new Command.ExecuteHandler(OnDriverAdd), null));
			m_commandManager.Commands.Add(new Command("Driver.Manage", new Command.ExecuteHandler(OnDriverManage), null));

			m_commandManager.Commands.Add(new Command("Tools.Network", new Command.ExecuteHandler(OnNetworkStatus), null));
			m_commandManager.Commands.Add(new Command("Tools.Sysman", new Command.ExecuteHandler(OnSysman), null));

			m_commandManager.Commands.Add(new Command("Help.Contents", new Command.ExecuteHandler(OnHelpContents), null));
			m_commandManager.Commands.Add(new Command("Help.Index", new Command.ExecuteHandler(OnHelpIndex), null));
			m_commandManager.Commands.Add(new Command("Help.Search", new Command.ExecuteHandler(OnHelpSearch), null));
			m_commandManager.Commands.Add(new Command("Help.Knowledgebase", new Command.ExecuteHandler(OnHelpKnowledgebase), null));
			m_commandManager.Commands.Add(new Command("Help.About", new Command.ExecuteHandler(OnHelpAbout), null));

			// The indexer looks up by the same string used at registration, so the names here must
			// match the Add calls above exactly.
			m_commandManager.Commands["File.New"].CommandInstances.Add(new object[]{fileNewMenu});
			m_commandManager.Commands["File.Open"].CommandInstances.Add(new object[]{fileOpenMenu});
			m_commandManager.Commands["File.Interview"].CommandInstances.Add(new object[]{fileInterviewMenu});
			m_commandManager.Commands["File.Connect"].CommandInstances.Add(new object[]{fileConnectMenu});
			m_commandManager.Commands["File.Disconnect"].CommandInstances.Add(new object[]{fileDisconnectMenu});
			m_commandManager.Commands["File.Save"].CommandInstances.Add(new object[]{fileSaveMenu});
			m_commandManager.Commands["File.SaveAs"].CommandInstances.Add(new object[]{fileSaveAsMenu});
			m_commandManager.Commands["File.Refresh"].CommandInstances.Add(new object[]{fileRefreshMenu});
			m_commandManager.Commands["File.RefreshNav"].CommandInstances.Add(new object[]{fileRefreshNavMenu});
			m_commandManager.Commands["File.Exit"].CommandInstances.Add(new object[]{exitMenu});

			m_commandManager.Commands["Driver.New"].CommandInstances.Add(new object[]{driverNewMenu});
			m_commandManager.Commands["Driver.Copy"].CommandInstances.Add(new object[]{driverCopyMenu});
			m_commandManager.Commands["Driver.Edit"].CommandInstances.Add(new object[]{driverEditMenu});
			m_commandManager.Commands["Driver.Add"].CommandInstances.Add(new object[]{driverAddMenu});
			m_commandManager.Commands["Driver.Manage"].CommandInstances.Add(new object[]{driverManageMenu});

			m_commandManager.Commands["Tools.Network"].CommandInstances.Add(new object[]{toolsNetworkMenu});
			m_commandManager.Commands["Tools.Sysman"].CommandInstances.Add(new object[]{toolsSystemManagerMenu});

			m_commandManager.Commands["Help.Contents"].CommandInstances.Add(new object[]{helpContentsMenu});
			m_commandManager.Commands["Help.Index"].CommandInstances.Add(new object[]{helpIndexMenu});
			m_commandManager.Commands["Help.Search"].CommandInstances.Add(new object[]{helpSearchMenu});
			m_commandManager.Commands["Help.Knowledgebase"].CommandInstances.Add(new object[]{helpKbMenu});
			m_commandManager.Commands["Help.About"].CommandInstances.Add(new object[]{helpAboutMenu});
		}

		/// <summary>
		/// Fills the menus and then starts the menu picture drawer. Start has to come after
		/// BuildMenus, so the items it attaches to already exist.
		/// </summary>
		private void InitializeCommands()
		{
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(16, 16);
			Stream stream = typeof(DesignerForm).Assembly.GetManifestResourceStream("Quasario.Designer.res.Example16.png");
			Bitmap icons = new Bitmap(stream);
			imageList.Images.AddStrip(icons);
			m_officeMenus.ImageList = imageList;

			// Now set up the actual menus
			BuildMenus();

			m_officeMenus.Start(this);
		}

		/// <summary>
		/// The order is: controls, splash, timer, system initialization, icon and title, restored
		/// or default geometry clamped to the screen, menus and commands, then the status-bar LED
		/// icons. Event subscriptions and view loading wait until OnLoad.
		/// </summary>
		public DesignerForm()
		{
			InitializeComponent();

			// Show Splash Screen Form
			m_splash = new SplashForm();
			m_splash.Show();

			// Setup the local Form level timer - used to run a method after a short delay.
			m_formTimer = new System.Timers.Timer(1000);
			// AutoReset false makes the timer fire once per Start; the Elapsed handler also calls
			// Stop.
			m_formTimer.AutoReset = false;
			m_formTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_formTimer_Elapsed);

			C4System.Instance.Initialize();
			this.Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();
			// Assigning null runs the setter, which builds the title from the executable's product
			// name and version.
			this.FileName = null;
			// The handler is called directly; it ignores both arguments.
			this.OnSystemColorsChanged(null, null);

			// WindowState here is the saved-settings type, not the form property. The as-cast
			// yields null when no entry is stored or the entry has another type.
			WindowState windowState = ApplicationSettings.Instance["DesignerForm"] as WindowState;
			// if the previous view was minimized, don't use the previous view
			if (windowState != null && windowState.FormWindowState == FormWindowState.Minimized)
			{
				windowState = null;
			}
			// A minimized saved state was cleared above, so this branch only restores the normal
			// or maximized geometry.
			if (windowState != null)
			{
				this.WindowState = windowState.FormWindowState;
				this.Location = windowState.Location;
				this.ClientSize = windowState.Size;
				m_navigationBar.Width = windowState.NavigationBarWidth;
			}
			else
			{
				this.StartPosition = FormStartPosition.CenterScreen;
				this.Width = 1024;
				this.Height = 768;
				m_navigationBar.Width = 240;
			}
			// Clamp example: with a virtual screen 1920 wide starting at 0, a saved location of
			// (5000, 100) fails Contains, so the form moves to (0, 0). A width of 2500 then
			// exceeds 1920, so Left becomes 0 and Width becomes 1920.
			Rectangle screenBounds = SystemInformation.VirtualScreen;
			if (!screenBounds.Contains(this.Location))
			{
				this.StartPosition = FormStartPosition.CenterScreen;
				this.Left = screenBounds.Left;
				this.Top = screenBounds.Top;
			}
			if (this.Width > screenBounds.Width)
			{
				this.Left = screenBounds.Left;
				this.Width = screenBounds.Width;
			}
			if (this.Height > screenBounds.Height)
			{
				this.Top = screenBounds.Top;
				this.Height = screenBounds.Height;
			}

			InitializeCommands();

			// Each using block closes its resource stream once the Icon has been built from it.
			using (Stream stream = typeof(DesignerForm).Assembly.GetManifestResourceStream("Quasario.Designer.led_green.ico"))
			{
				m_connectedIcon = new Icon(stream);
			}
			using (Stream stream = typeof(DesignerForm).Assembly.GetManifestResourceStream("Quasario.Designer.led_red.ico"))
			{
				m_disconnectedIcon = new Icon(stream);
			}

			// The status starts as disconnected; OnControllerRespondedWorker switches it to the
			// green icon.
			this.m_statusPanel.Icon = m_disconnectedIcon;
			this.m_messagePanel.Text = "";
		}

		// Starts the form timer; the method is invoked on the UI thread when it elapses.
		public void InvokeDelayedMethod(MethodInvoker method)
		{
			// Only one method can wait at a time; see m_formTimerMethod.
			m_formTimerMethod = method;
			m_formTimer.Start();
		}

		/// <summary>
		/// Runs on a thread-pool thread. BeginInvoke queues the method to the UI thread, and the
		/// slot is cleared so a stray later tick does nothing.
		/// </summary>
		private void m_formTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			m_formTimer.Stop();
			if (m_formTimerMethod != null)
			{
				BeginInvoke(m_formTimerMethod);
				m_formTimerMethod = null;
			}
		}
		/// <summary>
		/// Closing is cancelled only when the user chooses Cancel at the backup prompt. Otherwise
		/// the VPN is disconnected, the window geometry is saved to settings, and the application
		/// exits.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			// SaveSystem returns true without any prompt when nothing is connected or the project
			// has no sites, so the window closes straight away in those cases.
			if (this.SaveSystem(BackupPromptType.Backup) == false)
			{
				e.Cancel = true;
				return;
			}

			Quasario.RemoteAccess.VPN.Instance.Disconnect();

			// ClientSize is stored, and ClientSize is what the constructor and OnLoad restore, so
			// the two sides stay in the same units.
			WindowState windowState = new WindowState();
			windowState.Location = this.Location;
			windowState.Size = this.ClientSize;
			windowState.FormWindowState = this.WindowState;
			windowState.NavigationBarWidth = m_navigationBar.Width;
			ApplicationSettings.Instance["DesignerForm"] = windowState;

			ApplicationSettings.Instance.SaveSettings();

			// Mono's Application.Exit raises Closing on every open form again, this one included.
			this.Closing -= new System.ComponentModel.CancelEventHandler(this.OnClosing);
			Application.Exit();
		}

		/// <summary>
		/// Removes the seven handlers OnLoad attached to the long-lived C4System instance. Without
		/// this, that instance would keep referencing and calling into this disposed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				C4System.Instance.Controller.Disconnected -= new DisconnectedEventHandler(OnControllerDisconnected);
				C4System.Instance.Controller.NotResponding -= new NotRespondingEventHandler(OnControllerNotResponding);
				C4System.Instance.Controller.Responded -= new RespondedEventHandler(OnControllerResponded);
				C4System.Instance.ControllerStatusChanged -= new ControllerStatusChangedEventHandler(OnControllerStatusChanged);
				C4System.Instance.ShowModalMessageBox -= new ShowMessageBoxEventHandler(OnShowMessageBox);
				C4System.Instance.InternalMessage -= new InternalMessageEventHandler(OnInternalMessage);
				C4System.Instance.SystemChanged -= new SystemChangedEventHandler(OnSystemChanged);
				// Only the selected view's client control sits in the window; the others are disposed
				// here too, so what a view keeps on dispose (My Drivers, typed project info) is saved.
				foreach (Control pane in m_navigationBar.Controls)
				{
					// Controls that are not view panes, or whose Tag is not a DesignerView, yield
					// null and are skipped.
					Quasario.Designer.Interfaces.DesignerView view = pane.Tag as Quasario.Designer.Interfaces.DesignerView;
					if (view != null && view.ClientControl != null)
						view.ClientControl.Dispose();
				}
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private string FileName
		{
			get { return m_fileName; }
			set
			{
				m_fileName = value;
				FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
				string productName = fvi.ProductName;
				string productVersion = string.Format("{0}.{1}.{2}", fvi.ProductMajorPart, fvi.ProductMinorPart, fvi.ProductBuildPart);
				this.Text = productName + " " + productVersion;
				if (m_fileName != null)
				{
					this.Text = this.Text + " - " + Path.GetFileName(m_fileName);
				}
			}
		}

		// Called when Windows theme changes
		private void OnSystemColorsChanged(object sender, EventArgs e)
		{
			// Only an Office2003Renderer supplies the gradient colors. With any other renderer the
			// shared Scheme keeps its current colors.
			TD.Eyefinder.Office2003Renderer renderer = m_navigationBar.Renderer as TD.Eyefinder.Office2003Renderer;
			if (renderer != null)
			{
				Scheme.CalcColors(renderer.HeaderBackgroundColor1, renderer.HeaderBackgroundColor2, renderer.PaneBackgroundColor1, renderer.PaneBackgroundColor2);
			}
		}

		/// <summary>
		/// Loads a view with flags 0.
		/// </summary>
		protected void LoadView(string assemblyName, string viewName)
		{
			LoadView(assemblyName, viewName, 0);
		}

		/// <summary>
		/// Loads the named assembly from the startup directory and creates the view by its full
		/// type name. It then wraps the view's navigation control in a new pane tagged with the
		/// view and adds a Go item for it. The type must exist and implement DesignerView;
		/// otherwise designerView is null and Initialize throws.
		/// </summary>
		protected void LoadView(string assemblyName, string viewName, int flags)
		{
			Assembly viewAssembly = Assembly.LoadFrom(Path.Combine(Application.StartupPath, assemblyName));
			Quasario.Designer.Interfaces.DesignerView designerView = viewAssembly.CreateInstance(viewName) as Quasario.Designer.Interfaces.DesignerView;
			designerView.Initialize(flags);

			TD.Eyefinder.NavigationPane pane = new TD.Eyefinder.NavigationPane();
			m_navigationBar.Controls.Add(pane);
			pane.BringToFront();

			pane.LargeImage = designerView.LargeImage as Image;
			pane.SmallImage = designerView.SmallImage as Image;
			pane.Text = designerView.Name;
			System.Windows.Forms.Control navControl = designerView.NavControl;
			navControl.Dock = DockStyle.Fill;
			pane.Controls.Add(navControl);

			pane.Tag = designerView;

			m_numPanes++;
			// Only the first view loaded becomes the selected pane.
			if (m_numPanes == 1)
			{
				m_navigationBar.SelectedPane = pane;
			}

			MenuItem goItem = new MenuItem(designerView.Name);
			goItem.Click += new EventHandler(OnClickGoMenu);
			// The shortcut name is built from the count: the third view gets "Ctrl3", which is
			// Shortcut.Ctrl3. Shortcut has Ctrl0 to Ctrl9 only, so a tenth view would make
			// Enum.Parse throw.
			goItem.Shortcut = (Shortcut)Enum.Parse(typeof(Shortcut), String.Format("Ctrl{0}", m_numPanes));

			// The small image is appended to the shared image list, and its index is the last one.
			// For example, with three icons already present, the Go item uses index 3.
			if (pane.SmallImage != null)
			{
				m_officeMenus.ImageList.Images.Add(pane.SmallImage, Color.Transparent);
				m_officeMenus.AddPicture(goItem, m_officeMenus.ImageList.Images.Count - 1);
			}
			if (m_goMenu != null)
			{
				m_goMenu.MenuItems.Add(goItem);
			}
		}

		/// <summary>
		/// The load order sets the Go shortcuts (Ctrl1 to Ctrl5) and makes the design view the
		/// first, selected pane. Subclasses can override it to load a different set.
		/// </summary>
		protected virtual void LoadViews()
		{
			LoadView("Designer.Design.dll", "Quasario.Designer.Design.DesignView");
			LoadView("Designer.Connections.dll", "Quasario.Designer.Connections.ConnectionsView");
			LoadView("Designer.Media.dll", "Quasario.Designer.Media.MediaView");
			LoadView("Designer.Agents.dll", "Quasario.Designer.Agents.AgentsView");
			LoadView("Designer.Programming.dll", "Quasario.Designer.Programming.ProgrammingView");
		}

		private void OnLoad(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Under Mono the form is scaled to its font before Load, so the size restored in the
			// constructor would grow at every start: the saved size is set again once scaled.
			WindowState restored = ApplicationSettings.Instance["DesignerForm"] as WindowState;
			if (restored != null && restored.FormWindowState != FormWindowState.Minimized)
			{
				this.ClientSize = restored.Size;
				m_navigationBar.Width = restored.NavigationBarWidth;
			}
			// Redraw stays off while panes are added and is turned back on before the Refresh
			// below.
			ListViewAPI.SetRedraw(this, false);
			C4System.Instance.OwnerWindow = this;

			// These seven subscriptions are undone in Dispose; the two lists must stay in step.
			C4System.Instance.Controller.Disconnected += new DisconnectedEventHandler(OnControllerDisconnected);
			C4System.Instance.Controller.NotResponding += new NotRespondingEventHandler(OnControllerNotResponding);
			C4System.Instance.Controller.Responded += new RespondedEventHandler(OnControllerResponded);
			C4System.Instance.ControllerStatusChanged += new ControllerStatusChangedEventHandler(OnControllerStatusChanged);
			C4System.Instance.ShowModalMessageBox += new ShowMessageBoxEventHandler(OnShowMessageBox);
			C4System.Instance.InternalMessage += new InternalMessageEventHandler(OnInternalMessage);
			C4System.Instance.SystemChanged += new SystemChangedEventHandler(OnSystemChanged);
			LoadViews();
			// Shows as many pane buttons as views were loaded.
			m_navigationBar.ShowPanes = m_numPanes;
			ListViewAPI.SetRedraw(this, true);
			this.Refresh();

			using (Graphics g = this.CreateGraphics())
			{
				// Any DPI other than 96 on either axis triggers a single warning; the form still
				// loads.
				if (g.DpiX != 96 || g.DpiY != 96)
				{
					string message = String.Format("A DPI setting other than \"Normal size (96 DPI)\" was detected.  Some items will not display correctly.\n\nThe DPI setting can be changed in the \"Display Properties - Settings - Advanced - General\" tab.");
					MessageBox.Show(this, message, Application.ProductName,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			Cursor.Current = Cursors.Default;

			if (m_splash != null)
			{
				m_splash.Close();
				m_splash.Dispose();
			}

			// Posting defers the startup dialog until Load has returned and the message loop is
			// running, so the main window is already on screen behind it.
			BeginInvoke(new MethodInvoker(this.ShowStartupOnFirstRun));
			this.Update();
		}

		protected override void OnResize(EventArgs e)
		{
			// The sizing grip is hidden while maximized, because the window cannot be resized from
			// there.
			m_statusBar.SizingGrip = (this.WindowState == FormWindowState.Maximized) ? false : true;
			base.OnResize(e);
		}

		/// <summary>
		/// GetCommandLineArgs puts the executable path at index 0, so a length of 2 means exactly
		/// one user argument. That argument is handled by OpenFileFromCommandLine; no argument, or
		/// more than one, shows the startup dialog.
		/// </summary>
		protected virtual void ShowStartupOnFirstRun()
		{
			string[] args = Environment.GetCommandLineArgs();
			if (args.Length == 2)
			{
				OpenFileFromCommandLine();
			}
			else
			{
				ShowStartup();
			}
		}

		/// <summary>
		/// Can be raised off the UI thread; the menu rebuild is posted to the UI thread.
		/// </summary>
		private void OnSystemChanged()
		{
			BeginInvoke(new SystemChangedEventHandler(this.OnSystemChangedWorker));
		}

		/// <summary>
		/// Finds Tools by its caption, which must stay "&amp;Tools" as set in BuildMenus. It
		/// removes the previous agent items and the update item, warns about a version or SSL
		/// mismatch, and re-adds one item per loaded menu agent. If Tools is not found, no warnings
		/// are shown and no agent items are added.
		/// </summary>
		private void OnSystemChangedWorker()
		{
			MenuItem toolsMenu = null;
			foreach (MenuItem item in m_mainMenu.MenuItems)
			{
				if (item.Text == "&Tools")
				{
					toolsMenu = item;
				}
			}
			if (toolsMenu != null)
			{
				foreach(MenuItem item in this.m_menuAgentsTable.Keys)
				{
					toolsMenu.MenuItems.Remove(item);
				}
				if (m_updateMenu != null)
				{
					toolsMenu.MenuItems.Remove(m_updateMenu);
				}

				ControllerVersion controllerVersion = C4System.Instance.ControllerVersion;
				// The designer's own version comes from Application.ProductVersion and is compared
				// with the controller's version below.
				ControllerVersion composerVersion = new ControllerVersion(Application.ProductVersion);

				if (controllerVersion.CompareTo(new ControllerVersion("1.3.0.0")) < 0 && C4System.Instance.Controller.Emulated == false)
				{
					MessageBox.Show(this,
						"Attention:   Your controller is currently running version " + controllerVersion.ShortVersion + ".\nComposer " + composerVersion.ShortVersion + " can only be used to view and update pre-" + composerVersion.ShortVersion + " projects.\n\nTo modify your project, you must use Composer " + controllerVersion.ShortVersion + ".\n\nTo update to " + composerVersion.ShortVersion + ", select Tools->Update Manager from the menu.",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					if (m_updateMenu == null)
					{
						m_updateMenu = new MenuItem("Update Manager...");
						m_updateMenu.Click += new EventHandler(OnClickUpdater);
					}

					// The update item is created for every target but is attached only when the
					// target is not the cube.
					if (C4System.Instance.ApplicationTarget() != C4System.appTarget.APPTARGET_CUBE)
					{
						toolsMenu.MenuItems.Add(m_updateMenu);
					}
				}
				else if (controllerVersion.CompareTo(composerVersion) < 0 && C4System.Instance.Controller.Emulated == false)
				{
					MessageBox.Show(this,
						"Attention:   Your controller is currently running version " + controllerVersion.ShortVersion + ".\nComposer " + composerVersion.ShortVersion + " can only be used to view and update pre-" + composerVersion.ShortVersion + " projects.\n\nTo modify your project, you must use Composer " + controllerVersion.ShortVersion + ".\n\nTo update to " + composerVersion.ShortVersion + ", select Tools->Update Manager from the menu.",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				else if (controllerVersion.CompareTo(new ControllerVersion("1.8.1.0")) > 0 && !C4System.Instance.Controller.IsSSL && C4System.Instance.Controller.Emulated == false)
				{
					MessageBox.Show(this,
						"Attention:   Composer was unable to connect securely (using SSL) to the controller.\nYou will be unable to modify certain aspects of the project without an SSL connection.\n",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
			}

			// Clearing must follow the removal loop above, since that loop walks this table's keys
			// to find the old items.
			m_menuAgentsTable.Clear();
			foreach (SystemAgent agent in C4System.Instance.ItemManager.Agents)
			{
				if ((agent.IsMenuAgent == true) && (agent.Loaded == true) && (toolsMenu != null))
				{
					MenuItem agentMenu = new MenuItem(agent.MenuText);
					agentMenu.Click += new System.EventHandler(OnClickMenuAgent);
					toolsMenu.MenuItems.Add(agentMenu);
					m_menuAgentsTable[agentMenu] = agent;
				}
			}

			// Restarted so the menu picture drawer covers the newly added Tools items.
			m_officeMenus.Start(this);
		}

		/// <summary>
		/// An argument of four dot-separated groups of one to three digits is treated as an address
		/// and connected to over the network. An existing file path is loaded into the local
		/// emulator. Anything else falls back to the startup dialog. The pattern checks digit
		/// counts only, so a group above 255 still matches.
		/// </summary>
		private void OpenFileFromCommandLine()
		{
			string[] args = Environment.GetCommandLineArgs();
			string arg = args[1];
			if (System.Text.RegularExpressions.Regex.IsMatch(arg, @"^(\d{1,3}\.){3}\d{1,3}$"))
			{
				// The uuid is null and the credentials are empty strings; they go through the
				// overload that tries SSL first.
				ConnectToController(null, arg, "", "");
			}
			else if (System.IO.File.Exists(arg))
			{
				ConnectToVirtualController(arg);
			}
			else
			{
				BeginInvoke(new MethodInvoker(this.ShowStartup));
			}
		}

		/// <summary>
		/// Ignored while the startup dialog is up. During a controller update, the handling is
		/// delayed one second through the form timer; otherwise it is posted at once.
		/// </summary>
		private void OnControllerDisconnected()
		{
			if (this.InStartupDialog == false)
			{
				if (C4System.Instance.ControllerIsUpdating)
				{
					InvokeDelayedMethod(new MethodInvoker(this.OnControllerDisconnectedUpdating));
				}
				else
				{
					BeginInvoke(new MethodInvoker(this.OnControllerDisconnectedNormal));
				}
			}
		}

		//
		// If something is up, and we are not in startup mode,
		// Close all open dialogs and go back to startup dialog
		//
		private void OnControllerDisconnectedNormal()
		{
			string message = "The connection with Director was lost.";
			MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			// Disconnect is called on C4System before the status change and the return to startup,
			// so the startup loop begins from a clean connection state.
			C4System.Instance.Disconnect();
			this.ShowDisconnected();
			this.ShowStartup();
		}

		//
		// If we are updating, we want the Updating form to remain, but
		// make it a little more responsive - we don't want to appear dead.
		// The Updater app will signal when the controller is back up, and avoid
		// any possibility of connecting to the emulator instead.
		//
		private void OnControllerDisconnectedUpdating()
		{
			// Owned and modeless dialogs are closed first, so none is left pointing at the lost
			// connection while the window waits for the controller.
			this.CloseAllDialogs();

			C4System.Instance.Disconnect();
			this.ShowDisconnected();
			this.Update();
			// Show the form in a moment, the controller may not be back up yet.
			InvokeDelayedMethod(new MethodInvoker(this.ShowUpdatingControllerForm));
		}

		//
		// Show the form while we wait for the controller to restart.
		// Once we see a response, try to connect via IP and the UUID.
		// If the connect succeeds, launch the system updater.  The model
		// here is to bypass any possibility of connecting to the controller
		// via simulation - we are going to make an external program connect
		// to the controller.  The controller's responds only to one coonection
		// at a time, so any other connections it gets, it ignores.
		//
		private void ShowUpdatingControllerForm()
		{
			UpdatingControllerForm dialog = new UpdatingControllerForm();
			dialog.UUID = m_controllerUUID;
			dialog.DesignerForm = this;

			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				this.Update();

				bool bConnected;
				// The cube-client target reconnects with the credentials stored at the last login;
				// other targets pass null for both.
				if (C4System.Instance.ApplicationTarget() == C4System.appTarget.APPTARGET_CUBE_CLIENT)
				{
					bConnected = ConnectToController(dialog.UUID, dialog.Address, m_username, m_password);
				}
				else
				{
					bConnected = ConnectToController(dialog.UUID, dialog.Address, null, null);
				}
				if (bConnected)
				{
					// The updater form is shown after another one-second delay through the form
					// timer.
					InvokeDelayedMethod(new MethodInvoker(this.ShowUpdaterForm));
				}
				else
				{
					// Connect failed - Something is very wrong, go back to startup to see if we can recover.
					ShowStartup();
				}
			}
			else
			{
				// We got a cancel from the update form, go back to startup to see if we can recover.
				ShowStartup();
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Opens the first loaded agent whose ID equals 100116. If no such agent is loaded, nothing
		/// is shown.
		/// </summary>
		private void ShowUpdaterForm()
		{
			foreach (SystemAgent agent in C4System.Instance.ItemManager.Agents)
			{
				if (agent.Loaded == true && agent.ID == 100116)
				{
					ShowFormAgent(agent);
					break;
				}
			}
		}

		/// <summary>
		/// Raised by the controller connection; the status change is posted to the UI thread.
		/// </summary>
		private void OnControllerNotResponding()
		{
			BeginInvoke(new MethodInvoker(this.OnControllerNotRespondingWorker));
		}

		private void OnControllerNotRespondingWorker()
		{
			m_statusPanel.Text = "Disconnected";
			m_statusPanel.Icon = m_disconnectedIcon;
			// The tooltip names the address of the controller that stopped answering.
			m_statusPanel.ToolTipText = string.Format("The Director at {0} is not responding", C4System.Instance.Controller.IPAddress);
		}

		private void OnControllerResponded()
		{
			BeginInvoke(new MethodInvoker(this.OnControllerRespondedWorker));
		}

		private void OnControllerRespondedWorker()
		{
			m_statusPanel.Text = "Connected";
			m_statusPanel.Icon = m_connectedIcon;
			m_statusPanel.ToolTipText = string.Format("Connected to the Director at {0}", C4System.Instance.Controller.IPAddress);
			// 5021 is the port ConnectToController tries with useSsl true, so a connection on it
			// is tagged "(SSL)".
			if (C4System.Instance.Controller.Port == 5021)
			{
				m_statusPanel.ToolTipText += " (SSL)";
			}
		}

		private void OnControllerStatusChanged(string status)
		{
			// The status string travels in the object array that BeginInvoke passes to the worker.
			BeginInvoke(new ControllerStatusChangedEventHandler(this.OnControllerStatusChangedWorker), new object[]{status});
		}

		private void OnControllerStatusChangedWorker(string status)
		{
			m_messagePanel.Text = string.Format("Director Status: {0}", status);
			// The user panel is updated only on the cube-client target, with the name
			// GetCurrentCredentials reports.
			if (C4System.Instance.ApplicationTarget() == C4System.appTarget.APPTARGET_CUBE_CLIENT)
			{
				string username = "";
				C4System.Instance.Controller.GetCurrentCredentials(out username);
				m_userPanel.Text = string.Format("User: {0}", username);
			}
		}

		/// <summary>
		/// Uses Invoke rather than BeginInvoke because the caller needs the DialogResult. The
		/// re-entered call runs on the UI thread, where InvokeRequired is false, and shows the box
		/// owned by this form.
		/// </summary>
		private DialogResult OnShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			if (this.InvokeRequired)
			{
				return (DialogResult)Invoke(new ShowMessageBoxEventHandler(OnShowMessageBox), new object[]{text, caption, buttons, icon, defaultButton});
			}

			DialogResult result = MessageBox.Show(this, text, caption, buttons, icon, defaultButton);
			this.Update();
			return result;
		}

		// Internal messages should normally arrive on the main thread.
		private void OnInternalMessage(string message, object state)
		{
			if (this.InvokeRequired)
			{
				// Re-posts itself to the UI thread and returns; the message is handled there.
				this.BeginInvoke(new InternalMessageEventHandler(OnInternalMessage), new object[]{message, state});
				return;
			}

			// Only "SaveSystem" is acted on; any other message is ignored.
			if (message == "SaveSystem")
			{
				// Only a boxed true forces all options. Null, false or a non-bool state gives
				// false.
				bool forceAllOptions = state is bool && (bool)state;
				// Saves without the backup question and always shows the file dialog.
				this.SaveSystem(BackupPromptType.None, true, forceAllOptions);
			}
		}

		public bool InStartupDialog
		{
			get { return (m_startupDialog != null); }
		}

		/// <summary>
		/// A factory called once per pass of the startup loop, so each pass gets a new dialog.
		/// Subclasses can override it to return their own startup form.
		/// </summary>
		protected virtual StartupForm GetStartupForm()
		{
			return new StartupForm();
		}

		/// <summary>
		/// Closes and disposes every owned form, then closes the tracked modeless forms. The Values
		/// are copied first because closing raises OnModelessFormClosed, which removes entries from
		/// m_modelessForms; removing while enumerating the Hashtable itself would throw.
		/// </summary>
		private void CloseAllDialogs()
		{
			foreach(Form dialog in this.OwnedForms)
			{
				dialog.Close();
				dialog.Dispose();
			}
			System.Collections.ArrayList formList = new System.Collections.ArrayList(m_modelessForms.Values);
			foreach(Form form in formList)
			{
				form.Close();
			}
		}

		/// <summary>
		/// Returns at once if a startup loop is already running. Otherwise it repeats the dialog
		/// until a choice succeeds, and Exit always counts as success. Example: the user picks
		/// Local, then cancels the controller list, so success stays false and the startup dialog
		/// appears again.
		/// </summary>
		public void ShowStartup()
		{
			if (this.InStartupDialog)
			{
				return;
			}

			this.CloseAllDialogs();
			bool success = false;

			while (!success)
			{
				m_startupDialog = GetStartupForm();
				m_startupDialog.ShowDialog(this);
				this.Update();
				// A Result outside these four cases leaves success false, and the loop runs again.
				switch(m_startupDialog.Result)
				{
				case StartupForm.Results.Exit:
					success = true;
					Close();
					break;
				case StartupForm.Results.Local:
					success = ConnectToLocalController();
					break;
				case StartupForm.Results.Virtual:
					success = ConnectToVirtualController(null);
					break;
				case StartupForm.Results.Remote:
					success = ConnectToRemoteController();
					break;
				}
				// Clearing the field after each pass makes InStartupDialog false again once the
				// loop ends.
				m_startupDialog.Dispose();
				m_startupDialog = null;
			}
		}

		/// <summary>
		/// Swaps the view panel's content and the view-specific main menu to match the newly
		/// selected pane. Controls.Clear removes the old view's control without disposing it; that
		/// is why Dispose disposes every view's client control. SelectedPane must be non-null here.
		/// </summary>
		private void OnSelectedPaneChanged(object sender, EventArgs e)
		{
			m_viewPanel.Controls.Clear();
			Quasario.Designer.Interfaces.DesignerView designerView = m_navigationBar.SelectedPane.Tag as Quasario.Designer.Interfaces.DesignerView;
			if (designerView != null)
			{
				if (m_paneMenu != null)
				{
					m_mainMenu.MenuItems.Remove(m_paneMenu);
				}
				m_paneMenu = designerView.MenuItem;
				if (m_paneMenu != null)
				{
					m_mainMenu.MenuItems.Add(1, m_paneMenu);
					m_officeMenus.Start(this);
				}
				if (designerView.ClientControl != null)
				{
					Control control = designerView.ClientControl as Control;
					control.Dock = DockStyle.Fill;
					m_viewPanel.Controls.Add(control);
				}
			}
		}

		//Show the Connect To Controller Dialog
		private bool ConnectToLocalController()
		{
			// Marks the connection as local and lets the user pick a controller. On the
			// cube-client target it pre-fills the credential boxes and keeps what the user
			// confirms. Returns false when the dialog is cancelled or every connect attempt fails.
			bool success = false;
			C4System.Instance.IsRemoteController = false;
			ControllersForm controllersDlg = new ControllersForm();

			if (C4System.Instance.ApplicationTarget() == C4System.appTarget.APPTARGET_CUBE_CLIENT)
			{
				controllersDlg.username_text_box.Text = "admin";
				controllersDlg.password_text_box.Text = "password";
			}

			if (DialogResult.OK == controllersDlg.ShowDialog(this))
			{
				this.Update();

				if (C4System.Instance.ApplicationTarget() == C4System.appTarget.APPTARGET_CUBE_CLIENT)
				{
					m_username = controllersDlg.username_text_box.Text;
					m_password = controllersDlg.password_text_box.Text;
					success = ConnectToController(controllersDlg.UUID, controllersDlg.Address, m_username, m_password);
				}
				else
				{
					success = ConnectToController(controllersDlg.UUID, controllersDlg.Address);
				}
			}
			controllersDlg.Dispose();
			return success;
		}

		// show remote access dialog
		private bool ConnectToRemoteController()
		{
			// Marks the connection as remote and limits the list to discovered controllers;
			// otherwise it follows the same steps as ConnectToLocalController.
			C4System.Instance.IsRemoteController = true;
			ControllersForm controllersDlg = new ControllersForm();
			controllersDlg.ShowOnlyDiscoveredControllers = true;
			if (DialogResult.OK == controllersDlg.ShowDialog(this))
			{
				this.Update();

				if (C4System.Instance.ApplicationTarget() == C4System.appTarget.APPTARGET_CUBE_CLIENT)
				{
					m_username = controllersDlg.username_text_box.Text;
					m_password = controllersDlg.password_text_box.Text;
					return ConnectToController(controllersDlg.UUID, controllersDlg.Address, m_username, m_password);
				}
				return ConnectToController(controllersDlg.UUID, controllersDlg.Address);
			}
			return false;
		}

		//user chose to create a new project in the emulator
		private bool ConnectToVirtualController(string filename)
		{
			// Starts the local emulator, which returns its port, and connects to the loopback
			// address without SSL. A null filename starts an empty project; a path loads that
			// file.
			C4System.Instance.IsRemoteController = false;
			int port = DesignerApp.StartController();

			return ConnectToController(null, "127.0.0.1", port, filename, "admin", "password", false);
		}

		/// <summary>
		/// Connects without credentials.
		/// </summary>
		internal bool ConnectToController(string uuid, string ipAddress)
		{
			return ConnectToController(uuid, ipAddress, null, null);
		}

		/// <summary>
		/// Tries port 5021 with SSL, then port 5020 without it, and shows one error if both fail. A
		/// SecurityException here comes from a cancelled password prompt. It disconnects and calls
		/// ShowStartup, which returns at once when called from inside the startup loop, leaving
		/// that loop to show its dialog again.
		/// </summary>
		internal bool ConnectToController(string uuid, string ipAddress, string username, string password)
		{
			bool bSuccess = false;
			try
			{
				// SSL first, then try non-ssl - this is the order for connected by IP address.
				bSuccess = ConnectToController(uuid, ipAddress, 5021, null, username, password, true);
				if (!bSuccess)
				{
					bSuccess = ConnectToController(uuid, ipAddress, 5020, null, username, password, false);
				}
				if (!bSuccess)
				{
					MessageBox.Show(this, String.Format("Could not connect to a Director at {0}.", ipAddress), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch (System.Security.SecurityException)
			{
				C4System.Instance.Disconnect();
				ShowStartup();
			}
			return bSuccess;
		}

		/// <summary>
		/// Records the file name and UUID before trying, so the title and the updater see them even
		/// if the attempt fails. A SecurityException opens a password prompt and retries with the
		/// entered password; cancelling the prompt throws SecurityException to the caller. An
		/// XmlException shows an error and returns false.
		/// </summary>
		private bool ConnectToController(string uuid, string ipAddress, int port, string filename, string username, string password, bool useSsl)
		{
			bool success = false;
			Cursor = Cursors.WaitCursor;

			// Remember start up file name
			this.FileName = filename;
			m_controllerUUID = uuid;
			string pw = null;
			while (true)
			{
				try
				{
					if (C4System.Instance.ApplicationTarget() == C4System.appTarget.APPTARGET_CUBE_CLIENT)
					{
						success = C4System.Instance.ConnectToController(ipAddress, port, filename, username, password, useSsl, pw);
					}
					else
					{
						success = C4System.Instance.ConnectToController(ipAddress, port, filename, useSsl, pw);
					}
					// If we connected to a real controller (not the local emulator), close the emulator.
					if (success && ipAddress != "127.0.0.1")
					{
						DesignerApp.StopController();
					}
				}
				catch (System.Xml.XmlException)
				{
					MessageBox.Show(this, String.Format("Invalid project data on the Director at {0}.", ipAddress), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				catch (System.Security.SecurityException)
				{
					// pw is still null on the first refusal, so "incorrect password" appears only
					// after a password that was entered in this loop has been rejected.
					if (pw != null)
					{
						MessageBox.Show(this, "Incorrect password for " + uuid + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
					EnterPasswordDialog dlg = new EnterPasswordDialog();
					dlg.Text = "Enter System Password...";
					dlg.LabelText = "Enter the system password for " + uuid + "...";
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						pw = dlg.Password;
						// Retries the same address and port with the new password.
						continue;
					}
					throw new System.Security.SecurityException("Cancelled connection to director.");
				}
				// Reached after success, a plain failure or an XmlException; only the password
				// path loops.
				break;
			}
			Cursor = Cursors.Default;
			return success;
		}

		/// <summary>
		/// Returns true with no prompt when there is nothing to back up: no connection, no system
		/// root, or a root with zero sites. Otherwise it uses the prompt type with no forced dialog
		/// and no forced options.
		/// </summary>
		protected virtual bool SaveSystem(BackupPromptType promptType)
		{
			if (!C4System.Instance.Connected)
			{
				return true;
			}
			if (C4System.Instance.SystemRoot == null)
			{
				return true;
			}
			if (C4System.Instance.SystemRoot.Sites.Count == 0)
			{
				return true;
			}
			return this.SaveSystem(promptType, false, false);
		}

		/// <summary>
		/// Returns false on Cancel at the question or in the file dialog, and true on No. Otherwise
		/// it backs up to the chosen or current file. The dialog appears only when forced or when
		/// no file name is known yet.
		/// </summary>
		private bool SaveSystem(BackupPromptType promptType, bool forceFileDialog, bool forceAllOptions)
		{
			if (promptType != BackupPromptType.None)
			{
				string text;
				if (promptType == BackupPromptType.BackupBeforeDelete)
				{
					text = "Do you want to make a backup copy of the current project before it is deleted?";
				}
				else
				{
					text = "Do you want to make a backup copy of the current project?";
				}
				DialogResult result = MessageBox.Show(this, text, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if (result == DialogResult.Cancel)
				{
					return false;
				}
				if (result == DialogResult.No)
				{
					return true;
				}
			}

			// Ask for backup file name to save to
			string fileName = null;
			// When not forced and a file name is already known, the backup goes straight to that
			// file without asking.
			if ((forceFileDialog == true) || (this.FileName == null))
			{
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Title = "Backup Project As";
				sfd.Filter = "Quasario Project(*.c4p)|*.c4p";
				sfd.DefaultExt = "c4p";
				sfd.InitialDirectory = ApplicationSettings.Instance["ProjectDirectory"] as string;
				if ((sfd.InitialDirectory == null) || (sfd.InitialDirectory == String.Empty))
				{
					sfd.InitialDirectory = FileManager.DefaultProjectLocation;
				}
				// A first save suggests a name built from the project name. For example, "Lake
				// House: Main/Upper" loses the colon and slash and becomes "Lake House
				// MainUpper.c4p"; names longer than 64 characters are cut to 64 before the
				// characters are removed.
				if (this.FileName == null)
				{
					string saveFileName = C4System.Instance.SystemRoot.Name;
					if (saveFileName.Length > 64)
					{
						saveFileName = saveFileName.Substring(0, 64);
					}
					saveFileName = System.Text.RegularExpressions.Regex.Replace(saveFileName, @"[\,\!\@\#\$\%\^\&\*\+\=\{\}\|\[\]\\\:\;\'\<\>\?\/]+", "");
					sfd.FileName = String.Format("{0}.c4p", saveFileName);
				}
				else
				{
					sfd.FileName = FileName;
				}
				if (sfd.ShowDialog(this) == DialogResult.OK)
				{
					fileName = sfd.FileName;
					FileInfo fi = new FileInfo(fileName);
					// The chosen folder is remembered for the next backup or load dialog only if
					// it exists.
					if (fi.Directory.Exists)
					{
						ApplicationSettings.Instance["ProjectDirectory"] = fi.DirectoryName;
					}
				}
			}
			else
			{
				fileName = FileName;
			}

			if (fileName != null)
			{
				return this.SaveSystem(fileName, forceAllOptions);
			}

			return false;
		}

		/// <summary>
		/// Sets FileName, which updates the title, before the backup form runs. It returns true
		/// whatever the backup form's outcome.
		/// </summary>
		private bool SaveSystem(string filename, bool forceAllOptions)
		{
			Update();
			this.FileName = filename;

			BackupRestoreForm form = new BackupRestoreForm(BackupRestoreForm.FormType.Backup, this.FileName, forceAllOptions);
			form.ShowDialog();
			form.Dispose();
			return true;
		}

		//
		// Help Menu
		//
		protected virtual string GetHelpFileName()
		{
			return null;
		}

		/// <summary>
		/// The help file is looked for in the startup directory.
		/// </summary>
		protected void OnHelpContents(Command cmd)
		{
			string fileName = this.GetHelpFileName();
			if (fileName != null)
			{
				string path = Path.Combine(Quasario.Client.FileManager.StartupPath, fileName);
				Help.ShowHelp(this, path, HelpNavigator.TableOfContents);
			}
		}

		protected void OnHelpIndex(Command cmd)
		{
			string fileName = this.GetHelpFileName();
			if (fileName != null)
			{
				string path = Path.Combine(Quasario.Client.FileManager.StartupPath, fileName);
				Help.ShowHelp(this, path, HelpNavigator.Index);
			}
		}

		protected void OnHelpSearch(Command cmd)
		{
			string fileName = this.GetHelpFileName();
			if (fileName != null)
			{
				string path = Path.Combine(Quasario.Client.FileManager.StartupPath, fileName);
				Help.ShowHelp(this, path, HelpNavigator.Find);
			}
		}

		/// <summary>
		/// Process.Start with a URL lets the shell open it in the default browser.
		/// </summary>
		protected virtual void OnHelpKnowledgebase(Command cmd)
		{
			Process.Start("https://support.example/kb/");
		}

		protected virtual void OnHelpAbout(Command cmd)
		{
			AboutForm dialog = new AboutForm();
			dialog.ShowDialog(this);
			dialog.Dispose();
		}

		//
		// File Menu
		//
		protected void OnFileInterview(Command cmd)
		{
			this.Update();
			Quasario.Designer.Wizard.DesignerWizardForm dialog = new Quasario.Designer.Wizard.DesignerWizardForm();
			dialog.ShowDialog(this);
			dialog.Dispose();
		}

		/// <summary>
		/// Always enabled.
		/// </summary>
		protected void OnUpdateFileInterview(Command cmd)
		{
			cmd.Enabled = true;
		}

		//
		// Driver Menu
		//
		protected void OnDriverNew(Command cmd)
		{
			NewDriverDialog dialog = new NewDriverDialog();
			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				this.Update();
				Device.CreateNewConfigDataFile(dialog.ConfigInfo, false);
			}
		}

		protected void OnDriverEdit(Command cmd)
		{
			CloneDriverDialog dialog = new CloneDriverDialog(true);
			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				this.Update();
				Device.CreateNewConfigDataFile(dialog.ConfigInfo, true);
			}
		}

		/// <summary>
		/// Installs a chosen .c4i driver. UpdateConfigInfo with false returns false when the driver
		/// is not applied; the user is then asked, with No as the default, and Yes calls it again
		/// with true. An IOException is shown and logged; other exceptions are not caught here.
		/// </summary>
		protected void OnDriverAdd(Command cmd)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Select c4i file to add...";
			openFileDialog.Filter = "c4i file(*.c4i)|*.c4i";
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;

			if (DialogResult.OK == openFileDialog.ShowDialog(this))
			{
				string fileName = openFileDialog.FileName;
				try
				{
					bool updated = C4System.Instance.ConfigDataManager.UpdateConfigInfo(fileName, false);
					if (!updated)
					{
						DialogResult result = MessageBox.Show(this, "This file is older than the current installed driver.\n\nAre you sure you want to overwrite the existing driver?", "Overwrite existing driver?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (result == DialogResult.Yes)
						{
							C4System.Instance.ConfigDataManager.UpdateConfigInfo(fileName, true);
						}
					}
				}
				catch (IOException ex)
				{
					MessageBox.Show(this, "Unable to copy new driver. Error was:\n" + ex.Message, "Error writing driver.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					log.Error("Error writing driver.", ex);
				}
			}
		}

		protected void OnDriverManage(Command cmd)
		{
			DriverManagementForm dialog = new DriverManagementForm();
			dialog.ShowDialog(this);
			dialog.Dispose();
		}

		protected void OnDriverCopy(Command cmd)
		{
			CloneDriverDialog dialog = new CloneDriverDialog(false);
			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				this.Update();
				Device.CreateNewConfigDataFile(dialog.ConfigInfo, false);
			}
		}

		/// <summary>
		/// Passes the image and reference straight to C4System's FileManager.
		/// </summary>
		protected void OnDriverSaveImage(Image image, string reference)
		{
			C4System.Instance.FileManager.SaveImage(image, reference);
		}

		protected Image OnDriverLoadImage(string reference)
		{
			return C4System.Instance.FileManager.LoadImage(reference);
		}

		/// <summary>
		/// Clearing a project over remote access first asks for confirmation. It then offers a
		/// backup with the delete wording and creates an empty system. Any exception along the way
		/// is shown in a plain message box.
		/// </summary>
		protected void OnFileNew(Command cmd)
		{
			try
			{
				bool doit = true;
				if (C4System.Instance.IsRemoteController)
				{
					DialogResult result = MessageBox.Show(this, "Warning: If you clear the project on this Quasario system while connected via Remote Access,\nyou will lose your VPN connection. Composer will be disconnected from Director.  You will not be\nable to load a new project and restart Remote Access until you are on the same local network\nas the Quasario system.\n\nAre you sure you want to clear the project?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (result != DialogResult.Yes)
					{
						doit = false;
					}
				}
				if (doit && this.SaveSystem(BackupPromptType.BackupBeforeDelete))
				{
					this.Update();
					Cursor = Cursors.WaitCursor;
					C4System.Instance.NewSystem();
					Cursor = Cursors.Default;
					// Resetting the name means the next Backup asks for a file instead of
					// overwriting the old project's file.
					this.FileName = null;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		/// <summary>
		/// Returns null when the dialog is cancelled. Otherwise it returns the chosen path and
		/// remembers its folder for the next dialog.
		/// </summary>
		protected string BrowseForProject()
		{
			string fileName = null;
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = "Load Project";
			ofd.Filter = "Quasario Project(*.c4p)|*.c4p";
			ofd.InitialDirectory = ApplicationSettings.Instance["ProjectDirectory"] as string;
			if ((ofd.InitialDirectory == null) || (ofd.InitialDirectory == String.Empty))
			{
				ofd.InitialDirectory = FileManager.DefaultProjectLocation;
			}
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			if (ofd.ShowDialog(this) == DialogResult.OK)
			{
				this.Refresh();
				fileName = ofd.FileName;
				FileInfo fi = new FileInfo(fileName);
				if (fi.Exists)
				{
					ApplicationSettings.Instance["ProjectDirectory"] = fi.DirectoryName;
				}
			}
			return fileName;
		}

		/// <summary>
		/// Over remote access the user confirms first. Then a backup is offered with the delete
		/// wording, and the chosen .c4p file is restored through the backup/restore form.
		/// </summary>
		protected void OnFileOpen(Command cmd)
		{
			bool doit = true;
			if (C4System.Instance.IsRemoteController)
			{
				DialogResult result = MessageBox.Show(this, "Warning: If you load a new project on this Quasario system while connected via Remote Access, you must\nensure that the new project has the same Remote Access settings.  Otherwise, you will lose your VPN\nconnection.  Composer will be disconnected from Director.  If the Remote Access settings are valid, the\nsystem will reconnect to the VPN and you will need to reconnect via Remote Access.  If this fails for any\nreason, you will not be able to load a new project and restart Remote Access until you are on the same\nlocal network as the Quasario system.\n\nAre you sure you want to load a new project?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result != DialogResult.Yes)
				{
					doit = false;
				}
			}
			if (doit && this.SaveSystem(BackupPromptType.BackupBeforeDelete))
			{
				string fileName = this.BrowseForProject();
				if (fileName != null)
				{
					this.FileName = fileName;
					BackupRestoreForm form = new BackupRestoreForm(BackupRestoreForm.FormType.Restore, this.FileName);
					form.ShowDialog();
					form.Dispose();
					// Replaces the versioned title the FileName setter built with the product name
					// and the file name only.
					this.Text = string.Format("{0} - {1}", Application.ProductName, Path.GetFileName(this.m_fileName));
				}
			}
		}

		/// <summary>
		/// Closes open dialogs and shows the local controller list once the backup question is
		/// answered.
		/// </summary>
		protected void OnFileConnect(Command cmd)
		{
			if (this.SaveSystem(BackupPromptType.Backup))
			{
				this.CloseAllDialogs();
				this.ConnectToLocalController();
			}
		}

		/// <summary>
		/// After the backup question, disconnects, shows the disconnected status and returns to the
		/// startup loop.
		/// </summary>
		protected void OnFileDisconnect(Command cmd)
		{
			if (this.SaveSystem(BackupPromptType.Backup))
			{
				Quasario.Client.C4System.Instance.Disconnect();
				this.ShowDisconnected();
				this.ShowStartup();
			}
		}

		// The silent disconnect raises no controller event, so the status is set by its callers.
		private void ShowDisconnected()
		{
			m_statusPanel.Text = "Disconnected";
			m_statusPanel.Icon = m_disconnectedIcon;
			m_statusPanel.ToolTipText = "";
		}

		protected void OnUpdateFileDisconnect(Command cmd)
		{
			cmd.Enabled = true;
		}

		/// <summary>
		/// Saves without the question. It asks for a file only when none is known yet.
		/// </summary>
		protected void OnFileSave(Command cmd)
		{
			this.SaveSystem(BackupPromptType.None, false, false);
		}

		protected void OnUpdateFileSave(Command cmd)
		{
			cmd.Enabled = true;
		}

		/// <summary>
		/// Saves without the question and always shows the file dialog.
		/// </summary>
		protected void OnFileSaveAs(Command cmd)
		{
			this.SaveSystem(BackupPromptType.None, true, false);
		}

		protected void OnUpdateFileSaveAs(Command cmd)
		{
			cmd.Enabled = true;
		}

		/// <summary>
		/// Asks C4System to refresh.
		/// </summary>
		protected void OnFileRefresh(Command cmd)
		{
			Quasario.Client.C4System.Instance.Refresh();
		}

		protected void OnUpdateFileRefresh(Command cmd)
		{
			cmd.Enabled = true;
		}

		/// <summary>
		/// Asks C4System to refresh the navigators.
		/// </summary>
		protected void OnFileRefreshNav(Command cmd)
		{
			Quasario.Client.C4System.Instance.RefreshNavigator();
		}

		protected void OnUpdateFileRefreshNav(Command cmd)
		{
			cmd.Enabled = true;
		}

		/// <summary>
		/// Goes through Close, so OnClosing's backup prompt and settings save still run.
		/// </summary>
		protected void OnFileExit(Command cmd)
		{
			this.Close();
		}

		// Handler for modeless form agent Closed event
		// Remove closed form from the agent/form Hashtable
		private void OnModelessFormClosed(object sender, EventArgs e)
		{
			Form f = sender as Form;
			if (f != null)
			{
				f.Closed -= new EventHandler(this.OnModelessFormClosed);
				this.m_modelessForms.Remove(f.GetType());
			}
		}

		// Show form agent method, needed in OnSystemChanged if agent auto start is set true
		private void ShowFormAgent(SystemAgent agent)
		{
			Form form = agent.MenuForm;
			if (agent.IsMenuFormModeless)
			{
				Form otherForm = this.m_modelessForms[form.GetType()] as Form;
				if (otherForm != null)
				{
					if (otherForm.WindowState == FormWindowState.Minimized)
					{
						otherForm.WindowState = FormWindowState.Normal;
					}
					otherForm.Activate();
					form.Dispose();
				}
				else
				{
					this.m_modelessForms[form.GetType()] = form;
					form.Closed += new System.EventHandler(this.OnModelessFormClosed);
					form.Show();
				}
			}
			else
			{
				form.ShowDialog(this);
				form.Dispose();
			}
		}

		// Called when a menu agent is selected from the Tools menu
		private void OnClickMenuAgent(object sender, System.EventArgs e)
		{
			SystemAgent agent = m_menuAgentsTable[sender] as SystemAgent;
			if (agent != null)
			{
				ShowFormAgent(agent);
			}
		}

		protected void OnNetworkStatus(Command cmd)
		{
			Form formToShow = null;
			ControllerVersion controllerVersion = C4System.Instance.ControllerVersion;
			if (controllerVersion.CompareTo(new ControllerVersion("1.8.0.0")) < 0)
			{
				formToShow = this.m_modelessForms[typeof(OldNetworkStatusForm)] as OldNetworkStatusForm;
			}
			else
			{
				formToShow = this.m_modelessForms[typeof(Quasario.NetworkStatus.NetworkStatusForm)] as Quasario.NetworkStatus.NetworkStatusForm;
			}
			if (formToShow == null)
			{
				if (controllerVersion.CompareTo(new ControllerVersion("1.8.0.0")) < 0)
				{
					formToShow = new OldNetworkStatusForm();
				}
				else
				{
					formToShow = new Quasario.NetworkStatus.NetworkStatusForm();
				}
				formToShow.StartPosition = FormStartPosition.Manual;
				formToShow.Left = this.Location.X + (this.Width  - formToShow.Width) / 2;
				formToShow.Top  = this.Location.Y + (this.Height - formToShow.Height) / 2;
				m_modelessForms[formToShow.GetType()] = formToShow;
				formToShow.Closed += new EventHandler(this.OnModelessFormClosed);
				formToShow.Show();
			}
			else
			{
				if (formToShow.WindowState == FormWindowState.Minimized)
				{
					formToShow.WindowState = FormWindowState.Normal;
				}
				formToShow.Activate();
			}
		}

		/// <summary>
		/// Starts sysman.exe from the startup directory. A failure to start is logged only; the
		/// user sees nothing.
		/// </summary>
		protected void OnSysman(Command cmd)
		{
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo("sysman.exe");
				psi.WorkingDirectory = FileManager.StartupPath;
				Process.Start(psi);
			}
			catch (Exception ex)
			{
				log.Error("Error launching sysman.exe", ex);
			}
		}

		// Called when Update Manger is selected from the Tools menu
		private void OnClickUpdater(object sender, System.EventArgs e)
		{
			string message;
			if (C4System.Instance.ControllerVersion.CompareTo(new ControllerVersion("1.3.0.0")) < 0)
			{
				message = "Important: You will be updating this Controller and project to 1.3.  Quasario strongly\nrecommends that you create a backup of your current project before you start the \nUpdate process.  You will need a backup project if anything goes wrong and you need \nto recover this system.  If you have not already created a backup project, please \nselect 'No' and do so at this time.\n\nUpdate Manager is not installed on the Controller you are connected to.  In order \nto use Update Manager, your Controller must be updated to the newest version.\n\nComposer will be disconnected from the Controller while Update Manager is installed\non the Controller.  When this is completed, you will need to reconnect Composer to\nyour Controller to continue viewing the progress of the update process.\n\nDo you want to install Update Manager on your Controller now?\n\n"; 
				DialogResult result = MessageBox.Show(this, message, "Update Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					// set long/lat
					try
					{
						if (C4System.Instance.SystemRoot.ZipCode != null && C4System.Instance.SystemRoot.ZipCode != "")
						{
							Cursor.Current = Cursors.WaitCursor;
							string lat = null;
							string lng = null;
							C4System.Instance.MediaManager.GetLatLongFromZip(C4System.Instance.SystemRoot.ZipCode, out lat, out lng);
							C4System.Instance.ItemManager.UpdateProjectProperties(lat, lng);
							Cursor.Current = Cursors.Default;
						}
					}
					catch (Exception ex)
					{
						log.Error("Error trying to fix longitude in pre 1.3 project", ex);
					}

					try
					{
						string aptURL = "";
						System.Collections.Specialized.NameValueCollection nameValueCollection = (System.Collections.Specialized.NameValueCollection)System.Configuration.ConfigurationManager.GetSection("UpdateManager");
						if (nameValueCollection != null)
							aptURL = nameValueCollection["aptURL"];
						ProcessStartInfo psi = new ProcessStartInfo("Updater.exe");
						psi.Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\"", C4System.Instance.Controller.IPAddress, m_controllerUUID, aptURL);
						psi.WorkingDirectory = FileManager.StartupPath;
						Process.Start(psi);
					}
					catch (Exception ex)
					{
						log.Error("Error launching Updater.exe", ex);
					}
				}
			}
			else
			{
				MessageBox.Show(this, "The controller for this system has already been updated.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Matches the pane whose text equals the item's text; both come from designerView.Name in
		/// LoadView. With duplicate view names, the first match wins.
		/// </summary>
		private void OnClickGoMenu(object sender, EventArgs e)
		{
			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				foreach (TD.Eyefinder.NavigationPane pane in m_navigationBar.Controls)
				{
					if (pane.Text == item.Text)
					{
						m_navigationBar.SelectedPane = pane;
						break;
					}
				}
			}
		}

		/// <summary>
		/// A ControllerException shows its message and posts a return to startup, unless the form
		/// is disposed or the startup dialog is open. Any other exception is logged as fatal, and
		/// the user may start a new copy of the application. The VPN is then disconnected and the
		/// process is killed, so OnClosing's backup prompt and settings save never run.
		/// </summary>
		public void OnUnhandledException(Exception ex)
		{
			if (ex is Quasario.Client.ControllerException)
			{
				if (!this.IsDisposed && !this.InStartupDialog)
				{
					MessageBox.Show(
						this,
						ex.Message,
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop
					);

					this.BeginInvoke(new MethodInvoker(this.ShowStartup));
				}
			}
			else //crash!
			{
				log.Fatal("OnUnhandledException", ex);
				if (!this.IsDisposed)
				{
					string message = string.Format(
						"A fatal error was detected and logged.\nThe log is located at: "
						+ Quasario.Client.FileManager.LogFilePath
						+ "\\Composer.log\n\n{0} will be forced to exit. \n\nWould you like to restart the application?"
						, Application.ProductName
						);
					DialogResult result = MessageBox.Show(this,
						message,
						string.Format("{0}: Fatal Error", Application.ProductName),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Stop);

					log.Info("Exiting Application");

					if (DialogResult.Yes == result)
					{
						log.Info("Restarting Application...");
						Process.Start(Application.ExecutablePath);
					}

					Quasario.RemoteAccess.VPN.Instance.Disconnect();
					Process.GetCurrentProcess().Kill();
				}
			}
		}
	}
}
