using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Quasario.Designer.Interfaces
{
	public delegate void SendToDeviceEventHandler(string data);
	public delegate string SendToDeviceExEventHandler(string data);
	public delegate ArrayList GetDevicesByTypeEventHandler(string type);
	public delegate List<IDriver> GetControllersEventHandler();
	public delegate Image LoadImageEventHandler(string path);
	public delegate void SaveImageEventHandler(Image image, string path);
	public delegate void MediaScanningProgressChangedEventHandler(int deviceId, int total, int current);
	public delegate void CodeItemChangedEventHandler(CodeItemType type, string description, string xml);
	public delegate void EventItemChangedEventHandler(int eventId, string description);
}
