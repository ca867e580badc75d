/*
 * Keeps a map from site ID to the ID an entity has at that site, and every read and write takes a
 * lock on the map itself. The first ID stored for a site wins: a later different ID is logged and
 * dropped, and the same ID again is ignored without logging. getSiteIds copies the pairs into a
 * new array.
 */
using System;
using System.Collections;
using log4net;
using ILogGetter=log4net.ILog;

namespace veldania.med.mdo.site
{
	
	public abstract class AbstractMultiSiteIdentifiable : IMultiSiteIdentifiable
	{
		protected IDictionary siteIdMap = new System.Collections.Hashtable();
		
		public virtual void  addSiteId(System.String siteId, System.String id)
		{
			if (siteId == null)
			{
				throw new System.ArgumentException("site ID cannot be null");
			}
			if (id == null)
			{
				throw new System.ArgumentException("ID cannot be null");
			}
			lock (siteIdMap)
			{
				if (siteIdMap.Contains(siteId))
				{
					// A different ID is logged at error level if that is enabled, else at warning,
					// and it never replaces the stored ID.
					if (!id.Equals(siteIdMap[siteId]))
					{
						//treat this as a warning, since the site ID for a PIMS is always the same
						ILogGetter clog = LogManager.GetLogger(GetType());
						System.String msg = System.String.Format("an ID already exists ({0}) for this site ({1}); ignored add for {2}", siteIdMap[siteId], siteId, id);
						if (clog.IsErrorEnabled)
						{
							clog.Error(msg);
						}
						else if (clog.IsWarnEnabled)
						{
							clog.Warn(msg);
						}
					}
				}
				else
				{
					siteIdMap.Add(siteId, id);
				}
			}
		}
		
		public virtual System.String getIdForSite(System.String siteId)
		{
			if (siteId == null)
			{
				return null;
			}
			lock (siteIdMap)
			{
				return (System.String) siteIdMap[siteId];
			}
		}
		
		public virtual ISiteIdentifiable[] getSiteIds()
		{
			// it might have been easier to use ISite here, but to KISS,
			// use what we have.
			lock (siteIdMap)
			{
				// The array is sized and filled under the same lock, so its length matches the
				// number of entries enumerated.
				ISiteIdentifiable[] idsArray = new ISiteIdentifiable[siteIdMap.Count];
				System.Collections.IDictionaryEnumerator e = siteIdMap.GetEnumerator();
				int i = 0;
				while (e.MoveNext())
				{
					idsArray[i++] = new SiteIdentifiable((System.String) e.Key, (System.String) e.Value);
				}
				return idsArray;
			}
		}
	}
}
