/*
 * Dialog that edits a KdsNotch: its name, enable flag, auto-remind value and the set of TV devices
 * attached to it. The constructor fills the device tree once with TV devices. The kdsEntry setter
 * copies an entity into the controls and re-checks tree nodes from its stored device ids.
 * comboDevice_NodesSelected rebuilds selectDevice from the user's checks, and the getter writes
 * the controls and selectDevice back into the same entity. selectDevice is the state these three
 * share, and the setter depends on the constructor having filled the tree first.
 */
using EscortService.escort.constant;
using EscortService.escort.service.kds.local;
using EscortService.escort.service.model.kds;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolsCommon.escort.util;

namespace EscortService.escort.page.kds.edit
{
    public class NotchEdit : UIEditForm
    {
        /// <summary>
        /// 数据实体
        /// </summary>
        private KdsNotch entry = null;
        private IContainer components;
        private UICheckBox rboEnable;
        private UITextBox editAutoRemind;
        private UILabel uiLabel2;
        private UITextBox editName;
        private UILabel uiLabel1;
        private UIComboTreeView comboDevice;
        private UILabel uiLabel3;

        /// <summary>
        /// Ids of the checked devices. It starts empty, so an unedited new entry is saved with the
        /// serialized empty list.
        /// </summary>
        private List<int> selectDevice = new List<int>();

        public NotchEdit()
        {
            InitializeComponent();

            initComboTree();
        }

        /// <summary>
        /// 获取编辑框数据
        /// </summary>
        /// <returns></returns>
        public KdsNotch kdsEntry
        {
            // Returns the same object on every read, creating one only when none was set. Edits
            // therefore mutate the entity the caller passed in.
            get
            {
                if (Assert.isNull(entry))
                {
                    entry = new KdsNotch();
                }
                entry.name = editName.Text;
                int autoRemind = 0;
                string autoValue = editAutoRemind.Text;
                if (Assert.isNotBlank(autoValue))
                {
                    // A failed TryParse leaves autoRemind at 0, so "15" gives 15 and "abc" gives
                    // 0. The box is hidden and holds "0" unless the setter wrote a value.
                    int.TryParse(autoValue, out autoRemind);
                }
                entry.autoRemind = autoRemind;//档口超时提醒

                entry.enable = rboEnable.Checked;
                entry.devices = ConvertUtil.toString(selectDevice);
                return entry;
            }
            // The value must not be null, or entry.name throws.
            set
            {
                entry = value;
                editName.Text = entry.name;
                rboEnable.Checked = entry.enable;
                editAutoRemind.Text = entry.autoRemind + "";

                // When devices is blank, selectDevice keeps whatever it held before, from an
                // earlier set or selection.
                if (Assert.isNotBlank(entry.devices))
                {
                    selectDevice = ConvertUtil.toObject<List<int>>(entry.devices);
                }
                defaultChecked();
            }
        }

