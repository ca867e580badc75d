using System;
using System.Collections;
using veldania.med;
using veldania.med.garrolor;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;

namespace veldania.med.mdo.site
{
    /// <summary>
    /// Concrete implementation of ISiteTable.
    /// </summary>
    /// <version>$Revision: 15865 $</version>
    [Serializable]
    public class SiteTable : ISiteTable
    {
        /// <summary>
        /// regionTbl maps region Id to region. siteTbl maps every site Id and every subsite Id,
        /// with subsite ids pointing to the parent site. sortedRegions stays null until setLists
        /// runs.
        /// </summary>
        protected IDictionary regionTbl;
        protected IDictionary siteTbl;
        protected IRegion[] sortedRegions;

        /// <summary>
        /// An empty table: Regions is null, not an empty array.
        /// </summary>
        public SiteTable()
        {
            regionTbl = CollectionUtils.EmptyDictionaryInstance;
            sortedRegions = null;
            siteTbl = CollectionUtils.EmptyDictionaryInstance;
        }

        public SiteTable(IList regionList) {
            regionTbl = CollectionUtils.EmptyDictionaryInstance;
            sortedRegions = null;
            siteTbl = CollectionUtils.EmptyDictionaryInstance;
            // A null list throws NullReferenceException inside setLists.
            setLists(regionList);
        }

        public virtual IRegion getRegion(string ID)
        {
            // After setLists the tables are Hashtables, so an unknown ID gives null and a null ID
            // throws ArgumentNullException.
            return (IRegion)regionTbl[ID];
        }

        public virtual IRegion[] Regions
        {
            get
            {
                return sortedRegions;
            }
        }

        public virtual ISite getSite(string ID)
        {
            return (ISite)siteTbl[ID];
        }

        public virtual string[] TestSiteIds
        {
            get
            {
                IList idList = new ArrayList();

                // Values holds a parent site once per subsite key, so a test site with two
                // subsites adds its Id three times. The order follows the Hashtable.
                IEnumerator iter = siteTbl.Values.GetEnumerator();
                ISite currSite;
                IDataSource his;

                while (iter.MoveNext())
                {
                    currSite = (ISite)iter.Current;
                    his = currSite.HIS;

                    if ((his != null) && his.IsTest)
                    {
                        idList.Add(currSite.Id);
                    }
                }

                // Null, not an empty array, when no site has a test data source.
                if (idList.Count == 0)
                {
                    return null;
                }

                string[] results = new string[idList.Count];

                for (int i = 0; i < idList.Count; i++)
                {
                    results[i] = (string)idList[i];
                }

                return results;
            }
        }

        public virtual void setLists(IList regionList)
        {
            // Both tables are replaced before they are filled, so an exception part way through
            // leaves them partly filled while sortedRegions keeps its previous value.
            regionTbl = new Hashtable();
            siteTbl = new Hashtable();

            for (int i = 0; i < regionList.Count; i++)
            {
                IRegion region = (IRegion)regionList[i];

                // A repeated region Id makes Hashtable.Add throw ArgumentException.
                regionTbl.Add(region.Id, region);

                // Sites must not be null, unlike SubSites, which is checked.
                ISite[] sites = region.Sites;

                for (int j = 0; j < sites.Length; j++)
                {
                    // Site ids and subsite ids share one key space; any reuse throws
                    // ArgumentException.
                    if (siteTbl.Contains(sites[j].Id))
                    {
                        throw new ArgumentException
                            ("key already exists in sites table:" +
                            sites[j].Id);
                    }

                    siteTbl.Add(sites[j].Id, sites[j]);

                    if (sites[j].SubSites != null)
                    {
                        for (int k = 0; k < sites[j].SubSites.Length; k++)
                        {
                            if (siteTbl.Contains(sites[j].SubSites[k].Id))
                            {
                                throw new ArgumentException
                                    ("subkey already exists in sites table:" +
                                    sites[j].SubSites[k].Id);
                            }

                            // The subsite id maps to its parent site, so getSite on a subsite id
                            // returns the parent.
                            siteTbl.Add(sites[j].SubSites[k].Id, sites[j]);
                        }
                    }//end if subsites != null
                }//end for sites
            }//end for regionList

            // Runs last because sortRegions looks regions up in regionTbl.
            sortedRegions = sortRegions(regionList);
        }//end setLists

