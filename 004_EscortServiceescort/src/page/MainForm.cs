/*
 * Main window that builds its menu from labelled actions: each adds a button to the left column,
 * in the order listed, that either shows a docked page in the right panel or opens a modal form.
 * Pages are cached by button text and kept for the window's life, while forms are created anew on
 * each click and disposed when closed.
 */
using EscortService.escort.page.kds;
using EscortService.escort.page.pda;
using EscortService.escort.page.system;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EscortService.escort.page
{
    /// <summary>
    /// 主窗口: the buttons on the left show a page on the right, or open a form.
    /// </summary>
    public class MainForm : UIForm
    {
        private FlowLayoutPanel menuPanel;
        private Panel pagePanel;
        /// <summary>
        /// Keyed by button text, so two pages with the same text would share one entry.
        /// </summary>
        private Dictionary<string, UIPage> pages = new Dictionary<string, UIPage>();

        public MainForm()
        {
            InitializeComponent();
            addPage("档口设置", () => new KdsNotchPage());
            addPage("基础配置", () => new KdsStepupPage());
            addPage("菜品管理", () => new MenuPage());
            addPage("软件版本", () => new SoftVersionPage());
            addForm("软件更新", () => new LocalForm());
            addForm("收银设置", () => new PluginEdit());
            addForm("门店注册", () => new ShopEdit());
            addPage("PDA设备", () => new DevicePage());
            addPage("KDS订单", () => new KdsOrderPage());
            addForm("点菜测试", () => new DishForm());
        }

        /// <summary>
        /// A page is made the first time its button is pressed, and kept.
        /// </summary>
        private void addPage(string text, Func<UIPage> create)
        {
            addButton(text, () =>
            {
                if (!pages.ContainsKey(text))
                {
                    UIPage page = create();
                    page.Dock = DockStyle.Fill;
                    pages[text] = page;
                    pagePanel.Controls.Add(page);
                }
                // BringToFront puts the chosen page above the others stacked in the same panel;
                // they stay loaded behind it.
                pages[text].BringToFront();
                pages[text].Show();
            });
        }

        private void addForm(string text, Func<Form> create)
        {
            addButton(text, () =>
            {
                // Disposed once the modal dialog returns, so nothing carries over to the next
                // click.
                using (Form form = create())
                {
                    form.ShowDialogWithMask();
                }
            });
        }

        private void addButton(string text, Action action)
        {
            UIButton button = new UIButton() { Text = text, Name = text, Size = new Size(150, 40) };
            button.Click += (sender, e) => action();
            menuPanel.Controls.Add(button);
        }

        /// <summary>
        /// menuPanel is added after pagePanel so it docks first and takes the left 170 pixels,
        /// leaving the rest to the fill panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuPanel = new FlowLayoutPanel() { Dock = DockStyle.Left, Width = 170, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            this.pagePanel = new Panel() { Dock = DockStyle.Fill };
            this.SuspendLayout();
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.menuPanel);
            this.ClientSize = new Size(1200, 750);
            this.Name = "MainForm";
            this.Text = "EscortService " + util.LocalUtil.versionText;
            this.ResumeLayout(false);
        }
    }
}
