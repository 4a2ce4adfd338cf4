/*
 * A client that holds only a service address, copied when it is created.
 */
using Torvoza.Eip;

namespace Dorvitec.Business
{
    /// <summary>
    /// 模块服务客户端
    /// </summary>
    public class WebServiceDorvitecModule
    {
        public string Url = BusinessControlComm.WebServiceUrl;
    }
}
