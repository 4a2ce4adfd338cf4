/*
 * Loads the service address from the WebServiceUrl app setting into a static field, which service
 * clients copy when they are created.
 */
using System.Windows.Forms;
using Dorvitec.Generic;
using Torvoza.Common;

namespace Torvoza.Eip
{
    public static class BusinessControlComm
    {
        public static string WebServiceUrl = "";

        /// <summary>
        /// 从配置 WebServiceUrl 读取服务地址；没有地址时提示并返回 false
        /// </summary>
        public static bool SetWebServiceUrl(VersionMode versionMode)
        {
            // A missing key gives null, which ConvertToString turns into "", so Trim does not
            // throw; a blank value counts as missing.
            string sUrl = GenericObject.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["WebServiceUrl"]).Trim();
            if (sUrl == "")
            {
                MessageBox.Show("没有设置服务地址（WebServiceUrl），程序无法启动！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            WebServiceUrl = sUrl;
            return true;
        }
    }
}
