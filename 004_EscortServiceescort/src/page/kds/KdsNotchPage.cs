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
    private static int pageSize = Paged.pageSize;
    /// <summary>
    /// Static, so the page index and selection are shared by every instance of this page and
    /// survive it being rebuilt.
    /// </summary>
    private static int currentPageIndex = 1;
    /// <summary>
    /// -1 means nothing is selected; btnRemove_Click treats only ids above zero as a selection.
    /// </summary>
    private static int selectedRowId = -1;
    private IContainer components = (IContainer) null;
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
      // A new keyword starts from page 1, since the old page may lie past the end of the new
      // results.
      KdsNotchPage.currentPageIndex = 1;
      this.filterData();
    }

    private void btnCreate_Click(object sender, EventArgs e)
    {
      using (NotchEdit notchEdit = new NotchEdit())
      {
        ((UIForm) notchEdit).Render();
        int num = (int) ((Form) notchEdit).ShowDialogWithMask();
        if (notchEdit.IsOK)
        {
          KdsNotchService.saveOrModify(notchEdit.kdsEntry);
          this.filterData();
        }
      }
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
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
      // Column 0 is the hidden id column, so the id can still be read from it.
      KdsNotchPage.selectedRowId = int.Parse(((DataGridView) this.dataGridViewDetail).CurrentRow.Cells[0].Value.ToString());
    }

    private void dataGridViewDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex <= -1 || e.ColumnIndex <= -1)
        return;
      int int32 = int.Parse(((DataGridView) this.dataGridViewDetail).CurrentRow.Cells[0].Value.ToString());
      using (NotchEdit notchEdit = new NotchEdit())
      {
        ((UIForm) notchEdit).Render();
        // The row is reloaded by id, so the dialog edits the stored record rather than the grid's
        // copy.
        notchEdit.kdsEntry = KdsNotchService.query(int32);
        int num = (int) ((Form) notchEdit).ShowDialogWithMask();
        // A cancelled dialog saves nothing and leaves the grid as it was.
        if (!notchEdit.IsOK)
          return;
        KdsNotchService.saveOrModify(notchEdit.kdsEntry);
        this.filterData();
      }
    }

    private void paginationDevice_PageChanged(object sender, object pagingSource, int pageIndex, int count)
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
      baseFilter.dataLike = ((Control) this.textSearch).Text;
      BaseFilter filter = baseFilter;
      List<KdsNotch> notches = KdsNotchService.query(filter, ref totalCount);
      this.paginationData.TotalCount = totalCount;
      // This overrides the designer's 30, so Paged.pageSize is the only page size that takes
      // effect.
      this.paginationData.PageSize = KdsNotchPage.pageSize;
      ((DataGridView) this.dataGridViewDetail).DataSource = (object) notches;
      // Rebinding replaces the rows, so an id kept from before could point at a row no longer
      // shown or already removed; clearing it means delete needs a fresh click.
      this.cleanSelected();
    }

    private void cleanSelected()
    {
      KdsNotchPage.selectedRowId = -1;
      ((DataGridView) this.dataGridViewDetail).ClearSelection();
    }

    private void initGridViewHeader()
    {
      ((UIDataGridView) this.dataGridViewDetail).AddColumn("序号", "id", 100, DataGridViewContentAlignment.MiddleCenter, true);
      ((UIDataGridView) this.dataGridViewDetail).AddColumn("名称", "name", 100, DataGridViewContentAlignment.MiddleCenter, true);
      ((UIDataGridView) this.dataGridViewDetail).AddColumn("设备列表", "devices", 100, DataGridViewContentAlignment.MiddleCenter, true);
      ((UIDataGridView) this.dataGridViewDetail).AddColumn("状态", "enable", 100, DataGridViewContentAlignment.MiddleCenter, true);
      // The weights rely on the column order used by AddColumn above: id, name, devices, enable,
      // in a 5:10:15:8 ratio.
      int index = -1;
      ((DataGridView) this.dataGridViewDetail).Columns[++index].FillWeight = 5f;
      ((DataGridView) this.dataGridViewDetail).Columns[++index].FillWeight = 10f;
      ((DataGridView) this.dataGridViewDetail).Columns[++index].FillWeight = 15f;
      ((DataGridView) this.dataGridViewDetail).Columns[++index].FillWeight = 8f;
      ((DataGridView) this.dataGridViewDetail).ColumnHeadersHeight = 35;
      ((UIDataGridView) this.dataGridViewDetail).SetRowHeight(35);
      ((UIDataGridView) this.dataGridViewDetail).Init();
      ((DataGridView) this.dataGridViewDetail).Columns[0].Visible = false;
      this.paginationData.ActivePage = 1;
    }

    private void dataGridViewDetail_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      this.cellBoolData(e, "rememberMe", "是", "否");
      this.cellBoolData(e, "enable", "启用", "禁用");
    }

    private void cellBoolData(DataGridViewCellFormattingEventArgs e, string fieldName, string flagTrue, string flagFalse)
    {
      if (!((DataGridView) this.dataGridViewDetail).Columns[e.ColumnIndex].DataPropertyName.Equals(fieldName))
        return;
      // A null value shows the false label; a non-null value that is not a bool makes the cast
      // throw.
      bool flag = Assert.isNotNull(e.Value) && (bool) e.Value;
      e.Value = flag ? (object) flagTrue : (object) flagFalse;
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
      ((Control) this.paginationData).Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ((Control) this.paginationData).Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((Control) this.paginationData).Location = new Point(4, 600);
      ((Control) this.paginationData).Margin = new Padding(4, 5, 4, 5);
      ((Control) this.paginationData).MinimumSize = new Size(1, 1);
      ((Control) this.paginationData).Name = "paginationData";
      this.paginationData.PageSize = 30;
      ((UIUserControl) this.paginationData).RectSides = ToolStripStatusLabelBorderSides.None;
      this.paginationData.ShowJumpButton = false;
      ((UIPanel) this.paginationData).ShowText = false;
      ((Control) this.paginationData).Size = new Size(813, 35);
      ((Control) this.paginationData).TabIndex = 3;
      ((Control) this.paginationData).Text = "uiPagination1";
      ((UIUserControl) this.paginationData).TextAlignment = ContentAlignment.MiddleCenter;
      this.paginationData.TotalCount = 35;
      ((UIUserControl) this.paginationData).ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      this.paginationData.PageChanged += new UIPagination.OnPageChangeEventHandler(this.paginationDevice_PageChanged);
      gridViewCellStyle1.BackColor = Color.FromArgb(243, 249, 255);
      ((DataGridView) this.dataGridViewDetail).AlternatingRowsDefaultCellStyle = gridViewCellStyle1;
      ((Control) this.dataGridViewDetail).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ((DataGridView) this.dataGridViewDetail).BackgroundColor = Color.FromArgb(243, 249, 255);
      ((DataGridView) this.dataGridViewDetail).ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
      gridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
      gridViewCellStyle2.BackColor = Color.FromArgb(80, 160, 255);
      gridViewCellStyle2.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle2.ForeColor = Color.White;
      gridViewCellStyle2.SelectionBackColor = Color.FromArgb(80, 160, 255);
      gridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      gridViewCellStyle2.WrapMode = DataGridViewTriState.True;
      ((DataGridView) this.dataGridViewDetail).ColumnHeadersDefaultCellStyle = gridViewCellStyle2;
      ((DataGridView) this.dataGridViewDetail).ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      gridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      gridViewCellStyle3.BackColor = Color.White;
      gridViewCellStyle3.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle3.ForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle3.SelectionBackColor = Color.FromArgb(220, 236, 255);
      gridViewCellStyle3.SelectionForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle3.WrapMode = DataGridViewTriState.False;
      ((DataGridView) this.dataGridViewDetail).DefaultCellStyle = gridViewCellStyle3;
      ((DataGridView) this.dataGridViewDetail).EnableHeadersVisualStyles = false;
      ((Control) this.dataGridViewDetail).Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((DataGridView) this.dataGridViewDetail).GridColor = Color.FromArgb(104, 173, 255);
      ((Control) this.dataGridViewDetail).Location = new Point(3, 100);
      ((Control) this.dataGridViewDetail).Name = "dataGridViewDetail";
      gridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
      gridViewCellStyle4.BackColor = Color.FromArgb(243, 249, 255);
      gridViewCellStyle4.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle4.ForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle4.SelectionBackColor = Color.FromArgb(80, 160, 255);
      gridViewCellStyle4.SelectionForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle4.WrapMode = DataGridViewTriState.True;
      ((DataGridView) this.dataGridViewDetail).RowHeadersDefaultCellStyle = gridViewCellStyle4;
      gridViewCellStyle5.BackColor = Color.White;
      gridViewCellStyle5.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      gridViewCellStyle5.ForeColor = Color.FromArgb(48, 48, 48);
      gridViewCellStyle5.SelectionBackColor = Color.FromArgb(220, 236, 255);
      gridViewCellStyle5.SelectionForeColor = Color.FromArgb(48, 48, 48);
      ((DataGridView) this.dataGridViewDetail).RowsDefaultCellStyle = gridViewCellStyle5;
      ((DataGridView) this.dataGridViewDetail).RowTemplate.Height = 23;
      ((UIDataGridView) this.dataGridViewDetail).ScrollBarRectColor = Color.FromArgb(80, 160, 255);
      ((UIDataGridView) this.dataGridViewDetail).SelectedIndex = -1;
      ((Control) this.dataGridViewDetail).Size = new Size(814, 492);
      ((Control) this.dataGridViewDetail).TabIndex = 2;
      ((UIDataGridView) this.dataGridViewDetail).ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      ((DataGridView) this.dataGridViewDetail).CellClick += new DataGridViewCellEventHandler(this.dataGridViewDetail_CellClick);
      ((DataGridView) this.dataGridViewDetail).CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewDetail_CellDoubleClick);
      ((DataGridView) this.dataGridViewDetail).CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewDetail_CellFormatting);
      ((Control) this.textSearch).Cursor = Cursors.IBeam;
      ((Control) this.textSearch).Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((Control) this.textSearch).Location = new Point(20, 51);
      ((Control) this.textSearch).Margin = new Padding(4, 5, 4, 5);
      ((Control) this.textSearch).MinimumSize = new Size(1, 16);
      ((Control) this.textSearch).Name = "textSearch";
      ((UIPanel) this.textSearch).ShowText = false;
      ((Control) this.textSearch).Size = new Size(188, 29);
      this.textSearch.Symbol = 61442;
      ((Control) this.textSearch).TabIndex = 1;
      ((UIUserControl) this.textSearch).TextAlignment = ContentAlignment.MiddleLeft;
      this.textSearch.Watermark = "请输入关键字";
      ((UIUserControl) this.textSearch).ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      ((Control) this.btnSearch).Cursor = Cursors.Hand;
      ((Control) this.btnSearch).Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((Control) this.btnSearch).Location = new Point(236, 48);
      ((Control) this.btnSearch).MinimumSize = new Size(1, 1);
      ((Control) this.btnSearch).Name = "btnSearch";
      ((Control) this.btnSearch).Size = new Size(99, 35);
      this.btnSearch.Symbol = 61616;
      ((Control) this.btnSearch).TabIndex = 2;
      ((Control) this.btnSearch).Text = "搜 索";
      ((UIButton) this.btnSearch).TipsFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((UIControl) this.btnSearch).ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      ((Control) this.btnSearch).Click += new EventHandler(this.btnSearch_Click);
      ((Control) this.btnCreate).Cursor = Cursors.Hand;
      ((Control) this.btnCreate).Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((Control) this.btnCreate).Location = new Point(361, 48);
      ((Control) this.btnCreate).MinimumSize = new Size(1, 1);
      ((Control) this.btnCreate).Name = "btnCreate";
      ((Control) this.btnCreate).Size = new Size(99, 35);
      this.btnCreate.Symbol = 61543;
      ((Control) this.btnCreate).TabIndex = 2;
      ((Control) this.btnCreate).Text = "新 增";
      ((UIButton) this.btnCreate).TipsFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((UIControl) this.btnCreate).ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      ((Control) this.btnCreate).Click += new EventHandler(this.btnCreate_Click);
      ((Control) this.btnRemove).Cursor = Cursors.Hand;
      ((UIButton) this.btnRemove).FillColor = Color.FromArgb(230, 80, 80);
      ((UIButton) this.btnRemove).FillColor2 = Color.FromArgb(230, 80, 80);
      ((UIButton) this.btnRemove).FillHoverColor = Color.FromArgb(235, 115, 115);
      ((UIButton) this.btnRemove).FillPressColor = Color.FromArgb(184, 64, 64);
      ((UIButton) this.btnRemove).FillSelectedColor = Color.FromArgb(184, 64, 64);
      ((Control) this.btnRemove).Font = new Font("微软雅黑", 12f);
      ((Control) this.btnRemove).Location = new Point(489, 48);
      ((Control) this.btnRemove).MinimumSize = new Size(1, 1);
      ((Control) this.btnRemove).Name = "btnRemove";
      ((UIButton) this.btnRemove).RectColor = Color.FromArgb(230, 80, 80);
      ((UIButton) this.btnRemove).RectHoverColor = Color.FromArgb(235, 115, 115);
      ((UIButton) this.btnRemove).RectPressColor = Color.FromArgb(184, 64, 64);
      ((UIButton) this.btnRemove).RectSelectedColor = Color.FromArgb(184, 64, 64);
      ((Control) this.btnRemove).Size = new Size(100, 35);
      ((UIControl) this.btnRemove).Style = UIStyle.Red;
      ((UIControl) this.btnRemove).StyleCustomMode = true;
      this.btnRemove.Symbol = 61944;
      ((Control) this.btnRemove).TabIndex = 83;
      ((Control) this.btnRemove).Text = "删除";
      ((UIButton) this.btnRemove).TipsFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 134);
      ((UIControl) this.btnRemove).ZoomScaleRect = new Rectangle(0, 0, 0, 0);
      ((Control) this.btnRemove).Click += new EventHandler(this.btnRemove_Click);
      this.AllowShowTitle = true;
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(820, 640);
      this.Controls.Add((Control) this.btnRemove);
      this.Controls.Add((Control) this.btnCreate);
      this.Controls.Add((Control) this.btnSearch);
      this.Controls.Add((Control) this.textSearch);
      this.Controls.Add((Control) this.paginationData);
      this.Controls.Add((Control) this.dataGridViewDetail);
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
