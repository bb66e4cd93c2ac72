using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Interfaces
{
	/// <summary>
	/// A view of the Designer: a pane in the navigation bar (NavControl) and the client area it shows
	/// (ClientControl). The Designer creates it by type name from its assembly and calls Initialize.
	/// </summary>
	public abstract class DesignerView
	{
		private string m_name = "";
		private Image m_largeImage;
		private Image m_smallImage;
		private Control m_navControl;
		private Control m_clientControl;
		private MenuItem m_menuItem;

		public virtual string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public virtual Image LargeImage
		{
			get { return m_largeImage; }
			set { m_largeImage = value; }
		}

		public virtual Image SmallImage
		{
			get { return m_smallImage; }
			set { m_smallImage = value; }
		}

		public virtual Control NavControl
		{
			get { return m_navControl; }
			set { m_navControl = value; }
		}

		public virtual Control ClientControl
		{
			get { return m_clientControl; }
			set { m_clientControl = value; }
		}

		/// <summary>A menu the Designer shows after File while this view is selected; none by default.</summary>
		public virtual MenuItem MenuItem
		{
			get { return m_menuItem; }
			set { m_menuItem = value; }
		}

		public abstract void Initialize(int flags);
	}
}
