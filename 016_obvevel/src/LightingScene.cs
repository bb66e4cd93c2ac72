using System.Collections.Generic;
using System.Xml;
using Quasario.Client;

namespace obvevel
{
	public delegate void SelectedSceneChangedHandler( int id );
	public delegate void SceneListChangedHandler();
	public delegate void RemoveLoadHandler( object item, int deviceID );

	/// <summary>How a load's ramp rate is counted.</summary>
	public enum TimeType
	{
		Milliseconds,
		Seconds,
		Minutes
	}

	/// <summary>A light in a scene: the level it ramps to and how fast.</summary>
	public class LightLoad
	{
		public Device Device;
		/// <summary>
		/// A new load ramps to 100 unless its XML says otherwise.
		/// </summary>
		public int RampLevel = 100;
		public int RampRate;
		public TimeType TimeType = TimeType.Milliseconds;
	}

	/// <summary>
	/// A lighting scene as the controller keeps it:
	/// &lt;scene&gt;&lt;sceneid/&gt;&lt;name/&gt;&lt;lights&gt;&lt;light&gt;&lt;deviceid/&gt;&lt;ramplevel/&gt;&lt;ramprate/&gt;&lt;timetype/&gt;&lt;/light&gt;...
	/// </summary>
	public class LightingScene
	{
		public int SceneId;
		public string Name = "";
		public List<LightLoad> Lights = new List<LightLoad>();

		public XmlNode ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement scene = doc.CreateElement( "scene" );
			Add( scene, "sceneid", SceneId );
			Add( scene, "name", Name );
			XmlElement lights = (XmlElement)scene.AppendChild( doc.CreateElement( "lights" ) );
			foreach ( LightLoad load in Lights )
			{
				// A load without a Device is left out of the XML.
				if ( load.Device != null )
				{
					XmlElement light = (XmlElement)lights.AppendChild( doc.CreateElement( "light" ) );
					Add( light, "deviceid", load.Device.ID );
					Add( light, "ramplevel", load.RampLevel );
					Add( light, "ramprate", load.RampRate );
					Add( light, "timetype", (int)load.TimeType );
				}
			}
			// The element is not attached to doc. To place it in another document, a caller has to
			// import it.
			return scene;
		}

		public static LightingScene FromXml( XmlNode node )
		{
			if ( node == null )
			{
				return null;
			}
			LightingScene scene = new LightingScene();
			scene.SceneId = Number( node, "sceneid" );
			// A missing name element gives "".
			scene.Name = node.SelectSingleNode( "name" ) != null ? node.SelectSingleNode( "name" ).InnerText : "";
			foreach ( XmlNode light in node.SelectNodes( "lights/light" ) )
			{
				LightLoad load = new LightLoad();
				// If the lookup gives null, ToXml leaves this load out when the scene is written
				// back.
				load.Device = C4System.Instance.ItemManager.DeviceFromID( Number( light, "deviceid" ) );
				load.RampLevel = Number( light, "ramplevel" );
				load.RampRate = Number( light, "ramprate" );
				// The cast does not check the range, so a value outside 0..2 is kept as is.
				load.TimeType = (TimeType)Number( light, "timetype" );
				scene.Lights.Add( load );
			}
			return scene;
		}

		private static void Add( XmlElement parent, string name, object value )
		{
			parent.AppendChild( parent.OwnerDocument.CreateElement( name ) ).InnerText = value.ToString();
		}

		/// <summary>
		/// A missing element or unparsable text gives 0. For example, "abc" reads as 0.
		/// </summary>
		private static int Number( XmlNode node, string name )
		{
			int value = 0;
			XmlNode child = node.SelectSingleNode( name );
			if ( child != null )
			{
				int.TryParse( child.InnerText, out value );
			}
			return value;
		}
	}
}
