using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// One page of a WizardForm. The section that handed the page out is set in WizardSection;
	/// a page with none (the finish page) shows the wizard's own background.
	/// </summary>
	public class WizardPage : UserControl
	{
		private WizardSection m_wizardSection;

		public WizardPage()
		{
			BackColor = Color.Transparent;
		}

		public WizardSection WizardSection
		{
			get { return m_wizardSection; }
			set { m_wizardSection = value; }
		}

		/// <summary>
		/// Asked before the wizard leaves the page; closing is true when the wizard closes. False
		/// keeps the page.
		/// </summary>
		public virtual bool OnValidateArguments(bool closing)
		{
			return true;
		}

		public virtual void OnBeforePageDisplayed()
		{
		}

		public virtual void OnAfterPageDisplayed()
		{
		}
	}

	/// <summary>
	/// The last page of a wizard: it shows the finish text.
	/// </summary>
	public class FinishPage : WizardPage
	{
		public FinishPage(string text)
		{
			Label label = new Label();
			label.BackColor = Color.Transparent;
			label.Dock = DockStyle.Fill;
			label.Font = new Font("Arial", 12F);
			label.Text = text;
			Controls.Add(label);
		}
	}
}
