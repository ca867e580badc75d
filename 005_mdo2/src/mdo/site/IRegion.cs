/*
 * Declares a named region that gathers sites through addSite and lists them in Sites.
 */
namespace veldania.med.mdo.site
{
    public interface IRegion
        : INamedIdentifiable, IIdentifiable
    {
        void addSite(ISite site);

        ISite[] Sites
        {
            get;
        }
    }
}
