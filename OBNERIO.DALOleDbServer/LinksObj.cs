/*
 * Builds and runs parameterized SQL for link records over OLE DB, where callers supply the SQL
 * text and may set a filter object in DBFilters.IFilter. Each query method first asks that filter
 * for extra WHERE and ORDER BY text with GetFilter, then for the matching parameters with
 * GetParamenters. It then clears DBFilters.IFilter and hands both to DbHelper. The nested
 * FileterSql builds those two pieces from a LinksModel, turning each non-empty field into an
 * equality condition. Because GetParamenters sets its model to null, GetFilter has to run before
 * it, and one filter instance serves one operation unless a new model is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBNERIO.Common;
using OBNERIO.DALFactory;
using OBNERIO.DALHelper;
using OBNERIO.Model;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace OBNERIO.DALOleDbServer
{
	/// <summary>
	/// Links 的OleDb数据访问类。
	/// </summary>
	public class LinksObj : DbBase, ILinks
	{
		/// <summary>
        /// 执行插入Links的sql语句
		/// </summary>
		/// <param name="model">LinksModel</param>
		/// <param name="sql">插入Links的SQL</param>
		/// <returns>添加数据的行数</returns>
		public int Add(LinksModel model, string sql)
        {
            // Insert takes its parameters straight from the model, one for each placeholder found
            // in sql; DBFilters.IFilter is neither read nor cleared here.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
		}

		/// <summary>
        /// 根据删除条件sql来删除Links
		/// </summary>
        /// <param name="sql">删除Links的sql条件</param>
        /// <returns>删除数据的行数</returns>
		public int Del(string sql)
		{
            // With a filter set, its conditions are appended, e.g. "DELETE FROM Links" with Id "5"
            // becomes "DELETE FROM Links WHERE 1=1  AND Id = @Id"; without one, sql runs unchanged
            // and no parameters are passed.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // GetParamenters must follow GetFilter because it nulls the filter's model; both walk
            // the fields in the same order, so the parameters line up with the placeholders just
            // appended.
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // Clearing here limits the filter to this one call; the next data call starts
            // unfiltered unless a new filter is assigned.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parms);
        }
        
        /// <summary>
        /// 根据sql语句更新LinksModel中某些数据
        /// </summary>
		/// <param name="model">LinksModel</param>
        /// <param name="sql">更新Links的sql条件</param>
		/// <returns>修改数据的行数</returns>
		public int Update(LinksModel model, string sql)
		{
            string sqlFilter = string.Empty;
            sqlFilter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // Model parameters, chosen by the placeholders in the caller's SET text, come first
            // and the filter's WHERE parameters follow; OLE DB binds by position, and GetFilter
            // always appends its conditions at the end, so this order matches the final text; with
            // no filter an empty array is appended.
            OleDbParameter[] parms = OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sqlFilter, parms);
        }

        /// <summary>
        /// 根据sql语句获取一个LinksModel
        /// </summary>
		/// <param name="sql">获取LinksModel的sql条件</param>
        /// <returns>LinksModel</returns>
        public LinksModel GetInfo(string sql)
        {
            // Same filter handling as Del, except the filter is cleared only after the reader has
            // been closed.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, sql, parms);
            LinksModel model = null;
            // Each row replaces the previous model, so a multi-row result yields the last row and
            // an empty result leaves null.
            while (reader.Read())
            {
                model = new LinksModel();
                FillModel.FillModels(model, reader);
            }
            reader.Close();
            DBFilters.IFilter = null;

            return model;
        }

        /// <summary>
        /// 根据sql条件查找Links的数据表
        /// </summary>
        /// <param name="sql">查找Links的sql条件</param>
        /// <returns>Links的数据表</returns>
        public DataTable GetList(string sql)
        {
            // Every matching row comes back as a table, ordered by the filter's ORDER BY when one
            // was set and accepted.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteTable(CommandType.Text, sql, parms);
        }

        #region 分页查询
        /// <summary>
        /// 根据条件获取Links的数据表
        /// </summary>
        /// <param name="sql">查询sql语句</param>
        /// <param name="sqlcount">查询总记录数的sql语句</param>
        /// <param name="PageIndex">当前页码</param>
        /// <param name="PageSize">页面大小</param>
        /// <param name="RecordCount">总记录数</param>
        /// <param name="PageCount">总页面数</param>
        /// <returns>Links的数据表</returns>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            // Defaults mean one page and no records until the count query and ExecutePage supply
            // real values.
            PageCount = 1;
            RecordCount = 0;
            // GetFilter on an empty string yields only the filter clause, beginning with " WHERE
            // 1=1 ", e.g. " WHERE 1=1  AND LinkType = @LinkType ORDER BY OrderSort DESC"; without
            // a filter this is empty.
            string filter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // sql is a string.Format template: {0} gets the page size, {1} the count of rows
            // before the page, {2} and {3} the filter clause; PageIndex 3 with PageSize 10 gives
            // 10 and 20, and literal braces in the template must be doubled.
            sql = string.Format(sql, PageSize, PageSize * (PageIndex - 1), filter, filter);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // Taken after both GetFilter calls because GetParamenters nulls the model; one array
            // binds both the count and the page query, which works since both texts received the
            // same conditions in the same order.
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // The (int) cast unboxes, so the count query has to return an Int32; a value of any
            // other type throws.
            RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcount, parms);
            
            // PageCount stays 1 unless ExecutePage changes it through ref.
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, parms); ;
        }
        #endregion "分页查询"

        /// <summary>
        /// 根据sql条件查询Links的实例数量
        /// </summary>
        /// <param name="sql">查找Links的sql条件</param>
        /// <returns>Links的数量</returns>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            // The Regex.Replace above cuts a trailing upper-case " ORDER BY ..." holding no
            // parentheses, e.g. "SELECT COUNT(*) FROM Links WHERE 1=1  AND Id = @Id ORDER BY
            // OrderSort" keeps only the part before " ORDER BY"; unfiltered sql runs exactly as
            // given.
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // As in the paged GetList, the scalar must be a boxed Int32 for this cast to succeed.
            return (int)DbHelper.ExecuteScalar(CommandType.Text, sql, parms);
        }

        #region 封装存储过程参数
        /// <summary>
        /// 获取ModelParameter数组
        /// </summary>
        /// <param name="model">LinksModel模型</param>
        /// <param name="sql">加入param之前的sql</param>
        /// <returns>数组</returns>
        public OleDbParameter[] GetModelParameters(LinksModel model, string sql)
        {
            // A parameter is added only when its placeholder occurs in sql (case-sensitive),
            // always in the order below; OLE DB binds by position, so SQL using @SiteUrl before
            // @Remark would swap their values.
            ArrayList list = new ArrayList();

			if (sql.IndexOf("@AddTime") != -1) list.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
			if (sql.IndexOf("@Id") != -1) list.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
			if (sql.IndexOf("@LinkType") != -1) list.Add(OleDbHelper.AddParam("@LinkType", model.LinkType, OleDbType.Integer, 0));
			if (sql.IndexOf("@OrderSort") != -1) list.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
			if (sql.IndexOf("@Remark") != -1) list.Add(OleDbHelper.AddParam("@Remark", model.Remark, OleDbType.VarChar, 255));
			if (sql.IndexOf("@SiteNameCN") != -1) list.Add(OleDbHelper.AddParam("@SiteNameCN", model.SiteNameCN, OleDbType.VarChar, 100));
			if (sql.IndexOf("@SiteNameUS") != -1) list.Add(OleDbHelper.AddParam("@SiteNameUS", model.SiteNameUS, OleDbType.VarChar, 100));
			if (sql.IndexOf("@SiteUrl") != -1) list.Add(OleDbHelper.AddParam("@SiteUrl", model.SiteUrl, OleDbType.VarChar, 100));
			if (sql.IndexOf("@ViewFlag") != -1) list.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));

            // An array created with element type OleDbParameter lets the as-cast succeed; with no
            // matches the result is an empty array, not null.
            Array array = Array.CreateInstance(typeof(OleDbParameter), list.Count);
            list.CopyTo(array, 0);
            
            return array as OleDbParameter[];
        }
        #endregion "封装存储过程参数子过程"

        /// <summary>
        /// 过滤sql语句的适配器
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            private LinksModel _model = new LinksModel();

            /// <summary>
            /// Accepts only a comma-separated list of column names, each bracketed like [Site Url]
            /// or starting with a letter or underscore followed by word characters or dots, each
            /// optionally followed by ASC or DESC; "OrderSort DESC, [Id]" matches, while text with
            /// a semicolon, quote or parenthesis fails and then no ORDER BY is added.
            /// </summary>
            private static readonly Regex OrderByFieldPattern = new Regex(@"^\s*(\[[^\[\]]+\]|[\p{L}_][\w.]*)(\s+(ASC|DESC))?\s*(,\s*(\[[^\[\]]+\]|[\p{L}_][\w.]*)(\s+(ASC|DESC))?\s*)*$", RegexOptions.IgnoreCase);

            /// <summary>
            /// ViewFlag is gated by this flag rather than by the model value, so its condition
            /// appears only when the caller sets it true.
            /// </summary>
            private bool _ViewFlagFileter = false;

            #region 过滤器的属性
            public LinksModel model
            {
                get { return _model; }
                set { _model = value; }
            }
            
            public bool ViewFlagFileter
            {
                get { return _ViewFlagFileter; }
                set { _ViewFlagFileter = value; }
            }
            

            private string mOrderByField;

            public string OrderByField
            {
                get { return mOrderByField; }
                set { mOrderByField = value; }
            }

            private string mOrderBySort;

            public string OrderBySort
            {
                get { return mOrderBySort; }
                set { mOrderBySort = value; }
            }
            #endregion
            
            #region 过滤器的Expression实现
            public override string GetFilter(string sql)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(sql);
                // IndexOf below 1 also treats a match at position 0 as absent; e.g. "SELECT * FROM
                // Links" becomes "SELECT * FROM Links WHERE 1=1 ", while a " where " anywhere
                // later in any case, even inside a subquery, suppresses it.
                if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1) sb.Append(" WHERE 1=1 ");

                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "AddTime"));
                }

                if (!string.IsNullOrEmpty(model.Id))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "Id"));
                }

                if (!string.IsNullOrEmpty(model.LinkType))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "LinkType"));
                }

                if (!string.IsNullOrEmpty(model.OrderSort))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "OrderSort"));
                }

                if (!string.IsNullOrEmpty(model.Remark))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "Remark"));
                }

                if (!string.IsNullOrEmpty(model.SiteNameCN))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "SiteNameCN"));
                }

                if (!string.IsNullOrEmpty(model.SiteNameUS))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "SiteNameUS"));
                }

                if (!string.IsNullOrEmpty(model.SiteUrl))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "SiteUrl"));
                }

                // Checked in the same position as in GetParamenters so @ViewFlag keeps its slot.
                if (ViewFlagFileter)
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "ViewFlag"));
                }

                // OrderBySort is trimmed and kept only if it equals ASC or DESC in any case: field
                // "AddTime" with sort " desc" gives " ORDER BY AddTime desc", while sort "up"
                // gives " ORDER BY AddTime " with no direction.
                if(!string.IsNullOrEmpty(OrderByField) && OrderByFieldPattern.IsMatch(OrderByField))
                {
                    string sort = OrderBySort != null ? OrderBySort.Trim() : string.Empty;
                    if (!sort.Equals("ASC", StringComparison.OrdinalIgnoreCase) && !sort.Equals("DESC", StringComparison.OrdinalIgnoreCase)) sort = string.Empty;
                    sb.Append(" ORDER BY " + OrderByField + " " + sort);
                }
                
                return sb.ToString();
            }

            /// <summary>
            /// Walks the same fields in the same order as GetFilter, so each parameter matches its
            /// placeholder by position.
            /// </summary>
            public override OleDbParameter[] GetParamenters()
            {
                ArrayList list = new ArrayList();

				if(!string.IsNullOrEmpty(model.AddTime))
				{
					list.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
				}

				if(!string.IsNullOrEmpty(model.Id))
				{
					list.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
				}

				if(!string.IsNullOrEmpty(model.LinkType))
				{
					list.Add(OleDbHelper.AddParam("@LinkType", model.LinkType, OleDbType.Integer, 0));
				}

				if(!string.IsNullOrEmpty(model.OrderSort))
				{
					list.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
				}

				if(!string.IsNullOrEmpty(model.Remark))
				{
					list.Add(OleDbHelper.AddParam("@Remark", model.Remark, OleDbType.VarChar, 255));
				}

				if(!string.IsNullOrEmpty(model.SiteNameCN))
				{
					list.Add(OleDbHelper.AddParam("@SiteNameCN", model.SiteNameCN, OleDbType.VarChar, 120));
				}

				if(!string.IsNullOrEmpty(model.SiteNameUS))
				{
					list.Add(OleDbHelper.AddParam("@SiteNameUS", model.SiteNameUS, OleDbType.VarChar, 50));
				}

				if(!string.IsNullOrEmpty(model.SiteUrl))
				{
					list.Add(OleDbHelper.AddParam("@SiteUrl", model.SiteUrl, OleDbType.VarChar, 100));
				}

				if(ViewFlagFileter)
				{
					list.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));
				}

                // After this, a further GetFilter or GetParamenters call reads a null model and
                // throws NullReferenceException until a new model is assigned.
                model = null;

                Array array = Array.CreateInstance(typeof(OleDbParameter), list.Count);
                list.CopyTo(array, 0);
                return array as OleDbParameter[];
            }
            #endregion "过滤器的Expression实现"
        }
	}
}
