namespace fenbenex
{
	// The navigator, the view and the agent of the media scenes talk through these.
	public delegate void NavSelectionChangedHandler(object item);
	public delegate void NavListEmptyHandler();
	public delegate void NavlistItemsChanged();
	public delegate string NavGetScene(int sceneID);
	public delegate void NavActivateScene(int sceneID);
	public delegate void NavDeactivateScene(int sceneID);
	public delegate void NavModifyScene(int sceneID, string sceneXml);
	public delegate void ViewSceneSaveHandler();
	public delegate void OnFistDefaultSelection(bool IsFirstTime);
	public delegate void UpdateDisplay();
	public delegate void RemoveRoomHandler(object item, int deviceID);

	/// <summary>A room a scene command starts from; the list shows its name.</summary>
	public class RoomSpecifier
	{
		private readonly int m_roomDeviceID;
		private readonly string m_name;

		public RoomSpecifier(int roomDeviceID, string name)
		{
			m_roomDeviceID = roomDeviceID;
			m_name = name;
		}

		public int RoomDeviceID
		{
			get { return m_roomDeviceID; }
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
