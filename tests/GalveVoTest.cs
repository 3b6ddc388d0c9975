using System.Net;
using System.Net.Sockets;
using GalveVo.database;
using PosTunnel.database;
using PosTunnel.database.bo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// GalveVo's settings as the host calls them, through IDbConfigService, against an address where
    /// no SQL Server answers (a loopback port nothing listens on).
    /// </summary>
    public class GalveVoTest
    {
        private static ConfigBO deadServer()
        {
            int port = ProgramHost.freePort();
            // The data source goes into the connection string as it is: a short connect timeout
            // rides along, since SqlClient keeps retrying a refused port until the timeout.
            return new ConfigBO { dataSource = "127.0.0.1," + port + ";Connect Timeout=2", dbName = "pos", userId = "sa", usePwd = "pwd" };
        }

        [Fact]
        public void testConnectionReportsUnreachableServer()
        {
            IDbConfigService config = new DbConfigService();
            Assert.False(config.testConnection(deadServer(), out string error));
            Assert.StartsWith("连接数据库失败：", error);
        }

        [Fact]
        public void resetConnectionFailsWhenItsTestFails()
        {
            IDbConfigService config = new DbConfigService();
            Assert.False(config.resetConnection(deadServer(), out string error));
            Assert.StartsWith("连接数据库失败：", error);
        }
    }
}
