/*
 * Drives the Photo Screensaver and Wakeup Scenes agents through their views, finding controls by
 * name, clicking buttons and setting fields, then checks the device commands each agent sends
 * through AssertSent and that m_errors stays empty. Modal dialogs are answered either by
 * WithDialog or by a timer that acts on open forms while a click blocks. Reflection reaches agent
 * members such as CheckRes and the ScaleImageForm fields. Folders of test pictures are written
 * before the agent reads them and are deleted in finally blocks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The Photo Screensaver and Wakeup Scenes agents, loaded from bin/agents by the host and shown as the Designer shows
	/// them; the controller stand-in keeps their settings and wakeups and answers from the project.
	/// </summary>
	[Collection("C4System")]
	public class WakeupScreensaverTests : PluginTestBase
	{
		/// <summary>
		/// The site, building, floor and room chain is built on the first call and then reused
		/// through m_room, so every device added in a test lands in the same room.
		/// </summary>
		private Device AddDevice(string c4i)
		{
			ItemManager items = m_sys.ItemManager;
			m_room = m_room ?? items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
			return items.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName(c4i));
		}

		// Configured on the project's media controller, the screensaver lists the picture stored there, and Check
		// Resolutions scales it to the project's touch screen, in a gray letterbox, on the controller's share.
		[Fact]
		public void PhotoScreensaverScalesItsPicturesToTheTouchScreens()
		{
			// With no storage device yet, the view warns that the pictures have no location.
			SystemAgent saver = null;
			// ShowAgent blocks on the modal warning; the callback closes it so the call returns
			// and saver is assigned.
			WithDialog(() => saver = ShowAgent("talvavio"), box => box.Close());
			Control view = View;
			Assert.Equal("talvavio.MediaControl", view.GetType().FullName);
			Device storage = AddDevice("quasario_mediacontroller.c4i");
			AddDevice("quasario_touchscreen_c57.c4i");
			// The folder is keyed by storage.ID, so the pictures written here are the ones the
			// agent finds once that device is picked as storage.
			string share = string.Format(@"\\127.0.0.1\media\screensaver\{0}", storage.ID);
			try
			{
				foreach (string size in new[] { "16x16", "320x240" })
				{
					Directory.CreateDirectory(Path.Combine(share, size));
					// The 320x240 folder gets a 320x160 bitmap, a 2:1 picture that cannot fill an
					// 800x480 screen without bars.
					using (Bitmap picture = new Bitmap(size == "16x16" ? 16 : 320, size == "16x16" ? 16 : 160))
					using (FileStream file = File.Create(Path.Combine(share, size, "beach_C4a.jpg")))
						picture.Save(file, ImageFormat.Jpeg);
				}
				// The click opens the configuration dialog modally; the callback picks the storage
				// device, turns on the gray letterbox and confirms with OK.
				WithDialog(Find<Button>(view, "m_ConfigButton").PerformClick, dialog =>
				{
					Find<ComboBox>(dialog, "m_devices").SelectedItem = storage;
					Find<CheckBox>(dialog, "m_grayLetterbox").Checked = true;
					Find<Button>(dialog, "m_okButton").PerformClick();
				});
				AssertSent(saver, string.Format("<devicecommand><command>SET_SCREENSAVER</command><params><param><name>DEVICE_ID</name><value type=\"INT\"><static>{0}</static></value></param><param><name>GRAY_LETTERBOX</name><value type=\"BOOLEAN\"><static>true</static></value></param></params></devicecommand>", storage.ID));
				// The stored file beach_C4a.jpg is listed as beach in the second column.
				Assert.Equal(new[] { "beach" }, Find<ListView>(view, "m_list").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

				// CheckRes is called by reflection with false; the next lines expect its output in
				// an 800x480 folder on the same share.
				saver.Agent.GetType().GetMethod("CheckRes").Invoke(saver.Agent, new object[] { false });
				using (FileStream file = File.OpenRead(Path.Combine(share, "800x480", "beach_C4a.jpg")))
				using (Bitmap scaled = new Bitmap(file))
				{
					Assert.Equal(new Size(800, 480), scaled.Size);
					// If the 320x160 picture is fitted to a width of 800, it becomes 800x400 and
					// leaves 40-pixel bars above and below, so row 10 lies in the top bar and a
					// brightness above 0.4 there shows the gray letterbox.
					Assert.True(scaled.GetPixel(400, 10).GetBrightness() > 0.4);
				}
				AssertSent(saver, "<devicecommand><command>PICTURE_ADDED</command></devicecommand>");
				Assert.Empty(m_errors);
			}
			finally
			{
				// The recursive delete removes the size folders and the scaled output, so the next
				// run starts from an empty share.
				Directory.Delete(share, true);
			}
		}

		// Of a picture and a file that is no picture, the scaling lists only the picture's name for the view to add.
		[Fact]
		public void PhotoScreensaverListsOnlyThePicturesItScaled()
		{
			SystemAgent saver = null;
			WithDialog(() => saver = ShowAgent("talvavio"), box => box.Close());
			// A fresh GUID folder keeps each run apart from earlier runs and other tests.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			try
			{
				string beach = Path.Combine(folder, "beach.jpg"), notes = Path.Combine(folder, "notes.jpg");
				using (Bitmap picture = new Bitmap(32, 32))
					picture.Save(beach, ImageFormat.Jpeg);
				// notes.jpg has a picture extension but text content, so only decoding the file
				// can rule it out.
				File.WriteAllText(notes, "not a picture");
				// The form type is loaded from the agent's own assembly, and the fields it reads
				// are set before ShowDialog starts the scaling.
				Type type = saver.Agent.GetType().Assembly.GetType("talvavio.ScaleImageForm");
				using (Form scale = (Form)Activator.CreateInstance(type))
				{
					type.GetField("m_tempPath").SetValue(scale, folder);
					type.GetField("FileNames").SetValue(scale, new[] { beach, notes });
					type.GetProperty("AgentScreenResolutions").SetValue(scale, saver.Agent.GetType().GetProperty("ScreenResolutions").GetValue(saver.Agent));
					Assert.Equal(DialogResult.OK, scale.ShowDialog());
					// Exactly one entry is expected, and it carries the stored-name suffix rather
					// than the bare file name.
					Assert.StartsWith("beach_C4", (string)Assert.Single((ArrayList)type.GetField("m_pictureArray").GetValue(scale)));
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		// A new wakeup is listed and shown; its lights set on are saved once the edits stop, and it runs in a room.
		[Fact]
		public void WakeupScenesSavesAWakeupAndRunsItInARoom()
		{
			SystemAgent wakeups = ShowAgent("selnevex_wakeup");
			Control navigation = Navigation, view = View;
			Assert.Equal("selnevex_wakeup.ViewControl", view.GetType().FullName);
			Find<Button>(navigation, "m_newButton").PerformClick();
			// Lets the messages queued by the click run, so the list and the view reflect the new
			// wakeup before they are checked.
			Application.DoEvents();
			Assert.Equal(new[] { "Wakeup 1" }, Find<ListView>(navigation, "m_list").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.True(view.Enabled);

			Control lights = Find<Control>(view, "m_light1");
			// The light control is not a known WinForms type, so its Checked property is reached
			// by reflection.
			lights.GetType().GetProperty("Checked").SetValue(lights, true);
			Find<NumericUpDown>(lights, "m_level").Value = 40;
			// The wakeup XML goes as an escaped parameter value: id 1, a first-scene light enabled
			// at level 40, and defaults everywhere else.
			AssertSent(wakeups, "<devicecommand><command>MODIFY_WAKEUP</command><params><param><name>WAKEUP_ID</name><value type=\"INT\"><static>1</static></value></param><param><name>WAKEUP_XML</name><value type=\"XML\"><static>&lt;wakeup&gt;&lt;id&gt;1&lt;/id&gt;&lt;secondsceneenabled&gt;False&lt;/secondsceneenabled&gt;&lt;secondscenedelay&gt;1&lt;/secondscenedelay&gt;&lt;firstscene&gt;&lt;media enabled=\"False\" source=\"0\" volume=\"50\" /&gt;&lt;light enabled=\"True\" level=\"40\" /&gt;&lt;temperature enabled=\"False\" setpoint=\"70\" /&gt;&lt;/firstscene&gt;&lt;secondscene&gt;&lt;media enabled=\"False\" source=\"0\" volume=\"50\" /&gt;&lt;light enabled=\"False\" level=\"100\" /&gt;&lt;temperature enabled=\"False\" setpoint=\"70\" /&gt;&lt;/secondscene&gt;&lt;/wakeup&gt;</static></value></param></params></devicecommand>");
			// Output is locked while it is read; a single MODIFY_WAKEUP line shows that the check
			// and the level change were saved together.
			lock (m_director.Output)
				Assert.Single(m_director.Output, line => line.Contains("MODIFY_WAKEUP"));

			Room room = m_sys.ItemManager.AddRoom(m_sys.ItemManager.AddFloor(m_sys.ItemManager.AddBuilding(m_sys.ItemManager.AddSite())));
			// The room is picked in the dialog; the message that says the wakeup ran is closed.
			Timer timer = new Timer();
			timer.Interval = 200;
			// Every 200 ms, while the execute click blocks in a modal dialog, the room picker gets
			// the room selected and OK, and any other modal form is closed.
			timer.Tick += delegate
			{
				// ToArray takes a snapshot, because closing a form changes OpenForms during the
				// loop.
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					TreeView tree = dialog.Controls.Find("m_deviceTree", true).OfType<TreeView>().FirstOrDefault();
					if (tree == null)
					{
						dialog.Close();
						continue;
					}
					// Single fails if the room's node is missing or appears more than once in the
					// tree.
					tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Tag == room);
					Find<Button>(dialog, "m_okButton").PerformClick();
				}
			};
			timer.Start();
			// Disposing the timer in finally stops it from touching forms after the click returns
			// or throws.
			try { Find<Button>(view, "m_executeButton").PerformClick(); }
			finally { timer.Dispose(); }
			AssertSent(wakeups, string.Format("<devicecommand><command>EXECUTE_WAKEUP</command><params><param><name>WAKEUP_ID</name><value type=\"INT\"><static>1</static></value></param><param><name>ROOM_ID</name><value type=\"INT\"><static>{0}</static></value></param></params></devicecommand>", room.ID));
			Assert.Empty(m_errors);
		}

		// Lights set on in one wakeup are saved to it when another wakeup is picked before the save is due.
		[Fact]
		public void WakeupScenesSavesAWakeupLeftBeforeItsSave()
		{
			SystemAgent wakeups = ShowAgent("selnevex_wakeup");
			Control navigation = Navigation, view = View;
			Find<Button>(navigation, "m_newButton").PerformClick();
			// Creates two wakeups, and the expected save below is for id 2, so the edits are made
			// on the second.
			Find<Button>(navigation, "m_newButton").PerformClick();
			Application.DoEvents();
			Control lights = Find<Control>(view, "m_light1");
			lights.GetType().GetProperty("Checked").SetValue(lights, true);
			Find<NumericUpDown>(lights, "m_level").Value = 40;
			// Selecting the first wakeup right after the edits makes the switch itself trigger the
			// save for wakeup 2.
			Find<ListView>(navigation, "m_list").Items[0].Selected = true;
			AssertSent(wakeups, "<devicecommand><command>MODIFY_WAKEUP</command><params><param><name>WAKEUP_ID</name><value type=\"INT\"><static>2</static></value></param><param><name>WAKEUP_XML</name><value type=\"XML\"><static>&lt;wakeup&gt;&lt;id&gt;2&lt;/id&gt;&lt;secondsceneenabled&gt;False&lt;/secondsceneenabled&gt;&lt;secondscenedelay&gt;1&lt;/secondscenedelay&gt;&lt;firstscene&gt;&lt;media enabled=\"False\" source=\"0\" volume=\"50\" /&gt;&lt;light enabled=\"True\" level=\"40\" /&gt;&lt;temperature enabled=\"False\" setpoint=\"70\" /&gt;&lt;/firstscene&gt;&lt;secondscene&gt;&lt;media enabled=\"False\" source=\"0\" volume=\"50\" /&gt;&lt;light enabled=\"False\" level=\"100\" /&gt;&lt;temperature enabled=\"False\" setpoint=\"70\" /&gt;&lt;/secondscene&gt;&lt;/wakeup&gt;</static></value></param></params></devicecommand>");
			Assert.Empty(m_errors);
		}

		private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			// Flattens the tree in pre-order, with each node followed by all of its descendants,
			// so nested nodes can be searched.
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
		}
	}
}
