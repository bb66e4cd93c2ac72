/*
 * Pairs a name with an ID, both set only in the constructor and never changed.
 */
namespace torbedex {
    public class MyList {
        
        private string m_Name;
        
        private string m_ID;
        
        public MyList(string Name, string ID) {
            this.m_Name = Name;
            this.m_ID = ID;
        }
        
        /// <summary>
        /// Returns the name rather than the ID, so text display shows the name; a null name gives
        /// null.
        /// </summary>
        public override string ToString() {
            return this.m_Name;
        }
        
        public string ID {
            get {
                return this.m_ID;
            }
        }
    }
}
