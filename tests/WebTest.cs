/*
 * Posts JSON to the running program's /pda and /kds endpoints on ProgramHost.PORT and checks the
 * answers and the rows left in escort_server. WebFixture extends MiteDexProgram, is built once for
 * the class and adds the PDA-1 device row; web.pos exposes the server's print counts. A success
 * puts its result under "data", and a refusal carries "code" and "msg", which failure pulls out.
 * All tests share one program and one database, so each uses its own tables, serials and device
 * codes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosServer;
using PosTunnel.constant;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The running program with MiteDex saved and applied as its plugin, pointed at a POS stand-in,
    /// and one order pad (PDA-1) enrolled.
    /// </summary>
    public class WebFixture : MiteDexProgram
    {
        public WebFixture()
        {
            // As a licensed enrolment leaves it (DeviceService.saveOrUpdate of a new PdaDevice).
            ProgramHost.sql("escort_server", "insert into pda_device(code, remember_me, enable) values('PDA-1', 0, 0)");
        }
    }

    public class WebTest : IClassFixture<WebFixture>
    {
        private const string DEVICE = "PDA-1";
        private readonly WebFixture web;

        public WebTest(WebFixture web)
        {
            this.web = web;
        }

        internal static JObject post(string path, object request)
        {
            // UTF-8 keeps the Chinese messages intact in both directions.
            using (WebClient client = new ProgramHost.PortClient { Encoding = Encoding.UTF8 })
            {
                // UploadString sends a POST. A refusal must come back as a JSON body with a
                // success status, because an error status would make UploadString throw instead of
                // returning.
                return JObject.Parse(client.UploadString("http://127.0.0.1:" + ProgramHost.PORT + path, JsonConvert.SerializeObject(request)));
            }
        }

        internal static (int, string) failure(JObject answer)
        {
            return ((int)answer["code"], (string)answer["msg"]);
        }

        private static object scalar(string text)
        {
            return ProgramHost.sql("escort_server", text);
        }

        [Fact]
        public void enrollDeviceIsRefusedWithoutLicensedSeats()
        {
            // PDA-2 is refused and leaves no row, while the already enrolled PDA-1 is answered
            // with its record.
            Assert.Equal((501, "设备注册点数已用完"), failure(post("/pda/enrollDevice", new { device = "PDA-2" })));
            Assert.Equal(0L, Convert.ToInt64(scalar("select count(*) from pda_device where code='PDA-2'")));
            Assert.Equal(DEVICE, (string)post("/pda/enrollDevice", new { device = DEVICE })["data"]["code"]);
        }

        [Fact]
        public void loadConfigAnswersEnrolledDeviceWithHomeSettings()
        {
            JObject device = (JObject)post("/pda/loadConfig", new { device = DEVICE })["data"];
            // The enrolled device comes back with queryTable on and orderPaid off; an unknown
            // device is refused with 501.
            Assert.Equal((DEVICE, true, false), ((string)device["code"], (bool)device["config"]["queryTable"], (bool)device["config"]["orderPaid"]));
            Assert.Equal((501, "设备信息不存在"), failure(post("/pda/loadConfig", new { device = "PDA-2" })));
        }

        [Fact]
        public void checkVersionAnswersPdaVersion()
        {
            Assert.Equal((501, "版本数据为空"), failure(post("/pda/checkVersion", new { device = DEVICE })));
            // As 软件版本's 检查更新 leaves a PDA version: its row, and its package under soft-upgrade/.
            Directory.CreateDirectory("soft-upgrade/pda");
            File.WriteAllText("soft-upgrade/pda/pda-12.apk", "package pda 12");
            scalar("insert into sys_version(type, code, name, version, remark, filePath) values('pda', '12', '点菜宝', '1.2', '修复下单', 'soft-upgrade/pda/pda-12.apk')");
            JObject version = (JObject)post("/pda/checkVersion", new { device = DEVICE })["data"];
            // versionCode is the row's code read as the number 12, and downLoadUrl is the stored
            // filePath relative to the site root.
            Assert.Equal((12, "修复下单", "soft-upgrade/pda/pda-12.apk"), ((int)version["versionCode"], (string)version["remark"], (string)version["downLoadUrl"]));
            string site = "http://127.0.0.1:" + ProgramHost.PORT + "/";
            using (WebClient client = new ProgramHost.PortClient())
            {
                Assert.Equal("package pda 12", client.DownloadString(site + (string)version["downLoadUrl"]));
                // The program's own config file, an escape through an encoded "..", and a missing
                // package must each answer 404.
                foreach (string outside in new[] { "EscortService.exe.config", "soft-upgrade/%2e%2e/EscortService.exe.config", "soft-upgrade/pda/none.apk" })
                {
                    WebException refused = Assert.Throws<WebException>(() => client.DownloadString(site + outside));
                    Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)refused.Response).StatusCode);
                }
            }
        }

        [Fact]
        public void peopleLoginChecksPasswordAtPos()
        {
            JObject user = (JObject)post("/pda/peopleLogin", new { device = DEVICE, body = new { code = "1002", pwd = "888888" } })["data"];
            Assert.Equal("示例餐厅", (string)user["data"]["saasIniInfo"]["shopName"]);
            Assert.Equal((501, "账号或密码错误"), failure(post("/pda/peopleLogin", new { device = DEVICE, body = new { code = "1002", pwd = "111111" } })));
        }

        [Fact]
        public void softLogWritesZipUnderPdaLog()
        {
            // An empty zip archive: its end-of-central-directory record alone.
            byte[] zip = new byte[22];
            new byte[] { 0x50, 0x4B, 5, 6 }.CopyTo(zip, 0);
            string file = Path.GetFullPath(Path.Combine("pda.log", DEVICE + ".zip"));
            // The file is deleted first so the comparison sees only this upload.
            File.Delete(file);
            Assert.Equal("日志上传完成", (string)post("/pda/softLog", new { device = DEVICE, body = Convert.ToBase64String(zip) })["data"]);
            Assert.Equal(zip, File.ReadAllBytes(file));
            // A device code containing "../" is refused with 401 before anything is written.
            Assert.Equal((401, "设备编码不合法"), failure(post("/pda/softLog", new { device = "../" + DEVICE, body = Convert.ToBase64String(zip) })));
        }

        [Fact]
        public void downDataAnswersEachTableFromPos()
        {
            // The sizes match the server's data as MiteDexTest reads it: 2 categories, 4 menus, 3
            // note types, 6 notes and 3 menu notes.
            foreach ((string table, int size) in new[] { ("category", 2), ("menu", 4), ("annotateType", 3), ("annotate", 6), ("menuNote", 3) })
            {
                JObject data = (JObject)post("/pda/downData", new { device = DEVICE, tableName = table })["data"];
                Assert.Equal((table, size, size), ((string)data["table"], (int)data["size"], ((JArray)data["data"]).Count));
            }
            // An unknown tableName is refused with 401, and its name is appended to the message.
            Assert.Equal((401, "指定数据不存在:table"), failure(post("/pda/downData", new { device = DEVICE, tableName = "table" })));
        }

        [Fact]
        public void limitMenuAnswersPosSoldOutList()
        {
            JObject data = (JObject)post("/pda/limitMenu", new { device = DEVICE })["data"];
            Assert.Equal((0, 0), ((int)data["size"], ((JArray)data["data"]).Count));
        }

        [Fact]
        public void dishOrderKeepsRowAndSendsOrderToPosOncePerSerial()
        {
            object request = new
            {
                device = DEVICE,
                serial = "S-B01",
                body = new
                {
                    device = DEVICE, serial = "S-B01", waiterCode = "1001", waiterPwd = "123456", peopleNum = 2, tableId = "B01",
                    dishMenus = new[] { new { menuId = "0101", menuName = "宫保鸡丁", quantity = 2, price = 38, unit = "份" } }
                }
            };
            string number = (string)post("/pda/dishOrder", request)["data"];
            // The first post keeps a pda_order row with order number 21, table B01, waiter 1001, 2
            // people, status 1 and device PDA-1.
            Assert.Equal("21", number);
            Assert.Equal("21 B01 1001 2 1 PDA-1", scalar("select concat_ws(' ', order_id, table_id, waiter, people_num, status, device) from pda_order where serial='S-B01'"));
            // A repeat with the same serial returns the same number and adds no row. The POS bill
            // still holds one line of 2, so 2 × 38 = 76.
            Assert.Equal(number, (string)post("/pda/dishOrder", request)["data"]);
            Assert.Equal(1L, Convert.ToInt64(scalar("select count(*) from pda_order where serial='S-B01'")));
            JObject bill = (JObject)post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "B01" } })["data"];
            Assert.Equal(new[] { ("0101", 2m, "份") }, bill["details"].Select(d => ((string)d["menuId"], (decimal)d["quantity"], (string)d["unit"])));
            Assert.Equal(76m, (decimal)bill["amount"]);
        }

        [Fact]
        public void queryOrderAnswersPosBillWithCallersWaiter()
        {
            JObject bill = (JObject)post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "A03", waiterCode = "1002", waiterPwd = "888888" } })["data"];
            // The answer carries the caller's waiterCode and waiterPwd beside the POS bill's
            // orderId and amount.
            Assert.Equal(("SO2405180012", "A03", "1002", "888888", 94m), ((string)bill["orderId"], (string)bill["tableId"], (string)bill["waiterCode"], (string)bill["waiterPwd"], (decimal)bill["amount"]));
            Assert.Equal(2, ((JArray)bill["details"]).Count);
            Assert.Equal((501, "订单不存在或已结账"), failure(post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "B02" } })));
            // A missing tableId is refused with 400 before the POS is asked.
            Assert.Equal((400, "桌号不能为空~"), failure(post("/pda/queryOrder", new { device = DEVICE, body = new { waiterCode = "1002" } })));
        }

        [Fact]
        public void printOrderPrintsPosBill()
        {
            Assert.True((bool)post("/pda/printOrder", new { device = DEVICE, body = new { tableId = "A05" } })["data"]);
            Assert.Equal(1, web.pos.printCount("SO2405180020"));
        }

        [Fact]
        public void cancelOrderTakesDishesOffPosBill()
        {
            JObject bill = (JObject)post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "A04", waiterCode = "1002", waiterPwd = "888888" } })["data"];
            bill["details"][0]["optionNum"] = 1;
            bill["details"][1]["optionNum"] = 2;
            // optionNum takes one off the first line and two off the second, leaving I15-1 with
            // quantity 1.
            Assert.True((bool)post("/pda/cancelOrder", new { device = DEVICE, body = bill })["data"]);
            bill = (JObject)post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "A04" } })["data"];
            Assert.Equal(new[] { ("I15-1", 1m) }, bill["details"].Select(d => ((string)d["detailId"], (decimal)d["quantity"])));
        }

        [Fact]
        public void modifyOrderAnswersPluginRefusal()
        {
            JObject bill = (JObject)post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "A02", waiterCode = "1001", waiterPwd = "123456" } })["data"];
            // The bill is read first so the refusal comes from the plugin with a complete request,
            // not from a missing table.
            Assert.Equal((500, "暂不支持，正在开发中"), failure(post("/pda/modifyOrder", new { device = DEVICE, body = bill })));
        }

        [Fact]
        public void waiterLoginChecksPasswordThroughPlugin()
        {
            // The KDS device KDS-1 has no row of its own, yet the waiter's password is checked
            // through the plugin.
            JObject waiter = (JObject)post("/kds/waiterLogin", new { device = "KDS-1", waiter = new { waiterCode = "1001", waiterPwd = "123456" } })["data"];
            Assert.Equal("1001", (string)waiter["waiterCode"]);
            Assert.Equal((501, "账号或密码错误"), failure(post("/kds/waiterLogin", new { device = "KDS-1", waiter = new { waiterCode = "1001", waiterPwd = "654321" } })));
        }

        [Fact]
        public void orderQueryAnswersThatPluginLacksKdsInterface()
        {
            Assert.Equal((501, "实例化对象为空"), failure(post("/kds/orderQuery", new { device = "KDS-1", waiter = new { waiterCode = "1001" } })));
        }

        [Fact]
        public void orderOptionAnswersThatPluginLacksKdsInterface()
        {
            object option = new { device = "KDS-1", waiter = new { waiterCode = "1001", waiterPwd = "123456" }, body = new { orderId = "SO2405180007", tableId = "A02", tableName = "大厅2号", optionType = PdaOption.OPTION_ALL_RUSH1 } };
            Assert.Equal((501, "实例化对象为空"), failure(post("/kds/orderOption", option)));
            // The refused option must leave no kds_option_task row.
            Assert.Equal(0L, Convert.ToInt64(scalar("select count(*) from kds_option_task")));
        }

        [Fact]
        public void checkDataChangeAnswersSettingsThenPluginError()
        {
            // Until a kds_device, a notch and a category exist, the answer is 501 with 基础配置信息不完整;
            // once all three are in place, the request reaches the plugin, which answers 实例化对象为空.
            Assert.Equal((501, "KDS基础配置信息不完整"), failure(post("/kds/checkDataChange", new { device = "TV-1" })));
            scalar("insert into kds_device(id, type, code, name) values(1, 'tv', 'TV-1', '热菜屏')");
            scalar("insert into kds_notch(id, name, autoRemind, devices, enable) values(1, '热菜档口', 0, '[1]', 1)");
            scalar("insert into kds_category(code, name, notchId, remindDiff, enable) values('01', '热菜', '1', 0, 1)");
            Assert.Equal((501, "实例化对象为空"), failure(post("/kds/checkDataChange", new { device = "TV-1" })));
        }
    }
}
