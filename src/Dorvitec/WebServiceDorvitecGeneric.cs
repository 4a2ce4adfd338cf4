/*
 * An HTTP client for the POS service. Each call fetches Url plus a method path with WebClient as
 * UTF-8 text, and Login splits the tab-separated reply into user code and name.
 */
using System;
using System.Net;
using System.Text;
using Dorvitec.Comm;
using Torvoza.Eip;

namespace Dorvitec.CommBusiness
{
    /// <summary>
    /// POS 服务客户端，地址取自 BusinessControlComm.SetWebServiceUrl
    /// </summary>
    public class WebServiceDorvitecGeneric
    {
        /// <summary>
        /// Copied from BusinessControlComm.WebServiceUrl when the instance is created, so later
        /// changes to that field do not reach this instance.
        /// </summary>
        public string Url = BusinessControlComm.WebServiceUrl;

        // 取服务器时间，用于检查服务是否可以连接
        public string GetServerTime()
        {
            return Call("GetServerTime");
        }

        // 登录；用户编号或密码错误时返回 null
        public GlobalDorvitec Login(string sUserCode, string sPassword)
        {
            string[] user = Call("Login?userCode=" + Uri.EscapeDataString(sUserCode) + "&password=" + Uri.EscapeDataString(sPassword)).Split('\t');
            // A reply without a tab, an empty one for example, gives fewer than two parts and so
            // null; extra fields are ignored.
            if (user.Length < 2)
            {
                return null;
            }
            GlobalDorvitec globalDorvitec = new GlobalDorvitec();
            globalDorvitec.UserCode = user[0];
            globalDorvitec.UserName = user[1];
            return globalDorvitec;
        }

        private string Call(string sMethod)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(Url.TrimEnd('/') + "/" + sMethod);
            }
        }
    }
}
