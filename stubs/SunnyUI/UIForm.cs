// Stand-in for Sunny.UI's UIForm and UIEditForm. UIForm is a Form with the message dialogs and
// wait form of UIMessageBox; UIEditForm adds the bottom panel pnlBtm with btnOK and btnCancel:
// 确定 sets IsOK and closes the dialog as OK, 取消 (or closing the window) leaves IsOK false.
// Render and ZoomScaleRect only style.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form
    {
        public UIForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        public Rectangle ZoomScaleRect { get; set; }

        /// <summary>Applies the colour theme in Sunny.UI; here it only repaints.</summary>
        public void Render()
        {
            Invalidate(true);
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

    public class UIEditForm : UIForm
    {
        public UIPanel pnlBtm;
        public UISymbolButton btnOK;
        public UISymbolButton btnCancel;

        public UIEditForm()
        {
            pnlBtm = new UIPanel();
            btnOK = new UISymbolButton();
            btnCancel = new UISymbolButton();
            pnlBtm.SuspendLayout();
            SuspendLayout();
            pnlBtm.Dock = DockStyle.Bottom;
            pnlBtm.Height = 55;
            pnlBtm.ShowText = false;
            pnlBtm.RectSides = ToolStripStatusLabelBorderSides.Top;
            pnlBtm.Name = "pnlBtm";
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Click += (s, e) =>
            {
                IsOK = true;
                DialogResult = DialogResult.OK;
            };
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Click += (s, e) =>
            {
                IsOK = false;
                DialogResult = DialogResult.Cancel;
            };
            pnlBtm.Controls.Add(btnOK);
            pnlBtm.Controls.Add(btnCancel);
            Controls.Add(pnlBtm);
            ClientSize = new Size(500, 300);
            btnOK.Location = new Point(pnlBtm.Width - 230, 12);
            btnCancel.Location = new Point(pnlBtm.Width - 115, 12);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            pnlBtm.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>True once 确定 has closed the dialog.</summary>
        public bool IsOK { get; private set; }
    }
}
