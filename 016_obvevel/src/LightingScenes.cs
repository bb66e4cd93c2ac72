/*
 * Connects the Lighting Scenes designer UI to its driver. The Agent turns each scene operation
 * into a DriverCommand and sends it, and for the reading operations it parses the XML reply into
 * LightingScene objects. Requests that need a reply use DataToDriverEx, and the rest use
 * DataToDriver without reading any result. Changes to the scene list are announced through
 * SceneListChanged. A scene selection is relayed through SelectedSceneChanged, which ViewControl
 * subscribes to. Messages the driver sends without being asked go to OnDataFromDriver.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using Quasario.Client;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;


namespace obvevel
{
	/// <summary>
	/// Read-only record holding a scene id, whether it is the on or off action, and a text label;
	/// only code in this assembly can construct it.
	/// </summary>
	public class LightSceneInfo
	{
		public enum SceneAction {ON, OFF}
		internal readonly int m_sceneId;
		internal readonly SceneAction m_action;
		internal readonly string m_text;
		internal LightSceneInfo( int sceneId, SceneAction action, string text )
		{
			m_sceneId = sceneId;
			m_action = action;
			m_text = text;
		}
	}
	public class Agent : Quasario.Common.Driver.AgentBase
	{	
		public event SelectedSceneChangedHandler SelectedSceneChanged;
		public event SceneListChangedHandler SceneListChanged;

		public Agent() : base( "102", "Lighting Scenes", "obvevel" )
		{
		}

		/// <summary>
		/// Only a root element named scene_device_error is acted on; any other message is parsed
		/// and then ignored. A deviceid that fails to parse leaves 0, and the lookup runs with that
		/// value. A null device shows as empty text in the message, because string concatenation
		/// treats null as empty.
		/// </summary>
		public override void OnDataFromDriver(string xml)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xml);
			XmlNode sceneErrorNode = xmlDoc.SelectSingleNode("scene_device_error");
			if (sceneErrorNode != null)
			{
				int deviceID = 0;
				int.TryParse(sceneErrorNode.SelectSingleNode("deviceid").InnerText, out deviceID);
				Quasario.Client.Device device = Quasario.Client.C4System.Instance.ItemManager.DeviceFromID(deviceID);

				MessageBox.Show("Unable to add \"" + device + "\" to the scene. A light can be in no more than 32 scenes.", "Unable to add \"" + device + "\"", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Public Methods
		#region Agent Overriden Methods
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

		/// <summary>
		/// Must stay in step with CreateControl: the four types answered true here are exactly the
		/// ones CreateControl builds, and any other type gives false here and null there.
		/// </summary>
		public override bool HasControl( DriverControlType controlType )
		{
			bool bHasControl = false;
			switch ( controlType )
			{
				case DriverControlType.Navigation:
					bHasControl = true;
					break;
				case DriverControlType.View:
					bHasControl = true;
					break;
				case DriverControlType.Commands:
					bHasControl = true;
					break;
				case DriverControlType.Events:
					bHasControl = true;
					break;
				default:
					bHasControl = false;
					break;
			}
			return bHasControl;
		}

		public override Control CreateControl( DriverControlType controlType )
		{
			Control control = null;
			switch ( controlType )
			{
				case DriverControlType.Navigation:
					control = new NavigationControl( this );
					break;
				case DriverControlType.View:
					control = new ViewControl( this );
					break;
				case DriverControlType.Commands:
					control = new CommandsControl( this );
					break;
				case DriverControlType.Events:
					control = new EventsControl( this );
					break;
				default:
					control = null;
					break;
			}
			return control;
		}
		#endregion	//Agent Overriden Methods
		
		/// <summary>
		/// Returns null when the driver reply is empty; otherwise the reply's scene element is
		/// passed to LightingScene.FromXml.
		/// </summary>
		public LightingScene GetScene( int id )
		{
			DriverCommand command = new DriverCommand( 0, "GET_SCENE", "" );
			command.AddStaticParameter( "SCENE_ID", "INT", id.ToString() );
			string responseStr = DataToDriverEx( command.Data );
			if ( !string.IsNullOrEmpty(responseStr) )
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml( responseStr );
				return LightingScene.FromXml( doc.SelectSingleNode( "scene" ) );
			}
			return null;
		}

		public bool AddScene( LightingScene scene )
		{
			DriverCommand command = new DriverCommand( 0, "ADD_SCENE", "" );
			command.AddStaticParameter( "SCENE_XML", "XML", scene.ToXml().OuterXml );
			string responseStr = DataToDriverEx( command.Data );
			bool bAdded = false;
			if ( !string.IsNullOrEmpty(responseStr) )
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml( responseStr );
				int sceneId = 0;
				// The scene counts as added only when the reply's sceneid parses to a nonzero
				// number. For example, a reply of 0 or non-numeric text returns false and raises
				// no SceneListChanged.
				bAdded = int.TryParse( doc.SelectSingleNode( "sceneid" ).InnerText, out sceneId ) && sceneId != 0;
			}
			if ( bAdded && SceneListChanged != null )
			{
				SceneListChanged();
			}
			return bAdded;
		}

		/// <summary>
		/// No reply is read, so SceneListChanged fires after every call, whether or not the driver
		/// applied the change.
		/// </summary>
		public void ModifyScene( int id, LightingScene scene )
		{
			DriverCommand command = new DriverCommand( 0, "MODIFY_SCENE", "" );
			command.AddStaticParameter( "SCENE_ID", "INT", id.ToString() );
			command.AddStaticParameter( "SCENE_XML", "XML", scene.ToXml().OuterXml );
			DataToDriver( command.Data );
			if ( SceneListChanged != null )
			{
				SceneListChanged();
			}
		}

		/// <summary>
		/// Like ModifyScene, this tells listeners of a change unconditionally.
		/// </summary>
		public void DeleteScene( int id )
		{
			DriverCommand command = new DriverCommand( 0, "DELETE_SCENE", "" );
			command.AddStaticParameter( "SCENE_ID", "INT", id.ToString() );
			DataToDriver( command.Data );
			if ( SceneListChanged != null )
			{
				SceneListChanged();
			}
		}

		public void ExecuteScene( int id )
		{
            DataToDriver(this.MakeExecuteScene(id).Data);
		}

        internal void ExecuteOffScene(int id)
        {
            DataToDriver(this.MakeExecuteOffScene(id).Data);
        }

        /// <summary>
        /// These internal builders return the execute commands unsent; ExecuteScene and
        /// ExecuteOffScene just send what they build.
        /// </summary>
        internal DriverCommand MakeExecuteScene(int id)
        {
            DriverCommand command = new DriverCommand("EXECUTE_SCENE");
            command.AddStaticParameter("SCENE_ID", "INT", id.ToString());
            return command;
      }

        internal DriverCommand MakeExecuteOffScene(int id)
        {
            DriverCommand command = new DriverCommand("EXECUTE_OFF_SCENE");
            command.AddStaticParameter("SCENE_ID", "INT", id.ToString());
            return command;
        }

		public void SynchronizeScenes()
		{
			DriverCommand command = new DriverCommand( "SYNCHRONIZE_SCENES" );
			DataToDriver( command.Data );
		}

		/// <summary>
		/// Never returns null: an empty reply gives an empty list, and each scene under the scenes
		/// root becomes one entry, in document order.
		/// </summary>
		public List<LightingScene> GetSceneList()
		{
			List<LightingScene> list = new List<LightingScene>();
			DriverCommand command = new DriverCommand( 0, "GET_SCENE_LIST", "" );
			string responseStr = DataToDriverEx( command.Data );
			if ( !string.IsNullOrEmpty( responseStr ) )
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml( responseStr );
				foreach ( XmlNode scene in doc.SelectNodes( "/scenes/scene" ) )
				{
					list.Add( LightingScene.FromXml( scene ) );
				}
			}
			return list;
		}
		#endregion	//Public Methods

		/// <summary>
		/// Relays a selected scene id to SelectedSceneChanged subscribers; ViewControl loads that
		/// scene in response.
		/// </summary>
		internal void FireSelectedSceneChanged( int id )
		{
			if ( SelectedSceneChanged != null )
			{
				SelectedSceneChanged( id );
			}
		}
		
	}
}
