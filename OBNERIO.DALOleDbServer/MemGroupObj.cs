/*
 * Provides OLE DB data access for member-group records by running caller-written SQL with
 * parameters drawn from a MemGroupModel. Each query reads an optional filter from
 * DBFilters.IFilter. Its GetFilter extends the SQL with equality conditions and an ORDER BY, and
 * its GetParamenters then supplies the matching parameters. The method clears DBFilters.IFilter
 * before executing through DbHelper. The nested FileterSql drops its model after producing
 * parameters, so one instance covers one operation and GetFilter has to come first.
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
	/// MemGroup 的OleDb数据访问类。
	/// </summary>
	public class MemGroupObj : DbBase, IMemGroup
	{
		/// <summary>
        /// 执行插入MemGroup的sql语句
		/// </summary>
		/// <param name="model">MemGroupModel</param>
		/// <param name="sql">插入MemGroup的SQL</param>
		/// <returns>添加数据的行数</returns>
		public int Add(MemGroupModel model, string sql)
        {
            // Parameters are picked by scanning sql for each placeholder; any filter in
            // DBFilters.IFilter is left in place for the next call.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
		}

		/// <summary>
        /// 根据删除条件sql来删除MemGroup
		/// </summary>
        /// <param name="sql">删除MemGroup的sql条件</param>
        /// <returns>删除数据的行数</returns>
		public int Del(string sql)
		{
            // Without a filter the delete runs as given with null parameters; with one whose
            // GroupName is "VIP", " WHERE 1=1  AND GroupName = @GroupName" is appended and a
            // single @GroupName parameter is bound.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // Reset so the filter affects only this delete.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parms);
        }
        
        /// <summary>
        /// 根据sql语句更新MemGroupModel中某些数据
        /// </summary>
		/// <param name="model">MemGroupModel</param>
        /// <param name="sql">更新MemGroup的sql条件</param>
		/// <returns>修改数据的行数</returns>
		public int Update(MemGroupModel model, string sql)
		{
            string sqlFilter = string.Empty;
            sqlFilter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // SET parameters from the model precede the filter's WHERE parameters, matching their
            // order in the final text, since OLE DB binds positionally; an absent filter
            // contributes an empty array.
            OleDbParameter[] parms = OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sqlFilter, parms);
        }

        /// <summary>
        /// 根据sql语句获取一个MemGroupModel
        /// </summary>
		/// <param name="sql">获取MemGroupModel的sql条件</param>
        /// <returns>MemGroupModel</returns>
        public MemGroupModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, sql, parms);
            MemGroupModel model = null;
            // All rows are read and each replaces the previous model, so a multi-row result yields
            // the last row and an empty one yields null.
            while (reader.Read())
            {
                model = new MemGroupModel();
                FillModel.FillModels(model, reader);
            }
            reader.Close();
            DBFilters.IFilter = null;

            return model;
        }

        /// <summary>
        /// 根据sql条件查找MemGroup的数据表
        /// </summary>
        /// <param name="sql">查找MemGroup的sql条件</param>
        /// <returns>MemGroup的数据表</returns>
        public DataTable GetList(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // The parameters are already taken, so the filter can be cleared before the table is
            // fetched.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteTable(CommandType.Text, sql, parms);
        }

        #region 分页查询
        /// <summary>
        /// 根据条件获取MemGroup的数据表
        /// </summary>
        /// <param name="sql">查询sql语句</param>
        /// <param name="sqlcount">查询总记录数的sql语句</param>
        /// <param name="PageIndex">当前页码</param>
        /// <param name="PageSize">页面大小</param>
        /// <param name="RecordCount">总记录数</param>
        /// <param name="PageCount">总页面数</param>
        /// <returns>MemGroup的数据表</returns>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            PageCount = 1;
            RecordCount = 0;
            // Built from an empty string, the clause begins with " WHERE 1=1 " and is placed into
            // both {2} and {3} of the page template.
            string filter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // PageIndex 2 with PageSize 25 fills {0} with 25 and {1} with 25; PageIndex 1 gives an
            // offset of 0.
            sql = string.Format(sql, PageSize, PageSize * (PageIndex - 1), filter, filter);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // Taken after both GetFilter calls, since GetParamenters clears the model; the same
            // array binds the count query and the page query.
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // The unboxing cast requires the count query to produce an Int32.
            RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcount, parms);
            
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, parms); ;
        }
        #endregion "分页查询"

        /// <summary>
        /// 根据sql条件查询MemGroup的实例数量
        /// </summary>
        /// <param name="sql">查找MemGroup的sql条件</param>
        /// <returns>MemGroup的数量</returns>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            // The filtered text above loses a trailing upper-case " ORDER BY ..." without
            // parentheses, e.g. "SELECT COUNT(*) FROM MemGroup WHERE 1=1  AND GroupID = @GroupID
            // ORDER BY ID DESC" drops " ORDER BY ID DESC".
            OleDbParameter[] parms = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return (int)DbHelper.ExecuteScalar(CommandType.Text, sql, parms);
        }

        #region 封装存储过程参数
        /// <summary>
        /// 获取ModelParameter数组
        /// </summary>
        /// <param name="model">MemGroupModel模型</param>
        /// <param name="sql">加入param之前的sql</param>
        /// <returns>数组</returns>
        public OleDbParameter[] GetModelParameters(MemGroupModel model, string sql)
        {
            // Parameters are emitted in the fixed order AddTime, Explain, GroupID, GroupName, ID,
            // so SQL has to use its placeholders in that order; matching is case-sensitive, so
            // "@id" gets no parameter.
            ArrayList list = new ArrayList();

			if (sql.IndexOf("@AddTime") != -1) list.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
			if (sql.IndexOf("@Explain") != -1) list.Add(OleDbHelper.AddParam("@Explain", model.Explain, OleDbType.VarChar, 255));
			if (sql.IndexOf("@GroupID") != -1) list.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar, 18));
			if (sql.IndexOf("@GroupName") != -1) list.Add(OleDbHelper.AddParam("@GroupName", model.GroupName, OleDbType.VarChar, 50));
			if (sql.IndexOf("@ID") != -1) list.Add(OleDbHelper.AddParam("@ID", model.ID, OleDbType.Integer, 0));

            // The typed array lets the as-cast succeed; nothing matched gives an empty array.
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
            /// <summary>
            /// Every condition depends on a non-empty string field of this model; there is no
            /// separate flag as for a boolean field.
            /// </summary>
            private MemGroupModel _model = new MemGroupModel();

            /// <summary>
            /// Lets through only plain or bracketed column names with optional ASC or DESC,
            /// comma-separated, e.g. "GroupName ASC, [ID] DESC"; a failing value leaves out ORDER
            /// BY entirely.
            /// </summary>
            private static readonly Regex OrderByFieldPattern = new Regex(@"^\s*(\[[^\[\]]+\]|[\p{L}_][\w.]*)(\s+(ASC|DESC))?\s*(,\s*(\[[^\[\]]+\]|[\p{L}_][\w.]*)(\s+(ASC|DESC))?\s*)*$", RegexOptions.IgnoreCase);

            #region 过滤器的属性
            public MemGroupModel model
            {
                get { return _model; }
                set { _model = value; }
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
            /// <summary>
            /// Output is sql, then " WHERE 1=1 " when sql lacks " where " after its first character
            /// (any case), then the AND conditions in field order, then an optional ORDER BY.
            /// </summary>
            public override string GetFilter(string sql)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(sql);
                if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1) sb.Append(" WHERE 1=1 ");

                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "AddTime"));
                }

                if (!string.IsNullOrEmpty(model.Explain))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "Explain"));
                }

                if (!string.IsNullOrEmpty(model.GroupID))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "GroupID"));
                }

                if (!string.IsNullOrEmpty(model.GroupName))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "GroupName"));
                }

                if (!string.IsNullOrEmpty(model.ID))
                {
                    sb.Append(string.Format(" AND {0} = @{0}", "ID"));
                }

                // A sort value other than ASC or DESC after trimming becomes empty, so "GroupName"
                // with sort "x" yields " ORDER BY GroupName ".
                if(!string.IsNullOrEmpty(OrderByField) && OrderByFieldPattern.IsMatch(OrderByField))
                {
                    string sort = OrderBySort != null ? OrderBySort.Trim() : string.Empty;
                    if (!sort.Equals("ASC", StringComparison.OrdinalIgnoreCase) && !sort.Equals("DESC", StringComparison.OrdinalIgnoreCase)) sort = string.Empty;
                    sb.Append(" ORDER BY " + OrderByField + " " + sort);
                }
                
                return sb.ToString();
            }

            /// <summary>
            /// Same fields, same order as GetFilter, so positions line up with the placeholders.
            /// </summary>
            public override OleDbParameter[] GetParamenters()
            {
                ArrayList list = new ArrayList();

				if(!string.IsNullOrEmpty(model.AddTime))
				{
					list.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
				}

				if(!string.IsNullOrEmpty(model.Explain))
				{
					list.Add(OleDbHelper.AddParam("@Explain", model.Explain, OleDbType.VarChar, 255));
				}

				if(!string.IsNullOrEmpty(model.GroupID))
				{
					list.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar, 18));
				}

				if(!string.IsNullOrEmpty(model.GroupName))
				{
					list.Add(OleDbHelper.AddParam("@GroupName", model.GroupName, OleDbType.VarChar, 50));
				}

				if(!string.IsNullOrEmpty(model.ID))
				{
					list.Add(OleDbHelper.AddParam("@ID", model.ID, OleDbType.Integer, 0));
				}

                // Nulling the model means a later GetFilter or GetParamenters call throws until a
                // model is assigned again.
                model = null;

                Array array = Array.CreateInstance(typeof(OleDbParameter), list.Count);
                list.CopyTo(array, 0);
                return array as OleDbParameter[];
            }
            #endregion "过滤器的Expression实现"
        }
	}
}
