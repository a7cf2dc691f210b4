/*
 * Runs member-table SQL over OLE DB: callers pass the SQL text, and the class binds model values
 * to whichever @-placeholders that text contains. Most methods also use a pending filter in
 * DBFilters.IFilter. That filter extends the SQL with WHERE conditions and a trailing ORDER BY and
 * supplies the matching parameters, and the method then resets IFilter to null so the filter
 * applies to one call only. The nested FileterSql is such a filter, building one AND condition per
 * non-empty model field. Its GetFilter must run before GetParamenters, because GetParamenters
 * clears its model. Add and GetModelParameters leave the filter untouched.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using OBNERIO.DALFactory;
using OBNERIO.DALHelper;
using OBNERIO.Common;
namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// MembersObj
    /// </summary>
    public class MembersObj : DbBase, IMembers
    {
        #region IMembers 成员

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBNERIO.Model.MembersModel model,string sql)
        {
            // Add neither reads nor clears DBFilters.IFilter, so a filter set before this call
            // stays pending for the next method that uses one; parameters come only from
            // placeholders found in sql.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        public int Del(string sql)
        {
            // The SQL is taken before the parameters because a FileterSql clears its model inside
            // GetParamenters; with no filter the statement runs as given with null parameters.
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] parameters = (DBFilters.IFilter == null) ? null : DBFilters.IFilter.GetParamenters();
            // Resetting here makes the filter one-shot, so the next call starts with no
            // conditions.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(OBNERIO.Model.MembersModel model, string sql)
        {
            string _sql = string.Empty;
            // Parameters for the SET part are built from the caller's sql, not _sql, so only
            // placeholders the caller wrote are bound from model, while the filter's placeholders
            // come from the filter itself.
            _sql = DBFilters.IFilter == null ? sql: DBFilters.IFilter.GetFilter(sql);
            // OleDb binds parameters by position, so the model's values go first and the filter's
            // WHERE values after, matching a statement whose own placeholders precede the appended
            // WHERE clause; an empty array stands in for a missing filter.
            OleDbParameter[] parameters = OleDbHelper.AppendParam(GetModelParameters(model, sql), (DBFilters.IFilter == null) ? new OleDbParameter[0] : DBFilters.IFilter.GetParamenters());
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, _sql, parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBNERIO.Model.MembersModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] parameters = (DBFilters.IFilter == null) ? null : DBFilters.IFilter.GetParamenters();
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, parameters);
            OBNERIO.Model.MembersModel model = null;
            // Each row read replaces model, so with several matches the last row wins, and with no
            // rows the method returns null.
            while (dr.Read())
            {
                model = new OBNERIO.Model.MembersModel();
                FillModel.FillModels(model, dr);
            }
            dr.Close();
            DBFilters.IFilter = null;
            return model;
        }

        /// <summary>
        /// 获取记录集
        /// </summary>
        public DataTable GetList(string sql)
        {
            // Same one-shot filter handling as Del, but the whole result comes back as a table.
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] parameters = (DBFilters.IFilter == null) ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            return DbHelper.ExecuteTable(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 获取分页纪录集
        /// </summary>
        public DataTable GetList(string sql,string sqlcount,int PageIndex,int PageSize,out int RecordCount,out int PageCount)
        {
            // PageCount starts at 1 and is handed to ExecutePage by ref to be updated; RecordCount
            // is overwritten by the count query.
            PageCount = 1; RecordCount = 0;
            // The filter is built from an empty string, so it always starts with " WHERE 1=1 ",
            // followed by the AND conditions and any ORDER BY; this text is spliced into the
            // caller's format string rather than appended.
            string _filter = (DBFilters.IFilter == null) ? string.Empty : DBFilters.IFilter.GetFilter(string.Empty);
            // sql is a format string: {0} receives the page size, {1} the number of rows to skip,
            // and {2} and {3} both receive the filter text; e.g. PageIndex 3 with PageSize 20
            // gives {0}=20 and {1}=40, and PageIndex 1 gives {1}=0.
            sql = string.Format(sql, PageSize, (PageSize * (PageIndex - 1)), _filter, _filter);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = (DBFilters.IFilter == null) ? sqlcount : Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty);
            // One parameter array, built once, serves both the count query and the page query.
            OleDbParameter[] parameters = (DBFilters.IFilter == null) ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            // The scalar result is cast straight to int, so the count statement must return a
            // single integer value.
            RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text,sqlcount,parameters);
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, parameters);
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter == null ? sql : Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty);
            // The stripped ORDER BY carried no placeholders, so the filter's parameters still line
            // up with the shortened statement.
            OleDbParameter[] parameters = (DBFilters.IFilter == null) ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            return (int)DbHelper.ExecuteScalar(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 获取模型参数信息
        /// </summary>
        public OleDbParameter[] GetModelParameters(OBNERIO.Model.MembersModel model, string sql)
        {
            // Each "@Name" is found by plain substring search and added in this fixed field order,
            // so with positional OleDb binding the statement must use its placeholders in the same
            // order. A null sql throws at the first IndexOf, and sql with no placeholders yields
            // an empty array. The model's Password is bound to @Pwd.
            System.Collections.ArrayList pList = new System.Collections.ArrayList();
            if (sql.IndexOf("@Address") != -1)
                pList.Add(OleDbHelper.AddParam("@Address", model.Address, OleDbType.VarChar, 100));
            if (sql.IndexOf("@AddTime") != -1)
                pList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
            if (sql.IndexOf("@Answer") != -1)
                pList.Add(OleDbHelper.AddParam("@Answer", model.Answer, OleDbType.VarChar, 100));
            if (sql.IndexOf("@Company") != -1)
                pList.Add(OleDbHelper.AddParam("@Company", model.Company, OleDbType.VarChar, 100));
            if (sql.IndexOf("@Email") != -1)
                pList.Add(OleDbHelper.AddParam("@Email", model.Email, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Fax") != -1)
                pList.Add(OleDbHelper.AddParam("@Fax", model.Fax, OleDbType.VarChar, 50));
            if (sql.IndexOf("@GroupID") != -1)
                pList.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar, 18));
            if (sql.IndexOf("@HomePage") != -1)
                pList.Add(OleDbHelper.AddParam("@HomePage", model.HomePage, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Id") != -1)
                pList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
            if (sql.IndexOf("@LastLoginIP") != -1)
                pList.Add(OleDbHelper.AddParam("@LastLoginIP", model.LastLoginIP, OleDbType.VarChar, 15));
            if (sql.IndexOf("@LastLoginTime") != -1)
                pList.Add(OleDbHelper.AddParam("@LastLoginTime", model.LastLoginTime, OleDbType.Date, 0));
            if (sql.IndexOf("@LoginTimes") != -1)
                pList.Add(OleDbHelper.AddParam("@LoginTimes", model.LoginTimes, OleDbType.Integer, 0));
            if (sql.IndexOf("@MemName") != -1)
                pList.Add(OleDbHelper.AddParam("@MemName", model.MemName, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Mobile") != -1)
                pList.Add(OleDbHelper.AddParam("@Mobile", model.Mobile, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Pwd") != -1)
                pList.Add(OleDbHelper.AddParam("@Pwd", model.Password, OleDbType.VarChar, 16));
            if (sql.IndexOf("@Question") != -1)
                pList.Add(OleDbHelper.AddParam("@Question", model.Question, OleDbType.VarChar, 100));
            if (sql.IndexOf("@RealName") != -1)
                pList.Add(OleDbHelper.AddParam("@RealName", model.RealName, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Sex") != -1)
                pList.Add(OleDbHelper.AddParam("@Sex", model.Sex, OleDbType.VarChar, 4));
            if (sql.IndexOf("@Telephone") != -1)
                pList.Add(OleDbHelper.AddParam("@Telephone", model.Telephone, OleDbType.VarChar, 50));
            if (sql.IndexOf("@Working") != -1)
                pList.Add(OleDbHelper.AddParam("@Working", model.Working, OleDbType.Boolean, 2));
            if (sql.IndexOf("@ZipCode") != -1)
                pList.Add(OleDbHelper.AddParam("@ZipCode", model.ZipCode, OleDbType.VarChar, 20));
            // Array.CreateInstance with OleDbParameter as the element type yields an
            // OleDbParameter[], so the as-cast returns that array rather than null.
            Array paramArray = Array.CreateInstance(typeof(OleDbParameter), pList.Count);
            pList.CopyTo(paramArray, 0);
            return paramArray as OleDbParameter[];
        }

        #endregion

        #region class FileterSql
        /// <summary>
        /// FileterSql
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            /// <summary>
            /// Starts as an empty model, so a new filter adds no conditions and GetFilter yields
            /// only the WHERE 1=1 base.
            /// </summary>
            private OBNERIO.Model.MembersModel _model = new OBNERIO.Model.MembersModel();
            /// <summary>
            /// 模型
            /// </summary>
            public OBNERIO.Model.MembersModel model
            {
                get { return _model; }
                set { _model = value; }
            }

            /// <summary>
            /// Working has its own switch because its condition is added whenever the flag is set,
            /// whatever Working holds, unlike the string fields that are skipped when empty.
            /// </summary>
            private bool _WorkingFlag = false;
            /// <summary>
            /// 启用Working条件标志
            /// </summary>
            public bool WorkingFlag
            {
                get { return _WorkingFlag; }
                set { _WorkingFlag = value; }
            }

            /// <summary>
            /// Used only when it passes the character check in GetFilter; otherwise no ORDER BY is
            /// added at all.
            /// </summary>
            private string mOrderByField;
            /// <summary>
            /// 排序字段
            /// </summary>
            public string OrderByField
            {
                get { return mOrderByField; }
                set { mOrderByField = value; }
            }

            /// <summary>
            /// Kept only if it is "ASC" or "DESC" in any case after trimming; anything else is
            /// dropped.
            /// </summary>
            private string mOrderBySort;
            /// <summary>
            /// 排序方式
            /// </summary>
            public string OrderBySort
            {
                get { return mOrderBySort; }
                set { mOrderBySort = value; }
            }
        
            /// <summary>
            /// GetFilter
            /// </summary>
            public override string GetFilter(string sql)
            {
                System.Text.StringBuilder _filter = new System.Text.StringBuilder();
                _filter.Append(sql);
                // IndexOf(" where ") < 1 is true when the word is absent (-1) or sits at position
                // 0, and in both cases "1=1" is added so the following " AND" clauses have
                // something to attach to; the match needs a space on each side, so a WHERE
                // followed by a line break is not seen.
                if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1)
                    _filter.Append(" WHERE 1=1 ");
                // Each non-empty field adds " AND Col = @Col"; e.g. Email and Sex set gives "
                // WHERE 1=1  AND Email = @Email AND Sex = @Sex".
                if (!string.IsNullOrEmpty(model.Address))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Address"));
                }
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "AddTime"));
                }
                if (!string.IsNullOrEmpty(model.Answer))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Answer"));
                }
                if (!string.IsNullOrEmpty(model.Company))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Company"));
                }
                if (!string.IsNullOrEmpty(model.Email))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Email"));
                }
                if (!string.IsNullOrEmpty(model.Fax))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Fax"));
                }
                if (!string.IsNullOrEmpty(model.GroupID))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "GroupID"));
                }
                if (!string.IsNullOrEmpty(model.HomePage))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "HomePage"));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(model.LastLoginIP))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "LastLoginIP"));
                }
                if (!string.IsNullOrEmpty(model.LastLoginTime))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "LastLoginTime"));
                }
                if (!string.IsNullOrEmpty(model.LoginTimes))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "LoginTimes"));
                }
                if (!string.IsNullOrEmpty(model.MemName))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "MemName"));
                }
                if (!string.IsNullOrEmpty(model.Mobile))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Mobile"));
                }
                // The model's Password is matched against column Pwd through placeholder @Pwd.
                if (!string.IsNullOrEmpty(model.Password))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Pwd"));
                }
                if (!string.IsNullOrEmpty(model.Question))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Question"));
                }
                if (!string.IsNullOrEmpty(model.RealName))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "RealName"));
                }
                if (!string.IsNullOrEmpty(model.Sex))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Sex"));
                }
                if (!string.IsNullOrEmpty(model.Telephone))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Telephone"));
                }
                if (WorkingFlag == true)
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "Working"));
                }
                if (!string.IsNullOrEmpty(model.ZipCode))
                {
                    _filter.Append(string.Format(" AND {0} = @{0}", "ZipCode"));
                }
                // The field list may hold only word characters, brackets, dots, commas and
                // whitespace, so "AddTime, [Id]" passes while text containing a quote or semicolon
                // is silently ignored.
                if (!string.IsNullOrEmpty(OrderByField) && Regex.IsMatch(OrderByField, @"^[\w\[\]\.,\s]+$"))
                {
                    // E.g. OrderByField "Id" with OrderBySort " desc " gives " ORDER BY Id desc";
                    // a null or "up" sort gives " ORDER BY Id " and the database's default
                    // direction.
                    string _sort = (OrderBySort ?? string.Empty).Trim();
                    if (!_sort.Equals("ASC", StringComparison.OrdinalIgnoreCase) && !_sort.Equals("DESC", StringComparison.OrdinalIgnoreCase))
                        _sort = string.Empty;
                    // ORDER BY is always the last clause of the returned text, which the count
                    // queries in MembersObj rely on when they strip it.
                    _filter.Append(" ORDER BY " + OrderByField + " " + _sort);
                }
                return _filter.ToString();
            }
        
            /// <summary>
            /// GetParamenters
            /// </summary>
            public override System.Data.OleDb.OleDbParameter[] GetParamenters()
            {
                // Fields must follow exactly the order and emptiness tests GetFilter used for its
                // conditions, since OleDb matches these parameters to the placeholders by
                // position.
                System.Collections.ArrayList pList = new System.Collections.ArrayList();
                if (!string.IsNullOrEmpty(model.Address))
                {
                    pList.Add(OleDbHelper.AddParam("@Address", model.Address, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    pList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(model.Answer))
                {
                    pList.Add(OleDbHelper.AddParam("@Answer", model.Answer, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(model.Company))
                {
                    pList.Add(OleDbHelper.AddParam("@Company", model.Company, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(model.Email))
                {
                    pList.Add(OleDbHelper.AddParam("@Email", model.Email, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Fax))
                {
                    pList.Add(OleDbHelper.AddParam("@Fax", model.Fax, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.GroupID))
                {
                    pList.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar, 18));
                }
                if (!string.IsNullOrEmpty(model.HomePage))
                {
                    pList.Add(OleDbHelper.AddParam("@HomePage", model.HomePage, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    pList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.LastLoginIP))
                {
                    pList.Add(OleDbHelper.AddParam("@LastLoginIP", model.LastLoginIP, OleDbType.VarChar, 15));
                }
                if (!string.IsNullOrEmpty(model.LastLoginTime))
                {
                    pList.Add(OleDbHelper.AddParam("@LastLoginTime", model.LastLoginTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(model.LoginTimes))
                {
                    pList.Add(OleDbHelper.AddParam("@LoginTimes", model.LoginTimes, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.MemName))
                {
                    pList.Add(OleDbHelper.AddParam("@MemName", model.MemName, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Mobile))
                {
                    pList.Add(OleDbHelper.AddParam("@Mobile", model.Mobile, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Password))
                {
                    pList.Add(OleDbHelper.AddParam("@Pwd", model.Password, OleDbType.VarChar, 16));
                }
                if (!string.IsNullOrEmpty(model.Question))
                {
                    pList.Add(OleDbHelper.AddParam("@Question", model.Question, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(model.RealName))
                {
                    pList.Add(OleDbHelper.AddParam("@RealName", model.RealName, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Sex))
                {
                    pList.Add(OleDbHelper.AddParam("@Sex", model.Sex, OleDbType.VarChar, 4));
                }
                if (!string.IsNullOrEmpty(model.Telephone))
                {
                    pList.Add(OleDbHelper.AddParam("@Telephone", model.Telephone, OleDbType.VarChar, 50));
                }
                if (WorkingFlag == true)
                {
                    pList.Add(OleDbHelper.AddParam("@Working", model.Working, OleDbType.Boolean, 2));
                }
                if (!string.IsNullOrEmpty(model.ZipCode))
                {
                    pList.Add(OleDbHelper.AddParam("@ZipCode", model.ZipCode, OleDbType.VarChar, 20));
                }
                // Clearing model ends this filter's use: a later GetFilter or GetParamenters would
                // dereference the null model unless a new one is assigned, which is why callers
                // build the SQL before reading parameters.
                model = null;
                Array paramArray = Array.CreateInstance(typeof(OleDbParameter), pList.Count);
                pList.CopyTo(paramArray, 0);
                return paramArray as OleDbParameter[];
            }
        
        }
        #endregion

    }

    
}
