/*
 * Runs caller-written SQL against records described by FlashModel through OLE DB, with parameters
 * drawn from the model or from the nested FileterSql filter. A caller places a FileterSql in
 * DBFilters.IFilter. Del, Update, GetInfo, both GetList overloads and GetCount then call GetFilter
 * to append WHERE, AND and ORDER BY text, call GetParamenters for the matching parameters, and set
 * DBFilters.IFilter to null, so one filter serves one call. GetFilter must run before
 * GetParamenters, which sets the filter's model to null.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using OBNERIO.Common;
using OBNERIO.DALFactory;
using OBNERIO.DALHelper;
using OBNERIO.Model;

namespace OBNERIO.DALOleDbServer
{
    public class FlashObj : DbBase, IFlash
    {
        #region 常用方法

        /// <summary>
        /// Uses only the model's parameters. DBFilters.IFilter is neither read nor cleared here, so
        /// a filter set earlier stays pending for the next call.
        /// </summary>
        public int Add(FlashModel model, string sql)
        {
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        public int Del(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paramenters);
        }

        public int Update(FlashModel model, string sql)
        {
            string strSql = string.Empty;
            strSql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // GetModelParameters scans the original sql rather than strSql, so the filter's AND
            // clauses add no model parameters. Model parameters go first because their
            // placeholders sit in sql, ahead of the clauses GetFilter appends, and OLE DB binds
            // parameters by position.
            OleDbParameter[] paramenters = OleDbHelper.AppendParam(GetModelParameters(model, sql),
                DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, paramenters);
        }

        public FlashModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader rs = DbHelper.ExecuteReader(CommandType.Text, sql, paramenters);
            FlashModel model = null;
            // Each row replaces model with a new instance, so the last row read is returned, or
            // null when there are no rows.
            while (rs.Read())
            {
                model = new FlashModel();
                FillModel.FillModels(model, rs);
            }
            rs.Close();
            DBFilters.IFilter = null;
            return model;
        }

        public DataTable GetList(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteTable(CommandType.Text, sql, paramenters);
        }

        /// <summary>
        /// sql is a format string: {0} gets PageSize, {1} the number of rows to skip, and {2} and
        /// {3} the same filter text. PageIndex 3 with PageSize 10 gives {0}=10 and {1}=20. The
        /// count query and the page query both receive the one parameter array.
        /// </summary>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount,
            out int PageCount)
        {
            PageCount = 1;
            RecordCount = 0;
            // On an empty string GetFilter returns only the generated text, beginning ' WHERE 1=1
            // '. With no filter, both slots get empty strings.
            string strFilter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            sql = string.Format(sql, PageSize, PageSize*(PageIndex - 1), strFilter, strFilter);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            RecordCount = (int) DbHelper.ExecuteScalar(CommandType.Text, sqlcount, paramenters);
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, paramenters);
        }

        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return (int) DbHelper.ExecuteScalar(CommandType.Text, sql, paramenters);
        }

        /// <summary>
        /// Adds a parameter for each field whose placeholder occurs anywhere in sql, found by
        /// substring search. Parameters come out in this fixed field order, regardless of
        /// placeholder order in sql. Because binding is positional, sql must use the placeholders
        /// in that order. No match gives an empty array.
        /// </summary>
        public OleDbParameter[] GetModelParameters(FlashModel model, string sql)
        {
            ArrayList parmArray = new ArrayList();

            #region 添加参数

            if (sql.IndexOf("@DescriptionCN") != -1)
                parmArray.Add(OleDbHelper.AddParam("@DescriptionCN", model.DescriptionCN, OleDbType.VarChar, 250));
            if (sql.IndexOf("@DescriptionUS") != -1)
                parmArray.Add(OleDbHelper.AddParam("@DescriptionUS", model.DescriptionUS, OleDbType.VarChar, 250));
            if (sql.IndexOf("@Id") != -1)
                parmArray.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
            if (sql.IndexOf("@LinkUrl") != -1)
                parmArray.Add(OleDbHelper.AddParam("@LinkUrl", model.LinkUrl, OleDbType.VarChar, 100));
            if (sql.IndexOf("@MaxPic") != -1)
                parmArray.Add(OleDbHelper.AddParam("@MaxPic", model.MaxPic, OleDbType.VarChar, 100));

            #endregion

            Array paramArray = Array.CreateInstance(typeof (OleDbParameter), parmArray.Count);
            parmArray.CopyTo(paramArray, 0);
            return paramArray as OleDbParameter[];
        }

        #endregion

        #region FileterSql 对象

        /// <summary>
        /// 过滤器
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            /// <summary>
            /// Starts as an empty FlashModel, so a fresh filter only adds ' WHERE 1=1 '. After
            /// GetParamenters sets it to null, both filter methods throw NullReferenceException
            /// until a model is assigned again.
            /// </summary>
            private FlashModel _model = new FlashModel();
            private string[] mOrderByField = null;
            private string mOrderBySort;

            public FlashModel model
            {
                get { return _model; }
                set { _model = value; }
            }

            public string[] OrderByField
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
            /// Allows only letters, digits, '_', '.', '[' and ']', so '[Flash].Id' passes but 'Id
            /// DESC' fails on its space. Null or empty input fails.
            /// </summary>
            private static bool IsColumnName(string name)
            {
                if (string.IsNullOrEmpty(name)) return false;
                foreach (char c in name)
                {
                    if (!char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != '[' && c != ']') return false;
                }
                return true;
            }

            /// <summary>
            /// ' desc ' becomes 'DESC'. Anything else gives an empty string, which leaves the
            /// database's default ascending order.
            /// </summary>
            private static string GetSortDirection(string sort)
            {
                if (string.IsNullOrEmpty(sort)) return string.Empty;
                string direction = sort.Trim().ToUpperInvariant();
                return direction == "ASC" || direction == "DESC" ? direction : string.Empty;
            }

            public override string GetFilter(string sql)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append(sql);

                // Added when sql is empty or its lower-cased text has no ' where ' past index 0,
                // so each condition below can begin with AND.
                if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1)
                    strSql.Append(" WHERE 1=1 ");

                if (!string.IsNullOrEmpty(model.DescriptionCN))
                {
                    strSql.Append(string.Format(" AND {0} = @{0}", "DescriptionCN"));
                }

                if (!string.IsNullOrEmpty(model.DescriptionUS))
                {
                    strSql.Append(string.Format(" AND {0} = @{0}", "DescriptionUS"));
                }

                if (!string.IsNullOrEmpty(model.Id))
                {
                    strSql.Append(string.Format(" AND {0} = @{0}", "Id"));
                }

                if (!string.IsNullOrEmpty(model.LinkUrl))
                {
                    strSql.Append(string.Format(" AND {0} = @{0}", "LinkUrl"));
                }

                if (!string.IsNullOrEmpty(model.MaxPic))
                {
                    strSql.Append(string.Format(" AND {0} = @{0}", "MaxPic"));
                }

                // One invalid or null entry drops the whole ORDER BY. The direction follows only
                // the last field, so {'SortId','Id'} with 'desc' gives 'ORDER BY SortId,Id DESC'
                // and SortId stays ascending.
                if (OrderByField != null && OrderByField.Length > 0)
                {
                    string strOrder = string.Empty;
                    bool validFields = true;
                    for (int i = 0; i < OrderByField.Length; i++)
                    {
                        string field = OrderByField[i] != null ? OrderByField[i].Trim() : null;
                        if (!IsColumnName(field)) validFields = false;
                        strOrder += field;
                        if (i < OrderByField.Length - 1) strOrder += ",";
                    }
                    if (validFields)
                        strSql.Append(" ORDER BY " + strOrder + " " + GetSortDirection(OrderBySort));
                }
                return strSql.ToString();
            }

            public override OleDbParameter[] GetParamenters()
            {
                ArrayList aryParam = new ArrayList();

                if (!string.IsNullOrEmpty(model.DescriptionCN))
                {
                    aryParam.Add(OleDbHelper.AddParam("@DescriptionCN", model.DescriptionCN, OleDbType.VarChar, 250));
                }

                if (!string.IsNullOrEmpty(model.DescriptionUS))
                {
                    aryParam.Add(OleDbHelper.AddParam("@DescriptionUS", model.DescriptionUS, OleDbType.VarChar, 250));
                }

                if (!string.IsNullOrEmpty(model.Id))
                {
                    aryParam.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }

                if (!string.IsNullOrEmpty(model.LinkUrl))
                {
                    aryParam.Add(OleDbHelper.AddParam("@LinkUrl", model.LinkUrl, OleDbType.VarChar, 100));
                }

                if (!string.IsNullOrEmpty(model.MaxPic))
                {
                    aryParam.Add(OleDbHelper.AddParam("@MaxPic", model.MaxPic, OleDbType.VarChar, 100));
                }


                Array paramArray = Array.CreateInstance(typeof (OleDbParameter), aryParam.Count);
                aryParam.CopyTo(paramArray, 0);
                // Clearing the model makes the filter single-use, which is why the paged GetList
                // calls GetFilter twice before calling this.
                this.model = null;
                return paramArray as OleDbParameter[];
            }
        }

        #endregion
    }
}
