/*
 * Looks up staff rows for the PDA: it lists everyone, and matches a code and password both for
 * login and for OptionOrderService's waiter checks. Each call opens and disposes its own DbHelper
 * client. The code-and-password lookup returns a UserDTO or null, and the UserBO overload wraps
 * that lookup with a login error message.
 */
using System.Collections.Generic;
using System.Linq;
using SqlSugar;
using GalveVo.pda.dto;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;
using GalveVo.database;
using System.Reflection;

namespace GalveVo.pda.service
{
    public class PeopleInfoService
    {
        static PeopleInfoService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 查询所有员工信息
        /// </summary>
        /// <returns></returns>
        public static List<UserBO> queryUsers(out string error)
        {
            error = "";
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    List<UserDTO> dtos = client.Queryable<UserDTO>().ToList();
                    return ConvertUtil.toObject<List<UserBO>>(dtos);
                }else{
                    // A null client yields an empty list and a connection error message instead of
                    // throwing.
                    error = "数据库连接失败";
                    return new List<UserBO>();
                }
            }
        }

        /// <summary>
        /// 查询员工信息
        /// </summary>
        /// <returns></returns>
        public static UserDTO queryUser(string code, string password)
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                // Picks First or ToList according to CustomSqlService.gtSqlVersion. Both branches
                // return the first row whose code and password both match.
                if (CustomSqlService.gtSqlVersion(client))
                {
                    return client.Queryable<UserDTO>().Where(it => it.code == code && it.pwd == password).First();
                }
                else
                {
                    List<UserDTO> users = client.Queryable<UserDTO>().Where(it => it.code == code && it.pwd == password).ToList();
                    if (users != null && users.Count > 0)
                    {
                        return users[0];
                    }
                }
            }
            // Reached when the ToList branch finds no matching row.
            return null;
        }

        /// <summary>
        /// 登录校验
        /// </summary>
        /// <param name="user"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static UserBO queryUser(UserBO user, out string error)
        {
            error = "";
            // A null userdto means no match; the caller then gets null with the error text set.
            UserDTO userdto = queryUser(user.code, user.pwd);
            if (Assert.isNotNull(userdto))
            {
                return ConvertUtil.toObject<UserBO>(userdto);
            }
            else
            {
                error = "账号或密码错误";
            }
            return null;
        }
    }
}
