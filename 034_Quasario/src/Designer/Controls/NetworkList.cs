using System;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// The list of networks in a navigation pane: one column as wide as the list, no header,
	/// one row selected at a time.
	/// </summary>
	public class NetworkList : ListView
	{
		public NetworkList()
		{
			View = View.Details;
			HeaderStyle = ColumnHeaderStyle.None;
			FullRowSelect = true;
			MultiSelect = false;
			HideSelection = false;
			BorderStyle = BorderStyle.None;
			Columns.Add("Network", 200);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Columns[0].Width = ClientSize.Width;
		}
	}
}
