/*
 * Implements IUserService by handing user listing and login to PeopleService and passing back its
 * result and out error unchanged.
 */
using MiteDex.pda.service;
using MiteDex.pda.util;
using PosTunnel.pda;
using PosTunnel.pda.bo;
using System.Collections.Generic;

namespace MiteDex.pda
{
    public class UserService : IUserService
    {

        public List<UserBO> loadUser(out string error)
        {
            return PeopleService.query(out error);
        }

        public UserBO login(UserBO user, out string error)
        {
            return PeopleService.login(user, out error);
        }
    }
}
