/*
 * Shows one kitchen order's header and dishes, lets the user tick dishes, and sends a whole-order
 * or selected-dishes command through KdsPowerOrderService.modifyOrder. On load, each dish becomes
 * a checkbox whose Tag holds its detail object. Ticking and unticking keep the pairs map in step,
 * and the three "selected" buttons build a copy of the order whose details are only the ticked
 * dishes. The three whole-order buttons send the form's own order object instead. Every button
 * stamps an optionType and goes through optionAction, which shows a wait form and then a success
 * or error dialog.
 */
using EscortService.escort.service.kds;
using PosTunnel.constant;
using PosTunnel.kds.bo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.kds
{
    public class KdsOptionForm : Sunny.UI.UIForm
    {
        /// <summary>
        /// The order passed in at construction. The whole-order handlers set optionType directly on
        /// this object, so the last value they stamp stays on it.
        /// </summary>
        private KdsOrderBO order;

        /// <summary>
        /// Ticked dishes keyed by detailId. Dishes that share a detailId collapse into one entry,
        /// so the last one ticked wins.
        /// </summary>
        private Dictionary<string, KdsDetailBO> pairs = new Dictionary<string, KdsDetailBO>();

        /// <summary>
        /// The order is stored before InitializeComponent, so it is already set when the Load
        /// handler that the designer wires up reads it.
        /// </summary>
        public KdsOptionForm(KdsOrderBO orderBO)
        {
            order = orderBO;
            InitializeComponent();
        }

        private void KdsOptionForm_Load(object sender, EventArgs e)
        {
            lblOrderId.Text = order.orderId;
            lblTableId.Text = order.tableId;
            lblTableName.Text = order.tableName;
            lblDishTime.Text = order.dishTime;
            List<KdsDetailBO> list = order.details;
            // Clearing first means a second Load does not duplicate the checkboxes. order.details
            // must be non-null or the loop throws.
            this.layoutPanel.Clear();
            foreach (KdsDetailBO item in list)
            {
                Sunny.UI.UICheckBox checkBox = new Sunny.UI.UICheckBox();
                checkBox.Width = 120;
                checkBox.Height = 35;
                checkBox.Text = item.menuName;
                // The Tag carries the detail object back to Cbo_CheckedChanged, so no lookup by
                // menu name is needed.
                checkBox.Tag = item;
                checkBox.CheckedChanged += Cbo_CheckedChanged;
                this.layoutPanel.Add(checkBox);
            }
        }

        /// <summary>
        /// checkbox事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cbo_CheckedChanged(object sender, EventArgs e)
        {
            // sender is always one of the checkboxes created in Load, because that is the only
            // place this handler is attached.
            Sunny.UI.UICheckBox checkBox = (Sunny.UI.UICheckBox)sender;
            KdsDetailBO orderDetail = (KdsDetailBO)checkBox.Tag;
            if (checkBox.Checked)
            {
                // The indexer is used instead of Add, so re-checking an already stored id
                // overwrites it rather than throwing.
                pairs[orderDetail.detailId] = orderDetail;
            }
            else
            {
                // Remove on an id that is not in the map just returns false, so unticking is
                // harmless.
                pairs.Remove(orderDetail.detailId);
            }
        }

        /// <summary>
        /// 封装一个对象
        /// </summary>
        /// <returns></returns>
        private KdsOrderBO optionOrder()
        {
            // With nothing ticked, the list stays empty and the copied order is sent with zero
            // details.
            List<KdsDetailBO> list = new List<KdsDetailBO>();
            foreach (KeyValuePair<string, KdsDetailBO> item in pairs)
            {
                list.Add(item.Value);
            }
            // A copy, so the order keeps all its dishes for the whole-order buttons.
            KdsOrderBO orderBO = ConvertUtil.toObject<KdsOrderBO>(ConvertUtil.toString(order));
            // Replacing details on the copy leaves this.order.details with the full dish list.
            orderBO.details = list;
            return orderBO;
        }

        /// <summary>
        /// 已上齐操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllOut_Click(object sender, EventArgs e)
        {
            // This is the same reference as the field, not a copy, so optionType is written onto
            // the form's stored order.
            KdsOrderBO orderBO = this.order;
            orderBO.optionType = PdaOption.OPTION_ALL_TAG;
            optionAction(orderBO);
        }

        /// <summary>
        /// 划菜
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectOut_Click(object sender, EventArgs e)
        {
            // The copy also carries over whatever optionType an earlier whole-order click left on
            // this.order, but the next line overwrites it.
            KdsOrderBO orderBO = optionOrder();
            orderBO.optionType = PdaOption.OPTION_TAG;
            optionAction(orderBO);
        }

        /// <summary>
        /// 整单加急
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllRush_Click(object sender, EventArgs e)
        {
            KdsOrderBO orderBO = this.order;
            orderBO.optionType = PdaOption.OPTION_ALL_RUSH1;
            optionAction(orderBO);
        }

        /// <summary>
        /// 选单加急
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectRush_Click(object sender, EventArgs e)
        {
            KdsOrderBO orderBO = optionOrder();
            orderBO.optionType = PdaOption.OPTION_RUSH1;
            optionAction(orderBO);
        }

        /// <summary>
        /// 整单起菜
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCook_Click(object sender, EventArgs e)
        {
            KdsOrderBO orderBO = this.order;
            orderBO.optionType = PdaOption.OPTION_ALL_RUSH0;
            optionAction(orderBO);
        }

        /// <summary>
        /// 选菜起菜
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectCook_Click(object sender, EventArgs e)
        {
            KdsOrderBO orderBO = optionOrder();
            orderBO.optionType = PdaOption.OPTION_RUSH0;
            optionAction(orderBO);
        }

        /// <summary>
        /// Runs on the UI thread, so the form is blocked while modifyOrder runs. Failure is
        /// detected only by a non-blank message.
        /// </summary>
        private void optionAction(KdsOrderBO orderBO)
        {
            // An empty message means success. Either the service sets it through the out parameter
            // or the catch block does.
            string message = "";
            try
            {
                this.ShowWaitForm("正在发送数据，请稍后...");
                KdsPowerOrderService.modifyOrder(orderBO, out message);
            }
            catch (Exception e)
            {
                // Any exception from the wait form or the service is reported as this generic
                // text, and the exception itself goes to the log.
                message = "操作失败";
                LogUtil.error(message, e);
            }
            finally
            {
                // Runs whether or not the call threw, so the wait form never stays open before a
                // dialog is shown.
                this.HideWaitForm();
            }
            // For example, if modifyOrder returns message "X" without throwing, the error dialog
            // shows "X" instead of the success dialog.
            if (Assert.isNotBlank(message))
            {
                ShowErrorDialog(message);
            }
            else
            {
                ShowSuccessDialog("操作成功");
            }
            
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds components to it, so the null check
            // is needed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KdsOptionForm));
            uiGroupBox1 = new Sunny.UI.UIGroupBox();
            lblTableName = new Sunny.UI.UILabel();
            uiLabel3 = new Sunny.UI.UILabel();
            lblTableId = new Sunny.UI.UILabel();
            uiLabel2 = new Sunny.UI.UILabel();
            lblDishTime = new Sunny.UI.UILabel();
            uiLabel4 = new Sunny.UI.UILabel();
            lblOrderId = new Sunny.UI.UILabel();
            uiLabel1 = new Sunny.UI.UILabel();
            uiGroupBox2 = new Sunny.UI.UIGroupBox();
            layoutPanel = new Sunny.UI.UIFlowLayoutPanel();
            btnAllOut = new Sunny.UI.UIButton();
            btnSelectOut = new Sunny.UI.UIButton();
            btnAllRush = new Sunny.UI.UIButton();
            btnSelectRush = new Sunny.UI.UIButton();
            btnCook = new Sunny.UI.UIButton();
            btnSelectCook = new Sunny.UI.UIButton();
            uiGroupBox1.SuspendLayout();
            uiGroupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // uiGroupBox1
            // 
            uiGroupBox1.Controls.Add(lblTableName);
            uiGroupBox1.Controls.Add(uiLabel3);
            uiGroupBox1.Controls.Add(lblTableId);
            uiGroupBox1.Controls.Add(uiLabel2);
            uiGroupBox1.Controls.Add(lblDishTime);
            uiGroupBox1.Controls.Add(uiLabel4);
            uiGroupBox1.Controls.Add(lblOrderId);
            uiGroupBox1.Controls.Add(uiLabel1);
            uiGroupBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiGroupBox1.Location = new System.Drawing.Point(4, 40);
            uiGroupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiGroupBox1.MinimumSize = new System.Drawing.Size(1, 1);
            uiGroupBox1.Name = "uiGroupBox1";
            uiGroupBox1.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            uiGroupBox1.Size = new System.Drawing.Size(660, 108);
            uiGroupBox1.TabIndex = 0;
            uiGroupBox1.Text = "订单信息";
            uiGroupBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            uiGroupBox1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lblTableName
            // 
            lblTableName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lblTableName.Location = new System.Drawing.Point(541, 36);
            lblTableName.Name = "lblTableName";
            lblTableName.Size = new System.Drawing.Size(100, 23);
            lblTableName.TabIndex = 0;
            lblTableName.Text = "uiLabel1";
            lblTableName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTableName.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            uiLabel3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel3.Location = new System.Drawing.Point(458, 36);
            uiLabel3.Name = "uiLabel3";
            uiLabel3.Size = new System.Drawing.Size(77, 23);
            uiLabel3.TabIndex = 0;
            uiLabel3.Text = "餐桌名：";
            uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lblTableId
            // 
            lblTableId.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lblTableId.Location = new System.Drawing.Point(329, 36);
            lblTableId.Name = "lblTableId";
            lblTableId.Size = new System.Drawing.Size(100, 23);
            lblTableId.TabIndex = 0;
            lblTableId.Text = "uiLabel1";
            lblTableId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTableId.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel2.Location = new System.Drawing.Point(246, 36);
            uiLabel2.Name = "uiLabel2";
            uiLabel2.Size = new System.Drawing.Size(77, 23);
            uiLabel2.TabIndex = 0;
            uiLabel2.Text = "餐桌号：";
            uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lblDishTime
            // 
            lblDishTime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lblDishTime.Location = new System.Drawing.Point(125, 70);
            lblDishTime.Name = "lblDishTime";
            lblDishTime.Size = new System.Drawing.Size(230, 23);
            lblDishTime.TabIndex = 0;
            lblDishTime.Text = "uiLabel1";
            lblDishTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblDishTime.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel4
            // 
            uiLabel4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel4.Location = new System.Drawing.Point(29, 70);
            uiLabel4.Name = "uiLabel4";
            uiLabel4.Size = new System.Drawing.Size(90, 23);
            uiLabel4.TabIndex = 0;
            uiLabel4.Text = "下单时间：";
            uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lblOrderId
            // 
            lblOrderId.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lblOrderId.Location = new System.Drawing.Point(112, 36);
            lblOrderId.Name = "lblOrderId";
            lblOrderId.Size = new System.Drawing.Size(128, 23);
            lblOrderId.TabIndex = 0;
            lblOrderId.Text = "uiLabel1";
            lblOrderId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblOrderId.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel1.Location = new System.Drawing.Point(29, 36);
            uiLabel1.Name = "uiLabel1";
            uiLabel1.Size = new System.Drawing.Size(77, 23);
            uiLabel1.TabIndex = 0;
            uiLabel1.Text = "订单号：";
            uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox2
            // 
            uiGroupBox2.Controls.Add(layoutPanel);
            uiGroupBox2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiGroupBox2.Location = new System.Drawing.Point(4, 150);
            uiGroupBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiGroupBox2.MinimumSize = new System.Drawing.Size(1, 1);
            uiGroupBox2.Name = "uiGroupBox2";
            uiGroupBox2.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            uiGroupBox2.Size = new System.Drawing.Size(660, 348);
            uiGroupBox2.TabIndex = 0;
            uiGroupBox2.Text = "订单明细";
            uiGroupBox2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            uiGroupBox2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // layoutPanel
            // 
            layoutPanel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            layoutPanel.Location = new System.Drawing.Point(4, 28);
            layoutPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            layoutPanel.MinimumSize = new System.Drawing.Size(1, 1);
            layoutPanel.Name = "layoutPanel";
            layoutPanel.Padding = new System.Windows.Forms.Padding(2);
            layoutPanel.ShowText = false;
            layoutPanel.Size = new System.Drawing.Size(652, 315);
            layoutPanel.TabIndex = 0;
            layoutPanel.Text = "layoutPanel";
            layoutPanel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            layoutPanel.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btnAllOut
            // 
            btnAllOut.Cursor = System.Windows.Forms.Cursors.Hand;
            btnAllOut.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnAllOut.Location = new System.Drawing.Point(24, 511);
            btnAllOut.MinimumSize = new System.Drawing.Size(1, 1);
            btnAllOut.Name = "btnAllOut";
            btnAllOut.Size = new System.Drawing.Size(100, 35);
            btnAllOut.TabIndex = 1;
            btnAllOut.Text = "已上齐";
            btnAllOut.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnAllOut.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnAllOut.Click += btnAllOut_Click;
            // 
            // btnSelectOut
            // 
            btnSelectOut.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSelectOut.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnSelectOut.Location = new System.Drawing.Point(131, 511);
            btnSelectOut.MinimumSize = new System.Drawing.Size(1, 1);
            btnSelectOut.Name = "btnSelectOut";
            btnSelectOut.Size = new System.Drawing.Size(100, 35);
            btnSelectOut.TabIndex = 1;
            btnSelectOut.Text = "划菜";
            btnSelectOut.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnSelectOut.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnSelectOut.Click += btnSelectOut_Click;
            // 
            // btnAllRush
            // 
            btnAllRush.Cursor = System.Windows.Forms.Cursors.Hand;
            btnAllRush.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnAllRush.Location = new System.Drawing.Point(237, 511);
            btnAllRush.MinimumSize = new System.Drawing.Size(1, 1);
            btnAllRush.Name = "btnAllRush";
            btnAllRush.Size = new System.Drawing.Size(100, 35);
            btnAllRush.TabIndex = 1;
            btnAllRush.Text = "整单加急";
            btnAllRush.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnAllRush.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnAllRush.Click += btnAllRush_Click;
            // 
            // btnSelectRush
            // 
            btnSelectRush.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSelectRush.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnSelectRush.Location = new System.Drawing.Point(343, 511);
            btnSelectRush.MinimumSize = new System.Drawing.Size(1, 1);
            btnSelectRush.Name = "btnSelectRush";
            btnSelectRush.Size = new System.Drawing.Size(100, 35);
            btnSelectRush.TabIndex = 1;
            btnSelectRush.Text = "批量加急";
            btnSelectRush.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnSelectRush.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnSelectRush.Click += btnSelectRush_Click;
            // 
            // btnCook
            // 
            btnCook.Cursor = System.Windows.Forms.Cursors.Hand;
            btnCook.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnCook.Location = new System.Drawing.Point(453, 511);
            btnCook.MinimumSize = new System.Drawing.Size(1, 1);
            btnCook.Name = "btnCook";
            btnCook.Size = new System.Drawing.Size(100, 35);
            btnCook.TabIndex = 1;
            btnCook.Text = "整单起菜";
            btnCook.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnCook.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnCook.Click += btnCook_Click;
            // 
            // btnSelectCook
            // 
            btnSelectCook.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSelectCook.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnSelectCook.Location = new System.Drawing.Point(559, 511);
            btnSelectCook.MinimumSize = new System.Drawing.Size(1, 1);
            btnSelectCook.Name = "btnSelectCook";
            btnSelectCook.Size = new System.Drawing.Size(100, 35);
            btnSelectCook.TabIndex = 1;
            btnSelectCook.Text = "批量起菜";
            btnSelectCook.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnSelectCook.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnSelectCook.Click += btnSelectCook_Click;
            // 
            // KdsOptionForm
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(668, 561);
            Controls.Add(btnSelectCook);
            Controls.Add(btnCook);
            Controls.Add(btnSelectRush);
            Controls.Add(btnAllRush);
            Controls.Add(btnSelectOut);
            Controls.Add(btnAllOut);
            Controls.Add(uiGroupBox2);
            Controls.Add(uiGroupBox1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "KdsOptionForm";
            Text = "订单操作";
            ZoomScaleRect = new System.Drawing.Rectangle(15, 15, 704, 528);
            Load += KdsOptionForm_Load;
            uiGroupBox1.ResumeLayout(false);
            uiGroupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Sunny.UI.UIGroupBox uiGroupBox1;
        private Sunny.UI.UIGroupBox uiGroupBox2;
        private Sunny.UI.UIButton btnAllOut;
        private Sunny.UI.UIButton btnSelectOut;
        private Sunny.UI.UIButton btnAllRush;
        private Sunny.UI.UIButton btnSelectRush;
        private Sunny.UI.UIFlowLayoutPanel layoutPanel;
        private Sunny.UI.UILabel lblOrderId;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UILabel lblTableId;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UILabel lblTableName;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UILabel lblDishTime;
        private Sunny.UI.UILabel uiLabel4;
        private Sunny.UI.UIButton btnCook;
        private Sunny.UI.UIButton btnSelectCook;
    }
    #endregion
}
