/*
 * Lists enrolled devices page by page and lets one be edited or removed. filterData is the single
 * reload path: it fetches the current page from DeviceService, updates the pager's total and page
 * size, rebinds the grid and clears the selection. Start-up, page changes, removal and a saved
 * edit all call it. A single click records the row's id for 删除; a double-click reloads the device
 * by code and saves it only when the dialog returns OK.
 */
using EscortService.escort.constant;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.pda
{
    /// <summary>
    /// PDA devices: the enrolled devices page by page; a double-click edits a device in DeviceEdit,
    /// 删除 removes the selected one. Devices enrol themselves, so there is nothing to create here.
    /// </summary>
    public class DevicePage : UIPage
    {
        /// <summary>
        /// The same value is passed to queryPage and to the pager, so both agree on how many rows a
        /// page holds.
        /// </summary>
        private int pageSize = Paged.pageSize;
        /// <summary>
        /// 1-based; PageChanged updates it before each reload.
        /// </summary>
        private int currentPageIndex = 1;
        /// <summary>
        /// -1 means nothing is selected; a reload clears it, so 删除 needs a fresh click.
        /// </summary>
        private int selectedRowId = -1;
        private IContainer components = null;
        private UIPagination paginationData;
        private UIDataGridView dataGridViewDetail;
        private UISymbolButton btnRemove;

        public DevicePage()
        {
            InitializeComponent();
            initGridViewHeader();
        }

        private void DevicePage_Initialize(object sender, EventArgs e)
        {
            filterData();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Ids of 0 or below count as no selection, which also covers the -1 default.
            if (selectedRowId <= 0)
            {
                ShowWarningDialog("请选择要操作的数据");
                return;
            }
            if (!ShowAskDialog("确定要删除么？"))
            {
                return;
            }
            // Removal is by id; the list then reloads at the current page index.
            DeviceService.remove(selectedRowId);
            filterData();
        }

        private void dataGridViewDetail_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
            {
                return;
            }
            // Any cell in the row selects it; the id is read from the bound PdaDevice because the
            // id column is hidden.
            selectedRowId = ((PdaDevice)dataGridViewDetail.Rows[e.RowIndex].DataBoundItem).id;
        }

        private void dataGridViewDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
            {
                return;
            }
            string code = ((PdaDevice)dataGridViewDetail.Rows[e.RowIndex].DataBoundItem).code;
            using (DeviceEdit deviceEdit = new DeviceEdit())
            {
                deviceEdit.Render();
                // Reloaded by code, so the dialog edits the stored record (saveOrUpdate finds it by code).
                deviceEdit.pdaDevice = DeviceService.query(code);
                deviceEdit.ShowDialogWithMask();
                // Cancel leaves both the store and the list untouched.
                if (!deviceEdit.IsOK)
                {
                    return;
                }
                DeviceService.saveOrUpdate(deviceEdit.pdaDevice);
                filterData();
            }
        }

        private void paginationData_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // pageIndex comes from the pager; count is not used.
            currentPageIndex = pageIndex;
            filterData();
        }

        private void filterData()
        {
            int totalCount = 0;
            // queryPage fills totalCount through ref; with pageSize it sets how many pages the
            // pager offers, e.g. 45 devices at 20 a page give 3 pages.
            List<PdaDevice> devices = DeviceService.queryPage(currentPageIndex, pageSize, ref totalCount);
            paginationData.TotalCount = totalCount;
            paginationData.PageSize = pageSize;
            dataGridViewDetail.DataSource = devices;
            selectedRowId = -1;
            dataGridViewDetail.ClearSelection();
        }

        private void initGridViewHeader()
        {
            dataGridViewDetail.AddColumn("序号", "id", 5);
            dataGridViewDetail.AddColumn("设备编号", "code", 15);
            dataGridViewDetail.AddColumn("设备名称", "name", 12);
            dataGridViewDetail.AddColumn("版本", "version", 8);
            dataGridViewDetail.AddColumn("记住账号", "rememberMe", 8);
            dataGridViewDetail.AddColumn("状态", "enable", 8);
            dataGridViewDetail.AddColumn("描述", "remark", 15);
            dataGridViewDetail.ColumnHeadersHeight = 35;
            dataGridViewDetail.SetRowHeight(35);
            dataGridViewDetail.Init();
            // Index 0 relies on 序号 being the first column added; it stays bound but hidden.
            dataGridViewDetail.Columns[0].Visible = false;
            paginationData.ActivePage = 1;
        }

        private void dataGridViewDetail_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string field = dataGridViewDetail.Columns[e.ColumnIndex].DataPropertyName;
            // Matched by DataPropertyName rather than column index, so column order does not
            // matter here.
            if (field.Equals("rememberMe") || field.Equals("enable"))
            {
                // The cast expects both properties to be bool; a null value shows as false, that
                // is 禁用 for enable and 否 for rememberMe.
                bool flag = Assert.isNotNull(e.Value) && (bool)e.Value;
                e.Value = field.Equals("enable") ? (flag ? "启用" : "禁用") : (flag ? "是" : "否");
            }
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
        /// The grid ends at y=592 (100 + 492), leaving room for the pager placed at y=600 below it.
        /// </summary>
        private void InitializeComponent()
        {
            Font font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            paginationData = new UIPagination();
            dataGridViewDetail = new UIDataGridView();
            btnRemove = new UISymbolButton();
            ((ISupportInitialize)dataGridViewDetail).BeginInit();
            SuspendLayout();
            paginationData.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            paginationData.Font = font;
            paginationData.Location = new Point(4, 600);
            paginationData.Name = "paginationData";
            paginationData.ShowJumpButton = false;
            paginationData.Size = new Size(813, 35);
            paginationData.PageChanged += new UIPagination.OnPageChangeEventHandler(paginationData_PageChanged);
            dataGridViewDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewDetail.BackgroundColor = Color.FromArgb(243, 249, 255);
            dataGridViewDetail.Font = font;
            dataGridViewDetail.Location = new Point(3, 100);
            dataGridViewDetail.Name = "dataGridViewDetail";
            dataGridViewDetail.Size = new Size(814, 492);
            dataGridViewDetail.CellClick += new DataGridViewCellEventHandler(dataGridViewDetail_CellClick);
            dataGridViewDetail.CellDoubleClick += new DataGridViewCellEventHandler(dataGridViewDetail_CellDoubleClick);
            dataGridViewDetail.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridViewDetail_CellFormatting);
            btnRemove.Cursor = Cursors.Hand;
            btnRemove.FillColor = Color.FromArgb(230, 80, 80);
            btnRemove.RectColor = Color.FromArgb(230, 80, 80);
            btnRemove.Font = font;
            btnRemove.Location = new Point(20, 48);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(100, 35);
            btnRemove.Style = UIStyle.Red;
            btnRemove.Symbol = 61944;
            btnRemove.Text = "删除";
            btnRemove.Click += new EventHandler(btnRemove_Click);
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(820, 640);
            Controls.Add(btnRemove);
            Controls.Add(paginationData);
            Controls.Add(dataGridViewDetail);
            Name = "DevicePage";
            Padding = new Padding(0, 35, 0, 0);
            ShowTitle = true;
            Text = "PDA设备";
            Initialize += new EventHandler(DevicePage_Initialize);
            ((ISupportInitialize)dataGridViewDetail).EndInit();
            ResumeLayout(false);
        }
    }
}
