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
    /// KDS orders: the plugin's open orders (KdsPowerOrderService.checkOrders); a double-click opens
    /// KdsOptionForm on that order, and the list is reloaded after it closes.
    /// </summary>
    public class KdsOrderPage : UIPage
    {
        private IContainer components = null;
        private UIDataGridView dataGridViewDetail;
        private UISymbolButton btnRefresh;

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
            if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
            {
                return;
            }
            KdsOrderBO order = (KdsOrderBO)dataGridViewDetail.Rows[e.RowIndex].DataBoundItem;
            using (KdsOptionForm optionForm = new KdsOptionForm(order))
            {
                optionForm.ShowDialogWithMask();
            }
            filterData();
        }

        private void filterData()
        {
            string error = "";
            // No waiter: every order, with the KDS settings applied to each.
            List<KdsOrderBO> orders = KdsPowerOrderService.checkOrders(out error, "");
            dataGridViewDetail.DataSource = Assert.isNotBlank(error) || Assert.isNull(orders) ? new List<KdsOrderBO>() : orders;
            dataGridViewDetail.ClearSelection();
            if (Assert.isNotBlank(error))
            {
                ShowErrorDialog(error);
            }
        }

        private void initGridViewHeader()
        {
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

        private void InitializeComponent()
        {
            Font font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            dataGridViewDetail = new UIDataGridView();
            btnRefresh = new UISymbolButton();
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
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(820, 640);
            Controls.Add(btnRefresh);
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
