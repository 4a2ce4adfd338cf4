/*
 * Lazily creates one shared instance of each service client, so the login form and the tests use
 * the same object and the same Url.
 */
using Dorvitec.Business;
using Dorvitec.CommBusiness;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// 共用的服务客户端，第一次使用时创建
    /// </summary>
    public static class Service
    {
        private static WebServiceDorvitecGeneric commonService;
        private static WebServiceDorvitecModule fgsService;

        public static WebServiceDorvitecGeneric GetCommonService()
        {
            // The first call fixes the client's Url from BusinessControlComm.WebServiceUrl as it
            // stands at that moment.
            return commonService ?? (commonService = new WebServiceDorvitecGeneric());
        }

        public static WebServiceDorvitecModule GetFgsService()
        {
            return fgsService ?? (fgsService = new WebServiceDorvitecModule());
        }
    }
}
