/*
 * Defines item filters as bit values and the numbered item types they group, as the inline
 * comments map.
 */
using System.Data.SqlTypes;
using System.Data.SqlClient;
using log4net;

namespace Quasario.Client
{
	/// <summary>
	/// Bits combine, e.g. LOCATIONS | DEVICES is 0x05; ALL_ITEMS, being 0, sets none.
	/// </summary>
	public enum ItemFilter
	{
		ALL_ITEMS = 0,
		LOCATIONS = 0x01, // SITE | BUILDING | FLOOR | ROOM
		PROXIES = 0x02, // PROXY_DEVICE
		DEVICES = 0x04, // DEVICE | ROOM_DEVICE
		AGENTS = 0x08, // SYSTEM_COMPONENT
		LIMIT_DEVICE_DATA = 0x10,
		/// <summary>
		/// A high bit kept clear of the low category bits.
		/// </summary>
		NO_ROOT_TAGS = 0x10000000,
	}

	/// <summary>
	/// Numbering starts at 1, so 0 matches no type.
	/// </summary>
	public enum ItemType
	{
		ROOT = 1,
		SITE = 2,
		BUILDING = 3,
		FLOOR = 4,
		ROOM = 5,
		DEVICE = 6,
		PROXY_DEVICE = 7,
		ROOM_DEVICE = 8,
		SYSTEM_COMPONENT = 9,
	}
}
