/*
 * Runs caller-written SQL for AboutsModel records through DbHelper, and binds a parameter only for
 * each named placeholder that the SQL text contains. Writes take their values from a model through
 * GetModelParameters. Deletes, updates and reads can also be narrowed by a filter that the caller
 * places in the shared static DBFilters.IFilter before the call. Every method except Add asks that
 * filter for the extended SQL first and its parameters second, then sets the slot back to null, so
 * the next such call consumes the filter. The nested FileterSql is that filter: it turns each
 * non-empty model field into an AND condition and can add an ORDER BY.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using OBNERIO.DALHelper;
using OBNERIO.Model;
using OBNERIO.DALFactory;
using OBNERIO.Common;

namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// The class declares no fields, so all per-call state passes through the arguments and
    /// DBFilters.IFilter.
    /// </summary>
    public class AboutsObj:DbBase, IAbouts
    {

        #region 增加 修改 删除方法
        /// <summary>
        /// 新增表_AboutsModel记录
        /// </summary>
        /// <param name="model">_AboutsModel模型</param>
        /// <returns>影响记录数</returns>
        public int Add(AboutsModel model, string sql)
        {
            // This method neither applies nor clears DBFilters.IFilter. Only placeholders written
            // in sql get values: an INSERT naming @AboutIndex and @AddTime receives just those two
            // model values.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }


        /// <summary>
        /// 删除单表记录（基础外接工具需设置）
        /// </summary>
        /// <param name="sql">删除语句</param>
        /// <returns>影响记录数</returns>
        public int Del(string sql)
        {
            // With no filter set, the statement runs as given and with no parameters.
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            // This is read after GetFilter on purpose. FileterSql.GetParamenters sets its model to
            // null, so the reverse order would leave GetFilter with a null model.
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            // The shared slot is emptied before the statement runs, so a failing delete still
            // leaves no filter behind.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paras);
        }


        /// <summary>
        /// 修改单表记录（基础外接工具需设置）
        /// </summary>
        /// <param name="model">_AboutsModel模型</param>
        /// <returns>影响记录数</returns>
        public int Update(AboutsModel model, string sql)
        {
            string sqlstr = string.Empty;
            // Only sqlstr carries the filter's extra clause. The model parameters below are still
            // matched against the caller's original sql, so placeholders added by the filter are
            // bound only from the filter's own parameters.
            sqlstr = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            // The model parameters come first and the filter parameters after them. OLE DB binds
            // by position, so this order must match the order of the placeholders in the statement.
            OleDbParameter[] orgParams = OleDbHelper.AppendParam(this.GetModelParameters(model, sql), DBFilters.IFilter == null ? new OleDbParameter[0] : DBFilters.IFilter.GetParamenters());
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sqlstr, orgParams);
        }
        #endregion

        #region 查询操作

        /// <summary>
        /// 获取单表记录（基础外接工具需设置）
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>_AboutsModel模型</returns>
        public AboutsModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, paras);
            // This stays null when no row matches.
            AboutsModel modelInfo = null;
            // Each row overwrites the previous model, so when several rows match, the last one
            // read is returned.
            while (dr.Read())
            {
                modelInfo = new AboutsModel();
                FillModel.FillModels(modelInfo, dr);
            }
            dr.Close();
            DBFilters.IFilter = null;
            return modelInfo;
        }


        /// <summary>
        /// 获取_AboutsModel列表
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetList(string sql)
        {
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DataTable dt = DbHelper.ExecuteTable(CommandType.Text, sql, paras);
            DBFilters.IFilter = null;
            return dt;
        }

        /// <summary>
        /// 获取_AboutsModel列表(分页)
        /// </summary>
        /// <param name="sql">分页查询语句模板</param>
        /// <param name="sqlcount">统计记录总数的语句</param>
        /// <param name="PageIndex">当前页码(首页为1)</param>
        /// <param name="PageSize">每页记录行数</param>
        /// <param name="RecordCount">返回查询可分页的记录总数</param>
        /// <param name="PageCount">返回查询可分页的总页数</param>
        /// <returns>DataTable</returns>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            // PageCount starts at 1 and is handed to ExecutePage by reference.
            PageCount = 1;
            RecordCount = 0;
            // GetFilter on an empty string adds no WHERE 1=1, so filterstr holds only the " AND
            // ..." conditions and any ORDER BY. The paging template must open its own WHERE before
            // these slots.
            string filterstr = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            string orgsql = sql;
            // In the template, {0} is PageSize, {1} is the number of rows to skip, and {2} and {3}
            // both receive the filter text. For PageIndex 3 and PageSize 10, {1} is 10 * 2 = 20.
            sql = string.Format(orgsql, PageSize, PageSize * (PageIndex - 1), filterstr, filterstr);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter == null ? sqlcount : System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty);
            // One parameter array serves both the count query and ExecutePage.
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            // The scalar is unboxed straight to int, so the count statement must yield an Int32
            // and not null.
            RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcount, paras);
            // RecordCount is fetched first because ExecutePage takes it along with the page index
            // and size.
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, paras);
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="sql">统计语句</param>
        /// <returns>记录总数</returns>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter == null ? sql : System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty);
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            object obj = DbHelper.ExecuteScalar(CommandType.Text, sql, paras);
            return (int)obj;
        }
        #endregion

        #region 参数方法
        /// <summary>
        /// 通过sql语句分析model返回参数
        /// </summary>
        /// <param name="model">模型对象</param>
        /// <param name="sql">执行语句：Insert、Update</param>
        public OleDbParameter[] GetModelParameters(AboutsModel model, string sql)
        {
            // Placeholders are found by plain substring search, and parameters are added in this
            // fixed order wherever each name sits in sql. The statement must list its placeholders
            // in the same order: with "SET AboutNameCN=@AboutNameCN, AboutIndex=@AboutIndex", the
            // AboutIndex value would fill the first slot.
            ArrayList paras = new ArrayList();
            if (sql.IndexOf("@AboutContentCN") != -1) {
                paras.Add(OleDbHelper.AddParam("@AboutContentCN", model.AboutContentCN, OleDbType.LongVarChar, 0));
            }
            if (sql.IndexOf("@AboutContentUS") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@AboutContentUS", model.AboutContentUS, OleDbType.LongVarChar, 0));
            }
            if (sql.IndexOf("@AboutIndex") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@AboutIndex", model.AboutIndex, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@AboutNameCN") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@AboutNameCN", model.AboutNameCN, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@AboutNameUS") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@AboutNameUS", model.AboutNameUS, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@AddTime") != -1)
            {
                // Date-, Integer- and Boolean-typed parameters get the model values as they are.
                // The filter's IsNullOrEmpty checks on these same properties show that they are
                // strings.
                paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
            }
            if (sql.IndexOf("@ClickNumber") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@ClickNumber", model.ClickNumber, OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@Id") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@OrderSort") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@Source") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Source", model.Source, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@UpdateTime") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@UpdateTime", model.UpdateTime, OleDbType.Date, 0));
            }
            if (sql.IndexOf("@ViewFlag") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));
            }
      
            // Copying into a typed array gives an empty OleDbParameter[], not null, when sql names
            // none of these placeholders.
            Array pararr = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
            paras.CopyTo(pararr, 0);
            return pararr as OleDbParameter[];
        }
        #endregion

        #region 查询过滤
        /// <summary>
        /// This is the filter object stored in DBFilters.IFilter. GetFilter and GetParamenters walk
        /// the fields in the same order under the same non-empty test, which keeps the conditions
        /// and the parameters aligned by position.
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            /// <summary>
            /// The filter starts with an empty model, so a new filter adds no conditions until
            /// fields are set. An empty string counts as unset.
            /// </summary>
            private AboutsModel _model = new AboutsModel();

            public AboutsModel model
            {
                get
                {
                    return _model;
                }
                set
                {
                    _model = value;
                }
            }

            /// <summary>
            /// This column text follows ORDER BY, but only if IsSafeOrderBy accepts it.
            /// </summary>
            private string mOrderByField;
            public string OrderByField
            {
                get
                {
                    return mOrderByField;
                }
                set
                {
                    mOrderByField = value;
                }
            }
            /// <summary>
            /// This is the direction text placed after the field, and it may be empty.
            /// </summary>
            private string mOrderBySort;
            public string OrderBySort
            {
                get
                {
                    return mOrderBySort;
                }
                set
                {
                    mOrderBySort = value;
                }

            }
            /// <summary>
            /// 过滤创建语句
            /// </summary>
            public override string GetFilter(string sql)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(sql);
                // IndexOf < 1 treats both "not found" (-1) and a match at index 0 as having no
                // WHERE. It then appends WHERE 1=1 so that every condition can start with AND. An
                // empty sql gets no WHERE, which the paged GetList relies on.
                if (!string.IsNullOrEmpty(sql) && sql.ToLower().IndexOf(" where ") < 1)
                    sb.Append(" WHERE 1=1 ");
                if (!string.IsNullOrEmpty(_model.AboutContentCN))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "AboutContentCN"));
                }
                if (!string.IsNullOrEmpty(_model.AboutContentUS))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "AboutContentUS"));
                }
                if (!string.IsNullOrEmpty(_model.AboutIndex))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "AboutIndex"));
                }
                if (!string.IsNullOrEmpty(_model.AboutNameCN))
               {
                    // Only this field is matched by containment: the value is wrapped in %
                    // wildcards, so "ab" matches "xaby".
                    sb.Append(string.Format(" AND {0} like '%'+@{0}+'%'", "AboutNameCN"));
                }
                if (!string.IsNullOrEmpty(_model.AboutNameUS))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "AboutNameUS"));
                }
                if (!string.IsNullOrEmpty(_model.AddTime))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "AddTime"));
                }
                if (!string.IsNullOrEmpty(_model.ClickNumber))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "ClickNumber"));
                }
                if (!string.IsNullOrEmpty(_model.Id))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(_model.OrderSort))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "OrderSort"));
                }
                if (!string.IsNullOrEmpty(_model.Source))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Source"));
                }
                if (!string.IsNullOrEmpty(_model.UpdateTime))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "UpdateTime"));
                }
                if (!string.IsNullOrEmpty(_model.ViewFlag))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "ViewFlag"));
                }
                // If the field or the direction is rejected, the whole ORDER BY is left out
                // without raising an error.
                if (!string.IsNullOrEmpty(OrderByField) && IsSafeOrderBy(OrderByField, OrderBySort))
                   sb.Append(" ORDER BY " + OrderByField + " " + OrderBySort);
                return sb.ToString();
            }

            /// <summary>
            /// 检查排序字段与排序方式只含安全字符
            /// </summary>
            private static bool IsSafeOrderBy(string field, string sort)
            {
                // The field list may hold only word characters, dots, square brackets, commas and
                // spaces. So "a.Name, [Id]" passes, while text with quotes, parentheses or
                // semicolons fails.
                if (!System.Text.RegularExpressions.Regex.IsMatch(field, @"^[\w\.\[\], ]+$"))
                    return false;
                // The direction must be empty, blank, or asc/desc in any letter case. " DESC"
                // passes after Trim.
                return string.IsNullOrEmpty(sort) || System.Text.RegularExpressions.Regex.IsMatch(sort.Trim(), @"^(?i:asc|desc)?$");
            }

            /// <summary>
            /// 得到过滤参数
            /// </summary>
            /// <returns>OleDbParameter[]</returns>
            public override OleDbParameter[] GetParamenters()
            {
                // Each parameter mirrors a GetFilter condition at the same position. A new field
                // must be added to both methods in the same place.
                ArrayList paras = new ArrayList();
                if (!string.IsNullOrEmpty(_model.AboutContentCN))
               {
                    paras.Add(OleDbHelper.AddParam("@AboutContentCN", model.AboutContentCN, OleDbType.LongVarChar, 0));
                }
                if (!string.IsNullOrEmpty(_model.AboutContentUS))
               {
                    paras.Add(OleDbHelper.AddParam("@AboutContentUS", model.AboutContentUS, OleDbType.LongVarChar, 0));
                }
                if (!string.IsNullOrEmpty(_model.AboutIndex))
               {
                    paras.Add(OleDbHelper.AddParam("@AboutIndex", model.AboutIndex, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.AboutNameCN))
               {
                    // The plain value is bound here; the % wildcards come from the SQL text built
                    // in GetFilter.
                    paras.Add(OleDbHelper.AddParam("@AboutNameCN", model.AboutNameCN, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.AboutNameUS))
               {
                    paras.Add(OleDbHelper.AddParam("@AboutNameUS", model.AboutNameUS, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.AddTime))
               {
                    paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(_model.ClickNumber))
               {
                    paras.Add(OleDbHelper.AddParam("@ClickNumber", model.ClickNumber, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(_model.Id))
               {
                    paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(_model.OrderSort))
               {
                    paras.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(_model.Source))
               {
                    paras.Add(OleDbHelper.AddParam("@Source", model.Source, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.UpdateTime))
               {
                    paras.Add(OleDbHelper.AddParam("@UpdateTime", model.UpdateTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(_model.ViewFlag))
               {
                    paras.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));
                }
                // Clearing the model makes the filter single-use. GetFilter must run before this,
                // and reusing the object requires assigning a new model first.
                model = null;
                Array pararr = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
                paras.CopyTo(pararr, 0);
                return pararr as OleDbParameter[];
            }
        }
        #endregion
    }
}
