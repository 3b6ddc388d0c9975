/*
 * Brings the back end up before the window opens and takes it down after: the database service and
 * schema, the plugin's database settings when a plugin is configured, the HTTP server on the
 * stored local port, then three scheduled cloud jobs. Application.Run blocks until the main form
 * closes, so the scheduler and web server are stopped only then.
 */
using EscortService.escort.common.quartz;
using EscortService.escort.common.quartz.job;
using EscortService.escort.common.web;
using EscortService.escort.page;
using EscortService.escort.service;
using EscortService.escort.service.config;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            start();
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
            TaskServer.closeTask();
            WebServer.stop();
        }

        private static void start()
        {
            try
            {
                // A failed start is only logged; the code goes on as if a database were already
                // running.
                MySqlService.startMySqlService();
            }
            catch (Exception e)
            {
                LogUtil.error("数据库服务启动失败，使用已运行的数据库", e);
            }
            DbHelper.createDatabase();
            if (Assert.isNotNull(ConfigService.queryPlugin()))
            {
                string error;
                // Runs only when a plugin is configured; a returned error is logged and start-up
                // continues.
                DbConfigService.resetDbConfig(out error);
                if (Assert.isNotBlank(error))
                {
                    LogUtil.error("收银插件加载失败：" + error);
                }
            }
            WebServer.start(int.Parse(ConfigService.queryConfig(ConfigService.LOCAL_PORT).context));
            // Quartz cron: heartbeat and command pull fire at second 0 of every minute, order
            // upload every 30 seconds.
            TaskServer.addTasks(new List<TaskModel>
            {
                new TaskModel() { JobName = "StationEventService", JobGroup = "cloud", Trigger = "heartbeat", JobCron = "0 0/1 * * * ?" },
                new TaskModel() { JobName = "OrderEventService", JobGroup = "cloud", Trigger = "orderUpload", JobCron = "0/30 * * * * ?" },
                new TaskModel() { JobName = "CmdEventService", JobGroup = "cloud", Trigger = "cmdPull", JobCron = "0 0/1 * * * ?" }
            });
        }
    }
}
