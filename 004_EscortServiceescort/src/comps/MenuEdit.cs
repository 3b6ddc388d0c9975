/*
 * Dialog that shows a dish code read-only and lets its two limits be edited as decimals.
 * pdaEntry's setter fills the boxes from a PdaMenu, and its getter reads them back into that same
 * object.
 */
using EscortService.escort.service.model.pda;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.comps
{
    /// <summary>
    /// Edits a dish's order limits: the least and the most a pad may order, 0 or less meaning 不限.
    /// </summary>
    public class MenuEdit : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Object last given to the setter; the getter writes edits back into it.
        /// </summary>
        PdaMenu menu;

        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox editMenuId;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UITextBox editMinNum;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UITextBox editMaxNum;

        public MenuEdit()
        {
            InitializeComponent();
        }

        public PdaMenu pdaEntry
        {
            get
            {
                // With no prior set, the getter makes a new PdaMenu, so it never returns null.
                if (Assert.isNull(menu))
                {
                    menu = new PdaMenu();
                }
                menu.menuId = this.editMenuId.Text;
                // Both limits are read as decimals; the -1 passed alongside falls in the 0-or-less
                // range that means 不限.
                menu.dishMinNum = ConvertUtil.format(this.editMinNum.Text, -1m);
                menu.dishMaxNum = ConvertUtil.format(this.editMaxNum.Text, -1m);
                return menu;
            }
            set
            {
                // value must not be null, since its fields are read at once.
                menu = value;
                this.editMenuId.Text = menu.menuId;
                this.editMinNum.Text = ConvertUtil.formatToStr(menu.dishMinNum);
                this.editMaxNum.Text = ConvertUtil.formatToStr(menu.dishMaxNum);
            }
        }

        /// <summary>
        /// The code box is read-only; the two limit boxes accept only decimal input.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.editMenuId = new Sunny.UI.UITextBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.editMinNum = new Sunny.UI.UITextBox();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.editMaxNum = new Sunny.UI.UITextBox();
            this.SuspendLayout();
            this.uiLabel1.Location = new Point(60, 60);
            this.uiLabel1.Size = new Size(100, 23);
            this.uiLabel1.Text = "菜品编码";
            this.editMenuId.Location = new Point(170, 57);
            this.editMenuId.Size = new Size(240, 29);
            this.editMenuId.ReadOnly = true;
            this.uiLabel2.Location = new Point(60, 110);
            this.uiLabel2.Size = new Size(100, 23);
            this.uiLabel2.Text = "起点数量";
            this.editMinNum.Location = new Point(170, 107);
            this.editMinNum.Size = new Size(240, 29);
            this.editMinNum.Type = Sunny.UI.UITextBox.UIEditType.Double;
            this.editMinNum.Watermark = "0或以下为不限";
            this.uiLabel3.Location = new Point(60, 160);
            this.uiLabel3.Size = new Size(100, 23);
            this.uiLabel3.Text = "限售数量";
            this.editMaxNum.Location = new Point(170, 157);
            this.editMaxNum.Size = new Size(240, 29);
            this.editMaxNum.Type = Sunny.UI.UITextBox.UIEditType.Double;
            this.editMaxNum.Watermark = "0或以下为不限";
            this.ClientSize = new Size(480, 280);
            this.Controls.Add(this.uiLabel1);
            this.Controls.Add(this.editMenuId);
            this.Controls.Add(this.uiLabel2);
            this.Controls.Add(this.editMinNum);
            this.Controls.Add(this.uiLabel3);
            this.Controls.Add(this.editMaxNum);
            this.Name = "MenuEdit";
            this.Text = "菜品限售";
            this.ResumeLayout(false);
        }
    }
}
