using System;
using System.Windows.Forms;

namespace landalia
{
	/// <summary>
	/// Edits the current scene: its replay pulse count, its channels (media IDs) and the room, start source and start
	/// media of each screen; Save sends the scene to the driver, Clear resets it.
	/// </summary>
	public class ViewControl : UserControl
	{
		private Agent m_agent;
		private Label m_name;
		private NumericUpDown m_replayPulse;
		private TextBox m_channels;
		private DataGridView m_items;
		private Button m_save;
		private Button m_clear;

		public ViewControl(Agent agent)
		{
			m_name = new Label();
			m_name.Dock = DockStyle.Top;
			m_name.Name = "m_name";
			m_replayPulse = new NumericUpDown();
			m_replayPulse.Name = "m_replayPulse";
			m_replayPulse.Maximum = 1000;
			m_replayPulse.Dock = DockStyle.Top;
			m_channels = new TextBox();
			m_channels.Name = "m_channels";
			m_channels.Dock = DockStyle.Top;
			m_items = new DataGridView();
			m_items.Name = "m_items";
			m_items.Dock = DockStyle.Fill;
			m_items.Columns.Add("room", "Room ID");
			m_items.Columns.Add("source", "Start Source ID");
			m_items.Columns.Add("media", "Start Media ID");
			m_save = new Button();
			m_save.Name = "m_save";
			m_save.Text = "Save";
			m_save.Dock = DockStyle.Bottom;
			m_save.Click += new EventHandler(m_save_Click);
			m_clear = new Button();
			m_clear.Name = "m_clear";
			m_clear.Text = "Clear";
			m_clear.Dock = DockStyle.Bottom;
			m_clear.Click += new EventHandler(m_clear_Click);
			Controls.AddRange(new Control[] { m_items, m_channels, m_replayPulse, m_name, m_clear, m_save });
			Name = "ViewControl";

			m_agent = agent;
			m_agent.SelectedItemChanged += new NavSelectionChangedHandler(OnSelectionChanged);
			// The parameter is ignored. With no scene current, this clears the fields and disables
			// the control.
			OnSelectionChanged(null);
		}

		protected override void Dispose(bool disposing)
		{
			m_agent.SelectedItemChanged -= new NavSelectionChangedHandler(OnSelectionChanged);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Whatever item is passed, the agent's CurScene is what gets shown.
		/// </summary>
		private void OnSelectionChanged(object item)
		{
			Agent.Scene scene = m_agent.CurScene;
			Enabled = scene != null;
			m_items.Rows.Clear();
			m_name.Text = scene != null ? scene.Name : "";
			// Value must lie within 0..1000, the Minimum and Maximum, or the setter throws
			// ArgumentOutOfRangeException.
			m_replayPulse.Value = scene != null ? scene.ReplayPulseCount : 0;
			m_channels.Text = "";
			if (scene == null)
				return;
			foreach (int channel in scene.Channels)
			{
				// Channels are listed comma-separated, in the same form the save parses back: 3,
				// 7, 9.
				m_channels.Text += (m_channels.Text.Length > 0 ? ", " : "") + channel;
			}
			foreach (Agent.SceneItem sceneItem in scene.Items)
			{
				m_items.Rows.Add(sceneItem.RoomID, sceneItem.StartSourceID, sceneItem.StartMediaID);
			}
		}

		private void m_save_Click(object sender, EventArgs e)
		{
			Agent.Scene scene = m_agent.CurScene;
			// The up-down is limited to 0..1000 with no decimals, so the cast to uint keeps the
			// value.
			scene.ReplayPulseCount = (uint)m_replayPulse.Value;
			try
			{
				// Channels and items are rebuilt in place. A format error stops the rebuild at the
				// bad entry and skips the save.
				scene.ClearChannels();
				// Commas and spaces both separate entries, and empty entries are dropped. "3,
				// 7,,9" gives 3, 7 and 9.
				foreach (string channel in m_channels.Text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					scene.AddChannel(Convert.ToInt32(channel));
				}
				scene.Items.Clear();
				foreach (DataGridViewRow row in m_items.Rows)
				{
					// The grid's trailing new-row placeholder holds no scene item.
					if (!row.IsNewRow)
						scene.SetItem(row.Index, Cell(row, 0), Cell(row, 1), Cell(row, 2));
				}
			}
			catch (FormatException)
			{
				MessageBox.Show(this, "The channels and the rooms', sources' and media's IDs are whole numbers.", "Save Scene", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_agent.SaveCurScene();
		}

		/// <summary>
		/// An empty cell counts as 0. Text that is not a whole number throws FormatException, which
		/// the save handler reports.
		/// </summary>
		private static int Cell(DataGridViewRow row, int column)
		{
			object value = row.Cells[column].Value;
			return value != null ? Convert.ToInt32(value) : 0;
		}

		private void m_clear_Click(object sender, EventArgs e)
		{
			m_agent.ClearCurScene();
			// The cleared scene is redisplayed from CurScene.
			OnSelectionChanged(m_agent.CurScene);
		}
	}
}
