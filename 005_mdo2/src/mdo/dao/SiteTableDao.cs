/*
 * Builds the table of regions and sites from sites.xml in the application's base directory and
 * caches it in a field. getSiteTable loads the file under the instance lock, then returns the same
 * table on every later call. Each region element becomes a Region, and each of its site elements
 * is built by toSite, which also reads the site's data sources and any sub-sites.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
    /// <summary>
    /// Loads the site table from the site list file shipped with the code (sites.xml): regions, sites, their data
    /// sources and sub-sites. The table is read once and kept.
    /// </summary>
    public class SiteTableDao : ISiteTableDao
    {
        /// <summary>
        /// Stays null until a load finishes, so a load that throws, such as for a missing file or a
        /// bad port, is tried again on the next call.
        /// </summary>
        protected ISiteTable siteTable;

        public virtual ISiteTable getSiteTable()
        {
            // The null check and the load sit under one lock, so two first callers load the file
            // once, not twice.
            lock (this)
            {
                if (siteTable == null)
                {
                    XmlDocument list = new XmlDocument();
                    // The base directory is used rather than the current working directory.
                    list.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sites.xml"));
                    IList regions = new ArrayList();
                    foreach (XmlElement regionElement in list.DocumentElement.SelectNodes("region"))
                    {
                        Region region = new Region(regionElement.GetAttribute("id"), regionElement.GetAttribute("name"));
                        foreach (XmlElement siteElement in regionElement.SelectNodes("site"))
                        {
                            region.addSite(toSite(siteElement, region.Id));
                        }
                        regions.Add(region);
                    }
                    siteTable = new SiteTable(regions);
                }
                return siteTable;
            }
        }

        protected virtual Site toSite(XmlElement siteElement, string regionId)
        {
            Site site = new Site(siteElement.GetAttribute("id"), siteElement.GetAttribute("name"));
            site.LongName = siteElement.GetAttribute("longName");
            site.Moniker = siteElement.GetAttribute("moniker");
            site.RegionID = regionId;
            ArrayList sources = new ArrayList();
            foreach (XmlElement sourceElement in siteElement.SelectNodes("dataSource"))
            {
                DataSource source = new DataSource();
                source.Protocol = sourceElement.GetAttribute("protocol");
                source.Modality = sourceElement.GetAttribute("modality");
                source.Source = sourceElement.GetAttribute("source");
                // A missing port gives -1. A port that is not a number makes int.Parse throw,
                // which stops the whole table load.
                source.Port = sourceElement.HasAttribute("port") ? int.Parse(sourceElement.GetAttribute("port")) : -1;
                // Only the exact lowercase "true" marks a test source, so "True" or no attribute
                // gives false.
                source.IsTest = "true".Equals(sourceElement.GetAttribute("test"));
                sources.Add(source);
            }
            // A site with no dataSource elements gets an empty array, not null.
            site.DataSources = (IDataSource[])sources.ToArray(typeof(IDataSource));
            XmlNodeList subSiteElements = siteElement.SelectNodes("subSite");
            // SubSites is set only when subSite elements exist; otherwise it keeps whatever the
            // Site constructor leaves.
            if (subSiteElements.Count > 0)
            {
                IFederatedFacility[] subSites = new IFederatedFacility[subSiteElements.Count];
                for (int i = 0; i < subSites.Length; i++)
                {
                    XmlElement subSite = (XmlElement)subSiteElements[i];
                    subSites[i] = new FederatedFacility(subSite.GetAttribute("id"), subSite.GetAttribute("federatedId"), subSite.GetAttribute("name"));
                }
                site.SubSites = subSites;
            }
            return site;
        }
    }
}
