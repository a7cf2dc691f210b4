/*
 * Builds data-access objects by reflection, choosing the implementing assembly from one configured
 * name. That name is read once, when the class is first used, and serves both as the assembly to
 * load and as the namespace prefix of each class created, so the assembly's name must match its
 * classes' namespace. Each Create method appends its own class name, loads the assembly and
 * returns a new instance cast to its interface, with nothing cached. Callers see only the
 * interface, so changing the setting swaps the database layer without touching them.
 */
using System.Reflection;

namespace OBNERIO.DALFactory
{
    /// <summary>
    /// 抽象工厂模式数据层接口
    /// </summary>
    public sealed class DataAccess
    {
        //取得数据库连接字符串的类库配置字符串,如果没有特殊共用需求,只需配置本设置就可以轻松切库
        private static readonly string path = OBNERIO.Config.DBConfig.WebDAL;

        public static IMessage CreateMessage()
        {
            // With a configured value of "A.B", this yields "A.B.MessageObj" from assembly "A.B".
            // The lookup is case-sensitive, and the class needs a public parameterless
            // constructor.
            string className = path + ".MessageObj";
            // Assembly.Load throws if no assembly with that name can be found; a missing class
            // gives null here rather than an exception.
            // A null result passes the cast and surfaces later as a NullReferenceException; a
            // class that exists but does not implement IMessage throws InvalidCastException here.
            return (IMessage)Assembly.Load(path).CreateInstance(className);
        }

        /// <summary>
        /// Adding an entity means adding its interface, a class ending in Obj inside the configured
        /// assembly, and a method following this pattern.
        /// </summary>
        public static IAdmins CreateAdmins()
        {
            string className = path + ".AdminsObj";
            return (IAdmins)Assembly.Load(path).CreateInstance(className);
        }

        public static IAbouts CreateAbouts()
        {
            string className = path + ".AboutsObj";
            return (IAbouts)Assembly.Load(path).CreateInstance(className);
        }

        public static IOrders CreateOrders()
        {
            string className = path + ".OrdersObj";
            return (IOrders)Assembly.Load(path).CreateInstance(className);
        }

        public static IFlash CreateFlash()
        {
            string className = path + ".FlashObj";
            return (IFlash)Assembly.Load(path).CreateInstance(className);
        }

        public static ITypes CreateTypes()
        {
            string className = path + ".TypesObj";
            return (ITypes)Assembly.Load(path).CreateInstance(className);
        }

        public static IProducts CreateProducts()
        {
            string className = path + ".ProductsObj";
            return (IProducts)Assembly.Load(path).CreateInstance(className);
        }

        public static ILinks CreateLinks()
        {
            string className = path + ".LinksObj";
            return (ILinks)Assembly.Load(path).CreateInstance(className);
        }

        public static IMemGroup CreateMemGroup()
        {
            string className = path + ".MemGroupObj";
            return (IMemGroup)Assembly.Load(path).CreateInstance(className);
        }

        public static IMembers CreateMembers()
        {
            string className = path + ".MembersObj";
            return (IMembers)Assembly.Load(path).CreateInstance(className);
        }

        public static IClassify CreateClassify()
        {
            string className = path + ".ClassifyObj";
            return (IClassify)Assembly.Load(path).CreateInstance(className);
        }

        public static ISiteInfos CreateSiteInfos()
        {
            string className = path + ".SiteInfosObj";
            return (ISiteInfos)Assembly.Load(path).CreateInstance(className);
        }

        public static INews CreateNews()
        {
            string className = path + ".NewsObj";
            return (INews)Assembly.Load(path).CreateInstance(className);
        }

        public static IJobs CreateJobs()
        {
            // Each call returns a new instance, so state held by one returned object is not shared
            // with the next.
            string className = path + ".JobsObj";
            return (IJobs)Assembly.Load(path).CreateInstance(className);
        }
    }
}
