
/*
 * Declares lookup of regions and sites by id, plus methods that return narrowed tables by region,
 * by site, or without the given regions.
 */
namespace veldania.med.mdo.site
{
    public interface ISiteTable
    {
        IRegion getRegion(string id);


        IRegion[] Regions
        {
            get;

        }

        ISite getSite(string id);

        string[] TestSiteIds
        {
            get;
        }

        ISiteTable subsetByRegion(string[] regionIDs);

        ISiteTable subsetBySite(string[] siteIDs);

        ISiteTable subsetSansRegions(string[] regionIds);
    }
}
