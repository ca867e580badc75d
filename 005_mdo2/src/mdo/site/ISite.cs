
/*
 * Declares a site as a facility with a moniker and a region id. It has a modality check, data
 * sources (one HIS, all of them, or filtered by protocol) and federated sub-sites.
 */
namespace veldania.med.mdo.site
{
    /// <summary>
    /// Interface Site.
    /// </summary>
    public interface ISite
        : IFacility
    {
        string Moniker
        {
            get;
        }

        string RegionID
        {
            get;

        }

        bool hasModality(string modality);

        IDataSource HIS
        {
            get;
        }

        IDataSource[] getDataSourceByProtocol(string protocol);

        IDataSource[] DataSources
        {
            get;
        }

        IFederatedFacility[] SubSites
        {
            get;
        }
    }
}