        private void initComboTree()
        {
            List<KdsDevice> list = KdsDeviceService.query(SoftType.TV().code);
            if (Assert.nonEmpty(list))
            {
                foreach (KdsDevice bo in list)
                {
                    TreeNode node = new TreeNode(bo.name);
                    node.Tag = bo;
                    comboDevice.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Only top-level nodes are visited, and a node with a null Tag is skipped.
        /// </summary>
        private void defaultChecked()
        {
            foreach (TreeNode node in comboDevice.Nodes)
            {
                if (!Assert.isNull(node.Tag))
                {
                    KdsDevice bo = (KdsDevice)node.Tag;
                    node.Checked = selectDevice.Contains(bo.id);
                }
            }
        }


        /// <summary>
        /// Clears the list and then re-adds every checked node, so the list always mirrors the
        /// current checks with no duplicates. The cast relies on each node's Tag being the
        /// KdsDevice that initComboTree stored there.
        /// </summary>
        private void comboDevice_NodesSelected(object sender, TreeNodeCollection nodes)
        {
            selectDevice.Clear();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    KdsDevice bo = (KdsDevice)node.Tag;
                    selectDevice.Add(bo.id);
                }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NotchEdit));
            this.rboEnable = new Sunny.UI.UICheckBox();
            this.editAutoRemind = new Sunny.UI.UITextBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.editName = new Sunny.UI.UITextBox();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.comboDevice = new Sunny.UI.UIComboTreeView();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.pnlBtm.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBtm
            // 
            this.pnlBtm.Location = new System.Drawing.Point(1, 307);
            this.pnlBtm.Size = new System.Drawing.Size(500, 55);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(372, 12);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(257, 12);
            // 
            // rboEnable
            // 
            this.rboEnable.Checked = true;
            this.rboEnable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rboEnable.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rboEnable.Location = new System.Drawing.Point(180, 216);
            this.rboEnable.MinimumSize = new System.Drawing.Size(1, 1);
            this.rboEnable.Name = "rboEnable";
            this.rboEnable.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.rboEnable.Size = new System.Drawing.Size(150, 29);
            this.rboEnable.TabIndex = 5;
            this.rboEnable.Text = "启用档口";
            this.rboEnable.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // editAutoRemind
            // 
            this.editAutoRemind.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.editAutoRemind.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editAutoRemind.Location = new System.Drawing.Point(180, 122);
            this.editAutoRemind.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.editAutoRemind.MinimumSize = new System.Drawing.Size(1, 16);
            this.editAutoRemind.Name = "editAutoRemind";
            this.editAutoRemind.ShowText = false;
            this.editAutoRemind.Size = new System.Drawing.Size(240, 29);
            this.editAutoRemind.TabIndex = 3;
            this.editAutoRemind.Text = "0";
            this.editAutoRemind.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.editAutoRemind.Type = Sunny.UI.UITextBox.UIEditType.Integer;
            this.editAutoRemind.Visible = false;
            this.editAutoRemind.Watermark = "";
            this.editAutoRemind.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new System.Drawing.Point(82, 124);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(100, 23);
            this.uiLabel2.TabIndex = 7;
            this.uiLabel2.Text = "超时提醒";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel2.Visible = false;
            this.uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // editName
            // 
            this.editName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.editName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editName.Location = new System.Drawing.Point(180, 66);
            this.editName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.editName.MinimumSize = new System.Drawing.Size(1, 16);
            this.editName.Name = "editName";
            this.editName.ShowText = false;
            this.editName.Size = new System.Drawing.Size(240, 29);
            this.editName.TabIndex = 2;
            this.editName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.editName.Watermark = "";
            this.editName.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new System.Drawing.Point(82, 68);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(100, 23);
            this.uiLabel1.TabIndex = 8;
            this.uiLabel1.Text = "档口名称";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // comboDevice
            // 
            this.comboDevice.CheckBoxes = true;
            this.comboDevice.DropDownStyle = Sunny.UI.UIDropDownStyle.Custom;
            this.comboDevice.FillColor = System.Drawing.Color.White;
            this.comboDevice.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboDevice.Location = new System.Drawing.Point(180, 161);
            this.comboDevice.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.comboDevice.MinimumSize = new System.Drawing.Size(63, 0);
            this.comboDevice.Name = "comboDevice";
            this.comboDevice.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.comboDevice.Size = new System.Drawing.Size(240, 29);
            this.comboDevice.TabIndex = 4;
            this.comboDevice.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.comboDevice.Watermark = "";
            this.comboDevice.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.comboDevice.NodesSelected += new Sunny.UI.UIComboTreeView.OnNodesSelected(this.comboDevice_NodesSelected);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel3.Location = new System.Drawing.Point(82, 161);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(100, 23);
            this.uiLabel3.TabIndex = 7;
            this.uiLabel3.Text = "电视信息";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // NotchEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(502, 365);
            this.Controls.Add(this.comboDevice);
            this.Controls.Add(this.rboEnable);
            this.Controls.Add(this.editAutoRemind);
            this.Controls.Add(this.uiLabel3);
            this.Controls.Add(this.uiLabel2);
            this.Controls.Add(this.editName);
            this.Controls.Add(this.uiLabel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NotchEdit";
            this.Text = "端口编辑";
            this.ZoomScaleRect = new System.Drawing.Rectangle(15, 15, 800, 450);
            this.Controls.SetChildIndex(this.pnlBtm, 0);
            this.Controls.SetChildIndex(this.uiLabel1, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.uiLabel2, 0);
            this.Controls.SetChildIndex(this.uiLabel3, 0);
            this.Controls.SetChildIndex(this.editAutoRemind, 0);
            this.Controls.SetChildIndex(this.rboEnable, 0);
            this.Controls.SetChildIndex(this.comboDevice, 0);
            this.pnlBtm.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
