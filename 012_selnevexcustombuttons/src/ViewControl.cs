/*
 * Shows up to four screen panels for the selected room and lets the user add, edit or remove their
 * buttons through the agent. Agent events may come from another thread, so each handler re-posts
 * itself to the UI thread with BeginInvoke before touching controls. A room change reloads all
 * four panels from the agent. Screen added, edited or removed events update only the matching
 * panel, and only when their room is the one shown. The room value -1 means no room is selected
 * and 0 means All Rooms.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace selnevex_custombuttons
{
	/// <summary>
	/// Delegate types for the agent's events; they are also reused to marshal the handlers onto the
	/// UI thread.
	/// </summary>
	internal delegate void ScreenAddedEventHandler (Screen screen);
	internal delegate void ScreenEditedEventHandler (Screen screen);
	internal delegate void ScreenRemovedEventHandler (int roomID, int screenID);
	internal delegate void RoomChangedEventHandler (int roomID);

	public class ViewControl : UserControl
	{
		private GradientPanel m_header;
		private GradientPanel m_subHeader;
		private Panel m_clientPanel;
		private ScreenControl m_screen1;
		private ScreenControl m_screen2;
		private ScreenControl m_screen3;
		private ScreenControl m_screen4;
		
		/// <summary>
		/// Designer container; it stays null here, so Dispose only releases it if something assigns
		/// it.
		/// </summary>
		private Container components = null;
		private Agent m_agent;
		/// <summary>
		/// Starts as -1, which every click handler treats as "no room", so nothing can be added
		/// before a room is chosen.
		/// </summary>
		private int m_roomID = -1;
		
		public ViewControl (Agent agent)
		{
			InitializeComponent ();

			// Each panel's Tag holds its screen slot number (1 to 4); OnAddClicked reads it back
			// as the new screen's ID.
			m_screen1.Tag = 1;
			m_screen2.Tag = 2;
			m_screen3.Tag = 3;
			m_screen4.Tag = 4;
			
			m_agent = agent;
			m_agent.SelectedRoomChanged += new RoomChangedEventHandler (OnSelectedRoomChanged);
			m_agent.ScreenAdded += new ScreenAddedEventHandler (OnScreenAdded);
			m_agent.ScreenEdited += new ScreenEditedEventHandler (OnScreenEdited);
			m_agent.ScreenRemoved += new ScreenRemovedEventHandler (OnScreenRemoved);
			
			// With no room yet, passing null hides all four panels.
			RefreshScreens (null);
		}
		
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				// Removal works with new delegate instances because delegates with the same target
				// and method compare equal; without it the agent would keep this control alive and
				// call into it after disposal.
				m_agent.SelectedRoomChanged -= new RoomChangedEventHandler (OnSelectedRoomChanged);
				m_agent.ScreenAdded -= new ScreenAddedEventHandler (OnScreenAdded);
				m_agent.ScreenEdited -= new ScreenEditedEventHandler (OnScreenEdited);
				m_agent.ScreenRemoved -= new ScreenRemovedEventHandler (OnScreenRemoved);
				if (components != null) { components.Dispose (); }
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			this.m_header = new Quasario.Designer.Controls.GradientPanel ();
			this.m_subHeader = new Quasario.Designer.Controls.GradientPanel ();
			this.m_screen1 = new ScreenControl ();
			this.m_screen2 = new ScreenControl ();
			this.m_screen3 = new ScreenControl ();
			this.m_screen4 = new ScreenControl ();
			this.m_clientPanel = new Panel ();
			this.m_clientPanel.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// m_header
			// 
			this.m_header.Dock = DockStyle.Top;
			this.m_header.HasBottomBorder = true;
			this.m_header.HasTopBorder = false;
			this.m_header.Location = new Point (0, 0);
			this.m_header.Name = "m_header";
			this.m_header.PanelType = GradientPanelType.ClassicControl;
			this.m_header.Size = new System.Drawing.Size (424, 23);
			this.m_header.TabIndex = 0;
			this.m_header.Text = "Custom Buttons";
			// 
			// m_subHeader
			// 
			this.m_subHeader.Dock = DockStyle.Top;
			this.m_subHeader.HasBottomBorder = true;
			this.m_subHeader.HasTopBorder = false;
			this.m_subHeader.Location = new Point (0, 23);
			this.m_subHeader.Name = "m_subHeader";
			this.m_subHeader.PanelType = GradientPanelType.Header;
			this.m_subHeader.Size = new System.Drawing.Size (424, 23);
			this.m_subHeader.TabIndex = 1;
			this.m_subHeader.Text = "Room Name";
			// 
			// m_screen1
			// 
			this.m_screen1.BackColor = Color.White;
			this.m_screen1.BorderStyle = BorderStyle.FixedSingle;
			this.m_screen1.DefaultHeading = "Screen 1";
			this.m_screen1.Location = new Point (8, 8);
			this.m_screen1.Name = "m_screen1";
			this.m_screen1.Screen = null;
			this.m_screen1.Size = new System.Drawing.Size (200, 216);
			this.m_screen1.TabIndex = 2;
			this.m_screen1.EditClicked += new System.EventHandler (this.OnEditClicked);
			this.m_screen1.AddClicked += new System.EventHandler (this.OnAddClicked);
			this.m_screen1.RemoveClicked += new System.EventHandler (this.OnRemoveClicked);
			// 
			// m_screen2
			// 
			this.m_screen2.BackColor = Color.White;
			this.m_screen2.BorderStyle = BorderStyle.FixedSingle;
			this.m_screen2.DefaultHeading = "Screen 2";
			this.m_screen2.Location = new Point (216, 8);
			this.m_screen2.Name = "m_screen2";
			this.m_screen2.Screen = null;
			this.m_screen2.Size = new System.Drawing.Size (200, 216);
			this.m_screen2.TabIndex = 3;
			this.m_screen2.EditClicked += new System.EventHandler (this.OnEditClicked);
			this.m_screen2.AddClicked += new System.EventHandler (this.OnAddClicked);
			this.m_screen2.RemoveClicked += new System.EventHandler (this.OnRemoveClicked);
			// 
			// m_screen3
			// 
			this.m_screen3.BackColor = Color.White;
			this.m_screen3.BorderStyle = BorderStyle.FixedSingle;
			this.m_screen3.DefaultHeading = "Screen 3";
			this.m_screen3.Location = new Point (8, 232);
			this.m_screen3.Name = "m_screen3";
			this.m_screen3.Screen = null;
			this.m_screen3.Size = new System.Drawing.Size (200, 216);
			this.m_screen3.TabIndex = 4;
			this.m_screen3.EditClicked += new System.EventHandler (this.OnEditClicked);
			this.m_screen3.AddClicked += new System.EventHandler (this.OnAddClicked);
			this.m_screen3.RemoveClicked += new System.EventHandler (this.OnRemoveClicked);
			// 
			// m_screen4
			// 
			this.m_screen4.BackColor = Color.White;
			this.m_screen4.BorderStyle = BorderStyle.FixedSingle;
			this.m_screen4.DefaultHeading = "Screen 4";
			this.m_screen4.Location = new Point (216, 232);
			this.m_screen4.Name = "m_screen4";
			this.m_screen4.Screen = null;
			this.m_screen4.Size = new System.Drawing.Size (200, 216);
			this.m_screen4.TabIndex = 5;
			this.m_screen4.EditClicked += new System.EventHandler (this.OnEditClicked);
			this.m_screen4.AddClicked += new System.EventHandler (this.OnAddClicked);
			this.m_screen4.RemoveClicked += new System.EventHandler (this.OnRemoveClicked);
			// 
			// m_clientPanel
			// 
			this.m_clientPanel.AutoScroll = true;
			this.m_clientPanel.Controls.Add (this.m_screen2);
			this.m_clientPanel.Controls.Add (this.m_screen3);
			this.m_clientPanel.Controls.Add (this.m_screen4);
			// All four panels share the same three click handlers; the handlers tell them apart by
			// the sender.
			this.m_clientPanel.Controls.Add (this.m_screen1);
			this.m_clientPanel.Dock = DockStyle.Fill;
			this.m_clientPanel.Location = new Point (0, 46);
			this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Size = new Size (424, 458);
			this.m_clientPanel.TabIndex = 6;
			// 
			// ViewControl
			// 
			this.BackColor = Color.White;
			this.Controls.Add (this.m_clientPanel);
			this.Controls.Add (this.m_subHeader);
			this.Controls.Add (this.m_header);
			this.Name = "ViewControl";
			this.Size = new System.Drawing.Size (424, 504);
			this.m_clientPanel.ResumeLayout (false);
			this.ResumeLayout (false);
		}
		
		private void OnSelectedRoomChanged (int roomID)
		{
			if (this.InvokeRequired)
			{
				// Called off the UI thread, so the same handler is queued onto the UI thread with
				// the same argument and returns at once.
				RoomChangedEventHandler d = new RoomChangedEventHandler (OnSelectedRoomChanged);
				this.BeginInvoke (d, new object [] { roomID });
			}
			else
			{
				Cursor.Current = Cursors.WaitCursor;
				
				// Stored before the panels are reloaded because LoadScreen reads it to decide
				// ForceButtonsEnabled.
				m_roomID = roomID;
				if (roomID != -1)
				{
					if (roomID !=0)
					{
						SystemItem room = C4System.Instance.ItemManager.ItemFromID (roomID);
						// A room ID the lookup cannot find leaves the sub-header blank instead of
						// failing.
						if (room != null)
							m_subHeader.Text = room.Name;
						else
							m_subHeader.Text = "";
					}
					else
						m_subHeader.Text = "All Rooms";
					
					// For room 0 this asks the agent for the All Rooms screens.
					ArrayList screens = m_agent.GetRoomScreens (roomID);
					RefreshScreens (screens);
				}
				else
				{
					m_subHeader.Text = "No Room Selected";
					RefreshScreens (null);
				}

				Cursor.Current = Cursors.Default;
			}
		}
		
		private void OnScreenAdded (Screen screen)
		{
			if (this.InvokeRequired)
			{
				ScreenAddedEventHandler d = new ScreenAddedEventHandler (OnScreenAdded);
				this.BeginInvoke (d, new object [] { screen });
			}
			else
			{
				// Screens for other rooms are ignored; the screen's ID picks the panel it goes
				// into.
				if (screen.RoomID == m_roomID)
					LoadScreen (screen.ID, screen);
			}
		}
		
		private void OnScreenEdited (Screen screen)
		{
			if (this.InvokeRequired)
			{
				ScreenEditedEventHandler d = new ScreenEditedEventHandler (OnScreenEdited);
				this.BeginInvoke (d, new object [] { screen });
			}
			else
			{
				if (screen.RoomID == m_roomID)
					LoadScreen (screen.ID, screen);
			}
		}
		
		private void OnScreenRemoved (int roomID, int screenID)
		{
			if (this.InvokeRequired)
			{
				ScreenRemovedEventHandler d = new ScreenRemovedEventHandler (OnScreenRemoved);
				this.BeginInvoke (d, new object [] { roomID, screenID });
			}
			else
			{
				// Passing null clears that panel's screen.
				if (roomID == m_roomID)
					LoadScreen (screenID, null);
			}
		}
		
		private void LoadScreen (int screenID, Screen screen)
		{
			// Only slots 1 to 4 have a panel; any other screen ID is ignored.
			switch (screenID)
			{
				case 1:
					m_screen1.Screen = screen;
					// Set to true only while All Rooms is being viewed.
					m_screen1.ForceButtonsEnabled = (m_roomID == 0);
					break;
				case 2:
					m_screen2.Screen = screen;
					m_screen2.ForceButtonsEnabled = (m_roomID == 0);
					break;
				case 3:
					m_screen3.Screen = screen;
					m_screen3.ForceButtonsEnabled = (m_roomID == 0);
					break;
				case 4:
					m_screen4.Screen = screen;
					m_screen4.ForceButtonsEnabled = (m_roomID == 0);
					break;
			}
		}
		
		private void RefreshScreens (ArrayList screens)
		{
			// A non-null list shows all four panels and clears them first, so slots missing from
			// the list end up empty; an empty list gives four empty panels.
			if (screens != null)
			{
				m_screen1.Show ();
				m_screen1.Screen = null;
				m_screen2.Show ();
				m_screen2.Screen = null;
				m_screen3.Show ();
				m_screen3.Screen = null;
				m_screen4.Show ();
				m_screen4.Screen = null;
				foreach (Screen screen in screens)
				{
					LoadScreen (screen.ID, screen);
				}
			}
			else
			{
				// Null hides the panels without clearing their screens.
				m_screen1.Hide ();
				m_screen2.Hide ();
				m_screen3.Hide ();
				m_screen4.Hide ();
			}
		}
		
		private void OnAddClicked (object sender, EventArgs e)
		{
			if (m_roomID != -1)
			{
				ScreenControl control = sender as ScreenControl;
				int screenID = (int)control.Tag;

				// Adding a slot under All Rooms may affect rooms that already use that slot, so
				// every room that does is listed and the user must confirm first.
				if (m_roomID == 0)
				{
					Cursor.Current = Cursors.WaitCursor;
					ArrayList rooms = new ArrayList ();
					// The values are taken as lists of Screen objects; a screen counts when its
					// slot number matches the clicked panel.
					SortedList master = m_agent.GetAllScreens ();
					foreach (ArrayList screens in master.Values)
					{
						foreach (Screen s in screens)
						{
							if (s.ID == screenID)
							{
								SystemItem room = C4System.Instance.ItemManager.ItemFromID (s.RoomID);
								// Rooms the lookup cannot resolve are left out of the warning.
								if (room != null)
									rooms.Add (room);
							}
						}
					}
					Cursor.Current = Cursors.Default;
					
					if (rooms.Count > 0)
					{
						StringBuilder sb = new StringBuilder ();
						sb.AppendFormat ("The following room(s) have buttons defined in 'Screen {0}':\n\n", screenID);
						foreach (SystemItem room in rooms)
						{
							sb.AppendFormat ("{0}\n", room.Name);
						}
						sb.AppendFormat ("\nIf you add buttons to 'Screen {0}' in 'All Rooms' the buttons in the above room(s) and associated programming will be removed.\n", screenID);
						sb.AppendFormat ("Are you sure you want to add buttons to 'Screen {0}' in 'All Rooms'?", screenID);
						
						DialogResult result = MessageBox.Show (this, sb.ToString (), "Add Screen",
							MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						// Choosing No returns before the dialog opens; if no room uses the slot,
						// no question is asked.
						if (result == DialogResult.No)
							return;
					}
				}
				
				EditScreenForm dlg = new EditScreenForm ();
				dlg.Text = "Add Screen";
				if (dlg.ShowDialog () == DialogResult.OK)
				{
					// ID and RoomID are set before AddButton because the button IDs are computed
					// from them.
					Screen screen = new Screen ();
					screen.ID = screenID;
					screen.RoomID = m_roomID;
					screen.Name = dlg.ScreenName;
					// Only non-empty names become buttons, so button indexes can have gaps, for
					// example 1, 3 and 6.
					if (dlg.Button1Name.Length > 0)
						screen.AddButton (1, dlg.Button1Name);
					if (dlg.Button2Name.Length > 0)
						screen.AddButton (2, dlg.Button2Name);
					if (dlg.Button3Name.Length > 0)
						screen.AddButton (3, dlg.Button3Name);
					if (dlg.Button4Name.Length > 0)
						screen.AddButton (4, dlg.Button4Name);
					if (dlg.Button5Name.Length > 0)
						screen.AddButton (5, dlg.Button5Name);
					if (dlg.Button6Name.Length > 0)
						screen.AddButton (6, dlg.Button6Name);
					// The panel is not filled here; it is updated when the agent raises
					// ScreenAdded for this room.
					m_agent.AddScreen (screen);
				}
				dlg.Dispose ();
			}
		}
		
		private void OnEditClicked (object sender, EventArgs e)
		{
			if (m_roomID != -1)
			{
				ScreenControl control = sender as ScreenControl;
				Screen screen = control.Screen;
				// An empty panel has no screen, so clicking Edit on it does nothing.
				if (screen != null)
				{
					EditScreenForm dlg = new EditScreenForm ();
					dlg.Text = "Edit Screen";
					dlg.ScreenName = screen.Name;
					// Each slot is read by its title "buttonN"; a missing button shows as an empty
					// name in the dialog.
					Screen.Button button = screen.Buttons ["button1"] as Screen.Button;
					dlg.Button1Name = (button == null ? "" : button.Name);
					button = screen.Buttons ["button2"] as Screen.Button;
					dlg.Button2Name = (button == null ? "" : button.Name);
					button = screen.Buttons ["button3"] as Screen.Button;
					dlg.Button3Name = (button == null ? "" : button.Name);
					button = screen.Buttons ["button4"] as Screen.Button;
					dlg.Button4Name = (button == null ? "" : button.Name);
					button = screen.Buttons ["button5"] as Screen.Button;
					dlg.Button5Name = (button == null ? "" : button.Name);
					button = screen.Buttons ["button6"] as Screen.Button;
					dlg.Button6Name = (button == null ? "" : button.Name);
					// The screen object held by the panel is changed in place, and only after OK,
					// so Cancel leaves it untouched.
					if (dlg.ShowDialog () == DialogResult.OK)
					{
						screen.Name = dlg.ScreenName;
						if (dlg.Button1Name.Length > 0)
						{
							// An existing button keeps its ID and only gets the new name; a new
							// one gets an ID from AddButton.
							Screen.Button b = screen.Buttons ["button1"] as Screen.Button;
							if (b != null)
								b.Name = dlg.Button1Name;
							else
								screen.AddButton (1, dlg.Button1Name);
						}
						else
							screen.Buttons.Remove ("button1");
						
						if (dlg.Button2Name.Length > 0)
						{
							Screen.Button b = screen.Buttons ["button2"] as Screen.Button;
							if (b != null)
								b.Name = dlg.Button2Name;
							else
								screen.AddButton (2, dlg.Button2Name);
						}
						else
							screen.Buttons.Remove ("button2");
						
						if (dlg.Button3Name.Length > 0)
						{
							Screen.Button b = screen.Buttons ["button3"] as Screen.Button;
							if (b != null)
								b.Name = dlg.Button3Name;
							else
								screen.AddButton (3, dlg.Button3Name);
						}
						else
							screen.Buttons.Remove ("button3");
						
						if (dlg.Button4Name.Length > 0)
						{
							Screen.Button b = screen.Buttons ["button4"] as Screen.Button;
							if (b != null)
								b.Name = dlg.Button4Name;
							else
								screen.AddButton (4, dlg.Button4Name);
						}
						else
							screen.Buttons.Remove ("button4");
							
						if (dlg.Button5Name.Length > 0)
						{
							Screen.Button b = screen.Buttons ["button5"] as Screen.Button;
							if (b != null)
								b.Name = dlg.Button5Name;
							else
								screen.AddButton (5, dlg.Button5Name);
						}
						else
							screen.Buttons.Remove ("button5");
					
						if (dlg.Button6Name.Length > 0)
						{
							Screen.Button b = screen.Buttons ["button6"] as Screen.Button;
							if (b != null)
								b.Name = dlg.Button6Name;
							else
								screen.AddButton (6, dlg.Button6Name);
						}
						else
							screen.Buttons.Remove ("button6");
					
						// The edited object goes back to the agent; this control updates its panel
						// again only through the ScreenEdited event.
						m_agent.EditScreen (screen);
					}
					dlg.Dispose ();
				}
			}
		}
		
		private void OnRemoveClicked (object sender, EventArgs e)
		{
			if (m_roomID != -1)
			{
				ScreenControl control = sender as ScreenControl;
				Screen screen = control.Screen;
				if (screen != null)
				{
					// Nothing here clears the panel; it is cleared only when the agent raises
					// ScreenRemoved for this room.
					m_agent.RemoveScreen (screen);
				}
			}
		}
	}
}
