/*
 * Executes caller-supplied SQL for OrdersModel records through DbHelper, and supplies OLE DB
 * parameters only for the named placeholders the SQL text contains. Writes draw their values from
 * a model through GetModelParameters. Deletes, updates and queries can also be narrowed by a
 * FileterSql placed in DBFilters.IFilter beforehand, which contributes extra SQL text and matching
 * parameters. FileterSql emits one equality condition for each non-empty model field and, when
 * accepted, an ORDER BY. Its parameter method must run after its SQL method because the parameter
 * method drops the model.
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
    /// Data access for the orders table. It uses the same shared DBFilters.IFilter protocol as the
    /// abouts class. Every call clears the filter after use.
    /// </summary>
    public class OrdersObj:DbBase, IOrders
    {

        #region 增加 修改 删除方法
        /// <summary>
        /// 新增表_OrdersModel记录
        /// </summary>
        /// <param name="model">_OrdersModel模型</param>
        /// <returns>影响记录数</returns>
        public int Add(OrdersModel model, string sql)
        {
            // Any filter in DBFilters.IFilter is neither applied nor cleared here, so it remains
            // for the next filtering call. An INSERT must name its placeholders in the order
            // GetModelParameters emits them.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }


        /// <summary>
        /// 删除单表记录（基础外接工具需设置）
        /// </summary>
        /// <param name="sql">删除语句</param>
        /// <returns>影响记录数</returns>
        public int Del(string sql)
        {
            // With no filter set, the statement runs unchanged and without parameters.
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            // GetParamenters is called only after GetFilter has used the model, since
            // GetParamenters sets that model to null.
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            // The slot is emptied before the delete executes, so a failure still leaves no filter
            // set.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paras);
        }


        /// <summary>
        /// 修改单表记录（基础外接工具需设置）
        /// </summary>
        /// <param name="model">_OrdersModel模型</param>
        /// <returns>影响记录数</returns>
        public int Update(OrdersModel model, string sql)
        {
            string sqlstr = string.Empty;
            // Only sqlstr gets the filter's WHERE text. The caller's sql is kept for the
            // model-parameter lookup below, so filter placeholders are not bound twice.
            sqlstr = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            // The model parameters are placed before the filter parameters. Positional OLE DB
            // binding needs the SET placeholders to come before the WHERE placeholders.
            OleDbParameter[] orgParams = OleDbHelper.AppendParam(this.GetModelParameters(model, sql), DBFilters.IFilter == null ? new OleDbParameter[0] : DBFilters.IFilter.GetParamenters());
            DBFilters.IFilter = null;
            // For example, "UPDATE t SET ReplyContent=@ReplyContent" with a filter whose model has
            // Id set runs as "... WHERE 1=1 AND Id = @Id", bound as ReplyContent then Id.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sqlstr, orgParams);
        }
        #endregion

        #region 查询操作

        /// <summary>
        /// 获取单表记录（基础外接工具需设置）
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>_OrdersModel模型</returns>
        public OrdersModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            // Reading continues until the rows run out. Each row replaces the previous model,
            // leaving the last one read, or null when nothing matched.
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, paras);
            OrdersModel modelInfo = null;
            while (dr.Read())
            {
                modelInfo = new OrdersModel();
                FillModel.FillModels(modelInfo, dr);
            }
            // The reader is closed before the shared filter is cleared.
            dr.Close();
            DBFilters.IFilter = null;
            return modelInfo;
        }


        /// <summary>
        /// 获取_OrdersModel列表
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <returns>DataTable</returns>
        public DataTable GetList(string sql)
        {
            // When the query has no WHERE, GetFilter adds one: "SELECT * FROM t" becomes "SELECT *
            // FROM t WHERE 1=1 " followed by any conditions and ORDER BY.
            sql = DBFilters.IFilter == null ? sql : DBFilters.IFilter.GetFilter(sql);
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DataTable dt = DbHelper.ExecuteTable(CommandType.Text, sql, paras);
            DBFilters.IFilter = null;
            return dt;
        }

        /// <summary>
        /// 获取_OrdersModel列表(分页)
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
            // Both outputs are assigned before any query runs, as out parameters require.
            // PageCount then goes by reference into ExecutePage.
            PageCount = 1;
            RecordCount = 0;
            // Called with an empty string, GetFilter returns only the AND conditions and ORDER BY,
            // without WHERE 1=1. The template must therefore already hold its own WHERE ahead of
            // {2} and {3}.
            string filterstr = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            string orgsql = sql;
            // The template slots are: {0} the page size, {1} the rows skipped, and {2} and {3} the
            // filter text twice. PageIndex 1 skips 0 rows; PageIndex 4 with PageSize 25 skips 75.
            sql = string.Format(orgsql, PageSize, PageSize * (PageIndex - 1), filterstr, filterstr);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter == null ? sqlcount : System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty);
            // This single array is handed to both the count query and ExecutePage.
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            // The count is unboxed straight to int, so the count statement must produce an Int32
            // value, not null.
            RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcount, paras);
            // RecordCount must be known first because ExecutePage receives it together with the
            // page index and size.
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
            // The parameters are taken after GetFilter has run, because GetParamenters sets the
            // filter's model to null.
            OleDbParameter[] paras = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
            object obj = DbHelper.ExecuteScalar(CommandType.Text, sql, paras);
            // The same unboxing rule as the paged list applies: the scalar must be an Int32.
            return (int)obj;
        }
        #endregion

        #region 参数方法
        /// <summary>
        /// 通过sql语句分析model返回参数
        /// </summary>
        /// <param name="model">模型对象</param>
        /// <param name="sql">执行语句：Insert、Update</param>
        public OleDbParameter[] GetModelParameters(OrdersModel model, string sql)
        {
            // Each placeholder is found by plain substring search on sql, and parameters are
            // appended in this fixed list order no matter where they sit in the statement. The
            // statement must list its placeholders in the same order, for example @Address before
            // @Company before @Email.
            ArrayList paras = new ArrayList();
            if (sql.IndexOf("@Address") != -1) {
                // Sizes differ by field: Address and Company pass 100, ZipCode 20, Sex 4, and the
                // other short text fields 50. Keep them in step with the matching entries in
                // FileterSql.GetParamenters.
                paras.Add(OleDbHelper.AddParam("@Address", model.Address, OleDbType.VarChar, 100));
            }
            if (sql.IndexOf("@AddTime") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
            }
            if (sql.IndexOf("@Company") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Company", model.Company, OleDbType.VarChar, 100));
            }
            if (sql.IndexOf("@Content") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Content", model.Content, OleDbType.LongVarChar, 0));
            }
            if (sql.IndexOf("@Email") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Email", model.Email, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@Fax") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Fax", model.Fax, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@Id") != -1)
            {
                // Id, MemID, AddTime and ReplyTime are passed as the model holds them, declared as
                // Integer or Date. The filter's IsNullOrEmpty checks on these same properties show
                // they are strings.
                paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@Linkman") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Linkman", model.Linkman, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@MemID") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@MemID", model.MemID, OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@Mobile") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Mobile", model.Mobile, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@Number") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Number", model.Number, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@ProductNo") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@ProductNo", model.ProductNo, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@Remark") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Remark", model.Remark, OleDbType.LongVarChar, 0));
            }
            if (sql.IndexOf("@ReplyContent") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@ReplyContent", model.ReplyContent, OleDbType.LongVarChar, 0));
            }
            if (sql.IndexOf("@ReplyTime") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@ReplyTime", model.ReplyTime, OleDbType.Date, 0));
            }
            if (sql.IndexOf("@Sex") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Sex", model.Sex, OleDbType.VarChar, 4));
            }
            if (sql.IndexOf("@Telephone") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@Telephone", model.Telephone, OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@ZipCode") != -1)
            {
                paras.Add(OleDbHelper.AddParam("@ZipCode", model.ZipCode, OleDbType.VarChar, 20));
            }
      
            // The result is an empty array, never null, when sql names none of these placeholders.
            Array pararr = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
            paras.CopyTo(pararr, 0);
            return pararr as OleDbParameter[];
        }
        #endregion

        #region 查询过滤
        /// <summary>
        /// This filter is stored in DBFilters.IFilter. It contributes SQL text through GetFilter
        /// and the matching values through GetParamenters, and both walk the eighteen fields in one
        /// order.
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            /// <summary>
            /// A fresh empty model means no conditions until the caller fills fields. An empty
            /// string counts as unset.
            /// </summary>
            private OrdersModel _model = new OrdersModel();

            public OrdersModel model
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
            /// This is the ORDER BY column text, and it is written only if IsSafeOrderBy accepts
            /// it.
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
            /// This is the sort direction appended after the field, and it may be empty.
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
                // WHERE 1=1 is appended when " where " is absent or found only at index 0, so
                // every later condition can begin with AND. An empty sql gets no WHERE at all.
                if (!string.IsNullOrEmpty(sql) && sql.ToLower().IndexOf(" where ") < 1)
                    sb.Append(" WHERE 1=1 ");
                if (!string.IsNullOrEmpty(_model.Address))
               {
                    // Every condition here is an exact equality, including the long text fields
                    // Content, Remark and ReplyContent.
                    sb.Append(string.Format(" AND {0} = @{0}", "Address"));
                }
                if (!string.IsNullOrEmpty(_model.AddTime))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "AddTime"));
                }
                if (!string.IsNullOrEmpty(_model.Company))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Company"));
                }
                if (!string.IsNullOrEmpty(_model.Content))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Content"));
                }
                if (!string.IsNullOrEmpty(_model.Email))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Email"));
                }
                if (!string.IsNullOrEmpty(_model.Fax))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Fax"));
                }
                if (!string.IsNullOrEmpty(_model.Id))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(_model.Linkman))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Linkman"));
                }
                if (!string.IsNullOrEmpty(_model.MemID))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "MemID"));
                }
                if (!string.IsNullOrEmpty(_model.Mobile))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Mobile"));
                }
                if (!string.IsNullOrEmpty(_model.Number))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Number"));
                }
                if (!string.IsNullOrEmpty(_model.ProductNo))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "ProductNo"));
                }
                if (!string.IsNullOrEmpty(_model.Remark))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Remark"));
                }
                if (!string.IsNullOrEmpty(_model.ReplyContent))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "ReplyContent"));
                }
                if (!string.IsNullOrEmpty(_model.ReplyTime))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "ReplyTime"));
                }
                if (!string.IsNullOrEmpty(_model.Sex))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Sex"));
                }
                if (!string.IsNullOrEmpty(_model.Telephone))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "Telephone"));
                }
                if (!string.IsNullOrEmpty(_model.ZipCode))
               {
                    sb.Append(string.Format(" AND {0} = @{0}", "ZipCode"));
                }
                // When the field or the direction fails the check, no ORDER BY is written and no
                // error is raised.
                if (!string.IsNullOrEmpty(OrderByField) && IsSafeOrderBy(OrderByField, OrderBySort))
                   sb.Append(" ORDER BY " + OrderByField + " " + OrderBySort);
                return sb.ToString();
            }

            /// <summary>
            /// 检查排序字段与排序方式只含安全字符
            /// </summary>
            private static bool IsSafeOrderBy(string field, string sort)
            {
                // The field list may contain only word characters, dots, brackets, commas and
                // spaces. So "[AddTime] , Id" is accepted and "Id)" is not.
                if (!System.Text.RegularExpressions.Regex.IsMatch(field, @"^[\w\.\[\], ]+$"))
                    return false;
                // A missing direction is accepted. Otherwise the trimmed text must be asc or desc
                // in any letter case, so " Desc" passes and "down" fails.
                return string.IsNullOrEmpty(sort) || System.Text.RegularExpressions.Regex.IsMatch(sort.Trim(), @"^(?i:asc|desc)?$");
            }

            /// <summary>
            /// 得到过滤参数
            /// </summary>
            /// <returns>OleDbParameter[]</returns>
            public override OleDbParameter[] GetParamenters()
            {
                // Parameters follow GetFilter's condition order exactly, so each value lands in
                // the slot of its own condition. A new field must go in at the same position in
                // both methods.
                ArrayList paras = new ArrayList();
                if (!string.IsNullOrEmpty(_model.Address))
               {
                    paras.Add(OleDbHelper.AddParam("@Address", model.Address, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(_model.AddTime))
               {
                    paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(_model.Company))
               {
                    paras.Add(OleDbHelper.AddParam("@Company", model.Company, OleDbType.VarChar, 100));
                }
                if (!string.IsNullOrEmpty(_model.Content))
               {
                    paras.Add(OleDbHelper.AddParam("@Content", model.Content, OleDbType.LongVarChar, 0));
                }
                if (!string.IsNullOrEmpty(_model.Email))
               {
                    paras.Add(OleDbHelper.AddParam("@Email", model.Email, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.Fax))
               {
                    paras.Add(OleDbHelper.AddParam("@Fax", model.Fax, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.Id))
               {
                    paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(_model.Linkman))
               {
                    paras.Add(OleDbHelper.AddParam("@Linkman", model.Linkman, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.MemID))
               {
                    paras.Add(OleDbHelper.AddParam("@MemID", model.MemID, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(_model.Mobile))
               {
                    paras.Add(OleDbHelper.AddParam("@Mobile", model.Mobile, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.Number))
               {
                    paras.Add(OleDbHelper.AddParam("@Number", model.Number, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.ProductNo))
               {
                    paras.Add(OleDbHelper.AddParam("@ProductNo", model.ProductNo, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.Remark))
               {
                    paras.Add(OleDbHelper.AddParam("@Remark", model.Remark, OleDbType.LongVarChar, 0));
                }
                if (!string.IsNullOrEmpty(_model.ReplyContent))
               {
                    paras.Add(OleDbHelper.AddParam("@ReplyContent", model.ReplyContent, OleDbType.LongVarChar, 0));
                }
                if (!string.IsNullOrEmpty(_model.ReplyTime))
               {
                    paras.Add(OleDbHelper.AddParam("@ReplyTime", model.ReplyTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(_model.Sex))
               {
                    paras.Add(OleDbHelper.AddParam("@Sex", model.Sex, OleDbType.VarChar, 4));
                }
                if (!string.IsNullOrEmpty(_model.Telephone))
               {
                    paras.Add(OleDbHelper.AddParam("@Telephone", model.Telephone, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(_model.ZipCode))
               {
                    paras.Add(OleDbHelper.AddParam("@ZipCode", model.ZipCode, OleDbType.VarChar, 20));
                }
                // After this line the model is null. GetFilter has to run first, and the filter
                // can only be used again after a new model is assigned.
                model = null;
                // With no field set, the array is empty, not null.
                Array pararr = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
                paras.CopyTo(pararr, 0);
                return pararr as OleDbParameter[];
            }
        }
        #endregion
    }
}
