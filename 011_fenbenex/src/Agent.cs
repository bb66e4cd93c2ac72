/*
 * Acts as the designer-side agent for a media-scene driver, sending scene commands through the
 * base class's DataToDriverEx and parsing SceneStatus XML handed to OnDataFromDriver. Controls
 * built by CreateControl receive this agent and call its internal Fire methods, each of which
 * raises the matching event only when a handler is attached. Each status message overwrites the
 * current-scene volume fields, records that scene's activation in a hashtable, and then raises
 * OnUpdateDisplay so views can re-read the properties. BuildList fills a ListView from the
 * scene-list reply and can select and announce the first entry.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;
using System.Collections;
using fenbenex;

namespace fenbenex
{
	/// <summary>
	/// Summary description for Agent.
	/// </summary>
	public class Agent : Quasario.Common.Driver.AgentBase
	{
		public enum EventOffsetIDs
			{
			CHANGE = 0,
			ACTIVATE = 1000,
			DEACTIVATE = 2000,
		}

		private const bool c_DiscreteDefaultValue = false;
		private const int c_SceneDefaultVolume = 0;

		public event NavSelectionChangedHandler SelectedItemChanged;
		public event NavListEmptyHandler ListEmpty;
		public event NavlistItemsChanged ItemsChanged;
		public event NavGetScene GetScene;
		public event NavActivateScene ActivateScene;
		public event NavDeactivateScene DeactivateScene;
		public event NavModifyScene ModifyScene;
		public event ViewSceneSaveHandler SaveSceneNow;
		public event OnFistDefaultSelection OnFirstNavSelectionChanged;
		public event UpdateDisplay OnUpdateDisplay;		
		
		/// <summary>
		/// Set by BuildList only when it auto-selects the first entry; a later build without
		/// selection leaves the previous values in place.
		/// </summary>
		public int m_CurrSceneIDFirstSelect;
		public string m_CurrSceneNameFirstSelect;
		
		/// <summary>
		/// Maps boxed int scene IDs to boxed bool activation flags; entries are added or
		/// overwritten per status message and are not removed here.
		/// </summary>
		private Hashtable m_ActivatedFlags = new Hashtable();		
		private bool m_CurrentSceneIsDiscrete = false;
		private int m_CurrentSceneInitialVolume = 0;
		private int m_CurrentSceneCurrentVolume = 0;
		
		public Agent() : base("114","Media Scenes", "fenbenex")
		{
		} //end of routine New		

		/// <summary>
		/// XML without a SceneStatus element anywhere is ignored; malformed XML throws from
		/// LoadXml, and the null XmlResolver stops external resources from being fetched.
		/// </summary>
		public override void OnDataFromDriver( string xml )
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( xml );
			
			XmlNode statusNode = xmlDoc.SelectSingleNode( "//SceneStatus" );
			if( statusNode != null )
			{
				int SceneID = 0;
				bool IsActivated = false;
				// Reset before parsing so a message missing a child element reports false or 0
				// rather than the previous scene's values.
				m_CurrentSceneIsDiscrete = false;
				m_CurrentSceneInitialVolume = 0;
				m_CurrentSceneCurrentVolume = 0;
				
				XmlNode sceneIDNode = statusNode.SelectSingleNode("SceneID");
				if (sceneIDNode != null)
				{
					// int.Parse throws on non-numeric text, and a message without SceneID records
					// its flag under scene 0.
					SceneID = int.Parse(sceneIDNode.InnerXml);
				}
				
				XmlNode isActivatedNode = statusNode.SelectSingleNode("IsActive");
				if (isActivatedNode != null)
				{
					// bool.Parse accepts "true" or "False" in any case but not "1".
					IsActivated = bool.Parse(isActivatedNode.InnerXml);
				}
				
				XmlNode isDiscreteNode = statusNode.SelectSingleNode("IsDiscreteVolume");
				if (isDiscreteNode != null)
				{
					m_CurrentSceneIsDiscrete = bool.Parse(isDiscreteNode.InnerXml);
				}
				
				XmlNode initialVolumeNode = statusNode.SelectSingleNode("InitialSceneVolume");
				if (initialVolumeNode != null)
				{
					m_CurrentSceneInitialVolume = int.Parse(initialVolumeNode.InnerXml);
				}
				
				XmlNode currentVolumeNode = statusNode.SelectSingleNode("CurrentSceneVolume");
				if (currentVolumeNode != null)
				{
					m_CurrentSceneCurrentVolume = int.Parse(currentVolumeNode.InnerXml);
				}
				
				// Example: a SceneStatus holding SceneID 5 and IsActive true stores 5 -> true,
				// with discrete false and both volumes 0 if those elements are absent.
				m_ActivatedFlags[SceneID] = IsActivated;
				
				// Raised after every field is written, so handlers reading the properties see the
				// complete new state.
				if (OnUpdateDisplay != null)
				{
					OnUpdateDisplay();
				}
			}
		}	
		
		/// <summary>
		/// Scenes never reported return false; boxed int keys compare by value, so the lookup
		/// matches keys stored by OnDataFromDriver.
		/// </summary>
		public bool SceneIsActivated(int CheckSceneID)
		{
			bool retVal = (bool) (m_ActivatedFlags.Contains(CheckSceneID) ? m_ActivatedFlags[CheckSceneID] : false);
			return (retVal);
		}
		
		public bool CurrentSceneIsDiscrete
		{
			get {return m_CurrentSceneIsDiscrete;}
		}
		
		public int CurrentSceneInitialVolume
		{
			get {return m_CurrentSceneInitialVolume;}
		}
		
		public int CurrentSceneCurrentVolume
		{
			get {return m_CurrentSceneCurrentVolume;}
		}
		
		/// <summary>
		/// Fires only when IsFirstTime is true, so handlers always receive true.
		/// </summary>
		public void FireOnFirstNavSelectionChanged( bool IsFirstTime )
		{
			if (IsFirstTime && OnFirstNavSelectionChanged != null)
				OnFirstNavSelectionChanged( IsFirstTime );
		}

		internal void FireEnableSave()
		{
			if (SaveSceneNow != null)
				SaveSceneNow();			 
		}
		
		internal void FireItemsChanged()
		{
			if(ItemsChanged != null)
				ItemsChanged();
		}

		internal void FireSelectedItemChanged(NavigationControl.NavListItem item)
		{
			if(this.SelectedItemChanged != null)
				this.SelectedItemChanged(item);
		}

		internal void FireListEmpty()
		{
			if(ListEmpty != null)
				ListEmpty();
		}

		/// <summary>
		/// Returns an empty string when no handler is attached or sceneid is 0 or negative;
		/// otherwise it sends a status request for the scene before asking the handler for its
		/// text.
		/// </summary>
		internal string FireGetScene(int sceneid)
		{
			string retval="";
			if(GetScene != null && sceneid > 0)
			{
				RequestSceneStatus(sceneid);
				retval = GetScene(sceneid);
			}
			return retval;
		}

		internal void FireModifyScene(int id, string xmlScene)
		{
			if(this.ModifyScene != null)
				ModifyScene(id, xmlScene);
		}

		internal void FireActivateScene(int id)
		{
			if(this.ActivateScene != null)
				ActivateScene(id);
		}

		internal void FireDeactivateScene(int id)
		{
			if(this.DeactivateScene != null)
				DeactivateScene(id);
		}

		public override string SmallImage
		{
			get
			{
				return "devices_sm\\c4.gif";
			}
		}

		public override string LargeImage
		{
			get
			{
				return "devices_sm\\c4.gif";
			}
		}

		/// <summary>
		/// Conditional and loop control types report false here even though CreateControl builds
		/// controls for them.
		/// </summary>
		public override bool HasControl(DriverControlType controlType)
		{		
			bool retVal = false;
				
			switch (controlType)
			{
				case DriverControlType.Commands:
					retVal = true;
					break;
				case DriverControlType.Events:
					retVal = true;
					break;
				case DriverControlType.Navigation:
					retVal = true;
					break;
				case DriverControlType.View:
					retVal = true;
					break;
				default:
					retVal = false;
					break;
			}
			return (retVal);
		}

		/// <summary>
		/// Each call builds a new control bound to this agent; the three conditional kinds share
		/// ConditionalsControl and differ only by CodeItemType, and unknown types yield null.
		/// </summary>
		public override System.Windows.Forms.Control CreateControl(DriverControlType controlType)
		{
			System.Windows.Forms.Control retVal = null;

			switch(controlType)
			{
			case DriverControlType.Navigation:
				retVal = new NavigationControl(this);
				break;
			case DriverControlType.View:
				retVal = new ViewControl(this);
				break;
			case DriverControlType.Commands:
				retVal = new CommandsControl(this);
				break;
			case DriverControlType.Events:
				retVal = new EventsControl(this);
				break;
			case DriverControlType.State_Conditional:
				retVal = new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Action);
				break;
			case DriverControlType.Event_Conditional:
				retVal = new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Condition);
				break;
			case DriverControlType.Loops:
				retVal = new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.WHILE_Condition);
				break;
			default:
				retVal = null;
				break;
			}
			return (retVal);
		}

		private string GetSceneList()
		{
			// Command ID 0 with no parameters; the driver's reply string is returned as is.
			Quasario.Common.Driver.DriverCommand dc = new Quasario.Common.Driver.DriverCommand(0, "GET_SCENE_LIST", "");
			string retVal = DataToDriverEx(dc.Data);
			return (retVal);
		}

		private void RequestSceneStatus(int SceneID)
		{
			Quasario.Common.Driver.DriverCommand dc = new Quasario.Common.Driver.DriverCommand(0, "GET_SCENE_STATUS", "");
			dc.AddStaticParameter("SCENE_ID", "INT", SceneID.ToString());
			// The return value of DataToDriverEx is discarded here.
			DataToDriverEx(dc.Data);
		}
		
		public void BuildList(ListView m_list, bool first)
		{
			bool selectFirst = first;

			Cursor.Current = Cursors.WaitCursor;
			// Cleared first, so an empty reply leaves the list empty.
			m_list.Items.Clear();

			string scenes = this.GetSceneList();
			if(scenes != "")
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(scenes);

				// The reply must contain a scenes element; iterating a null node throws.
				XmlNode scenesnode = xmlDoc.SelectSingleNode("//scenes");
				foreach(XmlNode node in scenesnode)
				{
					XmlNode namenode = node.SelectSingleNode("name");
					XmlNode idnode = node.SelectSingleNode("sceneid");
					
					// Child nodes lacking a name or sceneid are skipped.
					if (namenode != null && idnode != null)
					{
						// Convert.ToInt16 throws for IDs outside -32768..32767, such as 40000.
						NavigationControl.NavListItem item = new NavigationControl.NavListItem(namenode.InnerText, Convert.ToInt16(idnode.InnerText));
						ListViewItem tmp = new ListViewItem(item.Text);
						// The Tag carries the scene ID so selection handlers can map a row back to
						// its scene.
						tmp.Tag = item.SceneID;
						m_list.Items.Add(tmp);
					
						// selectFirst is cleared after the first valid entry, which is Items[0]
						// because the list was cleared, so selection and the event happen once per
						// build.
						if(selectFirst)
						{
							m_list.Items[0].Selected = true;
							m_CurrSceneIDFirstSelect = item.SceneID;
							m_CurrSceneNameFirstSelect = item.Text;
							FireSelectedItemChanged(item);
							selectFirst = false;
						}
					}
				}
			}
			Cursor.Current = Cursors.Default;
		} //end of routine BuildList
		
		public void BuildList(ListView m_list)
		{
			this.BuildList(m_list, false);
		}
		
		/// <summary>
		/// Each read sends a fresh GET_SCENE_LIST command to the driver.
		/// </summary>
		public string SceneListString
		{
			get {return GetSceneList();}
		}
		
	} //end of class Agent

} //end of namespace fenbenex
