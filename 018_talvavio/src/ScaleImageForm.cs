/*
 * Shows a small progress dialog while a thread pool worker writes resized copies of a list of
 * image files into subfolders of m_tempPath, one subfolder per screen resolution. The caller fills
 * FileNames, the paths, the flags and AgentScreenResolutions before the form loads. On load, Start
 * copies the file list, sizes the progress bar and queues either ScaleImages or CheckResImages.
 * The worker reports through UpdateProgressText and IncrementProgressValue, which marshal onto the
 * UI thread, and ends by calling Exit, which sets DialogResult and closes the form. Cancel only
 * raises the locked Stop flag, which the worker reads between files, and the names it handled are
 * collected in m_pictureArray.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Quasario.Client;
using log4net;

namespace talvavio
{
	public class ScaleImageForm : Form
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// These delegates let BeginInvoke call Exit and UpdateProgressText again on the UI thread,
    /// carrying their argument.
    /// </summary>
    private delegate void ExitDelegate(DialogResult result);
    private delegate void UpdateProgressTextHandler(string text);

    private System.Windows.Forms.Button m_cancelButton;
    private System.Windows.Forms.Label m_label;
    private System.Windows.Forms.ProgressBar m_progressBar;

    private System.ComponentModel.Container components = null;

    public string m_tempPath = "";
    public string m_picturePath = "";
    /// <summary>
    /// The worker thread fills this list. ScaleImages adds one generated name per file, and
    /// CheckResImages adds the plain file name once for each missing folder, so the same name can
    /// appear more than once.
    /// </summary>
    public ArrayList m_pictureArray = new ArrayList();

    public string[] FileNames;
    
    /// <summary>
    /// The UI thread writes this flag and the worker reads it, so both go through the Stop
    /// property, which locks.
    /// </summary>
    public bool m_stop = false;
    public bool m_useGrayLetterbox = false;
    public bool m_checkResFiles = false;
    /// <summary>
    /// This value only sizes the progress bar in check mode: 5 files and 2 missing folders give a
    /// maximum of 10.
    /// </summary>
    public int m_MissingDirectories;
    private ScreenResolutions m_agentScreenResolutions;

    public ScaleImageForm()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		#region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
		{
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.m_label = new System.Windows.Forms.Label();
      this.m_progressBar = new System.Windows.Forms.ProgressBar();
      this.SuspendLayout();
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_cancelButton.Location = new System.Drawing.Point(302, 57);
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.TabIndex = 5;
      this.m_cancelButton.Text = "Cancel";
      this.m_cancelButton.Click += new System.EventHandler(this.OnClickCancel);
      // 
      // m_label
      // 
      this.m_label.Location = new System.Drawing.Point(9, 9);
      this.m_label.Name = "m_label";
      this.m_label.Size = new System.Drawing.Size(368, 23);
      this.m_label.TabIndex = 4;
      this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_progressBar
      // 
      this.m_progressBar.Location = new System.Drawing.Point(9, 33);
      this.m_progressBar.Name = "m_progressBar";
      this.m_progressBar.Size = new System.Drawing.Size(368, 16);
      this.m_progressBar.TabIndex = 3;
      // 
      // ScaleImageForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(386, 88);
      this.ControlBox = false;
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_label);
      this.Controls.Add(this.m_progressBar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ScaleImageForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Scaling Images";
      this.Load += new System.EventHandler(this.OnLoad);
      this.ResumeLayout(false);
    }
		#endregion

    private void OnLoad(object sender, EventArgs e)
    {
			// Posting Start lets Load return first, so the dialog is shown before the files are
			// counted and the worker is queued.
			this.BeginInvoke(new MethodInvoker(Start));
    }

		private void Start()
		{
			this.Update();
      ArrayList q = new ArrayList();

      try
			{
				int count = 0;
				// A null FileNames throws here and lands in the catch below, so no worker is
				// queued.
				foreach (string filename in this.FileNames)
				{
          q.Add(filename);
          count++;
				}

        if (m_checkResFiles)
        {
          this.m_progressBar.Maximum = count * this.m_MissingDirectories;
          this.m_progressBar.Value = 0;
          // The worker gets its own copy of the list in q rather than reading FileNames.
          ThreadPool.QueueUserWorkItem(new WaitCallback(CheckResImages), q);
        }
        else
        {
          this.m_progressBar.Maximum = count;
          this.m_progressBar.Value = 0;
          ThreadPool.QueueUserWorkItem(new WaitCallback(ScaleImages), q);
        }
      }
			catch (Exception e)
			{
				C4System.Instance.ShowMessageBox("Unable to scale images.", "Error scaling images...", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        log.Error("Error scaling images", e);
      }      
		}

		private void UpdateProgressText(string text)
		{
			// When a worker thread calls this, it queues the same call on the UI thread and
			// returns at once without waiting.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new UpdateProgressTextHandler(UpdateProgressText), new object[]{text});
				return;
			}

			this.m_label.Text = text;
    }

		private void IncrementProgressValue()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(IncrementProgressValue));
				return;
			}

			// Value is capped at Maximum, so any extra increments leave the bar full instead of
			// throwing.
			if (this.m_progressBar.Value < this.m_progressBar.Maximum)
				this.m_progressBar.Value += 1;
    }

    public ScreenResolutions AgentScreenResolutions
    {
      get
      {
        return m_agentScreenResolutions;
      }
      set
      {
        m_agentScreenResolutions = value;
      }
    }

		private bool Stop
		{
			get
			{
				lock (this)
				{
					return this.m_stop;
				}
			}
			set 
			{
				lock (this)
				{
					this.m_stop = value;
				}
			}
		}
    
    /// <summary>
    /// Runs on a thread pool thread. For each file it saves the thumbnail, then every touch-screen
    /// resolution, then the original size, and only then lists its name in m_pictureArray.
    /// </summary>
    private void ScaleImages(object o)
    {
      DialogResult result = DialogResult.OK;

      ArrayList files = o as ArrayList;
      if (files != null)
      {
        foreach (string filename in files)
        {
          // The name is the file's base name plus "_C4" and a new GUID. Every size of one file is
          // saved under this name, and no two files share it.
          string calendarItemThumb = System.IO.Path.GetFileNameWithoutExtension(filename) + "_C4" + System.Guid.NewGuid().ToString() + ".jpg";

          // Stop is checked before and after each file, so a cancel takes effect between files and
          // never partway through one.
          if (this.Stop)
          {
            result = DialogResult.Cancel;
            break;
          }

          this.UpdateProgressText(string.Format("{0}...", filename));
          this.IncrementProgressValue();

          try
          {
            // The using block disposes the image, which releases the source file once all its
            // sizes are saved.
            using (Image image = Image.FromFile(filename))
            {
              // The thumbnail is saved first, then each resolution, then the original size, each
              // into the folder named after its resolution.
              string folder = System.IO.Path.Combine(this.m_tempPath, AgentScreenResolutions.Thumbnail.ToString());
              C4System.Instance.FileManager.SaveScaleImage(image, AgentScreenResolutions.Thumbnail.ScreenSize, folder, calendarItemThumb, false, false, this.m_useGrayLetterbox);

              foreach(ScreenResolution sRes in AgentScreenResolutions.Resolutions)
              {
                folder = System.IO.Path.Combine(this.m_tempPath, sRes.ToString());
                C4System.Instance.FileManager.SaveScaleImage(image, sRes.ScreenSize, folder, calendarItemThumb, true, true, this.m_useGrayLetterbox);
              }

              folder = System.IO.Path.Combine(this.m_tempPath, AgentScreenResolutions.Original.ToString());
              C4System.Instance.FileManager.SaveScaleImage(image, AgentScreenResolutions.Original.ScreenSize, folder, calendarItemThumb, true, false, this.m_useGrayLetterbox);
              // The name is added only when every save for the file succeeded, because a throw
              // skips straight to the catch.
              this.m_pictureArray.Add(calendarItemThumb);
          }            
          }
          catch(Exception e)
          {
            // A failure is reported and logged for that file, and the loop then goes on to the
            // next file.
            C4System.Instance.ShowMessageBox("Error converting image: " + filename, "Error converting image...", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            log.Error(string.Format("Error converting image: {0}", filename), e);
          }

          if (this.Stop)
          {
            result = DialogResult.Cancel;
            break;
          }
        }
      }

      this.Exit(result);
    }

    private void CheckResImages(object o)
    {
      DialogResult result = DialogResult.OK;
      ArrayList files = o as ArrayList;
      if (files != null)
      {
        // Only resolutions whose folder is missing under m_picturePath are processed. Each file is
        // scaled into the same-named folder under m_tempPath and keeps its own file name.
        foreach (ScreenResolution sRes in AgentScreenResolutions.Resolutions)
        {
          string path = System.IO.Path.Combine(this.m_picturePath, sRes.ToString());          
          if (!System.IO.Directory.Exists(path))
          {
           
            foreach (string filename in files)
            {
              string calendarItemThumbNoC4 = System.IO.Path.GetFileName(filename);
              this.m_pictureArray.Add(calendarItemThumbNoC4);

              if (this.Stop)
              {
                result = DialogResult.Cancel;
                // This break leaves only the file loop. The resolution loop goes on, and each
                // later missing folder adds its first file name before its own Stop check ends
                // that loop.
                break;
              }

              this.UpdateProgressText(string.Format("{0}...", filename));
              this.IncrementProgressValue();

              try
              {
                using (Image image = Image.FromFile(filename))
                {                                  
                  string folder = System.IO.Path.Combine(this.m_tempPath, sRes.ToString());
                  
                  C4System.Instance.FileManager.SaveScaleImage(image, sRes.ScreenSize, folder, calendarItemThumbNoC4, true, true, this.m_useGrayLetterbox);
                }
              }
              catch (Exception e)
              {
                C4System.Instance.ShowMessageBox("Error converting image: " + filename, "Error converting image...", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                log.Error(string.Format("Error converting image: {0}", filename), e);
              }

              if (this.Stop)
              {
                result = DialogResult.Cancel;
                break;
              }
            }
          }
        }
      }

      this.Exit(result);
    }

    /// <summary>
    /// Both workers finish here, and the call is marshalled because they run off the UI thread.
    /// </summary>
    private void Exit(DialogResult result)
    {
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ExitDelegate(Exit), new object[]{result});
				return;
			}

			// On a form shown with ShowDialog, this result is what the caller gets back.
			this.DialogResult = result;
			this.Close();
    }


    private void OnClickCancel(object sender, EventArgs e)
    {
      // The dialog stays open until the worker reaches its next Stop check and calls Exit with
      // Cancel.
      this.Stop = true;
    }
  }
}
