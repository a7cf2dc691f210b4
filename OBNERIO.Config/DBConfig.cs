/*
 * Reads one connection string and two app settings from the application configuration once, when
 * the class is first used.
 */
using System.Configuration;

namespace OBNERIO.Config
{
    public class DBConfig
    {
        #region Access2003
        /// <summary>
        /// A missing Access2003 entry makes the type's static initialization fail, while missing
        /// app settings below are simply null.
        /// </summary>
        public static readonly string DBConnectionString = ConfigurationManager.ConnectionStrings["Access2003"].ConnectionString;
        #endregion

        #region CommonConfig
        public static string WebDAL = ConfigurationManager.AppSettings["WebDAL"];
        public static string DomainUrl = ConfigurationManager.AppSettings["DomainUrl"];
        #endregion
 }
}
