/*
 * Declares a password change for a user that returns a login status, plus a getter for the
 * change's error message.
 */
using System;
using veldania.med.mdo.person;


namespace veldania.med.mdo.dao
{
	public interface IPasswordChangeable
	{
		ILoginStatus passwordChange(IUser user, String newPw);

		String getPasswordChangeErrorMessage();
	}
}