        private IRegion[] sortRegions(IList list)
        {
            int[] idList = new int[list.Count];

            for (int i = 0; i < list.Count; i++)
            {
                // Region ids must parse as Int32, or FormatException is thrown. They must also be
                // in plain form, because each one is looked up again by Int32.ToString: "07" sorts
                // as 7 and is looked up as "7".
                idList[i] = Int32.Parse(((IRegion)list[i]).Id);
            }

            // Selection sort, ascending by numeric value: ids "3", "10", "2" come out as 2, 3, 10.
            for (int i = 0; i < idList.Length; i++)
            {
                int j = i;

                for (int k = i; k < idList.Length; k++)
                {
                    if (idList[k] < idList[j])
                    {
                        j = k;
                    }
                }

                int temp = idList[i];

                idList[i] = idList[j];
                idList[j] = temp;
            }

            IRegion[] results = new IRegion[idList.Length];

            for (int i = 0; i < idList.Length; i++)
            {
                string idString = idList[i].ToString();
                results[i] = (IRegion)regionTbl[idString];
            }

            return results;
        }


        /// <summary>
        /// Extracts the list of regions given a array of their IDs, and instantiates
        /// a new SiteTable instance with only those regions represented.
        /// </summary>
        /// <param name="regionIDs">IDs of the regions you wish to have in the
        /// subsetted table.
        /// </param>
        /// <returns>The subsetted site table; a new instance of SiteTable.
        /// </returns>
        public virtual ISiteTable subsetByRegion(string[] regionIDs)
        {
            IList v = new ArrayList();

            for (int i = 0; i < regionIDs.Length; i++)
            {
                // Each id must name a region in this table. getRegion gives null otherwise, and
                // the new table's setLists reads its Id. The region objects are shared with this
                // table.
                IRegion region = getRegion(regionIDs[i]);
                v.Add(region);
            }

            return new SiteTable(v);
        }

        /// <summary>
        /// Extracts the list of sites given an array of their IDs, and instantiates
        /// a new SiteTable with only those sites and their regions represented.
        /// </summary>
        /// <param name="siteIDs">IDs of the sites you wish to have in the
        /// subsetted table.
        /// </param>
        /// <returns>The subsetted site table; a new instance of SiteTable.
        /// </returns>
        public virtual ISiteTable subsetBySite(string[] siteIDs)
        {
            // Null gives null. Null entries and unknown site ids are skipped.
            if (siteIDs == null)
            {
                return null;
            }

            IDictionary regionIDToRegionMap = new Hashtable();

            for (int i = 0; i < siteIDs.Length; i++)
            {
                if (siteIDs[i] != null)
                {
                    ISite site = getSite(siteIDs[i]);

                    if (site != null)
                    {
                        string regionId = site.RegionID;

                        if (!regionIDToRegionMap.Contains(regionId))
                        {
                            // Each region in the result is a new Region with this region's id and
                            // name, holding only the requested sites. A subsite id resolves to its
                            // parent site.
                            IRegion region = getRegion(regionId);

                            Region newRegion = new Region(region.Id, region.Name);

                            regionIDToRegionMap.Add(regionId, newRegion);
                        }

                        ((IRegion)regionIDToRegionMap[regionId]).addSite(site);
                    }//end if site != null
                }
            }

            // Don't bother subsetting the 'sites' list - it's full of object references
            // already, not strings.  If we keep things the way they are, 
            // we'll avoid having to loop it again.
            return new SiteTable(new ArrayList(regionIDToRegionMap.Values));
        }

        public virtual ISiteTable subsetSansRegions(string[] regionIds)
        {
            // Null gives null. With no regions loaded, the result is an empty table.
            if (regionIds == null)
            {
                return null;
            }

            if (sortedRegions == null)
            {
                return new SiteTable();
            }

            IList vect = new ArrayList();

            for (int i = 0; i < sortedRegions.Length; i++)
            {
                bool theFound = false;

                for (int j = 0; j < regionIds.Length; j++)
                {
                    // Matching ignores case through ToLower, which uses the current culture. A
                    // null entry in regionIds throws.
                    if (regionIds[j].ToLower().Equals(((string)sortedRegions[i].Id).ToLower()))
                    {
                        theFound = true;
                        break;
                    }
                }

                if (!theFound)
                {
                    // Kept regions stay in ascending id order and are shared with this table.
                    vect.Add(sortedRegions[i]);
                }
            }

            return new SiteTable(vect);
        }
    }
}
