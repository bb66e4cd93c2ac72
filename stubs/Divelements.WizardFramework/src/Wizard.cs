// Stands in for Divelements.WizardFramework.Wizard, the third-party wizard control: it shows one
// page at a time under a banner (inner pages) or beside a margin (introduction and finish pages),
// with Back, Next/Finish and Cancel, and raises the pages' events.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.WizardFramework
{
	public class Wizard : Control
	{
		private Image m_bannerImage;
		private Image m_marginImage;
		private Form m_ownerForm;
		private WizardPage m_page;
		private Button m_backButton = new Button();
		private Button m_nextButton = new Button();
		private Button m_cancelButton = new Button();

		public Wizard()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			AddButton(m_backButton, "< Back", new EventHandler(OnClickBack));
			AddButton(m_nextButton, "Next >", new EventHandler(OnClickNext));
			AddButton(m_cancelButton, "Cancel", new EventHandler(OnClickCancel));
		}

		/// <summary>
		/// The library's licence call. This stand-in takes no key: the product stays unactivated
		/// and nothing changes.
		/// </summary>
		public static void ActivateProduct(string licenseKey)
		{
		}

		public Image BannerImage
		{
			get { return m_bannerImage; }
			set { m_bannerImage = value; Invalidate(); }
		}

		public Image MarginImage
		{
			get { return m_marginImage; }
			set { m_marginImage = value; Invalidate(); }
		}

		/// <summary>
		/// The form that Finish closes with OK and Cancel closes with Cancel.
		/// </summary>
		public Form OwnerForm
		{
			get { return m_ownerForm; }
			set { m_ownerForm = value; }
		}

		private void AddButton(Button button, string text, EventHandler click)
		{
			button.Text = text;
			button.Size = new Size(75, 23);
			button.FlatStyle = FlatStyle.System;
			button.Click += click;
			Controls.Add(button);
		}

		/// <summary>
		/// The introduction page, or else the first page added, is the one shown first.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			WizardPage page = e.Control as WizardPage;
			if (page != null)
			{
				page.Visible = false;
				if (m_page == null || page is IntroductionPage)
					m_page = page;
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (m_page != null)
				Display(m_page);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int top = Height - 35;
			m_cancelButton.Location = new Point(Width - 87, top);
			m_nextButton.Location = new Point(Width - 172, top);
			m_backButton.Location = new Point(Width - 249, top);
		}

		private void Display(WizardPage page)
		{
			page.RaiseBeforeDisplay();
			if (m_page != page)
				m_page.Visible = false;
			m_page = page;
			FinishPage finish = page as FinishPage;
			if (finish != null)
				finish.Collect();
			page.Visible = true;
			m_backButton.Enabled = page.PreviousPage != null;
			m_nextButton.Text = (finish != null) ? "Finish" : "Next >";
			m_nextButton.Enabled = (finish != null) || page.NextPage != null;
			Invalidate();
		}

		private void OnClickBack(object sender, EventArgs e)
		{
			if (m_page != null && m_page.PreviousPage != null)
				Display(m_page.PreviousPage);
		}

		/// <summary>
		/// BeforeMoveNext may cancel the move. On the finish page it runs before the owner form
		/// closes with OK.
		/// </summary>
		private void OnClickNext(object sender, EventArgs e)
		{
			if (m_page == null)
				return;
			WizardPageEventArgs args = new WizardPageEventArgs();
			m_page.RaiseBeforeMoveNext(args);
			if (args.Cancel)
				return;
			if (m_page is FinishPage)
			{
				if (m_ownerForm != null)
					m_ownerForm.DialogResult = DialogResult.OK;
			}
			else if (m_page.NextPage != null)
				Display(m_page.NextPage);
		}

		private void OnClickCancel(object sender, EventArgs e)
		{
			if (m_ownerForm != null)
				m_ownerForm.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Inner pages get a banner with their title and description; the introduction and finish
		/// pages get the margin image on the left and their title above them.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int bottom = Height - 48;
			g.DrawLine(SystemPens.ControlDark, 0, bottom, Width, bottom);
			if (m_page == null)
				return;
			if (m_page is IntroductionPage || m_page is FinishPage)
			{
				Rectangle margin = new Rectangle(0, 0, 164, bottom);
				g.FillRectangle(SystemBrushes.ControlDark, margin);
				if (m_marginImage != null)
					g.DrawImage(m_marginImage, margin);
				using (Font font = new Font(Font.FontFamily, 12f, FontStyle.Bold))
					g.DrawString(m_page.Text, font, SystemBrushes.ControlText, new RectangleF(175, 12, Width - 187, 56));
			}
			else
			{
				Rectangle banner = new Rectangle(0, 0, Width, 64);
				g.FillRectangle(SystemBrushes.Window, banner);
				if (m_bannerImage != null)
					g.DrawImage(m_bannerImage, Width - 64, 4, 56, 56);
				g.DrawLine(SystemPens.ControlDark, 0, 64, Width, 64);
				using (Font font = new Font(Font, FontStyle.Bold))
					g.DrawString(m_page.Text, font, SystemBrushes.WindowText, 20, 12);
				g.DrawString(m_page.Description, Font, SystemBrushes.WindowText, 36, 32);
			}
		}
	}
}
