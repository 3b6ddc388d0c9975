using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CloudServer;
using EscortService.escort.service.system;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 门店注册 opened from the main window against the cloud stand-in (its own seed data: agent01),
    /// which never grants the shop's licence.
    /// </summary>
    public class ShopEditTest
    {
        /// <summary>
        /// Inside the program: presses 门店注册; its Shown hook signs agent01 in, fills the shop and
        /// clicks 注册 and 还原. Leaves each dialog as "kind:text" in "r", one a line.
        /// </summary>
        private static void registerAndRestore()
        {
            List<string> seen = new List<string>();
            UIMessageBox.Answer = (kind, text) =>
            {
                seen.Add(kind + ":" + text);
                return true;
            };
            FormEx.Shown = form =>
            {
                Func<string, Control> find = name => form.Controls.Find(name, true)[0];
                find("editAgentCode").Text = "agent01";
                find("editAgentPwd").Text = "123456";
                ((UIButton)find("btnLogin")).PerformClick();
                find("editName").Text = "测试门店";
                find("editContact").Text = "王五";
                find("editPhone").Text = "13800000000";
                find("editAddress").Text = "一号街";
                find("module-pda").Text = "2";
                ((UIButton)find("btnRegister")).PerformClick();
                ((UIButton)find("btnRestore")).PerformClick();
            };
            ProgramHost.onUi(() => ((UIButton)Application.OpenForms[0].Controls.Find("门店注册", true)[0]).PerformClick());
            AppDomain.CurrentDomain.SetData("r", string.Join("\n", seen));
        }

        [Fact]
        public void registerAndRestoreShowTheLicenceRefusalAndSaveNoShop()
        {
            int port = ProgramHost.freePort();
            CloudHttpServer cloud = CloudHttpServer.start(port);
            try
            {
                // OnlineUrl reads host_server once, at the first cloud call, which a scheduled task
                // may make right after start: it is set before the program that uses it starts.
                using (new ProgramHost(true))
                {
                }
                ConfigService.saveOrUpdate(ConfigService.SERVICE_HOST, "http://127.0.0.1:" + port + "/api");
                using (ProgramHost program = new ProgramHost(false))
                {
                    string seen = (string)program.get(registerAndRestore);
                    Assert.StartsWith("success:服务商登录成功", seen);
                    Assert.Equal(2, Regex.Matches(seen, "error:[^\n]*门店许可").Count);
                    Assert.Equal(0L, Convert.ToInt64(ProgramHost.sql("escort_server", "select count(*) from sys_shop")));
                    Assert.Equal(0L, Convert.ToInt64(ProgramHost.sql("escort_server", "select count(*) from sys_shop_module")));
                }
            }
            finally
            {
                cloud.stop();
            }
        }
    }
}
