using EscortService.escort.constant;
using EscortService.escort.service.model.system;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.system
{
    /// <summary>
    /// Edits a software version kept for the devices: its type, name, code, version text, package
    /// path and remark.
    /// </summary>
    public class SoftVersionEdit : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Object last given to the setter; the getter writes edits back into it.
        /// </summary>
        SysVersion version;

        private Sunny.UI.UIComboBox comboType;
        private Sunny.UI.UITextBox editName;
        private Sunny.UI.UITextBox editCode;
        private Sunny.UI.UITextBox editVersion;
        private Sunny.UI.UITextBox editFilePath;
        private Sunny.UI.UITextBox editRemark;

        public SoftVersionEdit()
        {
            InitializeComponent();
        }

        public SysVersion sysEntry
        {
            get
            {
                if (Assert.isNull(version))
                {
                    version = new SysVersion();
                }
                version.type = (this.comboType.SelectedItem as SoftType)?.code;
                version.name = this.editName.Text;
                version.code = this.editCode.Text;
                version.version = this.editVersion.Text;
                version.filePath = this.editFilePath.Text;
                version.remark = this.editRemark.Text;
                return version;
            }
            set
            {
                version = value;
                this.comboType.SelectedIndex = SoftType.upgradeList().FindIndex(it => it.code.Equals(version.type));
                this.editName.Text = version.name;
                this.editCode.Text = version.code;
                this.editVersion.Text = version.version;
                this.editFilePath.Text = version.filePath;
                this.editRemark.Text = version.remark;
            }
        }

        private Sunny.UI.UITextBox addField(string label, int top)
        {
            this.Controls.Add(new Sunny.UI.UILabel() { Text = label, Location = new Point(60, top + 3), Size = new Size(100, 23) });
            Sunny.UI.UITextBox box = new Sunny.UI.UITextBox() { Location = new Point(170, top), Size = new Size(260, 29) };
            this.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Controls.Add(new Sunny.UI.UILabel() { Text = "软件类型", Location = new Point(60, 43), Size = new Size(100, 23) });
            this.comboType = new Sunny.UI.UIComboBox() { Location = new Point(170, 40), Size = new Size(260, 29), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "name" };
            this.comboType.Items.AddRange(SoftType.upgradeList().ToArray());
            this.Controls.Add(this.comboType);
            this.editName = addField("软件名称", 85);
            this.editCode = addField("版本编码", 130);
            this.editVersion = addField("版本号", 175);
            this.editFilePath = addField("文件路径", 220);
            this.editRemark = addField("备 注", 265);
            this.editRemark.Multiline = true;
            this.editRemark.Size = new Size(260, 60);
            this.ClientSize = new Size(500, 400);
            this.Name = "SoftVersionEdit";
            this.Text = "版本编辑";
            this.ResumeLayout(false);
        }
    }
}
