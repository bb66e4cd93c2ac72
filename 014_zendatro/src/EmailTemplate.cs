/*
 * Holds one email notification template's fields and moves it to and from a driver through an
 * Agent as XML. TemplateToXml builds the XML that SaveTemplate and SendEmail send, and on the way
 * EncodeVariables rewrites name-based variable references in the body, such as
 * ${room::device::variable} or ${owner::variable}, into id-based ${deviceId::variableId} form.
 * PopulateTemplate goes the other way: it resets every field, parses template XML such as
 * GetTemplate returns, and DecodeVariables turns id references back into names. PopulateTemplate
 * reads only the email part, so TemplateID and TemplateName stay at the 0 and "" that Reset gives
 * them.
 */
using System;
using System.Text;
using System.Xml;
using System.Security;

using Quasario.Common.Driver;
using Quasario.Client;

namespace zendatro
{
	public class EmailTemplate
	{
		#region Class Members

		// Email
		private int m_TempID;
		private string m_Name;
		private string m_To;
		private string m_Subject;
		private string m_Body;
		private bool m_EventName;
		private bool m_TimeStamp;

		private Agent m_agent = null;
		#endregion

		public EmailTemplate(Agent agent)
		{
			m_TempID = 0;
			m_Name = "";
			m_To = "";
			m_Subject = "";
			m_Body = "";
			m_EventName = true;
			m_TimeStamp = true;
			m_agent = agent;
		}

		#region Property Accessors
		// ID
		public int TemplateID
		{
			get{ return m_TempID; }
			set{ m_TempID = value; }
		}

		public string TemplateName
		{
			get{ return m_Name; }
			set{ m_Name = value; }
		}

		// Email
		public string To
		{
			get{ return m_To; }
			set{ m_To = value; }
		}

		public string Subject
		{
			get{ return m_Subject; }
			set{ m_Subject = value; }
		}

		public string Body
		{
			get{ return m_Body; }
			set{ m_Body = value; }
		}

		public bool EventName
		{
			get{ return m_EventName; }
			set{ m_EventName = value; }
		}

		public bool TimeStamp
		{
			get{ return m_TimeStamp; }
			set{ m_TimeStamp = value; }
		}

		#endregion

		public string TemplateToXml()
		{
			// Values are XML escaped before concatenation, so markup characters in a name,
			// recipient, subject or body are kept as text.
			string xmlrec="";
			xmlrec+="<template>";
			xmlrec+="<templateid>" + this.m_TempID + "</templateid>";
			xmlrec+="<name>" + SecurityElement.Escape(this.m_Name) + "</name>";
			xmlrec+="<email>";
			xmlrec+="<timestamp>" + (this.m_TimeStamp ? "1" : "0") + "</timestamp>";
			xmlrec+="<to>" + SecurityElement.Escape(this.m_To) + "</to>";
			xmlrec+="<subject>" + SecurityElement.Escape(this.m_Subject) + "</subject>";
			
			// The body is encoded before it is escaped, so a reference such as
			// ${Kitchen::Light::LEVEL} whose variable is found leaves as ${12::1001} (device 12,
			// variable 1001), and unmatched references pass through unchanged.
			xmlrec+="<body>" + SecurityElement.Escape(EncodeVariables(this.m_Body)) + "</body>";
			xmlrec+="</email>";
			xmlrec+="</template>";

			return xmlrec;
		}

