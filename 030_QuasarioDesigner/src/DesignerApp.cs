/*
 * Starts the designer. Main configures log4net, routes unhandled exceptions to the main form or to
 * a message box, and runs DesignerForm; on exit it stops SSDP and the emulated controller.
 * StartController launches the controller process with the handle of a hidden native window. It
 * then pumps messages until PortWindow receives the port and destroys its handle. The port is
 * passed back through the static m_controllerPort field.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Threading;

using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Quasario.Designer;
using Quasario.Client;

using log4net;

namespace Quasario.Designer
{
	internal class PortWindow : NativeWindow
	{
		public PortWindow() { }

		protected override void WndProc(ref Message m)
		{
			const int WM_USER = 0x0400;
			// The port arrives in LParam of WM_USER + 1; destroying the handle afterwards is what
			// ends the wait loop in StartController.
			if (m.Msg == WM_USER + 1)
			{
				DesignerApp.m_controllerPort = (int) m.LParam;
				DestroyHandle();
			}

			base.WndProc (ref m);
		}
	}

	public class DesignerApp
	{
		private static readonly ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		[ DllImport( "user32" ) ]
		public static extern int IsWindow( IntPtr hwnd );

		protected static DesignerForm m_mainForm = null;

		private static Process m_controllerProcess = null;
		private static PortWindow window;

		public static int m_controllerPort;

		static DesignerApp()
		{
			// activate divelements wizard class
			Divelements.WizardFramework.Wizard.ActivateProduct("WIZARD-LICENSE-KEY-PLACEHOLDER");
		}

		[STAThread]
		static void Main()
		{
			log4net.Config.XmlConfigurator.Configure();
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			m_mainForm = new DesignerForm();
			Application.Run(m_mainForm);
			SSDP.Stop();
			StopController();
		}

		protected static void Application_ThreadException( object sender, System.Threading.ThreadExceptionEventArgs e )
		{
			if (m_mainForm != null)
				m_mainForm.OnUnhandledException( e.Exception );
			else
			{
				MessageBox.Show( e.Exception.Message );
				Application.Exit();
			}
		}

		protected static void CurrentDomain_UnhandledException( object sender, UnhandledExceptionEventArgs e )
		{
			Exception ex = e.ExceptionObject as Exception;
			if (ex != null)
			{
				if (m_mainForm != null)
				{
					// Only terminating exceptions go to the main form; exceptions that leave the
					// process running are only logged.
					if (e.IsTerminating)
						m_mainForm.OnUnhandledException( ex );
					else 
						log.Error( "A thread terminated due to a non-fatal unhandled exception.", ex );
				}
				else
				{
					MessageBox.Show( ex.Message );
					Application.Exit();
				}
			}
			else
			{
				log.Fatal( "Composer caught an unhandled exception that didn't inherit from Exception.\nObject = " + e.ExceptionObject.ToString() );
				Application.Exit();
			}
		}

		public static int StartController()
		{
            try
            {
                // start the emulated controller - give it a port
                log.Info("Starting emulated controller.");

                // get parent window
                window = new PortWindow();
                CreateParams cp = new CreateParams();
                IntPtr noParent = new IntPtr( -1 );
                cp.Parent = System.IntPtr.Zero;

                // create hwnd
                window.CreateHandle(cp);
                string handle = window.Handle.ToString();
                // The window handle is passed to the child process as a decimal number in the
                // /EMULATE argument.
                ProcessStartInfo info = new ProcessStartInfo("Director.exe", String.Format("/EMULATE:{0}", handle));
                info.WorkingDirectory = Quasario.Client.FileManager.ControllerLocation;
                m_controllerProcess = Process.Start(info);

                // Waits with DoEvents so the window can receive the port message; IsWindow
                // returning 0 means the handle was destroyed, which means the port arrived. If the
                // process exits first, one more DoEvents pass picks up a port posted just before
                // exit; otherwise the handle is destroyed and startup fails.
                for (; ;)
                {
                    if (IsWindow(window.Handle) == 0)
                        break;
                    if (m_controllerProcess.HasExited)
                    {
                        Application.DoEvents();
                        if (IsWindow(window.Handle) == 0)
                            break;
                        window.DestroyHandle();
                        throw new InvalidOperationException("Emulated controller exited before reporting its port.");
                    }
                    Application.DoEvents();
                }
                return m_controllerPort;
            }
            catch (Exception ex)
            {
                log.Error("Unable to start emulated controller", ex);
                // Logged and rethrown, so callers still see the failure.
                throw;
            }
        }

		public static void StopController()
		{
			// stop the emulated controller
			if (m_controllerProcess != null)
			{
				// Kills the process only if it is still running; the field is cleared either way,
				// so a second call does nothing.
				if (!m_controllerProcess.HasExited)
				{
					log.Info("Stopping emulated controller.");
					m_controllerProcess.Kill();
				}

				m_controllerProcess = null;
			}
		}
	}
}
