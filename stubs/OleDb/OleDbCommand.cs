// Stand-in for the Jet OLE DB provider: runs the DAL's Access SQL on SQLite. It binds parameters
// by position as Jet does (each distinct @name, in order of first appearance, takes the next
// parameter), translates '%'+@X+'%' and SELECT TOP n, converts values to the column types Jet
// would take, and returns integer scalars as Int32.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
        private OleDbConnection connection;

        public OleDbCommand() { }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Translate())
                return cmd.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand cmd = Translate())
            {
                object val = cmd.ExecuteScalar();
                if (val is long && (long)val >= int.MinValue && (long)val <= int.MaxValue)
                    return (int)(long)val;
                return val;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Translate().ExecuteReader(behavior);
        }

        /// <summary>
        /// Builds the SQLite command: Access SQL rewritten, positional parameters bound.
        /// </summary>
        private SqliteCommand Translate()
        {
            string sql = CommandText;
            // Access concatenates with +, SQLite with ||
            sql = Regex.Replace(sql, @"'%'\s*\+\s*(@\w+)\s*\+\s*'%'", "'%'||$1||'%'");
            sql = TranslateTop(sql);

            SqliteCommand cmd = connection.Inner.CreateCommand();
            List<string> names = new List<string>();
            sql = Regex.Replace(sql, @"@\w+", m =>
            {
                int index = names.IndexOf(m.Value);
                if (index == -1)
                {
                    if (names.Count >= parameters.Count)
                        throw new InvalidOperationException("No value given for one or more required parameters.");
                    names.Add(m.Value);
                    index = names.Count - 1;
                }
                return "@p" + index;
            });
            for (int i = 0; i < names.Count; i++)
            {
                OleDbParameter p = (OleDbParameter)parameters[i];
                cmd.Parameters.Add(new SqliteParameter("@p" + i, ToSqlite(p, TypeOf(p, names[i]))));
            }
            cmd.CommandText = sql;
            return cmd;
        }

        /// <summary>
        /// The parameter's type, or for one given without a type, that of the column it is
        /// compared with or assigned to (Jet converts such values itself).
        /// </summary>
        private OleDbType TypeOf(OleDbParameter p, string name)
        {
            if (!p.TypeFromValue)
                return p.OleDbType;
            Match m = Regex.Match(CommandText, @"\[?(\w+)\]?\s*(?:=|<>|<=|>=|<|>|\blike\b)\s*(?:'%'\s*\+\s*)?" + name + @"\b", RegexOptions.IgnoreCase);
            string declared;
            if (!m.Success || !ColumnTypes().TryGetValue(m.Groups[1].Value, out declared))
                return p.OleDbType;
            if (declared.StartsWith("DATETIME", StringComparison.OrdinalIgnoreCase)) return OleDbType.Date;
            if (declared.StartsWith("YESNO", StringComparison.OrdinalIgnoreCase)) return OleDbType.Boolean;
            if (declared.StartsWith("INT", StringComparison.OrdinalIgnoreCase)) return OleDbType.Integer;
            return p.OleDbType;
        }

        /// <summary>
        /// Declared type of each column name in the database's tables.
        /// </summary>
        private Dictionary<string, string> ColumnTypes()
        {
            Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (SqliteCommand cmd = connection.Inner.CreateCommand())
            {
                cmd.CommandText = "SELECT p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'";
                using (SqliteDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        if (!types.ContainsKey(r.GetString(0))) types.Add(r.GetString(0), r.GetString(1));
            }
            return types;
        }

        /// <summary>
        /// SELECT TOP n ... becomes SELECT ... LIMIT n at the end of that select (or sub-select).
        /// </summary>
        private static string TranslateTop(string sql)
        {
            Regex top = new Regex(@"\bSELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            Match m;
            while ((m = top.Match(sql)).Success)
            {
                int depth = 0, end = m.Index + m.Length;
                for (; end < sql.Length; end++)
                {
                    if (sql[end] == '(') depth++;
                    else if (sql[end] == ')' && depth-- == 0) break;
                }
                sql = sql.Substring(0, m.Index) + "SELECT " + sql.Substring(m.Index + m.Length, end - m.Index - m.Length)
                    + " LIMIT " + m.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>
        /// The value Jet would store for the parameter's type, in SQLite's form: numbers, dates
        /// (ISO text) and Yes/No (1 or 0) are converted from the strings the models hold; empty or
        /// unset is NULL.
        /// </summary>
        private static object ToSqlite(OleDbParameter p, OleDbType type)
        {
            object v = p.Value;
            if (v == null || v == DBNull.Value)
                return DBNull.Value;
            string s = v is string ? ((string)v).Trim() : null;
            if (s != null && s.Length == 0 && (type == OleDbType.Integer || type == OleDbType.Date || type == OleDbType.Boolean))
                return DBNull.Value;
            switch (type)
            {
                case OleDbType.Integer:
                    return s == null ? Convert.ToInt32(v) : int.Parse(s, CultureInfo.CurrentCulture);
                case OleDbType.Date:
                    return (s == null ? Convert.ToDateTime(v) : DateTime.Parse(s, CultureInfo.CurrentCulture)).ToString("yyyy-MM-dd HH:mm:ss");
                case OleDbType.Boolean:
                    // "True"/"False" as the models hold them, or Jet's numbers (-1 or 1 is Yes, 0 is No)
                    bool b;
                    if (s == null) b = Convert.ToBoolean(v);
                    else if (!bool.TryParse(s, out b)) b = int.Parse(s, CultureInfo.InvariantCulture) != 0;
                    return b ? 1 : 0;
                default:
                    return v;
            }
        }
    }
}
