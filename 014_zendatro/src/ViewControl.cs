/*
 * Shows and edits the email notification template currently selected through an Agent, and can
 * save it or send a message from it. The agent's template-changed event loads the template's XML
 * through a shared EmailTemplate into the To, Subject and Body boxes. The agent's list-empty event
 * hides the editor. The Save and Send Email buttons both copy the trimmed box contents into that
 * same EmailTemplate first, and only then validate the addresses and the special characters. A
 * successful save raises the agent's template-list-changed event. Sending reads a success or fail
 * element from the XML reply.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quasario.Client;

namespace zendatro
{
    /// <summary>
    /// User control built around one EmailTemplate instance, which is reused for every template the
    /// agent selects.
    /// </summary>
    public class ViewControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Quasario.Designer.Controls.GradientPanel m_headerPanel;
        private Quasario.Designer.Controls.GradientPanel m_subHeader;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtBody;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.Panel panelEmail;
        private System.Windows.Forms.Panel panelBack;
        private System.Windows.Forms.Label lblEmailstatus;
        private Quasario.Designer.Controls.GradientPanel gradientPanel2;
        private System.Windows.Forms.GroupBox groupBoxEmail;
        private Quasario.Designer.Controls.GradientPanel gradientPanel1;
        private Quasario.Designer.Controls.GradientPanel gradientPanel3;
        private System.Windows.Forms.Label labelB;
        private System.Windows.Forms.Label labelS;
        private System.Windows.Forms.Label labelT;
        private System.Windows.Forms.Button btnSendMail;
        private System.Windows.Forms.ErrorProvider EmailError;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAddVariable;

        Agent m_agent;
        /// <summary>
        /// Template ID of the current selection; 0 means nothing usable is selected, and the change
        /// handler clears the fields in that case.
        /// </summary>
        private int m_currentTemplateID;
        private string m_currentName;
        /// <summary>
        /// Shared template object: it is filled from XML on selection and from the text boxes
        /// before save or send, so its To, Subject and Body hold whichever of those happened last.
        /// </summary>
        private EmailTemplate et;

        public ViewControl()
        {   
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes to the agent's events, so the Dispose override must remove the same handlers
        /// to stop the agent keeping this control alive.
        /// </summary>
        public ViewControl(Agent agent)
            : this()
        {
            m_agent = agent;
            m_agent.OnTemplateChanged += new TemplateSelectionChangedHandler(m_agent_OnTemplateChanged);
            m_agent.OnListEmpty += new TemplateListChangedHandler(ViewDisplayDisable);
            m_currentTemplateID = 0;
            m_currentName = "";
            et = new EmailTemplate(m_agent);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (m_agent != null)
                {
                    // Removing a freshly built delegate works because delegates with the same
                    // target and method compare equal.
                    m_agent.OnTemplateChanged -= new TemplateSelectionChangedHandler(m_agent_OnTemplateChanged);
                    m_agent.OnListEmpty -= new TemplateListChangedHandler(ViewDisplayDisable);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: the editor fields and the Save, Reset and Add Variable buttons start
        /// hidden, and only ViewDisplayEnable makes them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewControl));
            this.m_headerPanel = new Quasario.Designer.Controls.GradientPanel();
            this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.labelB = new System.Windows.Forms.Label();
            this.labelS = new System.Windows.Forms.Label();
            this.labelT = new System.Windows.Forms.Label();
            this.panelEmail = new System.Windows.Forms.Panel();
            this.lblEmailstatus = new System.Windows.Forms.Label();
            this.panelBack = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
            this.btnSendMail = new System.Windows.Forms.Button();
            this.gradientPanel3 = new Quasario.Designer.Controls.GradientPanel();
            this.groupBoxEmail = new System.Windows.Forms.GroupBox();
            this.btnAddVariable = new System.Windows.Forms.Button();
            this.gradientPanel2 = new Quasario.Designer.Controls.GradientPanel();
            this.EmailError = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelEmail.SuspendLayout();
            this.panelBack.SuspendLayout();
            this.gradientPanel1.SuspendLayout();
            this.groupBoxEmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmailError)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerPanel
            // 
            this.m_headerPanel.HasBottomBorder = true;
            this.m_headerPanel.HasTopBorder = false;
            this.m_headerPanel.Location = new System.Drawing.Point(0, 0);
            this.m_headerPanel.Name = "m_headerPanel";
            this.m_headerPanel.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
            this.m_headerPanel.Size = new System.Drawing.Size(200, 23);
            this.m_headerPanel.TabIndex = 25;
            // 
            // m_subHeader
            // 
            this.m_subHeader.HasBottomBorder = true;
            this.m_subHeader.HasTopBorder = false;
            this.m_subHeader.Location = new System.Drawing.Point(0, 0);
            this.m_subHeader.Name = "m_subHeader";
            this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
            this.m_subHeader.Size = new System.Drawing.Size(200, 23);
            this.m_subHeader.TabIndex = 24;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.BackColor = System.Drawing.Color.White;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnReset.Location = new System.Drawing.Point(360, 254);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 10;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.White;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSave.Location = new System.Drawing.Point(279, 254);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtBody
            // 
            this.txtBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBody.Location = new System.Drawing.Point(56, 80);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBody.Size = new System.Drawing.Size(379, 168);
            this.txtBody.TabIndex = 8;
            this.txtBody.Visible = false;
            this.txtBody.WordWrap = false;
            this.txtBody.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBody_KeyPress);
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.Location = new System.Drawing.Point(56, 56);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(379, 20);
            this.txtSubject.TabIndex = 7;
            this.txtSubject.Visible = false;
            this.txtSubject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSubject_KeyPress);
            // 
            // txtTo
            // 
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTo.Location = new System.Drawing.Point(56, 32);
            this.txtTo.MaxLength = 64;
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(379, 20);
            this.txtTo.TabIndex = 6;
            this.txtTo.Visible = false;
            this.txtTo.TextChanged += new System.EventHandler(this.txtTo_TextChanged);
            this.txtTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTo_KeyPress);
            // 
            // labelB
            // 
            this.labelB.BackColor = System.Drawing.Color.White;
            this.labelB.Location = new System.Drawing.Point(6, 76);
            this.labelB.Name = "labelB";
            this.labelB.Size = new System.Drawing.Size(48, 23);
            this.labelB.TabIndex = 5;
            this.labelB.Text = "Body";
            this.labelB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelB.Visible = false;
            // 
            // labelS
            // 
            this.labelS.BackColor = System.Drawing.Color.White;
            this.labelS.Location = new System.Drawing.Point(6, 56);
            this.labelS.Name = "labelS";
            this.labelS.Size = new System.Drawing.Size(48, 20);
            this.labelS.TabIndex = 4;
            this.labelS.Text = "Subject";
            this.labelS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelS.Visible = false;
            // 
            // labelT
            // 
            this.labelT.BackColor = System.Drawing.Color.White;
            this.labelT.Location = new System.Drawing.Point(5, 32);
            this.labelT.Name = "labelT";
            this.labelT.Size = new System.Drawing.Size(49, 20);
            this.labelT.TabIndex = 3;
            this.labelT.Text = "To";
            this.labelT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelT.Visible = false;
            // 
            // panelEmail
            // 
            this.panelEmail.BackColor = System.Drawing.Color.White;
            this.panelEmail.Controls.Add(this.lblEmailstatus);
            this.panelEmail.Controls.Add(this.panelBack);
            this.panelEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEmail.Location = new System.Drawing.Point(0, 0);
            this.panelEmail.Name = "panelEmail";
            this.panelEmail.Size = new System.Drawing.Size(664, 490);
            this.panelEmail.TabIndex = 23;
            // 
            // lblEmailstatus
            // 
            this.lblEmailstatus.BackColor = System.Drawing.Color.White;
            this.lblEmailstatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailstatus.Location = new System.Drawing.Point(16, 72);
            this.lblEmailstatus.Name = "lblEmailstatus";
            this.lblEmailstatus.Size = new System.Drawing.Size(632, 40);
            this.lblEmailstatus.TabIndex = 13;
            this.lblEmailstatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelBack
            // 
            this.panelBack.Controls.Add(this.label1);
            this.panelBack.Controls.Add(this.gradientPanel1);
            this.panelBack.Controls.Add(this.gradientPanel3);
            this.panelBack.Controls.Add(this.groupBoxEmail);
            this.panelBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBack.Location = new System.Drawing.Point(0, 0);
            this.panelBack.Name = "panelBack";
            this.panelBack.Size = new System.Drawing.Size(664, 490);
            this.panelBack.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(181, 419);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(320, 70);
            this.label1.TabIndex = 26;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Controls.Add(this.btnSendMail);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 23);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.SubHeader;
            this.gradientPanel1.Size = new System.Drawing.Size(664, 23);
            this.gradientPanel1.TabIndex = 24;
            // 
            // btnSendMail
            // 
            this.btnSendMail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSendMail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSendMail.Location = new System.Drawing.Point(308, 1);
            this.btnSendMail.Name = "btnSendMail";
            this.btnSendMail.Size = new System.Drawing.Size(75, 20);
            this.btnSendMail.TabIndex = 25;
            this.btnSendMail.Text = "Send Email";
            this.btnSendMail.Click += new System.EventHandler(this.btnSendMail_Click);
            // 
            // gradientPanel3
            // 
            this.gradientPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel3.HasBottomBorder = true;
            this.gradientPanel3.HasTopBorder = false;
            this.gradientPanel3.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel3.Name = "gradientPanel3";
            this.gradientPanel3.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
            this.gradientPanel3.Size = new System.Drawing.Size(664, 23);
            this.gradientPanel3.TabIndex = 23;
            this.gradientPanel3.Text = "Email Notification";
            // 
            // groupBoxEmail
            // 
            this.groupBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEmail.Controls.Add(this.btnAddVariable);
            this.groupBoxEmail.Controls.Add(this.txtTo);
            this.groupBoxEmail.Controls.Add(this.txtSubject);
            this.groupBoxEmail.Controls.Add(this.txtBody);
            this.groupBoxEmail.Controls.Add(this.labelT);
            this.groupBoxEmail.Controls.Add(this.labelS);
            this.groupBoxEmail.Controls.Add(this.labelB);
            this.groupBoxEmail.Controls.Add(this.btnReset);
            this.groupBoxEmail.Controls.Add(this.btnSave);
            this.groupBoxEmail.Location = new System.Drawing.Point(104, 115);
            this.groupBoxEmail.MinimumSize = new System.Drawing.Size(350, 200);
            this.groupBoxEmail.Name = "groupBoxEmail";
            this.groupBoxEmail.Size = new System.Drawing.Size(474, 288);
            this.groupBoxEmail.TabIndex = 22;
            this.groupBoxEmail.TabStop = false;
            // 
            // btnAddVariable
            // 
            this.btnAddVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddVariable.BackColor = System.Drawing.Color.White;
            this.btnAddVariable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddVariable.Location = new System.Drawing.Point(56, 254);
            this.btnAddVariable.Name = "btnAddVariable";
            this.btnAddVariable.Size = new System.Drawing.Size(83, 23);
            this.btnAddVariable.TabIndex = 11;
            this.btnAddVariable.Text = "Add Variable...";
            this.btnAddVariable.UseVisualStyleBackColor = false;
            this.btnAddVariable.Visible = false;
            this.btnAddVariable.Click += new System.EventHandler(this.btnAddVariable_Click);
            // 
            // gradientPanel2
            // 
            this.gradientPanel2.HasBottomBorder = true;
            this.gradientPanel2.HasTopBorder = false;
            this.gradientPanel2.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel2.Name = "gradientPanel2";
            this.gradientPanel2.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
            this.gradientPanel2.Size = new System.Drawing.Size(200, 23);
            this.gradientPanel2.TabIndex = 0;
            // 
            // EmailError
            // 
            this.EmailError.ContainerControl = this;
            // 
            // ViewControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelEmail);
            this.Controls.Add(this.m_subHeader);
            this.Controls.Add(this.m_headerPanel);
            this.Name = "ViewControl";
            this.Size = new System.Drawing.Size(664, 490);
            this.panelEmail.ResumeLayout(false);
            this.panelBack.ResumeLayout(false);
            this.gradientPanel1.ResumeLayout(false);
            this.groupBoxEmail.ResumeLayout(false);
            this.groupBoxEmail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EmailError)).EndInit();
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// A null item, or one that is not a NavListItem, resolves to ID 0 and an empty name, so
        /// the fields are cleared but the editor's visibility is left as it was.
        /// </summary>
        void m_agent_OnTemplateChanged(object item)
        {
            NavigationControl.NavListItem li = item as NavigationControl.NavListItem;
            m_currentTemplateID = (li != null) ? li.TemplateID : 0;
            m_currentName = (li != null) ? li.TemplateName : "";
            gradientPanel1.Text = m_currentName;

            if (m_currentTemplateID == 0)
            {
                ClearEmail();
                return;
            }

            if (item != null)
            {
                ViewDisplayEnable();
            }

            // An empty XML string means no stored template for this ID, so the boxes are blanked
            // rather than left showing the previous template.
            string xml = et.GetTemplate(m_currentTemplateID);

            if (!xml.Equals(""))
            {
                PopulateEmail(xml);
            }
            else
            {
                ClearEmail();
            }
        }

        /// <summary>
        /// Shows every editor control and empties the status label; it is called on each valid
        /// template selection.
        /// </summary>
        public void ViewDisplayEnable()
        {
            btnAddVariable.Visible = true;
            btnReset.Visible = true;
            btnSave.Visible = true;

            txtBody.Visible = true;
            labelB.Visible = true;
            txtSubject.Visible = true;
            labelS.Visible = true;
            txtTo.Visible = true;
            labelT.Visible = true;
            
            lblEmailstatus.Text = "Email Notification is enabled";
            lblEmailstatus.Text = "";
            groupBoxEmail.Visible = true;
            btnSendMail.Visible = true;
        }

        /// <summary>
        /// Handler for the agent's list-empty event; it also blanks the sub-header caption that
        /// shows the template name.
        /// </summary>
        public void ViewDisplayDisable()
        {
            gradientPanel1.Text = "";
            btnAddVariable.Visible = false;
            btnReset.Visible = false;
            btnSave.Visible = false;

            txtBody.Visible = false;
            labelB.Visible = false;
            txtSubject.Visible = false;
            labelS.Visible = false;
            txtTo.Visible = false;
            labelT.Visible = false;
            
            lblEmailstatus.Text = "";
            groupBoxEmail.Visible = false;
            btnSendMail.Visible = false;
        }

        /// <summary>
        /// Reads txtTo for the blank check but et.To for the format check, so InitializeTemplate
        /// must run first or the check uses stale or populated values. On failure it sets the error
        /// icon and moves focus to txtTo; on success it clears the icon.
        /// </summary>
        private bool ValidateEmail()
        {
            bool bValid = true;
            if (txtTo.Text.Trim().Equals(""))
            {
                EmailError.SetError(this.txtTo, "Please enter the correct email addresses!!");
                bValid = false;
                txtTo.Focus();
            }
            else if (!ValidateEmailAddress(et.To))
            {
                EmailError.SetError(this.txtTo, "Please enter the correct email addresses!!");
                bValid = false;
                txtTo.Focus();
            }
            else
            {
                EmailError.SetError(this.txtTo, "");
            }
            return bValid;
        }

        private bool ValidateEmailAddress(string to)
        {
            bool bValid = true;
            if (to.Length == 0)
            {
                bValid = false;
            }
            else
            {
                ArrayList alEmail = new ArrayList();
                alEmail.Clear();

                if (!to.Length.Equals(""))
                {
                    string strEmail = to.ToString();
                    string[] arrEmail = strEmail.Split(',');
                    foreach (string strSub in arrEmail)
                    {
                        if (strSub.Trim() != "")
                        {
                            alEmail.Add(strSub);
                        }
                        else
                        {
                            bValid = false;
                            break;
                        }
                    }
                    if (bValid && (alEmail.Count > 0))
                    {
                        foreach (String email in alEmail)
                        {
                            if (!SearchForEmailCorrect(email))
                            {
                                bValid = false;
                                break;
                            }
                        }
                    }
                }
            }
            return bValid;
        }

        private bool SearchForEmailCorrect(string emailaddres)
        {
            bool bValid = true;
            //email form check
            int i = emailaddres.IndexOf("@");
            if (i <= 0 || i >= emailaddres.Length - 3)
            {
                bValid = false;
            }
            // When no '@' exists, i is -1 and this search starts at 0 and finds nothing, so the
            // earlier false result stands.
            int int_point = emailaddres.IndexOf("@", i + 1);
            if (int_point >= 0)
            {
                bValid = false;
            }
            return bValid;
        }

        /// <summary>
        /// Lets EmailTemplate parse the XML into its properties, then mirrors those properties into
        /// the boxes.
        /// </summary>
        private void PopulateEmail(string notifyXml)
        {
            et.PopulateTemplate(notifyXml);

            txtTo.Text = et.To;
            txtSubject.Text = et.Subject;
            txtBody.Text = et.Body;
        }

        /// <summary>
        /// Copies the form into et, validates the addresses, and refuses to save if the subject or
        /// body has a forbidden character.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            InitializeTemplate();
            if (ValidateEmail())
            {
                // ValidateEmail has already rejected a blank To box; this branch only catches an
                // empty et.To after that check.
                if (et.To.Equals(""))
                {
                    MessageBox.Show(this, "Please enter a valid address in the 'To' field.", "Invalid Email Address",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if ((ValidateForSpecialChar(et.Subject)) && (ValidateForSpecialChar(et.Body)))
                {
                    et.SaveTemplate();
                    MessageBox.Show(this, "The email template has been saved.  You can now use it for programming.", "Save Template",
                                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Tells other listeners that the template list changed after the save.
                    m_agent.FireTemplateListChanged();
                }
            }
        }

        /// <summary>
        /// The KeyPress handlers block '&amp;', '&lt;' and '&gt;' only while typing, so pasted text
        /// and the backtick are caught here. The method shows its own message box and returns
        /// false, which keeps callers from showing a second one.
        /// </summary>
        private Boolean ValidateForSpecialChar(string strData)
        {
            if(!string.IsNullOrEmpty(strData))
            {
                if(strData.Contains("&") || strData.Contains(">") || strData.Contains("<") || strData.Contains("`"))
                {
                    MessageBox.Show(this, "Special characters '&' , '>' , '<', and '`' are not permitted, please remove them.", "Special Characters",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
               }
            }
            return true;
        }

        /// <summary>
        /// Trims all three fields, so leading or trailing spaces are never saved or sent, and it
        /// always sets the time stamp flag.
        /// </summary>
        private void InitializeTemplate()
        {
            et.TemplateID = m_currentTemplateID;
            et.TemplateName = m_currentName;
            et.To = txtTo.Text.Trim();
            et.Subject = txtSubject.Text.Trim();
            et.Body = txtBody.Text.Trim();
            et.TimeStamp = true;
        }

        /// <summary>
        /// Only walks the direct children of groupBoxEmail. Text boxes are emptied and any check
        /// boxes are set to checked. et and the editor's visibility are left untouched.
        /// </summary>
        private void ClearEmail()
        {
            foreach (Control c in groupBoxEmail.Controls)
            {
                if (c is System.Windows.Forms.TextBox)
                {
                    System.Windows.Forms.TextBox tb1 = (System.Windows.Forms.TextBox)c;
                    tb1.Text = "";
                }
                else if (c is System.Windows.Forms.CheckBox)
                {
                    System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)c;
                    cb.Checked = true;
                }
            }
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            ClearEmail();
        }

        private void chkTime_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Follows the same validation path as Save, except that an invalid address here produces a
        /// message box as well as the error icon.
        /// </summary>
        private void btnSendMail_Click(object sender, EventArgs e)
        {
            // Send Email
            InitializeTemplate();
            if (ValidateEmail())
            {
                if (et.To.Equals(""))
                {
                    MessageBox.Show(this, "Please enter a valid address in the 'To' field.", "Invalid Email Address",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if ((ValidateForSpecialChar(et.Subject)) && (ValidateForSpecialChar(et.Body)))
                {
                    // The reply is expected to be XML. LoadXml throws an XmlException on text that
                    // is not well-formed, and this method does not catch it.
                    string strResult = et.SendEmail();
                    XmlDocument docResult = new XmlDocument();
                    // A null resolver stops the XmlDocument from fetching any external resources
                    // named in the reply.
                    docResult.XmlResolver = null;
                    docResult.LoadXml(strResult);
                    // "//success" matches a success element at any depth. Its text becomes the
                    // message, and "//fail" is tried only when no success element exists.
                    XmlNode node = docResult.SelectSingleNode("//success");
                    if (node != null)
                    {
                        MessageBox.Show(this, node.InnerText, "Send Email",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        node = docResult.SelectSingleNode("//fail");
                        if (node != null)
                        {
                            MessageBox.Show(this, node.InnerText, "Send Email Error",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(this, "Error communicating with director.", "Send Email Error",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                string m = "Please enter a valid address in the 'To' field.";
                MessageBox.Show(this, m, "Invalid Email Address",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Clears the error icon as soon as the user edits the address, so a stale error does not
        /// stay on screen.
        /// </summary>
        private void txtTo_TextChanged(object sender, EventArgs e)
        {
            if(!(EmailError.GetError(this.txtTo).Equals("")))
            {
                EmailError.SetError(this.txtTo, "");
            }
        }

        private void txtTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only letters, digits, '-', '@', '_', ',', '.', Backspace, Tab and four control
            // character codes get through. Setting Handled drops every other key, including space.
            e.Handled = !(Char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == '-' || e.KeyChar == (Char)Keys.Back || e.KeyChar == (Char)Keys.Tab || e.KeyChar == '@' || e.KeyChar == '_' || e.KeyChar == ',' || e.KeyChar == '.' || e.KeyChar == (Char)26 || e.KeyChar == (Char)22 || e.KeyChar == (Char)24 || e.KeyChar == (Char)3);
        }

        private void txtSubject_KeyPress(object sender, KeyPressEventArgs e)
        {
            if((e.KeyChar == '&') || (e.KeyChar == '<') || (e.KeyChar == '>'))
            {
                e.Handled = true;
            }
        }

        private void txtBody_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '&') || (e.KeyChar == '<') || (e.KeyChar == '>'))
            {
                e.Handled = true;
            } 
        }

        /// <summary>
        /// Opens a single-select variable browser and inserts a reference for the chosen variable
        /// at the body's caret.
        /// </summary>
        private void btnAddVariable_Click(object sender, EventArgs e)
        {
            Quasario.Designer.Controls.BrowseSystemItemsForm dlg = new Quasario.Designer.Controls.BrowseSystemItemsForm();
            dlg.ItemFilter = Quasario.Designer.Controls.ItemFilter.Variables;
            dlg.MultiSelect = false;
            dlg.Description = "Select a variable to be added to the email message.";
            dlg.Text = "Select a variable...";
            if( dlg.ShowDialog(this) == DialogResult.OK )
            {
                foreach (object o in dlg.CheckedItems)
                {
                    // The owner ID is tried as a device, then a room, then an agent. The first
                    // match inserts its reference and breaks the loop; if none matches, the next
                    // checked item is tried.
                    Variable v = o as Variable;
                    if (v != null)
                    {
                        // try different types of system items to come up with the "path" to the variable
                        const string format = "${{{0}::{1}::{2}}}";
                        Device device = C4System.Instance.ItemManager.DeviceFromID(v.DeviceID);
                        if (device != null)
                        {
                            // The insertion point is read before Text is replaced.
                            this.txtBody.Text = txtBody.Text.Insert(txtBody.SelectionStart, string.Format(format, device.Room.Name, device.Name, v.Name));
                            break;
                        }

                        Room room = C4System.Instance.ItemManager.RoomFromID(v.DeviceID);
                        if (room != null)
                        {
                            // Room-owned variables take the two-part form "${Room::Variable}".
                            this.txtBody.Text = txtBody.Text.Insert(txtBody.SelectionStart, string.Format("${{{0}::{1}}}", room.Name, v.Name));
                            break;
                        }

                        SystemAgent agent = C4System.Instance.ItemManager.AgentFromID(v.DeviceID);
                        if (agent != null)
                        {
                            // Agent-owned variables take the two-part form "${Agent::Variable}".
                            this.txtBody.Text = txtBody.Text.Insert(txtBody.SelectionStart, string.Format("${{{0}::{1}}}", agent.Name, v.Name));
                            break;
                        }
                    }
                }
            }
        }        
    }
}
