/*
 * Drives the program's WinForms screens from end to end and checks both what the grids show and
 * what reached the escort_server database. Each test starts a ProgramHost and runs lambdas inside
 * the program's domain on its UI thread. Values cross that boundary only through AppDomain data: a
 * test sets keys such as "name" or "version" before pressing a button, and the FormEx.Shown hook
 * reads them to fill the opened form and press OK. Results are gathered under "r" and read back
 * through program.domain. UIMessageBox.Answer is replaced so every dialog answers yes and its kind
 * and text are logged.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using PosServer;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screens, through the program's main window: a test presses a button on the left, works
    /// the page's own controls on the UI thread, and fills in the forms and dialogs it opens through
    /// the SunnyUI hooks (set inside the program's domain). Helpers below run inside that domain.
    /// </summary>
    public class ScreenTest
    {
        /// <summary>
        /// These flags let the helpers reach private form fields and the grid's protected On…
        /// methods.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static object data(string key)
        {
            // Inside program.run this is the program's domain, where the hooks and the test's
            // lambdas store their values.
            return AppDomain.CurrentDomain.GetData(key);
        }

        /// <summary>Presses the main window's button and returns the page it shows.</summary>
        private static Control open(string button, string page)
        {
            // Only the first open form is searched, and Find searches nested controls; indexing
            // [0] throws when no control has the name.
            Control main = Application.OpenForms[0];
            ((UIButton)main.Controls.Find(button, true)[0]).PerformClick();
            // The page is looked up after the click, because the click is what puts it on the main
            // window.
            return main.Controls.Find(page, true)[0];
        }

        private static T find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>A control of a form by its field, as some forms leave them unnamed.</summary>
        private static T field<T>(object owner, string name)
        {
            // GetField returns null for a missing name, so a wrong field name fails here with a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, ANY).GetValue(owner);
        }

        /// <summary>Makes row the current row and has the grid raise cellEvent for it, as a click would.</summary>
        private static void clickRow(DataGridView grid, int row, string cellEvent)
        {
            // The current cell is set first so the page's handler, which may read the grid's
            // current row, sees the same row the event names.
            grid.CurrentCell = grid.Rows[row].Cells[1];
            // This calls the grid's protected OnCellClick or OnCellDoubleClick, which raises the
            // event to the page's subscribed handler just as a real click would.
            typeof(DataGridView).GetMethod("On" + cellEvent, ANY).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, row) });
        }

        /// <summary>What the grid shows in the column bound to property, row by row.</summary>
        private static string column(DataGridView grid, string property)
        {
            // FormattedValue is the displayed text, for example 不限 or 2.00 rather than the stored
            // number; First throws if no column is bound to property.
            return string.Join(",", grid.Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells.Cast<DataGridViewCell>().First(cell => cell.OwningColumn.DataPropertyName == property).FormattedValue));
        }

        /// <summary>Answers every dialog with yes, noting "kind:text;" under "dialogs".</summary>
        private static void answerDialogs()
        {
            // The log is cleared only here, so dialogs from later program.run calls in the same
            // test keep appending, and the soft-version test relies on that.
            AppDomain.CurrentDomain.SetData("dialogs", "");
            UIMessageBox.Answer = (kind, text) =>
            {
                AppDomain.CurrentDomain.SetData("dialogs", data("dialogs") + kind + ":" + text + ";");
                return true;
            };
        }

        [Fact]
        public void notchSettingsAreListedCreatedAndEditedThroughNotchEdit()
        {
            using (ProgramHost program = new ProgramHost(true))
            {
                // A disabled notch 凉菜档 with autoRemind 10 exists before the page opens, so it is
                // row 0.
                ProgramHost.sql("escort_server", "insert into kds_notch(name, autoRemind, devices, enable) values('凉菜档', 10, '[]', 0)");
                program.run(() => ProgramHost.onUi(() =>
                {
                    FormEx.Shown = form =>
                    {
                        field<UITextBox>(form, "editName").Text = (string)data("name");
                        // The remind box is left as the form filled it when "remind" is null, so
                        // the edit of 凉菜档 keeps its autoRemind of 10.
                        if (data("remind") != null)
                        {
                            field<UITextBox>(form, "editAutoRemind").Text = (string)data("remind");
                        }
                        ((UIEditForm)form).btnOK.PerformClick();
                    };
                    Control page = open("档口设置", "KdsNotchPage");
                    DataGridView grid = find<DataGridView>(page, "dataGridViewDetail");
                    // This snapshot is taken before any change: "凉菜档:禁用".
                    string listed = column(grid, "name") + ":" + column(grid, "enable");
                    AppDomain.CurrentDomain.SetData("name", "热菜档");
                    AppDomain.CurrentDomain.SetData("remind", "15");
                    find<UIButton>(page, "btnCreate").PerformClick();
                    AppDomain.CurrentDomain.SetData("name", "面点档");
                    AppDomain.CurrentDomain.SetData("remind", null);
                    // Row 0, 凉菜档, is opened for editing and renamed 面点档. The grid then lists
                    // 面点档,热菜档 with 禁用,启用, so the notch created through btnCreate starts enabled.
                    clickRow(grid, 0, "CellDoubleClick");
                    AppDomain.CurrentDomain.SetData("r", listed + "|" + column(grid, "name") + ":" + column(grid, "enable"));
                }));
                Assert.Equal("凉菜档:禁用|面点档,热菜档:禁用,启用", program.domain.GetData("r"));
                // Rows are ordered by id, so the edited 面点档 (10, still disabled) comes before the
                // new 热菜档 (15, enabled), and both keep devices [].
                Assert.Equal("面点档 10 0 [],热菜档 15 1 []", ProgramHost.sql("escort_server",
                    "select group_concat(concat_ws(' ', name, autoRemind, enable, devices) order by id) from kds_notch"));
            }
        }

        [Fact]
        public void kdsWarningSettingsAreSavedByTheStepupPageOnlyWhenComplete()
        {
            using (ProgramHost program = new ProgramHost(true))
            {
                program.run(() => ProgramHost.onUi(() =>
                {
                    answerDialogs();
                    Control page = open("基础配置", "KdsStepupPage");
                    // With textPreWarn blank, the first save must show the error 参数信息不完整 and write
                    // nothing.
                    find<UITextBox>(page, "textPreWarn").Text = "";
                    find<UIButton>(page, "btnSaveWarn").PerformClick();
                    string[] names = { "textMakeTime", "textPreWarn", "textTryWarn", "textMakeTimeBox", "textPreWarnBox", "textTryWarnBox" };
                    for (int i = 0; i < names.Length; i++)
                    {
                        // The six boxes get 40 to 45 in the order of names, which the saved JSON
                        // shows as makeTime 40 through tryWarnBox 45.
                        find<UITextBox>(page, names[i]).Text = (40 + i) + "";
                    }
                    find<UIButton>(page, "btnSaveWarn").PerformClick();
                }));
                Assert.Equal("error:参数信息不完整;success:保存成功;", program.domain.GetData("dialogs"));
                // group_concat over every kds_config row proves one row was written, holding
                // warnType order and the six values as strings.
                Assert.Equal("{\"warnType\":\"order\",\"makeTime\":\"40\",\"preWarn\":\"41\",\"tryWarn\":\"42\",\"makeTimeBox\":\"43\",\"preWarnBox\":\"44\",\"tryWarnBox\":\"45\"}",
                    ProgramHost.sql("escort_server", "select group_concat(context) from sys_config where code='kds_config'"));
            }
        }

        [Fact]
        public void menuPageListsThePluginsDishesAndSavesAndShowsTheirLimits()
        {
            int port = ProgramHost.freePort();
            // This test is outside the MiteDex collection, so it runs its own server; the finally
            // block stops it even when an assertion fails.
            PosHttpServer pos = PosHttpServer.start(port);
            try
            {
                using (ProgramHost program = new ProgramHost(true))
                {
                    // The plugin address is set before run, so the menu page loads its dishes from
                    // this server.
                    program.useMiteDex("http://127.0.0.1:" + port);
                    program.run(() =>
                    {
                        ProgramHost.onUi(() =>
                        {
                            answerDialogs();
                            FormEx.Shown = form =>
                            {
                                field<UITextBox>(form, "editMinNum").Text = "2";
                                field<UITextBox>(form, "editMaxNum").Text = "10";
                                ((UIEditForm)form).btnOK.PerformClick();
                            };
                            Control page = open("菜品管理", "MenuPage");
                            DataGridView grid = find<DataGridView>(page, "dataGridViewDetail");
                            string listed = column(grid, "id") + ":" + column(grid, "dishMaxNum");
                            // Row 1 is dish 0102, the one whose limits the form sets to 2 and 10.
                            clickRow(grid, 1, "CellDoubleClick");
                            AppDomain.CurrentDomain.SetData("r", listed + "|" + column(grid, "dishMinNum") + ":" + column(grid, "dishMaxNum"));
                        });
                    });
                    // No dialog may appear while saving limits.
                    Assert.Equal("", program.domain.GetData("dialogs"));
                    // Unlimited shows as 不限; after the edit only 0102 shows 2.00 and 10.00.
                    Assert.Equal("0101,0102,0201,0202:不限,不限,不限,不限|不限,2.00,不限,不限:不限,10.00,不限,不限", program.domain.GetData("r"));
                    // Unlimited is stored as -1.00, and the edited 0102 row is stored with 2.00
                    // and 10.00.
                    Assert.Equal("0101 -1.00 -1.00,0102 2.00 10.00,0201 -1.00 -1.00,0202 -1.00 -1.00", ProgramHost.sql("escort_server",
                        "select group_concat(concat_ws(' ', menu_id, dish_min_num, dish_max_num) order by menu_id) from pda_menu"));
                }
            }
            finally
            {
                pos.stop();
            }
        }

        [Fact]
        public void softVersionsAreCreatedEditedAndRemovedOnlyWhenClickedAfterAReload()
        {
            using (ProgramHost program = new ProgramHost(true))
            {
                program.run(() => ProgramHost.onUi(() =>
                {
                    answerDialogs();
                    FormEx.Shown = form =>
                    {
                        field<UIComboBox>(form, "comboType").SelectedIndex = 0;
                        field<UITextBox>(form, "editName").Text = "点菜宝";
                        field<UITextBox>(form, "editCode").Text = "206";
                        field<UITextBox>(form, "editVersion").Text = (string)data("version");
                        field<UITextBox>(form, "editFilePath").Text = "upgrade/pda.apk";
                        ((UIEditForm)form).btnOK.PerformClick();
                    };
                    Control page = open("软件版本", "SoftVersionPage");
                    DataGridView grid = find<DataGridView>(page, "dataGridViewDetail");
                    // "version" is read when the form is shown, so the create form gets 2.0.6 and
                    // the edit form opened by the double-click gets 2.0.7.
                    AppDomain.CurrentDomain.SetData("version", "2.0.6");
                    find<UIButton>(page, "btnCreate").PerformClick();
                    // The single click chooses row 0 first, then the double-click opens it for
                    // editing.
                    clickRow(grid, 0, "CellClick");
                    AppDomain.CurrentDomain.SetData("version", "2.0.7");
                    clickRow(grid, 0, "CellDoubleClick");
                    AppDomain.CurrentDomain.SetData("r", column(grid, "type") + " " + column(grid, "version"));
                }));
                Assert.Equal("点菜宝 2.0.7", program.domain.GetData("r"));
                // One row remains, holding 2.0.7, so the edit changed the created row instead of
                // adding one.
                Assert.Equal("pda 点菜宝 206 2.0.7 upgrade/pda.apk", ProgramHost.sql("escort_server",
                    "select group_concat(concat_ws(' ', type, name, code, version, filePath)) from sys_version"));
                // The reload after saving leaves no row chosen: 删除 warns until a row is clicked again.
                program.run(() => ProgramHost.onUi(() =>
                {
                    Control page = open("软件版本", "SoftVersionPage");
                    // Without a chosen row this press only warns, which is why the count captured
                    // next is still 1.
                    find<UIButton>(page, "btnRemove").PerformClick();
                    AppDomain.CurrentDomain.SetData("r", ProgramHost.sql("escort_server", "select count(*) from sys_version"));
                    clickRow(find<DataGridView>(page, "dataGridViewDetail"), 0, "CellClick");
                    find<UIButton>(page, "btnRemove").PerformClick();
                }));
                // count(*) comes back as a long.
                Assert.Equal(1L, program.domain.GetData("r"));
                // Both runs log to the same "dialogs", and only the second one shows dialogs: the
                // warning, then the delete question answered yes, which removes the row.
                Assert.Equal("warning:请选择要操作的数据;ask:确定要删除么？;", program.domain.GetData("dialogs"));
                Assert.Equal(0L, ProgramHost.sql("escort_server", "select count(*) from sys_version"));
            }
        }
    }
}
