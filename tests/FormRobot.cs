/*
 * A test driver for WinForms dialogs. Run executes the body on one thread while a second thread
 * polls Application.OpenForms every 300 ms. The poller gives the newest visible form that matches
 * the next queued type name to that step's action and closes any other new form as a stray. When
 * the body ends, Run stops the poller and asserts that there was no exception, no stray and no
 * unused step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorvitec.Common;
using Xunit;

namespace Dorvitec.Tests
{
    /// <summary>
    /// 测试用：在新线程上运行测试内容，同时依次等待指定类型的窗口并操作它；
    /// 其他弹出的窗口都关闭并记为多余，所以没有对话框会一直等人关闭。
    /// </summary>
    public class FormRobot
    {
        /// <summary>
        /// Steps are matched by runtime type name and strictly in queue order; one name may appear
        /// many times.
        /// </summary>
        private readonly Queue<Tuple<string, Action<Form>>> steps = new Queue<Tuple<string, Action<Form>>>();
        private readonly List<string> strays = new List<string>();
        /// <summary>
        /// Volatile so that the poller thread sees the flag that Run sets.
        /// </summary>
        private volatile bool stop;

        public FormRobot On(string sFormType, Action<Form> act)
        {
            steps.Enqueue(Tuple.Create(sFormType, act));
            return this;
        }

        public void Run(ThreadStart body)
        {
            Thread robot = new Thread(Drive);
            robot.Start();
            Exception error = null;
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    body();
                }
                catch (Exception ee)
                {
                    error = ee;
                }
            });
            thread.Start();
            // The body returns only after its modal windows close, which the queued actions make
            // happen.
            thread.Join();
            stop = true;
            robot.Join();
            Assert.Null(error);
            Assert.Empty(strays);
            Assert.Empty(steps);
        }

        private void Drive()
        {
            HashSet<Form> handled = new HashSet<Form>();
            while (!stop)
            {
                Thread.Sleep(300);
                Form form;
                // Picks the most recently opened visible form, never the splash. Enumerating
                // OpenForms while another thread changes it can throw, and that poll is then
                // skipped.
                try
                {
                    // 已处理的消息框正在关闭，跳过
                    form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.IsHandleCreated && !(f is FormLoading) && !(handled.Contains(f) && f.GetType().Name == "MessageBoxForm"));
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                if (form == null)
                {
                    continue;
                }
                if (steps.Count > 0 && form.GetType().Name == steps.Peek().Item1)
                {
                    // BeginInvoke runs the action on the form's own thread without blocking the
                    // poller.
                    form.BeginInvoke(steps.Dequeue().Item2, form);
                }
                else if (!handled.Contains(form))
                {
                    strays.Add(form.Text);
                    form.BeginInvoke(new Action<Form>(Close), form);
                }
                // Recording the form keeps a stray that is still closing from being counted twice.
                handled.Add(form);
            }
        }

        public static void Close(Form form)
        {
            form.Close();
        }

        public static Action<Form> Login(string sUserCode, string sPassword)
        {
            return delegate (Form form)
            {
                form.Controls["txtUserCode"].Text = sUserCode;
                form.Controls["txtPassword"].Text = sPassword;
                ((Button)form.Controls["btnOK"]).PerformClick();
            };
        }
    }
}