		/// <summary>
		/// Scans for each "${" and the first "}" after it, splits the text between them on "::",
		/// and looks the parts up among the system items. A match is written as
		/// ${DeviceID::VariableID}; anything not found, or a split into other than two or three
		/// parts, is copied as it was. An unclosed "${" copies the rest of the string. Names are
		/// compared with ==, so matching is case sensitive and the first match wins.
		/// </summary>
		private string EncodeVariables( string src )
		{
			StringBuilder result = new StringBuilder();
			int index = 0;
			while ( index < src.Length )
			{
				int start = src.IndexOf( "${", index );
				if ( start == -1 )
				{
					result.Append( src.Substring( index ) );
					break;
				}

				result.Append( src.Substring( index, start - index ) );
				int end = src.IndexOf( "}", start + 2 );
				if ( end == -1 )
				{
					result.Append( src.Substring( start ) );
					break;
				}

				string varString = src.Substring( start + 2, end - start - 2 );
				// RemoveEmptyEntries drops empty parts, so "a::::b" gives two tokens and "${}"
				// gives none and is copied unchanged.
				string [] tokens = varString.Split( new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries );
				Variable found = null;
				if ( tokens.Length == 3 )
				{
					//look for variable on room::device::variable
					System.Collections.ICollection items = C4System.Instance.ItemManager.GetAllItems();
					Room foundRoom = null;
					foreach ( SystemItem item in items )
					{
						if ( item is Room && item.Name == tokens[0] )
						{
							foundRoom = item as Room;
							break;
						}
					}
					if ( foundRoom != null )
					{
						Device foundDevice = null;
						// A second pass over the same items finds a device whose Room is the very
						// room object found above, so a device name is only matched inside that
						// room.
						foreach ( SystemItem item in items )
						{
							Device test = item as Device;
							if ( test != null && test.Room == foundRoom )
							{
								if ( test.Name == tokens[1] )
								{
									foundDevice = test;
									break;
								}
							}
						}
						if ( foundDevice != null )
						{
							System.Collections.ArrayList variables = C4System.Instance.VariableManager.GetVariablesByDevice( foundDevice );
							foreach ( Variable cur in variables )
							{
								if ( cur.Name == tokens[2] )
								{
									found = cur;
									break;
								}
							}
						}
					}
				}
				else if ( tokens.Length == 2 )
				{
					//look for system variable name::name
					System.Collections.ICollection items = C4System.Instance.ItemManager.GetAllItems();
					SystemItem rootOwner = null;
					foreach ( SystemItem item in items )
					{
						// Two-part references name either a room or a system agent as the owner of
						// the variable.
						if ( (item is Room || item is SystemAgent) && item.Name == tokens[0] )
						{
							rootOwner = item;
							break;
						}
					}
					if ( rootOwner != null )
					{
						System.Collections.ArrayList variables = C4System.Instance.VariableManager.GetVariablesByDevice( rootOwner );
						foreach ( Variable cur in variables )
						{
							if ( cur.Name == tokens[1] )
							{
								found = cur;
								break;
							}
						}
					}
				}

				if ( found != null )
				{
					// The doubled braces in the format string emit literal braces, so DeviceID 12
					// and VariableID 1001 give "${12::1001}".
					result.Append( string.Format( "${{{0}::{1}}}", found.DeviceID, found.VariableID ) );
				}
				else
				{
					result.Append( src.Substring( start, end - start + 1 ) );
				}
				
				// Scanning resumes after the closing brace, so replaced text is never scanned
				// again.
				index = end + 1;
			}

			return result.ToString();
		}


		/// <summary>
		/// Reverses EncodeVariables: only references with exactly two integer parts are looked up,
		/// by item ID and then by VariableID among that item's variables. A device owner is written
		/// back as room::device::variable, any other owner as owner::variable, so ${12::1001} can
		/// return to ${Kitchen::Light::LEVEL}. Name-based references and unmatched ids are copied
		/// unchanged.
		/// </summary>
		private string DecodeVariables(string src)
		{
			StringBuilder result = new StringBuilder();
			int index = 0;
			while ( index < src.Length )
			{
				int start = src.IndexOf( "${", index );
				if ( start == -1 )
				{
					result.Append( src.Substring( index ) );
					break;
				}

				result.Append( src.Substring( index, start - index ) );
				int end = src.IndexOf( "}", start + 2 );
				if ( end == -1 )
				{
					result.Append( src.Substring( start ) );
					break;
				}

				string varString = src.Substring( start + 2, end - start - 2 );
				string [] tokens = varString.Split( new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries );
				SystemItem owner = null;
				Variable found = null;
				if ( tokens.Length == 2 )
				{
					int devId = 0, varId = 0;
					// Both parts must parse as integers; otherwise owner stays null and the
					// reference is copied as it was.
					if ( int.TryParse( tokens[0], out devId ) && int.TryParse( tokens[1], out varId ) )
					{
						owner = C4System.Instance.ItemManager.ItemFromID( devId );
					}
					if ( owner != null )
					{
						System.Collections.ArrayList variables = C4System.Instance.VariableManager.GetVariablesByDevice( owner );
						foreach ( Variable cur in variables )
						{
							if ( cur.VariableID == varId )
							{
								found = cur;
								break;
							}
						}
					}
				}
				if ( owner != null && found != null )
				{
					Device ownerDevice = owner as Device;
					if ( ownerDevice != null )
					{
						result.Append( string.Format( "${{{0}::{1}::{2}}}", ownerDevice.Room.Name, ownerDevice.Name, found.Name ) );
					}
					else
					{
						result.Append( string.Format( "${{{0}::{1}}}", owner.Name, found.Name ) );
					}
				}
				else
				{
					result.Append( src.Substring( start, end - start + 1 ) );
				}
				
				index = end + 1;
			}

			return result.ToString();
		}
	
