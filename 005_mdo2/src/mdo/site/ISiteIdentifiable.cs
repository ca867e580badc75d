namespace veldania.med.mdo.site
{
    /// <summary>
    /// An id within a site.
    /// </summary>
    public interface ISiteIdentifiable : IIdentifiable, ISiteIdIdentifiable
    {
    }
}
