namespace Quasario.Designer.Programming
{
	/// <summary>
	/// Summary description for MediaConditionalsControl.
	/// </summary>
	public class MediaConditionalsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
	{
		#region Member Variables

		/// <summary>
		/// Notifies clients that the code item has changed
		/// </summary>
		public event Quasario.Designer.Interfaces.CodeItemChangedEventHandler CodeItemChanged;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The variable this control will be creating code for
		/// </summary>
		private Quasario.Client.Variable m_variable;

		/// <summary>
		/// This label will display the currently selected media
		/// </summary>
		private System.Windows.Forms.Label m_mediaLabel;

		/// <summary>
		/// Brings up the browse media dialog
		/// </summary>
		private System.Windows.Forms.Button m_browseButton;

		/// <summary>
		/// Selects value test
		/// </summary>
		private System.Windows.Forms.RadioButton m_valueButton;

		/// <summary>
		/// Lists equal and not equal
		/// </summary>
		private System.Windows.Forms.ComboBox m_valueOperatorsCombo;

		/// <summary>
		/// Selects type test
		/// </summary>
		private System.Windows.Forms.RadioButton m_typeButton;

		/// <summary>
		/// Lists equal and not equal
		/// </summary>
		private System.Windows.Forms.ComboBox m_typeOperatorsCombo;

		/// <summary>
		/// Lists the available media types
		/// </summary>
		private System.Windows.Forms.ComboBox m_typeCombo;

		/// <summary>
		/// The code item type this control is being used in.  Either an if or a while conditional.
		/// </summary>
		private Quasario.Designer.Interfaces.CodeItemType m_type;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new instance of this control.
		/// </summary>
		/// <param name="variable">The variable this control will be creating code for.</param>
		/// <param name="type">The code item type this control is being used in.</param>
		public MediaConditionalsControl(Quasario.Client.Variable variable, Quasario.Designer.Interfaces.CodeItemType type)
		{
			m_variable = variable;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Neither radio button is checked yet, so the SelectedIndexChanged events raised here
			// reach UpdateCodeItem and produce no output.
			m_typeOperatorsCombo.SelectedIndex = 0;
			m_valueOperatorsCombo.SelectedIndex = 0;

			// The display name shows in the combo through ToString, and the second string is what
			// gets written to the XML. Both lists must stay in step with whatever reads the
			// mediatype values.
			m_typeCombo.Items.Add(new MediaType("Album", "ALBUM"));
			m_typeCombo.Items.Add(new MediaType("Song", "SONG"));
			m_typeCombo.Items.Add(new MediaType("Playlist", "PLAYLIST"));
			m_typeCombo.Items.Add(new MediaType("Movie", "MOVIE"));
			m_typeCombo.Items.Add(new MediaType("Broadcast Audio", "BROADCAST_AUDIO"));
			m_typeCombo.Items.Add(new MediaType("Broadcast Video", "BROADCAST_VIDEO"));

			// This raises CheckedChanged and so UpdateCodeItem. No event reaches the host yet
			// because the label has no MediaInfo attached.
			m_valueButton.Checked = true;

			// m_type is assigned last. This order only works because no CodeItemChanged fires
			// earlier. If an earlier step ever produced code, it would be labelled with the
			// default CodeItemType.
			m_type = type;
		}

