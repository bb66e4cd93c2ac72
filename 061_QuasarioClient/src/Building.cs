/*
 * Building in the location tree whose children form a FloorList; Site returns the parent only if
 * it is a Site.
 */
namespace Quasario.Client
{
    public class Building : LocationItem
    {
		internal Building()
		{
			m_children = new FloorList();
		}


        public Site Site
        {
            get { return this.Parent as Site; }
        }

        public FloorList Floors
        {
            get { return m_children as FloorList; }
        }
    }
}
