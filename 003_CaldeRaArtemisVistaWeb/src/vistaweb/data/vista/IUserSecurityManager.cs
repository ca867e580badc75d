using System;

using veldania.med.garrolor.security;

namespace veldania.med.vistaweb.data.vista 
{
	/// <summary>
	/// Provides dynamic management of user security on the server.
	/// </summary>
	public interface IUserSecurityManager : IUserSecurityProvider
	{
		/// <summary>
		/// Destroy the user principal for the given session ID.
		/// </summary>
		/// <param name="sessionId">HTTP session ID</param>
		/// <returns>true if successful</returns>
		bool removeUserPrincipal(String sessionId);

		/// <summary>
		/// Make the vista principal in the given array of principals
		/// the user principal for the session associated with the
		/// session ID provided.
		/// </summary>
		/// <param name="sessionId">uniquely identifies the http session</param>
		/// <param name="principals">must contain one vista principal
		/// created for the session indicated</param>
		/// <returns>true if successful</returns>
		bool setUserPrincipal(String sessionId, IPrincipal[] principals);
	}

	/// <summary>
	/// Key interface needed to obtain a user security manager
	/// </summary>
	public interface IUserSecurityManagerUser 
	{
		/// <value>
		/// a reference to an IUserSecurityManager implementation to use
		/// for managing security for users.
		/// </value>
		IUserSecurityManager UserSecurityManager
		{
			// Settable as well as readable, so the manager can be supplied after construction. It
			// is also an IUserSecurityProvider, so one reference serves lookup, assignment and
			// removal of session principals.
			set;
			get;
		}
	}
}
