/*
 * Is the process entry point: it installs exception reporting, optionally runs a self-update
 * check, shows a splash form, applies the DevExpress skin and sets the web service address. Then
 * it either hands control to Logon or, when the OnlyOnePosProcess option is "1" and another copy
 * of the same executable is running, brings that copy to the front and returns. _StarFormCopy is
 * the state shared with Logon, which closes it once the login download is done. Failures anywhere
 * in Main are caught and shown as a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Dorvitec.Main;
using Dorvitec.Config;
using Dorvitec.Generic;
using Dorvitec.Common;
using Dorvitec.PosOne;
using Dorvitec.CommBusiness;
using Dorvitec.Business;
using Torvoza.Eip;
using Torvoza.Common;
using Torvoza.Fgs.Agent;


namespace Dorvitec.Start
{
    static class Program
    {
        #region 应用程序加载窗口
        /// <summary>
        /// Created and shown on the main thread in Main; Logon.NormalStart closes it after the
        /// login download finishes.
        /// </summary>
        public static FormLoading _StarFormCopy;
        #endregion

        #region 判断程序是否多次开启
        private const int SW_SHOWNORMAL = 1;
        /// <summary>
        /// Win32 calls used by HandleRunningInstance to restore and activate the other instance's
        /// main window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);//把窗体激活到最前面
        #endregion


        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                GenericCommon.WriteTextLog("strar Program 1");
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Exceptions on the UI thread are routed to ShowErrorBox, which shows them in a
                // message box.
                Application.ThreadException += new ThreadExceptionEventHandler(ShowErrorBox);    // 窗体线程异常代理
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // The update check runs only when the IsAutoUpdate setting is exactly "1"; any
                // other value, or a missing one, skips it.
                if (GenericObject.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["IsAutoUpdate"]) == "1")
                {
                    string clientSourceUrl = GenericObject.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["ClientSourceUrl"]);
                    if (string.IsNullOrWhiteSpace(clientSourceUrl))
                    {
                        // Strips the startup folder and its separator to leave the executable file
                        // name, then drops the last four characters. Example: startup path C:\Pos
                        // and executable C:\Pos\Pos.exe give "Pos.exe", then "Pos", so the URL
                        // becomes WebServiceUrl + "/AutoUpdate(Pos)/ClientSource/{0}".
                        string appName = System.Windows.Forms.Application.ExecutablePath.Remove(0, System.Windows.Forms.Application.StartupPath.Length + 1);
                        appName = appName.Substring(0, appName.Length - 4);
                        clientSourceUrl = GenericObject.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["WebServiceUrl"]) + "/AutoUpdate(" + appName.Trim() + ")/ClientSource/{0}";
                    }
                    if (!string.IsNullOrWhiteSpace(clientSourceUrl))
                    {
                        // Both handlers have empty bodies, so an update error or a "no update"
                        // result leaves startup to continue.
                        FSLib.App.SimpleUpdater.Updater.Instance.Error += new EventHandler(Instance_Error);
                        FSLib.App.SimpleUpdater.Updater.Instance.NoUpdatesFound += new EventHandler(Instance_NoUpdatesFound);
                        FSLib.App.SimpleUpdater.Updater.CheckUpdateSimple(clientSourceUrl, "update_c.xml");
                        FSLib.App.SimpleUpdater.Updater.Instance.EnsureNoUpdate();
                    }
                }
                _StarFormCopy = new FormLoading();
                _StarFormCopy.Show();
                // No message loop runs on this thread yet, so Refresh forces the splash form to
                // paint at once.
                _StarFormCopy.Refresh();
                string sSkinName = System.Configuration.ConfigurationManager.AppSettings["SkinName"];
                if (string.IsNullOrEmpty(sSkinName))
                {
                    // Falls back to the "Blue" skin when SkinName is missing or empty.
                    sSkinName = "Blue";
                }
                DevExpress.Skins.SkinManager.EnableFormSkins();
                DevExpress.UserSkins.BonusSkins.Register();
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(sSkinName);
                EvWinLocalization.DXActive.IsErrorDialogShow = false;
                EvWinLocalization.DXActive.Localization();

                //设置WebService地址
                if (!Torvoza.Eip.BusinessControlComm.SetWebServiceUrl(Torvoza.Common.VersionMode.POS))
                {
                    // Without a web service address Main returns here, which ends the application
                    // before any login.
                    return;
                }
                Torvoza.Common.GlobalObject.VersionMode = Torvoza.Common.VersionMode.POS;//定义版本号为POS

                #region 登陆前的加载窗口，在线程中显示
                Logon logon = new Logon();
                logon.StarShowLoading();

                string sOnlyOnePosProcess = "";
                System.Diagnostics.Process instance = null;

                // The option is read only after the loading thread has started, so the loading
                // window is already up during the single-instance check.
                sOnlyOnePosProcess = (new Dorvitec.Generic.LocalBusiness()).GetOptions("OnlyOnePosProcess");
                if (sOnlyOnePosProcess.Trim() == "1")
                {
                    instance = RunningInstance();
                }

                if (instance != null)
                {
                    // instance can only be non-null when this option is "1", so the branch runs
                    // whenever another copy was found.
                    if (sOnlyOnePosProcess.Trim() == "1")
                    {
                        logon.StopShowLoadding();
                        HandleRunningInstance(instance);
                    }
                }
                else
                {
                    // Blocks through the login and, on success, through the main form's
                    // Application.Run.
                    logon.StartPoint();
                }
                #endregion

            }//end try.
            catch (Exception ee)
            {
                ExceptionManager.ShowMessage(ee.Message, "错误", ee.ToString());
            }
        }

        static void Instance_NoUpdatesFound(object sender, EventArgs e)
        {
        }

        static void Instance_Error(object sender, EventArgs e)
        {
        }

        static void InitApplicaData(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Creates the generic and module service clients and fetches the common service, then
            // waits 1200 ms before fetching the Fgs service.
            WebServiceDorvitecGeneric WSDorvitecGeneric = new WebServiceDorvitecGeneric();
            Service.GetCommonService();
            WebServiceDorvitecModule wsDorvitecModule = new WebServiceDorvitecModule();
            Thread.Sleep(1200);
            Service.GetFgsService();
        }

        private static void ShowErrorBox(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionManager.ShowMessage(e.Exception.Message, "错误", e.Exception.ToString());
        }

        /// <summary>
        /// 当出现未处理的异常时发生
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object and need not be an Exception, so only its
            // ToString text is shown, under a generic message.
            if (e.ExceptionObject != null)
            {
                ExceptionManager.ShowMessage("程序发生了异常", "错误", e.ExceptionObject.ToString());
            }
        }

        /// <summary>
        /// 获取已经运行的程序实例
        /// </summary>
        /// <returns></returns>
        public static System.Diagnostics.Process RunningInstance()
        {
            // Returns the first other process that has the same process name and whose main module
            // path matches this assembly's location after '/' is replaced by '\'. The string
            // comparison is exact and case-sensitive, so a copy started from another folder is not
            // counted. Returns null when there is no match.
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);

            //遍历与当前进程名称相同的进程列表 
            foreach (System.Diagnostics.Process process in processes)
            {
                //如果实例已经存在则忽略当前进程 
                if (process.Id != current.Id)
                {
                    //保证要开启的进程的路径跟正在运行的路径一致 
                    if (System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                    {
                        //返回已经存在的进程 
                        return process;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 运行前,显示已经在运行的程序
        /// </summary>
        /// <param name="instance"></param>
        private static void HandleRunningInstance(System.Diagnostics.Process instance)
        {
            // The message box is modal, so the other window is restored and activated only after
            // the user dismisses it.
            System.Windows.Forms.MessageBox.Show("该程序已经运行！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // SW_SHOWNORMAL restores a minimized window before it is brought to the front.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

    }
}
