/*
 * A user control that lists an agent's screens in a sorted drop-down and shows up to six buttons
 * of the chosen screen, each row with a Press and a Release radio. Loading subscribes to the
 * agent's screen events and queues a rebuild, and each add, edit or remove event is moved onto the
 * UI thread before rebuilding the list. Choosing a screen fills the rows and stores each button in
 * its radios' Tag. A checked, enabled radio reports the screen, the button and press or release
 * through SelectedButtonChanged, which subclasses override. Dispose removes the handlers added on
 * load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Quasario;
using Quasario.Common;

namespace selnevex_custombuttons
{
	/// <summary>
	/// Summary description for CodeItemControl.
	/// </summary>
	/// 
	public class CodeItemControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Holds Screen objects directly; with Sorted set, the list is ordered by each item's
		/// display text.
		/// </summary>
		private System.Windows.Forms.ComboBox m_screenCombo;
		private System.Windows.Forms.Label m_button1Label;
		private System.Windows.Forms.Label m_button2Label;
		private System.Windows.Forms.Label m_button3Label;
		private System.Windows.Forms.Label m_button4Label;
		private System.Windows.Forms.Label m_button5Label;
		private System.Windows.Forms.Label m_button6Label;
		/// <summary>
		/// All twelve radios share this control as their parent, so they form one group: checking
		/// any radio in any row unchecks the other eleven.
		/// </summary>
		private System.Windows.Forms.RadioButton m_press1Radio;
		private System.Windows.Forms.RadioButton m_release1Radio;
		private System.Windows.Forms.RadioButton m_release2Radio;
		private System.Windows.Forms.RadioButton m_press2Radio;
		private System.Windows.Forms.RadioButton m_release3Radio;
		private System.Windows.Forms.RadioButton m_press3Radio;
		private System.Windows.Forms.RadioButton m_release4Radio;
		private System.Windows.Forms.RadioButton m_press4Radio;
		private System.Windows.Forms.RadioButton m_release5Radio;
		private System.Windows.Forms.RadioButton m_press5Radio;
		private System.Windows.Forms.RadioButton m_release6Radio;
		private System.Windows.Forms.RadioButton m_press6Radio;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Supplies the screen list and the add, edit and remove events. It is protected, so
		/// subclasses can use it too.
		/// </summary>
		protected Agent m_agent;

		public CodeItemControl( Agent agent )
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			m_agent = agent;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// A new delegate built from the same target and method compares equal, so this
				// removes the handler that OnLoad added.
				m_agent.ScreenAdded -= new ScreenAddedEventHandler( OnScreenAdded );
				m_agent.ScreenEdited -= new ScreenEditedEventHandler( OnScreenEdited );
				m_agent.ScreenRemoved -= new ScreenRemovedEventHandler( OnScreenRemoved );

				if (components != null)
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
			this.label1 = new System.Windows.Forms.Label();
			this.m_screenCombo = new System.Windows.Forms.ComboBox();
			this.m_button1Label = new System.Windows.Forms.Label();
			this.m_press1Radio = new System.Windows.Forms.RadioButton();
			this.m_release1Radio = new System.Windows.Forms.RadioButton();
			this.m_release2Radio = new System.Windows.Forms.RadioButton();
			this.m_press2Radio = new System.Windows.Forms.RadioButton();
			this.m_button2Label = new System.Windows.Forms.Label();
			this.m_release3Radio = new System.Windows.Forms.RadioButton();
			this.m_press3Radio = new System.Windows.Forms.RadioButton();
			this.m_button3Label = new System.Windows.Forms.Label();
			this.m_release4Radio = new System.Windows.Forms.RadioButton();
			this.m_press4Radio = new System.Windows.Forms.RadioButton();
			this.m_button4Label = new System.Windows.Forms.Label();
			this.m_release5Radio = new System.Windows.Forms.RadioButton();
			this.m_press5Radio = new System.Windows.Forms.RadioButton();
			this.m_button5Label = new System.Windows.Forms.Label();
			this.m_release6Radio = new System.Windows.Forms.RadioButton();
			this.m_press6Radio = new System.Windows.Forms.RadioButton();
			this.m_button6Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Screen:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_screenCombo
			// 
			this.m_screenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_screenCombo.Location = new System.Drawing.Point(8, 32);
			this.m_screenCombo.Sorted = true;
			this.m_screenCombo.MaxDropDownItems = 50;
			this.m_screenCombo.Name = "m_screenCombo";
			this.m_screenCombo.Size = new System.Drawing.Size(216, 21);
			this.m_screenCombo.TabIndex = 1;
			this.m_screenCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedScreenChanged);
			// 
			// m_button1Label
			// 
			this.m_button1Label.Location = new System.Drawing.Point(8, 64);
			this.m_button1Label.Name = "m_button1Label";
			this.m_button1Label.Size = new System.Drawing.Size(80, 24);
			this.m_button1Label.TabIndex = 2;
			this.m_button1Label.Text = "Button 1";
			this.m_button1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_press1Radio
			// 
			this.m_press1Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_press1Radio.Location = new System.Drawing.Point(96, 64);
			this.m_press1Radio.Name = "m_press1Radio";
			this.m_press1Radio.Size = new System.Drawing.Size(54, 24);
			this.m_press1Radio.TabIndex = 3;
			this.m_press1Radio.Text = "Press";
			this.m_press1Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_release1Radio
			// 
			this.m_release1Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_release1Radio.Location = new System.Drawing.Point(154, 64);
			this.m_release1Radio.Name = "m_release1Radio";
			this.m_release1Radio.Size = new System.Drawing.Size(70, 24);
			this.m_release1Radio.TabIndex = 4;
			this.m_release1Radio.Text = "Release";
			this.m_release1Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_release2Radio
			// 
			this.m_release2Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_release2Radio.Location = new System.Drawing.Point(154, 96);
			this.m_release2Radio.Name = "m_release2Radio";
			this.m_release2Radio.Size = new System.Drawing.Size(70, 24);
			this.m_release2Radio.TabIndex = 7;
			this.m_release2Radio.Text = "Release";
			this.m_release2Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_press2Radio
			// 
			this.m_press2Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_press2Radio.Location = new System.Drawing.Point(96, 96);
			this.m_press2Radio.Name = "m_press2Radio";
			this.m_press2Radio.Size = new System.Drawing.Size(54, 24);
			this.m_press2Radio.TabIndex = 6;
			this.m_press2Radio.Text = "Press";
			this.m_press2Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_button2Label
			// 
			this.m_button2Label.Location = new System.Drawing.Point(8, 96);
			this.m_button2Label.Name = "m_button2Label";
			this.m_button2Label.Size = new System.Drawing.Size(80, 24);
			this.m_button2Label.TabIndex = 5;
			this.m_button2Label.Text = "Button 2";
			this.m_button2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_release3Radio
			// 
			this.m_release3Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_release3Radio.Location = new System.Drawing.Point(154, 128);
			this.m_release3Radio.Name = "m_release3Radio";
			this.m_release3Radio.Size = new System.Drawing.Size(70, 24);
			this.m_release3Radio.TabIndex = 10;
			this.m_release3Radio.Text = "Release";
			this.m_release3Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_press3Radio
			// 
			this.m_press3Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_press3Radio.Location = new System.Drawing.Point(96, 128);
			this.m_press3Radio.Name = "m_press3Radio";
			this.m_press3Radio.Size = new System.Drawing.Size(54, 24);
			this.m_press3Radio.TabIndex = 9;
			this.m_press3Radio.Text = "Press";
			this.m_press3Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_button3Label
			// 
			this.m_button3Label.Location = new System.Drawing.Point(8, 128);
			this.m_button3Label.Name = "m_button3Label";
			this.m_button3Label.Size = new System.Drawing.Size(80, 24);
			this.m_button3Label.TabIndex = 8;
			this.m_button3Label.Text = "Button 3";
			this.m_button3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_release4Radio
			// 
			this.m_release4Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_release4Radio.Location = new System.Drawing.Point(153, 160);
			this.m_release4Radio.Name = "m_release4Radio";
			this.m_release4Radio.Size = new System.Drawing.Size(71, 24);
			this.m_release4Radio.TabIndex = 13;
			this.m_release4Radio.Text = "Release";
			this.m_release4Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_press4Radio
			// 
			this.m_press4Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_press4Radio.Location = new System.Drawing.Point(96, 160);
			this.m_press4Radio.Name = "m_press4Radio";
			this.m_press4Radio.Size = new System.Drawing.Size(55, 24);
			this.m_press4Radio.TabIndex = 12;
			this.m_press4Radio.Text = "Press";
			this.m_press4Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_button4Label
			// 
			this.m_button4Label.Location = new System.Drawing.Point(7, 160);
			this.m_button4Label.Name = "m_button4Label";
			this.m_button4Label.Size = new System.Drawing.Size(81, 24);
			this.m_button4Label.TabIndex = 11;
			this.m_button4Label.Text = "Button 4";
			this.m_button4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_release5Radio
			// 
			this.m_release5Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_release5Radio.Location = new System.Drawing.Point(154, 192);
			this.m_release5Radio.Name = "m_release5Radio";
			this.m_release5Radio.Size = new System.Drawing.Size(70, 24);
			this.m_release5Radio.TabIndex = 16;
			this.m_release5Radio.Text = "Release";
			this.m_release5Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_press5Radio
			// 
			this.m_press5Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_press5Radio.Location = new System.Drawing.Point(96, 192);
			this.m_press5Radio.Name = "m_press5Radio";
			this.m_press5Radio.Size = new System.Drawing.Size(54, 24);
			this.m_press5Radio.TabIndex = 15;
			this.m_press5Radio.Text = "Press";
			this.m_press5Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_button5Label
			// 
			this.m_button5Label.Location = new System.Drawing.Point(8, 192);
			this.m_button5Label.Name = "m_button5Label";
			this.m_button5Label.Size = new System.Drawing.Size(80, 24);
			this.m_button5Label.TabIndex = 14;
			this.m_button5Label.Text = "Button 5";
			this.m_button5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_release6Radio
			// 
			this.m_release6Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_release6Radio.Location = new System.Drawing.Point(154, 224);
			this.m_release6Radio.Name = "m_release6Radio";
			this.m_release6Radio.Size = new System.Drawing.Size(70, 24);
			this.m_release6Radio.TabIndex = 19;
			this.m_release6Radio.Text = "Release";
			this.m_release6Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_press6Radio
			// 
			this.m_press6Radio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_press6Radio.Location = new System.Drawing.Point(96, 224);
			this.m_press6Radio.Name = "m_press6Radio";
			this.m_press6Radio.Size = new System.Drawing.Size(54, 24);
			this.m_press6Radio.TabIndex = 18;
			this.m_press6Radio.Text = "Press";
			this.m_press6Radio.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_button6Label
			// 
			this.m_button6Label.Location = new System.Drawing.Point(8, 224);
			this.m_button6Label.Name = "m_button6Label";
			this.m_button6Label.Size = new System.Drawing.Size(80, 24);
			this.m_button6Label.TabIndex = 17;
			this.m_button6Label.Text = "Button 6";
			this.m_button6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CodeItemControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_release6Radio);
			this.Controls.Add(this.m_press6Radio);
			this.Controls.Add(this.m_button6Label);
			this.Controls.Add(this.m_release5Radio);
			this.Controls.Add(this.m_press5Radio);
			this.Controls.Add(this.m_button5Label);
			this.Controls.Add(this.m_release4Radio);
			this.Controls.Add(this.m_press4Radio);
			this.Controls.Add(this.m_button4Label);
			this.Controls.Add(this.m_release3Radio);
			this.Controls.Add(this.m_press3Radio);
			this.Controls.Add(this.m_button3Label);
			this.Controls.Add(this.m_release2Radio);
			this.Controls.Add(this.m_press2Radio);
			this.Controls.Add(this.m_button2Label);
			this.Controls.Add(this.m_release1Radio);
			this.Controls.Add(this.m_press1Radio);
			this.Controls.Add(this.m_button1Label);
			this.Controls.Add(this.m_screenCombo);
			this.Controls.Add(this.label1);
			this.Name = "CodeItemControl";
			this.Size = new System.Drawing.Size(232, 256);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad( object sender, System.EventArgs e )
		{
			m_agent.ScreenAdded += new ScreenAddedEventHandler( OnScreenAdded );
			m_agent.ScreenEdited += new ScreenEditedEventHandler( OnScreenEdited );
			m_agent.ScreenRemoved += new ScreenRemovedEventHandler( OnScreenRemoved );

			// Posting rather than calling runs Rebuild on the UI thread after the Load handler has
			// returned.
			BeginInvoke( new MethodInvoker( Rebuild ) );
		}

		private void OnScreenAdded( Screen screen )
		{
			// Agent events may arrive on another thread. The handler re-posts itself with the same
			// arguments to the control's thread and returns at once.
			if( InvokeRequired )
			{
				BeginInvoke( new ScreenAddedEventHandler( OnScreenAdded ), new object[] { screen } );
				return;
			}

			Rebuild();
		}

		private void OnScreenEdited( Screen screen )
		{
			if( InvokeRequired )
			{
				BeginInvoke( new ScreenEditedEventHandler( OnScreenEdited ), new object[] { screen } );
				return;
			}

			Rebuild();
		}

		private void OnScreenRemoved( int roomID, int screenID )
		{
			if( InvokeRequired )
			{
				BeginInvoke( new ScreenRemovedEventHandler( OnScreenRemoved ), new object[] { roomID, screenID } );
				return;
			}

			Rebuild();
		}

		private void Rebuild()
		{
			// Paints any pending invalidation before the wait cursor and the list rebuild.
			Update();

			Cursor.Current = Cursors.WaitCursor;

			m_screenCombo.Items.Clear();

			// Keys are room ids, and each value is expected to be an ArrayList of Screen; any
			// other value type is skipped.
			SortedList screenMap = m_agent.GetAllScreens();
			foreach( int roomID in screenMap.Keys )
			{
				ArrayList screens = screenMap[ roomID ] as ArrayList;
				if( screens == null )
					continue;
			
				foreach( Screen screen in screens )
				{
					// A screen with RoomID 0 is kept only under key 0. For example, a RoomID 0
					// screen listed under key 5 is dropped, while a RoomID 3 screen under key 5 is
					// kept.
					if( screen.RoomID != 0 || roomID == 0 )
						m_screenCombo.Items.Add( screen );
				}
			}

			// The cleared combo has no selection, so all six rows are blanked and disabled.
			LoadScreen( null );

			Cursor.Current = Cursors.Default;
		}

		private void LoadScreen( Screen screen )
		{
			if( screen != null )
			{
				// Rows map to the keys "button1" to "button6". A missing or non-Button entry gives
				// a blank label, disabled radios and a null Tag.
				Screen.Button button = screen.Buttons[ "button1" ] as Screen.Button;
				m_button1Label.Text = button == null ? "" : button.Name;
				m_press1Radio.Enabled = m_release1Radio.Enabled = !( button == null );
				m_press1Radio.Tag = m_release1Radio.Tag = button;

				button = screen.Buttons[ "button2" ] as Screen.Button;
				m_button2Label.Text = button == null ? "" : button.Name;
				m_press2Radio.Enabled = m_release2Radio.Enabled = !( button == null );
				m_press2Radio.Tag = m_release2Radio.Tag = button;

				button = screen.Buttons[ "button3" ] as Screen.Button;
				m_button3Label.Text = button == null ? "" : button.Name;
				m_press3Radio.Enabled = m_release3Radio.Enabled = !( button == null );
				m_press3Radio.Tag = m_release3Radio.Tag = button;

				button = screen.Buttons[ "button4" ] as Screen.Button;
				m_button4Label.Text = button == null ? "" : button.Name;
				m_press4Radio.Enabled = m_release4Radio.Enabled = !( button == null );
				m_press4Radio.Tag = m_release4Radio.Tag = button;

				button = screen.Buttons[ "button5" ] as Screen.Button;
				m_button5Label.Text = button == null ? "" : button.Name;
				m_press5Radio.Enabled = m_release5Radio.Enabled = !( button == null );
				m_press5Radio.Tag = m_release5Radio.Tag = button;

				button = screen.Buttons[ "button6" ] as Screen.Button;
				m_button6Label.Text = button == null ? "" : button.Name;
				m_press6Radio.Enabled = m_release6Radio.Enabled = !( button == null );
				m_press6Radio.Tag = m_release6Radio.Tag = button;
			}
			else
			{
				m_button1Label.Text = "";
				m_press1Radio.Enabled = m_release1Radio.Enabled = false;
				m_press1Radio.Tag = m_release1Radio.Tag = null;
				m_button2Label.Text = "";
				m_press2Radio.Enabled = m_release2Radio.Enabled = false;
				m_press2Radio.Tag = m_release2Radio.Tag = null;
				m_button3Label.Text = "";
				m_press3Radio.Enabled = m_release3Radio.Enabled = false;
				m_press3Radio.Tag = m_release3Radio.Tag = null;
				m_button4Label.Text = "";
				m_press4Radio.Enabled = m_release4Radio.Enabled = false;
				m_press4Radio.Tag = m_release4Radio.Tag = null;
				m_button5Label.Text = "";
				m_press5Radio.Enabled = m_release5Radio.Enabled = false;
				m_press5Radio.Tag = m_release5Radio.Tag = null;
				m_button6Label.Text = "";
				m_press6Radio.Enabled = m_release6Radio.Enabled = false;
				m_press6Radio.Tag = m_release6Radio.Tag = null;
			}

			// Subclasses first get a reset, then the still-checked radio is replayed for the new
			// screen. For example, if row 2 Press was checked and the new screen has button2, they
			// then get (screen, button2, true).
			SelectedButtonChanged( null, null, false );

			foreach( Control control in Controls )
			{
				RadioButton radioButton = control as RadioButton;
				if( radioButton == null )
					continue;

				if( radioButton.Checked && radioButton.Enabled )
					OnRadioCheckChanged( radioButton, null );
			}
		}

		private void OnSelectedScreenChanged( object sender, System.EventArgs e )
		{
			Screen screen = m_screenCombo.SelectedItem as Screen;
			LoadScreen( screen );
		}

		private void OnRadioCheckChanged( object sender, System.EventArgs e )
		{
			RadioButton radioButton = sender as RadioButton;
			if( radioButton == null )
				return;

			// CheckedChanged fires for the radio losing its check as well as the one gaining it.
			// Skipping the former gives one report per change.
			if( !radioButton.Checked )
				return;

			Screen.Button button = radioButton.Tag as Screen.Button;
			// The pressed flag comes from comparing the radio's text with "Press", so changing
			// that text changes the flag.
			SelectedButtonChanged( m_screenCombo.SelectedItem as Screen, button, radioButton.Text == "Press" );
		}

		/// <summary>
		/// The base does nothing. It receives (null, null, false) whenever the rows are reset.
		/// </summary>
		protected virtual void SelectedButtonChanged( Screen screen, Screen.Button button, bool pressed )
		{
		}
	}
}
