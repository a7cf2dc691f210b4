/*
 * Runs TypesModel queries and updates over OleDb. Each method takes caller SQL, extends it with
 * the filter held in the per-thread DBFilters.IFilter when one is set, builds parameters and
 * executes through the static DbHelper. Every method that reads the filter sets DBFilters.IFilter
 * back to null afterwards, so a filter serves one call. GetFilter must run before GetParamenters,
 * because the latter drops the filter's model. Add and Update take values from GetModelParameters,
 * and the nested FileterSql turns non-empty model properties into equality conditions with a
 * validated ORDER BY.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;
using OBNERIO.Model;
using OBNERIO.Common;
using OBNERIO.DALFactory;

namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// 数据处理类
    /// </summary>
    public class TypesObj : OBNERIO.DALOleDbServer.DbBase, ITypes
    {
        #region ITypes 成员
        public int Add(TypesModel model, string sql)
        {
            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        /// <summary>
        /// 根据过滤条件删除
        /// </summary>
        /// <param name="sql">验证</param>
        /// <returns>受影响行数</returns>
        public int Del(string sql)
        {
            // GetFilter is read before GetParamenters because the latter nulls the filter's model;
            // with no filter, sql runs as given with null parameters.
            sql = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetParamenters() : null;
            // The filter is cleared before execution, so even if the command fails the next call
            // on this thread starts without a filter.
            DBFilters.IFilter = null;
            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 更新Types实体
        /// </summary>
        /// <param name="model">Types实体对象</param>
        /// <param name="sql">Sql语句</param>
        /// <returns>影响行数</returns>
        public int Update(TypesModel model, string sql)
        {
            string mSql = string.Empty;
            // The filter appends its conditions after the caller's SET clause; for example "UPDATE
            // Types SET TypeNameCN=@TypeNameCN" with Id "5" becomes "... WHERE 1=1  AND Id = @Id".
            mSql = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetFilter(sql) : sql;
            // Model parameters come from the unfiltered sql and are listed first, so on a shared
            // name the model value wins over the filter value. Without a filter an empty array is
            // appended instead of null, because AppendParam enumerates both arrays.
            OleDbParameter[] mParameters = OleDbHelper.AppendParam(GetModelParameters(model, sql), (DBFilters.IFilter != null) ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;

            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, mSql, mParameters);
        }

        /// <summary>
        /// 获得Types实体
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>Types实体</returns>
        public TypesModel GetInfo(string sql)
        {
            // Here the filter is still set while the reader runs; it is cleared only after the
            // reader closes.
            sql = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader mIDataReader = OBNERIO.DALHelper.DbHelper.ExecuteReader(CommandType.Text, sql, parameters);
            TypesModel model = null;

            // Every row overwrites model, so the result holds the last row read, or null when none
            // match.
            while (mIDataReader.Read())
            {
                model = new TypesModel();
                FillModel.FillModels(model, mIDataReader);
            }
            mIDataReader.Close();
            DBFilters.IFilter = null;

            return model;
        }

        /// <summary>
        /// 获得Types列表
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>Types列表</returns>
        public DataTable GetList(string sql)
        {
            sql = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return OBNERIO.DALHelper.DbHelper.ExecuteTable(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 获得Types列表
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <param name="sqlcount">查询总行数语句</param>
        /// <param name="PageIndex">当前页数</param>
        /// <param name="PageSize">每页行数</param>
        /// <param name="RecordCount">总行数</param>
        /// <param name="PageCount">总页数</param>
        /// <returns>Types列表</returns>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            // Out parameters must be assigned, and PageCount's 1 is the starting value handed by
            // ref to ExecutePage.
            PageCount = 1; RecordCount = 0;
            // Passing an empty string makes GetFilter add no WHERE 1=1, so the outer query supplies
            // it before the " AND ..." conditions and any ORDER BY.
            string mRecordFilter = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // Example: PageIndex 3 and PageSize 10 give TOP 10 over TOP 30. The text requires
            // ExtOrderExpression1 and ExtOrderExpression2 to be columns of the inner query, which
            // takes the filter's conditions too, so that the pages are cut from the filtered rows.
            sql = string.Format("SELECT * FROM (SELECT TOP {0}  * FROM (SELECT TOP {1} * FROM ({2}) AS CmmMainTableT ORDER BY CmmMainTableT.ExtOrderExpression1) AS CmmMainTableN ORDER BY CmmMainTableN.ExtOrderExpression2) CmmMainTable WHERE 1=1 {3}", PageSize, PageSize * PageIndex, (DBFilters.IFilter != null) ? DBFilters.IFilter.GetFilter(sql) : sql, mRecordFilter);

            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = (DBFilters.IFilter != null) ? Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // One parameter list, built after all three GetFilter calls, is shared by the count
            // query and the page query.
            OleDbParameter[] parameters = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;

            // The cast expects an Int32 scalar; a null result or a value of another type makes it
            // throw.
            RecordCount = (int)OBNERIO.DALHelper.DbHelper.ExecuteScalar(CommandType.Text, sqlcount, parameters);
            // The already wrapped sql, the page position and the total are passed on, and DbHelper
            // receives PageCount by ref.
            return OBNERIO.DALHelper.DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, parameters);
        }

        /// <summary>
        /// 获得Types总行数
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <returns>Types总行数</returns>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = (DBFilters.IFilter != null) ? Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            // Example: with a filter, "SELECT COUNT(*) FROM Types" becomes "... WHERE 1=1  AND
            // Belong = @Belong ORDER BY OrderSort" and the regex strips the trailing ORDER BY; a
            // tail containing a parenthesis is kept.
            OleDbParameter[] parameters = (DBFilters.IFilter != null) ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // The scalar must be a boxed Int32; null or another numeric type makes the cast throw.
            return (int)OBNERIO.DALHelper.DbHelper.ExecuteScalar(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 获得OleDbParameter参数
        /// </summary>
        /// <param name="model">Types实体</param>
        /// <param name="sql">Sql语句</param>
        /// <returns>OleDbParameter参数</returns>
        public OleDbParameter[] GetModelParameters(TypesModel model, string sql)
        {
            // Parameters follow these checks' fixed order, not their order in sql; OleDb binds by
            // position, so the placeholders in sql must appear in this same order.
            System.Collections.ArrayList mArrayList = new System.Collections.ArrayList();
            // This is a plain case-sensitive substring test, so "@Id" also matches any longer name
            // beginning with it.
            if (sql.IndexOf("@AddTime") != -1)
            {
				// With Size 0 and a Date, Integer or Boolean type, the model value is assigned
				// without a length check.
				mArrayList.Add(OleDbHelper.AddParam("@AddTime" , model.AddTime , OleDbType.Date, 0));
            }
            if (sql.IndexOf("@Belong") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@Belong" , model.Belong , OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@Id") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@Id" , model.Id , OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@OrderSort") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@OrderSort" , model.OrderSort , OleDbType.Integer, 0));
            }
            if (sql.IndexOf("@TypeDescriptionCN") != -1)
            {
				// VarChar values are cut to the given size, so a 250-character TypeDescriptionCN
				// is sent as its first 200 characters.
				mArrayList.Add(OleDbHelper.AddParam("@TypeDescriptionCN" , model.TypeDescriptionCN , OleDbType.VarChar, 200));
            }
            if (sql.IndexOf("@TypeDescriptionUS") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@TypeDescriptionUS" , model.TypeDescriptionUS , OleDbType.VarChar, 200));
            }
            if (sql.IndexOf("@TypeNameCN") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@TypeNameCN" , model.TypeNameCN , OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@TypeNameUS") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@TypeNameUS" , model.TypeNameUS , OleDbType.VarChar, 50));
            }
            if (sql.IndexOf("@UpdateTime") != -1)
            {
				mArrayList.Add(OleDbHelper.AddParam("@UpdateTime" , model.UpdateTime , OleDbType.Date, 0));
            }
            if (sql.IndexOf("@ViewFlag") != -1)
            {
				// The Boolean case assigns the value unchanged, so the 2 only sets the declared
				// parameter size.
				mArrayList.Add(OleDbHelper.AddParam("@ViewFlag" , model.ViewFlag , OleDbType.Boolean, 2));
            }

            // Copies the ArrayList into a typed OleDbParameter array; the count is zero when sql
            // names no known parameter.
            Array mArray = Array.CreateInstance(typeof(OleDbParameter),mArrayList.Count);
            mArrayList.CopyTo(mArray,0);
            return (mArray as OleDbParameter[]);
        }
        #endregion

        /// <summary>
        /// 过滤对象
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            #region 字段
            /// <summary>
            /// Each non-empty property of this reference model becomes one equality condition;
            /// GetParamenters replaces it with null after use.
            /// </summary>
            private TypesModel _model = new TypesModel();
            /// <summary>
            /// ViewFlag is the only condition controlled by a switch rather than by the model value
            /// being non-empty.
            /// </summary>
            private bool _IsViewFlag = false;
            private string[] mOrderByField = null;
            private string mOrderBySort;
            /// <summary>
            /// Accepts a column as a word or bracketed name, optionally dotted, e.g. "t.[Type Name]
            /// DESC". Anything else, such as a semicolon or a comma, fails the match.
            /// </summary>
            private static readonly Regex mOrderByFieldRegex = new Regex(@"^\s*(\[[^\[\]]+\]|\w+)(\.(\[[^\[\]]+\]|\w+))*(\s+(ASC|DESC))?\s*$", RegexOptions.IgnoreCase);
            #endregion

            #region 公共属性
            /// <summary>
            /// 参考实体
            /// </summary>
            public TypesModel model
            {
                get { return _model; }
                set { _model = value; }
            }

            /// <summary>
            /// ViewFlag为true时查询过滤条件
            /// </summary>
            public bool IsViewFlag
            {
                get { return _IsViewFlag; }
                set { _IsViewFlag = value; }
            }

            /// <summary>
            /// 排序字段
            /// </summary>
            public string[] OrderByField
            {
                get { return mOrderByField; }
                set { mOrderByField = value; }
            }
            /// <summary>
            /// 排序方式
            /// </summary>
            public string OrderBySort
            {
                get { return mOrderBySort; }
                set { mOrderBySort = value; }
            }

            #endregion

            #region IFilter Member

            /// <summary>
            /// 获取过滤条件:
            /// 用法:如果实体中相应属性为Null则此过滤条件不被采用;
            /// 如果IsViewFlag设置为true,则ViewFlag属性则被强制采用并做为查询条件.
            /// </summary>
            /// <param name="sql">sql条件</param>
            /// <returns>过滤条件</returns>
            public override string GetFilter(string sql)
            {
                StringBuilder mStringBuilder = new StringBuilder();
                mStringBuilder.Append(sql);
                // WHERE 1=1 is added only when sql is non-empty and " where " is not found at
                // index 1 or later, so every later condition can start with AND. An empty sql gets
                // bare " AND ..." fragments.
                if (!string.IsNullOrEmpty(sql) && sql.ToLower().IndexOf(" where ") < 1)
                    mStringBuilder.Append(" WHERE 1=1 ");
                // Example: sql "SELECT * FROM Types" with only Belong "3" set gives "SELECT * FROM
                // Types WHERE 1=1  AND Belong = @Belong".
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "AddTime"));
                }
                if (!string.IsNullOrEmpty(model.Belong))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "Belong"));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(model.OrderSort))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "OrderSort"));
                }
                if (!string.IsNullOrEmpty(model.TypeDescriptionCN))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "TypeDescriptionCN"));
                }
                if (!string.IsNullOrEmpty(model.TypeDescriptionUS))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "TypeDescriptionUS"));
                }
                if (!string.IsNullOrEmpty(model.TypeNameCN))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "TypeNameCN"));
                }
                if (!string.IsNullOrEmpty(model.TypeNameUS))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "TypeNameUS"));
                }
                if (!string.IsNullOrEmpty(model.UpdateTime))
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "UpdateTime"));
                }
                // ViewFlag is added whenever IsViewFlag is true, whatever the model's ViewFlag
                // holds.
                if (IsViewFlag)
                {
                    mStringBuilder.Append(string.Format(" AND {0} = @{0}", "ViewFlag"));
                }
                if (OrderByField != null && OrderByField.Length > 0)
                {
                    string mStrExpression = string.Empty;
                    for (int mIntIndex = 0; mIntIndex < OrderByField.Length; mIntIndex++)
                    {
                        // A null or non-matching entry throws ArgumentException, so no ORDER BY
                        // text is produced from it.
                        if (OrderByField[mIntIndex] == null || !mOrderByFieldRegex.IsMatch(OrderByField[mIntIndex]))
                            throw new ArgumentException("Invalid order by field.", "OrderByField");
                        // Fields are joined with commas; for example {"OrderSort", "Id DESC"}
                        // gives "OrderSort,Id DESC".
                        mStrExpression += OrderByField[mIntIndex];
                        if (mIntIndex < OrderByField.Length - 1)
                            mStrExpression += ",";

                    }
                    // An empty or null OrderBySort leaves a trailing space and the database's
                    // default direction; only ASC or DESC, in any case, is accepted.
                    string mStrSort = (OrderBySort == null) ? string.Empty : OrderBySort.Trim();
                    if (mStrSort.Length > 0
                        && !string.Equals(mStrSort, "ASC", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(mStrSort, "DESC", StringComparison.OrdinalIgnoreCase))
                        throw new ArgumentException("Invalid order by sort.", "OrderBySort");
                    // ORDER BY goes last, after all conditions, which lets the count methods cut
                    // it off with their trailing-text regex.
                    mStringBuilder.Append(" ORDER BY " + mStrExpression + " " + mStrSort);
                }
                return mStringBuilder.ToString();
            }
            /// <summary>
            /// 获取参与过滤DbParameter参数
            /// </summary>
            /// <returns>参与过滤DbParameter参数</returns>
            public override OleDbParameter[] GetParamenters()
            {
                // These checks run in the same order and on the same properties as in GetFilter,
                // so the parameters line up with the conditions it appended, including @ViewFlag.
                System.Collections.ArrayList mArrayList = new System.Collections.ArrayList();
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(model.Belong))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@Belong", model.Belong, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.OrderSort))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.TypeDescriptionCN))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@TypeDescriptionCN", model.TypeDescriptionCN, OleDbType.VarChar, 200));
                }
                if (!string.IsNullOrEmpty(model.TypeDescriptionUS))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@TypeDescriptionUS", model.TypeDescriptionUS, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.TypeNameCN))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@TypeNameCN", model.TypeNameCN, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.TypeNameUS))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@TypeNameUS", model.TypeNameUS, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.UpdateTime))
                {
                    mArrayList.Add(OleDbHelper.AddParam("@UpdateTime", model.UpdateTime, OleDbType.Date, 0));
                }
                if (IsViewFlag)
                {
                    mArrayList.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));
                }
                // The model is dropped once the parameters are built; calling GetFilter or
                // GetParamenters again before model is set would dereference null and throw.
                model = null;
                Array mArray = Array.CreateInstance(typeof(OleDbParameter), mArrayList.Count);
                mArrayList.CopyTo(mArray, 0);
                return (mArray as OleDbParameter[]);
            }
            #endregion
        }
    }
}
