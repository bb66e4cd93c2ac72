namespace Quasario.Client
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// Copies each source (a file, a folder, or "folder\*.*" for the folder's contents) to the
	/// destination of the same index. Without FOF_NOCONFIRMATION the user is asked before an
	/// existing destination is replaced; declining stops the operation and returns false.
	/// </summary>
	public class ShellFileOperation
	{
		public enum FileOperations
		{
			FO_COPY = 2
		}

		[Flags]
		public enum ShellFileOperationFlags
		{
			FOF_NOCONFIRMATION = 0x10
		}

		public FileOperations Operation = FileOperations.FO_COPY;
		public ShellFileOperationFlags OperationFlags = 0;
		public string[] SourceFiles = new string[0];
		public string[] DestFiles = new string[0];
		public string ProgressTitle = "";

		public bool DoOperation()
		{
			for (int i = 0; i < SourceFiles.Length; i++)
			{
				string source = SourceFiles[i].EndsWith("*.*") ? Path.GetDirectoryName(SourceFiles[i]) : SourceFiles[i];
				if ((OperationFlags & ShellFileOperationFlags.FOF_NOCONFIRMATION) == 0
					&& (File.Exists(DestFiles[i]) || Directory.Exists(DestFiles[i]))
					&& C4System.Instance.ShowMessageBox(String.Format("{0} already exists.\nReplace the files in it?", DestFiles[i]), ProgressTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return false;
				}
				if (Directory.Exists(source))
					FileManager.copyDirectory(source, DestFiles[i]);
				else
					File.Copy(source, DestFiles[i], true);
			}
			return true;
		}
	}
}
