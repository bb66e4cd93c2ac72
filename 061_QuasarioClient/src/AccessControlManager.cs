using System;
using System.Xml;
using System.Collections;

namespace Quasario.Client
{
	/// <remarks>
	/// This class provides an API for performing add, modify, and remove
	/// operations on users, groups, permissions, and rooms in a Composer
	/// project.
	/// </remarks>
	public class AccessControlManager
	{
		/// <summary>
		/// Adds a new group with the given name to a Composer project.
		/// </summary>
		/// <param name="grp">The group being added.</param>
		/// <remarks>
		/// Call this function to add a group to a Composer project.
		/// </remarks>
		public static void AddGroup( Group grp )
		{
			// Sends only the name; the controller assigns the id, which is read back from the
			// reply.
			string xmlret = C4System.Instance.Controller.AddGroup( grp.Name );
			XmlDocument doc = XmlConvert.CreateDocument( xmlret );
			// If the reply cannot be parsed, grp.Id is left as it was, not set to 0.
			if ( doc != null )
			{
				try
				{
					// A missing group_id element, non-numeric text or a value outside the uint
					// range all end in the catch, so an Id of 0 marks a failed add.
					grp.Id = UInt32.Parse( doc.SelectSingleNode( "group_id" ).InnerText );
				}
				catch ( Exception )
				{
					grp.Id = 0;
				}
			}
		}

		/// <summary>
		/// Removes the given group from a Composer project.
		/// </summary>
		/// <param name="grp">The group to be removed.</param>
		/// <remarks>
		/// Call this function to remove a group from a Composer project.
		/// </remarks>
		public static void RemGroup( Group grp )
		{
			C4System.Instance.Controller.RemGroup( grp.Id );
		}

		/// <summary>
		/// Modifies a group's name in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <remarks>
		/// Call this function to modify a group's name in a Composer project.
		/// </remarks>
		public static void ModGroup( Group grp )
		{
			C4System.Instance.Controller.ModGroup( grp.Id, grp.Name );
		}

		/// <summary>
		/// Adds a room to a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <param name="room">The room being added.</param>
		/// <remarks>
		/// Call this function to add a room to a group in a Composer project.
		/// </remarks>
		public static void AddRoomToGroup( Group grp, Room room )
		{
			C4System.Instance.Controller.AddRoomToGroup( grp.Id, (uint)room.ID );
		}

		/// <summary>
		/// Adds an administrator to a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <param name="admin">The administrator being added.</param>
		/// <remarks>
		/// Call this function to add an administrator to a group in a Composer project.
		/// </remarks>
		public static void AddAdminToGroup( Group grp, Group admin )
		{
			// Administrators are groups, not users, so the admin is given by a group id.
			C4System.Instance.Controller.AddAdminToGroup( grp.Id, admin.Id );
		}

		/// <summary>
		/// Removes a room from a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <param name="room">The room being removed.</param>
		/// <remarks>
		/// Call this function to remove a room from a group in a Composer project.
		/// </remarks>
		public static void RemRoomRoGroup( Group grp, Room room )
		{
			C4System.Instance.Controller.RemRoomFromGroup( grp.Id, (uint)room.ID );
		}

		/// <summary>
		/// Clears all rooms from a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <remarks>
		/// Call this function to clear all rooms from a group in a Composer project.
		/// </remarks>
		public static void ClearRoomsFromGroup( Group grp )
		{
			C4System.Instance.Controller.ClearRoomsFromGroup( grp.Id );
		}

		/// <summary>
		/// Clears all administrators from a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <remarks>
		/// Call this function to clear all administrators from a group in a Composer project.
		/// </remarks>
		public static void ClearAdminsFromGroup( Group grp )
		{
			C4System.Instance.Controller.ClearAdminsFromGroup( grp.Id );
		}

		/// <summary>
		/// Modifies an access control list permission on a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <param name="perm">The ACL being modified.</param>
		/// <remarks>
		/// Call this function to modify an access control list permission on a group in a Composer project.
		/// </remarks>
		public static void ModPermOnGroup( Group grp, Permission perm )
		{
			C4System.Instance.Controller.ModPermOnGroup( grp.Id, perm.Name, perm.Category, perm.Read, perm.Write, perm.Execute );
		}

		/// <summary>
		/// Adds an access control list permission to a group in a Composer project.
		/// </summary>
		/// <param name="grp">The group being modified.</param>
		/// <param name="perm">The ACL being added.</param>
		/// <remarks>
		/// Call this function to add an access control list permission to a group in a Composer project.
		/// </remarks>
		public static void AddPermToGroup( Group grp, Permission perm )
		{
			C4System.Instance.Controller.AddPermToGroup( grp.Id, perm.Name, perm.Category, perm.Read, perm.Write, perm.Execute );
		}

