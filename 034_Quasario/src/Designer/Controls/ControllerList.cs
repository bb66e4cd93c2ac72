/*
 * Keeps named controller addresses in a dictionary keyed by name and stores them as
 * controllers.xml under FileManager.AppDataPath. Load builds a new list from every
 * Controllers/ControllerLocation element, and Save rewrites the whole file from the list's values,
 * so the two are used as a pair around an editing session.
 */
using System.Collections.Generic;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
	public class ControllerList : Dictionary<string, ControllerLocation>
	{
		/// <summary>
		/// Returns an empty list when the file does not exist. If two elements share a Name, the
		/// later one wins, because assigning through the indexer overwrites instead of throwing.
		/// </summary>
		public static ControllerList Load()
		{
			ControllerList list = new ControllerList();

			string strSavedControllersFile =System.IO.Path.Combine( FileManager.AppDataPath,"controllers.xml" );
			System.IO.FileInfo file = new System.IO.FileInfo(strSavedControllersFile);

			if(file.Exists)
			{
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				System.IO.FileStream fileStream = file.OpenRead();
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fileStream);
				// A null XmlResolver and DtdProcessing.Ignore stop the reader from fetching
				// external resources or processing a DTD while it loads the file.
				reader.XmlResolver = null;
				reader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                xmlDoc.Load(reader);

				fileStream.Close();
				
				System.Xml.XmlNodeList locations = xmlDoc.SelectNodes("/Controllers/ControllerLocation");
				foreach(System.Xml.XmlNode location in locations)
				{
					// SelectSingleNode returns null when a ControllerLocation has no Name or
					// Address child, so such an element makes InnerText throw and ends the load.
					string name = location.SelectSingleNode("Name").InnerText;
					string address = location.SelectSingleNode("Address").InnerText;
					list[name] = new ControllerLocation(name, address);
				}
			}

			return list;
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so entries removed from the list also
        /// disappear from disk. An empty list writes just an empty Controllers root element.
        /// </summary>
        public static void Save(ControllerList list)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument(); 

            System.Xml.XmlNode root = xmlDoc.CreateElement("Controllers");
            foreach(ControllerLocation location in list.Values)
            {
                System.Xml.XmlNode controller = xmlDoc.CreateElement("ControllerLocation");

                System.Xml.XmlNode name = xmlDoc.CreateElement("Name");				
                name.InnerText = location.Name;
                controller.AppendChild(name);

                System.Xml.XmlNode address = xmlDoc.CreateElement("Address");				
                address.InnerText = location.Address;					
                controller.AppendChild(address);

                root.AppendChild(controller);
            }
            xmlDoc.AppendChild(root);

            string strSavedControllersFile =System.IO.Path.Combine( FileManager.AppDataPath,"controllers.xml" );
            System.IO.FileInfo file = new System.IO.FileInfo(strSavedControllersFile);

            System.IO.FileStream stream = file.Open(System.IO.FileMode.Create, System.IO.FileAccess.Write);										
            xmlDoc.Save(stream);										
            stream.Close();
        }
    }

	public class ControllerLocation
	{
		string m_name;
		string m_address;

		public ControllerLocation()
		{
			m_name = "";
			m_address = "";
		}
		public ControllerLocation(string name, string address)
		{
			m_name = name;
			m_address = address;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public string Address
		{
			get
			{
				return m_address;
			}
			set
			{
				m_address = value;
			}
		}
	}
}
