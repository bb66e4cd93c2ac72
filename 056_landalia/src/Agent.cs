using System;
using System.Collections;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using System.Xml;

namespace landalia {
	delegate void NavSelectionChangedHandler(object item);
	delegate void NavlistItemsChanged();


	/// <summary>
	/// Keeps the scenes read from the driver and the one scene picked in the navigation control;
	/// edits made to that scene stay in memory until SaveCurScene sends them back. HasControl and
	/// CreateControl cover the same four control types, and each control gets this agent.
	/// </summary>
	public class Agent : AgentBase 
	{ 
		/// <summary>
		/// A room ID, start source ID and start media ID, all three 0 until set by a constructor or
		/// property.
		/// </summary>
		public class SceneItem
		{
			private int m_RoomID = 0; // 0 means No Change
			private int m_StartSourceID = 0;
			private int m_StartMediaID = 0;

			public SceneItem( int roomID, int startSourceID, int startMediaID )
			{
				m_RoomID = roomID;
				m_StartSourceID = startSourceID;
				m_StartMediaID = startMediaID;
			}

			/// <summary>
			/// Each field is read from the InnerText of a child element. InnerText joins all text
			/// below it, so both a bare number and a number inside &lt;value&gt; parse. A missing
			/// element leaves the field at 0. Empty or non-numeric text makes Convert.ToInt32 throw
			/// FormatException.
			/// </summary>
			public SceneItem( XmlNode n )
			{
				// We parse the following XML tag
				//
				// <item>
				//     <room_id>
				// 	  <value>123</value>
				//     <start_source_id>
				//	  <value>123</value>
				//     <start_media_id>
				//	  <value>123</value>
				// </item>

				// RoomID
				XmlNode node = n.SelectSingleNode("room_id");
				if (node != null)
					m_RoomID = Convert.ToInt32(node.InnerText);

				// StartSourceID
				node = n.SelectSingleNode("start_source_id");
				if (node != null)
					m_StartSourceID = Convert.ToInt32(node.InnerText);

				// StartMediaID
				node = n.SelectSingleNode("start_media_id");
				if (node != null)
					m_StartMediaID = Convert.ToInt32(node.InnerText);
			}

			/// <summary>
			/// Writes each number straight inside its element with no &lt;value&gt; wrapper; the
			/// XmlNode constructor reads this back through InnerText. Numbers need no escaping.
			/// </summary>
			public string GetAsXml()
			{
				string xml = "";

				xml += "<item>";
				xml += "<room_id>";
				xml += Convert.ToString(m_RoomID);
				xml += "</room_id>";

				xml += "<start_source_id>";
				xml += Convert.ToString(m_StartSourceID);
				xml += "</start_source_id>";

				xml += "<start_media_id>";
				xml += Convert.ToString(m_StartMediaID);
				xml += "</start_media_id>";
				xml += "</item>";

				return xml;
			}

			public int RoomID
			{
				get { return m_RoomID; }
				set { m_RoomID = value; }
			}

			public int StartSourceID
			{
				get { return m_StartSourceID; }
				set { m_StartSourceID = value; }
			}

			public int StartMediaID
			{
				get { return m_StartMediaID; }
				set { m_StartMediaID = value; }
			}
		}

		public class Scene
		{
			private string m_Name;
			private uint m_SceneID = 0;
			private uint m_ReplayPulseCount;
			private ArrayList m_ChannelList = new ArrayList();  // the channels
			private ArrayList m_ItemList = new ArrayList();     // the items which make up the screens

			public Scene( string name, uint id, uint replayPulseCount )
			{
				m_Name = name;
				m_SceneID = id;
				m_ReplayPulseCount = replayPulseCount;
			}

