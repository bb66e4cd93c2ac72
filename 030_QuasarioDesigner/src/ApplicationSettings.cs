/*
 * Keeps a table of named settings objects in memory and saves it to, or loads it from, an XML
 * file. The file path is the "Path" value of the AppSettings config section, joined to the
 * application data folder. The single shared instance works out the path and loads the file when
 * it is constructed. Each child of the settings element is rebuilt with XmlSerializer from its
 * "type" attribute. The "UserControllers" entry is merged into the Controls.ControllerList store
 * instead of being kept in the table. WindowState, ControllerList and ControllerLocation are plain
 * data types that can be serialized this way.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Configuration;
using System.Collections.Specialized;

using Quasario.Designer.Controls;

namespace Quasario.Designer
{
	public class ApplicationSettings
	{
		/// <summary>
		/// Created once, when the type is first used; the constructor loads the file at that point.
		/// </summary>
		public static readonly ApplicationSettings Instance = new ApplicationSettings();

		string		m_path;
		Hashtable	m_settingsTable;

		private ApplicationSettings()
		{
			NameValueCollection nvc = (NameValueCollection)ConfigurationManager.GetSection("AppSettings");
			// With no AppSettings section, m_path stays null, so loading and saving do nothing and
			// settings live only in memory.
			if(nvc != null)
				m_path = Path.Combine( Quasario.Client.FileManager.AppDataPath, nvc["Path"] );
			else
				m_path = null;

			m_settingsTable = new Hashtable();

			// The table has to exist before loading, because the load writes into it.
			ReLoadSettings();
		}

		/// <summary>
		/// Loading does not clear the table: names in the file overwrite their entries, and other
		/// entries keep their current values.
		/// </summary>
		public void ReLoadSettings()
		{
			if(m_path != null)
			{
				XmlTextReader reader = null;
				try
				{
					if(File.Exists(m_path))
					{
						reader = new XmlTextReader( m_path );
						// With a null resolver, no external DTDs or entities are fetched while the
						// file is parsed.
						reader.XmlResolver = null;
						XmlDocument document = new XmlDocument();
						document.Load(reader);

						XmlNode settings = document.SelectSingleNode( "./settings" );
						if(settings != null)
						{
							foreach(XmlNode node in settings.ChildNodes)
							{
								string name = node.Name;
								string type = node.Attributes["type"].Value;
								string settingXml = node.InnerXml;

								// InnerXml is the object's own root element that SaveSettings
								// nested inside the named element, so it is parsed as an element
								// fragment.
								XmlTextReader innerreader = new XmlTextReader( settingXml, XmlNodeType.Element, null );
								XmlSerializer xmlSerializer = new XmlSerializer( Type.GetType(type) );
								object obj = xmlSerializer.Deserialize(innerreader);

								// Only controller names missing from the stored list are added;
								// existing entries keep their address. Example: file has A and B,
								// store has B, so only A is added before saving.
								if ( name == "UserControllers" ) 
								{
									ControllerList userControllers = (ControllerList) obj;
									Controls.ControllerList controllerList = Controls.ControllerList.Load();
									foreach ( ControllerLocation controller in userControllers )
									{
										if ( !controllerList.ContainsKey ( controller.Name ) )
											controllerList[ controller.Name ] = new Controls.ControllerLocation( controller.Name, controller.Address );
									}
									Controls.ControllerList.Save( controllerList );
								}
								else
								{
									// If two elements share a name, the later one wins.
									m_settingsTable[name] = obj;
								}
							}
						}
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					if(reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns null for a name that has never been loaded or set.
		/// </summary>
		public object this[ string name ]
		{
			get{ return m_settingsTable[name]; }
			set{ m_settingsTable[name] = value; }
		}

		/// <summary>
		/// Replaces the whole file. Each key becomes an element name, so keys must be valid XML
		/// names.
		/// </summary>
		public void SaveSettings()
		{
			if(m_path != null)
			{
				XmlTextWriter writer = null;
				try
				{
					writer = new XmlTextWriter( m_path, Encoding.Default );
					writer.Formatting = Formatting.Indented;

					writer.WriteStartElement( "settings" );
					IDictionaryEnumerator enumerator = m_settingsTable.GetEnumerator();
					while(enumerator.MoveNext())
					{
						writer.WriteStartElement( enumerator.Key as string );
						// Writes the type name that ReLoadSettings later passes to Type.GetType.
						writer.WriteAttributeString( "type", enumerator.Value.GetType().ToString() );

						XmlSerializer xmlSerializer = new XmlSerializer( enumerator.Value.GetType() );
						xmlSerializer.Serialize( writer, enumerator.Value );

						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				catch(Exception)
				{
				}
				finally
				{
					if(writer != null)
						writer.Close();
				}
			}
		}
	}

	/// <summary>
	/// Holds a form's position, size, window state and navigation bar width. XmlSerializer needs
	/// the public parameterless constructor and the read/write properties.
	/// </summary>
	public class WindowState
	{
		private Point m_location = new Point( 0, 0 );
		private Size m_size = new Size( 0, 0 );
		private FormWindowState m_state = FormWindowState.Normal;
		private int m_navBarWidth = 0;

		public WindowState()
		{
		}

		public Point Location
		{
			get{ return m_location; }
			set{ m_location = value; }
		}

		public Size Size
		{
			get{ return m_size; }
			set{ m_size = value; }
		}

		public FormWindowState FormWindowState
		{
			get{ return m_state; }
			set{ m_state = value; }
		}

		public int NavigationBarWidth
		{
			get{ return m_navBarWidth; }
			set{ m_navBarWidth = value; }
		}
	}

    /// <summary>
    /// Typed collection used as the deserialized "UserControllers" value; only its indexer getter
    /// takes a lock.
    /// </summary>
    public class ControllerList : System.Collections.CollectionBase
    {
        public void Add(ControllerLocation item)
        {
            this.List.Add(item);
        }

        public void Remove(ControllerLocation item)
        {
            this.List.Remove(item);
        }

        public ControllerLocation this[int index]
        {
            get
            {
                lock ( this )
                {
                    return (ControllerLocation)List[index];
                }
            }
        }
    }

    /// <summary>
    /// Name and address pair that is copied into a Controls.ControllerLocation when loaded.
    /// </summary>
    public class ControllerLocation
    {
        string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        string m_address;

        public string Address
        {
            get { return m_address; }
            set { m_address = value; }
        }
    }

}
