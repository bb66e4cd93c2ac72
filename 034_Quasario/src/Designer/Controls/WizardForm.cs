/*
 * Hosts a borderless, custom-painted 800x600 wizard that derived forms fill through Sections with
 * WizardSection objects and WizardPage controls. A stack of pages holds the navigation history:
 * AddNextPage pushes a page, Back pops and disposes one, and UpdatePage shows only the top page
 * and sets CurrentSection from it. Setting CurrentSection lays out the section buttons, lists and
 * extra controls in the left column and swaps the background. Next and section jumps skip sections
 * that have no pages and end on a FinishPage.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quasario.Designer.Controls
{
	public class WizardForm : System.Windows.Forms.Form
	{
		// Support for titlebar dragging
        public const int WM_NCLBUTTONDOWN = 0xA1;
	    /// <summary>
	    /// Sent as the hit-test code with WM_NCLBUTTONDOWN, so Windows treats a press in the drag
	    /// area as a press on a caption and moves the form.
	    /// </summary>
	    protected const int HTCAPTION = 0x2;									// This is the code for the titlebar
		protected const int WM_SETREDRAW = 0xB;
		[DllImport("User32.dll", EntryPoint="ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("User32.dll", EntryPoint="SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		private System.Drawing.Region m_dragRegion;								// This is the draggable portion of the window
		//---

		private NextButton m_nextButton;
		private BackButton m_backButton;		
		private SystemCloseButton m_closeButton;
		private AnimatedImage m_logoAnimation;
		private Image m_backgroundImage;
		private WizardSection m_currentSection;
		/// <summary>
		/// Page history: the top entry is the page on screen, and CurrentPage reads it.
		/// </summary>
		private Stack m_pageStack = new Stack();
		/// <summary>
		/// The order of this list sets both the button layout and the order in which later sections
		/// are tried when one runs out of pages.
		/// </summary>
		private ArrayList m_sectionsList = new ArrayList();
		private string		m_finishText;	//B19992
		private System.ComponentModel.Container components;

		public WizardForm()
		{			
			InitializeComponent();

			// We want to handle the rendering ourselves
			SetStyle(ControlStyles.UserPaint, true);
			// With user painting done entirely in WM_PAINT and double buffering, the background
			// image and the title text are drawn without a separate erase step.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			System.IO.Stream imgStream = typeof(WizardForm).Assembly.GetManifestResourceStream(
				"Quasario.Designer.Controls.Wizard.Images.background.png");
			m_backgroundImage = Image.FromStream(imgStream);
			
			System.IO.Stream logoStream = typeof(WizardForm).Assembly.GetManifestResourceStream(
				"Quasario.Designer.Controls.Wizard.Images.c4logo.gif");
			m_logoAnimation = new AnimatedImage(Image.FromStream(logoStream), this, 21, 20);
			BackgroundImage = m_backgroundImage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) 
			{
				components.Dispose();
			}
			if( disposing && m_logoAnimation != null )
				m_logoAnimation.Stop();
			base.Dispose( disposing );
		}

		#region Wizard Construction
	
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
			this.m_nextButton = new Quasario.Designer.Controls.NextButton();
			this.m_backButton = new Quasario.Designer.Controls.BackButton();
			this.m_closeButton = new Quasario.Designer.Controls.SystemCloseButton();
			this.SuspendLayout();
			// 
			// m_nextButton
			// 
			this.m_nextButton.BackColor = System.Drawing.Color.Transparent;
			this.m_nextButton.DisabledImage = ((System.Drawing.Image)(resources.GetObject("m_nextButton.DisabledImage")));
			this.m_nextButton.HotImage = ((System.Drawing.Image)(resources.GetObject("m_nextButton.HotImage")));
			this.m_nextButton.Location = new System.Drawing.Point(674, 533);
			this.m_nextButton.Name = "m_nextButton";
			this.m_nextButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("m_nextButton.NormalImage")));
			this.m_nextButton.PressedImage = ((System.Drawing.Image)(resources.GetObject("m_nextButton.PressedImage")));
			this.m_nextButton.Size = new System.Drawing.Size(88, 34);
			this.m_nextButton.TabIndex = 1;
			this.m_nextButton.Text = "&Next >";
			this.m_nextButton.UseVisualStyleBackColor = false;
			this.m_nextButton.Click += new System.EventHandler(this.OnClickNext);
			// 
			// m_backButton
			// 
			this.m_backButton.BackColor = System.Drawing.Color.Transparent;
			this.m_backButton.DisabledImage = ((System.Drawing.Image)(resources.GetObject("m_backButton.DisabledImage")));
			this.m_backButton.HotImage = ((System.Drawing.Image)(resources.GetObject("m_backButton.HotImage")));
			this.m_backButton.Location = new System.Drawing.Point(584, 533);
			this.m_backButton.Name = "m_backButton";
			this.m_backButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("m_backButton.NormalImage")));
			this.m_backButton.PressedImage = ((System.Drawing.Image)(resources.GetObject("m_backButton.PressedImage")));
			this.m_backButton.Size = new System.Drawing.Size(88, 34);
			this.m_backButton.TabIndex = 0;
			this.m_backButton.Text = "< &Previous";
			this.m_backButton.UseVisualStyleBackColor = false;
			this.m_backButton.Click += new System.EventHandler(this.OnClickBack);
			// 
			// m_closeButton
			// 
			this.m_closeButton.BackColor = System.Drawing.Color.Transparent;
			this.m_closeButton.DisabledImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.DisabledImage")));
			this.m_closeButton.HotImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.HotImage")));
			this.m_closeButton.Location = new System.Drawing.Point(760, 16);
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.NormalImage")));
			this.m_closeButton.PressedImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.PressedImage")));
			this.m_closeButton.Size = new System.Drawing.Size(23, 23);
			this.m_closeButton.TabIndex = 2;
			this.m_closeButton.TabStop = false;
			this.m_closeButton.Text = "closeButton";
			this.m_closeButton.UseVisualStyleBackColor = false;
			this.m_closeButton.Click += new System.EventHandler(this.OnClickClose);
			// 
			// WizardForm
			// 
			this.AcceptButton = this.m_nextButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.ControlBox = false;
			this.Controls.Add(this.m_closeButton);
			this.Controls.Add(this.m_nextButton);
			this.Controls.Add(this.m_backButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WizardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "WizardForm";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Clip the hell out of the window such that the standard title is not visible
			Point[] pts = new Point[37];
			// Traces the 800x600 client area with small stepped corners. Setting Region clips
			// everything outside this outline.
			pts[0] = new Point(15, 0);
			pts[2] = new Point(785, 0);
			pts[3] = new Point(789, 0);
			pts[4] = new Point(792, 2);
			pts[5] = new Point(794, 3);
			pts[6] = new Point(796, 4);
			pts[7] = new Point(797, 6);
			pts[8] = new Point(799, 9);
			pts[9] = new Point(799, 11);
			pts[10] = new Point(800, 15);
			pts[11] = new Point(800, 585);
			pts[12] = new Point(800, 588);
			pts[13] = new Point(799, 590);
			pts[14] = new Point(798, 593);
			pts[15] = new Point(796, 595);
			pts[16] = new Point(794, 597);
			pts[17] = new Point(791, 599);
			pts[18] = new Point(789, 600);
			pts[19] = new Point(785, 600);
			pts[20] = new Point(15, 600);
			pts[21] = new Point(11, 599);
			pts[22] = new Point(8, 598);
			pts[23] = new Point(6, 597);
			pts[24] = new Point(4, 595);
			pts[25] = new Point(3, 594);
			pts[26] = new Point(1, 592);
			pts[27] = new Point(1, 589);
			pts[28] = new Point(0, 585);
			pts[29] = new Point(0, 15);
			pts[30] = new Point(0, 11);
			pts[31] = new Point(1, 9);
			pts[32] = new Point(3, 6);
			pts[33] = new Point(4, 4);
			pts[34] = new Point(6, 3);
			pts[35] = new Point(9, 1);
			pts[36] = new Point(11, 0);
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			path.AddLines(pts);
			path.CloseFigure();
			Region = new Region (path);
			
			Point[] ptsDrag = new Point[30];
			ptsDrag[0] = new Point(747, 62);
			ptsDrag[1] = new Point(735, 57);
			ptsDrag[2] = new Point(726, 52);
			ptsDrag[3] = new Point(713, 37);
			ptsDrag[4] = new Point(705, 30);
			ptsDrag[5] = new Point(696, 25);
			ptsDrag[6] = new Point(683, 21);
			ptsDrag[7] = new Point(665, 19);
			ptsDrag[8] = new Point(212, 19);
			ptsDrag[9] = new Point(204, 19);
			ptsDrag[10] = new Point(33, 19);
			ptsDrag[11] = new Point(28, 20);
			ptsDrag[12] = new Point(24, 23);
			ptsDrag[13] = new Point(21, 27);
			ptsDrag[14] = new Point(20, 32);
			ptsDrag[15] = new Point(20, 568);
			ptsDrag[16] = new Point(21, 572);
			ptsDrag[17] = new Point(24, 576);
			ptsDrag[18] = new Point(28, 579);
			ptsDrag[19] = new Point(33, 580);
			ptsDrag[20] = new Point(768, 580);
			ptsDrag[21] = new Point(772, 579);
			ptsDrag[22] = new Point(776, 576);
			ptsDrag[23] = new Point(779, 572);
			ptsDrag[24] = new Point(780, 568);
			ptsDrag[25] = new Point(780, 74);
			ptsDrag[26] = new Point(779, 69);
			ptsDrag[27] = new Point(776, 65);
			ptsDrag[28] = new Point(772, 62);
			ptsDrag[29] = new Point(768, 62);
			System.Drawing.Drawing2D.GraphicsPath pathDrag = new System.Drawing.Drawing2D.GraphicsPath();
			pathDrag.AddLines(ptsDrag);
			pathDrag.CloseFigure();
			// The drag region is the whole window shape minus the inner outline, so only the frame
			// strip around the content starts a drag.
			m_dragRegion = new Region(path); 
			m_dragRegion.Exclude(pathDrag);
			//---
			
			m_logoAnimation.Start();

			// Start to first section if there are sections
			if (Sections.Count > 0)
				StartSection(Sections[0] as WizardSection);
		}

		public string FinishText
		{
			//B19992
			set{m_finishText = value;}
		}
		#endregion

		#region OnMouseDown
		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// We now need to deal with things on the form window ourselves, since we got rid of the title bar
			if (e.Button != MouseButtons.Left)
				return;
			Point mousePt = new Point(e.X, e.Y);
			if (m_dragRegion.IsVisible(mousePt))
			{
				ReleaseCapture();
				// ReleaseCapture first ends the form's own mouse capture. Sending the caption
				// press then lets Windows move the window as if its title bar were dragged.
				SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION,0);
			}
		}
		#endregion

		#region OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			// Put title text on the main form
			using ( Font titleFont = new Font("Arial", 14.0f))
			{
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Near;
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf.Trimming = StringTrimming.EllipsisCharacter;

				// Draws Text on a single line in a fixed 390x32 box at (280, 24), trimmed with an
				// ellipsis if it does not fit.
				e.Graphics.DrawString(Text, titleFont, Brushes.White, new Rectangle(280,24,390,32), sf);
			}
		}
		#endregion

		#region Move and Close Wizard Events
		private void OnClickClose(object sender, System.EventArgs e)
		{
			OnClickClose();
		}

		/// <summary>
		/// The current page is checked with true here, against false for Back and Next. A false
		/// result keeps the wizard open.
		/// </summary>
		protected virtual void OnClickClose()
		{
			if (CurrentPage != null)
			{
				//B8941 - don't close the wizard if the arguments are invalid
				if (!CurrentPage.OnValidateArguments(true))
					return;
			}
			
			// Clearing the section calls OnValidatingSection(true) on the section being left and
			// restores the default background.
			CurrentSection = null;
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region Navigation events
		private void OnClickBack(object sender, System.EventArgs e)
		{
			// UpdatePage disables Back while one page is on the stack, so this pop always leaves a
			// page for it to show.
			if (!CurrentPage.OnValidateArguments(false))
				return;

			WizardPage page = m_pageStack.Pop() as WizardPage;
			page.Dispose();
			UpdatePage();
		}

		public void GoNext()
		{
			if (!CurrentPage.OnValidateArguments(false))
				return;


			if (CurrentSection != null)
			{
				//B19992 - Due to bug 19255 we need to do some extra checking to see if this
				//	is the last page
				WizardPage nextPage = CurrentSection.GetNextPage(CurrentPage);
				// Example: with sections A, B and C, when GetNextPage returns null on A's last
				// page, B's first page is tried, then C's. If C has none either, a FinishPage
				// built from FinishText is shown.
				int currentIndex = m_sectionsList.IndexOf(CurrentSection);
				while (nextPage == null)
				{
					//B19992 - Go to the next section if we have no more pages in 
					//	the current section
					if (currentIndex + 1 < m_sectionsList.Count)
					{
						WizardSection section = m_sectionsList[currentIndex + 1] as WizardSection;
						nextPage = section.GetFirstPage();
						currentIndex++;
					}
					else
					{
						nextPage = new FinishPage(m_finishText);
						break;
					}
				}
				//E

				if (nextPage != null)
				{
					AddNextPage(nextPage);
				}
				else
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			else
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void OnClickNext(object sender, System.EventArgs e)
		{
			GoNext();
		}
		#endregion
	
		#region Section properties

		protected ArrayList Sections
		{
			get{return m_sectionsList;}
		}
		
		protected WizardSection CurrentSection
		{
			get{return m_currentSection;}
			// The whole layout runs on every set, even when the value is unchanged, because
			// UpdatePage sets it after each page change.
			set 
			{
				if (m_currentSection != value)
				{
					if (m_currentSection != null)
					{
						// Only a real change notifies the section being left. The argument is true
						// only when no section follows.
						m_currentSection.OnValidatingSection(value == null);
					}
				}

				m_currentSection = value;
				// Fix the layout here to consider controls becoming invisible if they don't
				// have anything in them.
				int top = 126;
				if (m_currentSection == null)
				{
					BackgroundImage = m_backgroundImage;
				}
				
				// Lays the section buttons down a column starting at y 126. Each section adds 50,
				// and the current one also adds ListHeight + 7 for a shown list and Height + 7 for
				// a placed extra control. Example: a current first section with a 100-pixel list
				// puts the next button at 126 + 107 + 50 = 283.
				foreach (WizardSection section in m_sectionsList)
				{
					// The current section gets a checked button and its own background.
					// CurrentPage must be non-null here, as it is when UpdatePage calls.
					if (section == m_currentSection)
					{
						//Added so pages could possess a background 12/1/2003
						//the currently selected page gets the background for its section
						if (CurrentPage.WizardSection == m_currentSection)
							section.OnBeforePageDisplayed(CurrentPage);
						//going to be displayed
						BackgroundImage = section.Background;
						if (section.Button != null)
						{
							section.Button.Checked = true;
							section.Button.Location = new Point(33, top);
						}

						if (section.List != null
							&& section.ShowList == true)
						{
							if (section.Button != null)
							{
								section.List.Location = new Point(34, section.Button.Bottom);
								section.List.Width = 158;
								section.List.Height = section.ListHeight;
								section.List.Show();
								top += section.ListHeight + 7;	// In order to account for the list under the button
							}
						}
						else if (section.List != null
							&& section.ShowList == false)
						{
							section.List.Hide();
						}

						if (section.ExtraControl != null && section.ShowExtraControl)
						{
							if (section.List != null)
							{
								section.ExtraControl.Location = new Point(34, section.List.Bottom + 12);
								top += section.ExtraControl.Height + 7;	// In order to account for the list under the button
								section.ExtraControl.Show();
							}
						}
						else if (section.ExtraControl != null && section.ShowExtraControl == false)
						{
							// PlaceExtraControl keeps a space for the extra control under the
							// list, even though its Show flag is off.
							if (section.PlaceExtraControl)
							{
								section.ExtraControl.Location = new Point(34, section.List.Bottom + 12);
								top += section.ExtraControl.Height + 7;	// In order to account for the list under the button
							}
							else
							{
								section.ExtraControl.Hide();
							}
						}
					}
					else
					{
						// Every other section gets an unchecked button at the running top, and its
						// list and extra control are hidden.
						if (section.Button != null)
						{
							section.Button.Checked = false;
							section.Button.Location = new Point(33, top);
						}
						if (section.List != null)
						{
							section.List.Hide();
						}
						if (section.ExtraControl != null)
						{
							section.ExtraControl.Hide();
						}
					}
					if (section.Button != null)
					{
						section.Button.TabStop = false;
					}

					top += 50; // In order to account for the width of a button

				}
			}
		}
	
		internal void StartSection(WizardSection section)
		{
			if (CurrentSection != section)
			{
				bool canChange = true;
				// The current page must pass validation before it is left. With no page yet, as on
				// load, the change goes ahead.
				if (CurrentPage != null
					&& !CurrentPage.OnValidateArguments(false))
				{
					canChange = false;
				}
				if (canChange)
				{
					WizardPage page = section.GetFirstPage();
					int currentIndex = m_sectionsList.IndexOf(section);
					// Uses the same skip-ahead as GoNext, starting from the chosen section.
					while (page == null)
					{
						//B19992 - Go to the next section if we have no more pages in 
						//	the current section
						if (currentIndex + 1 < m_sectionsList.Count)
						{
							WizardSection currentSection = m_sectionsList[currentIndex + 1] as WizardSection;
							page = currentSection.GetFirstPage();
							currentIndex++;
						}
						else
						{
							page = new FinishPage(m_finishText);
							break;
						}
					}

					if (page != null)
					{
						AddNextPage(page);
					}
				}
				else
				{
					// On refusal, CurrentSection is reset to the page's own section, so the
					// buttons and layout return to it.
					CurrentSection = CurrentPage.WizardSection;
				}
			}
		}
		#endregion

		#region Page

		internal WizardPage CurrentPage
		{
			get
			{
				if (m_pageStack.Count > 0)
				{
					return m_pageStack.Peek() as WizardPage;
				}
				return null;
			}
		}
		#endregion
		
		
		public void AddNextPage(WizardPage page)
		{
			// Every page gets the same content rectangle, 530x423 at (230, 101), and stays hidden
			// until UpdatePage shows it.
			page.Location = new Point(230, 101);
			page.Size = new Size(530, 423);
			page.Visible  = false;	//set to invisible

			if (!Controls.Contains(page))
				Controls.Add(page);

			//stack management
			m_pageStack.Push(page);

			UpdatePage();
		}

		
		private void UpdatePage()
		{
			//show busy cursor
			Cursor.Current = Cursors.WaitCursor;

			//hide all of the pages
			foreach (WizardPage wizPage in m_pageStack)
			{
				wizPage.Visible = false;
			}

			// Set before the page hooks run, so the left column and background already match the
			// page's section.
			CurrentSection = CurrentPage.WizardSection;

			//force redraw
			Refresh();

			// The page gets its before hook while still hidden and its after hook once it is
			// visible.
			CurrentPage.OnBeforePageDisplayed();
			
			//show the current page being displayed
			CurrentPage.Visible = true;
			CurrentPage.OnAfterPageDisplayed();
			
			m_backButton.Enabled = (m_pageStack.Count == 1) ? false : true;

			//restore cursor
			Cursor.Current = Cursors.Default;
		}
	}
}