			/// <summary>
			/// Fields whose element is missing keep their defaults: 0 for the IDs, null for the
			/// name, so ToString would return null. Each media_id element gives one int from its
			/// whole text, so &lt;media_id&gt;7&lt;/media_id&gt; adds 7 to the channel list.
			/// </summary>
			public Scene( XmlNode n )
			{
				// We parse the folowing xml tag
				//
				//<scene>
				//  <sceneid>
				//	<value>3</value>
				//  </sceneid>
				//  <name>
				//	<value>Scene 1</value>
				//  </name>
				//  <replay_pulse>
				//	<value>1</value>
				//  </replay_pulse>
				//  <channels>
				//	<media_id>
				//          <value>1</value>
				//          <value>2</value>
				//          <value>3</value>
				//          <value>4</value>
				//  </channels>
				//  <items>
				//	<item>
				//           <room_id>
				//              <value>123</value>
				//           <start_source_id>
				//              <value>123</value>
				//           <start_media_id>
				//              <value>123</value>
				//	</item>
				//  </items>
				//</scene>

				// SceneID
				XmlNode node = n.SelectSingleNode("sceneid");
				if (node != null)
					m_SceneID = Convert.ToUInt32(node.InnerText);

				// Name
				node = n.SelectSingleNode("name");
				if (node != null)
					m_Name = node.InnerText;

				// ReplayPulseCount
				node = n.SelectSingleNode("replay_pulse");
				if (node != null)
					m_ReplayPulseCount = Convert.ToUInt32(node.InnerText);

				// media_id
				node = n.SelectSingleNode("channels");
				if (node != null)
				{
					XmlNodeList lnodes = node.SelectNodes("media_id");
					foreach (XmlNode lnode in lnodes)
					{
						// Channels are stored as boxed ints; GetAsXml casts each entry back to
						// int, so anything else added to Channels would fail there.
						m_ChannelList.Add( Convert.ToInt32(lnode.InnerText) );
					}
				}

				// items
				XmlNode items = n.SelectSingleNode("items");
				if (items != null)
				{
                    XmlNodeList lnodes = items.SelectNodes("item");
					foreach (XmlNode lnode in lnodes)
					{
						m_ItemList.Add( new SceneItem( lnode ));            
					}
				}
			}

			public override string ToString()
			{
 				return Name;
			}

			public string GetAsXml()
			{
				string xml = "";

				xml += "<scene>";
				xml += "<sceneid>";
				xml += Convert.ToString(m_SceneID);
				xml += "</sceneid>";
				xml += "<name>";
				// Only the name is free text, so it is the only value escaped to keep the XML well
				// formed.
				xml += System.Security.SecurityElement.Escape(m_Name);
				xml += "</name>";
				xml += "<replay_pulse>";
				xml += Convert.ToString(m_ReplayPulseCount);
				xml += "</replay_pulse>";
				
				xml += "<channels>";
				foreach ( int val in m_ChannelList )
				{
					xml += "<media_id>";
					xml += Convert.ToString(val);
					xml += "</media_id>";
				}
				
				xml += "</channels>";

				xml += "<items>";
				foreach ( SceneItem item in m_ItemList )
				{
					xml += item.GetAsXml();
				}
				xml += "</items>";
				xml += "</scene>";

				return xml;
			}

			/// <summary>
			/// Pads the list with (0,0,0) items so that index becomes valid. Example: Count 2,
			/// index 5 adds three fillers at 2..4, then Count 5 &lt; 6 appends at 5. With Count 7
			/// and index 3 the loop adds nothing and slot 3 is replaced. A negative index skips
			/// both additions and reaches the indexer, which throws.
			/// </summary>
			public void SetItem( int index, int locID, int vidSrcID, int startChanID )
			{
				// put empty controls on the map if needed
				for ( int i = index - m_ItemList.Count; i > 0; i-- )
				{
					m_ItemList.Add( new SceneItem( 0, 0, 0 ) );
				}

				// set the control, or overwrite it if neccessary
				if ( m_ItemList.Count < index + 1 )
				{
					m_ItemList.Add( new SceneItem( locID, vidSrcID, startChanID ) );
				}
				else
				{
					m_ItemList[index] = new SceneItem( locID, vidSrcID, startChanID );
				}
			}

			public void ClearChannels()
			{
				m_ChannelList.Clear();
			}

			public void AddChannel( int chanID )
			{
				m_ChannelList.Add( chanID );
			}

			public uint SceneID
			{
				get { return m_SceneID; }
				set { m_SceneID = value; }
			}

			public string Name
			{
				get { return m_Name; }
				set { m_Name = value; }
			}

			public uint ReplayPulseCount
			{
				get { return m_ReplayPulseCount; }
				set { m_ReplayPulseCount = value; }
			}

			/// <summary>
			/// Returns the live list, so callers' changes alter what GetAsXml writes.
			/// </summary>
			public ArrayList Channels
			{
				get { return m_ChannelList; }
			}

			public ArrayList Items
			{
				get { return m_ItemList; }
			}
		}

		// public
		public Agent() 
			: base("110", "Video Wall", "landalia")
		{

		}

		/// <summary>
		/// Resets the selected scene to one replay pulse with no channels or items. Its ID and name
		/// stay. Does nothing when no scene is selected.
		/// </summary>
		public void ClearCurScene()
		{
			if ( m_CurScene != null )
			{
				m_CurScene.ReplayPulseCount = 1;
				m_CurScene.ClearChannels();
				m_CurScene.Items.Clear();
			}
		}

