/*
 * Reads and writes values in XML files of the web application. All methods except the two-argument
 * GetConfigValue locate files through HttpContext.Current.Server.MapPath, so they need a current
 * request. Messages are children of a sitemessage root in ~/xml/Message.xml. Picture-news entries
 * are child elements of a bcaster root, each with an id attribute plus item_url, link and
 * itemtitle attributes. Each call loads the file fresh, and the setters save it back at once.
 */
using System.Xml;
using System.Web;

namespace OBNERIO.Common
{
    public class XmlClass
    {
        /// <summary>
        /// 返回XML配置文件中相应的内容
        /// </summary>
        /// <param name="Target">要返回的对像</param>
        /// <returns>string</returns>
        public static string GetConfigValue(string Target)
        {
            string FilePath = HttpContext.Current.Server.MapPath("~/xml/Message.xml");
            return GetConfigValue(Target, FilePath);
        }

        /// <summary>
        /// 返回XML指定文件中相应的内容
        /// </summary>
        /// <param name="Target">要返回的对像</param>
        /// <param name="XmlPath">XML文件路径</param>
        /// <returns>string</returns>
        public static string GetConfigValue(string Target, string XmlPath)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver null, Load does not fetch external DTDs or entities that the file
            // references.
            doc.XmlResolver = null;
            doc.Load(XmlPath);
            // If no child of sitemessage is named Target, SelectSingleNode returns null and
            // reading InnerText throws NullReferenceException.
            XmlNode root = doc.SelectSingleNode("/sitemessage/" + Target);
            return root.InnerText;
        }

        public static void SetConfigValue(string strTarget, string strValue)
        {
            string FilePath = HttpContext.Current.Server.MapPath("~/xml/Message.xml");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FilePath);
            XmlElement root = doc.DocumentElement;
            // GetElementsByTagName searches all descendants, so the first element with that name
            // anywhere gets changed; if none is found, nodes[0] is null and the next line throws.
            XmlNodeList nodes = root.GetElementsByTagName(strTarget);
            nodes[0].InnerText = strValue;
            doc.Save(FilePath);
        }


        public static void EditPicNewsXML(string aid, string picpath, string htmlpath, string title, string filePath)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(HttpContext.Current.Server.MapPath(filePath));
            XmlNodeList nodelist = xmldoc.SelectSingleNode("bcaster").ChildNodes;

            foreach (XmlNode xmlnode in nodelist)
            {
                // The cast throws InvalidCastException if bcaster has a child that is not an
                // element, such as a comment.
                XmlElement xe = (XmlElement)xmlnode;
                if (xe.GetAttribute("id") == aid)
                {
                    xe.SetAttribute("item_url", picpath);
                    xe.SetAttribute("link", htmlpath);
                    xe.SetAttribute("itemtitle", title);
                    break;
                }
            }
            // The file is saved even when no id matched.
            xmldoc.Save(HttpContext.Current.Server.MapPath(filePath));
        }

        /// <summary>
        /// 返回XML指定文件中相应的内容
        /// </summary>
        /// <param name="filePath">XML文件路径</param>
        /// <returns>string</returns>
        public static string GetPicNewsXML( string filePath)
        {

            string tempsplitChar = "";
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(HttpContext.Current.Server.MapPath(filePath));
            XmlNodeList nodelist = xmldoc.SelectSingleNode("bcaster").ChildNodes;

            foreach (XmlNode xmlnode in nodelist)
            {
                XmlElement xe = (XmlElement)xmlnode;
                // Each element becomes id|item_url|link|itemtitle followed by $, so two entries
                // give "1|a.jpg|a.html|A$2|b.jpg|b.html|B$"; a missing attribute leaves its field
                // empty.
                tempsplitChar = tempsplitChar + xe.GetAttribute("id") + "|" + xe.GetAttribute("item_url") + "|" + xe.GetAttribute("link") + "|" + xe.GetAttribute("itemtitle")+"$";
            }
            return tempsplitChar;
        }
    }
}
