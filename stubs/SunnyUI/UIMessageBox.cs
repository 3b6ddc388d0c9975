// Stand-in for Sunny.UI's message dialogs (ShowErrorDialog, ShowSuccessDialog,
// ShowWarningDialog, ShowAskDialog) and wait form (ShowWaitForm/HideWaitForm) behind UIForm and
// UIPage: a modal Form with the text and 确定 (and 取消 when asking), and one modeless
// "please wait" window at a time.
// For tests: when UIMessageBox.Answer is set, every dialog calls it with its kind ("error",
// "success", "warning" or "ask") and text instead of showing, and ShowAskDialog returns its answer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIMessageBox : Form
    {
        /// <summary>(kind, text) => answer; when set, answers every dialog in place of a person.</summary>
        public static Func<string, string, bool> Answer;

        private UIMessageBox(string title, string text, bool ask)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 160);
            Label label = new Label
            {
                Text = text,
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(10, 10, 340, 95)
            };
            UIButton btnOK = new UIButton { Text = "确定", Size = new Size(90, 35), Location = new Point(ask ? 80 : 135, 112) };
            btnOK.Click += (s, e) => DialogResult = DialogResult.OK;
            Controls.Add(label);
            Controls.Add(btnOK);
            if (ask)
            {
                UIButton btnCancel = new UIButton { Text = "取消", Size = new Size(90, 35), Location = new Point(190, 112) };
                btnCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
                Controls.Add(btnCancel);
            }
        }

        /// <summary>Shows one dialog modally over owner's window; true when 确定 closed it.</summary>
        internal static bool show(Control owner, string kind, string title, string text, bool ask)
        {
            Func<string, string, bool> answer = Answer;
            if (answer != null)
            {
                return answer(kind, text);
            }
            using (UIMessageBox box = new UIMessageBox(title, text, ask))
            {
                Form form = owner == null ? null : owner.FindForm();
                DialogResult result = form != null && form.Visible ? box.ShowDialog(form) : box.ShowDialog();
                return result == DialogResult.OK;
            }
        }

        private static Form waitForm;

        internal static void showWait(string text)
        {
            if (waitForm == null || waitForm.IsDisposed)
            {
                waitForm = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    TopMost = true,
                    ClientSize = new Size(320, 80),
                    BackColor = Color.FromArgb(80, 160, 255)
                };
                waitForm.Controls.Add(new Label
                {
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    ForeColor = Color.White
                });
            }
            waitForm.Controls[0].Text = text;
            waitForm.Show();
            waitForm.Refresh();
        }

        /// <summary>Closes the wait window if one is open.</summary>
        internal static void hideWait()
        {
            Form form = waitForm;
            waitForm = null;
            if (form != null && !form.IsDisposed)
            {
                form.Close();
                form.Dispose();
            }
        }
    }
}
