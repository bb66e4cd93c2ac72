/*
 * Typed indexer that reads an entry of the underlying item list under a lock on the list and casts
 * it to Site.
 */
using Quasario.Client;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for SiteList.
	/// </summary>
	public class SiteList : SystemItemList
	{
		#region Public Routines

		public Site this[int index]
		{
			get
			{
				Site site;
				lock (this)
				{
					site = (Site)List[index];
				}
				return site;
			}
		}

		#endregion
	}
}
