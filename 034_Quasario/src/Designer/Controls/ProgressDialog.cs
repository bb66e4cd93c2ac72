/*
 * A modal wait dialog whose message, bar style and Cancel visibility the caller sets, and whose
 * progress, completion and abort can be driven from a worker thread. ShowProgress, Complete and
 * Abort each re-post themselves to the UI thread with BeginInvoke when called from another thread,
 * then do their work there. Complete, Abort and the Cancel button each set a DialogResult, close
 * and dispose the form, so ShowDialog returns OK, Abort or Cancel respectively. The form cannot be
 * shown again afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	public class ProgressDialog : System.Windows.Forms.Form
	{
		private delegate void ShowProgressDelegate(int n);
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.ProgressBar m_progress;
		private System.Windows.Forms.Button m_cancel;
	
		public ProgressDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Message label
		/// </summary>
		public string LabelText
		{
			get { return m_label.Text; }

			set { m_label.Text = value; }
		}

		/// <summary>
		/// Whether is bar is blocks or a progress indicator.
		/// </summary>
		public ProgressBarStyle Style
		{
			get { return m_progress.Style; }
			
			set { m_progress.Style = value; }

		}
	
		/// <summary>
		/// Whether the user can cancel whatever it is we're doing.
		/// </summary>
		public bool AllowCancel
		{
			get { return m_cancel.Visible; }

			set { m_cancel.Visible = value; }
		}

		private void m_cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
			Dispose();
		}

		public void ShowProgress(int n)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke returns at once, so the worker never waits for the bar to repaint.
				this.BeginInvoke(new ShowProgressDelegate(this.ShowProgress), n);
				return;
			}

			// ProgressBar.Value throws when n is outside Minimum..Maximum, which stay at their
			// default of 0 to 100 here.
			m_progress.Value = n;
		}

		public void Complete()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(this.Complete));
				return;
			}
			// The result is set before Close so the ShowDialog call that is waiting returns OK,
			// not the Cancel that the button's DialogResult would give.
			this.DialogResult = DialogResult.OK;
			Close();
			Dispose();
		}
	
		public void Abort()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(this.Abort));
				return;
			}
			this.DialogResult = DialogResult.Abort;
			Close();
			Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.m_label = new System.Windows.Forms.Label();
			this.m_progress = new System.Windows.Forms.ProgressBar();
			this.m_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.Location = new System.Drawing.Point(12, 9);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(345, 31);
			this.m_label.TabIndex = 0;
			this.m_label.Text = "Please wait...";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_progress
			// 
			this.m_progress.Location = new System.Drawing.Point(15, 43);
			this.m_progress.Name = "m_progress";
			this.m_progress.Size = new System.Drawing.Size(342, 23);
			this.m_progress.TabIndex = 1;
			// 
			// m_cancel
			// 
			this.m_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Location = new System.Drawing.Point(282, 72);
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.Size = new System.Drawing.Size(75, 23);
			this.m_cancel.TabIndex = 2;
			this.m_cancel.Text = "Cancel";
			this.m_cancel.UseVisualStyleBackColor = true;
			this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
			// 
			// ProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(369, 107);
			this.ControlBox = false;
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.m_label);
			this.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Please wait...";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
