/*
 * Groups sites under a region id and name: addSite appends to an internal list, and Sites returns
 * a new array copied from it.
 */
using System;
using System.Collections;

namespace veldania.med.mdo.site
{
    /// <summary>
    /// A region: a named group of sites.
    /// </summary>
    [Serializable]
    public class Region : AbstractNamedIdentifiable, IRegion
    {
        protected IList sites = new ArrayList();

        public Region(string id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public virtual void addSite(ISite site)
        {
            sites.Add(site);
        }

        public virtual ISite[] Sites
        {
            get
            {
                // A new array each call, so callers who edit it leave the region's list unchanged.
                ISite[] result = new ISite[sites.Count];
                sites.CopyTo(result, 0);
                return result;
            }
        }
    }
}
