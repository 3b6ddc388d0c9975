using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CloudServer;
using EscortService.escort.cloud;
using EscortService.escort.cloud.bo;
using EscortService.escort.cloud.events;
using EscortService.escort.constant;
using EscortService.escort.service;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.model.system;
using EscortService.escort.service.system;
using EscortService.escort.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosTunnel.pda.bo;
using SqlSugar;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One cloud stand-in for the cloud tests, seeded from its own data file with one agent, two
    /// server versions and a pda and a tv one (their packages beside it). The program makes the local
    /// database on an empty server and is closed (ending its scheduled cloud tasks) once host_server
    /// points at the stand-in; the tests then call the cloud code here, where OnlineUrl reads
    /// host_server at its first use, or start the program again (UpgradeTest).
    /// </summary>
    public class CloudFixture : IDisposable
    {
        public readonly CloudHttpServer server;
        /// <summary>
        /// Exact bytes of the server-10.zip package, kept so the version test can compare the
        /// downloaded file with them.
        /// </summary>
        public readonly byte[] package = Encoding.UTF8.GetBytes("package V2.0.10");
        /// <summary>
        /// A fresh folder under the temp directory for each fixture, so runs never share data or
        /// packages; Dispose removes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cloud-test-" + Guid.NewGuid().ToString("N"));

        public CloudFixture()
        {
            // Packages sit under packages/<softType>, named as the path of each version seeded
            // below.
            Directory.CreateDirectory(Path.Combine(dir, "packages", "server"));
            File.WriteAllBytes(Path.Combine(dir, "packages", "server", "server-10.zip"), package);
            File.WriteAllText(Path.Combine(dir, "packages", "server", "server-8.zip"), "package V2.0.8");
            Directory.CreateDirectory(Path.Combine(dir, "packages", "pda"));
            File.WriteAllText(Path.Combine(dir, "packages", "pda", "pda-3.apk"), "package pda V1.0.3");
            Directory.CreateDirectory(Path.Combine(dir, "packages", "tv"));
            File.WriteAllText(Path.Combine(dir, "packages", "tv", "tv-5.apk"), "package tv V1.0.5");
            // Seeds agent 7 with one pda module (3 valid, 1 used), an empty command queue, and two
            // server versions, so the check must pick 10 over 8.
            JObject data = new JObject
            {
                ["agents"] = new JArray(new JObject
                {
                    ["userId"] = 7, ["loginCode"] = "agent07", ["loginPwd"] = "secret", ["nickName"] = "服务商",
                    ["data"] = new JArray(new JObject { ["moduleId"] = 1, ["moduleCode"] = "pda", ["moduleName"] = "点菜宝", ["validNum"] = 3, ["usedNum"] = 1 })
                }),
                ["commands"] = new JArray(),
                ["versions"] = new JArray(
                    new JObject { ["type"] = 2, ["softType"] = "server", ["name"] = "服务端", ["version"] = 10, ["versionText"] = "V2.0.10", ["path"] = "server-10.zip", ["remark"] = "修复" },
                    new JObject { ["type"] = 2, ["softType"] = "server", ["name"] = "服务端", ["version"] = 8, ["versionText"] = "V2.0.8", ["path"] = "server-8.zip", ["remark"] = "旧版" },
                    new JObject { ["type"] = 1, ["softType"] = "pda", ["name"] = "点菜宝", ["version"] = 3, ["versionText"] = "V1.0.3", ["path"] = "pda-3.apk", ["remark"] = "点菜宝新版" },
                    new JObject { ["type"] = 1, ["softType"] = "tv", ["name"] = "电视屏", ["version"] = 5, ["versionText"] = "V1.0.5", ["path"] = "tv-5.apk", ["remark"] = "电视屏新版" })
            };
            File.WriteAllText(Path.Combine(dir, "cloud-data.json"), data.ToString(), Encoding.UTF8);
            // The port is chosen before start so the same number can go into the host_server URL
            // below.
            int port = ProgramHost.freePort();
            server = CloudHttpServer.start(port, Path.Combine(dir, "cloud-data.json"));
            using (new ProgramHost(true))
            {
                // Saved while the program is up; disposing the host then closes it, and the saved
                // address serves every test in the collection.
                ConfigService.saveOrUpdate(ConfigService.SERVICE_HOST, "http://127.0.0.1:" + port + "/api");
            }
        }

        public void Dispose()
        {
            server.stop();
            Directory.Delete(dir, true);
        }

        /// <summary>Waits up to 15 s for the condition, running trigger again every half second (a run
        /// still busy skips it).</summary>
        public static bool waitFor(Func<bool> condition, Action trigger)
        {
            // 30 rounds of 500 ms make the 15 s limit; the trigger runs before each check so a
            // test never waits on the program's own schedule, and the first check comes only after
            // one sleep.
            for (int i = 0; i < 30; i++)
            {
                trigger();
                Thread.Sleep(500);
                if (condition())
                {
                    return true;
                }
            }
            return false;
        }
    }

    [CollectionDefinition("Cloud")]
    public class CloudCollection : ICollectionFixture<CloudFixture>
    {
    }

    [Collection("Cloud")]
    public class CloudTest
    {
        private readonly CloudFixture cloud;

        public CloudTest(CloudFixture cloud)
        {
            this.cloud = cloud;
        }

        /// <summary>
        /// Counts shops in the local database; the refused-shop tests compare it before and after
        /// the call.
        /// </summary>
        private static int shopCount()
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Ado.GetInt("select count(*) from sys_shop");
            }
        }

        [Fact]
        public void agentLogin_rightPassword_returnsTheAgentAndItsModules()
        {
            AgentBO agent = AgentService.agentLogin("agent07", "secret", out string error);

            // On success, error is the empty string, not null.
            Assert.Equal("", error);
            Assert.Equal(7, agent.userId);
            Assert.Equal("pda", agent.data.Single().moduleCode);
            Assert.Equal(3, agent.data.Single().validNum);
        }

        [Fact]
        public void agentLogin_wrongPassword_isRefused()
        {
            AgentBO agent = AgentService.agentLogin("agent07", "wrong", out string error);

            Assert.Null(agent);
            Assert.Equal("账号或密码错误", error);
        }

        [Fact]
        public void empower_isRefusedAndSavesNoShop()
        {
            // Counted first because the database is shared with other tests, so only the
            // difference matters.
            int before = shopCount();
            SysShop shop = new SysShop { userId = 7, name = "测试门店", contact = "王五", telphone = "13800000000", address = "一号街",
                moduleData = new List<SysShopModule> { new SysShopModule { code = "pda", num = 2 } } };

            ShopBO result = StoreService.empower(shop, out string error);

            Assert.Null(result);
            // Only part of the message is matched, so the wording around 门店许可 may change without
            // breaking the test.
            Assert.Contains("门店许可", error);
            Assert.Equal(before, shopCount());
        }

        [Fact]
        public void reStoreShop_isRefusedAndSavesNoShop()
        {
            int before = shopCount();

            StoreService.reStoreShop(out string error);

            Assert.Contains("门店许可", error);
            Assert.Equal(before, shopCount());
        }

        [Fact]
        public void heartbeat_reachesTheCloudWithThisMachine()
        {
            int before;
            // Taking the count first keeps heartbeats sent earlier, by the fixture or other tests,
            // from passing this test.
            lock (cloud.server.beats) before = cloud.server.beats.Count;

            Assert.True(CloudFixture.waitFor(() => { lock (cloud.server.beats) return cloud.server.beats.Count > before; },
                () => StationEventService.execute("test")));
            lock (cloud.server.beats)
            {
                // The newest beat must carry this machine's system id as macSerial.
                Assert.Equal(LocalUtil.getSystemId(), (string)cloud.server.beats.Last()["macSerial"]);
            }
        }

        [Fact]
        public void orderUpload_sendsDoneOrdersWithTheirDishesAndMarksThemOnline()
        {
            string serial = "cloud-" + Guid.NewGuid().ToString("N");
            DishOrderBO dish = new DishOrderBO
            {
                tableId = "A1", peopleNum = 2,
                dishMenus = new List<DishMenuBO> { new DishMenuBO { menuId = "F1", menuName = "宫保鸡丁", price = 38, quantity = 2, unit = "份" } }
            };
            // content carries the dishes as serialized JSON, and the order starts as DONE, the
            // state the test expects to be uploaded.
            PdaOrder order = new PdaOrder { serial = serial, orderId = "POS-" + serial, tableId = "A1", peopleNum = 2, content = JsonConvert.SerializeObject(dish),
                status = OrderStatus.DONE, createTime = "2024-01-01 12:00:00", updateTime = "2024-01-01 12:05:00" };
            int id;
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                // The generated id is kept to read the same row's status back.
                id = db.Insertable(order).ExecuteReturnIdentity();
            }
            Func<JObject> sent = () => { lock (cloud.server.orders) return cloud.server.orders.LastOrDefault(o => (string)o["serial"] == serial); };
            Func<int> status = () => { using (SqlSugarClient db = DbHelper.getInstance()) return db.Queryable<PdaOrder>().Where(it => it.id == id).First().status; };

            Assert.True(CloudFixture.waitFor(() => sent() != null && status() == OrderStatus.ONLINE, () => OrderEventService.execute("test")));
            JObject uploaded = sent();
            // Price 38 times quantity 2 for the single dish line gives 76.
            Assert.Equal(76m, (decimal)uploaded["amount"]);
            JObject line = (JObject)((JArray)uploaded["data"]).Single();
            Assert.Equal("F1", (string)line["menuId"]);
            Assert.Equal(2m, (decimal)line["quantity"]);
        }

        [Fact]
        public void execSqlCommand_runsAndPostsItsRows()
        {
            string id = Guid.NewGuid().ToString("N");
            // Queued for the program's next command poll; 41 + 1 is left for the database to
            // compute, so 42 in the result shows the SQL really ran.
            cloud.server.queue(id, "exec_sql", "select 'cloud' as who, 41 + 1 as answer");
            Func<JObject> result = () => { lock (cloud.server.taskResults) return cloud.server.taskResults.FirstOrDefault(r => (string)r["id"] == id); };

            Assert.True(CloudFixture.waitFor(() => result() != null, () => CmdEventService.execute("test")));
            // result is a JSON array of rows inside a string; this query yields exactly one row.
            JObject row = (JObject)JArray.Parse((string)result()["result"]).Single();
            Assert.Equal("cloud", (string)row["who"]);
            Assert.Equal(42, (int)row["answer"]);
        }

        [Fact]
        public void unknownCommand_isAnsweredAsInvalid()
        {
            string id = Guid.NewGuid().ToString("N");
            // A command type the program does not handle; it must still post a result under this
            // id.
            cloud.server.queue(id, "reboot", "now");
            Func<JObject> result = () => { lock (cloud.server.taskResults) return cloud.server.taskResults.FirstOrDefault(r => (string)r["id"] == id); };

            Assert.True(CloudFixture.waitFor(() => result() != null, () => CmdEventService.execute("test")));
            Assert.Equal("无效指令", (string)result()["result"]);
        }

        [Fact]
        public void uploadLogCommand_uploadsTheZippedLogs()
        {
            // A log folder in the working directory with a known file, so the uploaded zip can be
            // checked for that entry.
            Directory.CreateDirectory("log");
            File.AppendAllText(Path.Combine("log", "cloud-test.log"), "upload me" + Environment.NewLine);
            string id = Guid.NewGuid().ToString("N");
            cloud.server.queue(id, "upload_log", null);
            // The upload is matched by its cmdId form field, which must echo the queued command's
            // id.
            Func<CloudHttpServer.Upload> upload = () => { lock (cloud.server.uploads) return cloud.server.uploads.FirstOrDefault(u => u.fields.TryGetValue("cmdId", out string v) && v == id); };

            Assert.True(CloudFixture.waitFor(() => upload() != null, () => CmdEventService.execute("test")));
            // The uploaded bytes must open as a zip that holds the test's log file.
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(new MemoryStream(upload().content)))
            {
                Assert.Contains(zip.Entries, e => e.FileName.EndsWith("cloud-test.log"));
            }
        }

        [Fact]
        public void versionCheck_answersTheNewestAndDownloadsItsPackage()
        {
            // The server soft type selects the server versions, so versions 10 and 8 compete.
            VersionBO version = OnlineVersionService.checkVersion(SoftType.SERVER().code, out string error);

            Assert.Equal("", error);
            Assert.Equal(10, version.version);
            Assert.True(OnlineVersionService.download(version, out string savePath, out error));
            // A relative path built from soft-upgrade, the soft type and the package file name
            // taken from the version's path.
            Assert.Equal("soft-upgrade/server/server-10.zip", savePath);
            // The file on disk must equal the bytes the fixture wrote for server-10.zip.
            Assert.Equal(cloud.package, File.ReadAllBytes(savePath));
        }
    }
}
