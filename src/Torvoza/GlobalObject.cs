namespace Torvoza.Common
{
    /// <summary>
    /// 版本类型
    /// </summary>
    public enum VersionMode
    {
        POS
    }

    public static class GlobalObject
    {
        /// <summary>
        /// 当前版本类型，启动时设置
        /// </summary>
        public static VersionMode VersionMode;
    }
}
