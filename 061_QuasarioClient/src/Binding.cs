/*
 * Abstract base for a binding parsed from an XML node. FromXml fills the id, device id, name, type
 * and class list, and each subclass adds its own Bound test. Device looks the device up again on
 * every read. ToString and OneToMany build on Device and the class list, so both expect FromXml to
 * have run first.
 */
using System;
using System.Collections.Specialized;
using System.Xml;

namespace Quasario.Client
{
	public abstract class Binding
	{
		private int m_id;
		public int ID
		{
			get
			{
				return m_id;
			}
		}

		private BindingType m_type;
		public BindingType BindingType
		{
			get
			{
				return m_type;
			}
		}

		private string m_name;
		public string Name
		{
			get
			{
				return m_name;
			}
		}

		private int m_deviceID;
		/// <summary>
		/// Resolved through the item manager on each access. When the item is a ProtocolDevice with
		/// at least one proxy, its first proxy stands in for it. Otherwise the item itself is
		/// returned, which may be null.
		/// </summary>
		public SystemItem Device
		{
			get
			{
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

		public override string ToString()
		{
			string input = "";

			SystemItem obj = this.Device;

			if ( obj != null )
			{
				input = obj.Name;
			}

			// With no resolvable device the text starts with the arrow, for example "->Name".
			return String.Format( "{0}->{1}", input, this.Name );
		}

		/// <summary>
		/// Determine whether the binding may be bound to many bindings.
		/// Returns false for video sensor and serial (RS-232, RS-485) classes.
		/// </summary>
		public bool OneToMany
		{
			get
			{
				foreach ( string bindingClass in m_classes )
				{
					if ( bindingClass == "VIDEO_SENSOR" || bindingClass == "RS_232" || bindingClass == "RS_485" )
					{
						return false;
					}
				}

				return true;
			}
		}

		private StringCollection m_classes;
		public StringCollection Classes
		{
			get
			{
				return m_classes;
			}
		}

		internal virtual void FromXml( XmlNode node )
		{
			if ( node != null )
			{
				m_id = XmlConvert.ToInt32( node[ "bindingid" ] );
				m_deviceID = XmlConvert.ToInt32( node[ "deviceid" ] );
				m_name = XmlConvert.ToText( node[ "name" ] );
				m_type = (BindingType)XmlConvert.ToInt32( node[ "type" ] );
				m_classes = new StringCollection();
				XmlNodeList list = node.SelectNodes( "./bindingclasses/bindingclass" );
				foreach( XmlNode n in list )
				{
					m_classes.Add( XmlConvert.ToText( n[ "class" ] ) );
				}
			}
		}

		public abstract bool Bound
		{
			get;
		}
	}
}
