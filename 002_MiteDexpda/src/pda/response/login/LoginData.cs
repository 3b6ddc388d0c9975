/*
 * Property-only classes for login reply data: LoginData pairs the accessToken with an IniInfo of
 * shop and device fields, while UserInfo is a separate holder of employee fields with no link to
 * either.
 */
namespace MiteDex.pda.response.login {
    public class IniInfo {
        public string shopName { get; set; }
        public string groupID { get; set; }
        public string deviceKey { get; set; }
        public string shopID { get; set; }
        public string ServerName { get; set; }
    }

    public class LoginData {
        public string accessToken { get; set; }
        public IniInfo saasIniInfo { get; set; }
    }

    public class UserInfo {
        public string checkoutBy { get; set; }
        public string positionName { get; set; }
        public string empName { get; set; }
        public string IDCard { get; set; }
        public string groupID { get; set; }

        public string roleNameLst { get; set; }
    }
}
