namespace veldania.med.mdo.dao.nhin
{
    /// <summary>
    /// The local environment an NHIN request names: this organization and its home community.
    /// </summary>
    public interface IParams
    {
        string CommunityId { get; }
        string ThisOrganizationName { get; }
        string OrgNameSeparator { get; }
    }
}
