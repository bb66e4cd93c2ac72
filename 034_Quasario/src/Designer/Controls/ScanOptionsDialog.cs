/*
 * The code half of the scan options dialog, which wraps a FilesToScanControl. After Scan closes
 * the dialog with OK, the caller reads the extensions and the lookup, remove and tag-sync flags,
 * each passed straight through from the control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	public partial class ScanOptionsDialog : Form
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Button m_scanButton;

		private FilesToScanControl m_fileToScanControl;
		#endregion

		public ScanOptionsDialog()
		{
			this.InitializeComponent();
			// AllowLookup is copied once at construction, so later changes to the media manager
			// setting do not reach a dialog that is already open.
			this.m_fileToScanControl.AllowLookup = Quasario.Client.C4System.Instance.MediaManager.AllowMediaLookup;
		}

		public IEnumerable<Extension> Extensions
		{
			get { return this.m_fileToScanControl.Extensions; }
		}

		public bool Lookup
		{
			get { return this.m_fileToScanControl.Lookup; }
		}

		public bool RemoveFiles
		{
			get { return this.m_fileToScanControl.RemoveFiles; }
		}

		public bool SyncFromTags
		{
			get { return this.m_fileToScanControl.SyncFromTags; }
		}

		private void m_scanButton_Click(object sender, System.EventArgs e)
		{
			// The Scan button has no DialogResult in the designer, so this line is what makes
			// ShowDialog return OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
