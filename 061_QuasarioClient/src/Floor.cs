namespace Quasario.Client
{
	/// <summary>
	/// A single floor of a <see cref="Building"/>.
	/// </summary>
	public class Floor : LocationItem
	{
		/// <summary>
		/// Internal, so floors are created only inside this assembly.
		/// </summary>
		internal Floor()
		{
			// The children must be a RoomList, or Rooms returns null.
			m_children = new RoomList();
		}
		public Building Building
		{
			// This is null when the parent is not a Building.
			get { return Parent as Building; }
		}
		public RoomList Rooms
		{
			get
			{
				return m_children as RoomList;
			}
		}
	}
}
