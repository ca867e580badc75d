using veldania.med.garrolor;
using veldania.med.garrolor.security;

namespace veldania.med.mdo.person
{
	/// <summary>
	/// Reads what a user's security subject carries.
	/// </summary>
	public class UserUtils
	{
		public const string ENTRY = "entry";

		/// <summary>The value of the user's principal named "sessionId", or null.</summary>
		public static string getSessionIdFromPrincipal(IUser user)
		{
			return getPrincipalValue(user.Subject, Constants.SESSION_ID);
		}

		/// <summary>The value of the subject's principal named "entry": the page the user came in through, or null.</summary>
		public static string getEntryString(ISubject subject)
		{
			return getPrincipalValue(subject, ENTRY);
		}

		/// <summary>
		/// Returns the value of the first principal whose name matches exactly, case-sensitive.
		/// Null principals are skipped, and a null subject or principal list gives null.
		/// </summary>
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
