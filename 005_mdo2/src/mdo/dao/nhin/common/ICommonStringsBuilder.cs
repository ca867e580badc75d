namespace veldania.med.mdo.dao.nhin.common {
    /// <summary>
    /// Builds the strings NHIN requests share: the home community, the user's names and the purpose of use.
    /// </summary>
    public interface ICommonStringsBuilder {
        /// <summary>
        /// The includeSiteInfo flag comes from DocQuery's per-block settings, so the main request
        /// and the user info can get different strings.
        /// </summary>
        string GetHomeCommunityName(IParams parms, IReportRequest request, bool includeSiteInfo);
        string GetHomeCommunityId(IParams parms, IReportRequest request, bool includeSiteInfo);
        string GetPurposeOfUseString(IReportRequest req);
        string GetUserFamilyName(IReportRequest req);
        string GetUserGivenName(IReportRequest req);
        string GetUserMiddleNames(IReportRequest req);
    }
}
