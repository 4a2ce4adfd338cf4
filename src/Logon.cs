/*
 * Runs POS startup: one background thread shows a FormLoading window while a worker thread runs
 * the login form's Download step, and the calling thread waits for it with Join. It then aborts
 * the loading thread, closes the splash form in Program._StarFormCopy and shows the login dialog.
 * An OK result makes SposMainForm the application's message loop, and any other result exits.
 * StarShowLoading must run before StartPoint, because NormalStart aborts tsShowLoadingForm without
 * a null check.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Dorvitec.Common;
using Dorvitec.Generic;
using Dorvitec.PosOne;
using Dorvitec.Main;
using Dorvitec.Comm;
using Dorvitec.Config;

using Torvoza.Eip;


namespace Dorvitec.Start
{
    /// <summary>
    /// 启动登录类
    /// </summary>
    public class Logon
    {
        /// <summary>
        /// Assigned on the loading thread in ShowLoading and passed to the login form's Download;
        /// it stays null until that thread has created the form.
        /// </summary>
        private FormLoading formLoading = null;
        private Thread tsShowLoadingForm; // 用于实现显示软件初始化窗体演示

        #region 应用程序加载窗口用到
        /// <summary>
        /// 开始显示软件初始化窗体
        /// </summary>
        public void StarShowLoading()
        {
            tsShowLoadingForm = new Thread(new ThreadStart(ShowLoading));
            tsShowLoadingForm.Start();
        }

        public void StopShowLoadding()
        {
            // Used when startup stops early; the form is disposed only if the loading thread got
            // far enough to create it.
            tsShowLoadingForm.Abort();
            tsShowLoadingForm = null;
            if (formLoading != null)
            {
                formLoading.Dispose();
            }
        }

        /// <summary>
        /// 显示初始化窗体
        /// </summary>
        public void ShowLoading()
        {
            formLoading = new FormLoading();
            // 设置加载提示
            string sLoading = LanguageManager.GetLanguage("ApplicationStar", "Loading");
            formLoading.SetInfoText(sLoading, 0);

            // ShowDialog runs its own message loop on the loading thread and blocks that thread
            // until the form closes or the thread is aborted.
            formLoading.ShowDialog();
        }
        #endregion


        #region 主程序启动
        /// <summary>
        /// 初始化参数;执行登录操作。
        /// <param name="logon"></param>
        /// </summary>
        public void Download(Object logon)
        {
            try
            {
                ((FormLoginPos)logon).Download(formLoading);
            }
            catch (Exception ee)
            {
                // The error is reported instead of rethrown, so NormalStart still closes the
                // splash windows and goes on to the login form.
                string sError = LanguageManager.GetLanguage("ApplicationStar", "Error");
                ExceptionManager.ShowMessage(ee.Message, sError, ee.ToString());
            }
        }

        /// <summary>
        /// 启动入口
        /// </summary>
        public void StartPoint()
        {
            NormalStart();
        }

        private void NormalStart()
        {
            FormLoginPos form = new FormLoginPos();
            //登录的参数初始化
            Thread myThread = new Thread(new ParameterizedThreadStart(Download));
            myThread.Start(form);
            myThread.Join();
            // 关闭启动画面
            tsShowLoadingForm.Abort();
            tsShowLoadingForm = null;

            //关闭启动窗体
            Program._StarFormCopy.Close();

            // If the login form was disposed during Download, no dialog is shown and the
            // application exits.
            if (!form.IsDisposed && form.ShowDialog() == DialogResult.OK)
            {
                SposMainForm mainForm = new SposMainForm();
                mainForm.GlobalDorvitecObject = form.globalDorvitec;
                mainForm.DorvitecGeneric = FormLoginPos.wsDorvitecGeneric;
                Application.Run(mainForm);
            }
            else
            {
                form.Dispose();
                Application.Exit();
            }
        }
        #endregion
    }
}
