/*
 * Edits two sets of KDS settings and stores both through ConfigService. On Initialize the page
 * fills the warning-rule combo, loads the saved KDS_CONFIG record into six minute fields (three
 * per group box), and loads the staff list. Saving the warning section serializes one KdsConfig
 * from the current field values. Picking a user reads that user's USER_CONFIG record into
 * checkedTableList and rebuilds the hall/table tree from it; ticking table nodes edits that list,
 * and the second save writes it back under the user's code. currentUser and checkedTableList are
 * the state these handlers share.
 */
using PosTunnel.kds;
using PosTunnel.kds.bo;
using EscortService.escort.constant;
using EscortService.escort.service.kds.plugin;
using EscortService.escort.service.model.kds;
using EscortService.escort.service.model.system;
using EscortService.escort.service.system;
using ToolsCommon.escort.util;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EscortService.escort.page.kds
{
    public class KdsStepupPage : UIPage
    {


        //当前选中的用户
        private KdsUserBO currentUser;

        //人员字典
        private Dictionary<string, KdsUserBO> usersDict = new Dictionary<string, KdsUserBO>();

        //选中的餐台列表
        private List<string> checkedTableList = new List<string>();

        private IContainer components;
        private UIGroupBox uiGroupBox1;
        private UISymbolButton btnSaveWarn;
        private UILabel uiLabel1;
        private UIComboBox comboWarnType;
        private UITextBox textMakeTime;
        private UILabel uiLabel2;
        private UITextBox textTryWarn;
        private UITextBox textPreWarn;
        private UILabel uiLabel4;
        private UILabel uiLabel3;
        private UIGroupBox uiGroupBox2;
        private UILabel lblTip;
        private UIGroupBox uiGroupBox4;
        private UITextBox textMakeTimeBox;
        private UITextBox textPreWarnBox;
        private UITextBox textTryWarnBox;
        private UIGroupBox uiGroupBox3;
        private UITreeView tableTreeView;
        private UIListBox userListBox;
        private UILabel uiLabel5;
        private UISymbolButton userBtnSave;

        /// <summary>
        /// Only builds the controls and wires the handlers; data is loaded later, when the
        /// Initialize event fires.
        /// </summary>
        public KdsStepupPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the page's Initialize event, wired at the end of InitializeComponent. The
        /// combo's options come first so that SelectedValue can later be matched against the code
        /// member of a WarnOption.
        /// </summary>
        private void KdsStepupPage_Initialize(object sender, System.EventArgs e)
        {
            lblTip.ForeColor = Color.Red;

            List<WarnOption> warnOptions = WarnOption.toList();
            this.comboWarnType.ValueMember = "code";
            this.comboWarnType.DisplayMember = "name";
            this.comboWarnType.DataSource = warnOptions;
            // 获取KDS基础配置
            SysConfig config = ConfigService.queryConfig(ConfigService.KDS_CONFIG);
            // When no record exists or its context is blank, the fields keep the designer defaults
            // of 30, 10 and 5.
            if (Assert.isNotNull(config) && Assert.isNotBlank(config.context))
            {
                KdsConfig kdsConfig = ConvertUtil.toObject<KdsConfig>(config.context);
                this.textPreWarn.Text = kdsConfig.preWarn;
                this.textTryWarn.Text = kdsConfig.tryWarn;
                this.textMakeTime.Text = kdsConfig.makeTime;

                this.textPreWarnBox.Text = kdsConfig.preWarnBox;
                this.textTryWarnBox.Text = kdsConfig.tryWarnBox;
                this.textMakeTimeBox.Text = kdsConfig.makeTimeBox;
                this.comboWarnType.SelectedValue = kdsConfig.warnType;
            }

            // 加载人员
            string error = "";
            List<KdsUserBO> userList = KdsBasicDataService.getInstance().loadUsers(out error);
            // On a load error nothing is cleared or reported, so the list keeps whatever it
            // already held.
            if (Assert.isBlank(error))
            {
                usersDict.Clear();
                userListBox.Items.Clear();
                foreach (KdsUserBO user in userList)
                {
                    // Users are keyed by name. If two users share a name, both names are listed,
                    // but either entry selects the one loaded last.
                    usersDict[user.name] = user;
                    userListBox.Items.Add(user.name);
                }

                userListBox.Select();
            }
        }

        /// <summary>
        /// Checks that all seven values are non-blank, saves them as one serialized KdsConfig under
        /// KDS_CONFIG, and reports the outcome.
        /// </summary>
        private void btnSaveWarn_Click(object sender, EventArgs e)
        {
            string error = "";
            try
            {
                string tryWarn = this.textTryWarn.Text;
                string preWarn = this.textPreWarn.Text;
                string makeTime = this.textMakeTime.Text;
                string tryWarnBox = this.textTryWarnBox.Text;
                string preWarnBox = this.textPreWarnBox.Text;
                string makeTimeBox = this.textMakeTimeBox.Text;
                string warnType = this.comboWarnType.SelectedValue?.ToString() ?? "";
                // The early return still runs the finally block, and that block shows the
                // incomplete-parameters message. Nothing is saved in this case.
                if (Assert.isBlanks(tryWarn, preWarn, makeTime, warnType, tryWarnBox, preWarnBox, makeTimeBox))
                {
                    error = "参数信息不完整";
                    return;
                }

                ShowWaitForm("配置信息保存中");
                KdsConfig kdsConfig = new KdsConfig()
                {
                    tryWarn = tryWarn,
                    preWarn = preWarn,
                    makeTime = makeTime,

                    tryWarnBox = tryWarnBox,
                    preWarnBox = preWarnBox,
                    makeTimeBox = makeTimeBox,
                    warnType = warnType
                };
                string context = ConvertUtil.toString(kdsConfig);
                ConfigService.saveOrUpdate(ConfigService.KDS_CONFIG, context);
            }
            catch (Exception ex)
            {
                error = "配置信息保存失败";
                LogUtil.error(error, ex);
            }
            finally
            {
                // Handles all three outcomes in one place: failed validation, an exception, or
                // success. It picks the dialog by whether error was set.
                HideWaitForm();
                if (Assert.isNotBlank(error))
                {
                    LogUtil.info("KDS配置：" + error);
                    ShowErrorDialog(error, false);
                }
                else
                {
                    ShowSuccessDialog("保存成功", false);
                }
            }
        }

        /// <summary>
        /// Switches the page to the selected user. The checked list is cleared and refilled from
        /// that user's saved table ids before the tree is rebuilt, so ticks left unsaved for the
        /// previous user are discarded.
        /// </summary>
        private void userListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            string userName = this.userListBox.SelectedItem?.ToString();
            // A null selection, or a name missing from usersDict, leaves currentUser, the list and
            // the tree unchanged.
            if (userName != null && Assert.nonEmpty(usersDict) && usersDict.ContainsKey(userName))
            {
                currentUser = usersDict[userName];
                checkedTableList.Clear();

                // 加载选中的餐桌
                SysConfig config = ConfigService.queryConfig(ConfigService.USER_CONFIG, currentUser.code);
                if (Assert.isNotNull(config) && Assert.isNotBlank(config.context))
                {
                    List<string> tableIdArray = ConvertUtil.toObject<List<string>>(config.context);
                    this.checkedTableList.AddRange(tableIdArray);
                }

                //加载餐桌列表
                loadTreeTable();
            }
        }

        /// <summary>
        /// Only table nodes carry a KdsTableBO tag. Hall nodes have none, so ticking a hall does
        /// not change checkedTableList.
        /// </summary>
        private void tableTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            object tag = e.Node.Tag;
            if (Assert.isNotNull(tag))
            {
                KdsTableBO table = tag as KdsTableBO;
                if (e.Node.Checked)
                {
                    this.checkedTableList.Add(table.id);
                }
                else
                {
                    this.checkedTableList.Remove(table.id);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Each hall becomes a root node, and its tables become
        /// children that are ticked when their id is in checkedTableList. If either load reports an
        /// error, the existing tree is left untouched.
        /// </summary>
        private void loadTreeTable()
        {
            string error = "";
            string tableError = "";
            List<KdsHallBO> hallList = KdsBasicDataService.getInstance().loadHall(out error);
            List<KdsTableBO> tableList = KdsBasicDataService.getInstance().loadTable(out tableError);
            if (Assert.isBlank(error) && Assert.isBlank(tableError))
            {
                this.tableTreeView.Nodes.Clear();
                // Tables are grouped by hallId. A group whose hallId matches no loaded hall is
                // never shown.
                Dictionary<string, List<KdsTableBO>> tableDict = tableList.GroupBy(it=>it.hallId).ToDictionary(it=>it.Key, it=>it.ToList());
                foreach (KdsHallBO hall in hallList)
                {
                    TreeNode hallNode = new TreeNode(hall.name);
                    // A hall starts checked and is unchecked by any unticked table, so a hall with
                    // no tables appears checked. Example: checkedTableList holds {A} and a hall
                    // has tables A and B; B is unticked, so the hall is unticked.
                    bool hallChecked = true;
                    if (Assert.nonEmpty(tableDict) && tableDict.ContainsKey(hall.id))
                    {
                        List<KdsTableBO> tableBoList = tableDict[hall.id];
                        foreach (KdsTableBO kdsTable in tableBoList)
                        {
                            TreeNode tableNode = new TreeNode(kdsTable.name);
                            tableNode.Tag = kdsTable;

                            tableNode.Checked = this.checkedTableList.Contains(kdsTable.id);
                            if (!tableNode.Checked)
                            {
                                hallChecked = false;
                            }
                            hallNode.Nodes.Add(tableNode);
                        }
                    }
                    hallNode.Checked = hallChecked;
                    this.tableTreeView.Nodes.Add(hallNode);
                }

                this.tableTreeView.Select();
            }
        }

        /// <summary>
        /// Saves checkedTableList as the selected user's table set under USER_CONFIG, keyed by
        /// currentUser.code. With no user selected or no table ticked, nothing is saved and the
        /// incomplete-parameters error is shown through the finally block.
        /// </summary>
        private void userBtnSave_Click(object sender, EventArgs e)
        {
            string error = "";
            try
            {
                if (Assert.isNull(currentUser) || Assert.isEmpty(checkedTableList))
                {
                    error = "参数信息不完整";
                    return;
                }

                ShowWaitForm("配置信息保存中");
                string context = ConvertUtil.toString(checkedTableList);
                ConfigService.saveOrUpdate(ConfigService.USER_CONFIG, currentUser.code, context);
            }
            catch (Exception ex)
            {
                error = "配置信息保存失败";
                LogUtil.error(error, ex);
            }
            finally
            {
                HideWaitForm();
                if (Assert.isNotBlank(error))
                {
                    ShowErrorDialog(error, false);
                }
                else
                {
                    ShowSuccessDialog("保存成功", false);
                }
            }
        }

        /// <summary>
        /// Disposes the components container when called with disposing set, then lets the base
        /// page dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two group boxes. The first holds the warning rule combo, two groups of three
        /// minute fields with their defaults, and a save button. The second holds the user list,
        /// the checkbox table tree and its own save button. The method also attaches the page's
        /// event handlers, including Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGroupBox1 = new UIGroupBox();
            this.uiGroupBox4 = new UIGroupBox();
            this.textMakeTimeBox = new UITextBox();
            this.textPreWarnBox = new UITextBox();
            this.textTryWarnBox = new UITextBox();
            this.uiGroupBox3 = new UIGroupBox();
            this.textMakeTime = new UITextBox();
            this.textPreWarn = new UITextBox();
            this.textTryWarn = new UITextBox();
            this.btnSaveWarn = new UISymbolButton();
            this.lblTip = new UILabel();
            this.uiLabel4 = new UILabel();
            this.uiLabel3 = new UILabel();
            this.comboWarnType = new UIComboBox();
            this.uiLabel2 = new UILabel();
            this.uiLabel1 = new UILabel();
            this.uiGroupBox2 = new UIGroupBox();
            this.tableTreeView = new UITreeView();
            this.userListBox = new UIListBox();
            this.uiLabel5 = new UILabel();
            this.userBtnSave = new UISymbolButton();
            this.uiGroupBox1.SuspendLayout();
            this.uiGroupBox4.SuspendLayout();
            this.uiGroupBox3.SuspendLayout();
            this.uiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.uiGroupBox1.Controls.Add(this.uiGroupBox4);
            this.uiGroupBox1.Controls.Add(this.uiGroupBox3);
            this.uiGroupBox1.Controls.Add(this.btnSaveWarn);
            this.uiGroupBox1.Controls.Add(this.lblTip);
            this.uiGroupBox1.Controls.Add(this.uiLabel4);
            this.uiGroupBox1.Controls.Add(this.uiLabel3);
            this.uiGroupBox1.Controls.Add(this.comboWarnType);
            this.uiGroupBox1.Controls.Add(this.uiLabel2);
            this.uiGroupBox1.Controls.Add(this.uiLabel1);
            this.uiGroupBox1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiGroupBox1.Location = new Point(4, 40);
            this.uiGroupBox1.Margin = new Padding(4, 5, 4, 5);
            this.uiGroupBox1.MinimumSize = new Size(1, 1);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Padding = new Padding(0, 32, 0, 0);
            this.uiGroupBox1.Size = new Size(812, 321);
            this.uiGroupBox1.TabIndex = 1;
            this.uiGroupBox1.Text = "预警配置";
            this.uiGroupBox1.TextAlignment = ContentAlignment.MiddleCenter;
            this.uiGroupBox1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.textMakeTimeBox);
            this.uiGroupBox4.Controls.Add(this.textPreWarnBox);
            this.uiGroupBox4.Controls.Add(this.textTryWarnBox);
            this.uiGroupBox4.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiGroupBox4.Location = new Point(449, 57);
            this.uiGroupBox4.Margin = new Padding(4, 5, 4, 5);
            this.uiGroupBox4.MinimumSize = new Size(1, 1);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Padding = new Padding(0, 32, 0, 0);
            this.uiGroupBox4.Size = new Size(103, 173);
            this.uiGroupBox4.TabIndex = 6;
            this.uiGroupBox4.Text = "包厢";
            this.uiGroupBox4.TextAlignment = ContentAlignment.MiddleCenter;
            this.uiGroupBox4.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textMakeTimeBox
            // 
            this.textMakeTimeBox.Cursor = Cursors.IBeam;
            this.textMakeTimeBox.DoubleValue = 30D;
            this.textMakeTimeBox.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textMakeTimeBox.IntValue = 30;
            this.textMakeTimeBox.Location = new Point(25, 31);
            this.textMakeTimeBox.Margin = new Padding(4, 5, 4, 5);
            this.textMakeTimeBox.MinimumSize = new Size(1, 16);
            this.textMakeTimeBox.Name = "textMakeTimeBox";
            this.textMakeTimeBox.RightToLeft = RightToLeft.Yes;
            this.textMakeTimeBox.ShowText = false;
            this.textMakeTimeBox.Size = new Size(50, 29);
            this.textMakeTimeBox.TabIndex = 2;
            this.textMakeTimeBox.Text = "30";
            this.textMakeTimeBox.TextAlignment = ContentAlignment.MiddleLeft;
            this.textMakeTimeBox.Watermark = "";
            this.textMakeTimeBox.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textPreWarnBox
            // 
            this.textPreWarnBox.Cursor = Cursors.IBeam;
            this.textPreWarnBox.DoubleValue = 10D;
            this.textPreWarnBox.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textPreWarnBox.IntValue = 10;
            this.textPreWarnBox.Location = new Point(25, 81);
            this.textPreWarnBox.Margin = new Padding(4, 5, 4, 5);
            this.textPreWarnBox.MinimumSize = new Size(1, 16);
            this.textPreWarnBox.Name = "textPreWarnBox";
            this.textPreWarnBox.RightToLeft = RightToLeft.Yes;
            this.textPreWarnBox.ShowText = false;
            this.textPreWarnBox.Size = new Size(50, 29);
            this.textPreWarnBox.TabIndex = 3;
            this.textPreWarnBox.Text = "10";
            this.textPreWarnBox.TextAlignment = ContentAlignment.MiddleLeft;
            this.textPreWarnBox.Watermark = "";
            this.textPreWarnBox.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textTryWarnBox
            // 
            this.textTryWarnBox.Cursor = Cursors.IBeam;
            this.textTryWarnBox.DoubleValue = 5D;
            this.textTryWarnBox.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textTryWarnBox.IntValue = 5;
            this.textTryWarnBox.Location = new Point(25, 132);
            this.textTryWarnBox.Margin = new Padding(4, 5, 4, 5);
            this.textTryWarnBox.MinimumSize = new Size(1, 16);
            this.textTryWarnBox.Name = "textTryWarnBox";
            this.textTryWarnBox.RightToLeft = RightToLeft.Yes;
            this.textTryWarnBox.ShowText = false;
            this.textTryWarnBox.Size = new Size(50, 29);
            this.textTryWarnBox.TabIndex = 4;
            this.textTryWarnBox.Text = "5";
            this.textTryWarnBox.TextAlignment = ContentAlignment.MiddleLeft;
            this.textTryWarnBox.Watermark = "";
            this.textTryWarnBox.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.textMakeTime);
            this.uiGroupBox3.Controls.Add(this.textPreWarn);
            this.uiGroupBox3.Controls.Add(this.textTryWarn);
            this.uiGroupBox3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiGroupBox3.Location = new Point(320, 57);
            this.uiGroupBox3.Margin = new Padding(4, 5, 4, 5);
            this.uiGroupBox3.MinimumSize = new Size(1, 1);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Padding = new Padding(0, 32, 0, 0);
            this.uiGroupBox3.Size = new Size(103, 173);
            this.uiGroupBox3.TabIndex = 6;
            this.uiGroupBox3.Text = "散台";
            this.uiGroupBox3.TextAlignment = ContentAlignment.MiddleCenter;
            this.uiGroupBox3.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textMakeTime
            // 
            this.textMakeTime.Cursor = Cursors.IBeam;
            this.textMakeTime.DoubleValue = 30D;
            this.textMakeTime.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textMakeTime.IntValue = 30;
            this.textMakeTime.Location = new Point(25, 31);
            this.textMakeTime.Margin = new Padding(4, 5, 4, 5);
            this.textMakeTime.MinimumSize = new Size(1, 16);
            this.textMakeTime.Name = "textMakeTime";
            this.textMakeTime.RightToLeft = RightToLeft.Yes;
            this.textMakeTime.ShowText = false;
            this.textMakeTime.Size = new Size(50, 29);
            this.textMakeTime.TabIndex = 2;
            this.textMakeTime.Text = "30";
            this.textMakeTime.TextAlignment = ContentAlignment.MiddleLeft;
            this.textMakeTime.Watermark = "";
            this.textMakeTime.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textPreWarn
            // 
            this.textPreWarn.Cursor = Cursors.IBeam;
            this.textPreWarn.DoubleValue = 10D;
            this.textPreWarn.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textPreWarn.IntValue = 10;
            this.textPreWarn.Location = new Point(25, 81);
            this.textPreWarn.Margin = new Padding(4, 5, 4, 5);
            this.textPreWarn.MinimumSize = new Size(1, 16);
            this.textPreWarn.Name = "textPreWarn";
            this.textPreWarn.RightToLeft = RightToLeft.Yes;
            this.textPreWarn.ShowText = false;
            this.textPreWarn.Size = new Size(50, 29);
            this.textPreWarn.TabIndex = 3;
            this.textPreWarn.Text = "10";
            this.textPreWarn.TextAlignment = ContentAlignment.MiddleLeft;
            this.textPreWarn.Watermark = "";
            this.textPreWarn.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // textTryWarn
            // 
            this.textTryWarn.Cursor = Cursors.IBeam;
            this.textTryWarn.DoubleValue = 5D;
            this.textTryWarn.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.textTryWarn.IntValue = 5;
            this.textTryWarn.Location = new Point(25, 132);
            this.textTryWarn.Margin = new Padding(4, 5, 4, 5);
            this.textTryWarn.MinimumSize = new Size(1, 16);
            this.textTryWarn.Name = "textTryWarn";
            this.textTryWarn.RightToLeft = RightToLeft.Yes;
            this.textTryWarn.ShowText = false;
            this.textTryWarn.Size = new Size(50, 29);
            this.textTryWarn.TabIndex = 4;
            this.textTryWarn.Text = "5";
            this.textTryWarn.TextAlignment = ContentAlignment.MiddleLeft;
            this.textTryWarn.Watermark = "";
            this.textTryWarn.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // btnSaveWarn
            // 
            this.btnSaveWarn.Cursor = Cursors.Hand;
            this.btnSaveWarn.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnSaveWarn.Location = new Point(345, 272);
            this.btnSaveWarn.MinimumSize = new Size(1, 1);
            this.btnSaveWarn.Name = "btnSaveWarn";
            this.btnSaveWarn.Size = new Size(100, 35);
            this.btnSaveWarn.Symbol = 61639;
            this.btnSaveWarn.TabIndex = 5;
            this.btnSaveWarn.Text = "保 存";
            this.btnSaveWarn.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnSaveWarn.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.btnSaveWarn.Click += new EventHandler(this.btnSaveWarn_Click);
            // 
            // lblTip
            // 
            this.lblTip.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lblTip.Location = new Point(316, 235);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new Size(222, 34);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "注意：时间单位为分钟";
            this.lblTip.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTip.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiLabel4.Location = new Point(231, 189);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new Size(78, 23);
            this.uiLabel4.TabIndex = 0;
            this.uiLabel4.Text = "重复预警";
            this.uiLabel4.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel4.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiLabel3.Location = new Point(231, 138);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new Size(78, 23);
            this.uiLabel3.TabIndex = 0;
            this.uiLabel3.Text = "提前预警";
            this.uiLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel3.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // comboWarnType
            // 
            this.comboWarnType.DataSource = null;
            this.comboWarnType.FillColor = Color.White;
            this.comboWarnType.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.comboWarnType.Location = new Point(320, 26);
            this.comboWarnType.Margin = new Padding(4, 5, 4, 5);
            this.comboWarnType.MinimumSize = new Size(63, 0);
            this.comboWarnType.Name = "comboWarnType";
            this.comboWarnType.Padding = new Padding(0, 0, 30, 2);
            this.comboWarnType.Size = new Size(232, 29);
            this.comboWarnType.TabIndex = 1;
            this.comboWarnType.TextAlignment = ContentAlignment.MiddleLeft;
            this.comboWarnType.Watermark = "";
            this.comboWarnType.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiLabel2.Location = new Point(231, 88);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new Size(82, 23);
            this.uiLabel2.TabIndex = 0;
            this.uiLabel2.Text = "制作时长";
            this.uiLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiLabel1.Location = new Point(231, 30);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new Size(82, 23);
            this.uiLabel1.TabIndex = 0;
            this.uiLabel1.Text = "提醒规则";
            this.uiLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.uiGroupBox2.Controls.Add(this.tableTreeView);
            this.uiGroupBox2.Controls.Add(this.userListBox);
            this.uiGroupBox2.Controls.Add(this.userBtnSave);
            this.uiGroupBox2.Controls.Add(this.uiLabel5);
            this.uiGroupBox2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiGroupBox2.Location = new Point(4, 371);
            this.uiGroupBox2.Margin = new Padding(4, 5, 4, 5);
            this.uiGroupBox2.MinimumSize = new Size(1, 1);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Padding = new Padding(0, 32, 0, 0);
            this.uiGroupBox2.Size = new Size(812, 264);
            this.uiGroupBox2.TabIndex = 2;
            this.uiGroupBox2.Text = "扩展配置";
            this.uiGroupBox2.TextAlignment = ContentAlignment.MiddleCenter;
            this.uiGroupBox2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // tableTreeView
            // 
            this.tableTreeView.CheckBoxes = true;
            this.tableTreeView.FillColor = Color.White;
            this.tableTreeView.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tableTreeView.LineColor = Color.FromArgb(48, 48, 48);
            this.tableTreeView.Location = new Point(387, 37);
            this.tableTreeView.Margin = new Padding(4, 5, 4, 5);
            this.tableTreeView.MinimumSize = new Size(1, 1);
            this.tableTreeView.Name = "tableTreeView";
            this.tableTreeView.ShowText = false;
            this.tableTreeView.Size = new Size(308, 222);
            this.tableTreeView.TabIndex = 1;
            this.tableTreeView.Text = "uiTreeView1";
            this.tableTreeView.TextAlignment = ContentAlignment.MiddleCenter;
            this.tableTreeView.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.tableTreeView.AfterCheck += new TreeViewEventHandler(this.tableTreeView_AfterCheck);
            // 
            // userListBox
            // 
            this.userListBox.FillColor = Color.White;
            this.userListBox.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.userListBox.Location = new Point(39, 37);
            this.userListBox.Margin = new Padding(4, 5, 4, 5);
            this.userListBox.MinimumSize = new Size(1, 1);
            this.userListBox.Name = "userListBox";
            this.userListBox.Padding = new Padding(2);
            this.userListBox.ShowText = false;
            this.userListBox.Size = new Size(245, 222);
            this.userListBox.TabIndex = 0;
            this.userListBox.Text = "uiListBox1";
            this.userListBox.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.userListBox.SelectedValueChanged += new EventHandler(this.userListBox_SelectedValueChanged);
            // 
            // uiLabel5
            // 
            this.uiLabel5.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiLabel5.Location = new Point(288, 137);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new Size(103, 23);
            this.uiLabel5.TabIndex = 0;
            this.uiLabel5.Text = "服务餐台=>";
            this.uiLabel5.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel5.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // userBtnSave
            // 
            this.userBtnSave.Cursor = Cursors.Hand;
            this.userBtnSave.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.userBtnSave.Location = new Point(702, 125);
            this.userBtnSave.MinimumSize = new Size(1, 1);
            this.userBtnSave.Name = "userBtnSave";
            this.userBtnSave.Size = new Size(100, 35);
            this.userBtnSave.Symbol = 61639;
            this.userBtnSave.TabIndex = 5;
            this.userBtnSave.Text = "保 存";
            this.userBtnSave.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.userBtnSave.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.userBtnSave.Click += new EventHandler(this.userBtnSave_Click);
            // 
            // KdsStepupPage
            // 
            this.AllowShowTitle = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(820, 640);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Name = "KdsStepupPage";
            this.Padding = new Padding(0, 35, 0, 0);
            this.ShowTitle = true;
            this.Symbol = 61459;
            this.Text = "基础配置";
            this.Initialize += new EventHandler(this.KdsStepupPage_Initialize);
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
