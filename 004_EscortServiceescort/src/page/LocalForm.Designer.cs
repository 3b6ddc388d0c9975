namespace EscortService.escort.page
{
    partial class LocalForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UIButton btnUpgrade;
        private Sunny.UI.UITextBox editRemark;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UILabel lblVersion;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalForm));
            btnUpgrade = new Sunny.UI.UIButton();
            editRemark = new Sunny.UI.UITextBox();
            uiLabel2 = new Sunny.UI.UILabel();
            uiLabel1 = new Sunny.UI.UILabel();
            lblVersion = new Sunny.UI.UILabel();
            SuspendLayout();
            // 
            // btnUpgrade
            // 
            btnUpgrade.Cursor = System.Windows.Forms.Cursors.Hand;
            btnUpgrade.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            btnUpgrade.Location = new System.Drawing.Point(221, 334);
            btnUpgrade.MinimumSize = new System.Drawing.Size(1, 1);
            btnUpgrade.Name = "btnUpgrade";
            btnUpgrade.Size = new System.Drawing.Size(100, 35);
            btnUpgrade.TabIndex = 3;
            btnUpgrade.Text = "更 新";
            btnUpgrade.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            btnUpgrade.TipsText = "新";
            btnUpgrade.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            btnUpgrade.Click += btnUpgrade_Click;
            // 
            // editRemark
            // 
            editRemark.Cursor = System.Windows.Forms.Cursors.IBeam;
            editRemark.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            editRemark.Location = new System.Drawing.Point(128, 118);
            editRemark.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            editRemark.MinimumSize = new System.Drawing.Size(1, 16);
            editRemark.Multiline = true;
            editRemark.Name = "editRemark";
            editRemark.ReadOnly = true;
            editRemark.ShowText = false;
            editRemark.Size = new System.Drawing.Size(346, 190);
            editRemark.TabIndex = 4;
            editRemark.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            editRemark.Watermark = "";
            editRemark.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            uiLabel2.Location = new System.Drawing.Point(40, 203);
            uiLabel2.Name = "uiLabel2";
            uiLabel2.Size = new System.Drawing.Size(78, 23);
            uiLabel2.TabIndex = 5;
            uiLabel2.Text = "版本说明";
            uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            uiLabel1.Location = new System.Drawing.Point(40, 69);
            uiLabel1.Name = "uiLabel1";
            uiLabel1.Size = new System.Drawing.Size(78, 23);
            uiLabel1.TabIndex = 6;
            uiLabel1.Text = "软件版本";
            uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lblVersion
            // 
            lblVersion.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            lblVersion.Location = new System.Drawing.Point(128, 68);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(139, 23);
            lblVersion.TabIndex = 7;
            lblVersion.Text = "V2.0.6";
            lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblVersion.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // LocalForm
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(503, 392);
            Controls.Add(lblVersion);
            Controls.Add(uiLabel1);
            Controls.Add(uiLabel2);
            Controls.Add(editRemark);
            Controls.Add(btnUpgrade);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LocalForm";
            Text = "软件更新";
            ZoomScaleRect = new System.Drawing.Rectangle(15, 15, 800, 450);
            Load += LocalForm_Load;
            ResumeLayout(false);
        }

        #endregion
    }
}
