/*
 * Modal dialog that edits an announcement's image and display content and returns the choices
 * through its DisplayText, DisplayVar and ImageFile properties; the announcement object itself is
 * left unchanged. The image comes either from a file in the controller's media\announcements
 * share, which is listed, added to and deleted through C4System's FileManager, or from a web
 * address loaded asynchronously into the picture box. The display content is either free text or a
 * boolean variable picked from VariableManager. The constructor fills both dropdowns before
 * restoring the announcement's current values, and the radio-button handlers enable only the
 * controls of the chosen mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using prirador.Properties;

using Quasario.Client;

using System.IO;
using Quasario.Common;

namespace prirador
{
    public class NavigatorForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxDisplay;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private Button buttonImageDelete;
        private Button buttonImageAdd;
        private ComboBox comboBoxImageFiles;
        private RadioButton radioButtonFile;
        private RadioButton radioButtonUrl;
        private TextBox textBoxUrl;
        private Button buttonLoadUrl;
        private PictureBox pictureBoxImage;
        private RadioButton radioButtonText;
        private ComboBox comboBoxVariables;
        private RadioButton radioButtonVariable;
        private GroupBox groupBox1;
        private GroupBox groupBox2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the form's resources. radioButtonFile and radioButtonText can
        /// both start checked because they sit in different group boxes and so belong to separate
        /// radio groups.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigatorForm));
            this.textBoxDisplay = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonImageDelete = new System.Windows.Forms.Button();
            this.buttonImageAdd = new System.Windows.Forms.Button();
            this.comboBoxImageFiles = new System.Windows.Forms.ComboBox();
            this.radioButtonFile = new System.Windows.Forms.RadioButton();
            this.radioButtonUrl = new System.Windows.Forms.RadioButton();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.buttonLoadUrl = new System.Windows.Forms.Button();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.radioButtonText = new System.Windows.Forms.RadioButton();
            this.comboBoxVariables = new System.Windows.Forms.ComboBox();
            this.radioButtonVariable = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxDisplay
            // 
            resources.ApplyResources(this.textBoxDisplay, "textBoxDisplay");
            this.textBoxDisplay.Name = "textBoxDisplay";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonImageDelete
            // 
            resources.ApplyResources(this.buttonImageDelete, "buttonImageDelete");
            this.buttonImageDelete.Name = "buttonImageDelete";
            this.buttonImageDelete.UseVisualStyleBackColor = true;
            this.buttonImageDelete.Click += new System.EventHandler(this.buttonImageDelete_Click);
            // 
            // buttonImageAdd
            // 
            resources.ApplyResources(this.buttonImageAdd, "buttonImageAdd");
            this.buttonImageAdd.Name = "buttonImageAdd";
            this.buttonImageAdd.UseVisualStyleBackColor = true;
            this.buttonImageAdd.Click += new System.EventHandler(this.buttonImageAdd_Click);
            // 
            // comboBoxImageFiles
            // 
            this.comboBoxImageFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageFiles.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxImageFiles, "comboBoxImageFiles");
            this.comboBoxImageFiles.Name = "comboBoxImageFiles";
            this.comboBoxImageFiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxImageFiles_SelectedIndexChanged);
            // 
            // radioButtonFile
            // 
            resources.ApplyResources(this.radioButtonFile, "radioButtonFile");
            this.radioButtonFile.Checked = true;
            this.radioButtonFile.Name = "radioButtonFile";
            this.radioButtonFile.TabStop = true;
            this.radioButtonFile.UseVisualStyleBackColor = true;
            this.radioButtonFile.CheckedChanged += new System.EventHandler(this.radioButtonFile_CheckedChanged);
            // 
            // radioButtonUrl
            // 
            resources.ApplyResources(this.radioButtonUrl, "radioButtonUrl");
            this.radioButtonUrl.Name = "radioButtonUrl";
            this.radioButtonUrl.UseVisualStyleBackColor = true;
            // 
            // textBoxUrl
            // 
            resources.ApplyResources(this.textBoxUrl, "textBoxUrl");
            this.textBoxUrl.Name = "textBoxUrl";
            // 
            // buttonLoadUrl
            // 
            resources.ApplyResources(this.buttonLoadUrl, "buttonLoadUrl");
            this.buttonLoadUrl.Name = "buttonLoadUrl";
            this.buttonLoadUrl.UseVisualStyleBackColor = true;
            this.buttonLoadUrl.Click += new System.EventHandler(this.buttonLoadUrl_Click);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BackColor = System.Drawing.Color.White;
            this.pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxImage.ErrorImage = global::prirador.Properties.Resources.NoImage;
            this.pictureBoxImage.InitialImage = global::prirador.Properties.Resources.NoImage;
            resources.ApplyResources(this.pictureBoxImage, "pictureBoxImage");
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.pictureBoxImage_LoadCompleted);
            // 
            // radioButtonText
            // 
            resources.ApplyResources(this.radioButtonText, "radioButtonText");
            this.radioButtonText.Checked = true;
            this.radioButtonText.Name = "radioButtonText";
            this.radioButtonText.TabStop = true;
            this.radioButtonText.UseVisualStyleBackColor = true;
            this.radioButtonText.CheckedChanged += new System.EventHandler(this.radioButtonText_CheckedChanged);
            // 
            // comboBoxVariables
            // 
            this.comboBoxVariables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxVariables, "comboBoxVariables");
            this.comboBoxVariables.FormattingEnabled = true;
            this.comboBoxVariables.Name = "comboBoxVariables";
            this.comboBoxVariables.SelectedIndexChanged += new System.EventHandler(this.comboBoxVariables_SelectedIndexChanged);
            // 
            // radioButtonVariable
            // 
            resources.ApplyResources(this.radioButtonVariable, "radioButtonVariable");
            this.radioButtonVariable.Name = "radioButtonVariable";
            this.radioButtonVariable.UseVisualStyleBackColor = true;
            this.radioButtonVariable.CheckedChanged += new System.EventHandler(this.radioButtonVariable_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxImage);
            this.groupBox1.Controls.Add(this.radioButtonFile);
            this.groupBox1.Controls.Add(this.radioButtonUrl);
            this.groupBox1.Controls.Add(this.comboBoxImageFiles);
            this.groupBox1.Controls.Add(this.textBoxUrl);
            this.groupBox1.Controls.Add(this.buttonLoadUrl);
            this.groupBox1.Controls.Add(this.buttonImageAdd);
            this.groupBox1.Controls.Add(this.buttonImageDelete);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonVariable);
            this.groupBox2.Controls.Add(this.textBoxDisplay);
            this.groupBox2.Controls.Add(this.comboBoxVariables);
            this.groupBox2.Controls.Add(this.radioButtonText);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // NavigatorForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NavigatorForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        public NavigatorForm(Announcement announcement)
        {
            InitializeComponent();

            // populate image file combo box
            PopulateImageFiles(false);
            // Runs before variable mode is switched on below, so the combo already holds and
            // selects the matching variable by the time that mode is shown.
            PopulateVariableDropdown(announcement.DisplayDeviceID, announcement.DisplayVariableID);

            // if there is an image file, see if its url or a controller filename
            // and populate the image control and combo box or url textbox accordingly
            if (!string.IsNullOrEmpty(announcement.ImageFile))
            {
                // Only a value beginning with "http:" or "https:" is treated as a web address and loaded
                // asynchronously; any other value is looked up as a file name under the
                // controller's announcement folder.
                if (announcement.ImageFile.StartsWith("http:") || announcement.ImageFile.StartsWith("https:"))
                {
                    // Checking the URL button unchecks radioButtonFile in the same group box. That
                    // fires radioButtonFile_CheckedChanged, which switches the enabled controls to
                    // URL mode.
                    radioButtonUrl.Checked  = true;
                    textBoxUrl.Text         = announcement.ImageFile;
                    pictureBoxImage.LoadAsync(announcement.ImageFile);                    
                }
                else
                { 
                    // Shows the stored name and loads the picture directly from the controller. If
                    // nothing comes back, the error image is shown instead of a blank box.
                    comboBoxImageFiles.Text = announcement.ImageFile;
                    Image image = C4System.Instance.FileManager.LoadAnnouncementImageOnController(announcement.ImageFile);
                    if (image != null)
                        pictureBoxImage.Image = image;
                    else
                        pictureBoxImage.Image = pictureBoxImage.ErrorImage;
                }
            }
            else
            {
                pictureBoxImage.Image = pictureBoxImage.ErrorImage;
            }
            textBoxDisplay.Text = announcement.DisplayText;
            // Variable mode applies only when both IDs are nonzero; device 0 with variable 5, for
            // example, stays in text mode.
            if (announcement.DisplayDeviceID != 0 && announcement.DisplayVariableID != 0)
            {
                // display text is a variable, so clear the text...
                textBoxDisplay.Text = "";
                radioButtonVariable.Checked = true;
            }
                
        }

        /// <summary>
        /// Returns null whenever text mode is not selected, which keeps that case distinct from an
        /// empty string typed in text mode.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (!radioButtonText.Checked)
                    return null;
                return textBoxDisplay.Text;
            }
        }

        /// <summary>
        /// Returns null in text mode, and also in variable mode when nothing is selected in the
        /// combo.
        /// </summary>
        public Variable DisplayVar
        {
            get
            {
                if (radioButtonVariable.Checked)
                {
                    if (comboBoxVariables.SelectedItem != null)
                    {
                        Variable v = comboBoxVariables.SelectedItem as Variable;
                        return v;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the URL text in URL mode and the combo's file name otherwise. Either may be
        /// empty, and nothing here checks that the URL actually loaded.
        /// </summary>
        public string ImageFile
        {
            get
            {
                if (radioButtonUrl.Checked)
                    return textBoxUrl.Text;
                else
                    return comboBoxImageFiles.Text;
            }
        }

        /// <summary>
        /// This is the only handler in the image-source group. The box holds just two radio
        /// buttons, so any change to radioButtonFile means the URL button flipped the other way,
        /// and both sets of controls are updated here.
        /// </summary>
        private void radioButtonFile_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxImageFiles.Enabled  = radioButtonFile.Checked;
            buttonImageAdd.Enabled      = radioButtonFile.Checked;
            buttonImageDelete.Enabled   = radioButtonFile.Checked;

            textBoxUrl.Enabled          = radioButtonUrl.Checked;
            buttonLoadUrl.Enabled       = radioButtonUrl.Checked;
        }

        /// <summary>
        /// Copies each chosen file to the controller only if the existing announcement images (jpg,
        /// png, bmp and gif combined) plus the new file stay within Agent.MAX_IMAGE_BYTES. For
        /// example, 9,500,000 existing bytes plus a 600,000-byte file gives 10,100,000, which
        /// exceeds 10,000,000, so the file is refused.
        /// </summary>
        private void buttonImageAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title            = "Select New Image File";
            dialog.Filter           = "Image Files(*.jpg;*.png;*.bmp;*.gif)|*.jpg;*.png;*.bmp;*.gif";
            dialog.Multiselect      = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string destination  = Path.Combine(Path.Combine("media", "announcements"));
                foreach (string fileName in dialog.FileNames)
                {
                    string directory    = Path.GetDirectoryName(fileName);
                    string file         = Path.GetFileName(fileName);

                    FileInfo fi = new FileInfo(fileName);
                    long addedSize = fi.Length;

                    string displayDir = string.Format(@"\\{0}\{1}", C4System.Instance.Controller.IPAddress, Path.Combine("media", "announcements"));

                    // The total is recomputed on every pass of the loop, so files copied earlier
                    // in the same selection count against the limit for later ones.
                    long totalSize = C4System.Instance.FileManager.GetDirectorySize(displayDir, "*.jpg");
                    totalSize += C4System.Instance.FileManager.GetDirectorySize(displayDir, "*.png");
                    totalSize += C4System.Instance.FileManager.GetDirectorySize(displayDir, "*.bmp");
                    totalSize += C4System.Instance.FileManager.GetDirectorySize(displayDir, "*.gif");

                    if ((totalSize + addedSize) > Agent.MAX_IMAGE_BYTES)
                    {
                        MessageBox.Show(string.Format("There is not enough space to add the image file(s).\nAnnouncement images currently take up {0} bytes out of {1} allowed.\nTry deleting files that are not in use.", totalSize, Agent.MAX_IMAGE_BYTES), "Image file limit reached", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Returning stops the whole batch; files already copied in earlier passes
                        // stay on the controller.
                        return;
                    }
                    else
                    {
                        C4System.Instance.FileManager.CopyFileToController(destination, directory, file);
                        // Passing true reselects the previously shown file if it is still listed,
                        // otherwise the first entry.
                        PopulateImageFiles(true);
                    }

                    
                }
            }
        }

        /// <summary>
        /// Gathers the announcement images from the controller share and lets the user pick several
        /// in SelectMediaForm. Each chosen name is deleted from media\announcements, then the
        /// dropdown is refreshed.
        /// </summary>
        private void buttonImageDelete_Click(object sender, EventArgs e)
        {
            string pathOnController     = string.Format(@"\\{0}\{1}", C4System.Instance.Controller.IPAddress, Path.Combine("media", "announcements"));
            
            System.Collections.ArrayList fileListJpg    = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.jpg", true);
            System.Collections.ArrayList fileListPng    = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.png", true);
            System.Collections.ArrayList fileListBmp    = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.bmp", true);
            System.Collections.ArrayList fileListGif    = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.gif", true);
            
            // The jpg list itself receives the other lists, so fileList and fileListJpg are the
            // same object. The order is jpg, png, bmp, then gif.
            System.Collections.ArrayList fileList       = fileListJpg;
            fileList.AddRange(fileListPng);
            fileList.AddRange(fileListBmp);
            fileList.AddRange(fileListGif);
            
            if (fileList.Count != 0)
            {
                SelectMediaForm form = new SelectMediaForm(fileList, "Delete Announcement Image");
                DialogResult dialogResult = form.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    ListBox.SelectedObjectCollection selectedFiles = form.SelectedFiles;
                    foreach (string file in selectedFiles)
                    {
                        // Skips empty entries so that no delete is issued for a blank name.
                        if (file != "")
                        {
                            C4System.Instance.FileManager.DeleteFileOnController(Path.Combine("media", "announcements"), file);
                        }
                    }

                    // repopulate the dropdown
                    PopulateImageFiles(true);
                }
                // Disposed whether or not OK was pressed, because a form shown with ShowDialog is
                // not disposed when it closes.
                form.Dispose();
            }
            else
            {
                MessageBox.Show("Could not locate any image files on controller.", "Delete Image File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds every boolean variable to the combo and selects the one whose device and variable
        /// IDs both match. If none matches, selectedVar stays null and nothing is selected; if
        /// several match, the last one wins.
        /// </summary>
        private void PopulateVariableDropdown(int devID, int varID)
        {

            System.Collections.ArrayList variables = C4System.Instance.VariableManager.GetVariablesOfType(VariableType.BOOLEAN, true);
            Variable selectedVar = null;
            if (variables.Count > 0)
            {
                foreach (Variable variable in variables)
                {
                    comboBoxVariables.Items.Add(variable);

                    if (variable.DeviceID == devID && variable.VariableID == varID)
                    {
                        selectedVar = variable;
                    }
                }
            }

            comboBoxVariables.SelectedItem = selectedVar;
        }

        /// <summary>
        /// Rebuilds the image list from the controller, saving the current text before Items.Clear
        /// so it can be reselected. With items a.jpg and b.png and b.png shown, passing true
        /// selects index 1; if b.png was deleted, index 0 is chosen. When the share holds no
        /// images, the method returns early and the combo is left empty.
        /// </summary>
        private void PopulateImageFiles(bool selectFile)
        {
            string currentImage = comboBoxImageFiles.Text;
            comboBoxImageFiles.Items.Clear();

            string pathOnController = string.Format(@"\\{0}\{1}", C4System.Instance.Controller.IPAddress, Path.Combine("media", "announcements"));
            System.Collections.ArrayList fileListJpg = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.jpg", true);
            System.Collections.ArrayList fileListPng = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.png", true);
            System.Collections.ArrayList fileListBmp = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.bmp", true);
            System.Collections.ArrayList fileListGif = C4System.Instance.FileManager.GetAllFilesInDirectory(pathOnController, "*.gif", true);

            System.Collections.ArrayList fileList = fileListJpg;
            fileList.AddRange(fileListPng);
            fileList.AddRange(fileListBmp);
            fileList.AddRange(fileListGif);

            if (fileList.Count == 0)
            {
                return; 
            }

            foreach (string file in fileList)
            {
                comboBoxImageFiles.Items.Add(file);
            }

            // select one of the file names
            if (selectFile)
            {
                int index = 0;
                if (comboBoxImageFiles.Items.Contains(currentImage))
                    index = comboBoxImageFiles.Items.IndexOf(currentImage);
                comboBoxImageFiles.SelectedIndex = index;
            }
            
        }

        /// <summary>
        /// LoadAsync only starts the download and then returns. These catches handle failures
        /// raised while starting it; errors during the download arrive later in
        /// pictureBoxImage_LoadCompleted.
        /// </summary>
        private void buttonLoadUrl_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBoxImage.LoadAsync(textBoxUrl.Text);
            }
            catch (InvalidOperationException err)
            {
                MessageBox.Show(this, "Unable to load the specified URL. Reason: " + err.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, "Unable to load the specified URL. Reason: " + err.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
        }

        /// <summary>
        /// Runs when an asynchronous URL load ends, which can be after the dialog has closed. A
        /// disposed form can no longer own a message box, so in that case the message is shown
        /// without an owner.
        /// </summary>
        private void pictureBoxImage_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if(IsDisposed)
                    MessageBox.Show("Unable to load the specified URL. Reason: " + e.Error.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(this, "Unable to load the specified URL. Reason: " + e.Error.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Loads the selected file straight from the controller for preview, falling back to the
        /// error image when nothing is returned.
        /// </summary>
        private void comboBoxImageFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            Image image = C4System.Instance.FileManager.LoadAnnouncementImageOnController(comboBoxImageFiles.SelectedItem.ToString());
            if (image != null)
                pictureBoxImage.Image = image;
            else
                pictureBoxImage.Image = pictureBoxImage.ErrorImage;
        }

        /// <summary>
        /// Disables free text and enables the variable list; radioButtonText_CheckedChanged does
        /// the reverse.
        /// </summary>
        private void radioButtonVariable_CheckedChanged(object sender, EventArgs e)
        {
            textBoxDisplay.Enabled = false;
            comboBoxVariables.Enabled = true;
        }

        private void comboBoxVariables_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void radioButtonText_CheckedChanged(object sender, EventArgs e)
        {
            textBoxDisplay.Enabled = true;
            comboBoxVariables.Enabled = false;
        }
    }
}
