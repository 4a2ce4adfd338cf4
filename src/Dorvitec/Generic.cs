/*
 * Static helpers that resolve file names against the application base directory. One appends
 * timestamped lines to Log.txt and one reads a node's text under an XML file's root, which
 * LocalBusiness uses for LocalOptions.xml.
 */
using System;
using System.IO;
using System.Xml;

namespace Dorvitec.Generic
{
    public static class GenericCommon
    {
        /// <summary>
        /// 在程序目录的 Log.txt 中追加一行带时间的日志
        /// </summary>
        public static void WriteTextLog(string sText)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sText + Environment.NewLine);
        }

        /// <summary>
        /// 读取程序目录中 XML 文件根下的节点，没有时返回 ""
        /// </summary>
        public static string ReadXmlValue(string sFileName, string sPath)
        {
            XmlDocument doc = new XmlDocument();
            // A missing or malformed file throws here; only a missing node gives "".
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFileName));
            // sPath is an XPath relative to the root element, for example "ApplicationStar/Error".
            XmlNode node = doc.DocumentElement.SelectSingleNode(sPath);
            return node == null ? "" : node.InnerText;
        }
    }

    public static class GenericObject
    {
        // null 时返回 ""
        public static string ConvertToString(object obj)
        {
            return Convert.ToString(obj);
        }
    }

    public class LocalBusiness
    {
        /// <summary>
        /// 读取本机选项（LocalOptions.xml），没有该选项时返回 ""
        /// </summary>
        public string GetOptions(string sName)
        {
            return GenericCommon.ReadXmlValue("LocalOptions.xml", sName);
        }
    }
}
