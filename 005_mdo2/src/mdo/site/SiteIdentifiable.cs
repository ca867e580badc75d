/*
 * Identifies an item by a site id paired with an id. Both must be non-null at construction, and
 * both take part in equality, hashing and text output.
 */
using System;
using veldania.med;
using veldania.med.garrolor;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dao;

namespace veldania.med.mdo.site
{
    public class SiteIdentifiable : Identifiable, ISiteIdentifiable
    {

        protected string _siteId;

        /// <summary>
        /// Private, so callers must go through the two-argument constructor.
        /// </summary>
        private SiteIdentifiable() { }

        public SiteIdentifiable(string siteId, string anId) : this()
        {
            if (siteId == null)
            {
                // The site id is checked and stored before the id is checked; a throw on either
                // one means no object is returned.
                throw new System.ArgumentException("siteId cannot be null");
            }
            _siteId = siteId;
            if(anId == null)
            {
                throw new System.ArgumentException("ID cannot be null");
            }
            id = anId;
        }

        public override bool Equals(object other)
        {
            if (!(other is ISiteIdentifiable))
            {
                return false;
            }

            ISiteIdentifiable asAbstractSiteDataItem = (ISiteIdentifiable)other;

            // Matches any ISiteIdentifiable implementation whose site id and id both compare
            // equal.
            return
            (BeanUtil.equalsNullSafe(_siteId, asAbstractSiteDataItem.SiteId) &&
                BeanUtil.equalsNullSafe(id, asAbstractSiteDataItem.Id)
                );
        }

        public virtual string SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                _siteId = value;
            }
        }

        public override int GetHashCode()
        {
            // Sums the two hashes, consistent with Equals comparing both; overflow wraps in the
            // default unchecked context.
            return _siteId.GetHashCode()
                + id.GetHashCode();
        }
        
        public override string ToString()
        {
            // For site id 500 and id 7, this gives [siteId:"500",id:"7"].
            return "[siteId:\"" + _siteId + "\"" + ",id:\"" + id + "\"]";
        }

    }

}
