/*
 * Holds a named permission in a category, with independent read, write and execute flags, all
 * settable after construction. The parameterless constructor leaves the name and category null and
 * all three flags false.
 */
using System;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for Permissions.
	/// </summary>
	public class Permission
	{
		#region Attribute routines

		public string Name
		{
			get { return name_; }
			set { name_ = value; }
		}

		public string Category
		{
			get { return category_; }
			set { category_ = value; }
		}

		public bool Read
		{
			get { return read_; }
			set { read_ = value; }
		}

		public bool Write
		{
			get { return write_; }
			set { write_ = value; }
		}

		public bool Execute
		{
			get { return execute_; }
			set { execute_ = value; }
		}

		#endregion Attribute routines

		#region Member attributes

		private string name_; //permission
		private string category_; //category
		private bool read_;
		private bool write_;
		private bool execute_;

		#endregion

		#region Constructors

		public Permission()
		{
		}

		public Permission(string name, string category, bool read, bool write, bool execute)
		{
			name_ = name;
			category_ = category;
			read_ = read;
			write_ = write;
			execute_ = execute;
		}

		#endregion Constructors
	}
}
