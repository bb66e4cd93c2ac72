 /*
  * Sets up the ComposerHE main window on top of the shared designer form. The device tree is made
  * read-only, four view assemblies are loaded, and a File/Tools/Help menu bar is built. Each menu
  * item is then tied to a named command in m_commandManager, whose execute handler runs the
  * action; some commands also carry an update handler. The help file name, the startup form and
  * the About dialog are the product-specific overrides.
  */
 using System;
 using System.Windows.Forms;

 using Quasario.Designer;
 using Quasario.Designer.Controls;
 using Quasario.Client;

namespace Quasario.ComposerHE
{
	public class MainForm : DesignerForm
	{
		public MainForm() : base()
		{
			// This is set once, before the form is shown, and nothing in this class resets it.
			DeviceTree.AllReadOnly = true;
		}

		/// <summary>
		/// Returns a bare file name with no directory part.
		/// </summary>
		protected override string GetHelpFileName()
		{
			return "ComposerHE.chm";
		}

		/// <summary>
		/// Each call pairs an assembly file with the full name of the view type it contains, so
		/// renaming either side means updating both strings together.
		/// </summary>
		protected override void LoadViews()
		{
			LoadView("Designer.Monitoring.dll", "Quasario.Designer.Monitoring.MonitoringView" );
			LoadView("Designer.Media.dll", "Quasario.Designer.Media.MediaView" );
			LoadView("Designer.Agents.dll", "Quasario.Designer.Agents.AgentsView" );
			LoadView("Designer.Programming.dll","Quasario.Designer.Programming.ProgrammingView", 2 );
		}

