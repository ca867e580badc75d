using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao.nhin {
    /// <summary>
    /// The settings of the NHIN DAO: the parameters of each domain, the facility names and the protocol.
    /// </summary>
    public interface INhinDaoParams {
        /// <summary>
        /// Returning null means the domain is not run; the DAO's callers then return null without
        /// querying.
        /// </summary>
        IQueryTypeParams getParamsForDomain(string domainName, ITimeInterval interval, int maxRecs);
        IQueryTypeParams getParamsForDomain(string domainName, ITimeInterval interval);
        /// <summary>
        /// When true, a document's facility replaces the facility of every row parsed from it.
        /// </summary>
        bool ForceFacilityFromParent { get; }
        string DefaultFacilityName { get; }
        string Protocol { get; }
    }
}
