using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EscortService.escort.service;
using EscortService.escort.service.model.system;
using SqlSugar;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Software updates through the program's own screens, against the Cloud collection's stand-in:
    /// the program starts with host_server already pointing at it.
    /// </summary>
    [Collection("Cloud")]
    public class UpgradeTest
    {
        private readonly CloudFixture cloud;

        public UpgradeTest(CloudFixture cloud)
        {
            this.cloud = cloud;
        }

        /// <summary>
        /// Inside the program: presses 软件更新; once LocalForm has checked the version, notes its
        /// button as "text:enabled" and presses it. LocalForm follows Application.Exit with
        /// Environment.Exit, which would end the test process too: the main window refuses that
        /// exit by throwing from its FormClosing (noted as "exit"). Leaves what it saw in "r".
        /// </summary>
        private static void upgrade()
        {
            List<string> seen = new List<string>();
            UIMessageBox.Answer = (kind, text) =>
            {
                seen.Add(kind + ":" + text);
                return true;
            };
            Form main = Application.OpenForms[0];
            main.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.ApplicationExitCall)
                {
                    seen.Add("exit");
                    throw new InvalidOperationException("exit refused by the test");
                }
            };
            FormEx.Shown = form =>
            {
                UIButton button = (UIButton)form.Controls.Find("btnUpgrade", true)[0];
                seen.Add(button.Text + ":" + button.Enabled);
                button.PerformClick();
            };
            ProgramHost.onUi(() => ((UIButton)main.Controls.Find("软件更新", true)[0]).PerformClick());
            AppDomain.CurrentDomain.SetData("r", string.Join("\n", seen));
        }

        [Fact]
        public void localForm_newerVersion_downloadsItAndStartsAutoUpgradeWithThePackage()
        {
            // LocalForm starts AutoUpgrade.exe by a relative name, from the current directory.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpgrade.exe");
            string here = Path.Combine(Environment.CurrentDirectory, "AutoUpgrade.exe");
            if (!string.Equals(Path.GetFullPath(exe), Path.GetFullPath(here)))
            {
                File.Copy(exe, here, true);
            }
            string log = Path.Combine(Environment.CurrentDirectory, "AutoUpgrade.log");
            File.Delete(log);
            File.Delete("soft-upgrade/server/server-10.zip");

            using (ProgramHost program = new ProgramHost(false))
            {
                string seen = (string)program.get(upgrade);

                Assert.StartsWith("更 新:True\nexit\n", seen);
            }
            Assert.Equal(cloud.package, File.ReadAllBytes("soft-upgrade/server/server-10.zip"));
            ProgramHost.waitFor(() => File.Exists(log), "AutoUpgrade.log");
            Assert.Equal("soft-upgrade/server/server-10.zip", File.ReadAllLines(log).Last());
        }

        /// <summary>Inside the program: shows 软件版本 and presses its 检查更新; leaves the dialogs and the grid's row count in "r".</summary>
        private static void checkVersions()
        {
            List<string> seen = new List<string>();
            UIMessageBox.Answer = (kind, text) =>
            {
                seen.Add(kind + ":" + text);
                return true;
            };
            ProgramHost.onUi(() =>
            {
                Form main = Application.OpenForms[0];
                ((UIButton)main.Controls.Find("软件版本", true)[0]).PerformClick();
                ((UIButton)main.Controls.Find("btnRefresh", true)[0]).PerformClick();
                seen.Add("rows:" + ((DataGridView)main.Controls.Find("dataGridViewDetail", true)[0]).Rows.Count);
            });
            AppDomain.CurrentDomain.SetData("r", string.Join("\n", seen));
        }

        [Fact]
        public void softVersionPage_checkUpdates_downloadsEachNewerDeviceVersionAndSavesIt()
        {
            ProgramHost.sql("escort_server", "delete from sys_version");
            // The pda's newest version is already saved, so only the tv's is downloaded.
            ProgramHost.sql("escort_server", "insert into sys_version(type, code, name, version, filePath) values('pda', '3', 'PDA', 'V1.0.3', 'kept')");
            using (ProgramHost program = new ProgramHost(false))
            {
                Assert.Equal("rows:2", (string)program.get(checkVersions));
            }
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                List<SysVersion> saved = db.Queryable<SysVersion>().ToList().OrderBy(v => v.type).ToList();
                Assert.Equal(new[] { "pda", "tv" }, saved.Select(v => v.type));
                Assert.Equal(new[] { "3", "5" }, saved.Select(v => v.code));
                Assert.Equal(new[] { "V1.0.3", "V1.0.5" }, saved.Select(v => v.version));
                Assert.Equal(new[] { "kept", "soft-upgrade/tv/tv-5.apk" }, saved.Select(v => v.filePath));
                Assert.Equal("package tv V1.0.5", File.ReadAllText(saved[1].filePath));
            }
        }
    }
}
