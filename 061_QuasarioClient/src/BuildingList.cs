/*
 * Typed indexer that casts each SystemItemList entry to Building while locking the list.
 */
namespace Quasario.Client
{
	public class BuildingList : SystemItemList
	{
		public Building this[ int index ]
		{
			get
			{
				lock ( this )
				{
					return (Building)List[ index ];
				}
			}
		}
	}
}
