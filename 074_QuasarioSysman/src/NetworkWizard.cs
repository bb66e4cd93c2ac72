/*
 * Reads a device's current hostname, interface, IP addressing, DNS and wireless access point
 * settings from the SysManager in the Sysman property, lets the user edit them on a chain of
 * wizard pages, and writes them back when Finish is clicked. OnLoad fills the controls. The radio
 * and combo handlers enable or disable groups of fields, rewire the page chain so Ethernet skips
 * the wireless page, and retune the network key's validation rules. Each page move is blocked
 * while the shared TextBoxValidator reports errors. Sysman must be assigned before the form loads,
 * and OnClickFinish dereferences it without a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using Divelements.WizardFramework;

namespace Quasario.Sysman
{
    /// <summary>
    /// This wizard allows you to change the Device Name and the Network Address.  
    /// </summary>
    public class NetworkWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index-aligned with m_encryptCombo's items: "None"→"", "WEP-64"→"wep64",
        /// "WEP-128"→"wep128", "WPA"→"tkip+aes". OnLoad maps device strings to a combo index, and
        /// the finish, summary and test code map back. Both lists must keep the same order;
        /// removing the last ("WPA") item leaves indices 0-2 aligned.
        /// </summary>
        public readonly string[] ENCRYPTION_TYPE =
            new string[] { "", "wep64", "wep128", "tkip+aes" };

        #region Private data members
        private Wizard m_wizard;
        private IntroductionPage m_introPage;
        private FinishPage m_finishPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private WizardPage m_namePage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_hostnameBox;
        private Divelements.WizardFramework.InformationBox informationBox1;
        private WizardPage m_networkTypePage;
        private System.Windows.Forms.RadioButton m_ethernetRadio;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton m_wifiRadio;
        private System.Windows.Forms.RadioButton m_dhcpRadio;
        private System.Windows.Forms.RadioButton m_staticRadio;
        private System.Windows.Forms.TextBox m_gatewayBox;
        private System.Windows.Forms.TextBox m_netmaskBox;
        private System.Windows.Forms.TextBox m_ipBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private WizardPage m_wirelessPage;
        private System.Windows.Forms.GroupBox m_groupBox1;
        private System.Windows.Forms.RadioButton m_hexRadio;
        private System.Windows.Forms.RadioButton m_asciiRadio;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox m_encryptCombo;
        private System.Windows.Forms.TextBox m_keyBox;
        private System.Windows.Forms.TextBox m_ssidBox;
        private System.Windows.Forms.Label label15;
        private WizardPage m_addressPage;
        /// <summary>
        /// Owns the error provider and the text box validator, so both are released through
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quasario.Client.SysManager m_sysman;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        /// <summary>
        /// Holds per-textbox rules (regex, required, length) set in InitializeComponent and reports
        /// failures through m_errorProvider. Its ValidationSummary gates page moves and the
        /// wireless test.
        /// </summary>
        private TextBoxValidator m_textBoxValidator;
        private Divelements.WizardFramework.InformationBox informationBox2;
        private WizardPage m_dnsPage;
        private RadioButton m_dnsStaticRadio;
        private TextBox m_server3Box;
        private TextBox m_server2Box;
        private TextBox m_server1Box;
        private Label label9;
        private Label label10;
        private Label label11;
        private RadioButton m_dnsDCHPRadio;
        private GroupBox m_dnsGroupBox;
        private Button m_testWifiButton;
        private GroupBox m_staticGroupBox;
        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the controls; values are loaded in OnLoad, so Sysman has to be set before
        /// the form is shown.
        /// </summary>
        public NetworkWizard()
        {
            InitializeComponent();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposing the container also disposes m_errorProvider and m_textBoxValidator, which were
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Sets the default page chain intro → name → network type → address → DNS → wireless →
        /// finish, which OnNetworkTypeChanged later rewires. It also hooks OnBeforeMoveNext to the
        /// name, address, DNS and wireless pages and runs OnClickFinish on the finish page's
        /// BeforeMoveNext. The key box starts with empty regex and length rules until
        /// SetKeyValidationRules fills them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(NetworkWizard));
            this.m_wizard = new Divelements.WizardFramework.Wizard();
            this.m_introPage = new Divelements.WizardFramework.IntroductionPage();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_namePage = new Divelements.WizardFramework.WizardPage();
            this.informationBox1 = new Divelements.WizardFramework.InformationBox();
            this.m_hostnameBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_networkTypePage = new Divelements.WizardFramework.WizardPage();
            this.m_wifiRadio = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.m_ethernetRadio = new System.Windows.Forms.RadioButton();
            this.m_addressPage = new Divelements.WizardFramework.WizardPage();
            this.m_staticRadio = new System.Windows.Forms.RadioButton();
            this.m_staticGroupBox = new System.Windows.Forms.GroupBox();
            this.m_gatewayBox = new System.Windows.Forms.TextBox();
            this.m_netmaskBox = new System.Windows.Forms.TextBox();
            this.m_ipBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.m_dhcpRadio = new System.Windows.Forms.RadioButton();
            this.m_dnsPage = new Divelements.WizardFramework.WizardPage();
            this.m_dnsDCHPRadio = new System.Windows.Forms.RadioButton();
            this.m_dnsStaticRadio = new System.Windows.Forms.RadioButton();
            this.m_dnsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_server3Box = new System.Windows.Forms.TextBox();
            this.m_server2Box = new System.Windows.Forms.TextBox();
            this.m_server1Box = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.m_wirelessPage = new Divelements.WizardFramework.WizardPage();
            this.m_testWifiButton = new System.Windows.Forms.Button();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_hexRadio = new System.Windows.Forms.RadioButton();
            this.m_asciiRadio = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.m_encryptCombo = new System.Windows.Forms.ComboBox();
            this.m_keyBox = new System.Windows.Forms.TextBox();
            this.m_ssidBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.m_finishPage = new Divelements.WizardFramework.FinishPage();
            this.informationBox2 = new Divelements.WizardFramework.InformationBox();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_textBoxValidator = new Quasario.Sysman.TextBoxValidator(this.components);
            this.m_wizard.SuspendLayout();
            this.m_introPage.SuspendLayout();
            this.m_namePage.SuspendLayout();
            this.m_networkTypePage.SuspendLayout();
            this.m_addressPage.SuspendLayout();
            this.m_staticGroupBox.SuspendLayout();
            this.m_dnsPage.SuspendLayout();
            this.m_dnsGroupBox.SuspendLayout();
            this.m_wirelessPage.SuspendLayout();
            this.m_groupBox1.SuspendLayout();
            this.m_finishPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_wizard
            // 
            this.m_wizard.BannerImage = ((System.Drawing.Image)(resources.GetObject("m_wizard.BannerImage")));
            this.m_wizard.Controls.Add(this.m_introPage);
            this.m_wizard.Controls.Add(this.m_dnsPage);
            this.m_wizard.Controls.Add(this.m_wirelessPage);
            this.m_wizard.Controls.Add(this.m_finishPage);
            this.m_wizard.Controls.Add(this.m_namePage);
            this.m_wizard.Controls.Add(this.m_addressPage);
            this.m_wizard.Controls.Add(this.m_networkTypePage);
            this.m_wizard.Location = new System.Drawing.Point(0, 0);
            this.m_wizard.MarginImage = ((System.Drawing.Image)(resources.GetObject("m_wizard.MarginImage")));
            this.m_wizard.Name = "m_wizard";
            this.m_wizard.OwnerForm = this;
            this.m_wizard.Size = new System.Drawing.Size(496, 394);
            this.m_wizard.TabIndex = 0;
            // 
            // m_introPage
            // 
            this.m_introPage.Controls.Add(this.label3);
            this.m_introPage.Controls.Add(this.label1);
            this.m_introPage.Controls.Add(this.label2);
            this.m_introPage.IntroductionText = "This wizard helps you :";
            this.m_introPage.Location = new System.Drawing.Point(175, 71);
            this.m_introPage.Name = "m_introPage";
            this.m_introPage.NextPage = this.m_namePage;
            this.m_introPage.Size = new System.Drawing.Size(299, 265);
            this.m_introPage.TabIndex = 1004;
            this.m_introPage.Text = "Welcome to the Network Configuration Wizard";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(24, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(245, 24);
            this.label3.TabIndex = 3;
            this.label3.Text = "• Change the name of the device.";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(24, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 32);
            this.label1.TabIndex = 2;
            this.label1.Text = "• Configure the network settings for the ethernet adapter on the device.";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(24, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(245, 32);
            this.label2.TabIndex = 1;
            this.label2.Text = "• Configure the network settings for the wireless adapter on the device.";
            // 
            // m_namePage
            // 
            this.m_namePage.Controls.Add(this.informationBox1);
            this.m_namePage.Controls.Add(this.m_hostnameBox);
            this.m_namePage.Controls.Add(this.label4);
            this.m_namePage.Description = "";
            this.m_namePage.Location = new System.Drawing.Point(38, 92);
            this.m_namePage.Name = "m_namePage";
            this.m_namePage.NextPage = this.m_networkTypePage;
            this.m_namePage.PreviousPage = this.m_introPage;
            this.m_namePage.Size = new System.Drawing.Size(436, 232);
            this.m_namePage.TabIndex = 1005;
            this.m_namePage.Text = "What is the name of the device?";
            this.m_namePage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.OnBeforeMoveNext);
            // 
            // informationBox1
            // 
            this.informationBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.informationBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.informationBox1.Icon = Divelements.WizardFramework.SystemIconType.Information;
            this.informationBox1.Location = new System.Drawing.Point(27, 167);
            this.informationBox1.Name = "informationBox1";
            this.informationBox1.Size = new System.Drawing.Size(384, 48);
            this.informationBox1.TabIndex = 2;
            this.informationBox1.Text = "If you change the name of a device, you must reidentify the device in Composer\'s" +
                " Network view.";
            // 
            // m_hostnameBox
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_hostnameBox, false);
            this.m_textBoxValidator.SetDataType(this.m_hostnameBox, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_hostnameBox, "Device Name");
            this.m_textBoxValidator.SetFormatMessage(this.m_hostnameBox, "The Device Name contains invalid characters");
            this.m_hostnameBox.Location = new System.Drawing.Point(160, 48);
            this.m_textBoxValidator.SetMaxLength(this.m_hostnameBox, "");
            this.m_hostnameBox.MaxLength = 64;
            this.m_textBoxValidator.SetMaxValue(this.m_hostnameBox, "");
            this.m_textBoxValidator.SetMinLength(this.m_hostnameBox, "");
            this.m_textBoxValidator.SetMinValue(this.m_hostnameBox, "");
            this.m_hostnameBox.Name = "m_hostnameBox";
            this.m_textBoxValidator.SetRegularExpression(this.m_hostnameBox, "[a-zA-Z0-9_\\-]+");
            this.m_textBoxValidator.SetRequired(this.m_hostnameBox, true);
            this.m_hostnameBox.Size = new System.Drawing.Size(199, 20);
            this.m_hostnameBox.TabIndex = 1;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_hostnameBox, true);
            this.m_textBoxValidator.SetValidationEnabled(this.m_hostnameBox, true);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(48, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 0;
            this.label4.Text = "Device Name:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_networkTypePage
            // 
            this.m_networkTypePage.Controls.Add(this.m_wifiRadio);
            this.m_networkTypePage.Controls.Add(this.label5);
            this.m_networkTypePage.Controls.Add(this.m_ethernetRadio);
            this.m_networkTypePage.Description = "";
            this.m_networkTypePage.Location = new System.Drawing.Point(38, 92);
            this.m_networkTypePage.Name = "m_networkTypePage";
            this.m_networkTypePage.NextPage = this.m_addressPage;
            this.m_networkTypePage.PreviousPage = this.m_namePage;
            this.m_networkTypePage.Size = new System.Drawing.Size(436, 232);
            this.m_networkTypePage.TabIndex = 1007;
            this.m_networkTypePage.Text = "What kind of network?";
            // 
            // m_wifiRadio
            // 
            this.m_wifiRadio.Location = new System.Drawing.Point(96, 96);
            this.m_wifiRadio.Name = "m_wifiRadio";
            this.m_wifiRadio.Size = new System.Drawing.Size(112, 24);
            this.m_wifiRadio.TabIndex = 2;
            this.m_wifiRadio.Text = "Wireless";
            this.m_wifiRadio.CheckedChanged += new System.EventHandler(this.OnNetworkTypeChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(56, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(296, 23);
            this.label5.TabIndex = 1;
            this.label5.Text = "What kind of network to do want this device to be part of?";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ethernetRadio
            // 
            this.m_ethernetRadio.Location = new System.Drawing.Point(96, 72);
            this.m_ethernetRadio.Name = "m_ethernetRadio";
            this.m_ethernetRadio.Size = new System.Drawing.Size(112, 24);
            this.m_ethernetRadio.TabIndex = 0;
            this.m_ethernetRadio.Text = "Ethernet (wired)";
            this.m_ethernetRadio.CheckedChanged += new System.EventHandler(this.OnNetworkTypeChanged);
            // 
            // m_addressPage
            // 
            this.m_addressPage.Controls.Add(this.m_staticRadio);
            this.m_addressPage.Controls.Add(this.m_staticGroupBox);
            this.m_addressPage.Controls.Add(this.m_dhcpRadio);
            this.m_addressPage.Description = "";
            this.m_addressPage.Location = new System.Drawing.Point(38, 92);
            this.m_addressPage.Name = "m_addressPage";
            this.m_addressPage.NextPage = this.m_dnsPage;
            this.m_addressPage.PreviousPage = this.m_networkTypePage;
            this.m_addressPage.Size = new System.Drawing.Size(436, 232);
            this.m_addressPage.TabIndex = 1008;
            this.m_addressPage.Text = "How should the IP address be obtained?";
            this.m_addressPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.OnBeforeMoveNext);
            this.m_addressPage.BeforeDisplay += new System.EventHandler(this.m_addressPage_BeforeDisplay);
            // 
            // m_staticRadio
            // 
            this.m_staticRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_staticRadio.Location = new System.Drawing.Point(40, 60);
            this.m_staticRadio.Name = "m_staticRadio";
            this.m_staticRadio.Size = new System.Drawing.Size(160, 24);
            this.m_staticRadio.TabIndex = 2;
            this.m_staticRadio.Text = "Use the following IP address";
            this.m_staticRadio.CheckedChanged += new System.EventHandler(this.OnAddressTypeChanged);
            // 
            // m_staticGroupBox
            // 
            this.m_staticGroupBox.Controls.Add(this.m_gatewayBox);
            this.m_staticGroupBox.Controls.Add(this.m_netmaskBox);
            this.m_staticGroupBox.Controls.Add(this.m_ipBox);
            this.m_staticGroupBox.Controls.Add(this.label8);
            this.m_staticGroupBox.Controls.Add(this.label6);
            this.m_staticGroupBox.Controls.Add(this.label7);
            this.m_staticGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_staticGroupBox.Location = new System.Drawing.Point(32, 64);
            this.m_staticGroupBox.Name = "m_staticGroupBox";
            this.m_staticGroupBox.Size = new System.Drawing.Size(400, 104);
            this.m_staticGroupBox.TabIndex = 1;
            this.m_staticGroupBox.TabStop = false;
            // 
            // m_gatewayBox
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_gatewayBox, false);
            this.m_textBoxValidator.SetDataType(this.m_gatewayBox, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_gatewayBox, "Gateway");
            this.m_textBoxValidator.SetFormatMessage(this.m_gatewayBox, "Gateway must be in the format ###.###.###.###");
            this.m_gatewayBox.Location = new System.Drawing.Point(176, 72);
            this.m_textBoxValidator.SetMaxLength(this.m_gatewayBox, "");
            this.m_gatewayBox.MaxLength = 15;
            this.m_textBoxValidator.SetMaxValue(this.m_gatewayBox, "");
            this.m_textBoxValidator.SetMinLength(this.m_gatewayBox, "");
            this.m_textBoxValidator.SetMinValue(this.m_gatewayBox, "");
            this.m_gatewayBox.Name = "m_gatewayBox";
            this.m_textBoxValidator.SetRegularExpression(this.m_gatewayBox, "(\\d{1,3}\\.){3}\\d{1,3}");
            this.m_textBoxValidator.SetRequired(this.m_gatewayBox, true);
            this.m_gatewayBox.Size = new System.Drawing.Size(152, 20);
            this.m_gatewayBox.TabIndex = 11;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_gatewayBox, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_gatewayBox, true);
            // 
            // m_netmaskBox
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_netmaskBox, false);
            this.m_textBoxValidator.SetDataType(this.m_netmaskBox, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_netmaskBox, "Subnet mask");
            this.m_textBoxValidator.SetFormatMessage(this.m_netmaskBox, "Subnet mask must be in the format ###.###.###.###");
            this.m_netmaskBox.Location = new System.Drawing.Point(176, 48);
            this.m_textBoxValidator.SetMaxLength(this.m_netmaskBox, "");
            this.m_netmaskBox.MaxLength = 15;
            this.m_textBoxValidator.SetMaxValue(this.m_netmaskBox, "");
            this.m_textBoxValidator.SetMinLength(this.m_netmaskBox, "");
            this.m_textBoxValidator.SetMinValue(this.m_netmaskBox, "");
            this.m_netmaskBox.Name = "m_netmaskBox";
            this.m_textBoxValidator.SetRegularExpression(this.m_netmaskBox, "(\\d{1,3}\\.){3}\\d{1,3}");
            this.m_textBoxValidator.SetRequired(this.m_netmaskBox, true);
            this.m_netmaskBox.Size = new System.Drawing.Size(152, 20);
            this.m_netmaskBox.TabIndex = 9;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_netmaskBox, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_netmaskBox, true);
            // 
            // m_ipBox
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_ipBox, false);
            this.m_textBoxValidator.SetDataType(this.m_ipBox, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_ipBox, "IP address");
            this.m_textBoxValidator.SetFormatMessage(this.m_ipBox, "IP address must be in the format ###.###.###.###");
            this.m_ipBox.Location = new System.Drawing.Point(176, 24);
            this.m_textBoxValidator.SetMaxLength(this.m_ipBox, "");
            this.m_ipBox.MaxLength = 15;
            this.m_textBoxValidator.SetMaxValue(this.m_ipBox, "");
            this.m_textBoxValidator.SetMinLength(this.m_ipBox, "");
            this.m_textBoxValidator.SetMinValue(this.m_ipBox, "");
            this.m_ipBox.Name = "m_ipBox";
            this.m_textBoxValidator.SetRegularExpression(this.m_ipBox, "(\\d{1,3}\\.){3}\\d{1,3}");
            this.m_textBoxValidator.SetRequired(this.m_ipBox, true);
            this.m_ipBox.Size = new System.Drawing.Size(152, 20);
            this.m_ipBox.TabIndex = 7;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_ipBox, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_ipBox, true);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(32, 72);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 23);
            this.label8.TabIndex = 10;
            this.label8.Text = "Gateway:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(32, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 23);
            this.label6.TabIndex = 8;
            this.label6.Text = "Subnet mask:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(32, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 23);
            this.label7.TabIndex = 6;
            this.label7.Text = "IP address:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_dhcpRadio
            // 
            this.m_dhcpRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dhcpRadio.Location = new System.Drawing.Point(40, 40);
            this.m_dhcpRadio.Name = "m_dhcpRadio";
            this.m_dhcpRadio.Size = new System.Drawing.Size(248, 24);
            this.m_dhcpRadio.TabIndex = 0;
            this.m_dhcpRadio.Text = "Obtain an IP address automatically using DHCP";
            this.m_dhcpRadio.CheckedChanged += new System.EventHandler(this.OnAddressTypeChanged);
            // 
            // m_dnsPage
            // 
            this.m_dnsPage.Controls.Add(this.m_dnsDCHPRadio);
            this.m_dnsPage.Controls.Add(this.m_dnsStaticRadio);
            this.m_dnsPage.Controls.Add(this.m_dnsGroupBox);
            this.m_dnsPage.Description = "";
            this.m_dnsPage.Location = new System.Drawing.Point(38, 92);
            this.m_dnsPage.Name = "m_dnsPage";
            this.m_dnsPage.NextPage = this.m_wirelessPage;
            this.m_dnsPage.PreviousPage = this.m_addressPage;
            this.m_dnsPage.Size = new System.Drawing.Size(436, 232);
            this.m_dnsPage.TabIndex = 1010;
            this.m_dnsPage.Text = "How should the DNS server address be obtained?";
            this.m_dnsPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.OnBeforeMoveNext);
            this.m_dnsPage.BeforeDisplay += new System.EventHandler(this.m_dnsPage_BeforeDisplay);
            // 
            // m_dnsDCHPRadio
            // 
            this.m_dnsDCHPRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dnsDCHPRadio.Location = new System.Drawing.Point(40, 40);
            this.m_dnsDCHPRadio.Name = "m_dnsDCHPRadio";
            this.m_dnsDCHPRadio.Size = new System.Drawing.Size(248, 24);
            this.m_dnsDCHPRadio.TabIndex = 5;
            this.m_dnsDCHPRadio.Text = "Obtain DNS server address automatically";
            this.m_dnsDCHPRadio.CheckedChanged += new System.EventHandler(this.OnDNSTypeChanged);
            // 
            // m_dnsStaticRadio
            // 
            this.m_dnsStaticRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dnsStaticRadio.Location = new System.Drawing.Point(40, 60);
            this.m_dnsStaticRadio.Name = "m_dnsStaticRadio";
            this.m_dnsStaticRadio.Size = new System.Drawing.Size(219, 24);
            this.m_dnsStaticRadio.TabIndex = 4;
            this.m_dnsStaticRadio.Text = "Use the following DNS server addresses";
            this.m_dnsStaticRadio.CheckedChanged += new System.EventHandler(this.OnDNSTypeChanged);
            // 
            // m_dnsGroupBox
            // 
            this.m_dnsGroupBox.Controls.Add(this.m_server3Box);
            this.m_dnsGroupBox.Controls.Add(this.m_server2Box);
            this.m_dnsGroupBox.Controls.Add(this.m_server1Box);
            this.m_dnsGroupBox.Controls.Add(this.label9);
            this.m_dnsGroupBox.Controls.Add(this.label10);
            this.m_dnsGroupBox.Controls.Add(this.label11);
            this.m_dnsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dnsGroupBox.Location = new System.Drawing.Point(29, 64);
            this.m_dnsGroupBox.Name = "m_dnsGroupBox";
            this.m_dnsGroupBox.Size = new System.Drawing.Size(400, 104);
            this.m_dnsGroupBox.TabIndex = 3;
            this.m_dnsGroupBox.TabStop = false;
            // 
            // m_server3Box
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_server3Box, false);
            this.m_textBoxValidator.SetDataType(this.m_server3Box, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_server3Box, "DNS server 3");
            this.m_textBoxValidator.SetFormatMessage(this.m_server3Box, "DNS server 3 must be in the format ###.###.###.###");
            this.m_server3Box.Location = new System.Drawing.Point(176, 72);
            this.m_textBoxValidator.SetMaxLength(this.m_server3Box, "");
            this.m_server3Box.MaxLength = 15;
            this.m_textBoxValidator.SetMaxValue(this.m_server3Box, "");
            this.m_textBoxValidator.SetMinLength(this.m_server3Box, "");
            this.m_textBoxValidator.SetMinValue(this.m_server3Box, "");
            this.m_server3Box.Name = "m_server3Box";
            this.m_textBoxValidator.SetRegularExpression(this.m_server3Box, "(\\d{1,3}\\.){3}\\d{1,3}");
            this.m_textBoxValidator.SetRequired(this.m_server3Box, false);
            this.m_server3Box.Size = new System.Drawing.Size(152, 20);
            this.m_server3Box.TabIndex = 23;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_server3Box, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_server3Box, true);
            // 
            // m_server2Box
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_server2Box, false);
            this.m_textBoxValidator.SetDataType(this.m_server2Box, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_server2Box, "DNS server 2");
            this.m_textBoxValidator.SetFormatMessage(this.m_server2Box, "DNS server 2 must be in the format ###.###.###.###");
            this.m_server2Box.Location = new System.Drawing.Point(176, 48);
            this.m_server2Box.MaxLength = 15;
            this.m_textBoxValidator.SetMaxLength(this.m_server2Box, "");
            this.m_textBoxValidator.SetMaxValue(this.m_server2Box, "");
            this.m_textBoxValidator.SetMinLength(this.m_server2Box, "");
            this.m_textBoxValidator.SetMinValue(this.m_server2Box, "");
            this.m_server2Box.Name = "m_server2Box";
            this.m_textBoxValidator.SetRegularExpression(this.m_server2Box, "(\\d{1,3}\\.){3}\\d{1,3}");
            this.m_textBoxValidator.SetRequired(this.m_server2Box, false);
            this.m_server2Box.Size = new System.Drawing.Size(152, 20);
            this.m_server2Box.TabIndex = 21;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_server2Box, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_server2Box, true);
            // 
            // m_server1Box
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_server1Box, false);
            this.m_textBoxValidator.SetDataType(this.m_server1Box, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_server1Box, "DNS server 1");
            this.m_textBoxValidator.SetFormatMessage(this.m_server1Box, "DNS server 1 must be in the format ###.###.###.###");
            this.m_server1Box.Location = new System.Drawing.Point(176, 24);
            this.m_textBoxValidator.SetMaxLength(this.m_server1Box, "");
            this.m_server1Box.MaxLength = 15;
            this.m_textBoxValidator.SetMaxValue(this.m_server1Box, "");
            this.m_textBoxValidator.SetMinLength(this.m_server1Box, "");
            this.m_textBoxValidator.SetMinValue(this.m_server1Box, "");
            this.m_server1Box.Name = "m_server1Box";
            this.m_textBoxValidator.SetRegularExpression(this.m_server1Box, "(\\d{1,3}\\.){3}\\d{1,3}");
            this.m_textBoxValidator.SetRequired(this.m_server1Box, true);
            this.m_server1Box.Size = new System.Drawing.Size(152, 20);
            this.m_server1Box.TabIndex = 19;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_server1Box, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_server1Box, true);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(32, 72);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 22;
            this.label9.Text = "DNS server 3:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(32, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 23);
            this.label10.TabIndex = 20;
            this.label10.Text = "DNS server 2:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(32, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 23);
            this.label11.TabIndex = 18;
            this.label11.Text = "DNS server 1:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_wirelessPage
            // 
            this.m_wirelessPage.Controls.Add(this.m_testWifiButton);
            this.m_wirelessPage.Controls.Add(this.m_groupBox1);
            this.m_wirelessPage.Controls.Add(this.m_ssidBox);
            this.m_wirelessPage.Controls.Add(this.label15);
            this.m_wirelessPage.Description = "";
            this.m_wirelessPage.Location = new System.Drawing.Point(38, 92);
            this.m_wirelessPage.Name = "m_wirelessPage";
            this.m_wirelessPage.NextPage = this.m_finishPage;
            this.m_wirelessPage.PreviousPage = this.m_dnsPage;
            this.m_wirelessPage.Size = new System.Drawing.Size(436, 232);
            this.m_wirelessPage.TabIndex = 1009;
            this.m_wirelessPage.Text = "What wireless network should the device connect to?";
            this.m_wirelessPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.OnBeforeMoveNext);
            // 
            // m_testWifiButton
            // 
            this.m_testWifiButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_testWifiButton.Location = new System.Drawing.Point(352, 200);
            this.m_testWifiButton.Name = "m_testWifiButton";
            this.m_testWifiButton.Size = new System.Drawing.Size(75, 23);
            this.m_testWifiButton.TabIndex = 12;
            this.m_testWifiButton.Text = "Test...";
            this.m_testWifiButton.Click += new System.EventHandler(this.OnClickTestWifi);
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Controls.Add(this.m_hexRadio);
            this.m_groupBox1.Controls.Add(this.m_asciiRadio);
            this.m_groupBox1.Controls.Add(this.label12);
            this.m_groupBox1.Controls.Add(this.label13);
            this.m_groupBox1.Controls.Add(this.label14);
            this.m_groupBox1.Controls.Add(this.m_encryptCombo);
            this.m_groupBox1.Controls.Add(this.m_keyBox);
            this.m_groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_groupBox1.Location = new System.Drawing.Point(32, 56);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new System.Drawing.Size(400, 128);
            this.m_groupBox1.TabIndex = 11;
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = "Wireless Network Key";
            // 
            // m_hexRadio
            // 
            this.m_hexRadio.Checked = true;
            this.m_hexRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_hexRadio.Location = new System.Drawing.Point(176, 48);
            this.m_hexRadio.Name = "m_hexRadio";
            this.m_hexRadio.Size = new System.Drawing.Size(48, 24);
            this.m_hexRadio.TabIndex = 12;
            this.m_hexRadio.TabStop = true;
            this.m_hexRadio.Text = "hex";
            this.m_hexRadio.CheckedChanged += new System.EventHandler(this.OnKeyTypeCheckChanged);
            // 
            // m_asciiRadio
            // 
            this.m_asciiRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_asciiRadio.Location = new System.Drawing.Point(176, 72);
            this.m_asciiRadio.Name = "m_asciiRadio";
            this.m_asciiRadio.Size = new System.Drawing.Size(64, 24);
            this.m_asciiRadio.TabIndex = 11;
            this.m_asciiRadio.Text = "ascii";
            this.m_asciiRadio.CheckedChanged += new System.EventHandler(this.OnKeyTypeCheckChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(32, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(104, 23);
            this.label12.TabIndex = 10;
            this.label12.Text = "Key type:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(32, 96);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 23);
            this.label13.TabIndex = 8;
            this.label13.Text = "Network key:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(32, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(104, 23);
            this.label14.TabIndex = 7;
            this.label14.Text = "Data encryption:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_encryptCombo
            // 
            this.m_encryptCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_encryptCombo.Items.AddRange(new object[] {
            "None",
            "WEP-64",
            "WEP-128",
            "WPA"});
            this.m_encryptCombo.Location = new System.Drawing.Point(176, 24);
            this.m_encryptCombo.Name = "m_encryptCombo";
            this.m_encryptCombo.Size = new System.Drawing.Size(168, 21);
            this.m_encryptCombo.TabIndex = 6;
            this.m_encryptCombo.SelectedIndexChanged += new System.EventHandler(this.OnEncryptionChanged);
            // 
            // m_keyBox
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_keyBox, false);
            this.m_textBoxValidator.SetDataType(this.m_keyBox, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_keyBox, "Network key");
            this.m_textBoxValidator.SetFormatMessage(this.m_keyBox, "");
            this.m_keyBox.Location = new System.Drawing.Point(176, 96);
            this.m_textBoxValidator.SetMaxLength(this.m_keyBox, "");
            this.m_keyBox.MaxLength = 32;
            this.m_textBoxValidator.SetMaxValue(this.m_keyBox, "");
            this.m_textBoxValidator.SetMinLength(this.m_keyBox, "");
            this.m_textBoxValidator.SetMinValue(this.m_keyBox, "");
            this.m_keyBox.Name = "m_keyBox";
            this.m_textBoxValidator.SetRegularExpression(this.m_keyBox, "");
            this.m_textBoxValidator.SetRequired(this.m_keyBox, true);
            this.m_keyBox.Size = new System.Drawing.Size(168, 20);
            this.m_keyBox.TabIndex = 9;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_keyBox, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_keyBox, true);
            // 
            // m_ssidBox
            // 
            this.m_textBoxValidator.SetCustomValidation(this.m_ssidBox, false);
            this.m_textBoxValidator.SetDataType(this.m_ssidBox, Quasario.Sysman.DataTypeConstants.StringType);
            this.m_textBoxValidator.SetDisplayName(this.m_ssidBox, "SSID");
            this.m_textBoxValidator.SetFormatMessage(this.m_ssidBox, "");
            this.m_ssidBox.Location = new System.Drawing.Point(208, 16);
            this.m_textBoxValidator.SetMaxLength(this.m_ssidBox, "");
            this.m_ssidBox.MaxLength = 32;
            this.m_textBoxValidator.SetMaxValue(this.m_ssidBox, "");
            this.m_textBoxValidator.SetMinLength(this.m_ssidBox, "");
            this.m_textBoxValidator.SetMinValue(this.m_ssidBox, "");
            this.m_ssidBox.Name = "m_ssidBox";
            this.m_textBoxValidator.SetRegularExpression(this.m_ssidBox, "");
            this.m_textBoxValidator.SetRequired(this.m_ssidBox, true);
            this.m_ssidBox.Size = new System.Drawing.Size(168, 20);
            this.m_ssidBox.TabIndex = 10;
            this.m_textBoxValidator.SetValidateOnKeyUp(this.m_ssidBox, false);
            this.m_textBoxValidator.SetValidationEnabled(this.m_ssidBox, true);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(40, 16);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(120, 23);
            this.label15.TabIndex = 9;
            this.label15.Text = "Network Name (SSID):";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_finishPage
            // 
            this.m_finishPage.Controls.Add(this.informationBox2);
            this.m_finishPage.FinishText = "You have successfully completed the Network Wizard.";
            this.m_finishPage.Location = new System.Drawing.Point(175, 71);
            this.m_finishPage.Name = "m_finishPage";
            this.m_finishPage.PreviousPage = this.m_wirelessPage;
            this.m_finishPage.ProceedText = "";
            this.m_finishPage.Size = new System.Drawing.Size(299, 265);
            this.m_finishPage.TabIndex = 1006;
            this.m_finishPage.Text = "Network Configuration Wizard Complete";
            this.m_finishPage.CollectSettings += new Divelements.WizardFramework.WizardFinishPageEventHandler(this.OnCollectSettings);
            this.m_finishPage.BeforeMoveNext += new Divelements.WizardFramework.WizardPageEventHandler(this.OnClickFinish);
            // 
            // informationBox2
            // 
            this.informationBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.informationBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.informationBox2.Icon = Divelements.WizardFramework.SystemIconType.Information;
            this.informationBox2.Location = new System.Drawing.Point(23, 186);
            this.informationBox2.Name = "informationBox2";
            this.informationBox2.Size = new System.Drawing.Size(273, 76);
            this.informationBox2.TabIndex = 0;
            this.informationBox2.Text = "In order to apply the changes you have made the device will reboot after \"Finish" +
                "\" is clicked.";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_errorProvider.ContainerControl = this;
            this.m_textBoxValidator.ErrorProvider = this.m_errorProvider;
            // 
            // NetworkWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 394);
            this.Controls.Add(this.m_wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkWizard";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network Configuration Wizard";
            this.Load += new System.EventHandler(this.OnLoad);
            this.m_wizard.ResumeLayout(false);
            this.m_introPage.ResumeLayout(false);
            this.m_namePage.ResumeLayout(false);
            this.m_namePage.PerformLayout();
            this.m_networkTypePage.ResumeLayout(false);
            this.m_addressPage.ResumeLayout(false);
            this.m_staticGroupBox.ResumeLayout(false);
            this.m_staticGroupBox.PerformLayout();
            this.m_dnsPage.ResumeLayout(false);
            this.m_dnsGroupBox.ResumeLayout(false);
            this.m_dnsGroupBox.PerformLayout();
            this.m_wirelessPage.ResumeLayout(false);
            this.m_wirelessPage.PerformLayout();
            this.m_groupBox1.ResumeLayout(false);
            this.m_groupBox1.PerformLayout();
            this.m_finishPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        /// <summary>
        /// The device settings source and sink: read in OnLoad, OnClickTestWifi and OnClickFinish.
        /// </summary>
        public Quasario.Client.SysManager Sysman
        {
            get { return m_sysman; }
            set { m_sysman = value; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Programmatic Checked and SelectedIndex changes here fire the same handlers as user
        /// clicks, so page links, enabled states and key rules are set up as a side effect of
        /// loading. With a null Sysman every field stays at its designer default, except that the
        /// encryption combo falls back to "None".
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (this.Sysman != null)
            {
                m_hostnameBox.Text = this.Sysman.Hostname;

                // Set the DNS options
                if (this.Sysman.NameserverType == "dhcp")
                    m_dnsDCHPRadio.Checked = true;
                else
                    m_dnsStaticRadio.Checked = true;
                m_server1Box.Text = this.Sysman.Nameserver1;
                m_server2Box.Text = this.Sysman.Nameserver2;
                m_server3Box.Text = this.Sysman.Nameserver3;

                // wifi.Enabled is read below without a null check, so Sysman.Wireless must return
                // an object even on devices without wireless.
                Quasario.Client.SysManager.Interface eth0 = this.Sysman.Ethernet;
                Quasario.Client.SysManager.Interface wifi = this.Sysman.Wireless;
                Quasario.Client.SysManager.Interface interfaceToConfigure = null;

                // Disable wifi when unavailable.
                m_wifiRadio.Enabled = this.Sysman.HasWireless;
                // Disable ethernet when unavailable.
                m_ethernetRadio.Enabled = this.Sysman.HasEthernet;

                // if wireless is enabled and the wireless control is enabled then use it
                if (wifi.Enabled && m_wifiRadio.Enabled)
                {
                    // Checking this fires OnNetworkTypeChanged, which routes the DNS page on to
                    // the wireless page.
                    m_wifiRadio.Checked = true;
                    interfaceToConfigure = wifi;
                }
                // Else use the ethernet control
                else
                {
                    // Ethernet is the fallback whenever wireless is off or unavailable, even if
                    // HasEthernet just disabled its radio.
                    m_ethernetRadio.Checked = true;
                    interfaceToConfigure = eth0;
                }

                // Set the network interface configuration
                if (interfaceToConfigure != null)
                {
                    // If Type is neither "dhcp" nor "static", both radios stay unchecked. Checking
                    // static fires OnAddressTypeChanged, which forces the static DNS radio on and
                    // overrides a "dhcp" nameserver type loaded just above.
                    m_dhcpRadio.Checked = (interfaceToConfigure.Type == "dhcp");
                    m_staticRadio.Checked = (interfaceToConfigure.Type == "static");
                    m_ipBox.Text = interfaceToConfigure.Address;
                    m_netmaskBox.Text = interfaceToConfigure.Netmask;
                    m_gatewayBox.Text = interfaceToConfigure.Gateway;
                }

                // Setup the wifi access point
                Quasario.Client.SysManager.AccessPoint ap = this.Sysman.AP;
                if (ap != null)
                {
                    m_ssidBox.Text = ap.SSID;
                    // Array.IndexOf gives -1 for an unknown type, which leaves the combo
                    // unselected. For example, "wep128" gives 2, which selects "WEP-128" and fires
                    // OnEncryptionChanged.
                    m_encryptCombo.SelectedIndex = Array.IndexOf(ENCRYPTION_TYPE, ap.Type);

                    // Default to WPA when the device supports it and no known type is set
                    if (SupportsWPA(this.Sysman.DeviceType) &&
                        m_encryptCombo.SelectedIndex == -1)
                        m_encryptCombo.SelectedIndex = Array.IndexOf(ENCRYPTION_TYPE, "tkip+aes");

                    // Each change reruns SetKeyValidationRules through OnKeyTypeCheckChanged. The
                    // key text is assigned afterwards, so those runs validate the previous key
                    // text.
                    m_asciiRadio.Checked = ap.IsKeyASCII;
                    m_hexRadio.Checked = !ap.IsKeyASCII;
                    m_keyBox.Text = ap.Key;
                }

                // Don't allow WPA input unless the device supports it.
                if (!SupportsWPA(this.Sysman.DeviceType))
                    m_encryptCombo.Items.Remove("WPA");
            }

            // Fall back to "None" when no encryption type is selected
            if (m_encryptCombo.SelectedIndex == -1)
                m_encryptCombo.SelectedIndex = 0;

            // Reached on every path, including a null Sysman.
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// True only for the eleven device types listed. OnLoad uses it to default an unknown
        /// encryption type to WPA and to decide whether the "WPA" item stays in the combo.
        /// </summary>
        private bool SupportsWPA(Quasario.Client.SysManager.DeviceTypes devType)
        {
            return  devType == Quasario.Client.SysManager.DeviceTypes.Quasario_EA2 ||
                    devType == Quasario.Client.SysManager.DeviceTypes.Quasario_EA1 ||
                    devType == Quasario.Client.SysManager.DeviceTypes.MP68 ||
                    devType == Quasario.Client.SysManager.DeviceTypes.PC_FINDER ||
                    devType == Quasario.Client.SysManager.DeviceTypes.SW6 ||
                    devType == Quasario.Client.SysManager.DeviceTypes.Quasario_EA3 ||
                    devType == Quasario.Client.SysManager.DeviceTypes.IR6 ||
                    devType == Quasario.Client.SysManager.DeviceTypes.SCHlock_600SE ||
                    devType == Quasario.Client.SysManager.DeviceTypes.SCHlock_600SE_L ||
                    devType == Quasario.Client.SysManager.DeviceTypes.SCHlock_600SE_R ||
                    devType == Quasario.Client.SysManager.DeviceTypes.SCHlock_600C;
        }

        /// <summary>
        /// Both network radios call this, so one switch fires it twice. The result depends only on
        /// m_ethernetRadio.Checked, so repeated calls agree. Ethernet links DNS straight to finish
        /// in both directions; wireless puts the wireless page between them.
        /// </summary>
        private void OnNetworkTypeChanged(object sender, System.EventArgs e)
        {
            if (m_ethernetRadio.Checked)
            {
                m_dnsPage.NextPage = m_finishPage;
                m_finishPage.PreviousPage = m_dnsPage;
            }
            else
            {
                m_dnsPage.NextPage = m_wirelessPage;
                m_finishPage.PreviousPage = m_wirelessPage;
            }
        }

        /// <summary>
        /// Clearing the errors removes markers left on fields that are now disabled or newly
        /// enabled. A static IP requires static DNS: choosing it disables the DNS DHCP radio and
        /// checks the static one, which in turn enables the DNS group via OnDNSTypeChanged.
        /// </summary>
        private void OnAddressTypeChanged(object sender, System.EventArgs e)
        {
            bool isStatic = m_staticRadio.Checked;

            m_staticGroupBox.Enabled = isStatic;

            // Clear the ip address validation errors
            m_textBoxValidator.ErrorProvider.SetError(m_ipBox, "");
            m_textBoxValidator.ErrorProvider.SetError(m_netmaskBox, "");
            m_textBoxValidator.ErrorProvider.SetError(m_gatewayBox, "");

            //If "Use the following IP address" is selected, they must also use a static dns
            m_dnsDCHPRadio.Enabled = !isStatic;
            // Switching back to DHCP re-enables the DNS DHCP radio but leaves DNS on static until
            // the user changes it.
            if (isStatic)
                m_dnsStaticRadio.Checked = true;
        }

        /// <summary>
        /// Enables the three server boxes only for static DNS and clears any errors they show.
        /// </summary>
        private void OnDNSTypeChanged(object sender, System.EventArgs e)
        {
            bool isStatic = m_dnsStaticRadio.Checked;

            m_dnsGroupBox.Enabled = isStatic;

            // Clear the dns address validation errors
            m_textBoxValidator.ErrorProvider.SetError(m_server1Box, "");
            m_textBoxValidator.ErrorProvider.SetError(m_server2Box, "");
            m_textBoxValidator.ErrorProvider.SetError(m_server3Box, "");
        }

        /// <summary>
        /// Compares display text, so it depends on the combo's item strings. "None" disables every
        /// key control and clears the key error.
        /// </summary>
        private void OnEncryptionChanged(object sender, System.EventArgs e)
        {
            bool enable = true;

            if (m_encryptCombo.Text == "None")
            {
                // Clear the key validation errors
                enable = false;
                m_textBoxValidator.ErrorProvider.SetError(m_keyBox, "");
            }

            m_asciiRadio.Enabled = enable;
            if (m_encryptCombo.Text == "WPA")
            {
                m_hexRadio.Enabled = false;
                // This fires OnKeyTypeCheckChanged. The SetKeyValidationRules call below then
                // re-enables both key-type radios for WPA, so the net state is ASCII selected with
                // hex still selectable.
                m_asciiRadio.Checked = true;
            }
            else
                m_hexRadio.Enabled = enable;

            m_keyBox.Enabled = enable;

            SetKeyValidationRules();
        }

        private void OnKeyTypeCheckChanged(object sender, System.EventArgs e)
        {
            SetKeyValidationRules();
        }

        /// <summary>
        /// Builds the key rules from the selected encryption. WEP-64 requires exactly 10 hex
        /// characters and WEP-128 exactly 26, with hex forced and ASCII disabled. WPA sets no
        /// length or pattern but allows up to 1000 characters. "None" passes empty rules and leaves
        /// the text box's MaxLength at whatever the previous selection set.
        /// </summary>
        private void SetKeyValidationRules()
        {
            string minLength = "";
            string regEx = "";
            string formatMsg = "";

            if (m_encryptCombo.Text == "WEP-64") // 64 WEP // 10 Character Hex (0-9A-F)
            {
                m_hexRadio.Checked = true;
                m_asciiRadio.Enabled = false;

                minLength = "10";
                regEx = "[0-9a-fA-F]*";
                formatMsg = "The Key contains non hex characters.";
            }
            else if (m_encryptCombo.Text == "WEP-128") // 128 WEP // 26 Character Hex (0-9A-F)
            {
                m_hexRadio.Checked = true;
                m_asciiRadio.Enabled = false;

                minLength = "26";
                regEx = "[0-9a-fA-F]*";
                formatMsg = "The Key contains non hex characters.";
            }
            else if (m_encryptCombo.Text == "WPA")
            {
                m_hexRadio.Enabled = true;
                m_asciiRadio.Enabled = true;

                // WPA passes empty length limits to the validator, so only this text box cap
                // applies.
                m_keyBox.MaxLength = 1000;
            }

            // WEP-64 or WEP-128
            if (minLength.Length > 0)
                m_keyBox.MaxLength = int.Parse(minLength);

            // Always do the minLength
            m_textBoxValidator.SetMinLength(m_keyBox, minLength);

            // Min and max get the same string, so WEP keys must match the length exactly; for
            // example, "WEP-64" makes both 10. Other types pass "", the same value
            // InitializeComponent uses for unset limits.
            m_textBoxValidator.SetMaxLength(m_keyBox, minLength);

            // These are filled in regardless
            m_textBoxValidator.SetRegularExpression(m_keyBox, regEx);
            m_textBoxValidator.SetFormatMessage(m_keyBox, formatMsg);

            // Revalidate the key
            m_textBoxValidator.ValidateControl(m_keyBox);
        }

        /// <summary>
        /// A non-empty summary shows every message in one dialog and cancels the move, keeping the
        /// user on the page.
        /// </summary>
        private void OnBeforeMoveNext(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string str = m_textBoxValidator.ValidationSummary;

            //Validate before moving to next page
            if (str.Length > 0)
            {
                MessageBox.Show(this, str, "Network Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fills the finish page's summary. DNS servers appear only for static DNS, and the
        /// encryption line shows the device string, such as "wep64", not the display name.
        /// </summary>
        private void OnCollectSettings(object sender, WizardFinishPageEventArgs e)
        {
            // Show the summary
            e.AddNameValuePair("Device name", m_hostnameBox.Text);
            e.AddNameValuePair("Network interface", m_ethernetRadio.Checked ? "Ethernet" : "Wireless");
            e.AddNameValuePair("Address type", m_staticRadio.Checked ? "User Configured (static)" : "Automatic (DHCP)");

            if (m_staticRadio.Checked)
            {
                e.AddNameValuePair("Static IP address", m_ipBox.Text);
                e.AddNameValuePair("Subnet mask", m_netmaskBox.Text);
                e.AddNameValuePair("Gateway", m_gatewayBox.Text);
            }

            if (m_dnsStaticRadio.Checked)
            {
                e.AddNameValuePair("DNS server 1", m_server1Box.Text);
                e.AddNameValuePair("DNS server 2", m_server2Box.Text);
                e.AddNameValuePair("DNS server 3", m_server3Box.Text);
            }

            if (m_wifiRadio.Checked)
            {
                e.AddNameValuePair("SSID", m_ssidBox.Text);
                e.AddNameValuePair("Data encryption", ENCRYPTION_TYPE[m_encryptCombo.SelectedIndex]);
            }
        }

        /// <summary>
        /// Repeats the page validation, then builds an AccessPoint the same way OnClickFinish does.
        /// Address type is "static" with the IP box text, or "dhcp" with an empty address. The test
        /// dialog is shown modally and disposed once it closes.
        /// </summary>
        private void OnClickTestWifi(object sender, System.EventArgs e)
        {
            string str = m_textBoxValidator.ValidationSummary;

            //Validate before testing
            if (str.Length > 0)
            {
                MessageBox.Show(this, str, "Network Configuration Wizard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string addressType;
            string address = "";

            if (m_staticRadio.Checked)
            {
                addressType = "static";
                address = m_ipBox.Text;
            }
            else
                addressType = "dhcp";

            Quasario.Client.SysManager.AccessPoint ap =
                new Quasario.Client.SysManager.AccessPoint();

            ap.SSID = m_ssidBox.Text;
            ap.Type = ENCRYPTION_TYPE[m_encryptCombo.SelectedIndex];
            ap.Key = m_keyBox.Text;
            ap.IsKeyASCII = m_asciiRadio.Checked;

            TestWirelessForm testForm = new TestWirelessForm(m_sysman, ap, addressType, address);
            testForm.ShowDialog();
            testForm.Dispose();
        }

        /// <summary>
        /// Writes everything back to Sysman without validating again or cancelling the move. Only
        /// the chosen interface's type and addresses are written, and only its enabled flag is set
        /// true.
        /// </summary>
        private void OnClickFinish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Set the hostname
            this.Sysman.Hostname = m_hostnameBox.Text;

            // Configure eth0 / wlan0
            if (m_ethernetRadio.Checked)
            {
                if (m_staticRadio.Checked)
                {
                    this.Sysman.EthernetType = "static";
                    this.Sysman.EthernetAddress = m_ipBox.Text;
                    this.Sysman.EthernetNetmask = m_netmaskBox.Text;
                    this.Sysman.EthernetGateway = m_gatewayBox.Text;
                }
                else
                    this.Sysman.EthernetType = "dhcp";

                // Exactly one interface ends up enabled; with Ethernet, the stored access point is
                // left as it was.
                this.Sysman.EthernetEnabled = true;
                this.Sysman.WirelessEnabled = false;
            }
            else if (m_wifiRadio.Checked)
            {
                if (m_staticRadio.Checked)
                {
                    this.Sysman.WirelessType = "static";
                    this.Sysman.WirelessAddress = m_ipBox.Text;
                    this.Sysman.WirelessNetmask = m_netmaskBox.Text;
                    this.Sysman.WirelessGateway = m_gatewayBox.Text;
                }
                else
                    this.Sysman.WirelessType = "dhcp";

                this.Sysman.EthernetEnabled = false;
                this.Sysman.WirelessEnabled = true;

                // SelectedIndex indexes ENCRYPTION_TYPE, so the combo items must stay aligned with
                // that array.
                Quasario.Client.SysManager.AccessPoint ap =
                    new Quasario.Client.SysManager.AccessPoint();

                ap.SSID = m_ssidBox.Text;
                ap.Type = ENCRYPTION_TYPE[m_encryptCombo.SelectedIndex];
                ap.Key = m_keyBox.Text;
                ap.IsKeyASCII = m_asciiRadio.Checked;

                // Setup the wifi access point
                this.Sysman.AP = ap;
            }

            // Setup the DNS servers
            if (m_dnsStaticRadio.Checked)
            {
                // All three servers are written as typed, including empty optional ones.
                this.Sysman.NameserverType = "static";
                this.Sysman.Nameserver1 = m_server1Box.Text;
                this.Sysman.Nameserver2 = m_server2Box.Text;
                this.Sysman.Nameserver3 = m_server3Box.Text;
            }
            else
                this.Sysman.NameserverType = "dhcp";

            Cursor.Current = Cursors.Default;

        }

        #endregion

        private void m_dnsPage_BeforeDisplay(object sender, System.EventArgs e)
        {

        }

        private void m_addressPage_BeforeDisplay(object sender, System.EventArgs e)
        {
        }
    }
}
