/*
 * Starts the program once for the class on an empty server, lets it build escort_server, and then
 * calls the local record services straight from the test thread as the program calls them. Every
 * test goes through the services and checks through raw queries on escort_server, using count()
 * for numbers. The tests share that one database, so each works with its own codes and ids, and
 * most remove what they made so that later counts stay exact. Only createDatabase runs inside the
 * program, through program.run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EscortService.escort.constant;
using EscortService.escort.service;
using EscortService.escort.service.kds.local;
using EscortService.escort.service.kds.local.filter;
using EscortService.escort.service.model.kds;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.model.system;
using EscortService.escort.service.pda;
using EscortService.escort.service.system;
using PosTunnel.pda.bo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The local database records (J35): the program makes escort_server on an empty server, then
    /// its record services are called as the program calls them.
    /// </summary>
    public class LocalRecordsTest : IClassFixture<LocalRecordsTest.Started>
    {
        /// <summary>The program, started once on an empty server for the whole class.</summary>
        public class Started : IDisposable
        {
            /// <summary>
            /// Made once when xUnit first creates the fixture, before any test of the class runs.
            /// </summary>
            public readonly ProgramHost host = new ProgramHost(true);

            public void Dispose()
            {
                // Stops the program after the last test of the class.
                host.Dispose();
            }
        }

        private readonly ProgramHost program;

        public LocalRecordsTest(Started fixture)
        {
            program = fixture.host;
        }

        private static long count(string sql)
        {
            // Convert rather than a cast, so whichever numeric type the scalar comes back as is
            // accepted.
            return Convert.ToInt64(ProgramHost.sql("escort_server", sql));
        }

        private static string schema()
        {
            // Joins with "|" the table count, the db_version and local_port values, how many rows
            // those two keys have, and the pda_home row count.
            return string.Join("|",
                count("select count(*) from information_schema.TABLES where table_schema='escort_server'"),
                ProgramHost.sql("escort_server", "select context from sys_config where code='db_version'"),
                ProgramHost.sql("escort_server", "select context from sys_config where code='local_port'"),
                count("select count(*) from sys_config where code in ('db_version','local_port')"),
                count("select count(*) from pda_home"));
        }

        [Fact]
        public void createDatabaseMakesTheTablesOnceAndASecondRunChangesNothing()
        {
            // 21 tables, version 1, port 8088, each key once and one seeded home row.
            Assert.Equal("21|1|8088|2|1", schema());
            // A second run of createDatabase inside the program must leave all of that as it was.
            program.run(() => DbHelper.createDatabase());
            Assert.Equal("21|1|8088|2|1", schema());
        }

        [Fact]
        public void configKeepsASettingAUsersSettingAndThePlugin()
        {
            ConfigService.saveOrUpdate(ConfigService.KDS_CONFIG, "{\"makeTime\":\"10\"}");
            // Saving the same setting again overwrites it, so only one kds_config row exists.
            ConfigService.saveOrUpdate(ConfigService.KDS_CONFIG, "{\"makeTime\":\"20\"}");
            Assert.Equal("{\"makeTime\":\"20\"}", ConfigService.queryConfig(ConfigService.KDS_CONFIG).context);
            Assert.Equal(1, count("select count(*) from sys_config where code='kds_config'"));

            // User settings are keyed by code and name, so two waiters keep separate rows.
            ConfigService.saveOrUpdate(ConfigService.USER_CONFIG, "w1", "a");
            ConfigService.saveOrUpdate(ConfigService.USER_CONFIG, "w2", "b");
            // Saving for an existing name replaces that waiter's value only.
            ConfigService.saveOrUpdate(ConfigService.USER_CONFIG, "w1", "c");
            Assert.Equal("c", ConfigService.queryConfig(ConfigService.USER_CONFIG, "w1").context);
            Assert.Equal("b", ConfigService.queryConfig(ConfigService.USER_CONFIG, "w2").context);
            // A name that was never saved answers null.
            Assert.Null(ConfigService.queryConfig(ConfigService.USER_CONFIG, "w3"));

            // No plugin is configured in a new database.
            Assert.Null(ConfigService.queryPlugin());
            ConfigService.savePlugin(new PdaPlugin { pluginCode = "MiteDex", dbHost = "http://127.0.0.1:8081", dbUser = "admin", dbPwd = "密码" });
            PdaPlugin plugin = ConfigService.queryPlugin();
            // queryPlugin answers all four fields as they were saved.
            Assert.Equal("MiteDex|http://127.0.0.1:8081|admin|密码", string.Join("|", plugin.pluginCode, plugin.dbHost, plugin.dbUser, plugin.dbPwd));
            // The stored context doesn't hold the plugin code as plain text, though queryPlugin
            // returns it intact.
            Assert.DoesNotContain("MiteDex", ConfigService.queryConfig(ConfigService.PLUGIN_CONFIG).context);
        }

        [Fact]
        public void versionsAreKeptOnePerTypeFoundByNameAndRemoved()
        {
            string pda = SoftType.PDA().code;
            VersionService.saveOrModify(new SysVersion { type = pda, code = pda, name = "手持端", version = "1.0" });
            // A second save of the same type replaces the version instead of adding a row.
            VersionService.saveOrModify(new SysVersion { type = pda, code = pda, name = "手持端", version = "2.0" });
            VersionService.saveOrModify(new SysVersion { type = SoftType.TV().code, code = SoftType.TV().code, name = "电视端", version = "1.0" });
            SysVersion saved = VersionService.queryVersion(pda);
            Assert.Equal("2.0", saved.version);

            int total = 0;
            // dataLike matches the name; total is filled through ref with the number of matches.
            List<SysVersion> found = VersionService.query(new BaseFilter { dataLike = "手持" }, ref total);
            Assert.Equal(1, total);
            Assert.Equal(saved.id, found.Single().id);

            // A version that already has an id is updated in place.
            saved.version = "3.0";
            VersionService.saveOrModify(saved);
            Assert.Equal("3.0", VersionService.query(saved.id).version);
            // remove answers the number of rows removed.
            Assert.Equal(1, VersionService.remove(saved.id));
            Assert.Null(VersionService.queryVersion(pda));
        }

        [Fact]
        public void pdaDevicesAreSavedOncePerCodePagedCountedAndRemoved()
        {
            // A new device gets an id above zero.
            PdaDevice first = DeviceService.saveOrUpdate(new PdaDevice { code = "pda-1", name = "一号", enable = true });
            Assert.True(first.id > 0);
            // Saving again with the same code answers the same id and takes the new name.
            Assert.Equal(first.id, DeviceService.saveOrUpdate(new PdaDevice { code = "pda-1", name = "新一号", enable = true }).id);
            // A device saved without enable is still counted.
            PdaDevice second = DeviceService.saveOrUpdate(new PdaDevice { code = "pda-2", name = "二号" });
            Assert.Equal(2, DeviceService.totalNum());
            Assert.Equal("新一号", DeviceService.query("pda-1").name);

            int total = 0;
            // Called with 2 and 1, the page holds only the second device, while total still counts
            // both.
            List<PdaDevice> page = DeviceService.queryPage(2, 1, ref total);
            Assert.Equal(2, total);
            Assert.Equal("pda-2", page.Single().code);

            Assert.Equal(1, DeviceService.remove(first.id));
            Assert.Equal(1, DeviceService.remove(second.id));
            Assert.Equal(0, DeviceService.totalNum());
        }

        [Fact]
        public void homeSettingsStayOneRowThatSavesOverwrite()
        {
            // The seeded home row starts with queryTable and syncSold set and customMenu cleared.
            PdaHome seeded = HomeService.query();
            Assert.True(seeded.queryTable && seeded.syncSold && !seeded.customMenu);
            // Saved without an id, the settings still land on the seeded row.
            HomeService.saveOrUpdate(new PdaHome { company = "小店", customMenu = true, resetScreen = 30 });
            PdaHome home = HomeService.query();
            Assert.Equal(seeded.id, home.id);
            // Every field is overwritten: queryTable, not given, turns false, and resetScreen
            // takes 30.
            Assert.Equal("小店|True|False|30", string.Join("|", home.company, home.customMenu, home.queryTable, home.resetScreen));
            Assert.Equal(1, count("select count(*) from pda_home"));
        }

        [Fact]
        public void menuLimitsAreKeptPerMenuAndAppliedToTheMenus()
        {
            // A limit with an empty menuId isn't kept, so only m1's row counts below.
            MenuService.saveOrModify(new PdaMenu { menuId = "", dishMinNum = 1, dishMaxNum = 1 });
            MenuService.saveOrModify(new PdaMenu { menuId = "m1", dishMinNum = 1, dishMaxNum = 5 });
            // A second save for m1 replaces its limits.
            MenuService.saveOrModify(new PdaMenu { menuId = "m1", dishMinNum = 2, dishMaxNum = 4 });
            PdaMenu limit = MenuService.queryByMenuId("m1");
            Assert.Equal(2m, limit.dishMinNum);
            Assert.Equal(1, count("select count(*) from pda_menu"));

            limit.dishMaxNum = 6;
            // The record read back carries its id, so this updates the same row.
            MenuService.saveOrModify(limit);
            string error;
            // buildMenus copies saved limits onto the menus given; error comes back empty when all
            // goes well.
            List<MenuBO> menus = MenuService.buildMenus(new List<MenuBO> { new MenuBO { id = "m1" }, new MenuBO { id = "m2", dishMaxNum = -1 } }, out error);
            Assert.Equal("", error);
            // m1 takes its saved 2 and 6, read back with two decimal places; m2 has no saved
            // limit, so its minimum stays 0 and its given -1 maximum stays.
            Assert.Equal("2.00|6.00|0|-1", string.Join("|", menus[0].dishMinNum, menus[0].dishMaxNum, menus[1].dishMinNum, menus[1].dishMaxNum));
        }

        [Fact]
        public void notchesAreFilteredByNameKeptEnabledOrNotAndRemoved()
        {
            // saveOrModify answers the saved notch with its new id.
            KdsNotch hot = KdsNotchService.saveOrModify(new KdsNotch { name = "热菜档口", autoRemind = 10, devices = "tv-1", enable = true });
            KdsNotch cold = KdsNotchService.saveOrModify(new KdsNotch { name = "凉菜档口", enable = true });
            cold.enable = false;
            // Saving the disabled notch again updates it by id.
            KdsNotchService.saveOrModify(cold);

            int total = 0;
            // The name filter finds only the hot-dish notch and sets total to 1.
            Assert.Equal(hot.id, KdsNotchService.query(new BaseFilter { dataLike = "热菜" }, ref total).Single().id);
            Assert.Equal(1, total);
            // queryValid answers only the enabled notch, while query() answers both.
            Assert.Equal(hot.id, KdsNotchService.queryValid().Single().id);
            Assert.Equal(2, KdsNotchService.query().Count);
            Assert.Equal("tv-1", KdsNotchService.query(hot.id).devices);

            // Removing the disabled notch leaves one, which removeAll then removes.
            Assert.Equal(1, KdsNotchService.remove(cold.id));
            Assert.Equal(1, KdsNotchService.removeAll());
        }

        [Fact]
        public void kdsDevicesAreListedByType()
        {
            string tv = SoftType.TV().code;
            // batchSaveEntitys answers how many devices it saved.
            Assert.Equal(3, KdsDeviceService.batchSaveEntitys(new List<KdsDevice> {
                new KdsDevice { type = tv, code = "tv-1", name = "前厅电视" },
                new KdsDevice { type = tv, code = "tv-2", name = "后厨电视" },
                new KdsDevice { type = SoftType.PDA().code, code = "pda-1", name = "手持" } }));
            Assert.Equal(new[] { "tv-1", "tv-2" }, KdsDeviceService.query(tv).Select(it => it.code).OrderBy(it => it));
            // An empty type lists every device.
            Assert.Equal(3, KdsDeviceService.query("").Count);
            Assert.Equal(3, KdsDeviceService.removeAll());
        }

        [Fact]
        public void shopIsReadWithItsModulesAndARegistrationThatEditsInvalidate()
        {
            Assert.Null(ShopService.queryShop());
            // The shop is saved with two modules, three pads and one kitchen screen.
            ShopService.saveOrUpdate(new SysShop { userId = 7, macSerial = "00:11:22:33:44:55", name = "小店", moduleData = new List<SysShopModule> {
                new SysShopModule { code = ModuleType.PDA, num = 3 }, new SysShopModule { code = ModuleType.KDS, num = 1 } } });
            SysShop shop = ShopService.queryShop();
            Assert.Equal("小店", shop.name);
            Assert.Equal(2, shop.moduleData.Count);
            // The registration is valid right after a save through the service.
            Assert.True(shop.regValid);
            Assert.Equal(3, ShopService.moduleUseNum(ModuleType.PDA));
            // A module the shop doesn't have counts 0.
            Assert.Equal(0, ShopService.moduleUseNum(ModuleType.PAD));

            // A module count changed behind the service's back...
            ProgramHost.sql("escort_server", "update sys_shop_module set num = 30 where code = 'module-pda'");
            // ...makes the registration read back as invalid.
            Assert.False(ShopService.queryShop().regValid);
        }

        [Fact]
        public void customSqlAnswersRowsAffectedCountsAndErrors()
        {
            // A select answers its rows, each as a column-to-value dictionary.
            object row = CustomSqlService.customSqlList("select code from sys_config where code = 'local_port'").Single();
            Assert.Equal("local_port", ((IDictionary<string, object>)row)["code"]);
            // Upper-case keywords and leading whitespace or a newline are still read as a select.
            object upper = CustomSqlService.customSqlList("\n SELECT code FROM sys_config WHERE code = 'local_port'").Single();
            Assert.Equal("local_port", ((IDictionary<string, object>)upper)["code"]);
            // customSql answers the same rows as a table.
            Assert.Equal("local_port", CustomSqlService.customSql(" SELECT code FROM sys_config WHERE code = 'local_port'").Rows[0]["code"]);

            // Any other statement answers one row whose result is the number of rows changed, here
            // the two config keys.
            object changed = CustomSqlService.customSqlList("update sys_config set remark = 'r' where code in ('local_port', 'db_version')").Single();
            Assert.Equal("受影响行数：2", ((IDictionary<string, object>)changed)["result"]);
            // A failing statement answers one row whose result starts with the error text instead
            // of throwing.
            object failed = CustomSqlService.customSqlList("delete from no_such_table").Single();
            Assert.StartsWith("执行异常：", (string)((IDictionary<string, object>)failed)["result"]);
        }

        [Fact]
        public void kdsRecordsAreFilteredByTheirTextColumns()
        {
            // total is shared by every query below and ends with the last one's count.
            int total = 0;
            KdsCategoryService.batchSaveEntitys(new List<KdsCategory> { new KdsCategory { code = "c1", name = "热菜", enable = true }, new KdsCategory { code = "c2", name = "凉菜" } });
            Assert.Equal("c1", KdsCategoryService.query(new BaseFilter { dataLike = "热" }, ref total).Single().code);
            Assert.Equal("c1", KdsCategoryService.queryValid().Single().code);
            KdsGoodService.batchSaveEntitys(new List<KdsGoods> { new KdsGoods { cateCode = "c1", code = "g1", name = "红烧鱼" }, new KdsGoods { cateCode = "c2", code = "g2", name = "凉拌鱼皮" }, new KdsGoods { cateCode = "c1", code = "g3", name = "回锅肉" } });
            // The goods filter keeps to category c1 and matches the name, so the cold fish skin
            // drops out.
            Assert.Equal("g1", KdsGoodService.query(new FoodsFilter { cateCode = "c1", dataLike = "鱼" }, ref total).Single().code);
            KdsUnitService.batchSaveEntitys(new List<KdsUnit> { new KdsUnit { goodsCode = "g1", name = "例", price = 38 }, new KdsUnit { goodsCode = "g1", name = "大份", price = 58 } });
            // Units are matched by their name.
            Assert.Equal(58m, (decimal)KdsUnitService.query(new BaseFilter { dataLike = "大" }, ref total).Single().price);
            KdsHallService.batchSaveEntitys(new List<KdsHall> { new KdsHall { code = "h1", name = "大厅" }, new KdsHall { code = "h2", name = "包间" } });
            Assert.Equal("h2", KdsHallService.query(new BaseFilter { dataLike = "包" }, ref total).Single().code);
            KdsTableService.batchSaveEntitys(new List<KdsTable> { new KdsTable { hallCode = "h1", code = "t1", name = "A1" }, new KdsTable { hallCode = "h2", code = "t2", name = "V1" } });
            Assert.Equal("t2", KdsTableService.query(new BaseFilter { dataLike = "V" }, ref total).Single().code);
            KdsOrderService.batchSaveEntitys(new List<KdsOrder> { new KdsOrder { orderId = "o1", tableName = "A1" }, new KdsOrder { orderId = "o2", tableName = "V1" } });
            // Orders are matched by table name.
            Assert.Equal("o2", KdsOrderService.query(new BaseFilter { dataLike = "V1" }, ref total).Single().orderId);
            KdsDetailService.batchSaveEntitys(new List<KdsDetail> { new KdsDetail { orderId = "o1", menuName = "红烧鱼" }, new KdsDetail { orderId = "o2", menuName = "回锅肉" } });
            // Details are matched by dish name.
            Assert.Equal("o1", KdsDetailService.query(new OrderFilter { dataLike = "鱼" }, ref total).Single().orderId);
            KdsTaskService.batchSaveEntitys(new List<KdsTask> { new KdsTask { posOrderId = "o1", menuName = "红烧鱼" }, new KdsTask { posOrderId = "o2", menuName = "回锅肉" } });
            Assert.Equal("o2", KdsTaskService.query(new BaseFilter { dataLike = "肉" }, ref total).Single().posOrderId);
            KdsTaskLogService.batchSaveEntitys(new List<KdsTaskLog> { new KdsTaskLog { taskId = 1, optionMan = "张三" }, new KdsTaskLog { taskId = 2, optionMan = "李四" } });
            // Task logs are matched by the person who acted.
            Assert.Equal(2, (int)KdsTaskLogService.query(new BaseFilter { dataLike = "李" }, ref total).Single().taskId);
            Assert.Equal(1, total);

            // removeAll answers the rows it removed for each service.
            int removed = KdsCategoryService.removeAll() + KdsGoodService.removeAll() + KdsUnitService.removeAll() + KdsHallService.removeAll() + KdsTableService.removeAll()
                + KdsOrderService.removeAll() + KdsDetailService.removeAll() + KdsTaskService.removeAll() + KdsTaskLogService.removeAll();
            // 2 categories, 3 goods and two rows each for units, halls, tables, orders, details,
            // tasks and task logs add up to 19.
            Assert.Equal(19, removed);
        }

        [Fact]
        public void kdsRecordsAreInsertedUpdatedByIdAndRemoved()
        {
            // saveOrModify answers the record with its id, and a later save of that record updates
            // it by id.
            KdsCategory category = KdsCategoryService.saveOrModify(new KdsCategory { code = "c1", name = "热菜" });
            category.notchId = "1";
            KdsCategoryService.saveOrModify(category);
            Assert.Equal("1", KdsCategoryService.query(category.id).notchId);
            Assert.Equal(1, KdsCategoryService.remove(category.id));

            // The order is given an amount, a takeOut flag and a creation time so that all of them
            // can be read back.
            KdsOrder order = KdsOrderService.saveOrModify(new KdsOrder { orderId = "o1", amount = 12.5m, takeOut = false, createtime = new DateTime(2024, 5, 1, 12, 0, 0) });
            order.status = 2;
            KdsOrderService.saveOrModify(order);
            KdsOrder readOrder = KdsOrderService.query(order.id);
            // The amount comes back with two decimal places, and the time is compared to the
            // minute.
            Assert.Equal("2|12.50|False|2024-05-01 12:00", string.Join("|", readOrder.status, readOrder.amount, readOrder.takeOut, readOrder.createtime.Value.ToString("yyyy-MM-dd HH:mm")));
            Assert.Equal(1, KdsOrderService.remove(order.id));

            KdsGoods goods = KdsGoodService.saveOrModify(new KdsGoods { code = "g1", name = "鱼", weigh = 1, quantity = 1.5m });
            goods.enable = 0;
            KdsGoodService.saveOrModify(goods);
            // The quantity also comes back with two decimal places, and enable keeps the 0 it was
            // updated to.
            Assert.Equal("1|0|1.50", string.Join("|", KdsGoodService.query(goods.id).weigh, KdsGoodService.query(goods.id).enable, KdsGoodService.query(goods.id).quantity));
            Assert.Equal(1, KdsGoodService.remove(goods.id));

            KdsTask task = KdsTaskService.saveOrModify(new KdsTask { posOrderId = "o1", menuName = "鱼" });
            task.remindNum = 2;
            KdsTaskService.saveOrModify(task);
            // The reminder count set before the second save is read back from the database.
            Assert.Equal(2, (int)KdsTaskService.query(task.id).remindNum);
            Assert.Equal(1, KdsTaskService.remove(task.id));
        }

        [Fact]
        public void kdsOptionStepsAreOnePerOrderAndTypeWithTheLatestSavedFirst()
        {
            // Option steps are kept one per order and option type.
            KdsOptionTaskService.saveOrModify(new KdsOptionTask { orderId = "o1", tableId = "t1", optionType = 1 });
            // The pauses put the saves in different seconds, so the latest one can be told apart
            // by time.
            Thread.Sleep(1100);
            KdsOptionTaskService.saveOrModify(new KdsOptionTask { orderId = "o1", tableId = "t1", optionType = 2 });
            // queryDescFirst answers the step saved most recently for the order.
            Assert.Equal(2, KdsOptionTaskService.queryDescFirst("o1").optionType);
            Thread.Sleep(1100);
            // Type 1 again replaces the first step instead of adding one, and now carries the
            // remark.
            KdsOptionTaskService.saveOrModify(new KdsOptionTask { orderId = "o1", tableId = "t1", optionType = 1, remark = "again" });
            KdsOptionTaskService.saveOrModify(new KdsOptionTask { orderId = "o1", tableId = "t1", optionType = 0 });

            // Types 1, 2 and 0 make three steps for the order.
            Assert.Equal(3, KdsOptionTaskService.query("o1").Count);
            Assert.Equal("again", KdsOptionTaskService.query("o1", 1).Single().remark);
            Assert.Equal(1, KdsOptionTaskService.queryDescFirst("o1").optionType);
            // An order with no steps answers null.
            Assert.Null(KdsOptionTaskService.queryDescFirst("o2"));
            Assert.Equal(1, KdsOptionTaskService.remove(KdsOptionTaskService.query("o1", 2).Single().id));
            // After one step is removed by id, removeAll clears the two that are left.
            Assert.Equal(2, KdsOptionTaskService.removeAll());
        }
    }
}
