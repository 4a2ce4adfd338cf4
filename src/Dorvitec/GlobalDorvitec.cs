/*
 * Holds the user code and name parsed from the login reply.
 */
namespace Dorvitec.Comm
{
    /// <summary>
    /// 登录信息：服务返回的用户编号和姓名
    /// </summary>
    public class GlobalDorvitec
    {
        public string UserCode;
        public string UserName;
    }
}
