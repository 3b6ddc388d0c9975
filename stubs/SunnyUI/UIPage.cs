// Stand-in for Sunny.UI's UIPage: a page shown inside another window. A host adds it to a
// window's Controls (usually docked to fill) and shows it; Initialize is raised once, the first
// time the page is shown, which is where each page loads its data. With ShowTitle on, Text is
// drawn as a title in the top padding. It has the message dialogs and wait form of UIForm.
// AllowShowTitle and Symbol only style.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIPage : UserControl
    {
        public event EventHandler Initialize;

        private bool initialized;
        private bool showTitle;

        public UIPage()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public bool AllowShowTitle { get; set; }

        public int Symbol { get; set; }

        public bool ShowTitle
        {
            get { return showTitle; }
            set { showTitle = value; Invalidate(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!initialized)
            {
                initialized = true;
                Initialize?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ShowTitle && Padding.Top > 0)
            {
                Rectangle title = new Rectangle(0, 0, Width, Padding.Top);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(76, 76, 76)))
                {
                    e.Graphics.FillRectangle(brush, title);
                }
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(10, 0, Width - 10, Padding.Top), Color.White,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }

        public void ShowWaitForm(string text)
        {
            UIMessageBox.showWait(text);
        }

        public void HideWaitForm()
        {
            UIMessageBox.hideWait();
        }

        public void ShowErrorDialog(string text, bool showMask = false)
        {
            UIMessageBox.show(this, "error", "错误", text, false);
        }

        public void ShowSuccessDialog(string text, bool showMask = false)
        {
            UIMessageBox.show(this, "success", "成功", text, false);
        }

        public void ShowWarningDialog(string text, bool showMask = false)
        {
            UIMessageBox.show(this, "warning", "警告", text, false);
        }

        public bool ShowAskDialog(string text, bool showMask = false)
        {
            return UIMessageBox.show(this, "ask", "询问", text, true);
        }
    }
}
