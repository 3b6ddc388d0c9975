/*
 * Runs the MiteDex user, basic-data and order services against a PosHttpServer on a free local
 * port, and compares what the services return with the data that server holds. The fixture starts
 * the server, clears the saved accessToken and points the database config at the server's address
 * before any test runs. The tests then call UserService, BasicService and OrderService directly.
 * Ordering and cancelling change the server's bills, so each test uses its own tables. Expected
 * values such as order number 7 on A02 rest on the server's starting bills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MiteDex.database;
using MiteDex.pda;
using MiteDex.pda.response.login;
using MiteDex.pda.util;
using PosServer;
using PosTunnel.database;
using PosTunnel.database.bo;
using PosTunnel.pda;
using PosTunnel.pda.bo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One POS stand-in for every test that goes through MiteDex: MiteDex keeps its POS address, its
    /// accessToken and 30-second food, note and table caches in statics, so its tests share one
    /// collection (run one after another) and one POS. Each test works on its own tables.
    /// </summary>
    public class PosFixture : IDisposable
    {
        public readonly PosHttpServer server;

        public PosFixture()
        {
            int port = ProgramHost.freePort();
            // The server stays up for the whole collection; xUnit calls Dispose once, after the
            // last test that shares this fixture.
            server = PosHttpServer.start(port);
            // A token from an earlier POS would be kept and refused by this one.
            ConstantUrl.accessToken = "";
            IDbConfigService config = new DbConfigService();
            // The dataSource is the server's URL, and the account 1001/123456 matches the waiter
            // that the order helper below sends.
            config.resetConnection(new ConfigBO { dataSource = $"http://127.0.0.1:{port}", userId = "1001", userPwd = "123456" }, out string error);
        }

        public void Dispose()
        {
            server.stop();
        }
    }

    /// <summary>
    /// The collection name ties this fixture to MiteDexTest, so xUnit builds one PosFixture and
    /// passes it to every test's constructor.
    /// </summary>
    [CollectionDefinition("MiteDex")]
    public class MiteDexCollection : ICollectionFixture<PosFixture>
    {
    }

    [Collection("MiteDex")]
    public class MiteDexTest
    {
        private readonly PosFixture pos;
        /// <summary>
        /// xUnit builds a new MiteDexTest for each test, so these services are fresh per test.
        /// </summary>
        private readonly IBasicService basic = new BasicService();
        private readonly IOrderService orders = new OrderService();

        public MiteDexTest(PosFixture pos)
        {
            this.pos = pos;
        }

        /// <summary>
        /// Every order comes from PDA-1 for two people under waiter 1001; a test that orders twice
        /// on one table uses a distinct serial each time (S-A02 and S-A02-X).
        /// </summary>
        private static DishOrderBO order(string tableId, string serial, params DishMenuBO[] dishes)
        {
            return new DishOrderBO { device = "PDA-1", serial = serial, waiterCode = "1001", waiterPwd = "123456", peopleNum = 2, tableId = tableId, dishMenus = dishes.ToList() };
        }

        private static DishMenuBO dish(string menuId, string menuName, decimal quantity, decimal price, string unit)
        {
            return new DishMenuBO { menuId = menuId, menuName = menuName, quantity = quantity, price = price, unit = unit };
        }

        [Fact]
        public void login()
        {
            IUserService users = new UserService();
            UserBO user = users.login(new UserBO { code = "1002", pwd = "888888" }, out string error);
            Assert.Equal("", error);
            LoginData data = Assert.IsType<LoginData>(user.data);
            Assert.NotEmpty(data.accessToken);
            Assert.Equal("示例餐厅", data.saasIniInfo.shopName);

            // With a wrong password, login still returns a UserBO but its data is null, and the
            // POS message comes back as the error.
            user = users.login(new UserBO { code = "1002", pwd = "111111" }, out error);
            Assert.Equal("账号或密码错误", error);
            Assert.Null(user.data);
        }

        [Fact]
        public void downData()
        {
            Assert.Equal(new[] { "01 热菜", "02 主食" }, basic.loadCategory().Select(c => c.id + " " + c.name));
            List<MenuBO> menus = basic.loadMenu();
            Assert.Equal(new[] { "0101", "0102", "0201", "0202" }, menus.Select(m => m.id));
            // Menus keep the server's order, so index 1 is 0102 and index 3 is 0202, the custom
            // dish.
            MenuBO fish = menus[1];
            Assert.Equal(("鲈鱼", "01", false), (fish.name, fish.categoryId, fish.customMenu));
            Assert.Equal(new[] { ("条", 88m), ("半条", 48m) }, fish.unitData.Select(u => (u.unit, u.price)));
            Assert.True(menus[3].customMenu);
            Assert.Equal(new[] { "0", "20", "30" }, basic.loadAnnotateType().Select(t => t.id));
            // Notes of type 10 are 总注 (0) and above 30 are left out; the making methods follow.
            Assert.Equal(new[] { "N1 0", "N2 20", "N3 30", "少油 20", "清蒸 20", "红烧 20" }, basic.loadAnnotate().Select(a => a.id + " " + a.annotateTypeId));
            // A making method that is also a note (红烧) is named by the note's id.
            Assert.Equal(new[] { "0101 少油", "0102 清蒸", "0102 N2" }, basic.loadMenuNote().Select(n => n.menuId + " " + n.noteId));
        }

        [Fact]
        public void hallsAndTables()
        {
            Assert.Equal(new[] { "A 大厅", "B 包间" }, basic.loadHall().Select(h => h.id + " " + h.name));
            List<TableBO> tables = basic.loadTable();
            Assert.Equal(8, tables.Count);
            TableBO table = tables.Single(t => t.code == "B02");
            // B02 has no bill (see queryOrderOfFreeTableIsRefused) and shows status 10; A03, which
            // has a bill, shows 20.
            Assert.Equal(("T-B02", "包间2号", "B", "10"), (table.id, table.name, table.hallId, table.status));
            Assert.Equal("20", tables.Single(t => t.code == "A03").status);
        }

        [Fact]
        public void dishOrderOpensFreeTable()
        {
            string number = orders.dishOrder(order("A01", "S-A01", dish("0102", "鲈鱼", 1, 88, "条")), out string error);
            Assert.Equal("", error);
            OrderInfoBO bill = orders.queryOrder("A01", out error);
            // The returned number is the last four digits of the bill's orderId parsed as an int,
            // so leading zeros drop: an id ending in 0021 gives "21".
            Assert.Equal(int.Parse(bill.orderId.Substring(bill.orderId.Length - 4)).ToString(), number);
            OrderDetailBO line = Assert.Single(bill.details);
            Assert.Equal(("0102", "鲈鱼", 1m, 88m, "条"), (line.menuId, line.menuName, line.quantity, line.price, line.unit));
        }

        [Fact]
        public void dishOrderAddsToBill()
        {
            string number = orders.dishOrder(order("A02", "S-A02", dish("0201", "米饭", 2, 2, "碗")), out string error);
            Assert.Equal("", error);
            Assert.Equal("7", number);
            OrderInfoBO bill = orders.queryOrder("A02", out error);
            Assert.Equal(new[] { ("0101", 1m), ("0201", 2m) }, bill.details.Select(d => (d.menuId, d.quantity)));
            // A02 already held one 0101; the rice adds 2 × 2 = 4, so 42 means the existing 0101
            // line is priced 38.
            Assert.Equal(42m, bill.amount);
        }

        [Fact]
        public void dishOrderOfUnknownDishIsRefused()
        {
            string number = orders.dishOrder(order("A02", "S-A02-X", dish("0999", "龙虾", 1, 188, "只")), out string error);
            // An unknown menuId gives an empty number and menuName followed by ",不存在".
            Assert.Equal("", number);
            Assert.Equal("龙虾,不存在", error);
        }

        [Fact]
        public void dishOrderInUnknownUnitReportsError()
        {
            string number = orders.dishOrder(order("B01", "S-B01", dish("0101", "宫保鸡丁", 1, 38, "大份")), out string error);
            // An unknown unit on a known dish gives a null number, not the empty string an unknown
            // dish gives, so callers must handle both.
            Assert.Null(number);
            Assert.NotEmpty(error);
        }

        [Fact]
        public void queryOrder()
        {
            OrderInfoBO bill = orders.queryOrder("A03", out string error);
            Assert.Equal("", error);
            // 94 is 1 × 88 for the fish plus 3 × 2 for the rice.
            Assert.Equal(("A03", "SO2405180012", 94m), (bill.tableId, bill.orderId, bill.amount));
            Assert.Equal(new[] { ("I12-1", "0102", "鲈鱼", 1m, 88m, "条"), ("I12-2", "0201", "米饭", 3m, 2m, "碗") },
                bill.details.Select(d => (d.detailId, d.menuId, d.menuName, d.quantity, d.price, d.unit)));
        }

        [Fact]
        public void queryOrderOfFreeTableIsRefused()
        {
            Assert.Null(orders.queryOrder("B02", out string error));
            Assert.Equal("订单不存在或已结账", error);
        }

        [Fact]
        public void queryOrderOfBillWithoutDishes()
        {
            OrderInfoBO bill = orders.queryOrder("A05", out string error);
            Assert.Equal("", error);
            Assert.Equal(("SO2405180020", 0m), (bill.orderId, bill.amount));
            // A bill with no dishes comes back with an empty details list, not null, and amount 0.
            Assert.Empty(bill.details);
        }

        [Fact]
        public void cancelOrder()
        {
            OrderInfoBO bill = orders.queryOrder("A04", out string error);
            bill.waiterCode = "1002";
            bill.waiterPwd = "888888";
            // optionNum is the quantity to take off each line: one from I15-1 and two from the
            // second line. Afterwards I15-1 remains with quantity 1 and the second line is gone.
            bill.details[0].optionNum = 1;
            bill.details[1].optionNum = 2;
            Assert.True(orders.cancelOrder(bill, out error));
            Assert.Equal("", error);
            bill = orders.queryOrder("A04", out error);
            OrderDetailBO line = Assert.Single(bill.details);
            Assert.Equal(("I15-1", 1m), (line.detailId, line.quantity));
        }

        [Fact]
        public void cancelOrderWithoutDishesReportsError()
        {
            OrderInfoBO bill = new OrderInfoBO { waiterCode = "1002", waiterPwd = "888888", tableId = "A04", orderId = "SO2405180015" };
            // A bill without details is refused with false and an error, even with a valid waiter
            // and orderId.
            Assert.False(orders.cancelOrder(bill, out string error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void printOrder()
        {
            Assert.True(orders.printOrder("A03", out string error));
            Assert.Equal("", error);
            // printCount counts the print requests the server received for that orderId.
            Assert.Equal(1, pos.server.printCount("SO2405180012"));
        }
    }
}