		/// <summary>
		/// Sends MODIFY_TEMPLATE with the ID both as its own parameter and inside the XML;
		/// DataToDriver gives no response back here.
		/// </summary>
		public void SaveTemplate()
		{
			string xmlrec = this.TemplateToXml();
			DriverCommand setTemplate = new DriverCommand("MODIFY_TEMPLATE");
			setTemplate.AddStaticParameter("TEMPLATE_ID", "INT", this.m_TempID.ToString());
			setTemplate.AddStaticParameter("TEMPLATE_XML", "XML", xmlrec);
			this.m_agent.DataToDriver(setTemplate.Data);
		}


		/// <summary>
		/// Returns the driver's raw response for the ID without touching this object's fields;
		/// PopulateTemplate can load it.
		/// </summary>
		public string GetTemplate(int tempID)
		{
			DriverCommand getTemplateXml = new DriverCommand("GET_TEMPLATE");
			getTemplateXml.AddStaticParameter("TEMPLATE_ID", "INT", tempID.ToString());
			string xmlDoc = m_agent.DataToDriverEx(getTemplateXml.Data);
			return xmlDoc;
		}

		public void Reset()
		{
			m_TempID = 0;
			m_Name = "";
			m_To = "";
			m_Subject = "";
			m_Body = "";
			m_EventName = true;
			m_TimeStamp = true;
		}

		/// <summary>
		/// Reset runs first, so fields absent from the XML keep their defaults. Only the first
		/// email element anywhere in the document is read, and its to, subject, body and timestamp
		/// children must all be present, since InnerText is read from each without a null check.
		/// </summary>
		public void PopulateTemplate(string strTemplate)
		{
			Reset();

			XmlDocument xml = new XmlDocument();
			xml.LoadXml(strTemplate);
			if(strTemplate != null)
			{
				XmlNode parseNode = xml.SelectSingleNode("//email");
				if(parseNode != null)
				{
					m_To = parseNode.SelectSingleNode("to").InnerText;
					m_Subject = parseNode.SelectSingleNode("subject").InnerText;
					m_Body = DecodeVariables(parseNode.SelectSingleNode("body").InnerText);
					// CRLF is first folded to LF so the next step does not double it: "a\r\nb"
					// becomes "a\nb" and then "a" + Environment.NewLine + "b", and a bare "\n"
					// gets the same ending.
					m_Body = m_Body.Replace("\r\n", "\n");
					m_Body = m_Body.Replace("\n", Environment.NewLine);
					// Only the exact text "1" turns the timestamp on; "0", "true" or empty text
					// turn it off.
					m_TimeStamp = parseNode.SelectSingleNode("timestamp").InnerText.Equals( "1" ) ? true : false;
				}
			}

		}
		public bool ValidateTemplate()
		{
			bool retVal = true;
			return retVal;
		}

		/// <summary>
		/// Sends SEND_EMAIL with the XML of the current fields and returns whatever string the
		/// driver answers.
		/// </summary>
		public string SendEmail()
		{
			string returnVal = "";

			string xmlrec = this.TemplateToXml();
			DriverCommand sendEmail = new DriverCommand("SEND_EMAIL");
			sendEmail.AddStaticParameter("EMAIL_XML", "XML", xmlrec.ToString());
			returnVal = this.m_agent.DataToDriverEx(sendEmail.Data);
			return returnVal;
		}
	}
}
