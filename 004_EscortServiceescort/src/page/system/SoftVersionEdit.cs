/*
 * A Sunny.UI edit dialog that shows one SysVersion in a type drop-down and five text boxes, and
 * hands the edited values back. Setting sysEntry fills the controls. Reading it copies the
 * controls into that same object and returns it. If nothing was set first, the getter creates a
 * new SysVersion.
 */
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
                // A combo with nothing selected gives a null type here rather than an error.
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
                // The value must not be null, because its fields are read straight away. FindIndex
                // gives -1 when no upgrade type has this code.
                this.comboType.SelectedIndex = SoftType.upgradeList().FindIndex(it => it.code.Equals(version.type));
                this.editName.Text = version.name;
                this.editCode.Text = version.code;
                this.editVersion.Text = version.version;
                this.editFilePath.Text = version.filePath;
                this.editRemark.Text = version.remark;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Controls.Add(new Sunny.UI.UILabel() { Text = "软件类型", Location = new Point(70, 43), Size = new Size(90, 23) });
            this.comboType = new Sunny.UI.UIComboBox() { Location = new Point(165, 40), Size = new Size(260, 29), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "name" };
            this.comboType.Items.AddRange(SoftType.upgradeList().ToArray());
            this.Controls.Add(this.comboType);
            this.editName = EditField.add(this, "软件名称", "editName", 70, 85, 260);
            this.editCode = EditField.add(this, "版本编码", "editCode", 70, 130, 260);
            this.editVersion = EditField.add(this, "版本号", "editVersion", 70, 175, 260);
            this.editFilePath = EditField.add(this, "文件路径", "editFilePath", 70, 220, 260);
            this.editRemark = EditField.add(this, "备 注", "editRemark", 70, 265, 260);
            this.editRemark.Multiline = true;
            this.editRemark.Size = new Size(260, 60);
            this.ClientSize = new Size(500, 400);
            this.Name = "SoftVersionEdit";
            this.Text = "版本编辑";
            this.ResumeLayout(false);
        }
    }
}
