/*
 * Combines connecting, site awareness and password change with a user login that returns a status.
 * It also offers a getter for a welcome string.
 */
using System;

using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao {
    public interface ILoginDao : ISiteAware, IPasswordChangeable, IConnectable {
        ILoginStatus login(IUser user, String username, String password);
        String getWelcome();
    }
}
