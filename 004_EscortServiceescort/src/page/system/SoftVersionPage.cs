/*
 * Shows the saved software version records in a paged grid and lets the user add, edit, delete, or
 * check online for newer versions. Each action that changes data ends with filterData, which
 * reloads the current page from VersionService and clears the selection. A single click on a row
 * stores that row's id (read from the first column) in selectedRowId, and the delete button reads
 * it from there. Page index and selection are static, so they are shared by all instances of the
 * page and persist between them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EscortService.escort.cloud;
using EscortService.escort.cloud.bo;
using EscortService.escort.constant;
using EscortService.escort.page.system;
using EscortService.escort.service;
using EscortService.escort.service.model.system;
using EscortService.escort.service.system;
using Sunny.UI;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.system
{
    public class SoftVersionPage : UIPage
    {
        /// <summary>
        /// Read once from Paged.pageSize and pushed to the pagination control on every reload.
        /// </summary>
        private static int pageSize = Paged.pageSize;
        private static int currentPageIndex = 1;

        /// <summary>
        /// -1 means nothing is selected; the delete button only acts on ids greater than 0.
        /// </summary>
        private static int selectedRowId = -1;

        private IContainer components;
        private UISymbolButton btnRefresh;
        private UIPagination paginationData;
        private UIDataGridView dataGridViewDetail;
        private UISymbolButton btnCreate;
        private UISymbolButton btnRemove;

        public SoftVersionPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the grid and pagination controls are
            // created there.
            initGridViewHeader();
        }


        private void SoftVersionPage_Initialize(object sender, EventArgs e)
        {
            // Wired to the Initialize event in InitializeComponent, so the first load happens when
            // the page is initialized.
            filterData();
        }

        /// <summary>
        ///     新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            var frm = new SoftVersionEdit();
            frm.Render();
            frm.ShowDialogWithMask();
            // The edited entry is saved only when the dialog is confirmed; cancelling leaves the
            // list unchanged.
            if (frm.IsOK)
            {
                VersionService.saveOrModify(frm.sysEntry);
                filterData();
            }

            // The form is disposed only after sysEntry has been read from it.
            frm.Dispose();
        }

        /// <summary>
        ///     检查更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Any error is collected here and shown once in the finally block, after the wait form
            // is hidden.
            var msg = "";
            try
            {
                ShowWaitForm("版本检查中，请稍后。。。");
                foreach (var ent in SoftType.upgradeList())
                {
                    // A type whose check fails is skipped, and the last failure's message is kept
                    // for the finally block.
                    var error = "";
                    var versionBO = OnlineVersionService.checkVersion(ent.code, out error);
                    if (Assert.isBlank(error))
                    {
                        // The saved version of this type; none gives 0.
                        int.TryParse(VersionService.queryVersion(ent.code)?.code, out int version);
                        var filePath = "";
                        // The download happens only when the online version is strictly greater.
                        // For example, saved "3" against online 4 downloads, while online 3 does
                        // nothing; because of &&, no download is attempted otherwise.
                        if (versionBO.version > version && OnlineVersionService.download(versionBO, out filePath, out error))
                        {
                            var sysVersion = new SysVersion();
                            sysVersion.type = ent.code;
                            sysVersion.name = ent.name;
                            // Stored as the integer version in text form, which is what the
                            // earlier int.TryParse reads back on the next check.
                            sysVersion.code = versionBO.version + "";
                            sysVersion.version = versionBO.versionText;
                            sysVersion.remark = versionBO.remark;
                            sysVersion.filePath = filePath;

                            VersionService.saveOrModify(sysVersion);
                        }
                    }
                    // The error here can come from either the check or the download.
                    if (Assert.isNotBlank(error)) msg = error;
                }
            }
            catch (Exception ex)
            {
                msg = "版本检查异常" + ex.Message;
                LogUtil.error("版本检查异常", ex);
            }
            finally
            {
                // Runs even after an exception, so the wait form is always hidden and the grid is
                // reloaded.
                HideWaitForm();
                if (Assert.isNotBlank(msg)) ShowErrorDialog(msg, false);

                filterData();
            }
        }

        /// <summary>
        ///     加载数据
        /// </summary>
        private void filterData()
        {
            int totalCount = 0;
            var filter = new BaseFilter();
            filter.pageIndex = currentPageIndex;
            // The total row count is filled through ref and drives the page count of the
            // pagination control.
            var list = VersionService.query(filter, ref totalCount);
            paginationData.TotalCount = totalCount;
            paginationData.PageSize = pageSize;
            dataGridViewDetail.DataSource = list;
            // Rows were replaced, so a previously stored id may no longer be visible; the
            // selection is reset.
            cleanSelected();
        }

        /// <summary>
        ///     取消选择行
        /// </summary>
        private void cleanSelected()
        {
            selectedRowId = -1;
            dataGridViewDetail.ClearSelection();
        }

        /// <summary>
        ///     初始化GridView表头
        /// </summary>
        private void initGridViewHeader()
        {
            // The id must stay in column 0, because the click and double-click handlers read
            // Cells[0].
            dataGridViewDetail.AddColumn("编码", "id", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("类型", "type", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("名称", "name", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("版本号", "code", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("版本", "version", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("文件", "filePath", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("更新说明", "remark", 100, DataGridViewContentAlignment.MiddleCenter, true);
            //列宽
            dataGridViewDetail.Columns[0].FillWeight = 5;
            // The weights sum to 70, so the id column gets about 5/70 of the width and remarks
            // 15/70.
            dataGridViewDetail.Columns[1].FillWeight = 10;
            dataGridViewDetail.Columns[2].FillWeight = 10;
            dataGridViewDetail.Columns[3].FillWeight = 10;
            dataGridViewDetail.Columns[4].FillWeight = 10;
            dataGridViewDetail.Columns[5].FillWeight = 10;
            dataGridViewDetail.Columns[6].FillWeight = 15;

            //高度
            dataGridViewDetail.ColumnHeadersHeight = 35;
            dataGridViewDetail.SetRowHeight(35);
            dataGridViewDetail.Init();

            paginationData.ActivePage = 1;
        }

        /// <summary>
        ///     双击修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // The guard excludes header clicks (index -1); the id is taken from the current
                // row's first cell.
                var versionId = int.Parse(dataGridViewDetail.CurrentRow.Cells[0].Value.ToString());
                var frm = new SoftVersionEdit();
                frm.Render();
                // Loads the stored record by id so the dialog edits the existing entry rather than
                // a new one.
                frm.sysEntry = VersionService.query(versionId);
                frm.ShowDialogWithMask();
                if (frm.IsOK)
                {
                    VersionService.saveOrModify(frm.sysEntry);
                    filterData();
                }

                frm.Dispose();
            }
        }

        /// <summary>
        ///     切换分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pagingSource"></param>
        /// <param name="pageIndex"></param>
        /// <param name="count"></param>
        private void paginationDetail_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // Stores the page chosen in the control, then reloads that page.
            currentPageIndex = pageIndex;
            filterData();
        }

        /// <summary>
        ///     渲染
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewDetail_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the type column is rewritten. A known type code is shown as its name, and an
            // unknown code is left as the raw value.
            if (dataGridViewDetail.Columns[e.ColumnIndex].DataPropertyName.Equals("type"))
            {
                var ent = SoftType.valueOf(e.Value.ToString());
                if (Assert.isNotNull(ent)) e.Value = ent.name;
            }
        }

        /// <summary>
        ///     删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Requires an earlier single click on a row; otherwise the user gets a warning.
            if (selectedRowId > 0)
            {
                if (ShowAskDialog("确定要删除么？", false))
                {
                    VersionService.remove(selectedRowId);
                    filterData();
                }
            }
            else
            {
                ShowWarningDialog("请选择要操作的数据", false);
            }
        }

        private void dataGridViewDetail_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
                selectedRowId = int.Parse(dataGridViewDetail.CurrentRow.Cells[0].Value.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose, not from a finalizer.
            if (disposing && components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and subscribes every event handler of this page, including
        /// Initialize and PageChanged; removing a handler also means removing its subscription
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            var alternatingRowsStyle = new DataGridViewCellStyle();
            var columnHeadersStyle = new DataGridViewCellStyle();
            var defaultCellStyle = new DataGridViewCellStyle();
            var rowHeadersStyle = new DataGridViewCellStyle();
            var rowsDefaultStyle = new DataGridViewCellStyle();
            btnRefresh = new UISymbolButton();
            paginationData = new UIPagination();
            dataGridViewDetail = new UIDataGridView();
            btnCreate = new UISymbolButton();
            btnRemove = new UISymbolButton();
            ((ISupportInitialize)dataGridViewDetail).BeginInit();
            SuspendLayout();
            // 
            // btnRefresh
            // 
            btnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRefresh.Cursor = Cursors.Hand;
            btnRefresh.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnRefresh.Location = new Point(692, 47);
            btnRefresh.MinimumSize = new Size(1, 1);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(114, 35);
            btnRefresh.Symbol = 61473;
            btnRefresh.TabIndex = 9;
            btnRefresh.Text = "检查更新";
            btnRefresh.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnRefresh.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            btnRefresh.Click += btnRefresh_Click;
            // 
            // paginationData
            // 
            paginationData.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            paginationData.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            paginationData.Location = new Point(2, 600);
            paginationData.Margin = new Padding(4, 5, 4, 5);
            paginationData.MinimumSize = new Size(1, 1);
            paginationData.Name = "paginationData";
            paginationData.PageSize = 30;
            paginationData.RectSides = ToolStripStatusLabelBorderSides.None;
            paginationData.ShowJumpButton = false;
            paginationData.ShowText = false;
            paginationData.Size = new Size(813, 35);
            paginationData.TabIndex = 12;
            paginationData.Text = "uiPagination1";
            paginationData.TextAlignment = ContentAlignment.MiddleCenter;
            paginationData.TotalCount = 35;
            paginationData.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            paginationData.PageChanged += paginationDetail_PageChanged;
            // 
            // dataGridViewDetail
            // 
            alternatingRowsStyle.BackColor = Color.FromArgb(243, 249, 255);
            dataGridViewDetail.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            dataGridViewDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewDetail.BackgroundColor = Color.FromArgb(243, 249, 255);
            dataGridViewDetail.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = Color.FromArgb(80, 160, 255);
            columnHeadersStyle.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            columnHeadersStyle.ForeColor = Color.White;
            columnHeadersStyle.SelectionBackColor = Color.FromArgb(80, 160, 255);
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewDetail.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            dataGridViewDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.White;
            defaultCellStyle.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            defaultCellStyle.ForeColor = Color.FromArgb(48, 48, 48);
            defaultCellStyle.SelectionBackColor = Color.FromArgb(220, 236, 255);
            defaultCellStyle.SelectionForeColor = Color.FromArgb(48, 48, 48);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridViewDetail.DefaultCellStyle = defaultCellStyle;
            dataGridViewDetail.EnableHeadersVisualStyles = false;
            dataGridViewDetail.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewDetail.GridColor = Color.FromArgb(104, 173, 255);
            dataGridViewDetail.Location = new Point(1, 100);
            dataGridViewDetail.Name = "dataGridViewDetail";
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = Color.FromArgb(243, 249, 255);
            rowHeadersStyle.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            rowHeadersStyle.ForeColor = Color.FromArgb(48, 48, 48);
            rowHeadersStyle.SelectionBackColor = Color.FromArgb(80, 160, 255);
            rowHeadersStyle.SelectionForeColor = Color.FromArgb(48, 48, 48);
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewDetail.RowHeadersDefaultCellStyle = rowHeadersStyle;
            rowsDefaultStyle.BackColor = Color.White;
            rowsDefaultStyle.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            rowsDefaultStyle.ForeColor = Color.FromArgb(48, 48, 48);
            rowsDefaultStyle.SelectionBackColor = Color.FromArgb(220, 236, 255);
            rowsDefaultStyle.SelectionForeColor = Color.FromArgb(48, 48, 48);
            dataGridViewDetail.RowsDefaultCellStyle = rowsDefaultStyle;
            dataGridViewDetail.RowTemplate.Height = 23;
            dataGridViewDetail.ScrollBarRectColor = Color.FromArgb(80, 160, 255);
            dataGridViewDetail.SelectedIndex = -1;
            dataGridViewDetail.Size = new Size(814, 492);
            dataGridViewDetail.TabIndex = 11;
            dataGridViewDetail.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            dataGridViewDetail.CellClick += dataGridViewDetail_CellClick;
            dataGridViewDetail.CellDoubleClick += dataGridViewDetail_CellDoubleClick;
            dataGridViewDetail.CellFormatting += dataGridViewDetail_CellFormatting;
            // 
            // btnCreate
            // 
            btnCreate.Cursor = Cursors.Hand;
            btnCreate.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnCreate.Location = new Point(12, 47);
            btnCreate.MinimumSize = new Size(1, 1);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new Size(99, 35);
            btnCreate.Symbol = 61543;
            btnCreate.TabIndex = 10;
            btnCreate.Text = "新 增";
            btnCreate.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnCreate.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            btnCreate.Click += btnCreate_Click;
            // 
            // btnRemove
            // 
            btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRemove.Cursor = Cursors.Hand;
            btnRemove.FillColor = Color.FromArgb(230, 80, 80);
            btnRemove.FillColor2 = Color.FromArgb(230, 80, 80);
            btnRemove.FillHoverColor = Color.FromArgb(235, 115, 115);
            btnRemove.FillPressColor = Color.FromArgb(184, 64, 64);
            btnRemove.FillSelectedColor = Color.FromArgb(184, 64, 64);
            btnRemove.Font = new Font("微软雅黑", 12F);
            btnRemove.Location = new Point(126, 47);
            btnRemove.MinimumSize = new Size(1, 1);
            btnRemove.Name = "btnRemove";
            btnRemove.RectColor = Color.FromArgb(230, 80, 80);
            btnRemove.RectHoverColor = Color.FromArgb(235, 115, 115);
            btnRemove.RectPressColor = Color.FromArgb(184, 64, 64);
            btnRemove.RectSelectedColor = Color.FromArgb(184, 64, 64);
            btnRemove.Size = new Size(100, 35);
            btnRemove.Style = UIStyle.Red;
            btnRemove.StyleCustomMode = true;
            btnRemove.Symbol = 61944;
            btnRemove.TabIndex = 83;
            btnRemove.Text = "删除";
            btnRemove.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnRemove.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            btnRemove.Click += btnRemove_Click;
            // 
            // SoftVersionPage
            // 
            AllowShowTitle = true;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(820, 640);
            Controls.Add(btnRemove);
            Controls.Add(btnRefresh);
            Controls.Add(btnCreate);
            Controls.Add(paginationData);
            Controls.Add(dataGridViewDetail);
            Name = "SoftVersionPage";
            Padding = new Padding(0, 35, 0, 0);
            ShowTitle = true;
            Symbol = 61704;
            Text = "软件版本";
            Initialize += SoftVersionPage_Initialize;
            ((ISupportInitialize)dataGridViewDetail).EndInit();
            ResumeLayout(false);
        }
    }
}
