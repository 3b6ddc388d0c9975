/*
 * Implements the PosTunnel config interface by handing both calls to HostService: reset stores the
 * address and credentials, test posts one request there.
 */
using MiteDex.database;
using MiteDex.pda.util;
using PosTunnel.database.bo;

namespace MiteDex.database {
    /// <summary>
    /// 数据库配置服务
    /// </summary>
    public class DbConfigService: PosTunnel.database.IDbConfigService {
        public bool resetConnection(ConfigBO config, out string error) {
            return HostService.resetHost(config, out error);
        }

        public bool testConnection(ConfigBO config, out string error) {
            return HostService.testHost(config, out error);
        }
    }
}
