/*
 * Typed indexer that reads an entry of the underlying item list under a lock on the list and casts
 * it to Room.
 */
using Quasario.Client;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for RoomList.
	/// </summary>
	public class RoomList : SystemItemList
	{
		#region Public Routines

		public Room this[int index]
		{
			get
			{
				Room room;
				lock (this)
				{
					room = (Room)List[index];
				}
				return room;
			}
		}

		#endregion
	}
}