		#endregion
	
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only on an explicit Dispose, not during
			// finalization.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_valueButton = new System.Windows.Forms.RadioButton();
			this.m_valueOperatorsCombo = new System.Windows.Forms.ComboBox();
			this.m_mediaLabel = new System.Windows.Forms.Label();
			this.m_browseButton = new System.Windows.Forms.Button();
			this.m_typeButton = new System.Windows.Forms.RadioButton();
			this.m_typeOperatorsCombo = new System.Windows.Forms.ComboBox();
			this.m_typeCombo = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// m_valueButton
			// 
			this.m_valueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_valueButton.Location = new System.Drawing.Point(16, 16);
			this.m_valueButton.Name = "m_valueButton";
			this.m_valueButton.Size = new System.Drawing.Size(64, 24);
			this.m_valueButton.TabIndex = 8;
			this.m_valueButton.Text = "Value is";
			this.m_valueButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_valueOperatorsCombo
			// 
			this.m_valueOperatorsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_valueOperatorsCombo.Items.AddRange(new object[] {
																	   "=",
																	   "!="});
			this.m_valueOperatorsCombo.Location = new System.Drawing.Point(80, 16);
			this.m_valueOperatorsCombo.Name = "m_valueOperatorsCombo";
			this.m_valueOperatorsCombo.Size = new System.Drawing.Size(48, 21);
			this.m_valueOperatorsCombo.TabIndex = 9;
			this.m_valueOperatorsCombo.SelectedIndexChanged += new System.EventHandler(this.OnOperatorChanged);
			// 
			// m_mediaLabel
			// 
			this.m_mediaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_mediaLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_mediaLabel.Location = new System.Drawing.Point(136, 15);
			this.m_mediaLabel.Name = "m_mediaLabel";
			this.m_mediaLabel.Size = new System.Drawing.Size(152, 23);
			this.m_mediaLabel.TabIndex = 11;
			this.m_mediaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_browseButton
			// 
			this.m_browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_browseButton.Location = new System.Drawing.Point(296, 16);
			this.m_browseButton.Name = "m_browseButton";
			this.m_browseButton.Size = new System.Drawing.Size(24, 23);
			this.m_browseButton.TabIndex = 10;
			this.m_browseButton.Text = "...";
			this.m_browseButton.Click += new System.EventHandler(this.OnClickBrowse);
			// 
			// m_typeButton
			// 
			this.m_typeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_typeButton.Location = new System.Drawing.Point(16, 56);
			this.m_typeButton.Name = "m_typeButton";
			this.m_typeButton.Size = new System.Drawing.Size(64, 24);
			this.m_typeButton.TabIndex = 12;
			this.m_typeButton.Text = "Type is";
			this.m_typeButton.CheckedChanged += new System.EventHandler(this.OnRadioCheckChanged);
			// 
			// m_typeOperatorsCombo
			// 
			this.m_typeOperatorsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_typeOperatorsCombo.Items.AddRange(new object[] {
																	  "=",
																	  "!="});
			this.m_typeOperatorsCombo.Location = new System.Drawing.Point(80, 56);
			this.m_typeOperatorsCombo.Name = "m_typeOperatorsCombo";
			this.m_typeOperatorsCombo.Size = new System.Drawing.Size(48, 21);
			this.m_typeOperatorsCombo.TabIndex = 13;
			this.m_typeOperatorsCombo.SelectedIndexChanged += new System.EventHandler(this.OnOperatorChanged);
			// 
			// m_typeCombo
			// 
			this.m_typeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_typeCombo.Location = new System.Drawing.Point(136, 56);
			this.m_typeCombo.Name = "m_typeCombo";
			this.m_typeCombo.Size = new System.Drawing.Size(152, 21);
			this.m_typeCombo.TabIndex = 14;
			this.m_typeCombo.SelectedIndexChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// MediaConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_typeCombo);
			this.Controls.Add(this.m_typeOperatorsCombo);
			this.Controls.Add(this.m_typeButton);
			this.Controls.Add(this.m_mediaLabel);
			this.Controls.Add(this.m_browseButton);
			this.Controls.Add(this.m_valueOperatorsCombo);
			this.Controls.Add(this.m_valueButton);
			this.Name = "MediaConditionalsControl";
			this.Size = new System.Drawing.Size(328, 96);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		#region Update Code

