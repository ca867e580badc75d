using veldania.med.garrolor.security;
using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
    /// <summary>
    /// <p>Title: IUser.</p>
    /// <p>Description: Interface for users.</p>
    /// </summary>
    public interface IUser
        : IPerson
        , IMultiSiteIdentifiable
    {
        /// <summary>
        /// Gets/Sets the Site.
        /// </summary>
        veldania.med.mdo.site.ISite Site
        {
            // Site is settable, unlike Subject below.
            get; set;
        }

        /// <summary>
        /// Gets the ISubject.
        /// </summary>
        ISubject Subject
        {
            // This is read-only, so the subject cannot be replaced through this interface.
            get;
        }

        string Domain
        {
            get; set;
        }

        /// <summary>
        /// This is a single site identifier, separate from the list getSiteIds returns.
        /// </summary>
        ISiteIdentifiable PrimarySiteId
        {
            get;
        }

    }
}
