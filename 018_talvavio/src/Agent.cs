using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quasario.Client;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using log4net;

namespace talvavio
{
	public delegate void StorageDeviceChangedEventHandler();

	/// <summary>
	/// The photo screensaver: the touch screens show the pictures that the controller keeps on a storage device, one
	/// folder per screen resolution. The controller holds the storage device and the letterbox colour, and answers the
	/// picture path, the storage devices and the touch screens' resolutions.
	/// </summary>
	public class Agent : AgentBase
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public event StorageDeviceChangedEventHandler StorageDeviceChanged;

		private ScreenResolutions m_screenResolutions;

		public Agent()
			: base("112", "Photo Screensaver", "talvavio")
		{
		}

		/// <summary>
		/// Driver lists the agent in the Agents view; its view is the photo list.
		/// </summary>
		public override bool HasControl(DriverControlType controlType)
		{
			return controlType == DriverControlType.Driver || controlType == DriverControlType.View;
		}

		public override Control CreateControl(DriverControlType controlType)
		{
			return controlType == DriverControlType.View ? new MediaControl(this) : null;
		}

		/// <summary>
		/// The touch screens' resolutions, asked of the controller once and again after CheckRes.
		/// </summary>
		public ScreenResolutions ScreenResolutions
		{
			get
			{
				if (m_screenResolutions == null)
				{
					m_screenResolutions = new ScreenResolutions(Query("GET_SCREEN_RESOLUTIONS"));
				}
				return m_screenResolutions;
			}
		}

		public string GetDeviceID()
		{
			return Setting("deviceid", "0");
		}

		/// <summary>
		/// The folder of the pictures on the controller's share, relative to it; empty while no storage device holds them.
		/// </summary>
		public string GetPicturePath()
		{
			return Setting("picturepath", "");
		}

		public string UseGrayLetterBoxBackground()
		{
			return Setting("graybackground", "false");
		}

		public string GetDeviceDisplayName()
		{
			Device device = C4System.Instance.ItemManager.DeviceFromID(int.Parse(GetDeviceID()));
			return device != null ? string.Format("Storage device: {0}", device.Name) : "No storage device";
		}

		/// <summary>
		/// The project's devices that can store the pictures.
		/// </summary>
		public ArrayList GetStorageDevices()
		{
			ArrayList devices = new ArrayList();
			XmlNode reply = Query("GET_STORAGE_DEVICES");
			if (reply != null)
			{
				foreach (XmlNode id in reply.SelectNodes("device/id"))
				{
					Device device = C4System.Instance.ItemManager.DeviceFromID(Convert.ToInt32(id.InnerText));
					if (device != null)
					{
						devices.Add(device);
					}
				}
			}
			return devices;
		}

		public void SaveScreensaver(Device storageDevice, bool useGrayLetterbox)
		{
			DriverCommand command = new DriverCommand("SET_SCREENSAVER");
			command.AddStaticParameter("DEVICE_ID", "INT", (storageDevice != null ? storageDevice.ID : 0).ToString());
			command.AddStaticParameter("GRAY_LETTERBOX", "BOOLEAN", useGrayLetterbox ? "true" : "false");
			DataToDriverEx(command.Data);
			if (StorageDeviceChanged != null)
			{
				StorageDeviceChanged();
			}
		}

		/// <summary>
		/// Tells the controller that the pictures changed, so that the touch screens show the new set.
		/// </summary>
		public void PictureAdded()
		{
			DataToDriver(new DriverCommand("PICTURE_ADDED").Data);
		}

		public void PictureRemoved()
		{
			DataToDriver(new DriverCommand("PICTURE_REMOVED").Data);
		}

		/// <summary>
		/// Asks the controller for the touch screens' resolutions again, and scales the stored pictures (their original
		/// size folder) into each resolution that has no folder yet, then copies those folders to the controller.
		/// </summary>
		public void CheckRes(bool showMessages)
		{
			m_screenResolutions = null;
			string picturePath = GetPicturePath();
			if (picturePath == "")
			{
				if (showMessages)
				{
					MessageBox.Show("The Photo Screensaver does not have a location defined.", Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}
			string path = Path.Combine(string.Format(@"\\{0}", C4System.Instance.Controller.IPAddress), picturePath);
			string original = Path.Combine(path, ScreenResolutions.Original.ToString());
			int missing = 0;
			foreach (ScreenResolution resolution in ScreenResolutions.Resolutions)
			{
				if (!Directory.Exists(Path.Combine(path, resolution.ToString())))
				{
					missing++;
				}
			}
			// Full paths: the scaling reads the files by name, which Mono does not map from backslashes.
			string[] files = Directory.Exists(original) ? Array.ConvertAll(Directory.GetFiles(original, "*.jpg"), Path.GetFullPath) : new string[0];
			if (missing == 0 || files.Length == 0)
			{
				if (showMessages)
				{
					MessageBox.Show("The pictures are stored in every screen resolution.", Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return;
			}

			string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			string scaledPath = Path.Combine(tempPath, picturePath).Replace("/", "\\");
			Directory.CreateDirectory(scaledPath);
			using (ScaleImageForm scaleForm = new ScaleImageForm())
			{
				scaleForm.m_checkResFiles = true;
				scaleForm.m_picturePath = path;
				scaleForm.m_MissingDirectories = missing;
				scaleForm.m_tempPath = scaledPath;
				scaleForm.FileNames = files;
				scaleForm.m_useGrayLetterbox = Boolean.Parse(UseGrayLetterBoxBackground());
				scaleForm.AgentScreenResolutions = ScreenResolutions;
				if (scaleForm.ShowDialog() == DialogResult.OK
					&& C4System.Instance.FileManager.CopyDirectoryToController(scaledPath, Path.GetDirectoryName(picturePath), true))
				{
					PictureAdded();
					if (showMessages)
					{
						MessageBox.Show(string.Format("The pictures were scaled to {0} new screen resolution(s).", missing), Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			try
			{
				Directory.Delete(tempPath, true);
			}
			catch (Exception e)
			{
				log.Error(string.Format("Error deleting temp path: {0}", tempPath), e);
			}
		}

		private string Setting(string name, string empty)
		{
			XmlNode reply = Query("GET_SCREENSAVER");
			XmlNode value = reply != null ? reply[name] : null;
			return value != null && value.InnerText != "" ? value.InnerText : empty;
		}

		private XmlNode Query(string name)
		{
			string xml = DataToDriverEx(new DriverCommand(name).Data);
			if (string.IsNullOrEmpty(xml))
			{
				return null;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}
	}
}
