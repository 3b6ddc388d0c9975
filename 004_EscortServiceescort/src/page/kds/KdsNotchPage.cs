/*
 * Shows stored notch records in a paged, searchable grid and lets the user add, edit or delete
 * them through KdsNotchService. The constructor builds the controls and then the grid columns, and
 * the page's Initialize event triggers the first load. Every action that changes data or the view
 * ends in filterData, which re-queries the current page and clears the selection. The page index
 * and selected id are static, so every instance of this page shares them.
 */
using EscortService.escort.constant;
using EscortService.escort.page.kds.edit;
using EscortService.escort.service;
using EscortService.escort.service.kds.local;
using EscortService.escort.service.model.kds;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.kds
{
  public class KdsNotchPage : UIPage
  {
    /// <summary>
    /// Read once from Paged; filterData gives the same size to both the query and the pagination
    /// control so their page counts agree.
    /// </summary>
    private static int pageSize = Paged.pageSize;
    private static int currentPageIndex = 1;
    /// <summary>
    /// -1 means no row is selected; cleanSelected puts it back after each reload.
    /// </summary>
    private static int selectedRowId = -1;
    private IContainer components = null;
    private UIPagination paginationData;
    private UIDataGridView dataGridViewDetail;
    private UITextBox textSearch;
    private UISymbolButton btnSearch;
    private UISymbolButton btnCreate;
    private UISymbolButton btnRemove;

    public KdsNotchPage()
    {
      this.InitializeComponent();
      this.initGridViewHeader();
    }

    private void KdsNotchPage_Initialize(object sender, EventArgs e)
    {
      this.filterData();
    }

    private void btnSearch_Click(object sender, EventArgs e)
    {
      // A new search restarts at page 1, because the old index could lie past the last page of the
      // filtered result.
      KdsNotchPage.currentPageIndex = 1;
      this.filterData();
    }

    private void btnCreate_Click(object sender, EventArgs e)
    {
      using (NotchEdit notchEdit = new NotchEdit())
      {
        notchEdit.Render();
        notchEdit.ShowDialogWithMask();
        if (notchEdit.IsOK)
        {
          KdsNotchService.saveOrModify(notchEdit.kdsEntry);
          this.filterData();
        }
      }
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
      // Only a positive id counts as selected, so after a reload, which resets it to -1, the user
      // must click a row again.
      if (KdsNotchPage.selectedRowId > 0)
      {
        if (!this.ShowAskDialog("确定要删除么？", false))
          return;
        KdsNotchService.remove(KdsNotchPage.selectedRowId);
        this.filterData();
      }
      else
        this.ShowWarningDialog("请选择要操作的数据", false);
    }

    private void dataGridViewDetail_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
        return;
      // Column 0 holds the record id and is hidden by initGridViewHeader, so the id is read from
      // it rather than shown.
      KdsNotchPage.selectedRowId = int.Parse(this.dataGridViewDetail.CurrentRow.Cells[0].Value.ToString());
    }

    private void dataGridViewDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
        return;
      int notchId = int.Parse(this.dataGridViewDetail.CurrentRow.Cells[0].Value.ToString());
      using (NotchEdit notchEdit = new NotchEdit())
      {
        notchEdit.Render();
        // The dialog gets the stored record for the double-clicked id, and only an accepted dialog
        // is saved back.
        notchEdit.kdsEntry = KdsNotchService.query(notchId);
        notchEdit.ShowDialogWithMask();
        if (!notchEdit.IsOK)
          return;
        KdsNotchService.saveOrModify(notchEdit.kdsEntry);
        this.filterData();
      }
    }

    private void paginationData_PageChanged(object sender, object pagingSource, int pageIndex, int count)
    {
      KdsNotchPage.currentPageIndex = pageIndex;
      this.filterData();
    }

    private void filterData()
    {
      int totalCount = 0;
      BaseFilter baseFilter = new BaseFilter();
      baseFilter.pageIndex = KdsNotchPage.currentPageIndex;
      baseFilter.pageSize = KdsNotchPage.pageSize;
      baseFilter.dataLike = this.textSearch.Text;
      // totalCount is filled through ref; for example, 65 matches at page size 30 make the pager
      // show 3 pages.
      List<KdsNotch> notches = KdsNotchService.query(baseFilter, ref totalCount);
      this.paginationData.TotalCount = totalCount;
      this.paginationData.PageSize = KdsNotchPage.pageSize;
      this.dataGridViewDetail.DataSource = notches;
      // Clearing here stops Remove from acting on an id from a page that is no longer shown.
      this.cleanSelected();
    }

    private void cleanSelected()
    {
      KdsNotchPage.selectedRowId = -1;
      this.dataGridViewDetail.ClearSelection();
    }

    private void initGridViewHeader()
    {
      this.dataGridViewDetail.AddColumn("序号", "id", 100, DataGridViewContentAlignment.MiddleCenter, true);
      this.dataGridViewDetail.AddColumn("名称", "name", 100, DataGridViewContentAlignment.MiddleCenter, true);
      this.dataGridViewDetail.AddColumn("设备列表", "devices", 100, DataGridViewContentAlignment.MiddleCenter, true);
      this.dataGridViewDetail.AddColumn("状态", "enable", 100, DataGridViewContentAlignment.MiddleCenter, true);
      int index = -1;
      // Fill weights are relative: 5, 10, 15 and 8 split the width in the ratio 5:10:15:8 out of
      // 38.
      this.dataGridViewDetail.Columns[++index].FillWeight = 5f;
      this.dataGridViewDetail.Columns[++index].FillWeight = 10f;
      this.dataGridViewDetail.Columns[++index].FillWeight = 15f;
      this.dataGridViewDetail.Columns[++index].FillWeight = 8f;
      this.dataGridViewDetail.ColumnHeadersHeight = 35;
      this.dataGridViewDetail.SetRowHeight(35);
      this.dataGridViewDetail.Init();
      this.dataGridViewDetail.Columns[0].Visible = false;
      this.paginationData.ActivePage = 1;
    }

    private void dataGridViewDetail_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      this.cellBoolData(e, "rememberMe", "是", "否");
      this.cellBoolData(e, "enable", "启用", "禁用");
    }

    private void cellBoolData(DataGridViewCellFormattingEventArgs e, string fieldName, string flagTrue, string flagFalse)
    {
      // The formatting event fires for every cell, so only cells whose column is bound to
      // fieldName are rewritten.
      if (!this.dataGridViewDetail.Columns[e.ColumnIndex].DataPropertyName.Equals(fieldName))
        return;
      // A null value is shown with the false label.
      bool flag = Assert.isNotNull(e.Value) && (bool) e.Value;
      e.Value = flag ? flagTrue : flagFalse;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      DataGridViewCellStyle gridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle4 = new DataGridViewCellStyle();
      DataGridViewCellStyle gridViewCellStyle5 = new DataGridViewCellStyle();
      this.paginationData = new UIPagination();
      this.dataGridViewDetail = new UIDataGridView();
      this.textSearch = new UITextBox();
      this.btnSearch = new UISymbolButton();
      this.btnCreate = new UISymbolButton();
      this.btnRemove = new UISymbolButton();
      ((ISupportInitialize) this.dataGridViewDetail).BeginInit();
      this.SuspendLayout();
      this.paginationData.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.paginationData.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.paginationData.Location = new Point(4, 600);
      this.paginationData.Margin = new Padding(4, 5, 4, 5);
      this.paginationData.MinimumSize = new Size(1, 1);
      this.paginationData.Name = "paginationData";
      this.paginationData.PageSize = 30;
      this.paginationData.RectSides = ToolStripStatusLabelBorderSides.None;
      this.paginationData.ShowJumpButton = false;
      this.paginationData.ShowText = false;
      this.paginationData.Size = new Size(813, 35);
      this.paginationData.TabIndex = 3;
      this.paginationData.Text = "uiPagination1";
      this.paginationData.TextAlignment = ContentAlignment.MiddleCenter;
      this.paginationData.TotalCount = 35;
      this.paginationData.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.paginationData.PageChanged += new UIPagination.OnPageChangeEventHandler(this.paginationData_PageChanged);
      gridViewCellStyle1.BackColor = Color.FromArgb(243, 249, 255);
      this.dataGridViewDetail.AlternatingRowsDefaultCellStyle = gridViewCellStyle1;
      this.dataGridViewDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.dataGridViewDetail.BackgroundColor = Color.FromArgb(243, 249, 255);
      this.dataGridViewDetail.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
      gridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
      gridViewCellStyle2.BackColor = Color.FromArgb(80, 160, 255);
      gridViewCellStyle2.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle2.ForeColor = Color.White;
      gridViewCellStyle2.SelectionBackColor = Color.FromArgb(80, 160, 255);
      gridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      gridViewCellStyle2.WrapMode = DataGridViewTriState.True;
      this.dataGridViewDetail.ColumnHeadersDefaultCellStyle = gridViewCellStyle2;
      this.dataGridViewDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      gridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      gridViewCellStyle3.BackColor = Color.White;
      gridViewCellStyle3.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle3.ForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle3.SelectionBackColor = Color.FromArgb(220, 236, 255);
      gridViewCellStyle3.SelectionForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle3.WrapMode = DataGridViewTriState.False;
      this.dataGridViewDetail.DefaultCellStyle = gridViewCellStyle3;
      this.dataGridViewDetail.EnableHeadersVisualStyles = false;
      this.dataGridViewDetail.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.dataGridViewDetail.GridColor = Color.FromArgb(104, 173, 255);
      this.dataGridViewDetail.Location = new Point(3, 100);
      this.dataGridViewDetail.Name = "dataGridViewDetail";
      gridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
      gridViewCellStyle4.BackColor = Color.FromArgb(243, 249, 255);
      gridViewCellStyle4.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle4.ForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle4.SelectionBackColor = Color.FromArgb(80, 160, 255);
      gridViewCellStyle4.SelectionForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle4.WrapMode = DataGridViewTriState.True;
      this.dataGridViewDetail.RowHeadersDefaultCellStyle = gridViewCellStyle4;
      gridViewCellStyle5.BackColor = Color.White;
      gridViewCellStyle5.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle5.ForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle5.SelectionBackColor = Color.FromArgb(220, 236, 255);
      gridViewCellStyle5.SelectionForeColor = Color.FromArgb(48, 48, 48);
      this.dataGridViewDetail.RowsDefaultCellStyle = gridViewCellStyle5;
      this.dataGridViewDetail.RowTemplate.Height = 23;
      this.dataGridViewDetail.ScrollBarRectColor = Color.FromArgb(80, 160, 255);
      this.dataGridViewDetail.SelectedIndex = -1;
      this.dataGridViewDetail.Size = new Size(814, 492);
      this.dataGridViewDetail.TabIndex = 2;
      this.dataGridViewDetail.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.dataGridViewDetail.CellClick += new DataGridViewCellEventHandler(this.dataGridViewDetail_CellClick);
      this.dataGridViewDetail.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewDetail_CellDoubleClick);
      this.dataGridViewDetail.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewDetail_CellFormatting);
      this.textSearch.Cursor = Cursors.IBeam;
      this.textSearch.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.textSearch.Location = new Point(20, 51);
      this.textSearch.Margin = new Padding(4, 5, 4, 5);
      this.textSearch.MinimumSize = new Size(1, 16);
      this.textSearch.Name = "textSearch";
      this.textSearch.ShowText = false;
      this.textSearch.Size = new Size(188, 29);
      this.textSearch.Symbol = 61442;
      this.textSearch.TabIndex = 1;
      this.textSearch.TextAlignment = ContentAlignment.MiddleLeft;
      this.textSearch.Watermark = "请输入关键字";
      this.textSearch.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.btnSearch.Cursor = Cursors.Hand;
      this.btnSearch.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.btnSearch.Location = new Point(236, 48);
      this.btnSearch.MinimumSize = new Size(1, 1);
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.Size = new Size(99, 35);
      this.btnSearch.Symbol = 61616;
      this.btnSearch.TabIndex = 2;
      this.btnSearch.Text = "搜 索";
      this.btnSearch.TipsFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.btnSearch.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
      this.btnCreate.Cursor = Cursors.Hand;
      this.btnCreate.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.btnCreate.Location = new Point(361, 48);
      this.btnCreate.MinimumSize = new Size(1, 1);
      this.btnCreate.Name = "btnCreate";
      this.btnCreate.Size = new Size(99, 35);
      this.btnCreate.Symbol = 61543;
      this.btnCreate.TabIndex = 2;
      this.btnCreate.Text = "新 增";
      this.btnCreate.TipsFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.btnCreate.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
      this.btnRemove.Cursor = Cursors.Hand;
      this.btnRemove.FillColor = Color.FromArgb(230, 80, 80);
      this.btnRemove.FillColor2 = Color.FromArgb(230, 80, 80);
      this.btnRemove.FillHoverColor = Color.FromArgb(235, 115, 115);
      this.btnRemove.FillPressColor = Color.FromArgb(184, 64, 64);
      this.btnRemove.FillSelectedColor = Color.FromArgb(184, 64, 64);
      this.btnRemove.Font = new Font("微软雅黑", 12f);
      this.btnRemove.Location = new Point(489, 48);
      this.btnRemove.MinimumSize = new Size(1, 1);
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.RectColor = Color.FromArgb(230, 80, 80);
      this.btnRemove.RectHoverColor = Color.FromArgb(235, 115, 115);
      this.btnRemove.RectPressColor = Color.FromArgb(184, 64, 64);
      this.btnRemove.RectSelectedColor = Color.FromArgb(184, 64, 64);
      this.btnRemove.Size = new Size(100, 35);
      this.btnRemove.Style = UIStyle.Red;
      this.btnRemove.StyleCustomMode = true;
      this.btnRemove.Symbol = 61944;
      this.btnRemove.TabIndex = 83;
      this.btnRemove.Text = "删除";
      this.btnRemove.TipsFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      this.btnRemove.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
      this.AllowShowTitle = true;
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(820, 640);
      this.Controls.Add(this.btnRemove);
      this.Controls.Add(this.btnCreate);
      this.Controls.Add(this.btnSearch);
      this.Controls.Add(this.textSearch);
      this.Controls.Add(this.paginationData);
      this.Controls.Add(this.dataGridViewDetail);
      this.Name = nameof (KdsNotchPage);
      this.Padding = new Padding(0, 35, 0, 0);
      this.ShowTitle = true;
      this.Symbol = 61683;
      this.Text = "档口设置";
      this.Initialize += new EventHandler(this.KdsNotchPage_Initialize);
      ((ISupportInitialize) this.dataGridViewDetail).EndInit();
      this.ResumeLayout(false);
    }
  }
}
