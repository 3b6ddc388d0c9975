/*
 * Brings the MySQL schema up to date from an embedded XML list of versioned SQL scripts. initData
 * reads the stored db_version from sys_config and runs, inside one transaction, every script with
 * a higher version. It then writes the highest listed version back. Any failure inside the
 * transaction rolls it all back and is only logged.
 */
namespace EscortService.escort.service.config {
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using ToolsCommon.escort.util;
    using System.Reflection;
    using System.Linq;
    using System.Data;
    using SqlSugar;

    /*
     * 数据库升级服务
     */
    public class DbUpgradeConfig {
        private static Type type = MethodBase.GetCurrentMethod().DeclaringType;

        static DbUpgradeConfig() {
            LogUtil.init(type);
        }

        /**
         * 执行数据库升级脚本
         */
        public static void initData() {
            // The resource name is this class's namespace plus DbConfig.xml. Errors loading or
            // reading the XML happen before the try block and reach the caller.
            XDocument doc = XDocument.Load(Assembly.GetEntryAssembly().GetManifestResourceStream(type.Namespace + ".DbConfig.xml"));
            IEnumerable<XElement> elements = doc.Root.Element("mysql").Elements();
            using (var db = DbHelper.getInstance()) {
                try {
                    db.Ado.BeginTran();
                    var tableName = db.Ado.GetString(@"SELECT table_name FROM information_schema.TABLES WHERE table_name ='sys_config' AND table_schema = DATABASE()");
                    // This stays 0 when sys_config does not exist yet, so every script runs on a
                    // fresh database.
                    int nowVersion = 0;
                    if (Assert.isNotBlank(tableName)) {
                        nowVersion = db.Ado.GetInt(@"select context from sys_config where code='db_version'");
                    }
                    int lastVersion = 0;
                    foreach (XElement element in elements) {
                        int version = int.Parse(element.Attribute("version").Value);
                        // For example, with a stored version of 3 and scripts 1 to 5, only scripts
                        // 4 and 5 run, in document order.
                        if (version > nowVersion) {
                            LogUtil.info(element.Value);
                            db.Ado.ExecuteCommand(element.Value);
                        }
                        // This takes the maximum over all scripts, whether they ran or not, so the
                        // stored value becomes 5 in that example.
                        lastVersion = (version > lastVersion) ? version : lastVersion;
                    }

                    List<SugarParameter> param = new List<SugarParameter>();
                    param.Add(new SugarParameter("@context", lastVersion));
                    param.Add(new SugarParameter("@code", "db_version"));
                    db.Ado.ExecuteCommand("update sys_config set context = @context where code=@code", param);
                    db.Ado.CommitTran();
                } catch (Exception ex) {
                    db.Ado.RollbackTran();
                    LogUtil.error("执行数据库升级异常", ex);
                }
            }
        }
    }
}
