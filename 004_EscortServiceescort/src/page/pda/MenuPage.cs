/*
 * Shows dishes in a paged, searchable grid and lets a double-clicked row be edited. The list is
 * fetched once by MenuService.query when the page initializes or reloads, then passed to
 * MenuService.batchSave and kept in the static baseData. Searching and page changes filter and
 * slice that cached list in memory through filterData, with no new query. Saving an edit writes
 * through MenuService and rebuilds the cache before rebinding.
 */
using EscortService.escort.comps;
using EscortService.escort.service;
using EscortService.escort.service.pda;
using PosTunnel.pda.bo;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.pda
{
    public class MenuPage : UIPage
    {
        /// <summary>
        /// Static, so every MenuPage instance shares one cached list; it is null before the first
        /// load, and filterData then binds an empty page.
        /// </summary>
        private static List<MenuBO> baseData;
        private IContainer components;
        private UISymbolButton btnSearch;
        private UITextBox textSearch;
        private UIPagination paginationData;
        private UIDataGridView dataGridViewDetail;
        private UISymbolButton btnRefresh;
        private static int pageSize = constant.Paged.pageSize;
        /// <summary>
        /// One-based and static: search resets it to 1, while reload and edits keep it, so the same
        /// page is shown again.
        /// </summary>
        private static int currentPageIndex = 1;
        public MenuPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the grid and pager that the header
            // setup touches.
            initGridViewHeader();
        }
        private void MenuPage_Initialize(object sender, EventArgs e)
        {
            loadBaseData();
        }
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new filter can have fewer matches, so paging restarts at the first page instead of
            // keeping an offset past the end.
            currentPageIndex = 1;
            filterData();
        }
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            loadBaseData();
        }
        private void dataGridViewDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report row -1 and row-header clicks report column -1; both are
            // ignored.
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // Cells[0] is the id column, because initGridViewHeader adds id first.
                string menuRowId = dataGridViewDetail.CurrentRow.Cells[0].Value.ToString();
                using (MenuEdit menuEdit = new MenuEdit())
                {
                    menuEdit.Render();
                    menuEdit.pdaEntry = MenuService.queryByMenuId(menuRowId);
                    FormEx.ShowDialogWithMask(menuEdit);
                    // When IsOK is false, nothing is saved and the grid stays unchanged.
                    if (menuEdit.IsOK)
                    {
                        MenuService.saveOrModify(menuEdit.pdaEntry);
                        // The cached dishes take the saved limits, then the current page is
                        // rebound from them without querying the source again.
                        MenuService.buildMenus(baseData, out string error);
                        filterData();
                    }
                }
            }
        }
        private void paginationMenu_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            currentPageIndex = pageIndex;
            filterData();
        }
        private void loadBaseData()
        {
            string errorTip = "";
            try
            {
                ShowWaitForm("正在加载菜品数据，请稍后...");
                // baseData is assigned even when errorTip comes back filled; batchSave and the
                // rebind then run only if no error was reported.
                baseData = MenuService.query(out errorTip);
                if (Assert.isBlank(errorTip))
                {
                    MenuService.batchSave(out errorTip);
                    filterData();
                }
            }
            catch (Exception ex)
            {
                // An exception takes the same error-text path, so the wait form is hidden in
                // finally before any dialog opens.
                errorTip = "拉取菜品失败：" + ex.Message;
            }
            finally
            {
                HideWaitForm();
            }
            if (Assert.isNotBlank(errorTip))
            {
                base.ShowErrorDialog(errorTip, false);
            }
        }
        private void filterData()
        {
            int total = 0;
            string dataLike = this.textSearch.Text;
            List<MenuBO> dataGridViewPagedSource = new List<MenuBO>();
            if (Assert.nonEmpty(baseData))
            {
                if (Assert.isNotBlank(dataLike))
                {
                    // Only the search text is upper-cased, and that text is matched against both
                    // firstLetter and name. Empty text matches every item, because Contains with
                    // an empty string is true.
                    dataLike = dataLike.ToUpper();
                }
                List<MenuBO> searchedData = baseData.Where(item => item.firstLetter.Contains(dataLike) || item.name.Contains(dataLike)).ToList();
                total = searchedData.Count;
                // Example: with a pageSize of 20 and page 3, skip is 40 and items 41 to 60 are
                // shown. A page past the matches gives an empty list from Skip.
                int skip = (currentPageIndex - 1) * pageSize;
                dataGridViewPagedSource = searchedData.Skip(skip).Take(pageSize).ToList();
            }
            // These are set on every bind, replacing the designer values, so the pager's page
            // count follows the current match count.
            paginationData.TotalCount = total;
            paginationData.PageSize = pageSize;
            dataGridViewDetail.DataSource = dataGridViewPagedSource;
            cleanSelected();
        }
        private void cleanSelected()
        {
            dataGridViewDetail.ClearSelection();
        }
        private void initGridViewHeader()
        {
            dataGridViewDetail.AddColumn("编码", "id", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("名称", "name", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("拼音码", "firstLetter", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("快捷码", "quickCode", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("起点数量", "dishMinNum", 100, DataGridViewContentAlignment.MiddleCenter, true);
            dataGridViewDetail.AddColumn("限售数量", "dishMaxNum", 100, DataGridViewContentAlignment.MiddleCenter, true);
            // Equal fill weights give the six columns equal shares of the width.
            dataGridViewDetail.Columns[0].FillWeight = 10f;
            dataGridViewDetail.Columns[1].FillWeight = 10f;
            dataGridViewDetail.Columns[2].FillWeight = 10f;
            dataGridViewDetail.Columns[3].FillWeight = 10f;
            dataGridViewDetail.Columns[4].FillWeight = 10f;
            dataGridViewDetail.Columns[5].FillWeight = 10f;

            dataGridViewDetail.ColumnHeadersHeight = 35;
            dataGridViewDetail.SetRowHeight(35);
            dataGridViewDetail.Init();
            paginationData.ActivePage = 1;
        }

        private void dataGridViewDetail_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            cellFieldData(e, "dishMinNum");
            cellFieldData(e, "dishMaxNum");
        }
        private void cellFieldData(DataGridViewCellFormattingEventArgs e, string fieldName)
        {
            // This runs for every formatted cell, but only cells whose column is bound to
            // fieldName are changed.
            if (dataGridViewDetail.Columns[e.ColumnIndex].DataPropertyName.Equals(fieldName))
            {
                string value = e.Value?.ToString() ?? "";
                // CompareTo returns -1, 0 or 1, so less than 1 means the converted value is zero
                // or negative, and such limits are displayed as 不限.
                if (ConvertUtil.format(value,-1m).CompareTo(0m) < 1)
                {
                    e.Value = "不限";
                }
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
        /// Builds and lays out the controls and attaches the Click, PageChanged, CellDoubleClick,
        /// CellFormatting and Initialize handlers. The pager's PageSize and TotalCount set here are
        /// replaced by the first filterData.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.btnSearch = new UISymbolButton();
            this.textSearch = new UITextBox();
            this.paginationData = new UIPagination();
            this.dataGridViewDetail = new UIDataGridView();
            this.btnRefresh = new UISymbolButton();
            ((ISupportInitialize)this.dataGridViewDetail).BeginInit();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.Cursor = Cursors.Hand;
            this.btnSearch.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSearch.Location = new Point(265, 50);
            this.btnSearch.MinimumSize = new Size(1, 1);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(99, 35);
            this.btnSearch.Symbol = 61616;
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "搜 索";
            this.btnSearch.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSearch.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // textSearch
            // 
            this.textSearch.Cursor = Cursors.IBeam;
            this.textSearch.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textSearch.Location = new Point(23, 54);
            this.textSearch.Margin = new Padding(4, 5, 4, 5);
            this.textSearch.MinimumSize = new Size(1, 16);
            this.textSearch.Name = "textSearch";
            this.textSearch.ShowText = false;
            this.textSearch.Size = new Size(209, 29);
            this.textSearch.Symbol = 61442;
            this.textSearch.TabIndex = 4;
            this.textSearch.TextAlignment = ContentAlignment.MiddleLeft;
            this.textSearch.Watermark = "请输入名称或首字母";
            this.textSearch.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // paginationData
            // 
            this.paginationData.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.paginationData.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.paginationData.Location = new Point(4, 603);
            this.paginationData.Margin = new Padding(4, 5, 4, 5);
            this.paginationData.MinimumSize = new Size(1, 1);
            this.paginationData.Name = "paginationData";
            this.paginationData.PageSize = 30;
            this.paginationData.RectSides = ToolStripStatusLabelBorderSides.None;
            this.paginationData.ShowJumpButton = false;
            this.paginationData.ShowText = false;
            this.paginationData.Size = new Size(813, 35);
            this.paginationData.TabIndex = 7;
            this.paginationData.Text = "uiPagination1";
            this.paginationData.TextAlignment = ContentAlignment.MiddleCenter;
            this.paginationData.TotalCount = 35;
            this.paginationData.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.paginationData.PageChanged += new UIPagination.OnPageChangeEventHandler(this.paginationMenu_PageChanged);
            // 
            // dataGridViewDetail
            // 
            dataGridViewCellStyle1.BackColor = Color.FromArgb(243, 249, 255);
            this.dataGridViewDetail.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewDetail.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridViewDetail.BackgroundColor = Color.FromArgb(243, 249, 255);
            this.dataGridViewDetail.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = Color.White;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridViewDetail.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(220, 236, 255);
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridViewDetail.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewDetail.EnableHeadersVisualStyles = false;
            this.dataGridViewDetail.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewDetail.GridColor = Color.FromArgb(104, 173, 255);
            this.dataGridViewDetail.Location = new Point(3, 103);
            this.dataGridViewDetail.Name = "dataGridViewDetail";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.FromArgb(243, 249, 255);
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle4.SelectionForeColor = Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridViewDetail.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.BackColor = Color.White;
            dataGridViewCellStyle5.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle5.SelectionBackColor = Color.FromArgb(220, 236, 255);
            dataGridViewCellStyle5.SelectionForeColor = Color.FromArgb(48, 48, 48);
            this.dataGridViewDetail.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewDetail.RowTemplate.Height = 23;
            this.dataGridViewDetail.ScrollBarRectColor = Color.FromArgb(80, 160, 255);
            this.dataGridViewDetail.SelectedIndex = -1;
            this.dataGridViewDetail.Size = new Size(814, 492);
            this.dataGridViewDetail.TabIndex = 6;
            this.dataGridViewDetail.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.dataGridViewDetail.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewDetail_CellDoubleClick);
            this.dataGridViewDetail.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewDetail_CellFormatting);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Cursor = Cursors.Hand;
            this.btnRefresh.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnRefresh.Location = new Point(707, 50);
            this.btnRefresh.MinimumSize = new Size(1, 1);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(99, 35);
            this.btnRefresh.Symbol = 61473;
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = "加 载";
            this.btnRefresh.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnRefresh.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // MenuPage
            // 
            this.AllowShowTitle = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(820, 640);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.textSearch);
            this.Controls.Add(this.paginationData);
            this.Controls.Add(this.dataGridViewDetail);
            this.Name = "MenuPage";
            this.Padding = new Padding(0, 35, 0, 0);
            this.ShowTitle = true;
            this.Symbol = 61894;
            this.Text = "菜品管理";
            this.Initialize += new EventHandler(this.MenuPage_Initialize);
            ((ISupportInitialize)this.dataGridViewDetail).EndInit();
            this.ResumeLayout(false);
        }
    }
}
