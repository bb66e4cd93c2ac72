/*
 * Driver registers one RS-232 connection, an online conditional and five device events, then
 * exchanges messages with the device through ProxyProtocolBase. Requests are built as
 * DriverCommand objects whose Data is handed to DataToDriver. Replies arrive as XML strings in
 * OnDataFromDriver, which checks for each known element and raises OnPropertyChanged for every one
 * it finds. Shuffle, repeat, busy and port name are also kept in fields, so the getters return the
 * values from the last reply that carried them.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace ipod
{
	public class Driver : ProxyProtocolBase
	{
		/// <summary>
		/// Set only by OnDataFromDriver from a busy element; there is no public setter.
		/// </summary>
		private bool busy;
		private int shuffle_mode;
		private int repeat_mode;
		/// <summary>
		/// Stays empty until a reply containing an iportname element has been handled.
		/// </summary>
		private string iportName;
		public Driver() : base("100088", "ipod")
		{
			this.shuffle_mode = 0;
			this.repeat_mode = 0;
			this.iportName = "";
			this.busy = false;

			Connections.Add(new DriverConnection(1,"Serial 232", 1, true, "RS_232"));
			Conditionals.Add(new DriverConditional(0, Conditional.ONLINE.ToString(), "NAME is Online"));
			Events.Add(new DriverEvent(0, "Docked", "When NAME is docked"));
			Events.Add(new DriverEvent(1, "Undocked", "When NAME is undocked"));
			Events.Add(new DriverEvent(2, "Play,", "When NAME starts playing"));
			Events.Add(new DriverEvent(3, "Stop,", "When NAME is stopped"));
			Events.Add(new DriverEvent(4, "Pause", "When NAME is paused"));
		}

		public void GetProperties()
		{
			DriverCommand command = new DriverCommand("GET_PROPERTIES");
			DataToDriver(command.Data);
		}


		#region Control Initialization 
		/// <summary>
		/// Each read builds a new control bound to this driver, so two reads give two separate
		/// instances.
		/// </summary>
		public override System.Windows.Forms.Control ControlControl
		{
			get
			{
				return new ipod.ControlControl(this);
			}
		}

		public override System.Windows.Forms.Control CommandsControl
		{
			get
			{
				return new CommandsControl(this);
			}
		}

		public override System.Windows.Forms.Control EventsControl
		{
			get 
			{
				return new EventsControl(this);
			}
		}

		public override System.Windows.Forms.Control ConditionalsControl
		{
			// The same ConditionalsControl class serves conditionals and loops; the CodeItemType
			// argument tells them apart.
			get { return new ConditionalsControl(this, CodeItemType.Conditional); }
		}

		public override System.Windows.Forms.Control LoopsControl
		{
			get { return new ConditionalsControl(this, CodeItemType.Loop); }
		}

	
		
		#endregion
 
		#region Events to Driver 	-- Things to send the driver
		/// <summary>
		/// Three requests are sent in order; the cached fields change only when the replies are
		/// handled by OnDataFromDriver.
		/// </summary>
		public void LoadState()
		{
			DriverCommand command = new DriverCommand("GET_SHUFFLE");
			DataToDriver(command.Data);

			command = new DriverCommand("GET_REPEAT");
			DataToDriver(command.Data);

			command = new DriverCommand("GET_IPORT_NAME");
			DataToDriver(command.Data);
		}
		#endregion



		#region Properties
		public int ShuffleMode
		{
			get { return this.shuffle_mode; }
			set 
			{ 
				// The comparison is made before assigning so the event fires only on a real
				// change: a reply of 1 when the mode is already 1 raises nothing.
				bool changed = (value != this.shuffle_mode);
				this.shuffle_mode = value;
				if (changed && OnPropertyChanged != null)
					OnPropertyChanged(Property.shuffle_mode, this.shuffle_mode);
			}
		}
		public string iPortName
		{
			get { return this.iportName; }
		}
		public bool Busy
		{
			get { return this.busy; }
		}
		public int RepeatMode
		{
			get { return this.repeat_mode; }
			set 
			{ 
				bool changed = (value != this.repeat_mode);
				this.repeat_mode = value;
				if (changed && OnPropertyChanged != null)
					OnPropertyChanged(Property.repeat_mode, this.repeat_mode);
			}
		}
		#endregion
		#region Events 			-- Things we send FROM the driver
		/// <summary>
		/// Handlers receive a Property key and a value whose type depends on the key: int, bool,
		/// plain text or an XML fragment.
		/// </summary>
		public event EventHandlerProperty OnPropertyChanged;
		#endregion
		#region Data From Driver -- Responses from commands


		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// LoadXml throws on malformed input and nothing here catches it, so the exception
			// reaches the caller.
			doc.LoadXml(xml);
			
			// The "//" path finds the first matching element at any depth, and one message may
			// carry several elements, each handled below.
			XmlNode node = doc.SelectSingleNode("//show_menutext");
			if (node != null)
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.show_menutext, node.InnerXml);
			}

			node = doc.SelectSingleNode("//shufflemode");
			if (node != null) 
			{
				// int.Parse throws on non-numeric text; the setter raises the event only if the
				// value changed.
				this.ShuffleMode = int.Parse(node.InnerXml);
			}

			node = doc.SelectSingleNode("//repeatmode");
			if (node != null) 
			{
				this.RepeatMode = int.Parse(node.InnerXml);
			}

			node = doc.SelectSingleNode("//busy");
			if (node != null) 
			{
				string val = node.InnerXml;
				// Only the exact strings "TRUE" and "true" count as busy; "True" or any other text
				// sets false. The event fires before the field is written, so a handler reading
				// Busy still sees the old value.
				if (val == "TRUE" || val == "true")
				{
					if (OnPropertyChanged != null)
						OnPropertyChanged(Property.busy, true);
					this.busy = true;
				}
				else
				{
					if (OnPropertyChanged != null)
						OnPropertyChanged(Property.busy, false);
					this.busy = false;
				}
			}

			node = doc.SelectSingleNode("//iportname");
			if (node != null) 
			{
				// Unlike shuffle and repeat, the event fires on every reply, even when the name is
				// unchanged.
				this.iportName = node.InnerXml;
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.iport_name, this.iportName);
			}

			node = doc.SelectSingleNode("//albumname");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.playing_song_album_name, node.InnerXml);
			}

			node = doc.SelectSingleNode("//titlename");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.playing_song_title_name, node.InnerXml);
			}

			node = doc.SelectSingleNode("//artistname");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.playing_song_artist_name, node.InnerXml);
			}
			// list, time and progress pass OuterXml, keeping the element's own tag and attributes,
			// while the other elements pass only their inner content.
			node = doc.SelectSingleNode("//list");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.ListItems, node.OuterXml);
			}

			node = doc.SelectSingleNode("//playstatus");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.play_status, node.InnerXml);
			}

			node = doc.SelectSingleNode("//time");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.Time, node.OuterXml);
			}

			node = doc.SelectSingleNode("//progress");
			if (node != null) 
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(Property.Progress, node.OuterXml);
			}

			node = doc.SelectSingleNode("//page");
			if (node != null) 
			{
				if (OnPropertyChanged!= null)
					OnPropertyChanged(Property.Page, node.InnerXml);
			}
		}


		#endregion
	}

}
