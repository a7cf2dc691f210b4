// Stand-in for the Jet OLE DB provider: Mono's System.Data.OleDb throws NotImplementedException
// and no Jet engine exists here, so this connection opens the SQLite file named by the
// connection string's Data Source (|DataDirectory| is resolved as ADO.NET does).
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();
        private string connectionString = string.Empty;

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; }
        }

        public override void Open()
        {
            Match m = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new InvalidOperationException("The connection string has no Data Source.");
            string file = m.Groups[1].Value.Trim();
            if (file.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
            {
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                file = System.IO.Path.Combine(dir, file.Substring("|DataDirectory|".Length).TrimStart('\\', '/'));
            }
            file = file.Replace('\\', '/');
            if (!System.IO.File.Exists(file))
                throw new System.IO.FileNotFoundException("Could not find file '" + file + "'.", file);
            Inner.ConnectionString = "Data Source=" + file + ";Version=3";
            Inner.Open();
        }

        public override void Close() { Inner.Close(); }
        public override ConnectionState State { get { return Inner.State; } }
        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        /// <summary>
        /// Always throws in this stub, whereas the real class hands the new database to the
        /// provider.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new OleDbCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
