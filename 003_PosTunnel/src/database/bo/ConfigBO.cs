/*
 * Serializable holder for a data source, a database name, a user id and a password, all strings.
 */
using System;

namespace PosTunnel.database.bo
{
    [Serializable]
    public class ConfigBO
    {
        public string dataSource { get; set; }

        public string dbName { get; set; }

        public string userId { get; set; }

        public string userPwd { get; set; }
    }
}
