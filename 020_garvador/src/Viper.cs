using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using Quasario.Client;

namespace Quasario.Designer.Viper
{
	/// <summary>
	/// Asked before an update to 2.0: the project is saved first, so no other backup is needed.
	/// </summary>
	public class ProjectConversionWizard : Form
	{
		public ProjectConversionWizard()
		{
			Text = "Project Conversion";
			Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(420, 150);
			Label label = new Label();
			label.SetBounds(12, 12, 396, 90);
			label.Text = "The project will be converted when the system is updated to 2.0.\n\nPress Save to save a backup of the project and continue with the update.";
			Button save = new Button();
			save.SetBounds(252, 114, 75, 23);
			save.Text = "Save";
			// Save has no DialogResult, so OK comes only from this handler, for a click and for
			// Enter alike.
			save.Click += new EventHandler(OnClickSave);
			Button cancel = new Button();
			cancel.SetBounds(333, 114, 75, 23);
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { label, save, cancel });
			AcceptButton = save;
			CancelButton = cancel;
		}

		private void OnClickSave(object sender, EventArgs e)
		{
			// The save request is sent before OK is set, so a caller that sees OK knows the
			// request went out.
			C4System.Instance.SendInternalMessage("SaveSystem", true);
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// Shows the log files this program writes.
	/// </summary>
	public class ViewLogForm : Form
	{
		public ViewLogForm()
		{
			Text = "Logs";
			Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();
			ClientSize = new System.Drawing.Size(640, 420);
			TextBox text = new TextBox();
			text.Multiline = true;
			text.ReadOnly = true;
			text.ScrollBars = ScrollBars.Both;
			text.WordWrap = false;
			text.Dock = DockStyle.Fill;
			foreach (IAppender appender in LogManager.GetRepository().GetAppenders())
			{
				FileAppender file = appender as FileAppender;
				// Only file appenders have a file to show. One whose file has not been created yet
				// is skipped.
				if (file != null && File.Exists(file.File))
				{
					// The appender may still hold the file open for writing. Sharing ReadWrite
					// lets this read open it anyway. Each file's text follows its path on a line
					// of its own.
					using (StreamReader reader = new StreamReader(new FileStream(file.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
						text.AppendText(file.File + "\r\n" + reader.ReadToEnd() + "\r\n");
				}
			}
			Controls.Add(text);
		}
	}
}
