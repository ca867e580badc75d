using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Finds users at a site for a visiting user.
	/// </summary>
	public interface IUserLookupDao : IUserDao, ISiteAware
	{
		/// <summary>
		/// Signs the user on at the given site so that userLookup has a session there.
		/// </summary>
		void setupVisitor(IUser user, ISite site);
		IUser[] userLookup(string target);
	}
}
