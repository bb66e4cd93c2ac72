/*
 * Offers two buttons, Up and Down, that turn one of the driver's first two conditionals into a
 * code item whose type is fixed at construction. A click picks the conditional and builds its text
 * by prefixing While or If. It then raises CodeItemChanged with that type, the text and the
 * conditional's data.
 */
namespace blind
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Quasario.Common;
	using Quasario.Common.Driver;
	using Quasario.Designer;
	using Quasario.Designer.Interfaces;

	public class ConditionalsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
	{
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		private readonly Driver m_driver;
		private System.Windows.Forms.PictureBox pictureDown;
		private Quasario.Common.Driver.C4Button buttonDown;
		private System.Windows.Forms.Label lblDown;
		private System.Windows.Forms.PictureBox pictureUp;
		private Quasario.Common.Driver.C4Button buttonUp;
		private System.Windows.Forms.Label lblUp;
		private System.Windows.Forms.Label lblBlind;
		/// <summary>
		/// Chosen by the caller. It picks the text prefix in Prepend and is passed as the item type
		/// in every event raised.
		/// </summary>
		private readonly CodeItemType m_type;

		public event CodeItemChangedEventHandler CodeItemChanged;

		public ConditionalsControl(Driver driver, CodeItemType type)
		{
			InitializeComponent();
			m_driver=driver;
			m_type=type;
		}

		/// <summary>
		/// Calls this.CodeItemChanged event if it has subscribers (in in proper format)
		/// </summary>
		private void Send(DriverConditional conditional, string text)
		{
			// Nothing is raised for a null conditional or when no handler is attached.
			if (conditional!=null && this.CodeItemChanged != null)
				CodeItemChanged(m_type, text, conditional.Data);
		}

		/// <summary>
		/// Prepends the proper text in front of a Conditional (depending on type (if v while))
		/// </summary>
		private string Prepend(DriverConditional conditional)
		{
			// Any type other than While gets the If prefix. For example, a conditional described
			// as Up becomes "While Up" for a While control and "If Up" for any other type.
			if (m_type==CodeItemType.While)
				return "While " + conditional.RawDescription;

			return "If " + conditional.RawDescription;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConditionalsControl));
			this.pictureDown = new System.Windows.Forms.PictureBox();
			this.buttonDown = new Quasario.Common.Driver.C4Button();
			this.lblDown = new System.Windows.Forms.Label();
			this.pictureUp = new System.Windows.Forms.PictureBox();
			this.buttonUp = new Quasario.Common.Driver.C4Button();
			this.lblUp = new System.Windows.Forms.Label();
			this.lblBlind = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureDown
			// 
			this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
			this.pictureDown.Location = new System.Drawing.Point(256, 8);
			this.pictureDown.Name = "pictureDown";
			this.pictureDown.Size = new System.Drawing.Size(32, 32);
			this.pictureDown.TabIndex = 98;
			this.pictureDown.TabStop = false;
			// 
			// buttonDown
			// 
			this.buttonDown.BackColor = System.Drawing.Color.Transparent;
			this.buttonDown.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonDown.Depress = ((System.Drawing.Image)(resources.GetObject("buttonDown.Depress")));
			this.buttonDown.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonDown.Disabled")));
			this.buttonDown.Hover = ((System.Drawing.Image)(resources.GetObject("buttonDown.Hover")));
			this.buttonDown.Location = new System.Drawing.Point(224, 11);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Normal = ((System.Drawing.Image)(resources.GetObject("buttonDown.Normal")));
			this.buttonDown.Selected = ((System.Drawing.Image)(resources.GetObject("buttonDown.Selected")));
			this.buttonDown.Size = new System.Drawing.Size(24, 24);
			this.buttonDown.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonDown.Style = Quasario.Common.Driver.C4Style.OnOffAlpha;
			this.buttonDown.TabIndex = 97;
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// lblDown
			// 
			this.lblDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDown.Location = new System.Drawing.Point(192, 16);
			this.lblDown.Name = "lblDown";
			this.lblDown.Size = new System.Drawing.Size(32, 16);
			this.lblDown.TabIndex = 96;
			this.lblDown.Text = "Down";
			// 
			// pictureUp
			// 
			this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
			this.pictureUp.Location = new System.Drawing.Point(128, 8);
			this.pictureUp.Name = "pictureUp";
			this.pictureUp.Size = new System.Drawing.Size(32, 32);
			this.pictureUp.TabIndex = 95;
			this.pictureUp.TabStop = false;
			// 
			// buttonUp
			// 
			this.buttonUp.BackColor = System.Drawing.Color.Transparent;
			this.buttonUp.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonUp.Depress = ((System.Drawing.Image)(resources.GetObject("buttonUp.Depress")));
			this.buttonUp.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonUp.Disabled")));
			this.buttonUp.Hover = ((System.Drawing.Image)(resources.GetObject("buttonUp.Hover")));
			this.buttonUp.Location = new System.Drawing.Point(95, 11);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Normal = ((System.Drawing.Image)(resources.GetObject("buttonUp.Normal")));
			this.buttonUp.Selected = ((System.Drawing.Image)(resources.GetObject("buttonUp.Selected")));
			this.buttonUp.Size = new System.Drawing.Size(24, 24);
			this.buttonUp.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonUp.Style = Quasario.Common.Driver.C4Style.OnOffAlpha;
			this.buttonUp.TabIndex = 94;
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// lblUp
			// 
			this.lblUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUp.Location = new System.Drawing.Point(72, 16);
			this.lblUp.Name = "lblUp";
			this.lblUp.Size = new System.Drawing.Size(24, 16);
			this.lblUp.TabIndex = 93;
			this.lblUp.Text = "Up";
			// 
			// lblBlind
			// 
			this.lblBlind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBlind.Location = new System.Drawing.Point(8, 16);
			this.lblBlind.Name = "lblBlind";
			this.lblBlind.Size = new System.Drawing.Size(48, 16);
			this.lblBlind.TabIndex = 92;
			this.lblBlind.Text = "Blind is:";
			// 
			// ConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.pictureDown,
			this.buttonDown,
			this.lblDown,
			this.pictureUp,
			this.buttonUp,
			this.lblUp,
			this.lblBlind});
			this.Name = "ConditionalsControl";
			this.Size = new System.Drawing.Size(312, 64);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			// Index 0 is taken as the Up conditional and index 1, below, as Down, matching the
			// captions beside the buttons.
			DriverConditional conditional=m_driver.Conditionals[0];
			string text=Prepend(conditional);
			Send(conditional, text);
		}
		#region Event Handlers

		private void buttonDown_Click(object sender, System.EventArgs e)
		{
			DriverConditional conditional=m_driver.Conditionals[1];
			string text=Prepend(conditional);
			Send(conditional, text);
		}
		#endregion
	}
}
