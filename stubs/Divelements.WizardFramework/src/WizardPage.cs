// Stands in for the third-party wizard library's pages (Divelements.WizardFramework): an inner page,
// the introduction page and the finish page, with the events a wizard raises on them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.WizardFramework
{
	public class WizardPageEventArgs : CancelEventArgs
	{
	}

	public delegate void WizardPageEventHandler(object sender, WizardPageEventArgs e);

	/// <summary>
	/// Gathers the name and value lines the finish page lists.
	/// </summary>
	public class WizardFinishPageEventArgs : EventArgs
	{
		internal ArrayList Pairs = new ArrayList();

		public void AddNameValuePair(string name, string value)
		{
			Pairs.Add(name + ": " + value);
		}
	}

	public delegate void WizardFinishPageEventHandler(object sender, WizardFinishPageEventArgs e);

	public class WizardPage : Panel
	{
		private string m_description = "";
		private WizardPage m_nextPage;
		private WizardPage m_previousPage;

		public event WizardPageEventHandler BeforeMoveNext;
		public event EventHandler BeforeDisplay;

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public WizardPage NextPage
		{
			get { return m_nextPage; }
			set { m_nextPage = value; }
		}

		public WizardPage PreviousPage
		{
			get { return m_previousPage; }
			set { m_previousPage = value; }
		}

		internal void RaiseBeforeMoveNext(WizardPageEventArgs e)
		{
			if (BeforeMoveNext != null)
				BeforeMoveNext(this, e);
		}

		internal void RaiseBeforeDisplay()
		{
			if (BeforeDisplay != null)
				BeforeDisplay(this, EventArgs.Empty);
		}
	}

	public class IntroductionPage : WizardPage
	{
		private string m_introductionText = "";

		public IntroductionPage()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public string IntroductionText
		{
			get { return m_introductionText; }
			set { m_introductionText = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawString(m_introductionText, Font, SystemBrushes.ControlText, new RectangleF(0, 0, Width, 32));
		}
	}

	/// <summary>
	/// Lists the settings its CollectSettings handlers give each time it is shown, between the
	/// finish text and the proceed text.
	/// </summary>
	public class FinishPage : WizardPage
	{
		private string m_finishText = "";
		private string m_proceedText = "";
		private ArrayList m_settings = new ArrayList();

		public event WizardFinishPageEventHandler CollectSettings;

		public FinishPage()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public string FinishText
		{
			get { return m_finishText; }
			set { m_finishText = value; Invalidate(); }
		}

		public string ProceedText
		{
			get { return m_proceedText; }
			set { m_proceedText = value; Invalidate(); }
		}

		internal void Collect()
		{
			WizardFinishPageEventArgs e = new WizardFinishPageEventArgs();
			if (CollectSettings != null)
				CollectSettings(this, e);
			m_settings = e.Pairs;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.DrawString(m_finishText, Font, SystemBrushes.ControlText, new RectangleF(0, 0, Width, 28));
			float y = 30;
			foreach (string line in m_settings)
			{
				g.DrawString(line, Font, SystemBrushes.ControlText, 12, y);
				y += Font.Height;
			}
			g.DrawString(m_proceedText, Font, SystemBrushes.ControlText, new RectangleF(0, y + 4, Width, 28));
		}
	}
}
