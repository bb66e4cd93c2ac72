/*
 * Modal dialog that gathers what an update needs: the chosen version, the updates URL and an
 * optional notification email address. Once the form has shown, it asks the Agent for versions and
 * binds them to a drop-down list. The advanced section holds the URL and the version picker and
 * resizes the dialog when toggled. The URL changes only through EditUrlForm, after which versions
 * are reloaded for the new address.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace garvador
{
  // ============================================================================
  // UpdateForm - dialog to present options to the user and begin a system update
  public class UpdateForm : Form
  {
    private TextBox m_addressTextBox;
    private Button m_updateButton;
    private Button m_cancelButton;
    private CheckBox m_emailCheckBox;
    private Button m_advancedButton;
    private Label label1;
    private System.ComponentModel.Container components;
    private Label label2;                  // Advanced
    private TextBox m_urlBox;              // Advanced
    private Label label3;                  // Advanced
    private ComboBox m_versionCombo;       // Advanced
    private bool m_advanced;               // Advanced
    private Button m_editURLButton;        // Advanced
    private Label label4;
    private Label label5;
    private GroupBox m_advancedGroup;
    private PictureBox pictureBox1;
    private Agent m_agent;

    // ------------------------------------------------
    // Constructor - initialize members and components
    public UpdateForm(Agent agent)
    {
      // SetAdvanced runs right after InitializeComponent so the dialog opens collapsed at 224
      // pixels high.
      InitializeComponent();
      SetAdvanced(false);

      m_agent = agent;
      m_emailCheckBox.Checked = false;
      // The address box starts disabled to match the unchecked box; OnEmailBoxCheckChanged keeps
      // the two in step after that.
      m_addressTextBox.Enabled = false;
    }

    // -----------------------------------------------------------------------
    // Dispose - Clean up any resources being used.
    protected override void Dispose(bool disposing)
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    // ---------------------------------------------------------------------------
    // InitializeComponent - This method is required for Windows Forms designer support.
    // Do not modify the contents of this method with the code editor.
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateForm));
      this.m_addressTextBox = new System.Windows.Forms.TextBox();
      this.m_updateButton = new System.Windows.Forms.Button();
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.m_emailCheckBox = new System.Windows.Forms.CheckBox();
      this.m_advancedButton = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.m_advancedGroup = new System.Windows.Forms.GroupBox();
      this.m_editURLButton = new System.Windows.Forms.Button();
      this.m_versionCombo = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.m_urlBox = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.m_advancedGroup.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_addressTextBox
      // 
      this.m_addressTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
      this.m_addressTextBox.Location = new System.Drawing.Point(104, 72);
      this.m_addressTextBox.Name = "m_addressTextBox";
      this.m_addressTextBox.Size = new System.Drawing.Size(352, 20);
      this.m_addressTextBox.TabIndex = 3;
      this.m_addressTextBox.Text = "";
      // 
      // m_updateButton
      // 
      this.m_updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_updateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_updateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_updateButton.Location = new System.Drawing.Point(280, 256);
      this.m_updateButton.Name = "m_updateButton";
      this.m_updateButton.Size = new System.Drawing.Size(88, 23);
      this.m_updateButton.TabIndex = 6;
      this.m_updateButton.Text = "Begin Update";
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_cancelButton.Location = new System.Drawing.Point(376, 256);
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.Size = new System.Drawing.Size(88, 23);
      this.m_cancelButton.TabIndex = 7;
      this.m_cancelButton.Text = "Cancel";
      // 
      // m_emailCheckBox
      // 
      this.m_emailCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_emailCheckBox.Location = new System.Drawing.Point(8, 48);
      this.m_emailCheckBox.Name = "m_emailCheckBox";
      this.m_emailCheckBox.Size = new System.Drawing.Size(448, 24);
      this.m_emailCheckBox.TabIndex = 1;
      this.m_emailCheckBox.Text = "Send Email on Completion (Email Notifications and Remote Access must be enabled)" +
          "";
      this.m_emailCheckBox.CheckedChanged += new System.EventHandler(this.OnEmailBoxCheckChanged);
      // 
      // m_advancedButton
      // 
      this.m_advancedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_advancedButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_advancedButton.Location = new System.Drawing.Point(8, 256);
      this.m_advancedButton.Name = "m_advancedButton";
      this.m_advancedButton.Size = new System.Drawing.Size(88, 23);
      this.m_advancedButton.TabIndex = 8;
      this.m_advancedButton.Text = "Advanced >>";
      this.m_advancedButton.Click += new System.EventHandler(this.OnClickAdvanced);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 72);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(88, 23);
      this.label1.TabIndex = 2;
      this.label1.Text = "Email Address:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_advancedGroup
      // 
      this.m_advancedGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_advancedGroup.Controls.Add(this.m_editURLButton);
      this.m_advancedGroup.Controls.Add(this.m_versionCombo);
      this.m_advancedGroup.Controls.Add(this.label3);
      this.m_advancedGroup.Controls.Add(this.m_urlBox);
      this.m_advancedGroup.Controls.Add(this.label2);
      this.m_advancedGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_advancedGroup.Location = new System.Drawing.Point(8, 160);
      this.m_advancedGroup.Name = "m_advancedGroup";
      this.m_advancedGroup.Size = new System.Drawing.Size(456, 88);
      this.m_advancedGroup.TabIndex = 5;
      this.m_advancedGroup.TabStop = false;
      this.m_advancedGroup.Text = "Advanced";
      // 
      // m_editURLButton
      // 
      this.m_editURLButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_editURLButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_editURLButton.Location = new System.Drawing.Point(400, 23);
      this.m_editURLButton.Name = "m_editURLButton";
      this.m_editURLButton.Size = new System.Drawing.Size(40, 23);
      this.m_editURLButton.TabIndex = 2;
      this.m_editURLButton.Text = "Edit...";
      this.m_editURLButton.Click += new System.EventHandler(this.OnClickEditURL);
      // 
      // m_versionCombo
      // 
      this.m_versionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_versionCombo.Location = new System.Drawing.Point(104, 56);
      this.m_versionCombo.Name = "m_versionCombo";
      this.m_versionCombo.Size = new System.Drawing.Size(128, 21);
      this.m_versionCombo.TabIndex = 4;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(16, 56);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(88, 23);
      this.label3.TabIndex = 3;
      this.label3.Text = "Version:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_urlBox
      // 
      this.m_urlBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.m_urlBox.Location = new System.Drawing.Point(104, 24);
      this.m_urlBox.Name = "m_urlBox";
      this.m_urlBox.ReadOnly = true;
      this.m_urlBox.Size = new System.Drawing.Size(280, 20);
      this.m_urlBox.TabIndex = 1;
      this.m_urlBox.Text = "";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 24);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(88, 23);
      this.label2.TabIndex = 0;
      this.label2.Text = "Updates URL:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 8);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(472, 32);
      this.label4.TabIndex = 0;
      this.label4.Text = "You are about to begin an update for all devices in your project.  The time requi" +
          "red to update will depend on the Internet connection speed and number of device" +
          "s to update.";
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(32, 104);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(432, 40);
      this.label5.TabIndex = 4;
      this.label5.Text = "Warning: During the update process, do not modify the project configuration and " +
          "do not remove power from any device.  System operation will be limited and the p" +
          "roject will be locked until the update is complete.";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(8, 104);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(24, 16);
      this.pictureBox1.TabIndex = 13;
      this.pictureBox1.TabStop = false;
      // 
      // UpdateForm
      // 
      this.AcceptButton = this.m_updateButton;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.m_cancelButton;
      this.ClientSize = new System.Drawing.Size(474, 288);
      this.ControlBox = false;
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.m_advancedGroup);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.m_advancedButton);
      this.Controls.Add(this.m_emailCheckBox);
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_updateButton);
      this.Controls.Add(this.m_addressTextBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "UpdateForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Update System";
      this.Load += new System.EventHandler(this.OnLoad);
      this.m_advancedGroup.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    /// <summary>
    /// BeginInvoke queues RefreshVersions until the load has finished, so the dialog is drawn
    /// before the blocking version request starts.
    /// </summary>
    private void OnLoad(object sender, System.EventArgs e)
    {
      // Refresh after showing window
      BeginInvoke(new MethodInvoker(RefreshVersions));
    }

    private void RefreshVersions()
    {
      // Repaints now because GetVersions below can hold the UI thread on web service or driver
      // calls.
      Refresh();
      Cursor.Current = Cursors.WaitCursor;
      ArrayList m_versions = m_agent.GetVersions(URL);
      // With no DisplayMember set, the list shows each Version through its ToString, so USB
      // entries carry their suffix.
      m_versionCombo.DataSource = m_versions;
      // The first entry is preselected when any exist; an empty list leaves no selection, and
      // Version then returns an empty string.
      if( m_versionCombo.Items.Count > 0 )
        m_versionCombo.SelectedIndex = 0;
      Cursor.Current = Cursors.Default;
    }

    public string URL
    {
      get { return m_urlBox.Text; }
      set { m_urlBox.Text = value; }
    }

    public string Version
    {
      get
      {
        string version = "";

        if( m_versionCombo.SelectedItem != null )
        {
          // Qualified with the namespace because this form's Version property hides the Version
          // class by name.
          garvador.Version ver = m_versionCombo.SelectedItem as garvador.Version;
          if( ver != null )
            version = ver.Number;
        }

        return version;
      }
    }

    public string EmailAddress
    {
      get
      {
        // Returns empty rather than the typed text while the box is unchecked, so an address left
        // in the box is not passed on.
        if( m_emailCheckBox.Checked )
          return m_addressTextBox.Text;
        return "";
      }
    }

    public bool SendEmail
    {
      get { return m_emailCheckBox.Checked; }
    }

    private void OnClickAdvanced(object sender, System.EventArgs e)
    {
      SetAdvanced(!m_advanced);
    }

    private void SetAdvanced(bool advanced)
    {
      m_advanced = advanced;
      if( m_advanced )
      {
        m_advancedButton.Text = "Advanced <<";
        m_advancedGroup.Visible = true;
        // Heights switch between 320 and 224 pixels to make or remove room for the group.
        Height = 320;
      }
      else
      {
        m_advancedButton.Text = "Advanced >>";
        m_advancedGroup.Visible = false;
        Height = 224;
      }
    }

    private void OnClickEditURL(object sender, System.EventArgs e)
    {
      EditUrlForm form = new EditUrlForm();
      form.URL = URL;
      // Only an OK result changes the URL and reloads the versions; the dialog is disposed either
      // way.
      if( form.ShowDialog() == DialogResult.OK )
      {
        URL = form.URL;
        RefreshVersions();
      }
      form.Dispose();
      form = null;
    }

    private void OnEmailBoxCheckChanged(object sender, System.EventArgs e)
    {
      m_addressTextBox.Enabled = m_emailCheckBox.Checked;
    }
  }
}
