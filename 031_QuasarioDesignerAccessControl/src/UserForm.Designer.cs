#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

#endregion

namespace Quasario.Designer.AccessControl
{
	/// <summary>
	/// Summary description for UserForm.
	/// </summary>
	public class UserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancel_button_;
		public System.Windows.Forms.Button ok_button_;
		public System.Windows.Forms.TextBox login_text_box_;
		private System.Windows.Forms.Label  login_label_;
		private System.Windows.Forms.Label  fullname_label_;
		public System.Windows.Forms.TextBox fullname_text_box_;
		private System.Windows.Forms.Label  email_label_;
		public System.Windows.Forms.TextBox email_text_box_;
		public System.Windows.Forms.TextBox phone_text_box_;
		private System.Windows.Forms.Label phone_label_;
		public System.Windows.Forms.TextBox password_text_box_;
		private System.Windows.Forms.Label password_label_;
		private System.Windows.Forms.Label verify_password_label_;
		public System.Windows.Forms.TextBox verify_text_box_;
		public System.Windows.Forms.CheckedListBox groups_checked_list_box_;
        public System.Windows.Forms.CheckBox superuser_check_box_;
		private System.Windows.Forms.GroupBox group_box_;
		private System.ComponentModel.Container components;

        public UserForm()
        {
            InitializeComponent();

            this.ok_button_.Enabled = false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Quasario.Designer.AccessControl.UserForm));
            this.cancel_button_ = new System.Windows.Forms.Button();
            this.ok_button_ = new System.Windows.Forms.Button();
            this.login_text_box_ = new System.Windows.Forms.TextBox();
            this.login_label_ = new System.Windows.Forms.Label();
            this.fullname_label_ = new System.Windows.Forms.Label();
            this.fullname_text_box_ = new System.Windows.Forms.TextBox();
            this.email_label_ = new System.Windows.Forms.Label();
            this.email_text_box_ = new System.Windows.Forms.TextBox();
            this.phone_text_box_ = new System.Windows.Forms.TextBox();
            this.phone_label_ = new System.Windows.Forms.Label();
            this.password_text_box_ = new System.Windows.Forms.TextBox();
            this.password_label_ = new System.Windows.Forms.Label();
            this.verify_password_label_ = new System.Windows.Forms.Label();
            this.verify_text_box_ = new System.Windows.Forms.TextBox();
            this.groups_checked_list_box_ = new System.Windows.Forms.CheckedListBox();
            this.superuser_check_box_ = new System.Windows.Forms.CheckBox();
            this.group_box_ = new System.Windows.Forms.GroupBox();
            this.group_box_.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancel_button_
            // 
            this.cancel_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel_button_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_button_.Location = new System.Drawing.Point(268, 400);
            this.cancel_button_.Name = "cancel_button_";
            this.cancel_button_.TabIndex = 11;
            this.cancel_button_.Text = "Cancel";
            // 
            // ok_button_
            // 
            this.ok_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok_button_.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_button_.Location = new System.Drawing.Point(172, 400);
            this.ok_button_.Name = "ok_button_";
            this.ok_button_.TabIndex = 10;
            this.ok_button_.Text = "Ok";
            // 
            // login_text_box_
            // 
            this.login_text_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.login_text_box_.BackColor = System.Drawing.SystemColors.Window;
            this.login_text_box_.Location = new System.Drawing.Point(160, 8);
            this.login_text_box_.MaxLength = 24;
            this.login_text_box_.Name = "login_text_box_";
            this.login_text_box_.Size = new System.Drawing.Size(184, 20);
            this.login_text_box_.TabIndex = 1;
            this.login_text_box_.Text = "";
            this.login_text_box_.TextChanged += new System.EventHandler(this.login_text_box__TextChanged);
            // 
            // login_label_
            // 
            this.login_label_.Location = new System.Drawing.Point(8, 8);
            this.login_label_.Name = "login_label_";
            this.login_label_.Size = new System.Drawing.Size(144, 23);
            this.login_label_.TabIndex = 3;
            this.login_label_.Text = "* Login Name (min 4 chars)";
            this.login_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fullname_label_
            // 
            this.fullname_label_.Location = new System.Drawing.Point(8, 40);
            this.fullname_label_.Name = "fullname_label_";
            this.fullname_label_.Size = new System.Drawing.Size(136, 23);
            this.fullname_label_.TabIndex = 4;
            this.fullname_label_.Text = "* Full Name  (min 4 chars)";
            this.fullname_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fullname_text_box_
            // 
            this.fullname_text_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fullname_text_box_.Location = new System.Drawing.Point(160, 40);
            this.fullname_text_box_.Name = "fullname_text_box_";
            this.fullname_text_box_.Size = new System.Drawing.Size(184, 20);
            this.fullname_text_box_.TabIndex = 2;
            this.fullname_text_box_.Text = "";
            this.fullname_text_box_.TextChanged += new System.EventHandler(this.fullname_text_box__TextChanged);
            // 
            // email_label_
            // 
            this.email_label_.Location = new System.Drawing.Point(8, 72);
            this.email_label_.Name = "email_label_";
            this.email_label_.Size = new System.Drawing.Size(96, 23);
            this.email_label_.TabIndex = 6;
            this.email_label_.Text = "Email";
            this.email_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // email_text_box_
            // 
            this.email_text_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.email_text_box_.Location = new System.Drawing.Point(160, 72);
            this.email_text_box_.Name = "email_text_box_";
            this.email_text_box_.Size = new System.Drawing.Size(184, 20);
            this.email_text_box_.TabIndex = 3;
            this.email_text_box_.Text = "";
            this.email_text_box_.TextChanged += new System.EventHandler(this.email_text_box__TextChanged);
            // 
            // phone_text_box_
            // 
            this.phone_text_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.phone_text_box_.Location = new System.Drawing.Point(160, 104);
            this.phone_text_box_.Name = "phone_text_box_";
            this.phone_text_box_.Size = new System.Drawing.Size(184, 20);
            this.phone_text_box_.TabIndex = 4;
            this.phone_text_box_.Text = "";
            this.phone_text_box_.TextChanged += new System.EventHandler(this.phone_text_box__TextChanged);
            // 
            // phone_label_
            // 
            this.phone_label_.Location = new System.Drawing.Point(8, 104);
            this.phone_label_.Name = "phone_label_";
            this.phone_label_.Size = new System.Drawing.Size(96, 23);
            this.phone_label_.TabIndex = 9;
            this.phone_label_.Text = "Phone";
            this.phone_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // password_text_box_
            // 
            this.password_text_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.password_text_box_.Location = new System.Drawing.Point(160, 136);
            this.password_text_box_.MaxLength = 24;
            this.password_text_box_.Name = "password_text_box_";
            this.password_text_box_.PasswordChar = '*';
            this.password_text_box_.Size = new System.Drawing.Size(184, 20);
            this.password_text_box_.TabIndex = 5;
            this.password_text_box_.Text = "";
            this.password_text_box_.TextChanged += new System.EventHandler(this.password_text_box__TextChanged);
            // 
            // password_label_
            // 
            this.password_label_.Location = new System.Drawing.Point(8, 136);
            this.password_label_.Name = "password_label_";
            this.password_label_.Size = new System.Drawing.Size(136, 23);
            this.password_label_.TabIndex = 11;
            this.password_label_.Text = "* Password (min 4 chars)";
            this.password_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // verify_password_label_
            // 
            this.verify_password_label_.Location = new System.Drawing.Point(8, 168);
            this.verify_password_label_.Name = "verify_password_label_";
            this.verify_password_label_.Size = new System.Drawing.Size(144, 23);
            this.verify_password_label_.TabIndex = 12;
            this.verify_password_label_.Text = "* Confirm (min 4 chars)";
            this.verify_password_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // verify_text_box_
            // 
            this.verify_text_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.verify_text_box_.Location = new System.Drawing.Point(160, 168);
            this.verify_text_box_.MaxLength = 24;
            this.verify_text_box_.Name = "verify_text_box_";
            this.verify_text_box_.PasswordChar = '*';
            this.verify_text_box_.Size = new System.Drawing.Size(184, 20);
            this.verify_text_box_.TabIndex = 6;
            this.verify_text_box_.Text = "";
            this.verify_text_box_.TextChanged += new System.EventHandler(this.verify_text_box__TextChanged);
            // 
            // groups_checked_list_box_
            // 
            this.groups_checked_list_box_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groups_checked_list_box_.CheckOnClick = true;
            this.groups_checked_list_box_.HorizontalScrollbar = true;
            this.groups_checked_list_box_.Location = new System.Drawing.Point(16, 16);
            this.groups_checked_list_box_.Name = "groups_checked_list_box_";
            this.groups_checked_list_box_.ScrollAlwaysVisible = true;
            this.groups_checked_list_box_.Size = new System.Drawing.Size(312, 139);
            this.groups_checked_list_box_.Sorted = true;
            this.groups_checked_list_box_.TabIndex = 9;
            this.groups_checked_list_box_.Tag = "";
            // 
            // superuser_check_box_
            // 
            this.superuser_check_box_.Location = new System.Drawing.Point(8, 200);
            this.superuser_check_box_.Name = "superuser_check_box_";
            this.superuser_check_box_.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.superuser_check_box_.Size = new System.Drawing.Size(168, 24);
            this.superuser_check_box_.TabIndex = 7;
            this.superuser_check_box_.Text = "Super User";
            this.superuser_check_box_.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.superuser_check_box_.CheckedChanged += new System.EventHandler(this.superuser_check_box__CheckedChanged);
            // 
            // group_box_
            // 
            this.group_box_.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groups_checked_list_box_});
            this.group_box_.Location = new System.Drawing.Point(8, 232);
            this.group_box_.Name = "group_box_";
            this.group_box_.Size = new System.Drawing.Size(336, 160);
            this.group_box_.TabIndex = 19;
            this.group_box_.TabStop = false;
            this.group_box_.Text = "Groups";
            // 
            // UserForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(360, 430);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.group_box_,
            this.superuser_check_box_,
            this.verify_text_box_,
            this.password_text_box_,
            this.phone_text_box_,
            this.email_text_box_,
            this.fullname_text_box_,
            this.login_text_box_,
            this.verify_password_label_,
            this.password_label_,
            this.phone_label_,
            this.email_label_,
            this.fullname_label_,
            this.login_label_,
            this.ok_button_,
            this.cancel_button_});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add User";
            this.group_box_.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        // check all required fields for valid data
        private void required_fields_entered()
        {
            if (login_text_box_.Text.Trim(' ').Length > 3 &&
                fullname_text_box_.Text.Trim(' ').Length > 3 &&
                password_text_box_.Text.Trim(' ').Length > 3 &&
                verify_text_box_.Text.Trim(' ').Length > 3 &&
                (password_text_box_.Text == verify_text_box_.Text))
                {
                    if ((email_text_box_.Text.Length > 0 &&
                        Regex.IsMatch(email_text_box_.Text,
                        @"[0-9a-zA-Z._-]+" + @"@" + @"[a-zA-Z0-9_0-9-]+" + @"(\.[a-zA-z]{2,3}){1,2}")) ||
                        (email_text_box_.Text.Length == 0))
                    {
                        ok_button_.Enabled = true;
                        return;
                    }
                }
            ok_button_.Enabled = false;
        }

        // do not allow invalid chars in the login
        private void login_text_box__TextChanged(object sender, System.EventArgs e)
        {
            if (Regex.IsMatch(login_text_box_.Text, @"[^0-9a-zA-Z]"))
            {
                login_text_box_.Text = "";
                login_text_box_.Focus();
                MessageBox.Show("Invalid character in login, please reenter", "Login", 
                    MessageBoxButtons.OK);
            }
            required_fields_entered();
        }

        // make sure all required fields are entered
        private void fullname_text_box__TextChanged(object sender, System.EventArgs e)
        {
            required_fields_entered();
        }

        // do not allow invalid chars in the email
        private void email_text_box__TextChanged(object sender, System.EventArgs e)
        {
            if (email_text_box_.Text.Length == 0)
                return;
            if (Regex.IsMatch(email_text_box_.Text, @"[^0-9a-zA-Z.@_-]"))
            {
                email_text_box_.Text = "";
                email_text_box_.Focus();
                MessageBox.Show("Invalid character in email, please reenter", "Email",
                    MessageBoxButtons.OK);
            }
            required_fields_entered();
        }

        // do not allow invalid chars in the password
        // do not allow if password is shorter than 4 bytes
        private void password_text_box__TextChanged(object sender, System.EventArgs e)
        {
            if (Regex.IsMatch(password_text_box_.Text, @".*[<>&\s]+.*"))
            {
                password_text_box_.Text = "";
                password_text_box_.Focus();
                MessageBox.Show("Invalid character in password, please reenter", "Password", 
                    MessageBoxButtons.OK);
            }
            required_fields_entered();
        }

        // do not allow invalid chars in the verify password
        // do not allow if password is shorter than 4 bytes
        private void verify_text_box__TextChanged(object sender, System.EventArgs e)
        {
            if (Regex.IsMatch(verify_text_box_.Text, @".*[<>&\s]+.*"))
            {
                verify_text_box_.Text = "";
                verify_text_box_.Focus();
                MessageBox.Show("Invalid character in verify password, please reenter", "Password",
                    MessageBoxButtons.OK);
            }
            required_fields_entered();
        }

        // set the group check box if superuser is checked
        private void superuser_check_box__CheckedChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < groups_checked_list_box_.Items.Count; ++i)
            {
                groups_checked_list_box_.SetItemChecked(i, superuser_check_box_.Checked);
            }
            if (superuser_check_box_.Checked == true)
            {
                groups_checked_list_box_.Enabled = false;
            }
            else
            {
                groups_checked_list_box_.Enabled = true;
            }
        }

        // do not allow invalid chars in the phone
        private void phone_text_box__TextChanged(object sender, System.EventArgs e)
        {
            if (phone_text_box_.Text.Length == 0)
                return;
            if (Regex.IsMatch(phone_text_box_.Text, @"[^0-9-xX\s()]"))
            {
                phone_text_box_.Text = "";
                phone_text_box_.Focus();
                MessageBox.Show("Invalid character in phone number, please re-enter", "Phone number",
                    MessageBoxButtons.OK);
            }
            required_fields_entered();
        }
    }
}
