/*
 * Shows the installed version and, on load, asks the online version service for the latest
 * server-type release, enabling the upgrade button only when that release is newer. Clicking the
 * button downloads the release and passes the file path to AutoUpgrade.exe, then ends this
 * process. Both handlers collect errors in msg, and their finally blocks hide the wait form and
 * show msg if it is set.
 */
using Sunny.UI;
using System;
using ToolsCommon.escort.util;

namespace EscortService.escort.page
{
    /// <summary>
    /// 软件本地升级
    /// </summary>
    public partial class LocalForm : UIForm
    {
        /// <summary>
        /// Set by the load check and stays null if that check throws, so the click handler then
        /// reports a download failure.
        /// </summary>
        cloud.bo.VersionBO versionBO;
        public LocalForm()
        {
            InitializeComponent();
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        private void LocalForm_Load(object sender, EventArgs e)
        {
            string msg = "";
            try
            {
                this.lblVersion.Text = util.LocalUtil.versionText;
                // The button starts disabled as "already latest", so any failed check leaves no
                // upgrade path open.
                this.btnUpgrade.Text = "已是最新版本";
                this.btnUpgrade.Enabled = false;
                this.ShowWaitForm("版本检查中，请稍后。。。");
                versionBO = cloud.OnlineVersionService.checkVersion(constant.SoftType.SERVER().code, out msg);

                if (Assert.isBlank(msg))
                {
                    this.editRemark.Text = versionBO.versionText + Environment.NewLine;
                    // The remark uses bare \n, which is converted to \r\n so the multiline box
                    // breaks lines.
                    this.editRemark.AppendText(versionBO.remark.Replace("\n","\r\n"));
                    var version = versionBO.version;
                    // Only a strictly greater remote version enables the button; an equal or older
                    // version keeps it disabled.
                    if (util.LocalUtil.version < version)
                    {
                        this.btnUpgrade.Text = "更 新";
                        this.btnUpgrade.Enabled = true;
                        this.btnUpgrade.TipsText = "新";
                        this.btnUpgrade.ShowTips = true;
                    }
                }
            }
            catch (Exception ex)
            {
                msg = "版本检查异常" + ex.Message;
                LogUtil.error("版本检查异常", ex);
            }
            finally
            {
                this.HideWaitForm();
                if (Assert.isNotBlank(msg))
                {
                    this.ShowErrorDialog(msg);
                }
            }
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            string msg = "";
            try
            {
                this.ShowWaitForm("版本下载中，请稍后。。。");
                if (Assert.isNotNull(versionBO))
                {
                    var filePath = "";
                    if (cloud.OnlineVersionService.download(versionBO, out filePath, out msg))
                    {
                        // The launcher starts only if download left msg blank, and the form exits
                        // only if the launcher started.
                        if (Assert.isBlank(msg) && CmdUtil.startExeArgs("AutoUpgrade.exe", filePath, out msg))
                        {
                            System.Windows.Forms.Application.Exit();
                            // This ends the whole process with code 0, even if other threads are
                            // still running.
                            System.Environment.Exit(0);
                        }
                    }
                }
                else
                {
                    msg = "版本下载失败";
                }

            }
            catch (Exception ex)
            {
                msg = "版本下载异常" + ex.Message;
                LogUtil.error("版本下载异常", ex);
            }
            finally
            {
                this.HideWaitForm();
                if (Assert.isNotBlank(msg))
                {
                    this.ShowErrorDialog(msg);
                }
            }
        }
    }
}
