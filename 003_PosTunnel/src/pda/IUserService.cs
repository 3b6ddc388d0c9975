/*
 * Declares loading all users and logging in with a UserBO.
 */
using System.Collections.Generic;
using PosTunnel.pda.bo;

namespace PosTunnel.pda
{
    public interface IUserService
    {
        List<UserBO> loadUser(out string error);

        UserBO login(UserBO user,out string error);
    }
}
