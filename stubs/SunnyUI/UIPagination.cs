// Stand-in for Sunny.UI's UIPagination: a UIPanel with previous/next buttons and a
// "page x / y, n rows" label. It keeps PageSize, TotalCount and ActivePage; moving to another
// page (the buttons, or setting ActivePage to a new value) raises PageChanged. Setting
// TotalCount or PageSize only keeps ActivePage within the pages there are.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIPagination : UIPanel
    {
        public delegate void OnPageChangeEventHandler(object sender, object pagingSource, int pageIndex, int count);

        public event OnPageChangeEventHandler PageChanged;

        private readonly UIButton btnPrev = new UIButton();
        private readonly UIButton btnNext = new UIButton();
        private readonly Label lblPage = new Label();
        private int pageSize = 20;
        private int totalCount;
        private int activePage = 1;

        public UIPagination()
        {
            ShowText = false;
            btnPrev.Text = "<";
            btnNext.Text = ">";
            btnPrev.Size = btnNext.Size = new Size(40, 28);
            lblPage.AutoSize = false;
            lblPage.TextAlign = ContentAlignment.MiddleCenter;
            btnPrev.Click += (s, e) => ActivePage = activePage - 1;
            btnNext.Click += (s, e) => ActivePage = activePage + 1;
            Controls.Add(btnPrev);
            Controls.Add(lblPage);
            Controls.Add(btnNext);
            refresh();
        }

        /// <summary>Only styles: the page number box of Sunny.UI.</summary>
        public bool ShowJumpButton { get; set; }

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = Math.Max(1, value); refresh(); }
        }

        public int TotalCount
        {
            get { return totalCount; }
            set { totalCount = Math.Max(0, value); refresh(); }
        }

        public int PageCount
        {
            get { return Math.Max(1, (totalCount + pageSize - 1) / pageSize); }
        }

        public int ActivePage
        {
            get { return activePage; }
            set
            {
                int page = Math.Max(1, Math.Min(value, PageCount));
                if (page == activePage)
                {
                    return;
                }
                activePage = page;
                refresh();
                int count = Math.Max(0, Math.Min(pageSize, totalCount - (page - 1) * pageSize));
                PageChanged?.Invoke(this, null, page, count);
            }
        }

        private void refresh()
        {
            activePage = Math.Max(1, Math.Min(activePage, PageCount));
            lblPage.Text = "第 " + activePage + " / " + PageCount + " 页，共 " + totalCount + " 条";
            btnPrev.Enabled = activePage > 1;
            btnNext.Enabled = activePage < PageCount;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int top = Math.Max(0, (Height - btnPrev.Height) / 2);
            int labelWidth = 260;
            int left = Math.Max(0, (Width - labelWidth - 2 * btnPrev.Width - 16) / 2);
            btnPrev.Location = new Point(left, top);
            lblPage.SetBounds(left + btnPrev.Width + 8, 1, labelWidth, Math.Max(0, Height - 2));
            btnNext.Location = new Point(lblPage.Right + 8, top);
        }
    }
}
