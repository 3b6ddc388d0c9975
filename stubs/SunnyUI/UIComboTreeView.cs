// Stand-in for Sunny.UI's UIComboTreeView: a drop-down box over a tree of Nodes. It shows the
// checked nodes' text; a click (or ShowDropDown) opens the tree in a dialog, and 确定 there
// raises NodesSelected(sender, Nodes) while 取消 puts the ticks back as they were. Checking
// nodes from code raises nothing. FillColor, Watermark and DropDownStyle only style.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIComboTreeView : UIPanel
    {
        public delegate void OnNodesSelected(object sender, TreeNodeCollection nodes);

        public event OnNodesSelected NodesSelected;

        private readonly TreeView tree = new TreeView();

        public UIComboTreeView()
        {
            ShowText = false;
            Cursor = Cursors.Hand;
            tree.Dock = DockStyle.Fill;
        }

        public TreeNodeCollection Nodes
        {
            get { return tree.Nodes; }
        }

        public bool CheckBoxes
        {
            get { return tree.CheckBoxes; }
            set { tree.CheckBoxes = value; }
        }

        public UIDropDownStyle DropDownStyle { get; set; }

        public Color FillColor { get; set; }

        public string Watermark { get; set; } = "";

        /// <summary>Opens the tree as a dialog, as a click on the box does.</summary>
        public void ShowDropDown()
        {
            List<TreeNode> all = allNodes(tree.Nodes).ToList();
            List<bool> before = all.Select(it => it.Checked).ToList();
            using (Form popup = new Form())
            {
                popup.Text = Text;
                popup.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                popup.StartPosition = FormStartPosition.CenterParent;
                popup.ClientSize = new Size(Math.Max(Width, 240), 300);
                Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 40 };
                UIButton btnOK = new UIButton { Text = "确定", Size = new Size(80, 30), Location = new Point(popup.ClientSize.Width - 176, 5) };
                UIButton btnCancel = new UIButton { Text = "取消", Size = new Size(80, 30), Location = new Point(popup.ClientSize.Width - 88, 5) };
                btnOK.Click += (s, e) => popup.DialogResult = DialogResult.OK;
                btnCancel.Click += (s, e) => popup.DialogResult = DialogResult.Cancel;
                bottom.Controls.Add(btnOK);
                bottom.Controls.Add(btnCancel);
                popup.Controls.Add(tree);
                popup.Controls.Add(bottom);
                DialogResult result = popup.ShowDialogWithMask();
                popup.Controls.Remove(tree);
                if (result == DialogResult.OK)
                {
                    Invalidate();
                    NodesSelected?.Invoke(this, tree.Nodes);
                }
                else
                {
                    for (int i = 0; i < all.Count; i++)
                    {
                        all[i].Checked = before[i];
                    }
                }
            }
        }

        private static IEnumerable<TreeNode> allNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in allNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            ShowDropDown();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = CheckBoxes
                ? string.Join(", ", allNodes(tree.Nodes).Where(it => it.Checked).Select(it => it.Text))
                : tree.SelectedNode?.Text ?? "";
            Rectangle area = new Rectangle(4, 0, Width - Padding.Right - 4, Height);
            TextRenderer.DrawText(e.Graphics, text, Font, area, ForeColor, Flags(TextAlignment) | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            Rectangle arrow = new Rectangle(Width - Padding.Right, 0, Padding.Right, Height);
            TextRenderer.DrawText(e.Graphics, "▼", Font, arrow, Color.FromArgb(80, 160, 255), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
