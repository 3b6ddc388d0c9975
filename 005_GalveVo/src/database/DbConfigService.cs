/*
 * Exposes the connection test and reset through IDbConfigService by passing each call, with its
 * out error text, straight to the static DbHelper.
 */
using PosTunnel.database;
using PosTunnel.database.bo;

namespace GalveVo.database
{
    public class DbConfigService : IDbConfigService
    {
        public bool testConnection(ConfigBO config, out string error)
        {
            return DbHelper.testConnection(config, out error);
        }

        public bool resetConnection(ConfigBO config, out string error)
        {
            return DbHelper.resetConnection(config, out error);
        }
    }
}
