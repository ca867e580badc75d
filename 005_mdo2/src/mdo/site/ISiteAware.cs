namespace veldania.med.mdo.site
{
    /// <summary>
    /// Interface to make objects aware of sites and set site context based on 
    /// other objects.
    /// </summary>
    public interface ISiteAware
    {
        /// <summary>
        /// Gets/Sets the site.
        /// </summary>
        ISite Site
        {
            // Setting Site changes the context this object reads from.
            get; set;
        }
    }
}
