namespace veldania.med.mdo.site
{
    /// <summary>
    /// Identifies objects identified by ids within sites. 
    /// </summary>
    public interface ISiteIdIdentifiable
    {
        /// <summary>
        /// Gets the site id.
        /// </summary>
        /// <value>A string - the site id.</value>
        string SiteId 
        {
            // This is a single read-only site id, unlike IMultiSiteIdentifiable.
            get;
        }
    }
}
