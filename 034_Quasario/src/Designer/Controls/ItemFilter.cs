namespace Quasario.Designer.Controls
{
	/// <summary>
	/// What a DeviceTree shows under the locations. Devices include the rooms that hold them, and
	/// Variables the rooms and devices whose variables they are.
	/// </summary>
	[System.Flags]
	public enum ItemFilter
	{
		Rooms = 0x01,
		Devices = 0x02 | Rooms,
		Agents = 0x04,
		Variables = 0x08 | Devices,
		All = Rooms | Devices | Agents | Variables
	}
}
