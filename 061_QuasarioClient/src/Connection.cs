/*
 * Fills the public fields of a connection from the attributes of one XML node. FromXml does not
 * set the Device field.
 */
using System;
using System.Xml;

namespace Quasario.Client
{
	public class Connection
	{
		public Connection()
		{
		}

		public string ID;
		public Device Device;
		public string Name;
		public string Address;
		public string Port;
		public AddressType Type;

		public bool Connected;
		public string Gateway;
		public string Firmware;

		public string DeviceID;

		internal void FromXml( XmlNode node )
		{
			Name = XmlConvert.ToText( node.Attributes[ "name" ] );
			Address = XmlConvert.ToText( node.Attributes[ "address" ] );
			Port = XmlConvert.ToText( node.Attributes[ "port" ] );
			Connected = XmlConvert.ToBoolean( node.Attributes[ "state" ] );
			Type = (AddressType)XmlConvert.ToInt32( node.Attributes[ "type" ] );
			Gateway = XmlConvert.ToText( node.Attributes[ "gateway" ] );
			Firmware = XmlConvert.ToText( node.Attributes[ "firmware" ] );
			DeviceID = XmlConvert.ToText( node.Attributes[ "deviceid" ] );
			// The ID joins device id, address and port with colons; for example, device id 7,
			// address a and port 80 give "7:a:80".
			ID = DeviceID + ":" + Address + ":" + Port;
		}
	}
}