		/// <summary>
		/// The order matters here. The menu items are created first, then one Command is registered
		/// per action, and then items are bound to commands by looking up those same names.
		/// </summary>
		protected override void BuildMenus()
		{
			//
			// Setup our menu hierarchy
			//
			//
			// &File
			//
			MenuItem	fileMenuItem				= new MenuItem( "&File");

			MenuItem	fileOpenMenuItem			= new MenuItem( "&Load Project...");
			fileOpenMenuItem.Shortcut				= Shortcut.CtrlO;

			MenuItem	fileConnectMenuItem			= new MenuItem( "&Connect to Director..." );
			MenuItem	fileDisconnectMenuItem		= new MenuItem( "&Disconnect from Director" );
			// Ctrl+S triggers Backup, which is registered below under the File.Save command name.
			MenuItem	fileSaveMenuItem			= new MenuItem( "&Backup" );
			fileSaveMenuItem.Shortcut				= Shortcut.CtrlS;
			MenuItem	fileSaveAsMenuItem			= new MenuItem( "Backup &As..." );
			MenuItem	fileRefreshMenuItem			= new MenuItem( "Refresh" );
			fileRefreshMenuItem.Shortcut			= Shortcut.F5;
			MenuItem	fileRefreshNavMenuItem		= new MenuItem( "Refresh Navigators" );
			fileRefreshNavMenuItem.Shortcut			= Shortcut.ShiftF5;

			MenuItem	fileExitMenuItem			= new MenuItem( "E&xit" );

			// A MenuItem captioned "-" is drawn as a separator. This splits the File menu into
			// five groups: load, Director connection, backup, refresh and exit.
			fileMenuItem.MenuItems.AddRange( new MenuItem[] {	fileOpenMenuItem, 
																new MenuItem( "-" ),
																fileConnectMenuItem, 
																fileDisconnectMenuItem,  
																new MenuItem( "-" ),
																fileSaveMenuItem, 
																fileSaveAsMenuItem, 
																new MenuItem( "-" ),   
																fileRefreshMenuItem, 
																fileRefreshNavMenuItem, 
																new MenuItem( "-" ),                                                              
																fileExitMenuItem} );
			//
			// &Tools
			//

			MenuItem	toolsMenuItem				= new MenuItem( "&Tools");
			//
			// &Help
			//

			MenuItem	helpMenuItem				= new MenuItem( "&Help");

			MenuItem	helpContentsMenuItem		= new MenuItem( "&Contents" );
			helpContentsMenuItem.Shortcut			= Shortcut.F1;
			MenuItem	helpIndexMenuItem			= new MenuItem( "&Index" );
			MenuItem	helpSearchMenuItem			= new MenuItem( "&Search" );
			// Application.ProductName is read from the entry assembly's product attribute, so this
			// caption follows whatever product the assembly declares.
			MenuItem	helpAboutMenuItem			= new MenuItem( String.Format( "&About {0}", Application.ProductName ) );

			helpMenuItem.MenuItems.AddRange( new MenuItem[] {	helpContentsMenuItem, 
																helpIndexMenuItem, 
																new MenuItem( "-" ),
																helpAboutMenuItem } );

			// Only these three top-level menus reach the menu bar, and Tools gets no child items
			// in this method.
			m_mainMenu.MenuItems.AddRange( new MenuItem[] {		fileMenuItem,
																toolsMenuItem,
																helpMenuItem } );


			//
			// Setup our commands and handlers
			//
			m_commandManager.Commands.Add( new Command( "File.Open", new Command.ExecuteHandler( OnFileOpen ), null ) );
			// Commands registered with a null update handler (Open, Connect, Exit and the four
			// Help commands) have no update logic. Disconnect, Save, SaveAs, Refresh and
			// RefreshNav each supply one.
			m_commandManager.Commands.Add( new Command( "File.Connect", new Command.ExecuteHandler( OnFileConnect ), null ) );
			m_commandManager.Commands.Add( new Command( "File.Disconnect", new Command.ExecuteHandler( OnFileDisconnect ), new Command.UpdateHandler( OnUpdateFileDisconnect ) ) );

			m_commandManager.Commands.Add( new Command( "File.Save", new Command.ExecuteHandler( OnFileSave ), new Command.UpdateHandler( OnUpdateFileSave ) ) );
			m_commandManager.Commands.Add( new Command( "File.SaveAs", new Command.ExecuteHandler( OnFileSaveAs ), new Command.UpdateHandler( OnUpdateFileSaveAs ) ) );
			m_commandManager.Commands.Add( new Command( "File.Refresh", new Command.ExecuteHandler( OnFileRefresh ), new Command.UpdateHandler( OnUpdateFileRefresh ) ) );
			m_commandManager.Commands.Add( new Command( "File.RefreshNav", new Command.ExecuteHandler( OnFileRefreshNav ), new Command.UpdateHandler( OnUpdateFileRefreshNav ) ) );
			m_commandManager.Commands.Add( new Command( "File.Exit", new Command.ExecuteHandler( OnFileExit ), null ) );

			m_commandManager.Commands.Add( new Command( "Help.Contents", new Command.ExecuteHandler( OnHelpContents ), null ) );
			m_commandManager.Commands.Add( new Command( "Help.Index", new Command.ExecuteHandler( OnHelpIndex ), null ) );
			m_commandManager.Commands.Add( new Command( "Help.Search", new Command.ExecuteHandler( OnHelpSearch ), null ) );
			m_commandManager.Commands.Add( new Command( "Help.About", new Command.ExecuteHandler( OnHelpAbout ), null ) );


			// Bind our menus
			m_commandManager.Commands[ "File.Open" ].CommandInstances.Add( new object[] { fileOpenMenuItem } );
			// Each binding adds the menu item, wrapped in an object array, to the command's
			// CommandInstances. The key strings must match the names used at registration exactly.
			m_commandManager.Commands[ "File.Connect" ].CommandInstances.Add( new object[] { fileConnectMenuItem } );
			m_commandManager.Commands[ "File.Disconnect" ].CommandInstances.Add( new object[] { fileDisconnectMenuItem } );
			m_commandManager.Commands[ "File.Save" ].CommandInstances.Add( new object[] { fileSaveMenuItem } );
			m_commandManager.Commands[ "File.SaveAs" ].CommandInstances.Add( new object[] { fileSaveAsMenuItem } );
			m_commandManager.Commands[ "File.Refresh" ].CommandInstances.Add( new object[] { fileRefreshMenuItem } );
			m_commandManager.Commands[ "File.RefreshNav" ].CommandInstances.Add( new object[] { fileRefreshNavMenuItem } );
			m_commandManager.Commands[ "File.Exit" ].CommandInstances.Add( new object[] { fileExitMenuItem } );

			m_commandManager.Commands[ "Help.Contents" ].CommandInstances.Add( new object[] { helpContentsMenuItem } );
			m_commandManager.Commands[ "Help.Index" ].CommandInstances.Add( new object[] { helpIndexMenuItem } );
			m_commandManager.Commands[ "Help.Search" ].CommandInstances.Add( new object[] { helpSearchMenuItem } );
			m_commandManager.Commands[ "Help.About" ].CommandInstances.Add( new object[] { helpAboutMenuItem } );
		}

		/// <summary>
		/// Returns the HE startup form, which hides the virtual button and positions the local and
		/// remote buttons over its own background image.
		/// </summary>
		protected override StartupForm GetStartupForm()
		{
			return new StartupFormHE();
		}

		protected override void OnHelpAbout( Command cmd )
		{
			AboutForm dlg = new AboutForm ();

			// The publisher and support details are fixed in this string, with \n separating the
			// lines.
			dlg.SupportText = "Publisher: Quasario \n" +
								"Publisher information: http://www.quasario.com \n" +
								"Support information: Please contact your Quasario dealer for support\n";
			dlg.ShowDialog( this );
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly once the modal call returns.
			dlg.Dispose();
		}
	}
}
