using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace lua_gen
{
	/// <summary>
	/// This user control represents the way we display a list command parameter in the properties of a command.
	/// It is populated with the specific commands this parameter can be set to when reading in the XML file,
	/// and the currently selected one is sent with the command.
	/// </summary>
	public class ParameterListControl : ParameterBaseControl
	{
		private ComboBox ParameterListValue_comboBox;
		private ParameterList m_MyParameterListInfo;
		private CommandsControl m_ParentControl;

		private IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{

			this.ParameterListValue_comboBox = new System.Windows.Forms.ComboBox();
		    this.SuspendLayout();

		    this.ParameterListValue_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
		    this.ParameterListValue_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.ParameterListValue_comboBox.FormattingEnabled = true;
		    this.ParameterListValue_comboBox.Location = new System.Drawing.Point(151, 4);
		    this.ParameterListValue_comboBox.Name = "ParameterListValue_comboBox";
		    this.ParameterListValue_comboBox.Size = new System.Drawing.Size(166, 21);
		    this.ParameterListValue_comboBox.TabIndex = 1;
		    this.ParameterListValue_comboBox.SelectedValueChanged += new System.EventHandler(this.ParameterListValue_comboBox_SelectedValueChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.ParameterListValue_comboBox);
            this.Name = "ParameterListControl";
            this.Controls.SetChildIndex(this.ParameterListValue_comboBox, 0);
		    this.ResumeLayout(false);
		    this.PerformLayout();
		}

		public ParameterListControl()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
		}

		public ParameterListControl(ParameterList MyParameterListInfo, CommandsControl ParentControl)
			: base(MyParameterListInfo)
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			m_ParentControl = ParentControl;
			m_MyParameterListInfo = MyParameterListInfo;

			foreach (string Item in m_MyParameterListInfo.PossibleValues)
			{
				ParameterListValue_comboBox.Items.Add(Item);
			}

			// Setting SelectedItem can raise SelectedValueChanged, which writes the value back and
			// sends the command.
			ParameterListValue_comboBox.SelectedItem = m_MyParameterListInfo.CurValue;
		}

		/// <summary>
		/// Every selection is written to the parameter and immediately resends the parent's
		/// selected command.
		/// </summary>
		private void ParameterListValue_comboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			// DropDownList style limits choices to the listed items, so the value passes the
			// CurValue check.
			m_MyParameterListInfo.CurValue = ParameterListValue_comboBox.SelectedItem.ToString();
			m_ParentControl.SendSelectedCommand();
		}
	}
}
