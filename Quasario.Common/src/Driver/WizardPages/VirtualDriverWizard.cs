using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Common.Driver.WizardPages
{
	/// <summary>
	/// A page of a driver's wizard. The wizard calls OnBeforeShow before showing it, OnCanContinue
	/// before leaving it forward, and OnSaveData on every page when the user finishes.
	/// </summary>
	public class WizardPageControl : UserControl
	{
		private string m_title = "";
		private string m_pageName = "";
		private string m_description = "";

		public WizardPageControl()
		{
		}

		/// <summary>A page of the wizard's size with its name as title.</summary>
		protected WizardPageControl(string title, string description)
		{
			m_title = title;
			// PageName starts as the title, and the wizard shows it only when Title is empty.
			m_pageName = title;
			m_description = description;
			// Same size as the wizard's page panel, so a page fills it exactly.
			Size = new Size(456, 260);
		}

		public string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}

		public string PageName
		{
			get { return m_pageName; }
			set { m_pageName = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public virtual void OnBeforeShow()
		{
		}

		public virtual bool OnCanContinue()
		{
			return true;
		}

		public virtual void OnSaveData()
		{
		}
	}

	/// <summary>The form that creates or edits a driver: its pages one after another, then Finish.</summary>
	public class VirtualDriverWizard : Form
	{
		private List<WizardPageControl> m_pages = new List<WizardPageControl>();
		private int m_current = -1;
		private Label m_title = new Label();
		private Label m_description = new Label();
		private Panel m_pagePanel = new Panel();
		private Button m_back = new Button();
		private Button m_next = new Button();
		private Button m_cancel = new Button();

		public VirtualDriverWizard(string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 380);

			m_title.Font = new Font(Font, FontStyle.Bold);
			m_title.SetBounds(12, 8, 456, 20);
			m_description.SetBounds(12, 30, 456, 34);
			m_pagePanel.SetBounds(12, 68, 456, 260);
			m_back.Text = "< Back";
			m_back.SetBounds(204, 344, 80, 24);
			m_back.Click += new EventHandler(OnBack);
			m_next.SetBounds(290, 344, 80, 24);
			m_next.Click += new EventHandler(OnNext);
			m_cancel.Text = "Cancel";
			m_cancel.DialogResult = DialogResult.Cancel;
			m_cancel.SetBounds(388, 344, 80, 24);
			Controls.AddRange(new Control[] { m_title, m_description, m_pagePanel, m_back, m_next, m_cancel });
			AcceptButton = m_next;
			CancelButton = m_cancel;
		}

		public void AddPage(WizardPageControl page)
		{
			m_pages.Add(page);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// This also works with no pages: nothing is shown, the button reads Finish, and
			// clicking it closes the form with OK.
			ShowPage(0);
		}

		private void ShowPage(int index)
		{
			// Clear detaches the previous page without disposing it, so Back can show that page
			// again.
			m_pagePanel.Controls.Clear();
			m_current = index;
			if (index < m_pages.Count)
			{
				WizardPageControl page = m_pages[index];
				// This is called before Title and Description are read, so a page may change them
				// here.
				page.OnBeforeShow();
				m_title.Text = page.Title.Length > 0 ? page.Title : page.PageName;
				m_description.Text = page.Description;
				m_pagePanel.Controls.Add(page);
			}
			m_back.Enabled = index > 0;
			m_next.Text = index >= m_pages.Count - 1 ? "Finish" : "Next >";
		}

		private void OnBack(object sender, EventArgs e)
		{
			ShowPage(m_current - 1);
		}

		private void OnNext(object sender, EventArgs e)
		{
			// The bound check covers a wizard with no pages.
			if (m_current < m_pages.Count && !m_pages[m_current].OnCanContinue())
			{
				return;
			}
			if (m_current < m_pages.Count - 1)
			{
				ShowPage(m_current + 1);
				return;
			}
			foreach (WizardPageControl page in m_pages)
			{
				page.OnSaveData();
			}
			// This closes the modal form with OK. Cancel closes it without calling OnSaveData on
			// any page.
			DialogResult = DialogResult.OK;
		}
	}
}
