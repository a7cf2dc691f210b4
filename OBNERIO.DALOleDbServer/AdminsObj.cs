/*
 * Runs SQL for admin accounts against an OleDb database. Callers pass the statement text, and this
 * code binds the parameters and applies an optional filter. Add and Update take values from an
 * AdminsModel for each @Name that appears in the SQL. Del, GetInfo, GetList and GetCount read the
 * filter in DBFilters.IFilter, append its conditions and ORDER BY, take its parameters and then
 * set it to null, so a filter applies to one call. The nested FileterSql builds that filter from
 * the model's non-empty fields. Its GetFilter must run before GetParamenters, because
 * GetParamenters sets the model to null.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using OBNERIO.Common;
using OBNERIO.DALFactory;
using OBNERIO.DALHelper;
using OBNERIO.Model;

namespace OBNERIO.DALOleDbServer
{
    public class AdminsObj : DbBase, IAdmins
    {
        /// <summary>
        /// Add does not read DBFilters.IFilter and does not clear it. A filter assigned before Add
        /// stays in place for the next filtered call.
        /// </summary>
        public int Add(AdminsModel model, string sql)
        {
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        public int Del(string sql)
        {
            // GetFilter is called before GetParamenters here and in every method below.
            // GetParamenters sets the filter's model to null, so a GetFilter call made after it
            // would throw a NullReferenceException.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // Clearing the filter makes it single-use, so the next call runs unfiltered unless a
            // new filter is assigned. With no filter, paras stays null and sql runs unchanged.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paras);
        }

        public int Update(AdminsModel model, string sql)
        {
            String newsql = String.Empty;
            // newsql gets the filter's conditions, but GetModelParameters below still scans the
            // original sql. This keeps @names that only the filter added from being bound a second
            // time from the model.
            newsql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // Model parameters come first and filter parameters follow, so SET values precede
            // WHERE values. OleDb binds parameters by position, so this order has to match the
            // order of placeholders in newsql. With no filter, an empty array is appended.
            OleDbParameter[] oleDbParameters = OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, newsql, oleDbParameters);
        }

        public AdminsModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, paras);
            AdminsModel model = null;
            // Every row is read and each one replaces model, so with several matches the last row
            // is returned. With no rows the method returns null.
            while (dr.Read())
            {
                model = new AdminsModel();
                FillModel.FillModels(model, dr);
            }
            dr.Close();
            DBFilters.IFilter = null;
            return model;
        }

        public DataTable GetList(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteTable(CommandType.Text, sql, paras);
        }

        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            // RecordCount is overwritten by the count query. PageCount starts at 1 and is passed
            // by ref to ExecutePage.
            PageCount = 1;
            RecordCount = 0;
            // The filter is built from an empty string, so no WHERE 1=1 is added. The result is
            // only the " AND ..." conditions plus any ORDER BY, ready to be placed by the
            // template.
            string filter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // sql is a format template where {0} is PageSize, {1} is the number of rows to skip,
            // and {2} and {3} both receive the filter text. For PageIndex 3 and PageSize 10, {1}
            // is 10 * (3 - 1) = 20.
            sql = String.Format(sql, PageSize, (PageSize * (PageIndex - 1)), filter, filter);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // One parameter array, taken after both GetFilter calls, is passed to both the count
            // query and the page query.
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // The scalar is unboxed directly to int, so the count query must return an Int32.
            RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcount, paras);
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, paras);
        }

        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return (int)DbHelper.ExecuteScalar(CommandType.Text, sql, paras);
        }

        public OleDbParameter[] GetModelParameters(AdminsModel model, string sql)
        {
            System.Collections.ArrayList paras = new System.Collections.ArrayList();
            if (sql.IndexOf("@AddTime") != -1) paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
            if (sql.IndexOf("@AdminName") != -1) paras.Add(OleDbHelper.AddParam("@AdminName", model.AdminName, OleDbType.VarChar, 50));
            if (sql.IndexOf("@AdminPurview") != -1) paras.Add(OleDbHelper.AddParam("@AdminPurview", model.AdminPurview, OleDbType.VarChar, 50));
            if (sql.IndexOf("@AdminPwd") != -1) paras.Add(OleDbHelper.AddParam("@AdminPwd", model.AdminPwd, OleDbType.VarChar, 100));
            if (sql.IndexOf("@Explain") != -1) paras.Add(OleDbHelper.AddParam("@Explain", model.Explain, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Id") != -1) paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
            if (sql.IndexOf("@LastLoginIP") != -1) paras.Add(OleDbHelper.AddParam("@LastLoginIP", model.LastLoginIP, OleDbType.VarChar, 50));
            if (sql.IndexOf("@LastLoginTime") != -1) paras.Add(OleDbHelper.AddParam("@LastLoginTime", model.LastLoginTime, OleDbType.Date, 0));
            if (sql.IndexOf("@UserName") != -1) paras.Add(OleDbHelper.AddParam("@UserName", model.UserName, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Working") != -1) paras.Add(OleDbHelper.AddParam("@Working", model.Working, OleDbType.Boolean, 2));
            // Copies the ArrayList into a typed OleDbParameter[]. The as cast succeeds because the
            // array was created with that element type.
            Array paramArray = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
            paras.CopyTo(paramArray, 0);
            return paramArray as OleDbParameter[];
        }

        /// <summary>
        /// Filter whose conditions come from the non-empty string fields of model. Each condition
        /// is an equality test on the column of the same name.
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            /// <summary>
            /// Starts as a new AdminsModel so callers can set model fields directly. It becomes
            /// null after GetParamenters.
            /// </summary>
            private AdminsModel _model = new AdminsModel();
            /// <summary>
            /// Any non-empty value turns on the Working condition. The value compared is
            /// model.Working, not this string.
            /// </summary>
            private string _WorkingFlag;
            private string mOrderByField;
            private string mOrderBySort;

            public AdminsModel model
            {
                get { return _model; }
                set { _model = value; }
            }

            public string WorkingFlag
            {
                get { return _WorkingFlag; }
                set { _WorkingFlag = value; }
            }
            public string OrderByField
            {
                get { return mOrderByField; }
                set { mOrderByField = value; }
            }
            public string OrderBySort
            {
                get { return mOrderBySort; }
                set { mOrderBySort = value; }
            }

            /// <summary>
            /// The field list may contain only word characters, whitespace, commas, dots and square
            /// brackets. sort must be empty, or asc or desc in any case with optional spaces. For
            /// example, "AdminName, Id" with "DESC" passes, while a field containing a quote or
            /// semicolon fails and the ORDER BY is silently dropped.
            /// </summary>
            private static bool IsSafeOrder(string field, string sort)
            {
                return Regex.IsMatch(field, @"^[\w\s,\.\[\]]+$")
                    && (string.IsNullOrEmpty(sort) || Regex.IsMatch(sort, @"^\s*(asc|desc)?\s*$", RegexOptions.IgnoreCase));
            }

            public override string GetFilter(string sql)
            {
                System.Text.StringBuilder appendsql = new System.Text.StringBuilder();
                appendsql.Append(sql);
                // " WHERE 1=1 " is added when no " where " is found after the first character, so
                // every condition can begin with AND. An IndexOf result of 0 also counts as
                // absent, and a " where " inside a subquery counts as present. An empty sql gets
                // no WHERE, which the paging GetList relies on.
                if (!string.IsNullOrEmpty(sql) && sql.ToLower().IndexOf(" where ") < 1)
                    appendsql.Append(" WHERE 1=1 ");
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    // For example, AddTime set adds " AND AddTime = @AddTime". GetParamenters must
                    // add the matching parameter in the same position.
                    appendsql.Append(String.Format(" AND {0} = @{0}", "AddTime"));
                }
                if (!string.IsNullOrEmpty(model.AdminName))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "AdminName"));
                }
                if (!string.IsNullOrEmpty(model.AdminPurview))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "AdminPurview"));
                }
                if (!string.IsNullOrEmpty(model.AdminPwd))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "AdminPwd"));
                }
                if (!string.IsNullOrEmpty(model.Explain))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "Explain"));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(model.LastLoginIP))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "LastLoginIP"));
                }
                if (!string.IsNullOrEmpty(model.LastLoginTime))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "LastLoginTime"));
                }
                if (!string.IsNullOrEmpty(model.UserName))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "UserName"));
                }
                if (!string.IsNullOrEmpty(WorkingFlag))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "Working"));
                }
                // ORDER BY is appended last, after all conditions, which is what lets the count
                // queries strip it with a trailing-text regex.
                if (!string.IsNullOrEmpty(OrderByField) && IsSafeOrder(OrderByField, OrderBySort))
                {
                    appendsql.Append(" ORDER BY " + OrderByField + " " + OrderBySort);
                }
                return appendsql.ToString();
            }
            /// <summary>
            /// Mirrors GetFilter check by check, so parameter names and order match the
            /// placeholders that GetFilter added.
            /// </summary>
            public override OleDbParameter[] GetParamenters()
            {
                System.Collections.ArrayList paras = new System.Collections.ArrayList();
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(model.AdminName))
                {
                    paras.Add(OleDbHelper.AddParam("@AdminName", model.AdminName, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.AdminPurview))
                {
                    paras.Add(OleDbHelper.AddParam("@AdminPurview", model.AdminPurview, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.AdminPwd))
                {
                    paras.Add(OleDbHelper.AddParam("@AdminPwd", model.AdminPwd, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(model.Explain))
                {
                    paras.Add(OleDbHelper.AddParam("@Explain", model.Explain, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.LastLoginIP))
                {
                    paras.Add(OleDbHelper.AddParam("@LastLoginIP", model.LastLoginIP, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.LastLoginTime))
                {
                    paras.Add(OleDbHelper.AddParam("@LastLoginTime", model.LastLoginTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(model.UserName))
                {
                    paras.Add(OleDbHelper.AddParam("@UserName", model.UserName, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(WorkingFlag))
                {
                    paras.Add(OleDbHelper.AddParam("@Working", model.Working, OleDbType.Boolean, 2));
                }
                // After this the filter has no model. Calling GetFilter or GetParamenters again
                // throws a NullReferenceException unless model is assigned again.
                model = null;
                Array paramArray = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
                paras.CopyTo(paramArray, 0);
                return paramArray as OleDbParameter[];
            }
        }
    }
}
