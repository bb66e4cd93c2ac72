/*
 * Takes a folder of PO translation files and a locale code, compiles Director.po into Director.mo
 * with msgfmt.exe, converts Flash.po into an XML Flash.lxf, and copies both to the controller
 * under locale/<code>. The folder is picked with a folder browser into a read-only box. OnClickOK
 * checks the inputs and builds the output in the LC_MESSAGES subfolder of a new temp folder.
 * Flash.po is read by a small reader chain: makePairs skips the first entry, then alternates
 * getKey and getValue to fill a dictionary, and ToXml writes it as translation/string elements
 * keyed by id.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;

using Quasario.Client;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for AddLocaleForm.
	/// </summary>
	public class AddLocaleForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Button m_cancelButton;
		private Button m_okButton;
		private Button m_findPOFilesButton;
		/// <summary>
		/// Read-only, so the folder browser handler is the only way it gets text.
		/// </summary>
		private TextBox m_locationBox;
		private Label label10;
        private TextBox m_localeCode;
		private Label label1;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		
		private void InitializeComponent()
		{
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_findPOFilesButton = new System.Windows.Forms.Button();
            this.m_locationBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.m_localeCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_cancelButton.Location = new System.Drawing.Point(278, 128);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_okButton.Location = new System.Drawing.Point(198, 128);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 2;
            this.m_okButton.Text = "OK";
            this.m_okButton.Click += new System.EventHandler(this.OnClickOK);
            // 
            // m_findPOFilesButton
            // 
            this.m_findPOFilesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_findPOFilesButton.Location = new System.Drawing.Point(250, 39);
            this.m_findPOFilesButton.Name = "m_findPOFilesButton";
            this.m_findPOFilesButton.Size = new System.Drawing.Size(105, 23);
            this.m_findPOFilesButton.TabIndex = 40;
            this.m_findPOFilesButton.Text = "Find PO Files...";
            this.m_findPOFilesButton.Click += new System.EventHandler(this.m_findPOFilesButton_Click);
            // 
            // m_locationBox
            // 
            this.m_locationBox.Location = new System.Drawing.Point(19, 40);
            this.m_locationBox.MaxLength = 250;
            this.m_locationBox.Name = "m_locationBox";
            this.m_locationBox.ReadOnly = true;
            this.m_locationBox.Size = new System.Drawing.Size(225, 20);
            this.m_locationBox.TabIndex = 42;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(19, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(206, 23);
            this.label10.TabIndex = 41;
            this.label10.Text = "Location of PO Files to Convert:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_localeCode
            // 
            this.m_localeCode.Location = new System.Drawing.Point(19, 95);
            this.m_localeCode.MaxLength = 250;
            this.m_localeCode.Name = "m_localeCode";
            this.m_localeCode.Size = new System.Drawing.Size(100, 20);
            this.m_localeCode.TabIndex = 44;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 43;
            this.label1.Text = "Locale Code:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // AddLocaleForm
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(365, 163);
            this.Controls.Add(this.m_localeCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_locationBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.m_findPOFilesButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLocaleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Locale";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		public AddLocaleForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The path is stored only when the browser returns OK, so cancelling keeps any earlier
		/// choice.
		/// </summary>
		private void m_findPOFilesButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.Description = "Select Translation file";
			dlg.ShowNewFolderButton = false;
			dlg.RootFolder = Environment.SpecialFolder.MyComputer;
			if(DialogResult.OK == dlg.ShowDialog(this))
			{
                m_locationBox.Text = dlg.SelectedPath; 
			}
		}

        #region XML conversion methods

        /// <summary>
        /// Reads up to and including the first line starting with "msgid", plus the line after it,
        /// so that first entry never becomes a pair; leftover lines of it are skipped later because
        /// getKey ignores anything not starting with "msgid".
        /// </summary>
        private void getFirstMessage(StringReader reader)
        {
            string line = "";
            while ((line = reader.ReadLine()) != null)
            {
                if (line.StartsWith("msgid"))
                {
                    line = reader.ReadLine();
                    break;
                }
            }
        }

        /// <summary>
        /// Scans forward to the next "msgid" line and returns the text between its first and last
        /// double quote, leaving escapes such as \n as written. For msgid "Hello" the quotes sit at
        /// 6 and 12, so count is 6 and Substring(7, 5) gives Hello. Returns an empty string at end
        /// of input, which makePairs takes as the stop signal.
        /// </summary>
        private string getKey(StringReader reader)
        {
            string s = "";
            string line = "";
            while ((line = reader.ReadLine()) != null)
            {
                if (line.StartsWith("msgid"))
                {
                    int index = line.IndexOf('"');
                    int lastIndex = line.LastIndexOf('"');
                    int count = lastIndex - index;
                    // A count of 1 means the line holds only "" and the text is split over the
                    // following lines, each of which starts with a quote.
                    if (count == 1)
                    {
                        //Look for continuation message.
                        int nextChar = reader.Peek();
                        //if start of new message, stop looking.
                        while (nextChar == '"')
                        {
                            if ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith("\""))
                                {
                                    index = line.IndexOf('"');
                                    lastIndex = line.LastIndexOf('"');
                                    count = lastIndex - index;
                                    s += line.Substring(index + 1, count - 1);
                                    nextChar = reader.Peek();
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        s = line.Substring(index + 1, count - 1);
                    }
                    break;
                }
            }
            return s;
        }

        /// <summary>
        /// Same parsing as getKey, but for the next "msgstr" line. Lines in between, such as
        /// comments, are skipped.
        /// </summary>
        private string getValue(StringReader reader)
        {
            string s = "";
            string line = "";
            while ((line = reader.ReadLine()) != null)
            {
                if (line.StartsWith("msgstr"))
                {
                    int index = line.IndexOf('"');
                    int lastIndex = line.LastIndexOf('"');
                    int count = lastIndex - index;
                    if (count == 1)
                    {
                        //Look for continuation message.
                        int nextChar = reader.Peek();
                        //if start of new message, stop looking.
                        while (nextChar == '"')
                        {
                            if ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith("\""))
                                {
                                    index = line.IndexOf('"');
                                    lastIndex = line.LastIndexOf('"');
                                    count = lastIndex - index;
                                    s += line.Substring(index + 1, count - 1);
                                    nextChar = reader.Peek();
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        s = line.Substring(index + 1, count - 1);
                    }
                    break;
                }
            }
            return s;
        }

        /// <summary>
        /// Loops until getKey returns an empty string, so entries after an empty msgid with no
        /// continuation lines are not read. Dictionary.Add throws ArgumentException if the same
        /// msgid appears twice.
        /// </summary>
        private Dictionary<string, string> makePairs(string pairs)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            using (StringReader reader = new StringReader(pairs))
            {
                getFirstMessage(reader);
                string key = "";
                string value = "";
                while ((key = getKey(reader)) != "")
                {
                    value = getValue(reader);
                    dict.Add(key, value);
                }
            }
            return dict;
        }

        /// <summary>
        /// XmlTextWriter escapes the id attribute and the text. No XML declaration is written here;
        /// OnClickOK adds one before the result.
        /// </summary>
        private string ToXml(Dictionary<string, string> pairs)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            writer.WriteStartElement("translation");
            foreach (KeyValuePair<string, string> pair in pairs)
            {
                writer.WriteStartElement("string");
                writer.WriteAttributeString("id", pair.Key);
                writer.WriteValue(pair.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            // Close flushes the writer into stringWriter, so it must run before ToString.
            writer.Close();
            return stringWriter.ToString();
        }

        /// <summary>
        /// Reads the whole file into memory with File.OpenText before parsing.
        /// </summary>
        private string createNavigatorXML(string filename)
        {
            //Get the pairs from the po file.
            StreamReader reader = File.OpenText(filename);
            string contents = reader.ReadToEnd();
            reader.Close();
            Dictionary<string, string> dict = makePairs(contents);
            //return xml string of pairs.
            string xmlString = ToXml(dict);
            return xmlString;
        }
        #endregion
        private void OnClickOK(object sender, System.EventArgs e)
		{
			// Shows a wait cursor while msgfmt runs and the files are copied.
			Cursor.Current = Cursors.WaitCursor;
			string location = m_locationBox.Text;
			// The dialog closes with OK only once the locale is copied: the OK button sets no DialogResult
			// of its own, since under Mono a result once set closes the dialog even if set back to None.
			if(location.Length == 0)
			{
				this.DialogResult = DialogResult.None;
				MessageBox.Show(this, "Enter a valid location.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if(m_localeCode.Text.Length == 0)
			{
				this.DialogResult = DialogResult.None;
				MessageBox.Show(this, "Enter a valid locale code.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Both PO files must exist before anything is created in the temp folder.
			if(!File.Exists(Path.Combine(location,"Director.po")))
			{
				this.DialogResult = DialogResult.None;
				MessageBox.Show(this, "Folder does not contain Director.po file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            else if (!File.Exists(Path.Combine(location, "Flash.po")))
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show(this, "Folder does not contain Flash.po file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
			{ 
				// A fresh GUID-named folder keeps this run apart from any earlier output. The
				// whole folder is deleted once the copy is done.
				string tempFolder = Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString());
                string locMsgFolder = Path.Combine(tempFolder, "LC_MESSAGES");
				Directory.CreateDirectory(locMsgFolder);
				string poFile = Path.Combine(m_locationBox.Text,"Director.po");
				string moFile = Path.Combine(locMsgFolder,"Director.mo");
				// Paths are quoted so spaces survive. -c asks msgfmt to check the file, -v gives
				// verbose output and -o names the output file.
				string arguments = string.Format("-c -v -o \"{0}\" \"{1}\"",moFile,poFile);
				ProcessStartInfo p = new ProcessStartInfo(Path.Combine(FileManager.StartupPath,"msgfmt.exe"));
				p.Arguments = arguments;
				p.WorkingDirectory = locMsgFolder;
				p.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
				p.UseShellExecute = false;
                Process msgfmt;
                try
                {
                    msgfmt = System.Diagnostics.Process.Start(p);
                    // Waiting for exit matters: the .mo existence check below must see msgfmt's
                    // finished output.
                    msgfmt.WaitForExit();
                }
                catch (Exception ex)
                {
                    string metaMessage = string.Format("There was a problem launching msgfmt." +
                           "\n\nArguments:{0}\nError:{1}", arguments, ex.ToString());
                    this.DialogResult = DialogResult.None;
                    MessageBox.Show(this, metaMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

				// msgfmt's exit code is not read. Success is judged only by whether Director.mo
				// was written.
				if(!File.Exists(moFile))
				{
					string message = "There was a problem parsing director.po." +
						"\n\nPlease fix the error and test with msgfmt.exe before continuing.";
					this.DialogResult = DialogResult.None;
					MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

                string xmlString = createNavigatorXML(Path.Combine(m_locationBox.Text, "Flash.po"));
                // Flash.lxf goes next to Director.mo, so the single directory copy below carries
                // both files.
                StreamWriter stream = File.CreateText(Path.Combine(locMsgFolder, "Flash.lxf"));
                try {
                        // The declared utf-8 matches File.CreateText, which writes UTF-8.
                        stream.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                        stream.Write(xmlString);
                        stream.Close();
                }
                finally {
			        if (stream != null)
				        ((IDisposable)(stream)).Dispose();
		        }
       

				// Built with Path.Combine, so the separator is the local platform's.
				string controllerPath =  Path.Combine("locale",m_localeCode.Text);
				C4System.Instance.FileManager.CopyDirectoryToController(locMsgFolder,controllerPath,true);

				Directory.Delete(tempFolder,true);
				// This is the only place the result becomes OK, and it is reached after the copy
				// and the cleanup.
				this.DialogResult = DialogResult.OK;
			}
			Cursor.Current = Cursors.Default;
		}
	}
}
