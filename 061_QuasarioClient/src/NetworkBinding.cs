/*
 * Reads a network binding from an XML node and resolves its device on demand. FromXml stores the
 * device id, address type, class and binding id, then chooses which address element to read based
 * on the address type.
 */
using System.Xml;
using System.Collections;

namespace Quasario.Client
{
	public class NetworkBinding
	{
		public NetworkBinding()
		{
		}

		internal int m_deviceID;
		public int DeviceID
		{
			get
			{
				return m_deviceID;
			}
		}

		internal void FromXml( XmlNode node )
		{
			if ( node != null )
			{
				m_deviceID = XmlConvert.ToInt32( node[ "deviceid" ] );
				m_addressType = (AddressType)XmlConvert.ToInt32( node[ "addresstype" ] );
				m_class = XmlConvert.ToText( node[ "class" ] );
				m_bindingId = XmlConvert.ToInt32( node[ "networkbindingid" ] );
				// UUID-typed bindings carry their address in the uuid element; every other type
				// uses addr.
				if ( this.AddressType == Quasario.Client.AddressType.UUID )
				{
					m_address = XmlConvert.ToText( node[ "uuid" ] );
				}
				else
				{
					m_address = XmlConvert.ToText( node[ "addr" ] );
				}
			}
		}

		public SystemItem Device
		{
			// Tries a device lookup first and swaps a ProtocolDevice for its first proxy when it
			// has one. If nothing is found, it scans the rooms under the system root for one whose
			// ID equals the stored device id, and the first match wins.
			get
			{
				// can we create this device..
				SystemItem obj = C4System.Instance.ItemManager.DeviceFromID( m_deviceID );

				if ( obj is ProtocolDevice )
				{
					ProtocolDevice proto = obj as ProtocolDevice;
					if ( proto.Proxies.Count > 0 )
					{
						obj = proto.Proxies[ 0 ] as SystemItem;
					}
				}

				if ( obj == null ) // see if its a room?
				{
					ArrayList rooms = C4System.Instance.ItemManager.GetRoomsInItem( C4System.Instance.SystemRoot );
					foreach ( Room rm in rooms )
					{
						if ( rm.ID == m_deviceID )
						{
							obj = rm;
							break;
						}
					}
				}

				return obj;
			}
		}

		internal string m_class;
		public string BindingClass
		{
			get
			{
				return m_class;
			}
		}

		internal AddressType m_addressType;
		public AddressType AddressType
		{
			get
			{
				return m_addressType;
			}
		}

		internal string m_address;
		public string Address
		{
			get
			{
				return m_address;
			}
		}

		internal int m_bindingId;
		public int BindingId
		{
			get
			{
				return m_bindingId;
			}
		}
	}
}