		/// <summary>
		/// Add a <see cref="Quasario.Client.User">Quasario.Client.User</see> to the project
		/// </summary>
		/// <param name="usr">The user being added</param>
		/// <remarks>
		/// Call this function to add a user to a Composer project.
		/// </remarks>
		public static void AddUser( User usr )
		{
			// Every field, including the password, is sent as it is on the User object.
			string xmlret = C4System.Instance.Controller.AddUser( usr.Login, usr.Email, usr.Fullname, usr.Password, usr.Phone, usr.Superuser );
			XmlDocument doc = XmlConvert.CreateDocument( xmlret );
			if ( doc != null )
			{
				// A reply with an error element means the controller refused the add.
				XmlNode errorNode = doc.SelectSingleNode( "error" );
				if ( errorNode != null )
				{
					usr.Id = 0;
					return;
				}
				try
				{
					// A missing user_id element, bad digits or overflow all fall to the catch
					// below.
					usr.Id = UInt32.Parse( doc.SelectSingleNode( "user_id" ).InnerText );
				}
				catch ( Exception )
				{
					usr.Id = 0;
				}
			}
			else
			{
				// An unparseable reply also gives 0. Any earlier Id is overwritten, so 0 is the
				// only failure signal to callers.
				usr.Id = 0;
			}
		}

		/// <summary>
		/// Modifies a given user in the project
		/// </summary>
		/// <param name="usr">The user being modified</param>
		/// <remarks>
		/// Call this function to modify a user in a Composer project.
		/// </remarks>
		public static void ModUser( User usr )
		{
			// All fields are sent, so the User must be fully filled in first. Unset fields are
			// sent as they are.
			C4System.Instance.Controller.ModUser( usr.Id, usr.Login, usr.Email, usr.Fullname, usr.Password, usr.Phone, usr.Superuser );
		}

		/// <summary>
		/// Remove the given user from the project
		/// </summary>
		/// <param name="usr">The user being removed</param>
		/// <remarks>
		/// Call this function to remove a user from a Composer project.
		/// </remarks>
		public static void RemUser( User usr )
		{
			// The user is named by id, login and password together, not by id alone.
			C4System.Instance.Controller.RemUser( usr.Id, usr.Login, usr.Password );
		}

		/// <summary>
		/// Add the given group to a given user
		/// </summary>
		/// <param name="usr">The user being modified</param>
		/// <param name="grp">The group being added</param>
		/// <remarks>
		/// Call this function to add a group to a user in a Composer project.
		/// </remarks>
		public static void AddGroupToUser( User usr, Group grp )
		{
			C4System.Instance.Controller.AddGroupToUser( usr.Id, grp.Id );
		}

		/// <summary>
		/// Remove the given group from a given user.
		/// </summary>
		/// <param name="usr">The user being modified</param>
		/// <param name="grp">The group being removed</param>
		/// <remarks>
		/// Call this function to remove a group from a user in a Composer project.
		/// </remarks>
		public static void RemGroupFromUser( User usr, Group grp )
		{
			C4System.Instance.Controller.RemGroupFromUser( usr.Id, grp.Id );
		}

		/// <summary>
		/// Clears the groups from a given user.
		/// </summary>
		/// <param name="usr">The user being modified</param>
		/// <remarks>
		/// Call this function to clear all groups from a user in a Composer project.
		/// </remarks>
		public static void ClearGroupsFromUser( User usr )
		{
			C4System.Instance.Controller.ClearGroupsFromUser( usr.Id );
		}

