using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Quasario.Designer.Interfaces
{
	/// <summary>A device driver plug-in (drivers\control\&lt;name&gt;.cyvetro.dll, type &lt;name&gt;.Driver).</summary>
	public interface IDriver
	{
		event SendToDeviceEventHandler SendToDevice;
		event SendToDeviceExEventHandler SendToDeviceEx;
		event GetDevicesByTypeEventHandler GetDevicesByType;
		event GetControllersEventHandler GetControllers;
		event LoadImageEventHandler LoadImage;
		event SaveImageEventHandler SaveImage;
		event MediaScanningProgressChangedEventHandler MediaScanningProgressChanged;

		string Name { set; }
		int DeviceID { set; }
		bool IsController { get; }
		int MediaCount { get; }
		MediaTypes MediaTypes { get; }
		bool CanIdentifyMedia { get; }

		void Initialize();
		void LoadConfigData(XmlNode node);
		void GetConfigData(XmlTextWriter writer);
		bool HasForm(DriverFormType formType);
		Form CreateForm(DriverFormType formType);
		bool HasControl(DriverControlType controlType);
		Control CreateControl(DriverControlType controlType);
		string[] GetServiceType();
		void IdentifyMedia(ArrayList indices);
		void StopIdentifyMedia();
		bool HasCapability(string key);
		string GetCapability(string key);
		void OnDataToUI(string data);
	}

	/// <summary>An agent plug-in (agents\&lt;name&gt;.c4a.dll, type &lt;name&gt;.Agent) or an internal agent.</summary>
	public interface IAgent
	{
		event SendToDeviceEventHandler SendToDevice;
		event SendToDeviceExEventHandler SendToDeviceEx;

		bool AllowUserToAdd { get; }
		bool AllowUserToDelete { get; }
		string Assembly { get; }
		int DeviceID { get; }
		string Name { get; }
		string ConfigData { get; }
		string SmallImage { get; }
		string LargeImage { get; }

		void Initialize();
		void OnDataFromDriver(string xml);
		bool HasControl(DriverControlType controlType);
		Control CreateControl(DriverControlType controlType);
	}

	/// <summary>An agent that adds an item to the Tools menu.</summary>
	public interface IMenuAgent
	{
		string MenuText { get; }
		bool Modeless { get; }
		Form MenuForm { get; }
	}

	/// <summary>A check that an account service may be used.</summary>
	public interface ICheckAccountServices
	{
		bool IsAllowed(string service);
	}

	/// <summary>A driver whose properties can be read and applied to other devices of its kind.</summary>
	public interface IDriverProperties
	{
		string GetProperties();
		void SetProperties(string properties);
	}

	public interface IFileBasedMediaDriver
	{
		string MediaSharePath { get; }
		string MediaPath { get; }
		string PicturePath { get; }
	}

	public interface IBroadcastDriver
	{
		string BroadcastSearchType { get; }
	}

	public interface IZServerDriver
	{
		string ZServerUserState { get; }
		bool ZServerEnabled { get; }
		int DeviceID { get; }
	}

	/// <summary>A controller driver that can say whether it plays video.</summary>
	public interface IController
	{
		bool SupportsVideo { get; }
	}

	/// <summary>A commands, conditionals or loops panel: it reports the code item the user built.</summary>
	public interface ICodeItemControl
	{
		event CodeItemChangedEventHandler CodeItemChanged;
	}

	/// <summary>An events panel: it reports the event the user chose.</summary>
	public interface IEventControl
	{
		event EventItemChangedEventHandler EventItemChanged;
	}
}
