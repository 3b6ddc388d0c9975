/*
 * Exposes user listing and login by forwarding to PeopleInfoService, which fills the error
 * out-parameter; login returns whatever user that query finds.
 */
using GalveVo.pda.service;
using PosTunnel.pda;
using PosTunnel.pda.bo;
using System.Collections.Generic;

namespace GalveVo.pda
{
    public class UserService : IUserService
    {
        public List<UserBO> loadUser(out string error)
        {
            return PeopleInfoService.queryUsers(out error);
        }

        public UserBO login(UserBO user, out string error)
        {
            return PeopleInfoService.queryUser(user,out error);
        }
    }
}
