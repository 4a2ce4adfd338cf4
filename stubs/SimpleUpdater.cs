// 替身：FSLib.App.SimpleUpdater 更新库（这里没有这个包）中 Program.Main 调用的成员。
// 更新文件只有一个版本元素；有新版本时真正的库启动更新程序，替身提示后退出。
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace FSLib.App.SimpleUpdater
{
    public class Updater
    {
        private static Updater instance = new Updater();
        private string updateUrl;

        public static Updater Instance
        {
            get { return instance; }
        }

        public event EventHandler Error;
        public event EventHandler NoUpdatesFound;

        public static void CheckUpdateSimple(string url, string fileName)
        {
            instance.updateUrl = string.Format(url, fileName);
        }

        public void EnsureNoUpdate()
        {
            Version version = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(updateUrl);
                version = new Version(doc.DocumentElement.InnerText.Trim());
            }
            catch (Exception)
            {
            }
            if (version > Assembly.GetEntryAssembly().GetName().Version)
            {
                MessageBox.Show("发现新版本 " + version + "，请更新后再启动。", "自动更新", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }
            EventHandler handler = version == null ? Error : NoUpdatesFound;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
