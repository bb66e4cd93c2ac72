/*
 * A binding that consumes from one provider. After the base fields, FromXml reads the bound
 * provider entry when isbound is true.
 */
using System.Xml;

namespace Quasario.Client
{
	public class ConsumerBinding : Binding
	{
		public ConsumerBinding()
		{
		}

		public override bool Bound
		{
			get
			{
				// False when isbound was false or no boundprovider/bound node was found.
				return m_provider != null;
			}
		}

		internal BoundBinding m_provider;
		public BoundBinding Provider
		{
			get
			{
				return m_provider;
			}
		}

		internal override void FromXml( XmlNode node )
		{
			base.FromXml( node );

			bool isBound = XmlConvert.ToBoolean( node[ "isbound" ] );

			if ( isBound )
			{
				XmlNode _node = node.SelectSingleNode( "./boundprovider/bound" );

				if ( _node != null )
				{
					BoundBinding bb = new BoundBinding();
					bb.FromXml( _node );
					m_provider = bb;
				}
			}
		}
	}
}
