/*
 * Collects shop details and module counts, prefilled from the stored shop, and sends them to the
 * cloud through StoreService. login keeps the AgentBO returned by AgentService; register refuses
 * to run while it is null, then builds a SysShop carrying that agent's userId, this machine's
 * system id and the program version. Module boxes are made by addModule and kept by module code,
 * so the prefill and the registration both go through that one dictionary. Both cloud calls report
 * through showOutcome.
 */
using EscortService.escort.cloud;
using EscortService.escort.cloud.bo;
using EscortService.escort.constant;
using EscortService.escort.service.model.system;
using EscortService.escort.service.system;
using EscortService.escort.util;
using System.Collections.Generic;
using System.Drawing;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.system
{
    /// <summary>
    /// 门店注册: an agent signs in to the cloud, then registers this shop (its name, contact,
    /// telephone, address and module counts) with 注册, or restores the shop the cloud holds for
    /// this machine with 还原. The cloud saves the shop only when it grants the licence.
    /// </summary>
    public class ShopEdit : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// The agent signed in last; 注册 needs one.
        /// </summary>
        AgentBO agent;

        private Sunny.UI.UITextBox editAgentCode;
        private Sunny.UI.UITextBox editAgentPwd;
        private Sunny.UI.UIButton btnLogin;
        private Sunny.UI.UITextBox editName;
        private Sunny.UI.UITextBox editContact;
        private Sunny.UI.UITextBox editPhone;
        private Sunny.UI.UITextBox editAddress;
        /// <summary>
        /// Filled by addModule during InitializeComponent, so it must be created at declaration;
        /// field initializers run before the constructor body.
        /// </summary>
        private Dictionary<string, Sunny.UI.UITextBox> editModules = new Dictionary<string, Sunny.UI.UITextBox>();
        private Sunny.UI.UIButton btnRegister;
        private Sunny.UI.UIButton btnRestore;

        public ShopEdit()
        {
            InitializeComponent();
            SysShop shop = ShopService.queryShop();
            if (Assert.isNotNull(shop))
            {
                this.editName.Text = shop.name;
                this.editContact.Text = shop.contact;
                this.editPhone.Text = shop.telphone;
                this.editAddress.Text = shop.address;
                // Stored modules whose code has no box are skipped; boxes with no stored module
                // keep their initial value.
                foreach (SysShopModule module in shop.moduleData)
                {
                    if (editModules.ContainsKey(module.code))
                    {
                        editModules[module.code].IntValue = module.num;
                    }
                }
            }
            this.btnLogin.Click += (sender, e) => login();
            this.btnRegister.Click += (sender, e) => register();
            this.btnRestore.Click += (sender, e) => restore();
        }

        private void login()
        {
            string error;
            // agent is replaced on every attempt, even a failed one, with whatever agentLogin
            // returns.
            agent = AgentService.agentLogin(this.editAgentCode.Text, this.editAgentPwd.Text, out error);
            if (Assert.isNotBlank(error))
            {
                ShowErrorDialog(error);
            }
            else
            {
                // nickName is read on success, so agentLogin must return an agent whenever error
                // is blank.
                ShowSuccessDialog("服务商登录成功：" + agent.nickName);
            }
        }

        private void register()
        {
            if (Assert.isNull(agent))
            {
                ShowWarningDialog("请先登录服务商账号");
                return;
            }
            // macSerial comes from LocalUtil.getSystemId and version from the running program's
            // version text.
            SysShop shop = new SysShop()
            {
                userId = agent.userId,
                macSerial = LocalUtil.getSystemId(),
                name = this.editName.Text,
                contact = this.editContact.Text,
                telphone = this.editPhone.Text,
                address = this.editAddress.Text,
                version = LocalUtil.versionText,
                moduleData = new List<SysShopModule>()
            };
            // Every box is sent, including any left at its initial value.
            foreach (KeyValuePair<string, Sunny.UI.UITextBox> module in editModules)
            {
                shop.moduleData.Add(new SysShopModule() { code = module.Key, num = module.Value.IntValue });
            }
            string error;
            // Only the error string is checked afterwards; a blank one counts as success.
            StoreService.empower(shop, out error);
            showOutcome(error, "门店注册成功");
        }

        private void restore()
        {
            string error;
            // Unlike register, this needs no agent sign-in.
            StoreService.reStoreShop(out error);
            showOutcome(error, "门店还原成功");
        }

        /// <summary>
        /// Shared by register and restore so both report the same way.
        /// </summary>
        private void showOutcome(string error, string success)
        {
            if (Assert.isNotBlank(error))
            {
                ShowErrorDialog(error);
            }
            else
            {
                ShowSuccessDialog(success);
            }
        }

        /// <summary>
        /// The code serves both as the control name given to EditField.add and as the dictionary
        /// key; every box is 170 wide and accepts integers only.
        /// </summary>
        private void addModule(string label, string code, int left, int top)
        {
            Sunny.UI.UITextBox box = EditField.add(this, label, code, left, top, 170);
            box.Type = Sunny.UI.UITextBox.UIEditType.Integer;
            editModules[code] = box;
        }

        /// <summary>
        /// btnOK is hidden, leaving 注册 and 还原 as the only actions in the bottom panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.editAgentCode = EditField.add(this, "服务商账号", "editAgentCode", 30, 40, 170);
            this.editAgentPwd = EditField.add(this, "密 码", "editAgentPwd", 310, 40, 170);
            this.btnLogin = new Sunny.UI.UIButton() { Name = "btnLogin", Text = "登录", Location = new Point(480, 80), Size = new Size(95, 35) };
            this.Controls.Add(this.btnLogin);
            this.editName = EditField.add(this, "门店名称", "editName", 30, 130, 170);
            this.editContact = EditField.add(this, "联系人", "editContact", 310, 130, 170);
            this.editPhone = EditField.add(this, "联系电话", "editPhone", 30, 175, 170);
            this.editAddress = EditField.add(this, "门店地址", "editAddress", 310, 175, 170);
            addModule("PDA点数", ModuleType.PDA, 30, 220);
            addModule("PAD点数", ModuleType.PAD, 310, 220);
            addModule("KS点数", ModuleType.KS, 30, 265);
            addModule("KDS点数", ModuleType.KDS, 310, 265);
            this.btnRegister = new Sunny.UI.UIButton() { Name = "btnRegister", Text = "注册", Location = new Point(20, 12), Size = new Size(100, 35) };
            this.btnRestore = new Sunny.UI.UIButton() { Name = "btnRestore", Text = "还原", Location = new Point(130, 12), Size = new Size(100, 35) };
            this.pnlBtm.Controls.Add(this.btnRegister);
            this.pnlBtm.Controls.Add(this.btnRestore);
            this.btnOK.Visible = false;
            this.ClientSize = new Size(600, 370);
            this.Name = "ShopEdit";
            this.Text = "门店注册";
            this.ResumeLayout(false);
        }
    }
}
