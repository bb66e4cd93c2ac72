/*
 * Plain data types for the client: a group holding room ids, admin group ids and a table of
 * permissions, snapshots of processes and system load kept in public fields, and a four-part
 * version number that is parsed once and can be ordered. A group grants access to a permission key
 * only when its table holds an entry for that key with Read set. A version is parsed in its
 * constructor and compared part by part.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;

using log4net;

namespace Quasario.Client
{
    /// <summary>
    /// Summary description for Group.
    /// </summary>
    public class Group
    {
        private uint id_;
        private string name_;
        public ArrayList room_ids_;
        public ArrayList admin_gids_;
        /// <summary>
        /// Keyed by permission name; canAccess casts each looked-up value to Permission.
        /// </summary>
        public Hashtable permissions_;

        public uint Id
        {
            get { return this.id_;}
            set { this.id_ = value; }
        }
        public string Name
        {
            get { return this.name_; }
            set { this.name_ = value; }
        }

        public Group()
        {
            this.room_ids_    = new ArrayList();
            this.admin_gids_ = new ArrayList();
            permissions_ = new Hashtable();
        }
        /// <summary>
        /// Returns null when Name was never set.
        /// </summary>
        public override string ToString() 
        {
            return name_;
        }
        public bool canAccess(string perm)
        {
            // The Hashtable indexer yields null for a missing key, so an unknown permission denies
            // access rather than throwing.
            Permission p = (Permission)permissions_[perm];
            if (p != null && p.Read == true)
                return true;
            else
                return false;
        }

    }

    public class ProcessInfo
    {
        public string PID;
        public string Name;
        public string CPU;
        public string Memory;

    }

    public class PerformanceInfo
    {
        public PerformanceInfo()
        {
        }
        public int MemoryTotal;
        public int MemoryFree;
        public int CPULoad;
        /// <summary>
        /// Created per instance, so every snapshot starts with its own empty process table.
        /// </summary>
        public Hashtable Processes = new Hashtable();
    }

    public class SysmanVersion : IComparable
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private int m_major;
        private int m_minor;
        private int m_revision;
        private int m_build;
        private string m_version = "";

        /// <summary>
        /// Leaves all four parts at zero and Version empty, bypassing parsing.
        /// </summary>
        internal SysmanVersion()
        {
        }

        public SysmanVersion(string version)
        {
            m_version = version;
            ParseVersion(m_version);
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj is SysmanVersion)
            {
                SysmanVersion other = (SysmanVersion)obj;

                int compare = Major.CompareTo(other.Major);
                if (compare == 0)
                {
                    compare = Minor.CompareTo(other.Minor);
                    if (compare == 0)
                    {
                        compare = Revision.CompareTo(other.Revision);
                        if (compare == 0)
                        {
                            compare = Build.CompareTo(other.Build);
                        }
                    }
                }
                return compare;
            }
            else
            {
                throw new ArgumentException("object is not a SysmanVersion");
            }
        }

        #endregion

        public string Version { get { return m_version; } }
        public int Major { get { return m_major; } }
        public int Minor { get { return m_minor; } }
        public int Revision { get { return m_revision; } }
        public int Build { get { return m_build; } }

        private void ParseVersion(string version)
        {
            // Exactly four dot-separated parts are required; "1.2.3" gives three and is rejected
            // below.
            string[] parts = version.Split('.');

            if (parts.Length == 4)
            {
                try
                {
                    // An empty, non-numeric or out-of-range part makes Convert.ToInt32 throw; that
                    // error is kept as the inner exception.
                    m_major = Convert.ToInt32(parts[0]);
                    m_minor = Convert.ToInt32(parts[1]);
                    m_revision = Convert.ToInt32(parts[2]);
                    m_build = Convert.ToInt32(parts[3]);
                }
                catch (Exception e)
                {
                    throw new ArgumentException("version is not in the correct format of 'major.minor.revision.build'", e);
                }
            }
            else
            {
                throw new ArgumentException("version is not in the correct format of 'major.minor.revision.build'");
            }
        }
    }
}
