/*
 * Static helpers shared by pages for reading query strings, checking and shortening text, hashing,
 * deleting uploaded files, formatting dates and building codes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Web;

namespace OBNERIO.Common
{
    /// <summary>
    /// 公共方法类
    /// </summary>
    public static class PublicClass
    {
        /// <summary>
        /// 取地址栏参数，不存在时返回空字符串
        /// </summary>
        public static string GetQueryString(string name)
        {
            string val = HttpContext.Current.Request.QueryString[name];
            // A missing key and a key holding only spaces both give an empty string, so callers
            // need no null check.
            return val == null ? string.Empty : val.Trim();
        }

        /// <summary>
        /// 是否为非负整数
        /// </summary>
        public static bool IsNumber(string str)
        {
            // Accepts one or more digits with no sign or point: 42 passes, -1 and 4.2 do not; \d
            // also accepts non-ASCII Unicode digits.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^\d+$");
        }

        /// <summary>
        /// 截取标题，超出长度以...结尾
        /// </summary>
        public static string cutTitle(string str, int len)
        {
            if (string.IsNullOrEmpty(str) || str.Length <= len)
                return str;
            // cutTitle("abcdef", 4) gives abcd..., so a cut result is len plus three characters;
            // null stays null.
            return str.Substring(0, len) + "...";
        }

        /// <summary>
        /// 去除HTML标记
        /// </summary>
        public static string RemoveHtml(string str)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            str = Regex.Replace(str, @"<[^>]*>", string.Empty);
            // Only &nbsp; is turned into a space; other entities stay as written.
            return str.Replace("&nbsp;", " ").Trim();
        }

        /// <summary>
        /// MD5加密（16位）
        /// </summary>
        public static string Encrypt16(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                // The 32 upper-case hex digits of the hash are cut to characters 8 through 23, the
                // middle 16.
                return BitConverter.ToString(hash).Replace("-", string.Empty).Substring(8, 16);
            }
        }

        /// <summary>
        /// 删除网站根目录下的文件（如 uploadfiles/xxx.jpg）
        /// </summary>
        public static void DelFile(string fileUrl)
        {
            if (string.IsNullOrEmpty(fileUrl))
                return;
            // Leading slashes are trimmed, so /uploadfiles/a.jpg and uploadfiles/a.jpg map to the
            // same file; a missing file is skipped silently.
            string path = HttpContext.Current.Server.MapPath("~/" + fileUrl.TrimStart('/'));
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// 重复字符串
        /// </summary>
        public static string StringOfChar(int count, string str)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append(str);
            return sb.ToString();
        }

        /// <summary>
        /// 格式化时间：0 为 yyyy-MM-dd，其他为 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string GetTimeFormat(string dateText, int type)
        {
            DateTime date;
            if (!DateTime.TryParse(dateText, out date))
                return dateText;
            return type == 0 ? date.ToString("yyyy-MM-dd") : date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 生成随机编码（时间加随机数）
        /// </summary>
        public static string GetRamCode()
        {
            // Gives 14 time digits followed by four random digits from 1000 to 9999, 18 characters
            // in all.
            return DateTime.Now.ToString("yyyyMMddHHmmss") + new Random().Next(1000, 10000).ToString();
        }
    }
}
