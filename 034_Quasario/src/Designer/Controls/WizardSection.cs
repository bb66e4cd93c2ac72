using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// A section of a WizardForm: a button on the left that starts it, an optional list and extra
	/// control under the button, a background, and the pages it hands out in turn.
	/// </summary>
	public class WizardSection
	{
		private WizardForm m_wizard;
		private Image m_background;
		private ImageRadioButton m_button;
		private Control m_list;
		private bool m_showList;
		private int m_listHeight;
		private Control m_extraControl;
		private bool m_showExtraControl;
		private bool m_placeExtraControl;

		public WizardSection(WizardForm wizard)
		{
			m_wizard = wizard;
		}

		public Image Background
		{
			get { return m_background; }
			set { m_background = value; }
		}

		/// <summary>
		/// Added to the wizard; a click on it starts this section.
		/// </summary>
		public ImageRadioButton Button
		{
			get { return m_button; }
			set
			{
				m_button = value;
				if (m_button != null)
				{
					m_button.Click += new EventHandler(OnClickButton);
					AddToWizard(m_button);
				}
			}
		}

		public Control List
		{
			get { return m_list; }
			set { m_list = value; AddToWizard(m_list); }
		}

		public bool ShowList
		{
			get { return m_showList; }
			set { m_showList = value; }
		}

		public int ListHeight
		{
			get { return m_listHeight; }
			set { m_listHeight = value; }
		}

		public Control ExtraControl
		{
			get { return m_extraControl; }
			set { m_extraControl = value; AddToWizard(m_extraControl); }
		}

		public bool ShowExtraControl
		{
			get { return m_showExtraControl; }
			set { m_showExtraControl = value; }
		}

		/// <summary>
		/// Keeps the extra control's place under the list while it is hidden.
		/// </summary>
		public bool PlaceExtraControl
		{
			get { return m_placeExtraControl; }
			set { m_placeExtraControl = value; }
		}

		public WizardPage GetFirstPage()
		{
			return Own(OnGetFirstPage());
		}

		/// <summary>
		/// Null ends the section; the wizard then goes on to the next section.
		/// </summary>
		public WizardPage GetNextPage(WizardPage currentPage)
		{
			return Own(OnGetNextPage(currentPage));
		}

		protected virtual WizardPage OnGetFirstPage()
		{
			return null;
		}

		protected virtual WizardPage OnGetNextPage(WizardPage currentPage)
		{
			return null;
		}

		/// <summary>
		/// Called when the wizard leaves this section; closing is true when it goes to no section.
		/// </summary>
		public virtual void OnValidatingSection(bool closing)
		{
		}

		public virtual void OnBeforePageDisplayed(WizardPage page)
		{
		}

		private WizardPage Own(WizardPage page)
		{
			if (page != null)
				page.WizardSection = this;
			return page;
		}

		private void AddToWizard(Control control)
		{
			if (control != null && m_wizard != null && !m_wizard.Controls.Contains(control))
				m_wizard.Controls.Add(control);
		}

		private void OnClickButton(object sender, EventArgs e)
		{
			m_wizard.StartSection(this);
		}
	}
}
