/*
 * Drives the plugin settings form inside a running program and checks what it reports and saves.
 * PluginFixture starts a POS HTTP server on a free port, then the program on an empty database,
 * then adds one PDA device row, and xUnit shares that fixture across this class's tests. Each test
 * hands the plugin fields and button names to the program's domain with SetData, runs
 * useSettingsForm there through get, and reads back the lines it left under "r". One test first
 * applies MiteDex through useMiteDex, so its settings run with a plugin already loaded.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;
using EscortService.escort.constant;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using Newtonsoft.Json.Linq;
using PosServer;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The running program (empty database) beside a POS stand-in, with one PDA device registered as
    /// a licensed enrolment leaves it.
    /// </summary>
    public class PluginFixture : IDisposable
    {
        public readonly PosHttpServer pos;
        public readonly string posUrl;
        public readonly ProgramHost program;

        /// <summary>
        /// The device row is inserted after ProgramHost(true), which drops escort_server first, so
        /// an earlier insert would be lost.
        /// </summary>
        public PluginFixture()
        {
            int port = ProgramHost.freePort();
            pos = PosHttpServer.start(port);
            posUrl = "http://127.0.0.1:" + port;
            program = new ProgramHost(true);
            ProgramHost.sql("escort_server", "insert into pda_device(code, remember_me, enable) values('PLUGIN-PDA', 0, 0)");
        }

        public void Dispose()
        {
            program.Dispose();
            pos.stop();
        }
    }

    /// <summary>
    /// The plugin settings (收银设置) opened from the main window: test, save and apply, and the
    /// plugin each test reaches.
    /// </summary>
    public class PluginTest : IClassFixture<PluginFixture>
    {
        private readonly PluginFixture fixture;

        public PluginTest(PluginFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Inside the program: presses 收银设置 on the main window; the form's Shown hook fills it from
        /// "plugin" (code, address, user, password, database) and clicks the buttons named in
        /// "clicks". Leaves the version line and each dialog as "kind:text" in "r", one a line.
        /// </summary>
        internal static void useSettingsForm()
        {
            // A CrossAppDomainDelegate takes no arguments, so the inputs come through the domain's
            // data slots; the lambdas below capture them and run on the program's UI thread.
            string[] plugin = (string[])AppDomain.CurrentDomain.GetData("plugin");
            string[] clicks = (string[])AppDomain.CurrentDomain.GetData("clicks");
            List<string> seen = new List<string>();
            // Every dialog is recorded and answered true, so an ask dialog is confirmed.
            UIMessageBox.Answer = (kind, text) =>
            {
                seen.Add(kind + ":" + text);
                return true;
            };
            // The hook is set before the click, so the settings form finds it when shown; find
            // searches the whole control tree and throws when no control has that name.
            FormEx.Shown = form =>
            {
                Func<string, Control> find = name => form.Controls.Find(name, true)[0];
                seen.Add(find("lblVersion").Text);
                ((ComboBox)find("comboPlugin")).SelectedIndex = PosPluginType.toList().FindIndex(it => it.code == plugin[0]);
                find("editHost").Text = plugin[1];
                find("editUser").Text = plugin[2];
                find("editPwd").Text = plugin[3];
                find("editName").Text = plugin[4];
                // Buttons are pressed in the given order, so "btnTest", "btnOK" tests the
                // connection before saving.
                foreach (string name in clicks)
                {
                    ((UIButton)find(name)).PerformClick();
                }
            };
            // Invoke blocks until the click handler returns, so seen is filled before it is
            // joined.
            ProgramHost.onUi(() => ((UIButton)Application.OpenForms[0].Controls.Find("收银设置", true)[0]).PerformClick());
            AppDomain.CurrentDomain.SetData("r", string.Join("\n", seen));
        }

        private string settings(string[] plugin, params string[] clicks)
        {
            fixture.program.domain.SetData("plugin", plugin);
            fixture.program.domain.SetData("clicks", clicks);
            // Returns the newline-joined lines, with the version label's text first.
            return (string)fixture.program.get(useSettingsForm);
        }

        [Fact]
        public void miteDexTestedAndSavedServesTheMenuDownloadFromThePos()
        {
            // MiteDex takes no database name, so the last field is empty.
            string seen = settings(new[] { "MiteDex", fixture.posUrl, "1001", "123456", "" }, "btnTest", "btnOK");
            Assert.Contains("success:收银连接测试成功", seen);
            Assert.DoesNotContain("error:", seen);
            PdaPlugin saved = ConfigService.queryPlugin();
            Assert.Equal("MiteDex", saved.pluginCode);
            Assert.Equal(fixture.posUrl, saved.dbHost);

            JObject answer = WebTest.post("/pda/downData", new { device = "PLUGIN-PDA", tableName = "menu" });
            Assert.Equal(200, (int)answer["code"]);
            Assert.Contains("宫保鸡丁", answer["data"]["data"].ToString());
        }

        [Fact]
        public void miteDexTestFailsWithThePluginsMessageWhereNothingAnswers()
        {
            // A port just freed by freePort has nothing listening, so the test reaches no server.
            string seen = settings(new[] { "MiteDex", "http://127.0.0.1:" + ProgramHost.freePort(), "1001", "123456", "" }, "btnTest");
            Assert.Contains("error:服务器访问异常:", seen);
            Assert.DoesNotContain("success:", seen);
        }

        [Fact]
        public void galveVoTestReachesGalveVoWhileMiteDexIsLoaded()
        {
            // The plugin is saved and applied inside the program before the form opens; the
            // version line must still be GalveVo's.
            fixture.program.useMiteDex(fixture.posUrl);
            string seen = settings(new[] { "GalveVo", "127.0.0.1," + ProgramHost.freePort(), "sa", "pwd", "pos" }, "btnTest");
            Assert.StartsWith("插件版本：V1.0.3", seen);
            Assert.Contains("error:连接数据库失败：", seen);
        }
    }
}
