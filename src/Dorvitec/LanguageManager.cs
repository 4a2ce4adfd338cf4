using Dorvitec.Generic;

namespace Dorvitec.Config
{
    /// <summary>
    /// 多语言文字
    /// </summary>
    public static class LanguageManager
    {
        /// <summary>
        /// 从 Language.xml 读取文字，没有时返回 ""
        /// </summary>
        public static string GetLanguage(string sSection, string sKey)
        {
            return GenericCommon.ReadXmlValue("Language.xml", sSection + "/" + sKey);
        }
    }
}
