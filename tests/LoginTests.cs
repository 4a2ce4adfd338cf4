/*
 * End-to-end login tests. Each test starts a Python service stub on a free port, points the shared
 * common client at it, drives the windows with FormRobot, and kills the stub in Dispose. The
 * unreachable-service case points the client at port 1 instead and expects only the error box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorvitec.Common;
using Dorvitec.PosOne;
using Dorvitec.Start;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Dorvitec.Tests
{
    public class LoginTests : IDisposable
    {
        private readonly Process service;

        // 在空闲端口上启动 POS 服务替身，它开始监听后打印端口
        public LoginTests()
        {
            // The path climbs four folders from the test output directory to the stubs folder.
            string sScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/pos_service.py");
            service = Process.Start(new ProcessStartInfo("python3", "\"" + sScript + "\" 127.0.0.1:0") { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the stub prints its port, so the service is listening before
            // any test runs.
            Service.GetCommonService().Url = "http://127.0.0.1:" + service.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            service.Kill();
        }

        // 像 Program.Main 一样显示启动画面后从 Logon.StartPoint 启动
        private static void StartLogon()
        {
            Program._StarFormCopy = new FormLoading();
            Program._StarFormCopy.Show();
            Logon logon = new Logon();
            logon.StarShowLoading();
            logon.StartPoint();
        }

        [Fact]
        public void RightLoginOpensTheMainWindowWithTheUser()
        {
            string sUser = null;
            new FormRobot().On("FormLoginPos", FormRobot.Login("1001", "123")).On("SposMainForm", delegate (Form form)
            {
                sUser = form.Controls["lblUser"].Text;
                form.Close();
            }).Run(StartLogon);
            Assert.Contains("张三（1001）", sUser);
        }

        [Fact]
        public void EmptyUserCodeAndWrongPasswordAreRefused()
        {
            FormLoginPos form = new FormLoginPos();
            DialogResult result = DialogResult.None;
            // Queue order matters: the empty code and the wrong password each raise a message box,
            // after which the same dialog is handled again; the final Close ends it with Cancel.
            new FormRobot().On("FormLoginPos", FormRobot.Login("", "123")).On("MessageBoxForm", FormRobot.Close)
                .On("FormLoginPos", FormRobot.Login("1001", "999")).On("MessageBoxForm", FormRobot.Close)
                .On("FormLoginPos", FormRobot.Close).Run(delegate ()
                {
                    // With a null splash form Download only checks the server; a failure would
                    // dispose the form, and ShowDialog would then throw.
                    form.Download(null);
                    result = form.ShowDialog();
                });
            Assert.Equal(DialogResult.Cancel, result);
            // Null shows that no refused attempt stored a user.
            Assert.Null(form.globalDorvitec);
        }

        [Fact]
        public void UnreachableServiceIsShownAndNoLoginOpens()
        {
            // Port 1 is expected to refuse connections, so GetServerTime fails and the error box
            // is the only expected window.
            Service.GetCommonService().Url = "http://127.0.0.1:1";
            new FormRobot().On("MessageBoxForm", delegate (Form form)
            {
                // 先让启动画面的线程自己结束：Mono 下 Application.Exit 关闭活着的画面线程的窗口会卡住
                foreach (Form loading in Application.OpenForms.OfType<FormLoading>().ToArray())
                {
                    loading.BeginInvoke(new Action<Form>(delegate (Form f) { f.DialogResult = DialogResult.Cancel; }), loading);
                }
                // The pause gives the splash thread time to end before the box closes.
                Thread.Sleep(1000);
                form.Close();
            }).Run(StartLogon);
        }
    }
}
