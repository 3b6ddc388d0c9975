/*
 * Drives MiteDex's main window through its pages inside the program's AppDomain. Helpers find
 * controls by name, click buttons and grid rows on the UI thread, and answer every message box
 * with yes while recording it. Results cross back to the test as AppDomain data. Each test seeds
 * the escort_server database with SQL where needed, runs one scenario, then checks the recorded
 * dialogs and the stored rows.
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
using PosTunnel.pda.bo;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One MiteDexProgram serves every test in this class; the tests use its running program and
    /// its AppDomain.
    /// </summary>
    public class FormsTest : IClassFixture<MiteDexProgram>
    {
        private readonly ProgramHost program;

        public FormsTest(MiteDexProgram forms)
        {
            program = forms.program;
        }

        // The helpers below run inside the program's domain.

        /// <summary>Answers every dialog with yes and keeps "kind:text;" of each in "said".</summary>
        internal static void listen()
        {
            // Starts each scenario with an empty record so the assertions see only its own
            // dialogs.
            AppDomain.CurrentDomain.SetData("said", "");
            // Takes the place of the user: returning true answers yes, so confirmations go through
            // unattended.
            UIMessageBox.Answer = (kind, text) =>
            {
                AppDomain.CurrentDomain.SetData("said", AppDomain.CurrentDomain.GetData("said") + kind + ":" + text + ";");
                return true;
            };
        }

        internal static Control find(Control parent, string name)
        {
            // Searches all descendants by control name and takes the first match; a missing name
            // gives an empty array and [0] throws, failing the test at that step.
            return parent.Controls.Find(name, true)[0];
        }

        internal static void click(string button)
        {
            // Application.OpenForms[0] is taken as the main window, and the click runs on the UI
            // thread through ProgramHost.onUi.
            ProgramHost.onUi(() => ((UIButton)find(Application.OpenForms[0], button)).PerformClick());
        }

        /// <summary>Clicks, then double-clicks when asked, the grid row whose column holds value.</summary>
        internal static void clickRow(string page, string column, string value, bool twice)
        {
            ProgramHost.onUi(() =>
            {
                DataGridView grid = (DataGridView)find(find(Application.OpenForms[0], page), "dataGridViewDetail");
                // Single throws unless exactly one row holds the value, so the seeded codes must
                // be unique in the grid.
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => value.Equals(r.Cells[column].Value));
                // Column 1 is made current, and the same column index goes into the event
                // arguments below.
                grid.CurrentCell = row.Cells[1];
                string handler = twice ? "OnCellDoubleClick" : "OnCellClick";
                // OnCellClick and OnCellDoubleClick are protected, so reflection calls them to
                // raise the grid's click events as a mouse would.
                typeof(DataGridView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, row.Index) });
            });
        }

        [Fact]
        public void devicesAreListedEditedAndRemoved()
        {
            // Two enabled devices are seeded straight into escort_server for the page to list.
            ProgramHost.sql("escort_server", "insert into pda_device(code, name, remember_me, enable) values('PDA-F1', '一号', 0, 1), ('PDA-F2', '二号', 0, 1)");
            program.run(() =>
            {
                listen();
                // Set before the click that opens the edit form: it renames the device, clears
                // Enable and confirms with OK.
                FormEx.Shown = form =>
                {
                    find(form, "editName").Text = "吧台PDA";
                    ((CheckBox)find(form, "rboEnable")).Checked = false;
                    ((UIEditForm)form).btnOK.PerformClick();
                };
                click("PDA设备");
                // Double-clicking PDA-F2 opens its edit form; PDA-F1 is then selected and removed.
                clickRow("DevicePage", "code", "PDA-F2", true);
                clickRow("DevicePage", "code", "PDA-F1", false);
                click("btnRemove");
            });
            // Only the delete confirmation may appear; editing must raise no dialog.
            Assert.Equal("ask:确定要删除么？;", program.domain.GetData("said"));
            // Expected end state: PDA-F1 gone, PDA-F2 renamed and disabled (enable 0).
            Assert.Equal("PDA-F2 吧台PDA 0", ProgramHost.sql("escort_server", "select group_concat(concat_ws(' ', code, name, enable)) from pda_device"));
        }

        [Fact]
        public void kdsOrderPageAnswersThatMiteDexLacksKdsInterface()
        {
            program.run(() =>
            {
                listen();
                click("KDS订单");
                // The row count is stored as domain data so it can be read outside once run
                // returns.
                ProgramHost.onUi(() => AppDomain.CurrentDomain.SetData("r", ((DataGridView)find(find(Application.OpenForms[0], "KdsOrderPage"), "dataGridViewDetail")).Rows.Count));
            });
            // Opening the page must show exactly one error dialog and leave the grid with no rows.
            Assert.Equal("error:实例化对象为空;", program.domain.GetData("said"));
            Assert.Equal(0, program.domain.GetData("r"));
        }

        [Fact]
        public void dishFormSendsFirstMenuDishToPos()
        {
            program.run(() =>
            {
                listen();
                // Fills the dish form's table, code and password fields and presses OK as soon as
                // the form shows.
                FormEx.Shown = form =>
                {
                    find(form, "textTable").Text = "A01";
                    find(form, "textCode").Text = "1001";
                    find(form, "textPwd").Text = "123456";
                    ((UIButton)find(form, "btnOK")).PerformClick();
                };
                click("点菜测试");
                // Reads the bill for table A01 back from the POS side; the error, order id and
                // dish lines are joined with | for checking outside.
                OrderInfoBO bill = OrderDataService.getInstance().queryOrder("A01", out string error);
                AppDomain.CurrentDomain.SetData("r", error + "|" + bill.orderId + "|" + string.Join(",", bill.details.Select(d => d.menuId + " " + d.menuName + " " + d.quantity.ToString("0.##") + " " + d.unit)));
            });
            string[] stored = ((string)program.domain.GetData("r")).Split('|');
            // An empty error and one line for dish 0101, where the 0.## format prints a quantity
            // of 1.00 as 1.
            Assert.Equal(("", "0101 宫保鸡丁 1 份"), (stored[0], stored[2]));
            // The success message carries the order number as an integer parsed from the order
            // id's last four digits, so an id ending in 0042 gives 42.
            Assert.Equal("success:下单成功，单号：" + int.Parse(stored[1].Substring(stored[1].Length - 4)) + ";", program.domain.GetData("said"));
        }
    }
}
