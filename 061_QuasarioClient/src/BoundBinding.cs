/*
 * Holds the far end of a binding as listed inside a provider or consumer XML entry. FromXml copies
 * the device id, binding id, name and bound classes, and Device resolves the device id when read.
 */
using System.Xml;
using System.Collections.Specialized;

namespace Quasario.Client
{
	public class BoundBinding
	{
		public BoundBinding()
		{
		}

		internal int m_deviceID;
		internal int m_id, m_index;
		internal string m_name;
		internal StringCollection m_boundClasses = new StringCollection();

		internal void FromXml( XmlNode node )
		{
			m_deviceID = XmlConvert.ToInt32( node[ "deviceid" ] );
			m_id = XmlConvert.ToInt32( node[ "bindingid" ] );
			m_name = XmlConvert.ToText( node[ "name" ] );
			foreach ( XmlNode c in node.SelectNodes( "./boundclasses/boundclass" ) )
			{
				string boundClass = XmlConvert.ToText( c );
				// Empty boundclass texts are skipped, so BoundClasses holds only nonblank class
				// names.
				if ( boundClass.Length > 0 )
				{
					m_boundClasses.Add( boundClass );
				}
			}
		}

		public StringCollection BoundClasses
		{
			get
			{
				return m_boundClasses;
			}
		}

		public SystemItem Device
		{
			get
			{
				// Same lookup as Binding.Device: a ProtocolDevice with proxies is replaced by its
				// first proxy.
				SystemItem obj = C4System.Instance.ItemManager.ItemFromID( m_deviceID );

				if ( obj is ProtocolDevice )
				{
					ProtocolDevice proto = obj as ProtocolDevice;
					if ( proto.Proxies.Count > 0 )
					{
						obj = proto.Proxies[ 0 ] as SystemItem;
					}
				}

				return obj;
			}
		}

		public int DeviceID
		{
			get
			{
				return m_deviceID;
			}
		}

		public int ID
		{
			get
			{
				return m_id;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
		}
	}
}
