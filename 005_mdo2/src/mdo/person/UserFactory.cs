/*
 * Builds a User bound to the given site, and throws ArgumentException when the site is null.
 */
using System;
using veldania.med.mdo.site;
using veldania.med;

namespace veldania.med.mdo.person
{


	/// <summary>
	/// Description de UserFactory.
	/// </summary>
	public class UserFactory
	{
		public static IUser createUser(ISite aSite)
		{
			if(aSite == null) throw new System.ArgumentException("site is null");
			
			User user = new User();
			user.Site = aSite;
			return user;
		}
	}//UserFactory
}
