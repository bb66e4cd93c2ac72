/*
 * Keeps a cache of discovered physical devices keyed by uuid. The cache is filled from the
 * controller's device list and kept current by controller add and remove notifications, which are
 * re-raised through C4System. GetDiscoveredDevices loads the cache only while it is empty and
 * returns a copied snapshot. The constructor subscribes to notifications, and UnregisterEvents
 * detaches that handler. The table is synchronized, its enumeration is guarded by SyncRoot, and a
 * static mutex lets only one thread load at a time.
 */
namespace Quasario.Client
{
	using System;
	using System.Xml;
	using System.Collections;
	using System.Threading;

	using log4net;

	//! DiscoveryManager
	/*! Methods for managing discovered devices on the local network. */
	public class DiscoveryManager
	{
		#region Constructor and Mutexes

		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Static, so a load running in any instance stops loading in every other instance until it
		/// is released.
		/// </summary>
		private static Mutex mutex = new Mutex();
		private Hashtable m_table;

		/// <summary>
		/// Device-type prefix that AddDevice uses to exclude controller entries, as NavigatorST
		/// does for navigators; which prefix applies depends on the application target.
		/// </summary>
		public static string ControllerST()
		{
			if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appJALBERIO)
				return "jalberio:director";

			return "c4:director";
		}

		public static string NavigatorST()
		{
			if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.appJALBERIO)
				return "jalberio:jalberio_navigator";

			return "c4:quasario_navigator";
		}

		internal DiscoveryManager()
		{
			m_table = Hashtable.Synchronized(new Hashtable());
			C4System.Controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);
		}

		internal void UnregisterEvents()
		{
			C4System.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
		}

		private C4System C4System
		{
			get
			{
				return C4System.Instance;
			}
		}

		#endregion

		/// <summary>
		/// Accepts a device only if its type is non-empty, is not a controller or navigator type,
		/// and its uuid is not yet cached. The first entry for a uuid wins, and the return value
		/// tells callers whether to announce it.
		/// </summary>
		private bool AddDevice(DiscoveredDevice device)
		{
			if (device.DeviceType != "" &&
				!device.DeviceType.StartsWith(ControllerST()) &&
				!device.DeviceType.StartsWith(NavigatorST()) &&
				!m_table.ContainsKey(device.Address))
			{
				m_table[device.Address] = device;
				return true;
			}
			return false;
		}
		
		//! GetDiscoveredDevices
		/*! Return a list of all discovered physical devices.
		 \return an \link Quasario.DiscoveredDevice DiscoveredDevice \endlink ArrayList of all discovered devices.
		 */
		public ArrayList GetDiscoveredDevices()
		{
			// A zero timeout never blocks: if another thread holds the mutex, this call skips
			// loading and returns whatever is already cached, possibly an empty list.
			if (mutex.WaitOne(0, false))
			{
				try
				{
					//Only do request if no cache is available
					if (m_table.Count == 0)
					{
						string xml = C4System.Controller.GetPhysicalDevices();
						XmlDocument doc = XmlConvert.CreateDocument(xml);
						if (doc != null)
						{
							foreach (XmlNode node in doc.SelectNodes("//physicaldevice"))
							{
								DiscoveredDevice device = new DiscoveredDevice();
								device.FromXml(node);
								AddDevice(device);
							}
						}
					}
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}

			ArrayList list = new ArrayList();
			// Copying under SyncRoot gives callers a list that later adds and removes cannot
			// change while they enumerate it.
			lock (m_table.SyncRoot)
			{
				IDictionaryEnumerator enumerator = m_table.GetEnumerator();
				while(enumerator.MoveNext())
				{
					list.Add(enumerator.Value);
				}
			}

			return list;
		}
		
		/// <summary>
		/// Scans every cached device and returns the uuid of the first one whose type and IP are
		/// exactly equal to the arguments, or null; with several matches, the hashtable's order
		/// decides.
		/// </summary>
		public string GetUUIDFromIP(string ipAddress, string deviceType)
		{
			lock (m_table.SyncRoot)
			foreach(DiscoveredDevice dd in m_table.Values)
			{
				if ((dd.DeviceType == deviceType) &&
					(dd.IPAddress == ipAddress))
				{
					return dd.Address;
				}
			}
			return null;
		}
		//! OnControllerNotification
		/*! Function for receiving Client Notifications from the controller.
		 \param name Event name.
		 \param xml Xml of Event.
		 */
		private void OnControllerNotification(string name, string xml)
		{
			if (name == "OnPhysicalDeviceAdded")
			{
				// While the cache is empty, a notification triggers a full load instead, and each
				// device it loads is announced.
				if (m_table.Count == 0)
				{
					foreach (DiscoveredDevice device in GetDiscoveredDevices())
					{
						C4System.FireDiscoveredDeviceAdded(device);
					}
				}
				else
				{
					// Once the cache holds devices, only the notified device is parsed, and the
					// event fires only when AddDevice accepted it as new.
					XmlDocument doc = XmlConvert.CreateDocument(xml);
					if (doc != null)
					{
						DiscoveredDevice device = new DiscoveredDevice();
						device.FromXmlAttributes(doc.FirstChild);
						if (AddDevice(device))
						{
							C4System.FireDiscoveredDeviceAdded(device);
						}
					}
				}
			}
			else if (name == "OnPhysicalDeviceRemoved")
			{
				// Removals are ignored while nothing is cached. The removed event fires for any
				// non-empty uuid even if it was not in the table, since Remove on a missing key
				// does nothing.
				if (m_table.Count > 0)
				{
					XmlDocument doc = XmlConvert.CreateDocument(xml);
					if (doc != null)
					{
						string uuid = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='uuid']"));
						if (uuid != null && uuid.Length > 0)
						{
							m_table.Remove(uuid);
							C4System.FireDiscoveredDeviceRemoved(uuid);
						}
					}
				}
			}
		}
	}
}
