using System;
using Quasario.Designer.Controls;

namespace Quasario.Designer
{
	/// <summary>
	/// Chooses the installed driver to copy, or with edit set, to change in place.
	/// </summary>
	public class CloneDriverDialog : ChooseDriverDialog
	{
		public CloneDriverDialog(bool edit) : base(null)
		{
			this.Text = edit ? "Select the Driver to Edit" : "Select the Driver to Copy";
		}
	}
}
