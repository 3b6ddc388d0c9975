/*
 * Drives the plugin's order-pad (/pda) and kitchen-screen (/kds) jobs end to end against the
 * running program, then checks what they wrote in the POS database through ProgramHost.pos and in
 * the local escort_server database through local(). Both classes belong to the "GalveVo"
 * collection and share one GalveVoProgram fixture, so every test works on its own tables and
 * orders to keep the seed rows of the others intact. Where HTTP can't reach a case, a test runs
 * code inside the program's domain with program.run and hands the result back through the domain's
 * "r" data slot. The screen tests open the program's forms on their UI thread and read what the
 * forms list and save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EscortService.escort.common.socket.service;
using EscortService.escort.service.kds;
using EscortService.escort.service.kds.plugin;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.model.system;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using Newtonsoft.Json.Linq;
using PosTunnel.kds.bo;
using PosTunnel.pda.bo;
using Sunny.UI;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;
using static Tests.WebTest;

namespace Tests
{
    /// <summary>
    /// GalveVo's jobs from the running program, as an order pad and a kitchen screen call them over
    /// HTTP, on the SQL Server stand-in's seed rows: each test keeps to its own tables and orders.
    /// </summary>
    [Collection("GalveVo")]
    public class GalveVoJobsTest
    {
        /// <summary>
        /// Device code sent with every /pda request, so all of this class's calls come from one
        /// pad.
        /// </summary>
        private const string DEVICE = "PDA-G";
        /// <summary>
        /// The shared fixture, handed in by xUnit's collection, whose program and domain the
        /// in-process checks use.
        /// </summary>
        private readonly GalveVoProgram galveVo;

        public GalveVoJobsTest(GalveVoProgram galveVo)
        {
            this.galveVo = galveVo;
        }

        /// <summary>
        /// Wraps the body with the device code, posts it, and fails the test with the whole answer
        /// as its message unless the code is 200. Callers get only the data part; cases that expect
        /// an error call post and failure directly instead.
        /// </summary>
        private static JToken pda(string path, object body)
        {
            JObject answer = post("/pda/" + path, new { device = DEVICE, body });
            Assert.True((int)answer["code"] == 200, answer.ToString());
            return answer["data"];
        }

        private static string details(JToken bill)
        {
            // Flattens a bill into "name quantity" pairs in the bill's own order; the "0.##"
            // format drops trailing zeros, so a quantity of 2.00 prints as "2" and 1.5 as "1.5".
            return string.Join(",", bill["details"].Select(d => d["menuName"] + " " + ((decimal)d["quantity"]).ToString("0.##")));
        }

        [Fact]
        public void peopleLoginChecksWaiterAndPasswordInPeopleInfo()
        {
            // The right code and password answer the waiter's name; a wrong password gives code
            // 501 with the account-or-password message.
            Assert.Equal("张三", (string)pda("peopleLogin", new { code = "1001", pwd = "123456" })["name"]);
            Assert.Equal((501, "账号或密码错误"), failure(post("/pda/peopleLogin", new { device = DEVICE, body = new { code = "1001", pwd = "888888" } })));
        }

        [Fact]
        public void downDataAnswersEachTableFromPosDatabase()
        {
            // Each table name is paired with the first row it should answer; menuNote rows carry
            // no name, so the ?? falls back to their menuId.
            foreach ((string table, string first) in new[] { ("category", "热菜"), ("menu", "宫保鸡丁"), ("annotateType", "口味"), ("annotate", "微辣"), ("menuNote", "101") })
            {
                JObject data = (JObject)post("/pda/downData", new { device = DEVICE, tableName = table })["data"];
                Assert.Equal((table, first), ((string)data["table"], (string)(data["data"][0]["name"] ?? data["data"][0]["menuId"])));
            }
            // The first menu row also carries its units, each with its own price, listed in the
            // order the POS answers them.
            JToken menu = post("/pda/downData", new { device = DEVICE, tableName = "menu" })["data"]["data"][0];
            Assert.Equal("份 38,小份 22", string.Join(",", menu["unitData"].Select(u => u["unit"] + " " + ((decimal)u["price"]).ToString("0.##"))));
        }

        [Fact]
        public void limitMenuAnswersDishesWithLittleOrNoStock()
        {
            JToken data = post("/pda/limitMenu", new { device = DEVICE })["data"]["data"];
            // Sorted ordinally so the check doesn't depend on the order the POS answers the
            // low-stock dishes in.
            Assert.Equal("102 清蒸鲈鱼,103 水煮牛肉,104 红烧肉", string.Join(",", data.Select(m => m["id"] + " " + m["name"]).OrderBy(m => m, StringComparer.Ordinal)));
        }

        [Fact]
        public void dishOrderOpensFreeTableWithItsAutoDishesOncePerSerial()
        {
            // The serial sits both at the top level and in the body, and the same object is posted
            // twice below.
            object request = new
            {
                device = DEVICE, serial = "G-4",
                body = new
                {
                    device = DEVICE, serial = "G-4", waiterCode = "1001", waiterPwd = "123456", peopleNum = 3, tableId = "4",
                    dishMenus = new[] { new { menuId = "104", menuName = "红烧肉", quantity = 2, price = 48, unit = "份" } }
                }
            };
            // The answer's data is the new order number.
            string number = (string)post("/pda/dishOrder", request)["data"];
            // A second post with the same serial answers the same number instead of opening
            // another order.
            Assert.Equal(number, (string)post("/pda/dishOrder", request)["data"]);
            // The local pda_order row ties the serial to the order it produced.
            Assert.Equal(number, (string)local("select order_id from pda_order where serial = 'G-4'"));
            JToken bill = pda("queryOrder", new { tableId = "4" });
            // Besides the ordered dish, the bill holds an automatic tea-seat line whose quantity
            // follows peopleNum, here 3.
            Assert.Equal((number, "红烧肉 2,茶位 3"), ((string)bill["orderId"], details(bill)));
            // The table's status becomes C, the order amount 105 covers both bill lines, and the
            // dish's stock of 104 is left at 6.
            Assert.Equal("C 105 6", ProgramHost.pos("select concat_ws(' ', t.status, o.amount::int, m.quantity::int) from tables t join orders o on o.tableid = t.id join menu m on m.id = 104 where t.id = 4"));
            // Two lines of one dish count together against its stock of 6.
            object twoLines = new
            {
                device = DEVICE, serial = "G-4b",
                body = new
                {
                    device = DEVICE, serial = "G-4b", waiterCode = "1001", waiterPwd = "123456", peopleNum = 3, tableId = "4",
                    dishMenus = new[] { new { menuId = "104", menuName = "红烧肉", quantity = 4, price = 48, unit = "份" }, new { menuId = "104", menuName = "红烧肉", quantity = 3, price = 48, unit = "份" } }
                }
            };
            // The refusal names the dish, the summed quantity 4 + 3 = 7 and the stock 6, and ends
            // with a newline.
            Assert.Equal((501, "[红烧肉]不足，已点[7]--库存[6]\n"), failure(post("/pda/dishOrder", twoLines)));
        }

        [Fact]
        public void queryOrderAnswersOpenBillOfTable()
        {
            // Table 2 holds seed order 1 with one dish.
            JToken bill = pda("queryOrder", new { tableId = "2", waiterCode = "1001", waiterPwd = "123456" });
            Assert.Equal(("1", "2", "宫保鸡丁 2"), ((string)bill["orderId"], (string)bill["tableId"], details(bill)));
            // Table 5 has no open bill, so the job answers 501.
            Assert.Equal((501, "订单不存在或已结账"), failure(post("/pda/queryOrder", new { device = DEVICE, body = new { tableId = "5" } })));
        }

        [Fact]
        public void printOrderQueuesConsumptionSlip()
        {
            // The job answers true once the print is queued.
            Assert.True((bool)pda("printOrder", new { tableId = "2" }));
            // The queued print job of order 1 is a consumption slip.
            Assert.Equal("消费单", ProgramHost.pos("select billtype from printjob where orderid = 1"));
        }

        [Fact]
        public void cancelOrderTakesDishesOffBillAndBackIntoStock()
        {
            // The bill is read, edited and sent back as the body of cancelOrder.
            JToken bill = pda("queryOrder", new { tableId = "6", waiterCode = "1001", waiterPwd = "123456" });
            // optionNum on a detail is the quantity to cancel; the first two details get 1 each.
            bill["details"][0]["optionNum"] = 1;
            bill["details"][1]["optionNum"] = 1;
            Assert.True((bool)pda("cancelOrder", bill));
            // Only the rice is left, so both edited lines came off the bill.
            Assert.Equal("米饭 1", details(pda("queryOrder", new { tableId = "6" })));
            // The fish's stock takes the dish back; the rice stays unlimited (-1).
            Assert.Equal("2 6 -1", ProgramHost.pos("select concat_ws(' ', amount::int, (select quantity::int from menu where id = 102), (select quantity::int from menu where id = 201)) from orders where id = 4"));
        }

        [Fact]
        public void modifyOrderChangesQuantityOfDish()
        {
            JToken bill = pda("queryOrder", new { tableId = "7", waiterCode = "1001", waiterPwd = "123456" });
            // optionType tells modifyOrder which change to make; with option-modify, optionNum is
            // the dish's new quantity.
            bill["optionType"] = "option-modify";
            bill["details"][0]["optionNum"] = 3;
            Assert.True((bool)pda("modifyOrder", bill));
            Assert.Equal("宫保鸡丁 3", details(pda("queryOrder", new { tableId = "7" })));
            // Order 5's amount follows the new quantity.
            Assert.Equal(114, ProgramHost.pos("select amount::int from orders where id = 5"));
            // Serving no dishes fails in the POS, and the plugin answers false with its error.
            galveVo.program.run(() => AppDomain.CurrentDomain.SetData("r", OrderDataService.getInstance().modifyOrder(new OrderInfoBO { orderId = "5", waiterCode = "1001", waiterPwd = "123456", optionType = "option-tag", details = new List<OrderDetailBO>() }, out string error) + " " + error));
            Assert.Equal("False 划菜失败", galveVo.program.domain.GetData("r"));
        }

        private static object local(string text)
        {
            // Runs one statement on the local escort_server database and answers its scalar
            // result.
            return ProgramHost.sql("escort_server", text);
        }

        [Fact]
        public void waiterLoginChecksWaiterInPosDatabase()
        {
            // The kitchen screen's login takes the waiter's code and password in a waiter object
            // and answers the waiter back.
            Assert.Equal("1002", (string)post("/kds/waiterLogin", new { device = "KDS-G", waiter = new { waiterCode = "1002", waiterPwd = "888888" } })["data"]["waiterCode"]);
            // FileShare.ReadWrite lets the test read the log while the running program still holds
            // it open for writing.
            using (StreamReader log = new StreamReader(new FileStream(Path.Combine("log", "escort.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // The last successful login line in the log shows the password masked with
                // asterisks.
                Assert.EndsWith("{\"waiterCode\":\"1002\",\"waiterPwd\":\"******\"}}", log.ReadToEnd().Split('\n').Last(l => l.Contains("用户登录接口：{\"code\":200")).TrimEnd());
            }
            // This waiter's password differs from the other waiter's, and using the wrong one
            // gives 501.
            Assert.Equal((501, "账号或密码错误"), failure(post("/kds/waiterLogin", new { device = "KDS-G", waiter = new { waiterCode = "1002", waiterPwd = "123456" } })));
        }

        [Fact]
        public void orderQueryAnswersOpenOrdersWithTheirDishesAndTimes()
        {
            // Picks order 1 out of every open order the screen is sent.
            JToken order = post("/kds/orderQuery", new { device = "KDS-G", waiter = new { waiterCode = "1001" } })["data"].Single(o => (string)o["orderId"] == "1");
            // makeTime is 30 for this order, and table and name come from the POS.
            Assert.Equal(("2", "大厅2号", 30), ((string)order["tableId"], (string)order["tableName"], (int)order["makeTime"]));
            Assert.Equal("1 宫保鸡丁", string.Join(",", order["details"].Select(d => d["detailId"] + " " + d["menuName"])));
            // The countdown is read as a range because it depends on the clock at the moment of
            // the request.
            Assert.InRange((int)order["countDown"], 19, 21);
            // A blank or unreadable setting keeps its default.
            KdsOrderBO configured = new KdsOrderBO { orderId = "0", dishTime = "2026-01-01 12:00:00", describe = "" };
            // makeTime "40" is read as a number, a blank preWarn and a non-numeric tryWarn are
            // skipped.
            KdsBaseService.buildOrderConfig(configured, new SysConfig { context = "{\"makeTime\":\"40\",\"preWarn\":\"\",\"tryWarn\":\"x\"}" });
            // So makeTime takes 40 while preWarn and tryWarn keep 10 and 5.
            Assert.Equal((40, 10, 5), (configured.makeTime, configured.preWarn, configured.tryWarn));
        }

        private static bool screenConnected()
        {
            // Reads MessageService's private static session manager by reflection; it is null
            // until the WebSocket service has started.
            object sessions = typeof(MessageService).GetField("sessions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // True once at least one screen holds a session.
            return sessions != null && ((WebSocketSessionManager)sessions).Count > 0;
        }

        [Fact]
        public void orderOptionRushesWholeOrderInPosAndScreensHearIt()
        {
            // Written on the socket's event thread; received.Wait orders that write before the
            // read below.
            string heard = null;
            using (ManualResetEventSlim received = new ManualResetEventSlim())
            using (WebSocket screen = new WebSocket("ws://127.0.0.1:" + ProgramHost.PORT + "/ws"))
            {
                // Keeps the first message's text and releases the wait.
                screen.OnMessage += (sender, e) => { heard = e.Data; received.Set(); };
                screen.Connect();
                // Waits until the program itself counts the session, since a broadcast sent before
                // then would not reach this screen.
                ProgramHost.waitFor(() => (bool)galveVo.program.get(() => AppDomain.CurrentDomain.SetData("r", screenConnected())), "the screen's session");
                // option-all-rush1 asks for the whole order to be rushed.
                object option = new { device = "KDS-G", waiter = new { waiterCode = "1002", waiterPwd = "888888" }, body = new { orderId = "2", tableId = "3", tableName = "大厅3号", optionType = "option-all-rush1" } };
                Assert.Equal(200, (int)post("/kds/orderOption", option)["code"]);
                // Gives the broadcast up to ten seconds.
                Assert.True(received.Wait(10000), "no message on /ws");
            }
            // Screens get a sound command for tv devices naming the table and the rush.
            Assert.Equal("{\"cmd\":\"sound\",\"type\":\"tv\",\"message\":\"【大厅3号】全单加急\"}", heard);
            // Every detail of order 2 now has a hurry count of 1, and the same query expects 2
            // detail rows under orderid -2.
            Assert.Equal("1,1 2", ProgramHost.pos("select string_agg(hurrymenunum::text, ',' order by id) || ' ' || (select count(*) from detail where orderid = -2) from detail where orderid = 2"));
            // The first errorprint row carries the hall, table, order number, waiter and the rush
            // text.
            Assert.Equal("厅名:大厅 餐桌:大厅3号 单号：2\t\t李四\t催菜", ProgramHost.pos("select describe from errorprint order by id limit 1"));
            // The local kds_option_task row records the order and table of the step.
            Assert.Equal("2 3", local("select concat_ws(' ', orderId, tableId) from kds_option_task"));
            // Serving no dishes fails in the POS, and the plugin answers false with its error.
            galveVo.program.run(() => AppDomain.CurrentDomain.SetData("r", KdsOrderOptionService.getInstance().modifyOrder(new KdsOrderBO { orderId = "2", waiterCode = "1002", waiterPwd = "888888", optionType = "option-tag", details = new List<KdsDetailBO>() }, out string error) + " " + error));
            Assert.Equal("False 划菜失败", galveVo.program.domain.GetData("r"));
        }

        [Fact]
        public void checkDataChangeGivesEachTvScreenTheDishesOfItsCategories()
        {
            // Two tv devices, ids 11 and 12, one for hot dishes and one for staples.
            local("insert into kds_device(id, type, code, name) values(11, 'tv', 'TV-HOT', '热菜屏'), (12, 'tv', 'TV-RICE', '主食屏')");
            // Each notch lists its screen by device id in a JSON array.
            local("insert into kds_notch(id, name, autoRemind, devices, enable) values(11, '热菜档口', 0, '[11]', 1), (12, '主食档口', 0, '[12]', 1)");
            // Each category is sent to a notch by notchId, so category 1 reaches device 11 and
            // category 2 device 12.
            local("insert into kds_category(code, name, notchId, remindDiff, enable) values('1', '热菜', '11', 0, 1), ('2', '主食', '12', 0, 1)");
            // A single request answers an entry for every tv screen, keyed by device code, not
            // only for the asking one.
            JToken screens = post("/kds/checkDataChange", new { device = "TV-HOT" })["data"];
            // Lists the dish names of order 2 on the given screen.
            Func<string, string> dishes = code => string.Join(",", screens[code].Single(o => (string)o["orderId"] == "2")["details"].Select(d => d["menuName"]));
            // Order 2's fish goes only to the hot-dish screen and its rice only to the staples
            // screen.
            Assert.Equal(("清蒸鲈鱼", "米饭"), (dishes("TV-HOT"), dishes("TV-RICE")));
        }
    }

    /// <summary>GalveVo's data in the program's screens: 基础配置's waiters and tables, KDS订单 and its order form.</summary>
    [Collection("GalveVo")]
    public class GalveVoScreenTest
    {
        /// <summary>
        /// The program host shared with the jobs tests through the collection fixture.
        /// </summary>
        private readonly ProgramHost program;

        public GalveVoScreenTest(GalveVoProgram galveVo)
        {
            program = galveVo.program;
        }

        [Fact]
        public void settingsFormTestsAndSavesGalveVoOnPosDatabase()
        {
            // Slot "plugin" holds the settings form's field values in order: code, host, user,
            // password and database.
            program.domain.SetData("plugin", new[] { "GalveVo", "127.0.0.1", "sa", "123456", "pos" });
            // Slot "clicks" holds the buttons to press in order: test the connection first, then
            // OK.
            program.domain.SetData("clicks", new[] { "btnTest", "btnOK" });
            // The answer joins the form's version line and the message the connection test showed.
            Assert.Equal("插件版本：V1.0.3\nsuccess:收银连接测试成功", program.get(PluginTest.useSettingsForm));
            // The saved plugin is read back from the local configuration.
            PdaPlugin saved = ConfigService.queryPlugin();
            Assert.Equal(("GalveVo", "127.0.0.1", "pos"), (saved.pluginCode, saved.dbHost, saved.dbName));
        }

        [Fact]
        public void stepupPageSavesTheTablesOfAWaiterFromPos()
        {
            // WinForms controls may only be touched on the thread that made them, so the whole
            // walk through the page runs on the UI thread.
            program.run(() => ProgramHost.onUi(() =>
            {
                FormsTest.listen();
                FormsTest.click("基础配置");
                Control page = FormsTest.find(Application.OpenForms[0], "KdsStepupPage");
                ListBox users = (ListBox)FormsTest.find(page, "userListBox");
                // The waiter list is read before a waiter is picked.
                string listed = string.Join(",", users.Items.Cast<string>());
                // Picking a waiter makes the page show that waiter's tables.
                users.SelectedItem = "李四";
                TreeView tables = (TreeView)FormsTest.find(page, "tableTreeView");
                string tree = string.Join(";", tables.Nodes.Cast<TreeNode>().Select(h => h.Text + ":" + string.Join(",", h.Nodes.Cast<TreeNode>().Select(t => t.Text))));
                // Ticks the second table of the second hall; saving stores it by its table id.
                tables.Nodes[1].Nodes[1].Checked = true;
                ((UIButton)FormsTest.find(page, "userBtnSave")).PerformClick();
                AppDomain.CurrentDomain.SetData("r", listed + "|" + tree);
            }));
            // Both waiters are listed, and the tables are grouped under their halls.
            Assert.Equal("张三,李四|大厅:大厅1号,大厅2号,大厅3号,大厅5号,大厅6号,大厅7号;包间:包间1号,包间2号", program.domain.GetData("r"));
            // Slot "said" holds the messages the program showed, each ending in a semicolon.
            Assert.Equal("success:保存成功;", program.domain.GetData("said"));
            // The waiter's user_config row, keyed by waiter code, holds the ticked tables' ids as
            // a JSON array.
            Assert.Equal("[\"8\"]", ProgramHost.sql("escort_server", "select context from sys_config where code = 'user_config' and name = '1002'"));
        }

        [Fact]
        public void orderPageListsPosOrdersAndItsFormServesADishAsTheWaiterTypedIn()
        {
            program.run(() =>
            {
                // Records the messages the program shows into "said".
                FormsTest.listen();
                FormsTest.click("KDS订单");
                ProgramHost.onUi(() =>
                {
                    Control page = FormsTest.find(Application.OpenForms[0], "KdsOrderPage");
                    // The page's waiter code and password fields are filled in before the row is
                    // clicked, as the form needs a waiter to act.
                    FormsTest.find(page, "textCode").Text = "1001";
                    FormsTest.find(page, "textPwd").Text = "123456";
                });
                // The hook is set before the row is clicked so it runs when the order form
                // appears: it ticks the rice and presses the serve-out button.
                FormEx.Shown = form =>
                {
                    FormsTest.find(form, "layoutPanel").Controls.OfType<CheckBox>().Single(c => c.Text == "米饭").Checked = true;
                    ((UIButton)FormsTest.find(form, "btnSelectOut")).PerformClick();
                };
                // Clicks the row of order 6 in the page's order grid.
                FormsTest.clickRow("KdsOrderPage", "orderId", "6", true);
                ProgramHost.onUi(() =>
                {
                    DataGridView grid = (DataGridView)FormsTest.find(FormsTest.find(Application.OpenForms[0], "KdsOrderPage"), "dataGridViewDetail");
                    // Keeps the first three order rows after an ordinal sort, so the check doesn't
                    // depend on the grid's order.
                    AppDomain.CurrentDomain.SetData("r", string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["orderId"].Value + " " + r.Cells["tableName"].Value).OrderBy(o => o, StringComparer.Ordinal).Take(3)));
                });
            });
            Assert.Equal("1 大厅2号,2 大厅3号,4 大厅6号", program.domain.GetData("r"));
            Assert.Equal("success:操作成功;", program.domain.GetData("said"));
            // The rice's detail row in the POS is now marked as served.
            Assert.Equal(1, ProgramHost.pos("select outtag from detail where id = 9"));
        }
    }
}
