/*
 * Test dialog that places a one-item order through the plugin's data services. The user types a
 * table number, a waiter account and a password, each prefilled with "1". OK builds a DishParam
 * from those boxes, loads the menu and orders one of the first dish at its first unit's price. It
 * then shows the result and closes the form, and isOK tells the caller which button closed it.
 */
using EscortService.escort.service.pda.plugin;
using PosTunnel.pda.bo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.pda
{
    public class DishForm : Sunny.UI.UIForm
    {
        /// <summary>
        /// True after OK, whatever the order result; false after Cancel.
        /// </summary>
        public bool isOK = false;

        private IContainer components = null;
        private Sunny.UI.UITextBox textTable;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox textCode;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UITextBox textPwd;
        private Sunny.UI.UILine uiLine1;
        private Sunny.UI.UIButton btnCancel;
        private Sunny.UI.UIButton btnOK;
        
        public DishForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Read anew from the three text boxes on each access; nothing is cached.
        /// </summary>
        public DishParam dishParam
        {
            get
            {
                DishParam dish = new DishParam()
                {
                    tableId = textTable.Text,
                    waiterCode = textCode.Text,
                    waiterPwd = textPwd.Text
                };
                return dish;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            isOK = true;
            sendTestOrder();
            // The form closes after the result dialog call, on both success and error.
            this.Close();
        }

        /// <summary>
        /// Sends one of the first dish the plugin's menu lists, for the table and waiter typed in,
        /// through the plugin's order path, and shows the plugin's answer.
        /// </summary>
        private void sendTestOrder()
        {
            DishParam param = this.dishParam;
            string error = "";
            string orderNo = null;
            List<MenuBO> menus = BasicDataService.getInstance().loadMenu(out error);
            // An error from loadMenu takes precedence. An empty menu with no error gets its own
            // message, so menus[0] below is only reached with at least one entry.
            if (Assert.isBlank(error) && Assert.isEmpty(menus))
            {
                error = "菜品为空";
            }
            if (Assert.isBlank(error))
            {
                MenuBO menu = menus[0];
                // A dish with no units falls back to a new UnitBO's default price and unit.
                UnitBO unit = Assert.nonEmpty(menu.unitData) ? menu.unitData[0] : new UnitBO();
                DishMenuBO dish = new DishMenuBO() { menuId = menu.id, menuName = menu.name, quantity = 1, price = unit.price, unit = unit.unit };
                // Each order gets a fresh serial from a GUID in "N" form (32 hex digits, no
                // hyphens), and the people count is fixed at 1.
                DishOrderBO order = new DishOrderBO()
                {
                    serial = Guid.NewGuid().ToString("N"),
                    waiterCode = param.waiterCode,
                    waiterPwd = param.waiterPwd,
                    peopleNum = 1,
                    tableId = param.tableId,
                    dishMenus = new List<DishMenuBO>() { dish }
                };
                // The error text returned here decides which dialog is shown below.
                orderNo = OrderDataService.getInstance().dishOrder(order, out error);
            }
            if (Assert.isNotBlank(error))
            {
                this.ShowErrorDialog(error);
            }
            else
            {
                this.ShowSuccessDialog("下单成功，单号：" + orderNo);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            isOK = false;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DishForm));
            this.textTable = new Sunny.UI.UITextBox();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.textCode = new Sunny.UI.UITextBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.textPwd = new Sunny.UI.UITextBox();
            this.uiLine1 = new Sunny.UI.UILine();
            this.btnCancel = new Sunny.UI.UIButton();
            this.btnOK = new Sunny.UI.UIButton();
            this.SuspendLayout();
            // 
            // textTable
            // 
            this.textTable.Cursor = Cursors.IBeam;
            this.textTable.DoubleValue = 1D;
            this.textTable.EnterAsTab = true;
            this.textTable.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textTable.IntValue = 1;
            this.textTable.Location = new Point(158, 60);
            this.textTable.Margin = new Padding(4, 5, 4, 5);
            this.textTable.MinimumSize = new Size(1, 16);
            this.textTable.Name = "textTable";
            this.textTable.ShowText = false;
            this.textTable.Size = new Size(160, 29);
            this.textTable.TabIndex = 0;
            this.textTable.Text = "1";
            this.textTable.TextAlignment = ContentAlignment.MiddleLeft;
            this.textTable.Watermark = "";
            this.textTable.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel3.Location = new Point(75, 62);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new Size(76, 23);
            this.uiLabel3.TabIndex = 6;
            this.uiLabel3.Text = "桌 号";
            this.uiLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel3.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new Point(75, 117);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new Size(76, 23);
            this.uiLabel1.TabIndex = 6;
            this.uiLabel1.Text = "账 号";
            this.uiLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textCode
            // 
            this.textCode.Cursor = Cursors.IBeam;
            this.textCode.DoubleValue = 1D;
            this.textCode.EnterAsTab = true;
            this.textCode.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textCode.IntValue = 1;
            this.textCode.Location = new Point(158, 115);
            this.textCode.Margin = new Padding(4, 5, 4, 5);
            this.textCode.MinimumSize = new Size(1, 16);
            this.textCode.Name = "textCode";
            this.textCode.ShowText = false;
            this.textCode.Size = new Size(160, 29);
            this.textCode.TabIndex = 1;
            this.textCode.Text = "1";
            this.textCode.TextAlignment = ContentAlignment.MiddleLeft;
            this.textCode.Watermark = "";
            this.textCode.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new Point(75, 168);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new Size(76, 23);
            this.uiLabel2.TabIndex = 6;
            this.uiLabel2.Text = "密 码";
            this.uiLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textPwd
            // 
            this.textPwd.Cursor = Cursors.IBeam;
            this.textPwd.DoubleValue = 1D;
            this.textPwd.EnterAsTab = true;
            this.textPwd.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textPwd.IntValue = 1;
            this.textPwd.Location = new Point(158, 166);
            this.textPwd.Margin = new Padding(4, 5, 4, 5);
            this.textPwd.MinimumSize = new Size(1, 16);
            this.textPwd.Name = "textPwd";
            this.textPwd.ShowText = false;
            this.textPwd.Size = new Size(160, 29);
            this.textPwd.TabIndex = 2;
            this.textPwd.Text = "1";
            this.textPwd.TextAlignment = ContentAlignment.MiddleLeft;
            this.textPwd.Watermark = "";
            this.textPwd.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLine1
            // 
            this.uiLine1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLine1.Location = new Point(3, 203);
            this.uiLine1.MinimumSize = new Size(1, 1);
            this.uiLine1.Name = "uiLine1";
            this.uiLine1.Size = new Size(396, 29);
            this.uiLine1.TabIndex = 7;
            this.uiLine1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // btnCancel
            // 
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new Point(102, 226);
            this.btnCancel.MinimumSize = new Size(1, 1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(82, 35);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取 消";
            this.btnCancel.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Cursor = Cursors.Hand;
            this.btnOK.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new Point(228, 226);
            this.btnOK.MinimumSize = new Size(1, 1);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 35);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确 定";
            this.btnOK.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // DishForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(402, 277);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.uiLine1);
            this.Controls.Add(this.textPwd);
            this.Controls.Add(this.uiLabel2);
            this.Controls.Add(this.textCode);
            this.Controls.Add(this.uiLabel1);
            this.Controls.Add(this.textTable);
            this.Controls.Add(this.uiLabel3);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DishForm";
            this.Text = "点菜测试";
            this.ZoomScaleRect = new Rectangle(15, 15, 800, 450);
            this.ResumeLayout(false);
        }
    }
}
