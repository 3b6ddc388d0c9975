/*
 * Lists open kitchen orders in a grid. filterData asks KdsPowerOrderService for the orders of the
 * waiter code typed in and binds them; an error or a null list leaves the grid empty, and an error
 * also shows a dialog. A double-click copies the typed code and password onto the chosen order
 * before opening the option dialog. Loading happens when the page initializes, on 刷新, and after
 * each dialog closes.
 */
using EscortService.escort.service.kds;
using PosTunnel.kds.bo;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.kds
{
    /// <summary>
    /// KDS orders: the plugin's open orders (KdsPowerOrderService.checkOrders) for the waiter typed in;
    /// a double-click opens KdsOptionForm on that order as that waiter, and the list is reloaded after it closes.
    /// </summary>
    public class KdsOrderPage : UIPage
    {
        private IContainer components = null;
        private UIDataGridView dataGridViewDetail;
        private UISymbolButton btnRefresh;
        private UILabel uiLabel1;
        private UITextBox textCode;
        private UILabel uiLabel2;
        private UITextBox textPwd;

        public KdsOrderPage()
        {
            InitializeComponent();
            initGridViewHeader();
        }

        private void KdsOrderPage_Initialize(object sender, EventArgs e)
        {
            filterData();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            filterData();
        }

        private void dataGridViewDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks give row -1 and row-header clicks column -1; both are ignored.
            if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
            {
                return;
            }
            // The grid is bound to a List<KdsOrderBO>, so DataBoundItem is the listed order
            // itself, and the typed credentials are written onto that object.
            KdsOrderBO order = (KdsOrderBO)dataGridViewDetail.Rows[e.RowIndex].DataBoundItem;
            order.waiterCode = textCode.Text;
            order.waiterPwd = textPwd.Text;
            // Modal: the method waits here, then reloads the list so changes made in the dialog
            // show.
            using (KdsOptionForm optionForm = new KdsOptionForm(order))
            {
                optionForm.ShowDialogWithMask();
            }
            filterData();
        }

        private void filterData()
        {
            string error = "";
            // With no waiter typed in, the KDS settings are applied to every order.
            List<KdsOrderBO> orders = KdsPowerOrderService.checkOrders(out error, textCode.Text);
            // A blank error with a null list also gives an empty grid, but no dialog.
            dataGridViewDetail.DataSource = Assert.isNotBlank(error) || Assert.isNull(orders) ? new List<KdsOrderBO>() : orders;
            dataGridViewDetail.ClearSelection();
            if (Assert.isNotBlank(error))
            {
                ShowErrorDialog(error);
            }
        }

        private void initGridViewHeader()
        {
            // Columns bind by property name on KdsOrderBO.
            dataGridViewDetail.AddColumn("订单号", "orderId", 15);
            dataGridViewDetail.AddColumn("餐桌号", "tableId", 8);
            dataGridViewDetail.AddColumn("餐桌名", "tableName", 10);
            dataGridViewDetail.AddColumn("下单时间", "dishTime", 15);
            dataGridViewDetail.AddColumn("金额", "amount", 8);
            dataGridViewDetail.ColumnHeadersHeight = 35;
            dataGridViewDetail.SetRowHeight(35);
            dataGridViewDetail.Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both text boxes have EnterAsTab set, so Enter moves focus to the next control.
        /// </summary>
        private void InitializeComponent()
        {
            Font font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            dataGridViewDetail = new UIDataGridView();
            btnRefresh = new UISymbolButton();
            uiLabel1 = new UILabel();
            textCode = new UITextBox();
            uiLabel2 = new UILabel();
            textPwd = new UITextBox();
            ((ISupportInitialize)dataGridViewDetail).BeginInit();
            SuspendLayout();
            dataGridViewDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewDetail.BackgroundColor = Color.FromArgb(243, 249, 255);
            dataGridViewDetail.Font = font;
            dataGridViewDetail.Location = new Point(3, 100);
            dataGridViewDetail.Name = "dataGridViewDetail";
            dataGridViewDetail.Size = new Size(814, 532);
            dataGridViewDetail.CellDoubleClick += new DataGridViewCellEventHandler(dataGridViewDetail_CellDoubleClick);
            btnRefresh.Cursor = Cursors.Hand;
            btnRefresh.Font = font;
            btnRefresh.Location = new Point(20, 48);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(100, 35);
            btnRefresh.Symbol = 61473;
            btnRefresh.Text = "刷 新";
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            uiLabel1.Font = font;
            uiLabel1.Location = new Point(140, 54);
            uiLabel1.Name = "uiLabel1";
            uiLabel1.Size = new Size(50, 23);
            uiLabel1.Text = "账 号";
            uiLabel1.TextAlign = ContentAlignment.MiddleLeft;
            textCode.Cursor = Cursors.IBeam;
            textCode.EnterAsTab = true;
            textCode.Font = font;
            textCode.Location = new Point(195, 51);
            textCode.MinimumSize = new Size(1, 16);
            textCode.Name = "textCode";
            textCode.ShowText = false;
            textCode.Size = new Size(120, 29);
            textCode.TextAlignment = ContentAlignment.MiddleLeft;
            textCode.Watermark = "";
            uiLabel2.Font = font;
            uiLabel2.Location = new Point(335, 54);
            uiLabel2.Name = "uiLabel2";
            uiLabel2.Size = new Size(50, 23);
            uiLabel2.Text = "密 码";
            uiLabel2.TextAlign = ContentAlignment.MiddleLeft;
            textPwd.Cursor = Cursors.IBeam;
            textPwd.EnterAsTab = true;
            textPwd.Font = font;
            textPwd.Location = new Point(390, 51);
            textPwd.MinimumSize = new Size(1, 16);
            textPwd.Name = "textPwd";
            textPwd.ShowText = false;
            textPwd.Size = new Size(120, 29);
            textPwd.TextAlignment = ContentAlignment.MiddleLeft;
            textPwd.Watermark = "";
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(820, 640);
            Controls.Add(btnRefresh);
            Controls.Add(uiLabel1);
            Controls.Add(textCode);
            Controls.Add(uiLabel2);
            Controls.Add(textPwd);
            Controls.Add(dataGridViewDetail);
            Name = "KdsOrderPage";
            Padding = new Padding(0, 35, 0, 0);
            ShowTitle = true;
            Text = "KDS订单";
            Initialize += new EventHandler(KdsOrderPage_Initialize);
            ((ISupportInitialize)dataGridViewDetail).EndInit();
            ResumeLayout(false);
        }
    }
}
