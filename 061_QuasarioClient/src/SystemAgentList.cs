/*
 * Typed list of SystemAgent objects built on CollectionBase; every add, remove, insert and indexed
 * read holds a lock on the list object itself.
 */
using log4net;
using System.Collections;

namespace Quasario.Client
{
    public class SystemAgentList : CollectionBase
    {
        internal SystemAgentList()
        {
        }

        internal void Add(SystemAgent instance)
        {
            lock (this)
            {
                // Agents can't have drivers so just add it.
                this.List.Add(instance);
            }
        }

        public void Remove(SystemAgent instance)
        {
            lock (this)
            {
                this.List.Remove(instance);
            }
        }

        /// <summary>
        /// The index must lie from 0 to Count; CollectionBase throws ArgumentOutOfRangeException
        /// otherwise.
        /// </summary>
        internal void Insert(SystemAgent instance, int index)
        {
            lock (this)
            {

                this.List.Insert(index, instance);
            }
        }

        public SystemAgent this[int index]
        {
            get
            {
                SystemAgent instance = null;

                lock (this)
                {
                    instance = (SystemAgent)this.List[index];
                }

                return instance;
            }
        }
    }

}
