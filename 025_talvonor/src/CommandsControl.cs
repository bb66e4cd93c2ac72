/*
 * Shows a driver's three relay commands as radio buttons and reports the one clicked to whoever
 * listens on CodeItemChanged. The constructor builds the form, then swaps two designer images for
 * the driver's state images. On load, each button label becomes the matching command's description
 * with the driver name filled in. A click hands the matching command to Send, which raises the
 * event with its raw description and data.
 */
#region usings
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
#endregion

namespace talvonor
{
	/// <summary>
	/// Control for relay driver commands.
	/// </summary>
	public class CommandsControl : UserControl, ICodeItemControl
	{
	    /// <summary>
	    /// Indexes must line up: Commands[0], [1] and [2] back the open, close and toggle buttons,
	    /// and States[1] and [2] supply the two pictures.
	    /// </summary>
	    private readonly Driver m_driver;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioOpen;
		private System.Windows.Forms.RadioButton radioClose;
		private System.Windows.Forms.RadioButton radioToggle;
		private System.Windows.Forms.PictureBox pictureOpen;
		private System.Windows.Forms.PictureBox pictureClose;

		public CommandsControl(Driver driver)
		{
			// required for windows forms
			InitializeComponent();

			m_driver = driver;

			// each image isn't copied, but can be added multiple times
			pictureOpen.Image = m_driver.States[1].LargeImage;
			// This runs after InitializeComponent, so these images replace the ones it loaded from
			// resources.
			pictureClose.Image = m_driver.States[2].LargeImage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    var resources = new System.Resources.ResourceManager(typeof(CommandsControl));
            this.radioOpen = new System.Windows.Forms.RadioButton();
            this.radioClose = new System.Windows.Forms.RadioButton();
            this.pictureOpen = new System.Windows.Forms.PictureBox();
            this.pictureClose = new System.Windows.Forms.PictureBox();
            this.radioToggle = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioOpen
            // 
            this.radioOpen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioOpen.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioOpen.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioOpen.Location = new System.Drawing.Point(48, 8);
            this.radioOpen.Name = "radioOpen";
            this.radioOpen.Size = new System.Drawing.Size(208, 32);
            this.radioOpen.TabIndex = 0;
            this.radioOpen.Text = "Open";
            this.radioOpen.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioOpen.Click += new System.EventHandler(this.radioOpen_Click);
            // 
            // radioClose
            // 
            this.radioClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioClose.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioClose.Image = ((System.Drawing.Image)(resources.GetObject("radioClose.Image")));
            this.radioClose.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioClose.Location = new System.Drawing.Point(48, 48);
            this.radioClose.Name = "radioClose";
            this.radioClose.Size = new System.Drawing.Size(208, 32);
            this.radioClose.TabIndex = 1;
            this.radioClose.Text = "Closed";
            this.radioClose.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioClose.Click += new System.EventHandler(this.radioClose_Click);
            // 
            // pictureOpen
            // 
            this.pictureOpen.Image = ((System.Drawing.Image)(resources.GetObject("pictureOpen.Image")));
            this.pictureOpen.Location = new System.Drawing.Point(8, 8);
            this.pictureOpen.Name = "pictureOpen";
            this.pictureOpen.Size = new System.Drawing.Size(32, 32);
            this.pictureOpen.TabIndex = 2;
            this.pictureOpen.TabStop = false;
            // 
            // pictureClose
            // 
            this.pictureClose.Image = ((System.Drawing.Image)(resources.GetObject("pictureClose.Image")));
            this.pictureClose.Location = new System.Drawing.Point(8, 48);
            this.pictureClose.Name = "pictureClose";
            this.pictureClose.Size = new System.Drawing.Size(32, 32);
            this.pictureClose.TabIndex = 3;
            this.pictureClose.TabStop = false;
            // 
            // radioToggle
            // 
            this.radioToggle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioToggle.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioToggle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioToggle.Image = ((System.Drawing.Image)(resources.GetObject("radioToggle.Image")));
            this.radioToggle.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.radioToggle.Location = new System.Drawing.Point(48, 88);
            this.radioToggle.Name = "radioToggle";
            this.radioToggle.Size = new System.Drawing.Size(208, 32);
            this.radioToggle.TabIndex = 4;
            this.radioToggle.Text = "Toggle";
            this.radioToggle.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioToggle.Click += new System.EventHandler(this.radioToggle_Click);
            // 
            // CommandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.radioToggle);
            this.Controls.Add(this.pictureClose);
            this.Controls.Add(this.pictureOpen);
            this.Controls.Add(this.radioClose);
            this.Controls.Add(this.radioOpen);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(312, 216);
            this.Load += new System.EventHandler(this.CommandsControl_Load);
            this.ResumeLayout(false);
        }
		#endregion

		#region ICodeItemControl Members

		/// <summary>
		/// Notification type to the outside world of driver changes.
		/// </summary>
		public event CodeItemChangedEventHandler CodeItemChanged;

		#endregion

		#region Private Methods

		/// <summary>
		/// Send a command to the outside world.
		/// </summary>
		/// <param name="command">command to send</param>
		private void Send(DriverCommand command)
		{
			// With no subscriber the click is dropped; the check avoids invoking a null delegate.
			if (CodeItemChanged != null)
				CodeItemChanged(CodeItemType.Command, command.RawDescription, command.Data);
		}

		#endregion

		#region Control Event Handling

		private void radioOpen_Click(object sender, EventArgs e)
		{
			Send(m_driver.Commands[0]);
		}

		private void radioClose_Click(object sender, EventArgs e)
		{
			Send(m_driver.Commands[1]);
		}

	    private void radioToggle_Click(object sender, EventArgs e)
	    {
            Send(m_driver.Commands[2]);
	    }

		private void CommandsControl_Load(object sender, System.EventArgs e)
		{
			// update command descriptions with the correct driver name
			string desc = m_driver.Commands[1].RawDescription;
			// Replace is case-sensitive and hits every occurrence, so "Open NAME" with driver name
			// "R1" becomes "Open R1"; a description without NAME is kept unchanged.
			desc = desc.Replace("NAME", m_driver.Name);
			radioClose.Text = desc;

			desc = m_driver.Commands[0].RawDescription;
			desc = desc.Replace("NAME", m_driver.Name);
			radioOpen.Text = desc;

		    desc = m_driver.Commands[2].RawDescription;
		    desc = desc.Replace("NAME", m_driver.Name);
		    radioToggle.Text = desc;
        }
		#endregion
	}
}
