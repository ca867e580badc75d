using System;
using System.Collections;
using System.Collections.Generic;
using Spring.Collections;
using veldania.med.mdo.person;
using log4net;

namespace veldania.med.mdo.dao
{
    /// <summary>
    /// A <see cref="ITreatingListAssembler"/> implemenation that, unless the user's
    /// site id is one of the configured <code>UserSiteIds</code>, removes every
    /// site visit data whose site id is listed in <code>SiteIdsToExclude</code>.
    /// </summary>
    public class ExcludeAllExceptUserTreatingListAssm : ITreatingListAssembler
    {
        /// <summary> User site ids for which no site visit data is removed.</summary>
        protected ISet userSiteIds;

        /// <summary> Site ids whose site visit data is removed.</summary>
        protected ISet siteIdsToExclude;

        public virtual IList UserSiteIds
        {
            set
            {
                // A null list throws here. Duplicate ids collapse into one entry, and each
                // assignment replaces the previous set rather than extending it.
                userSiteIds = new HybridSet(value.Count);

                foreach (object obj in value)
                {
                    userSiteIds.Add(obj);
                }
            }
        }

        public virtual IList SiteIdsToExclude
        {
            set
            {
                siteIdsToExclude = new HybridSet(value.Count);

                foreach (object obj in value)
                {
                    siteIdsToExclude.Add(obj);
                }
            }
        }

        /// <summary>
        /// Removes the site visit data whose site id is one of
        /// <code>SiteIdsToExclude</code>, unless the user's site id is one of
        /// <code>UserSiteIds</code>.
        /// </summary>
        /// <param name="siteData">The site data to search through.  Nothing is done
        /// if it is null or empty.
        /// </param>
        /// <param name="user">The user whose site id decides whether anything is
        /// removed.  Nothing is done if the user or the user's site is null.</param>
        /// <param name="pt">Not used.</param>
        public void AssembleRemoteData(IList<ISiteVisitData> siteData, IUser user, IPatient pt)
        {
            // Both UserSiteIds and SiteIdsToExclude must be set before this is called. An unset
            // set stays null, and the Contains calls below would throw.
            if (siteData == null || siteData.Count < 1 || user == null || user.Site == null ||
                user.Site.Id == null)
            {
                return;
            }

            // users of the configured sites keep all site visits.
            if (userSiteIds.Contains(user.Site.Id))
            {
                return;
            }

            int i = 0;
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // item into position i. For example, with excluded entries at 0 and 1, both are
            // removed while i stays 0.
            while (i < siteData.Count)
            {
                // Null entries and entries with a null site id are always kept.
                if (siteData[i] != null && siteData[i].SiteId != null && siteIdsToExclude.Contains(siteData[i].SiteId))
                {
                    siteData.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
