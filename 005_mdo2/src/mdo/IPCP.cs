/*
 * Holds read/write provider, team and site ID strings.
 */
namespace veldania.med.mdo
{
	public interface IPCP
	{
		string Provider
		{
			set;
			get;
		}
		string SiteId
		{
			set;
			get;
		}
		string Team
		{
			set;
			get;
		}
	}
}
