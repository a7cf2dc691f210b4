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

        /// <summary>
        /// path names both the assembly to load and the namespace prefix of every accessor, so the
        /// DAL assembly's name must equal its root namespace. Changing the configured value
        /// switches all accessors at once.
        /// </summary>
        public static IMessage CreateMessage()
        {
            // The concrete class must be named exactly MessageObj under that namespace;
            // CreateInstance needs a public parameterless constructor and returns null if the type
            // is not found.
            string ClassNamespace = path + ".MessageObj";
            // Assembly.Load throws if no assembly with that name can be found; a missing class
            // gives null here rather than an exception.
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // A null result passes the cast and surfaces later as a NullReferenceException; a
            // class that exists but does not implement IMessage throws InvalidCastException here.
            return (IMessage)objType;
        }

        /// <summary>
        /// Same lookup as CreateMessage, expecting a class named AdminsObj; every call loads and
        /// instantiates afresh, so callers get a new instance each time.
        /// </summary>
        public static IAdmins CreateAdmins()
        {
            string ClassNamespace = path + ".AdminsObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IAdmins)objType;
        }

        /// <summary>
        /// Expects AboutsObj in the configured assembly; returns null when that class is absent.
        /// </summary>
        public static IAbouts CreateAbouts()
        {
            string ClassNamespace = path + ".AboutsObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IAbouts)objType;
        }

        /// <summary>
        /// Expects OrdersObj in the configured assembly; returns null when that class is absent.
        /// </summary>
        public static IOrders CreateOrders()
        {
            string ClassNamespace = path + ".OrdersObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IOrders)objType;
        }

        /// <summary>
        /// Expects FlashObj in the configured assembly; returns null when that class is absent.
        /// </summary>
        public static IFlash CreateFlash()
        {
            string ClassNamespace = path + ".FlashObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IFlash)objType;
        }

        /// <summary>
        /// Expects TypesObj in the configured assembly; returns null when that class is absent.
        /// </summary>
        public static ITypes CreateTypes()
        {
            string ClassNamespace = path + ".TypesObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ITypes)objType;
        }

        public static IProducts CreateProducts()
        {
            string ClassNamespace = path + ".ProductsObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IProducts)objType;
        }

        public static ILinks CreateLinks()
        {
            string ClassNamespace = path + ".LinksObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ILinks)objType;
        }

        public static IMemGroup CreateMemGroup()
        {
            string ClassNamespace = path + ".MemGroupObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IMemGroup)objType;
        }

        public static IMembers CreateMembers()
        {
            string ClassNamespace = path + ".MembersObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IMembers)objType;
        }

        public static IClassify CreateClassify()
        {
            string ClassNamespace = path + ".ClassifyObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IClassify)objType;
        }

        public static ISiteInfos CreateSiteInfos()
        {
            string ClassNamespace = path + ".SiteInfosObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ISiteInfos)objType;
        }

        public static INews CreateNews()
        {
            string ClassNamespace = path + ".NewsObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (INews)objType;
        }

        public static IJobs CreateJobs()
        {
            string ClassNamespace = path + ".JobsObj";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IJobs)objType;
        }
    }
}