		/// <summary>
		/// Needs a selected scene; with CurScene null this throws NullReferenceException. The whole
		/// scene is sent as XML under its ID, and the driver's reply is ignored.
		/// </summary>
		public void SaveCurScene()
		{
			DriverCommand cmd = new DriverCommand(0, "EDIT_SCENE", "");

			cmd.AddStaticParameter("SCENE_ID","STRING",Convert.ToString(this.CurScene.SceneID));
			cmd.AddStaticParameter("SCENE_DATA","XML",CurScene.GetAsXml());

			DataToDriverEx( cmd.Data );
		}

		/// <summary>
		/// The selection and the list are cleared before the request, so an empty or null reply
		/// leaves no scenes at all. Bad XML makes LoadXml throw after the list is already empty.
		/// Listeners are not told; FireListItemsChanged is separate.
		/// </summary>
		public void UpdateSceneList()
		{
			m_CurScene = null;
			m_Scenes.Clear();

			DriverCommand cmd = new DriverCommand(0, "GET_SCENE_LIST", "");

			// fire off the get command to the driver and parse the ret data
			string curRetData = DataToDriverEx(cmd.Data);
			if ( curRetData != null && curRetData.Length > 0 )
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml( curRetData );

				// Matches scene elements under a scenes element at any depth in the reply.
				XmlNodeList nodes = doc.SelectNodes("//scenes/scene");
				foreach (XmlNode node in nodes)
				{
					m_Scenes.Add( new Scene( node ) );
				}
			}
		}

		// internal
		internal event NavSelectionChangedHandler SelectedItemChanged;
		/// <summary>
		/// Anything that is not a Scene becomes a null current scene through the as cast, but
		/// listeners still get the original object.
		/// </summary>
		internal void FireSelectionChanged( object item ) 
		{ 
			if ( item != null )
			{
				m_CurScene = item as Agent.Scene;
			}
			else
			{
				m_CurScene = null;
			}

			if (SelectedItemChanged != null)
			{
				SelectedItemChanged(item); 
		}
		}

		internal event NavlistItemsChanged ItemsChanged;
		internal void FireListItemsChanged() 
		{ 
			if (ItemsChanged != null)
			{
				ItemsChanged(); 
			}
		}

        /// <summary>
        /// Driver pushes are ignored; scene data arrives only as the return value of
        /// DataToDriverEx.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
			// no op
        }

		/// <summary>
		/// Must stay in step with CreateControl, which builds a control for exactly these four
		/// types.
		/// </summary>
		public override bool HasControl(DriverControlType controlType) 
		{
			bool retVal = false;
			switch (controlType) 
			{
				case (DriverControlType.Navigation) : // Nav Controls
					retVal = true;
					break;

				case (DriverControlType.ConfigProperties) : // Video Controls
					retVal = true;
					break;

				case (DriverControlType.Commands) :
					retVal = true;
					break;

				case (DriverControlType.Events) :
					retVal = true;
					break;

				default:
					retVal = false;
					break;
			}
			return retVal;
		}


		/// <summary>
		/// Builds a new control on every call, so each caller owns its instance. Other types give
		/// null.
		/// </summary>
		public override System.Windows.Forms.Control CreateControl(DriverControlType controlType) 
		{
			Control ctl = null;
			switch (controlType) 
			{
				case (DriverControlType.Navigation) : // Nav Controls
					ctl = new NavigationControl(this);
					break;

				case (DriverControlType.ConfigProperties) : // Video Controls
					ctl = new ViewControl(this);
					break;

				case (DriverControlType.Commands) :
					ctl = new CommandsControl(this);
					break;

				case (DriverControlType.Events) :
					ctl = new EventsControl(this);
					break;

				default:
					ctl = null;
					break;
			}
			return ctl;
		}

        public override string SmallImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

        public override string LargeImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

		// private
		private ArrayList m_Scenes = new ArrayList();
		/// <summary>
		/// Set only by FireSelectionChanged and cleared by UpdateSceneList, so it always refers to
		/// an entry of the list most recently loaded, or is null.
		/// </summary>
		private Scene m_CurScene;

		public Scene CurScene
		{
			get { return m_CurScene; }
		}

		/// <summary>
		/// Returns the live list that UpdateSceneList clears and refills. References held from an
		/// earlier load go stale after each refresh.
		/// </summary>
		public ArrayList Scenes
		{
			get { return m_Scenes; }
		}

	}
} 