		/// <summary>
		/// Gets the users from a given XML string returned from the driver
		/// </summary>
		/// <param name="xml">An ACL xml strucure.</param>
		/// <returns>A Hashtable of the users keyed by id, or null.</returns>
		/// <remarks>
		/// This function should not be used outside the driver as it has
		/// limited use. Call this function to read the users, with their
		/// group ids, from an ACL xml structure.
		/// </remarks>
		public static Hashtable GetUsers( string xml )
		{
			// Returns null when the XML cannot be parsed or has no acls element. Returns an empty
			// table when acls holds no user elements.
			XmlDocument doc = XmlConvert.CreateDocument( xml );

			if ( doc != null )
			{
				Hashtable tbl = new Hashtable();

				// The first acls element anywhere in the document is used. Any others are ignored.
				XmlNode node = doc.SelectSingleNode( "//acls" );

				if ( node == null )
				{
					return null;
				}

				// Get all the user nodes
				XmlNodeList nodelist = node.SelectNodes( "user" );

				foreach ( XmlNode n in nodelist )
				{
					User usr = new User();

					// Errors here are not caught. A missing child element throws
					// NullReferenceException, and bad or overflowing digits throw FormatException
					// or OverflowException.
					usr.Id = UInt32.Parse( n.SelectSingleNode( "id" ).InnerText );
					usr.Login = n.SelectSingleNode( "login" ).InnerText;
					usr.Fullname = n.SelectSingleNode( "fullname" ).InnerText;
					usr.Email = n.SelectSingleNode( "email" ).InnerText;
					usr.Phone = n.SelectSingleNode( "phone" ).InnerText;
					usr.Password = n.SelectSingleNode( "password" ).InnerText;
					// Only the exact lowercase text "true" counts. "True" or "1" read as false.
					usr.Superuser = n.SelectSingleNode( "superuser" ).InnerText.Equals( "true" ) ? true : false;

					XmlNodeList idlist = n.SelectNodes( "group" );

					foreach ( XmlNode id in idlist )
					{
						// Each group element contributes its inner id child.
						usr.group_ids_.Add( UInt32.Parse( id.SelectSingleNode( "id" ).InnerText ) );
					}

					// Keys are boxed uint, so tbl[5] with an int finds nothing; use tbl[(uint)5].
					// A duplicate user id throws ArgumentException.
					tbl.Add( usr.Id, usr );
				}
				return tbl;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the users with their groups from the current Composer project
		/// </summary>
		/// <returns>A Hashtable with the users in it</returns>
		/// <remarks>
		/// Call this function to retrieve the users, keyed by id, of the
		/// current Composer project.
		/// </remarks>
		public static Hashtable GetUsers()
		{
			return GetUsers( C4System.Instance.Controller.GetAclXml() );
		}

		/// <summary>
		/// Gets the groups from the current Composer project
		/// </summary>
		/// <returns>A Hashtable with the groups in it.</returns>
		/// <remarks>
		/// Call this function to retrieve the groups, keyed by id, with their
		/// rooms, administrators and permissions for the current Composer
		/// project.
		/// </remarks>
		public static Hashtable GetGroups()
		{
			// This repeats the parsing in GetUsers(string) against the same ACL reply, but reads
			// group elements instead.
			string xml = C4System.Instance.Controller.GetAclXml();

			XmlDocument doc = XmlConvert.CreateDocument( xml );

			if ( doc != null )
			{
				Hashtable tbl = new Hashtable();

				XmlNode acls = doc.SelectSingleNode( "//acls" );

				if ( acls == null )
				{
					return null;
				}

				// Get all the group nodes
				XmlNodeList nodelist = acls.SelectNodes( "group" );

				foreach ( XmlNode groups in nodelist )
				{
					Group grp = new Group();

					// Ids are stored as uint keys, and a repeated group id makes the Hashtable.Add
					// below throw ArgumentException.
					grp.Id = UInt32.Parse( groups.SelectSingleNode( "id" ).InnerText );
					grp.Name = groups.SelectSingleNode( "name" ).InnerText;
					// Grab all the room ids
					XmlNodeList roomlist = groups.SelectNodes( "room" );

					foreach ( XmlNode room_id in roomlist )
					{
						// Add the room id
						grp.room_ids_.Add( UInt32.Parse( room_id.SelectSingleNode( "id" ).InnerText ) );
					}

                    // Grab all the direct administrator ids
                    XmlNodeList adminlist = groups.SelectNodes("admin_gid");
                    // Each admin_gid element wraps its group id in an id child.
                    foreach (XmlNode admin_id in adminlist)
                    {
                        // Add the admin id
                        grp.admin_gids_.Add(UInt32.Parse(admin_id.SelectSingleNode("id").InnerText));
                    }
                    
                    // Grab all the permissions
					XmlNodeList permlist = groups.SelectNodes( "permission" );

					foreach ( XmlNode perm in permlist )
					{
						// The permission is stored under its name alone, not its category.
						Permission aPerm = new Permission();
						aPerm.Name = perm.SelectSingleNode( "name" ).InnerText;
						aPerm.Category = perm.SelectSingleNode( "category" ).InnerText;
						// As with Superuser, only the exact text "true" sets a flag.
						aPerm.Read = perm.SelectSingleNode( "read" ).InnerText.Equals( "true" ) ? true : false;
						aPerm.Write = perm.SelectSingleNode( "write" ).InnerText.Equals( "true" ) ? true : false;
						aPerm.Execute = perm.SelectSingleNode( "execute" ).InnerText.Equals( "true" ) ? true : false;

						// Add the permission
						grp.permissions_.Add( aPerm.Name, aPerm );
					}

					// Add the group
					tbl.Add( grp.Id, grp );
				}
				return tbl;
			}

			// Reached only when the reply cannot be parsed.
			return null;
		}
	}
}
