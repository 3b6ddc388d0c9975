using EscortService.escort.constant;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using PosTunnel.pda.bo;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.pda
{
    /// <summary>
    /// 收银设置: the POS plugin with its address, port, database, user and password. 测试 runs the
    /// chosen plugin's own connection test; 确定 saves the settings, applies them and drops the
    /// cached plugin instances. The top line shows the loaded plugin's version.
    /// </summary>
    public class PluginEdit : Sunny.UI.UIEditForm
    {
        private Sunny.UI.UILabel lblVersion;
        private Sunny.UI.UIComboBox comboPlugin;
        private Sunny.UI.UITextBox editHost;
        private Sunny.UI.UITextBox editPort;
        private Sunny.UI.UITextBox editName;
        private Sunny.UI.UITextBox editUser;
        private Sunny.UI.UITextBox editPwd;
        private Sunny.UI.UIButton btnTest;

        public PluginEdit()
        {
            InitializeComponent();
            PdaPlugin saved = ConfigService.queryPlugin();
            if (Assert.isNotNull(saved))
            {
                pdaPlugin = saved;
            }
            string error;
            PluginBO version = PluginService.getInstance().pluginVersion(out error);
            this.lblVersion.Text = "插件版本：" + (Assert.isNull(version) ? "未加载" : version.text);
            this.btnTest.Click += (sender, e) => testPlugin();
            // Runs after UIEditForm's own 确定 handling has set the dialog's result.
            this.btnOK.Click += (sender, e) => savePlugin();
        }

        public PdaPlugin pdaPlugin
        {
            get
            {
                PosPluginType type = this.comboPlugin.SelectedItem as PosPluginType;
                return new PdaPlugin()
                {
                    pluginCode = type?.code,
                    dbTypeCode = type?.dbType,
                    dbHost = this.editHost.Text,
                    dbPort = this.editPort.Text,
                    dbName = this.editName.Text,
                    dbUser = this.editUser.Text,
                    dbPwd = this.editPwd.Text
                };
            }
            set
            {
                this.comboPlugin.SelectedIndex = PosPluginType.toList().FindIndex(it => it.code.Equals(value.pluginCode));
                this.editHost.Text = value.dbHost;
                this.editPort.Text = value.dbPort;
                this.editName.Text = value.dbName;
                this.editUser.Text = value.dbUser;
                this.editPwd.Text = value.dbPwd;
            }
        }

        /// <summary>
        /// The plugin's own test of the settings on screen; a blank error means it passed.
        /// </summary>
        private void testPlugin()
        {
            string error;
            DbConfigService.testConfig(pdaPlugin, out error);
            if (Assert.isBlank(error))
            {
                ShowSuccessDialog("收银连接测试成功");
            }
            else
            {
                ShowErrorDialog(error);
            }
        }

        /// <summary>
        /// Saves the settings, applies them to the plugin and drops the instances made before, so
        /// the next call builds them for the saved plugin.
        /// </summary>
        private void savePlugin()
        {
            string error;
            ConfigService.savePlugin(pdaPlugin);
            DbConfigService.resetDbConfig(out error);
            PluginBaseService.resetInstances();
            if (Assert.isNotBlank(error))
            {
                ShowErrorDialog("收银设置已保存，应用失败：" + error);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblVersion = new Sunny.UI.UILabel() { Name = "lblVersion", Location = new Point(70, 40), Size = new Size(355, 23) };
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(new Sunny.UI.UILabel() { Text = "收银插件", Location = new Point(70, 83), Size = new Size(90, 23) });
            this.comboPlugin = new Sunny.UI.UIComboBox() { Name = "comboPlugin", Location = new Point(165, 80), Size = new Size(260, 29), DisplayMember = "name" };
            this.comboPlugin.Items.AddRange(PosPluginType.toList().ToArray());
            this.comboPlugin.SelectedIndex = 0;
            this.Controls.Add(this.comboPlugin);
            this.editHost = EditField.add(this, "地 址", "editHost", 70, 125, 260);
            this.editPort = EditField.add(this, "端 口", "editPort", 70, 170, 260);
            this.editName = EditField.add(this, "数据库", "editName", 70, 215, 260);
            this.editUser = EditField.add(this, "用户名", "editUser", 70, 260, 260);
            this.editPwd = EditField.add(this, "密 码", "editPwd", 70, 305, 260);
            this.btnTest = new Sunny.UI.UIButton() { Name = "btnTest", Text = "测试", Location = new Point(20, 12), Size = new Size(100, 35) };
            this.pnlBtm.Controls.Add(this.btnTest);
            this.ClientSize = new Size(500, 420);
            this.Name = "PluginEdit";
            this.Text = "收银设置";
            this.ResumeLayout(false);
        }
    }
}
