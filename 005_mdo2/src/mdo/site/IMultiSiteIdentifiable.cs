namespace veldania.med.mdo.site
{
    /// <summary>
    /// Describes something that is identifiable at multiple sites.
    /// </summary>
    public interface IMultiSiteIdentifiable
    {
        /// <summary>
        /// Adds a site id to the underlying map/list of site ids.
        /// </summary>
        /// <param name="siteId">A string - the site id part of the composite key of site id and id.</param>
        /// <param name="id">A string - the id part of the composite key of site id and id.</param>
        void addSiteId(string siteId, string id);

        /// <summary>
        /// Gets the id for the site.
        /// </summary>
        /// <param name="siteId">A string - the site as a composite key id used to get the composite id.
        /// First used to select the proper site map/list and then to
        /// identify the id within that site's map/list.</param>
        /// <returns>A string - the id for the given site from the underlying sitemap/list.</returns>
        string getIdForSite(string siteId);

        /// <summary>
        /// Gets the available site ids for this multi-site identifiable object.
        /// </summary>
        /// <value>An ISiteIdentifiable[] - the site identifiers for the within the multi-site identifiable sitemap/list.</value>
        ISiteIdentifiable[] getSiteIds();

    }
}
