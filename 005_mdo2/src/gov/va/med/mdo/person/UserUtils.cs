using veldania.med.garrolor;
using veldania.med.garrolor.security;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// Reads what a user's security subject carries.
	/// </summary>
	public class UserUtils
	{
		/// <summary>The value of the user's principal named "sessionId", or null.</summary>
		public static string getSessionIdFromPrincipal(IUser user)
		{
			return getPrincipalValue(user.Subject, Constants.SESSION_ID);
		}

		protected static string getPrincipalValue(ISubject subject, string name)
		{
			if (subject == null || subject.Principals == null)
			{
				return null;
			}
			foreach (IPrincipal principal in subject.Principals)
			{
				if (principal != null && name.Equals(principal.Name))
				{
					return principal.Value;
				}
			}
			return null;
		}
	}
}
