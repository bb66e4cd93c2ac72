
namespace ipod
{
    /// <summary>
    /// Holds the text and associated ID for an individual item in
    /// the current list.
    /// </summary>
    public class IPortListItem
    {
        public string ListText;
        public string ID;

        /// <summary>
        /// The toString() override function that the UI framework
        /// needs to be able to display the item correctly.
        /// </summary>
        public override string ToString()
        {
            // List and drop-down controls show an item through ToString, so ListText is the
            // visible text while ID travels unseen.
            return ListText;
        }

        /// <summary>
        /// Creates an instance of a item we can put in the list.
        /// </summary>
        public IPortListItem(string InitText, string InitID)
        {
            ListText = InitText;
            ID = InitID;
        }
    }
	
    // Helper class for named entries with an ID, e.g. in dropdown menus
    public class MyList
    {
        private string m_Name;
        private string m_ID;

        /// <summary>
        /// Name and ID are fixed here; only ID is readable afterwards.
        /// </summary>
        public MyList(string Name, string ID)
        {
            m_Name = Name;
            m_ID = ID;
        }

        public override string ToString()
        {
            // Drop-down menus display this name through ToString.
            return m_Name;
        }

        public string ID
        {
            get
            {
                return m_ID;
            }
        }
    }
}
