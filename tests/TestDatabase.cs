using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>
    /// The assembled site (make site) and a fresh copy of its database for the in-process tests:
    /// |DataDirectory| in app.config's connection string points at the copy.
    /// </summary>
    public static class TestDatabase
    {
        public static readonly string SiteDir = FindSite();

        static TestDatabase()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(SiteDir, "App_Data", "backend.db"), Path.Combine(dir, "backend.db"), true);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }

        /// <summary>Call before the first database access.</summary>
        public static void Use() { }

        private static string FindSite()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string site = Path.Combine(d.FullName, "site");
                if (File.Exists(Path.Combine(site, "App_Data", "backend.db")))
                    return site;
            }
            throw new InvalidOperationException("Run 'make site' first: site/App_Data/backend.db was not found.");
        }
    }
}
