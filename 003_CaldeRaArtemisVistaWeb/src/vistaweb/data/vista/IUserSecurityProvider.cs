using System;

using veldania.med.garrolor.security;

namespace veldania.med.vistaweb.data.vista {

	/// <summary>
	/// Provides the user principal
	/// </summary>
	public interface IUserSecurityProvider 
	{
		/// <summary>
		/// Get the user principal associated with the session ID
		/// </summary>
		/// <param name="sessionId">HTTP session ID</param>
		/// <returns>A user principal or null if one cannot be found</returns>
		IPrincipal getUserPrincipal(String sessionId);
	}
}
