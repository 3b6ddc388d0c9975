/*
 * Edit dialog for one PDA device. The pdaDevice setter copies a device's code, name, remark and
 * two flags into the controls, and the getter writes the controls back into that same object.
 * Callers set the property before showing the form and read it afterwards. The code box is
 * read-only, so its text comes only from the setter.
 */
using EscortService.escort.service.model.pda;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.pda
{
    public class DeviceEdit : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Holds the object last given to the setter. The getter fills and returns this same
        /// instance, so edits land on the caller's object.
        /// </summary>
        PdaDevice device;

        private IContainer components = null;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox editCode;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UITextBox editName;
        private Sunny.UI.UICheckBox rboRememberMe;
        private Sunny.UI.UICheckBox rboEnable;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UITextBox editRemark;
        
        public DeviceEdit()
        {
            InitializeComponent();
        }

        public PdaDevice pdaDevice  
        { 
            get {
                // When no device has been set yet, a new one is created, so a form opened for
                // adding still returns an object.
                if (Assert.isNull(device))
                {
                    device = new PdaDevice();
                }
                device.code = this.editCode.Text;
                device.name = this.editName.Text;
                device.remark = this.editRemark.Text;
                device.enable = this.rboEnable.Checked;
                device.rememberMe = this.rboRememberMe.Checked;
                return device;
            }
            set
            {
                device = value;
                this.editCode.Text = device.code;
                this.editName.Text = device.name;
                this.editRemark.Text = device.remark;
                this.rboEnable.Checked = device.enable;
                this.rboRememberMe.Checked = device.rememberMe;
            }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceEdit));
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.editCode = new Sunny.UI.UITextBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.editName = new Sunny.UI.UITextBox();
            this.rboRememberMe = new Sunny.UI.UICheckBox();
            this.rboEnable = new Sunny.UI.UICheckBox();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.editRemark = new Sunny.UI.UITextBox();
            this.pnlBtm.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBtm
            // 
            this.pnlBtm.Size = new Size(497, 55);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(369, 12);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(254, 12);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new Point(76, 81);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new Size(100, 23);
            this.uiLabel1.TabIndex = 2;
            this.uiLabel1.Text = "设备编号";
            this.uiLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // editCode
            // 
            this.editCode.Cursor = Cursors.IBeam;
            this.editCode.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.editCode.Location = new Point(174, 81);
            this.editCode.Margin = new Padding(4, 5, 4, 5);
            this.editCode.MinimumSize = new Size(1, 16);
            this.editCode.Name = "editCode";
            this.editCode.ReadOnly = true;
            this.editCode.ShowText = false;
            this.editCode.Size = new Size(240, 29);
            this.editCode.TabIndex = 2;
            this.editCode.TextAlignment = ContentAlignment.MiddleLeft;
            this.editCode.Watermark = "";
            this.editCode.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new Point(76, 137);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new Size(100, 23);
            this.uiLabel2.TabIndex = 2;
            this.uiLabel2.Text = "设备名称";
            this.uiLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // editName
            // 
            this.editName.Cursor = Cursors.IBeam;
            this.editName.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.editName.Location = new Point(174, 137);
            this.editName.Margin = new Padding(4, 5, 4, 5);
            this.editName.MinimumSize = new Size(1, 16);
            this.editName.Name = "editName";
            this.editName.ShowText = false;
            this.editName.Size = new Size(240, 29);
            this.editName.TabIndex = 3;
            this.editName.TextAlignment = ContentAlignment.MiddleLeft;
            this.editName.Watermark = "";
            this.editName.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // rboRememberMe
            // 
            this.rboRememberMe.Cursor = Cursors.Hand;
            this.rboRememberMe.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rboRememberMe.Location = new Point(174, 197);
            this.rboRememberMe.MinimumSize = new Size(1, 1);
            this.rboRememberMe.Name = "rboRememberMe";
            this.rboRememberMe.Padding = new Padding(22, 0, 0, 0);
            this.rboRememberMe.Size = new Size(150, 29);
            this.rboRememberMe.TabIndex = 4;
            this.rboRememberMe.Text = "记住账号";
            this.rboRememberMe.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // rboEnable
            // 
            this.rboEnable.Cursor = Cursors.Hand;
            this.rboEnable.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rboEnable.Location = new Point(174, 244);
            this.rboEnable.MinimumSize = new Size(1, 1);
            this.rboEnable.Name = "rboEnable";
            this.rboEnable.Padding = new Padding(22, 0, 0, 0);
            this.rboEnable.Size = new Size(150, 29);
            this.rboEnable.TabIndex = 5;
            this.rboEnable.Text = "设备状态";
            this.rboEnable.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel3.Location = new Point(76, 313);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new Size(100, 23);
            this.uiLabel3.TabIndex = 2;
            this.uiLabel3.Text = "描 述";
            this.uiLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel3.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // editRemark
            // 
            this.editRemark.Cursor = Cursors.IBeam;
            this.editRemark.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.editRemark.Location = new Point(174, 295);
            this.editRemark.Margin = new Padding(4, 5, 4, 5);
            this.editRemark.MinimumSize = new Size(1, 16);
            this.editRemark.Multiline = true;
            this.editRemark.Name = "editRemark";
            this.editRemark.ShowText = false;
            this.editRemark.Size = new Size(240, 60);
            this.editRemark.TabIndex = 6;
            this.editRemark.TextAlignment = ContentAlignment.MiddleLeft;
            this.editRemark.Watermark = "";
            this.editRemark.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // DeviceEdit
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(499, 450);
            this.Controls.Add(this.rboEnable);
            this.Controls.Add(this.rboRememberMe);
            this.Controls.Add(this.editRemark);
            this.Controls.Add(this.editName);
            this.Controls.Add(this.uiLabel3);
            this.Controls.Add(this.uiLabel2);
            this.Controls.Add(this.editCode);
            this.Controls.Add(this.uiLabel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DeviceEdit";
            this.Text = "设备编辑";
            this.ZoomScaleRect = new Rectangle(15, 15, 800, 450);
            this.Controls.SetChildIndex(this.pnlBtm, 0);
            this.Controls.SetChildIndex(this.uiLabel1, 0);
            this.Controls.SetChildIndex(this.editCode, 0);
            this.Controls.SetChildIndex(this.uiLabel2, 0);
            this.Controls.SetChildIndex(this.uiLabel3, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.editRemark, 0);
            this.Controls.SetChildIndex(this.rboRememberMe, 0);
            this.Controls.SetChildIndex(this.rboEnable, 0);
            this.pnlBtm.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
