/*
 * Shows a progress dialog while C4System.Instance saves or loads a project file. The constructor
 * subscribes to the save or load progress event that matches the form type, and Dispose removes
 * that same subscription. Once the form has loaded, the work runs on a thread-pool thread.
 * Progress updates and the final close are marshalled back to the UI thread with BeginInvoke, so
 * the dialog closes itself as soon as SaveSystem or LoadSystem returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Quasario.Client;

namespace Quasario.Designer
{
	public class BackupRestoreForm : System.Windows.Forms.Form
	{
		private Label m_stepLabel;
		private Label m_textLabel;
		private ProgressBar m_progress;

		private System.ComponentModel.Container components = null;

		public enum FormType
		{
			Backup = 0,
			Restore
		}

		private FormType m_type;
		private string m_filename;
		private bool m_forceAllOptions;

		/// <summary>
		/// Chains to the two-argument constructor first, so the fields and event subscription are
		/// set up before forceAllOptions is stored; with the shorter constructor it stays false.
		/// </summary>
		public BackupRestoreForm(FormType type, string filename, bool forceAllOptions)
			: this(type, filename )
		{
			m_forceAllOptions = forceAllOptions;
		}

		public BackupRestoreForm(FormType type, string filename)
		{

			InitializeComponent();

			m_type = type;
			m_filename = filename;

			if (type == FormType.Backup)
			{
				this.Text = "Backing Up Project";
				C4System.Instance.SaveProjectProgressChanged +=new BackupAndRestoreProgressChangedEventHandler(OnProgressChanged);
			}
			else
			{
				this.Text = "Loading Project";
				C4System.Instance.LoadProjectProgressChanged +=new BackupAndRestoreProgressChangedEventHandler(OnProgressChanged);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_type == FormType.Backup)
				{
					C4System.Instance.SaveProjectProgressChanged -= new BackupAndRestoreProgressChangedEventHandler(OnProgressChanged);
				}
				else
				{
					C4System.Instance.LoadProjectProgressChanged -= new BackupAndRestoreProgressChangedEventHandler(OnProgressChanged);
				}

				if(components != null)
				{
					components.Dispose();
				}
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
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_stepLabel = new System.Windows.Forms.Label();
			this.m_textLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_progress
			// 
			this.m_progress.Location = new System.Drawing.Point(16, 56);
			this.m_progress.Name = "m_progress";
			this.m_progress.Size = new System.Drawing.Size(376, 16);
			this.m_progress.TabIndex = 0;
			// 
			// m_stepLabel
			// 
			this.m_stepLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_stepLabel.Location = new System.Drawing.Point(16, 8);
			this.m_stepLabel.Name = "m_stepLabel";
			this.m_stepLabel.Size = new System.Drawing.Size(376, 23);
			this.m_stepLabel.TabIndex = 1;
			this.m_stepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_textLabel
			// 
			this.m_textLabel.Location = new System.Drawing.Point(16, 32);
			this.m_textLabel.Name = "m_textLabel";
			this.m_textLabel.Size = new System.Drawing.Size(376, 23);
			this.m_textLabel.TabIndex = 2;
			this.m_textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BackupRestoreForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 88);
			this.ControlBox = false;
			this.Controls.Add(this.m_textLabel);
			this.Controls.Add(this.m_stepLabel);
			this.Controls.Add(this.m_progress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackupRestoreForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Backing up Project";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);


		}
		#endregion

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Queued from Load rather than the constructor, so the window already has a handle
			// when the worker calls BeginInvoke.
			ThreadPool.QueueUserWorkItem(new WaitCallback(DoBackupRestore));
		}

		// This is done with a new thread so when the backup finishes, we can close our window.
		private void DoBackupRestore(object state)
		{
			if (m_type == FormType.Backup)
			{
                C4System.Instance.SaveSystem(m_filename, m_forceAllOptions);
            }
			else
			{
				C4System.Instance.LoadSystem(m_filename);
			}
			
			Exit();
		}

		private void Exit()
		{
			// Called on the worker thread after the save or load; it re-posts itself to the UI
			// thread, where Close runs.
			if (InvokeRequired == true)
			{
				BeginInvoke(new MethodInvoker(Exit));
			}
			else
			{
				this.Close();
			}
		}

		private void OnProgressChanged(string text, int stepCurrent, int stepTotal, int progressCurrent, int progressTotal)
		{
			if (InvokeRequired == true)
			{
				BeginInvoke(new BackupAndRestoreProgressChangedEventHandler(OnProgressChanged),
					new object[]{text, stepCurrent, stepTotal, progressCurrent, progressTotal}
					);
			}
			else
			{
				m_stepLabel.Text = String.Format("Step {0} of {1}", stepCurrent, stepTotal);
				m_textLabel.Text = text;
				m_progress.Maximum = progressTotal;
				m_progress.Minimum = 0;
				// Values above progressTotal are clamped, because setting ProgressBar.Value beyond
				// Maximum throws; with total 10 and current 12 the bar shows full.
				if (progressCurrent <= m_progress.Maximum)
				{
					m_progress.Value = progressCurrent;	
				}
				else
				{
					m_progress.Value = m_progress.Maximum;
				}
			}
		}

	}
}