		/// <summary>
		/// Adds the current test info to the code
		/// </summary>
		private void UpdateCodeItem()
		{
			// the code name
			string name = "";

			// the code data
			string data = "";
			
			// did we select value
			if(m_valueButton.Checked)
			{
				//first we need to check to see ifthere is a media id in the label
				Quasario.Designer.Controls.MediaInfo info = m_mediaLabel.Tag as Quasario.Designer.Controls.MediaInfo;
				// When no media has been chosen, nothing is raised, so the host keeps whatever
				// condition it last received.
				if(info != null)
				{
					// set the name
					name = string.Format("{0} NAME->{1} {2} {3}", (m_type == Quasario.Designer.Interfaces.CodeItemType.If) ? "If" : "While", m_variable.Name, m_valueOperatorsCombo.Text, m_mediaLabel.Text);

					// write the xml for the condition
					System.IO.StringWriter writer = new System.IO.StringWriter();
					// The XML is built in memory as a string and is passed to the host as the
					// condition data.
					System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(writer);

					xmlWriter.WriteStartElement("deviceconditional");
					// The "=" shown to the user is written as "=="; "!=" is written unchanged.
					xmlWriter.WriteAttributeString("name", (m_valueOperatorsCombo.Text == "=") ? "==" : m_valueOperatorsCombo.Text);
					xmlWriter.WriteAttributeString("owneridtype", "variable");
					xmlWriter.WriteAttributeString("owneriditem", m_variable.VariableID.ToString());

					xmlWriter.WriteStartElement("param");
					xmlWriter.WriteAttributeString("name", "value");
					xmlWriter.WriteAttributeString("type", "xml");

					xmlWriter.WriteStartElement("mediainfo");
					// A value test sends both the id and the type of the chosen item.
					xmlWriter.WriteElementString("mediaid", info.MediaID.ToString());
					xmlWriter.WriteElementString("mediatype", info.MediaType);
					xmlWriter.WriteEndElement();

					xmlWriter.WriteEndElement();

					xmlWriter.WriteEndElement();
					// Close flushes the XmlTextWriter, so the StringWriter holds the complete
					// element before ToString is read.
					xmlWriter.Close();

					data = writer.ToString();

					// fire the event
					if(CodeItemChanged != null)
						CodeItemChanged(m_type, name, data);
				}
			}
			else if(m_typeButton.Checked)
			{
				MediaType mt = m_typeCombo.SelectedItem as MediaType;
				// No type is selected in the combo at construction. Switching to the type test
				// raises nothing until the user picks a type.
				if(mt != null)
				{
					// set the name
					name = string.Format("{0} NAME->{1} {2} {3}", (m_type == Quasario.Designer.Interfaces.CodeItemType.If) ? "If" : "While", m_variable.Name, m_typeOperatorsCombo.Text, mt.Name);

					// write the xml for the condition
					System.IO.StringWriter writer = new System.IO.StringWriter();
					System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(writer);

					xmlWriter.WriteStartElement("deviceconditional");
					// The same mapping applies as for the value test: "=" becomes "==", "!=" is
					// kept.
					xmlWriter.WriteAttributeString("name", (m_typeOperatorsCombo.Text == "=") ? "==" : m_typeOperatorsCombo.Text);
					xmlWriter.WriteAttributeString("owneridtype", "variable");
					xmlWriter.WriteAttributeString("owneriditem", m_variable.VariableID.ToString());

					xmlWriter.WriteStartElement("param");
					xmlWriter.WriteAttributeString("name", "value");
					xmlWriter.WriteAttributeString("type", "xml");

					xmlWriter.WriteStartElement("mediainfo");
					// A type test sends only the type value, such as "MOVIE", with no mediaid
					// element.
					xmlWriter.WriteElementString("mediatype", mt.Value);
					xmlWriter.WriteEndElement();

					xmlWriter.WriteEndElement();

					xmlWriter.WriteEndElement();
					xmlWriter.Close();

					data = writer.ToString();

					// fire the event
					if(CodeItemChanged != null)
						CodeItemChanged(m_type, name, data);
				}
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Occurs when this control is loaded
		/// </summary>
		/// <param name="sender">The control that raised the event</param>
		/// <param name="e">Any event arguments</param>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// fire the event to notify our listener
			UpdateCodeItem();
		}
		
		/// <summary>
		/// Occurs when one of the radio buttons changes value
		/// </summary>
		/// <param name="sender">The control that raised the event</param>
		/// <param name="e">Any event arguments</param>
		private void OnRadioCheckChanged(object sender, System.EventArgs e)
		{
			// fire the event to notify our listener
			UpdateCodeItem();
		}

		/// <summary>
		/// Occurs when one of the operator combos change value
		/// </summary>
		/// <param name="sender">The control that raised the event</param>
		/// <param name="e">Any event arguments</param>
		private void OnOperatorChanged(object sender, System.EventArgs e)
		{
			// fire the event to notify our listener
			UpdateCodeItem();
		}

		/// <summary>
		/// Occurs when the media type changes value
		/// </summary>
		/// <param name="sender">The control that raised the event</param>
		/// <param name="e">Any event arguments</param>
		private void OnTypeChanged(object sender, System.EventArgs e)
		{
			// fire the event to notify our listener
			UpdateCodeItem();
		}
		
		/// <summary>
		/// Occurs when the browse button is clicked
		/// </summary>
		/// <param name="sender">The control that raised the event</param>
		/// <param name="e">Any event arguments</param>
		private void OnClickBrowse(object sender, System.EventArgs e)
		{
			// open the browse dialog
			Quasario.Designer.Controls.BrowseMediaForm dlg = new Quasario.Designer.Controls.BrowseMediaForm();
			// A cancelled dialog leaves the current selection and code untouched.
			if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Quasario.Designer.Controls.MediaInfo info = dlg.MediaInfo;
				// A dialog that returns OK without a MediaInfo also leaves the current selection
				// unchanged.
				if(info != null)
				{
					// set the display and attach the info
					m_mediaLabel.Tag = info;
					// This text becomes the last part of the readable name for the value test.
					m_mediaLabel.Text = info.ToString();
					
					// fire the event
					UpdateCodeItem();
				}
			}
		}

		#endregion

		#region MediaType

		/// <summary>
		/// Helper class for the media type combo
		/// </summary>
		public class MediaType
		{
			/// <summary>
			/// The text to display
			/// </summary>
			public string Name;

			/// <summary>
			/// The value needed for conditionals
			/// </summary>
			public string Value;

			/// <summary>
			/// Creates a new instance of this class
			/// </summary>
			/// <param name="name">The text to display in the combo</param>
			/// <param name="value">The value needed for conditionals</param>
			public MediaType(string name, string value)
			{
				// Both fields are public and can be changed after the item is added, but the combo
				// will not redraw its text by itself.
				Name = name;
				Value = value;
			}

			/// <summary>
			/// Returns the text associated with this item
			/// </summary>
			/// <returns>The text to display in the combo</returns>
			public override string ToString()
			{
				// The combo shows this text, so Name must not be null if the item is to show a
				// label.
				return Name;
			}
		}

		#endregion
	}
}
