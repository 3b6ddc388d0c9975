/*
 * Keeps one shop record with its module list and a registration code derived from them.
 * saveOrUpdate writes the row, replaces every sys_shop_module row and stores power_code inside one
 * transaction. queryShop reloads the shop and its modules, then sets regValid by recomputing the
 * code and comparing it with the stored one. The code is the MD5 of the Base64 of the shop
 * converted to the Shop and Model shapes, which hold only userId, macSerial and each module's
 * shopId, code and num.
 */
namespace EscortService.escort.service.system
{
    using EscortService.escort.service.model.system;
    using SqlSugar;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class ShopService : BaseService
    {
        static ShopService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Uses two short-lived clients and returns null when no shop row exists. Modules are
        /// loaded without a shopId filter, matching how saveOrUpdate keeps a single shop.
        /// </summary>
        public static SysShop queryShop()
        {
            SysShop shop = null;
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                shop = db.Queryable<SysShop>().First();
            }
            if (Assert.isNotNull(shop))
            {
                using (SqlSugarClient db = DbHelper.getInstance())
                {
                    shop.moduleData = db.Queryable<SysShopModule>().Select(it => new SysShopModule() { 
                        code = it.code,
                        shopId = it.shopId,
                        num = it.num
                    }).ToList();
                }
                string powerCode = buildPowerCode(shop);
                // A blank stored code is never valid. Otherwise the recomputed code must match
                // exactly, so the module order as loaded also counts.
                shop.regValid = Assert.isNotBlank(shop.powerCode)&& shop.powerCode.Equals(powerCode);
            }
            return shop;
        }

        /// <summary>
        /// Returns the num of the first module row with this code, or 0 when none exists.
        /// </summary>
        public static int moduleUseNum(string code)
        {
            int num = 0;
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                SysShopModule module = db.Queryable<SysShopModule>().Where(it=>it.code.Equals(code)).First();
                if (Assert.isNotNull(module))
                {
                    num = module.num;
                }
                return num;
            }
        }

        /// <summary>
        /// Treats sys_shop as a single row: the first id found is reused, and a row is inserted
        /// only when none exists. Any failure rolls back and is logged rather than rethrown, so
        /// callers get no signal.
        /// </summary>
        public static void saveOrUpdate(SysShop shop)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                try
                {
                    string sql = "";
                    db.Ado.BeginTran();

                    List<SugarParameter> pars = new List<SugarParameter>();
                    int id = db.Ado.GetInt("select id from sys_shop limit 0,1");
                    // An id below 1 means no row yet. After the insert, the id is read back with
                    // the same query rather than taken from the insert.
                    if (id < 1)
                    {
                        sql = "insert into sys_shop(user_id,mac_serial,name,contact,telphone,address,version) values(@userId,@macSerial,@name,@contact,@telphone,@address,@version)";
                        pars = new List<SugarParameter>();
                        pars.Add(new SugarParameter("@userId", shop.userId));
                        pars.Add(new SugarParameter("@macSerial", shop.macSerial));
                        pars.Add(new SugarParameter("@name", shop.name));
                        pars.Add(new SugarParameter("@contact", shop.contact));
                        pars.Add(new SugarParameter("@telphone", shop.telphone));
                        pars.Add(new SugarParameter("@address", shop.address));
                        pars.Add(new SugarParameter("@version", shop.version));
                        db.Ado.ExecuteCommand(sql, pars);

                        id = db.Ado.GetInt("select id from sys_shop limit 0,1");
                    }
                    // Deletes every module row, whatever its shop_id, before inserting the new
                    // list. A null list leaves the table empty and keeps the caller's moduleData.
                    db.Ado.ExecuteCommand("delete from sys_shop_module");

                    List<SysShopModule> list = shop.moduleData;
                    if (Assert.isNotNull(list))
                    {
                        List<SysShopModule> modules = new List<SysShopModule>();
                        foreach(SysShopModule md in list)
                        {
                            sql = "insert into sys_shop_module(shop_id,code,num) values(@shopId,@code,@num) ";
                            pars = new List<SugarParameter>();
                            pars.Add(new SugarParameter("@shopId", id));
                            pars.Add(new SugarParameter("@code", md.code));
                            pars.Add(new SugarParameter("@num", md.num));
                            // The copies carry the resolved id, so buildPowerCode hashes the same
                            // shopId that queryShop reads back.
                            modules.Add(new SysShopModule() { shopId = id, code = md.code, num = md.num });
                            db.Ado.ExecuteCommand(sql, pars);
                        }
                        shop.moduleData = modules;
                    }
                    shop.id = id;
                    // Computed only after the id and modules are final, so it equals queryShop's
                    // recomputation; for example, saving again with a different macSerial stores a
                    // new code.
                    shop.powerCode = buildPowerCode(shop);
                    sql = "update sys_shop set user_id = @userId,mac_serial = @macSerial,name = @name,contact = @contact,telphone = @telphone,address = @address,version = @version ,power_code = @powerCode where id = @id";
                    pars = new List<SugarParameter>();
                    pars.Add(new SugarParameter("@userId", shop.userId));
                    pars.Add(new SugarParameter("@macSerial", shop.macSerial));
                    pars.Add(new SugarParameter("@name", shop.name));
                    pars.Add(new SugarParameter("@contact", shop.contact));
                    pars.Add(new SugarParameter("@telphone", shop.telphone));
                    pars.Add(new SugarParameter("@address", shop.address));
                    pars.Add(new SugarParameter("@version", shop.version));
                    pars.Add(new SugarParameter("@powerCode", shop.powerCode));
                    pars.Add(new SugarParameter("@id", shop.id));
                    db.Ado.ExecuteCommand(sql, pars);
                    db.Ado.CommitTran();
                }
                catch (Exception e)
                {
                    db.Ado.RollbackTran();
                    LogUtil.error("门店信息保存失败", e);
                }
            }
        }

        /// <summary>
        /// 门店注册码
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        private static string buildPowerCode(SysShop shop)
        {
            return MD5Util.md5(Base64Util.Base64Encode(ConvertUtil.toString(ConvertUtil.toObject<Shop>(shop))));
        }
    }

    /// <summary>
    /// Hashing shape for buildPowerCode: adding, removing or renaming a property here or in Model
    /// changes every computed code and invalidates stored ones.
    /// </summary>
    class Shop
    {
        public int userId { get; set; }
        public string macSerial { get; set; }
        public List<Model> moduleData { get; set; }
    }

    class Model
    {
        public int shopId { get; set; }
        public string code { get; set; }
        public int num { get; set; }
    }
}
