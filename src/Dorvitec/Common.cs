/*
 * Provides an error reporter that logs caption, message and detail through
 * GenericCommon.WriteTextLog and then shows only the message modally. It also provides a
 * fixed-size splash form whose status label and progress bar SetInfoText updates from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvitec.Generic;

namespace Dorvitec.Common
{
    public static class ExceptionManager
    {
        /// <summary>
        /// 显示错误信息，详细内容写入日志
        /// </summary>
        public static void ShowMessage(string sMessage, string sCaption, string sDetail)
        {
            GenericCommon.WriteTextLog(sCaption + "：" + sMessage + Environment.NewLine + sDetail);
            MessageBox.Show(sMessage, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// 启动画面
    /// </summary>
    public class FormLoading : Form
    {
        private Label lblInfo = new Label();
        private ProgressBar progressBar = new ProgressBar();

        public FormLoading()
        {
            this.Text = "SPos";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 90);
            lblInfo.SetBounds(20, 15, 320, 25);
            progressBar.SetBounds(20, 50, 320, 20);
            this.Controls.Add(lblInfo);
            this.Controls.Add(progressBar);
        }

        /// <summary>
        /// 显示当前步骤和进度，在画面自己的线程上执行并立即重绘
        /// </summary>
        public void SetInfoText(string sText, int iPercent)
        {
            if (this.InvokeRequired)
            {
                // On another thread it runs itself synchronously on the form's thread through
                // Invoke and returns.
                this.Invoke(new Action<string, int>(SetInfoText), sText, iPercent);
                return;
            }
            lblInfo.Text = sText;
            // iPercent must be 0 to 100, the bar's default range, or ProgressBar throws.
            progressBar.Value = iPercent;
            // Repaints at once, since the form's message loop may be blocked by startup work.
            lblInfo.Refresh();
            progressBar.Refresh();
        }
    }
}
