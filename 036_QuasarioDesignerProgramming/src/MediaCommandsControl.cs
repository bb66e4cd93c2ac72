/*
 * Builds a "devicecommand" XML action that assigns a chosen media item to the edited variable. The
 * media item is picked in BrowseMediaForm. OnClickBrowse stores the chosen MediaInfo in the
 * label's Tag and shows its text, and UpdateCodeItem reads that Tag back. An item is reported only
 * when the "Set to Value" radio is checked and a media item has been chosen; otherwise no event is
 * raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;
using MediaInfo = Quasario.Designer.Controls.MediaInfo;

namespace Quasario.Designer.Programming
{
	/// <summary>
	/// Summary description for MediaCommandsControl.
	/// </summary>
	public class MediaCommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
        private event CodeItemChangedEventHandler _codeItemChangedEventHandler;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton m_valueButton;
		private System.Windows.Forms.Button m_browseButton;
		private System.Windows.Forms.Label m_mediaLabel;
        private System.Windows.Forms.ComboBox m_variableListComboBox;
        private System.Windows.Forms.RadioButton m_setValueButton;
		/// <summary>
		/// Target variable: supplies owneriditem, the NAME in the description, and the ReadOnly
		/// flag that locks the inputs.
		/// </summary>
		private Variable m_variable;

		public MediaCommandsControl(Variable variable)
		{
			m_variable = variable;

			InitializeComponent();

			// For a read-only variable, labels are greyed and every other child is disabled, the
			// browse button included, so no media can be chosen.
			if (variable.ReadOnly == true)
			{
				foreach (Control c in Controls)
				{
					if (c is Label)
						c.ForeColor = SystemColors.GrayText;
					else
						c.Enabled = false;
				}
			}
			else
			{
				// Raises OnRadioCheckChanged, but no media is stored yet, so nothing is emitted.
				m_valueButton.Checked = true;
			}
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
            this.m_valueButton = new System.Windows.Forms.RadioButton();
            this.m_browseButton = new System.Windows.Forms.Button();
            this.m_mediaLabel = new System.Windows.Forms.Label();
            this.m_variableListComboBox = new System.Windows.Forms.ComboBox();
            this.m_setValueButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_valueButton
            // 
            this.m_valueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_valueButton.Location = new System.Drawing.Point(16, 16);
            this.m_valueButton.Name = "m_valueButton";
            this.m_valueButton.Size = new System.Drawing.Size(80, 24);
            this.m_valueButton.TabIndex = 0;
            this.m_valueButton.Text = "Set to Value";
            this.m_valueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
            // 
            // m_browseButton
            // 
            this.m_browseButton.Anchor = System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
            this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_browseButton.Location = new System.Drawing.Point(248, 16);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size(24, 23);
            this.m_browseButton.TabIndex = 2;
            this.m_browseButton.Text = "...";
            this.m_browseButton.Click += new System.EventHandler(this.OnClickBrowse);
            // 
            // m_mediaLabel
            // 
            this.m_mediaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_mediaLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_mediaLabel.Location = new System.Drawing.Point(104, 16);
            this.m_mediaLabel.Name = "m_mediaLabel";
            this.m_mediaLabel.Size = new System.Drawing.Size(136, 23);
            this.m_mediaLabel.TabIndex = 3;
            this.m_mediaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_variableListComboBox
            // 
            this.m_variableListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_variableListComboBox.Location = new System.Drawing.Point(120, 56);
            this.m_variableListComboBox.Name = "m_variableListComboBox";
            this.m_variableListComboBox.Size = new System.Drawing.Size(121, 21);
            this.m_variableListComboBox.Sorted = true;
            this.m_variableListComboBox.TabIndex = 6;
            this.m_variableListComboBox.Text = "-";
            // 
            // m_setValueButton
            // 
            this.m_setValueButton.Location = new System.Drawing.Point(16, 56);
            this.m_setValueButton.Name = "m_setValueButton";
            this.m_setValueButton.TabIndex = 5;
            this.m_setValueButton.Text = "Set to Value of ";
            // 
            // MediaCommandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_variableListComboBox);
            this.Controls.Add(this.m_setValueButton);
            this.Controls.Add(this.m_mediaLabel);
            this.Controls.Add(this.m_browseButton);
            this.Controls.Add(this.m_valueButton);
            this.Name = "MediaCommandsControl";
            this.Size = new System.Drawing.Size(280, 112);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);

		}
		#endregion

        #region ICodeItemControl Members

        public event CodeItemChangedEventHandler CodeItemChanged
        {
            add { _codeItemChangedEventHandler += value; }
            remove { _codeItemChangedEventHandler -= value; }
        }

        #endregion

        /// <summary>
        /// Emits nothing unless the value radio is checked and the label Tag holds a MediaInfo.
        /// Listeners then keep whatever definition they last received.
        /// </summary>
        private void UpdateCodeItem()
        {
            string strDescription = "";
            string strDefinition = "";

            if (m_valueButton.Checked)
            {
                // The label's Tag is the only place the chosen media is kept between browse and
                // rebuild.
                MediaInfo mediaInfo = m_mediaLabel.Tag as MediaInfo;

                if (mediaInfo != null)
                {
                    // The description uses the label text set by OnClickBrowse, for example
                    // "NAME->Background = intro clip".
                    strDescription = String.Format("NAME->{0} = {1}", m_variable.Name, m_mediaLabel.Text);

                    System.IO.StringWriter sw = new System.IO.StringWriter();
                    XmlTextWriter xml = new XmlTextWriter(sw);
                    xml.WriteStartElement("devicecommand");
                    xml.WriteAttributeString("name", "=");
                    xml.WriteAttributeString("owneridtype", "variable");
                    xml.WriteAttributeString("owneriditem", m_variable.VariableID.ToString());
                    xml.WriteStartElement("param");
                    xml.WriteAttributeString("name", "value");
                    // Unlike the int params of the device controls, this value is nested XML: a
                    // mediainfo element holding mediaid and mediatype.
                    xml.WriteAttributeString("type", "xml");
                    xml.WriteStartElement("mediainfo");
                    xml.WriteElementString("mediaid", mediaInfo.MediaID.ToString());
                    xml.WriteElementString("mediatype", mediaInfo.MediaType);
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                    xml.Close();
                    strDefinition = sw.ToString();

                    if (_codeItemChangedEventHandler != null)
                        _codeItemChangedEventHandler(CodeItemType.Action, strDescription, strDefinition);
                }
            }
        }

        private void OnLoad(Object sender, EventArgs e)
        {
            // Before any browse no MediaInfo is stored, so this first call produces no event.
            UpdateCodeItem();
        }

        private void OnRadioCheckChanged(object sender, EventArgs e)
        {
            UpdateCodeItem();
        }

        private void OnClickBrowse(object sender, EventArgs e)
        {
            BrowseMediaForm form = new BrowseMediaForm();
            // A cancelled dialog or a null MediaInfo leaves the previous selection and definition
            // in place.
            if (form.ShowDialog() == DialogResult.OK)
            {
                MediaInfo mediaInfo = form.MediaInfo;
                if (mediaInfo != null)
                {
                    // Tag and Text are both set before the rebuild, because UpdateCodeItem reads
                    // the Tag for the XML and the Text for the description.
                    m_mediaLabel.Tag = mediaInfo;
                    m_mediaLabel.Text = mediaInfo.ToString();

                    UpdateCodeItem();
                }
            }
        }
    }
}
