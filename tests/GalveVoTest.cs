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
            return new ConfigBO { dataSource = "127.0.0.1," + ProgramHost.freePort(), dbName = "pos", userId = "sa", userPwd = "123456" };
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
