using System.Collections.Generic;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// A file extension (or a whole file name such as VIDEO_TS.IFO) that a media scan looks for.
	/// </summary>
	public class Extension
	{
		public string Name;
		public bool IsVideo;

		public Extension(string name, bool isVideo)
		{
			Name = name;
			IsVideo = isVideo;
		}

		public override string ToString()
		{
			return Name + (IsVideo ? " (video)" : " (audio)");
		}
	}

	/// <summary>
	/// Chooses the files a media scan looks for and how it treats them. The choices start from the
	/// defaults of a new MediaDigitalScanSchedule, with every extension checked.
	/// </summary>
	public class FilesToScanControl : UserControl
	{
		private CheckedListBox m_extensionList;
		private CheckBox m_lookupBox;
		private CheckBox m_removeFilesBox;
		private CheckBox m_syncFromTagsBox;

		public FilesToScanControl()
		{
			InitializeComponent();
			MediaDigitalScanSchedule defaults = new MediaDigitalScanSchedule();
			foreach (string name in defaults.AudioExtensions)
				m_extensionList.Items.Add(new Extension(name, false), true);
			foreach (string name in defaults.VideoExtensions)
				m_extensionList.Items.Add(new Extension(name, true), true);
			m_lookupBox.Checked = defaults.UseMediaLookup;
			m_removeFilesBox.Checked = defaults.RemoveStaleMedia;
			m_syncFromTagsBox.Checked = defaults.SyncFromTags;
		}

		/// <summary>
		/// Without it the online lookup cannot be chosen, and Lookup is false.
		/// </summary>
		public bool AllowLookup
		{
			get { return m_lookupBox.Enabled; }
			set { m_lookupBox.Enabled = value; }
		}

		public IEnumerable<Extension> Extensions
		{
			get
			{
				List<Extension> extensions = new List<Extension>();
				foreach (Extension extension in m_extensionList.CheckedItems)
					extensions.Add(extension);
				return extensions;
			}
		}

		public bool Lookup
		{
			get { return m_lookupBox.Enabled && m_lookupBox.Checked; }
		}

		public bool RemoveFiles
		{
			get { return m_removeFilesBox.Checked; }
		}

		public bool SyncFromTags
		{
			get { return m_syncFromTagsBox.Checked; }
		}

		private CheckBox AddCheckBox(string text, int tabIndex)
		{
			CheckBox box = new CheckBox();
			box.Dock = DockStyle.Bottom;
			box.TabIndex = tabIndex;
			box.Text = text;
			Controls.Add(box);
			return box;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.m_extensionList = new CheckedListBox();
			this.m_extensionList.CheckOnClick = true;
			this.m_extensionList.Dock = DockStyle.Fill;
			this.m_extensionList.IntegralHeight = false;
			this.m_extensionList.TabIndex = 0;
			this.Controls.Add(this.m_extensionList);
			this.m_syncFromTagsBox = AddCheckBox("Read media information from the files' tags", 3);
			this.m_removeFilesBox = AddCheckBox("Remove media whose files are no longer found", 2);
			this.m_lookupBox = AddCheckBox("Look up media information online", 1);
			this.Name = "FilesToScanControl";
			this.Size = new System.Drawing.Size(335, 230);
			this.ResumeLayout(false);
		}
	}
}
