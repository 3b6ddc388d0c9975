/*
 * User control that edits one sales unit: its name, price and member price, through three text
 * boxes. unitEntry ties them to a UnitData. The getter parses both price boxes back into decimals,
 * passing decimal.Zero to ConvertUtil.format. The setter writes formatted prices into the boxes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.kds.edit
{
    public class UnitControl : UserControl
    {
        /// <summary>
        /// 数据实体
        /// </summary>
        private UnitData entry = null;


        private IContainer components;
        private UIPanel panelUnit;
        private UITextBox editVipPrice;
        private UILabel uiLabel9;
        private UILabel uiLabel7;
        private UITextBox editPrice;
        private UITextBox editUnit;
        private UILabel uiLabel8;
        public UnitControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取或设置编辑框数据
        /// </summary>
        public UnitData unitEntry
        {
            // Writes into and returns the entity that was last set, or a new one if none was set.
            // Repeated reads therefore return the same object.
            get
            {
                if (Assert.isNull(entry))
                {
                    entry = new UnitData();
                }
                entry.unit = editUnit.Text;
                entry.price = ConvertUtil.format(editPrice.Text, decimal.Zero);
                entry.vipPrice = ConvertUtil.format(editVipPrice.Text, decimal.Zero);
                return entry;
            }
            // The value must not be null, or entry.unit throws.
            set
            {
                entry = value;
                editUnit.Text = entry.unit;
                editPrice.Text = ConvertUtil.formatToStr(entry.price);
                editVipPrice.Text = ConvertUtil.formatToStr(entry.vipPrice);
            }
        }



        /// <summary>
        /// 数据实体
        /// </summary>
        public class UnitData
        {
            public string unit { get; set; }
            public decimal price { get; set; }
            public decimal vipPrice { get; set; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelUnit = new Sunny.UI.UIPanel();
            this.editVipPrice = new Sunny.UI.UITextBox();
            this.uiLabel9 = new Sunny.UI.UILabel();
            this.uiLabel7 = new Sunny.UI.UILabel();
            this.editPrice = new Sunny.UI.UITextBox();
            this.editUnit = new Sunny.UI.UITextBox();
            this.uiLabel8 = new Sunny.UI.UILabel();
            this.panelUnit.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelUnit
            // 
            this.panelUnit.Controls.Add(this.editVipPrice);
            this.panelUnit.Controls.Add(this.uiLabel9);
            this.panelUnit.Controls.Add(this.uiLabel7);
            this.panelUnit.Controls.Add(this.editPrice);
            this.panelUnit.Controls.Add(this.editUnit);
            this.panelUnit.Controls.Add(this.uiLabel8);
            this.panelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUnit.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelUnit.Location = new System.Drawing.Point(0, 0);
            this.panelUnit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelUnit.MinimumSize = new System.Drawing.Size(1, 1);
            this.panelUnit.Name = "panelUnit";
            this.panelUnit.Size = new System.Drawing.Size(370, 45);
            this.panelUnit.TabIndex = 95;
            this.panelUnit.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.panelUnit.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // editVipPrice
            // 
            this.editVipPrice.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.editVipPrice.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editVipPrice.Location = new System.Drawing.Point(293, 8);
            this.editVipPrice.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.editVipPrice.MinimumSize = new System.Drawing.Size(1, 16);
            this.editVipPrice.Name = "editVipPrice";
            this.editVipPrice.ShowText = false;
            this.editVipPrice.Size = new System.Drawing.Size(62, 29);
            this.editVipPrice.TabIndex = 4;
            this.editVipPrice.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.editVipPrice.Watermark = "";
            this.editVipPrice.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel9
            // 
            this.uiLabel9.BackColor = System.Drawing.Color.Transparent;
            this.uiLabel9.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel9.Location = new System.Drawing.Point(236, 10);
            this.uiLabel9.Name = "uiLabel9";
            this.uiLabel9.Size = new System.Drawing.Size(65, 23);
            this.uiLabel9.TabIndex = 90;
            this.uiLabel9.Text = "会员价";
            this.uiLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel9.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel7
            // 
            this.uiLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uiLabel7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel7.Location = new System.Drawing.Point(9, 10);
            this.uiLabel7.Name = "uiLabel7";
            this.uiLabel7.Size = new System.Drawing.Size(43, 23);
            this.uiLabel7.TabIndex = 90;
            this.uiLabel7.Text = "单位";
            this.uiLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // editPrice
            // 
            this.editPrice.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.editPrice.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editPrice.Location = new System.Drawing.Point(164, 8);
            this.editPrice.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.editPrice.MinimumSize = new System.Drawing.Size(1, 16);
            this.editPrice.Name = "editPrice";
            this.editPrice.ShowText = false;
            this.editPrice.Size = new System.Drawing.Size(67, 29);
            this.editPrice.TabIndex = 4;
            this.editPrice.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.editPrice.Watermark = "";
            this.editPrice.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // editUnit
            // 
            this.editUnit.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.editUnit.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editUnit.Location = new System.Drawing.Point(53, 8);
            this.editUnit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.editUnit.MinimumSize = new System.Drawing.Size(1, 16);
            this.editUnit.Name = "editUnit";
            this.editUnit.ShowText = false;
            this.editUnit.Size = new System.Drawing.Size(61, 29);
            this.editUnit.TabIndex = 4;
            this.editUnit.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.editUnit.Watermark = "";
            this.editUnit.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel8
            // 
            this.uiLabel8.BackColor = System.Drawing.Color.Transparent;
            this.uiLabel8.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel8.Location = new System.Drawing.Point(121, 10);
            this.uiLabel8.Name = "uiLabel8";
            this.uiLabel8.Size = new System.Drawing.Size(43, 23);
            this.uiLabel8.TabIndex = 90;
            this.uiLabel8.Text = "单价";
            this.uiLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel8.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // UnitControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelUnit);
            this.Name = "UnitControl";
            this.Size = new System.Drawing.Size(370, 45);
            this.panelUnit.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
