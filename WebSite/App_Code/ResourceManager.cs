/*
 * Looks up a text by key in the language XML file under ~/xml chosen for the current request.
 */
using System.Web;
using OBNERIO.Common;

namespace OBNERIO.International
{
    /// <summary>
    /// 多语言资源：按当前语言（CN、US）读取 ~/xml/CN.xml 或 ~/xml/US.xml 中的文字
    /// </summary>
    public static class ResourceManager
    {
        public static string GetString(string key)
        {
            return XmlClass.GetConfigValue(key, HttpContext.Current.Server.MapPath("~/xml/" + UserLanguage.GetIntField(string.Empty) + ".xml"));
        }
    }
}
