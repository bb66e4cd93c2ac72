using System;
using System.Collections;

namespace Quasario.Client
{
	/// <summary>
	/// Base list for system items; changes and typed reads lock on the list instance.
	/// </summary>
	public abstract class SystemItemList : CollectionBase
	{
		internal void Add( SystemItem instance ) {
			Add( instance, null );
		}

		/// <summary>
		/// Inserts before the given item, or appends when it is null or not in the list.
		/// </summary>
		internal void Add( SystemItem instance, SystemItem before ) {
			lock( this ) {
				if ( before != null ) {
					int index = List.IndexOf( before );

					if ( index != -1 )
						List.Insert( index, instance );
					else
						// if we couldn't find the device we are inserting before 
						// add it to the end of the list.
						List.Add( instance );
				}
				else {
					List.Add( instance );
				}
			}
		}

		internal void Remove( SystemItem instance ) {
			lock( this ) {
				// Removing an item that is not present does nothing.
				if ( List.Contains( instance ) )
					List.Remove( instance );
			}
		}
	}
}
