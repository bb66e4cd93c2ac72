/*
 * A binding that provides to any number of consumers. When isbound is true, FromXml adds one
 * BoundBinding per boundconsumers/bound node.
 */
using System.Xml;
using System.Collections;

namespace Quasario.Client
{
	public class ProviderBinding : Binding
	{
		public ProviderBinding()
		{
		}

		public override bool Bound
		{
			get
			{
				// Bound is true whenever isbound was true, even with no matching nodes, because
				// the consumer array is then empty but not null.
				return m_consumers != null;
			}
		}

		internal BoundBinding[] m_consumers;
		public BoundBinding[] Consumers
		{
			get
			{
				return m_consumers;
			}
		}

		internal override void FromXml( XmlNode node )
		{
			base.FromXml( node );
			bool isBound = XmlConvert.ToBoolean( node[ "isbound" ] );
			if ( isBound )
			{
				ArrayList list = new ArrayList();
				foreach ( XmlNode c in node.SelectNodes( "./boundconsumers/bound" ) )
				{
					BoundBinding bb = new BoundBinding();
					bb.FromXml( c );
					list.Add( bb );
				}
				m_consumers = (BoundBinding[])list.ToArray( typeof( BoundBinding ) );
			}
		}
	}
}
