/*
 * Runs SQL for news items against an OleDb database. Callers pass the statement text, and this
 * code binds the parameters and applies an optional filter. Add and Update take values from a
 * NewsModel for each @Name that appears in the SQL. Del, GetInfo, both GetList overloads and
 * GetCount read DBFilters.IFilter, append its conditions and ORDER BY, take its parameters and
 * then set it to null. The nested FileterSql builds that filter from the model's non-empty fields,
 * previous/next Id bounds and a list of sort fields. GetFilter has to run before GetParamenters,
 * because GetParamenters sets the model to null.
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
    public class NewsObj : DbBase, INews
    {
        /// <summary>
        /// Add does not read DBFilters.IFilter and does not clear it, so a filter set beforehand
        /// stays in place for the next filtered call.
        /// </summary>
        public int Add(NewsModel model, string sql)
        {
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        public int Del(string sql)
        {
            // GetFilter runs before GetParamenters, because GetParamenters sets the filter's model
            // to null and a later GetFilter would throw.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // The filter is cleared after use so it cannot affect a later call. With no filter,
            // paras is null and sql runs unchanged.
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paras);
        }

        public int Update(NewsModel model, string sql)
        {
            String newsql = String.Empty;
            // The filter text goes into newsql, but GetModelParameters scans the original sql, so
            // placeholders added only by the filter are not also bound from the model.
            newsql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // Model parameters come first, then filter parameters, following SET before WHERE in
            // the statement. OleDb binds by position, so this order must match the placeholders.
            // An empty array stands in when there is no filter.
            OleDbParameter[] oleDbParameters = OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, newsql, oleDbParameters);
        }

        public NewsModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, paras);
            NewsModel model = null;
            // Each row replaces model, so the last row read is returned. With no rows the result
            // is null.
            while (dr.Read())
            {
                model = new NewsModel();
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
            // RecordCount is replaced by the count query. PageCount starts at 1 and is passed by
            // ref to ExecutePage.
            PageCount = 1;
            RecordCount = 0;
            // Filtering an empty string adds no WHERE 1=1. The result holds only the " AND ..."
            // conditions and any ORDER BY for the template to place.
            string filter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // In the template, {0} is PageSize, {1} is the number of rows to skip, and {2} and {3}
            // both receive the filter text. For example, PageIndex 2 and PageSize 15 give {1} = 15
            // * (2 - 1) = 15, and PageIndex 1 always gives 0.
            sql = String.Format(sql, PageSize, (PageSize * (PageIndex - 1)), filter, filter);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // The parameters are read after both GetFilter calls, and the same array serves the
            // count query and the page query.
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

        /// <summary>
        /// Adds a parameter only when its name occurs in sql as a substring, using the type and
        /// size fixed here for each field. The output follows the order of these checks, so the
        /// SQL's placeholders have to appear in this same order. No matching names yields an empty
        /// array.
        /// </summary>
        public OleDbParameter[] GetModelParameters(NewsModel model, string sql)
        {
            System.Collections.ArrayList paras = new System.Collections.ArrayList();
            if (sql.IndexOf("@AddTime") != -1) paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
            if (sql.IndexOf("@ClickNumber") != -1) paras.Add(OleDbHelper.AddParam("@ClickNumber", model.ClickNumber, OleDbType.Integer, 0));
            if (sql.IndexOf("@ContentCN") != -1) paras.Add(OleDbHelper.AddParam("@ContentCN", model.ContentCN, OleDbType.LongVarChar, 0));
            if (sql.IndexOf("@ContentUS") != -1) paras.Add(OleDbHelper.AddParam("@ContentUS", model.ContentUS, OleDbType.LongVarChar, 0));
            if (sql.IndexOf("@GroupID") != -1) paras.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar, 50));
            // The substring test for "@Id" would also match any longer placeholder that begins
            // with @Id. None of the other names checked here do.
            if (sql.IndexOf("@Id") != -1) paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
            if (sql.IndexOf("@IntroductionCN") != -1) paras.Add(OleDbHelper.AddParam("@IntroductionCN", model.IntroductionCN, OleDbType.VarChar, 250));
            if (sql.IndexOf("@IntroductionUS") != -1) paras.Add(OleDbHelper.AddParam("@IntroductionUS", model.IntroductionUS, OleDbType.VarChar, 50));
            if (sql.IndexOf("@IsHot") != -1) paras.Add(OleDbHelper.AddParam("@IsHot", model.IsHot, OleDbType.Boolean, 2));
            if (sql.IndexOf("@MaxPic") != -1) paras.Add(OleDbHelper.AddParam("@MaxPic", model.MaxPic, OleDbType.VarChar, 50));
            if (sql.IndexOf("@MinPic") != -1) paras.Add(OleDbHelper.AddParam("@MinPic", model.MinPic, OleDbType.VarChar, 50));
            if (sql.IndexOf("@NewsNameCN") != -1) paras.Add(OleDbHelper.AddParam("@NewsNameCN", model.NewsNameCN, OleDbType.VarChar, 100));
            if (sql.IndexOf("@NewsNameUS") != -1) paras.Add(OleDbHelper.AddParam("@NewsNameUS", model.NewsNameUS, OleDbType.VarChar, 100));
            if (sql.IndexOf("@NewsType") != -1) paras.Add(OleDbHelper.AddParam("@NewsType", model.NewsType, OleDbType.Integer, 0));
            if (sql.IndexOf("@OrderSort") != -1) paras.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
            if (sql.IndexOf("@Source") != -1) paras.Add(OleDbHelper.AddParam("@Source", model.Source, OleDbType.Integer, 0));
            if (sql.IndexOf("@ViewFlag") != -1) paras.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));
            // Copies the ArrayList into a typed OleDbParameter[]. The as cast succeeds because the
            // element type was set at creation.
            Array paramArray = Array.CreateInstance(typeof(OleDbParameter), paras.Count);
            paras.CopyTo(paramArray, 0);
            return paramArray as OleDbParameter[];
        }

        /// <summary>
        /// Filter built from the non-empty string fields of model, plus Id bounds, a ViewFlag
        /// switch and ORDER BY fields. Because GetParamenters sets model to null, one instance
        /// serves one query.
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            /// <summary>
            /// Starts as a new NewsModel so callers can set model fields directly. It becomes null
            /// after GetParamenters.
            /// </summary>
            private NewsModel _model = new NewsModel();
            /// <summary>
            /// When true, a ViewFlag condition is added that compares model.ViewFlag.
            /// </summary>
            private bool _IsViewFlag = false;
            /// <summary>
            /// When set, IDPre and IDNext bound the Id below or above their own value. They
            /// themselves supply the parameter, not model.Id.
            /// </summary>
            private string mIDPre;
            private string mIDNext;
            /// <summary>
            /// Sort columns are joined with commas in array order. null or an empty array means no
            /// ORDER BY.
            /// </summary>
            private string[] mOrderByField = null;
            private string mOrderBySort;

            public NewsModel model
            {
                get { return _model; }
                set { _model = value; }
            }

            public bool IsViewFlag
            {
                get { return _IsViewFlag; }
                set { _IsViewFlag = value; }
            }
            public string IDPre
            {
                get { return mIDPre; }
                set { mIDPre = value; }
            }
            public string IDNext
            {
                get { return mIDNext; }
                set { mIDNext = value; }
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
            /// The joined field list may contain only word characters, whitespace, commas, dots and
            /// square brackets. sort must be empty, or asc or desc in any case with optional
            /// spaces. Anything else, such as a quote or semicolon, makes GetFilter drop the ORDER
            /// BY silently.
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
                // each condition can begin with AND. A " where " in a subquery counts as present.
                // An empty sql gets no WHERE, which the paging GetList relies on.
                if (!string.IsNullOrEmpty(sql) && sql.ToLower().IndexOf(" where ") < 1)
                    appendsql.Append(" WHERE 1=1 ");
                // Each non-empty field adds " AND Col = @Col". For example, GroupID set adds " AND
                // GroupID = @GroupID". GetParamenters adds the matching parameter at the same
                // position.
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "AddTime"));
                }
                if (!string.IsNullOrEmpty(model.ClickNumber))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "ClickNumber"));
                }
                if (!string.IsNullOrEmpty(model.ContentCN))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "ContentCN"));
                }
                if (!string.IsNullOrEmpty(model.ContentUS))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "ContentUS"));
                }
                if (!string.IsNullOrEmpty(model.GroupID))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "GroupID"));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "Id"));
                }
                // IDPre adds "Id < @Id" and IDNext adds "Id > @Id". If model.Id, IDPre and IDNext
                // are set together, three placeholders share the name @Id and are matched to their
                // values only by position.
                if (!string.IsNullOrEmpty(IDPre))
                {
                    appendsql.Append(String.Format(" AND {0} < @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(IDNext))
                {
                    appendsql.Append(String.Format(" AND {0} > @{0}", "Id"));
                }
                if (!string.IsNullOrEmpty(model.IntroductionCN))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "IntroductionCN"));
                }
                if (!string.IsNullOrEmpty(model.IntroductionUS))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "IntroductionUS"));
                }
                if (!string.IsNullOrEmpty(model.MaxPic))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "MaxPic"));
                }
                if (!string.IsNullOrEmpty(model.MinPic))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "MinPic"));
                }
                if (!string.IsNullOrEmpty(model.NewsNameCN))
                {
                    // NewsNameCN is the one substring match. A value of "expo" becomes NewsNameCN
                    // like '%'+@NewsNameCN+'%', matching any name that contains "expo". Every
                    // other field uses exact equality.
                    appendsql.Append(String.Format(" AND {0} like '%'+@{0}+'%'", "NewsNameCN"));
                }
                if (!string.IsNullOrEmpty(model.NewsNameUS))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "NewsNameUS"));
                }
                if (!string.IsNullOrEmpty(model.NewsType))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "NewsType"));
                }
                if (!string.IsNullOrEmpty(model.OrderSort))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "OrderSort"));
                }
                if (!string.IsNullOrEmpty(model.Source))
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "Source"));
                }
                if (IsViewFlag)
                {
                    appendsql.Append(String.Format(" AND {0} = @{0}", "ViewFlag"));
                }
                // For example, {"OrderSort", "Id"} becomes "OrderSort,Id", and the whole string is
                // then checked by IsSafeOrder together with OrderBySort.
                if (OrderByField != null && OrderByField.Length > 0)
                {
                    string orfield = string.Empty;
                    for (int i = 0; i < OrderByField.Length; i++)
                    {
                        orfield += OrderByField[i];
                        if (i < OrderByField.Length - 1)
                            orfield += ",";
                    }
                    // On a failed check the ORDER BY is left out, and the conditions above are
                    // kept.
                    if (IsSafeOrder(orfield, OrderBySort))
                        appendsql.Append(" ORDER BY " + orfield + " " + OrderBySort);
                }
                return appendsql.ToString();
            }
            /// <summary>
            /// Mirrors GetFilter check by check, so each parameter lands at the position of its
            /// placeholder.
            /// </summary>
            public override OleDbParameter[] GetParamenters()
            {
                System.Collections.ArrayList paras = new System.Collections.ArrayList();
                if (!string.IsNullOrEmpty(model.AddTime))
                {
                    paras.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
                }
                if (!string.IsNullOrEmpty(model.ClickNumber))
                {
                    paras.Add(OleDbHelper.AddParam("@ClickNumber", model.ClickNumber, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.ContentCN))
                {
                    paras.Add(OleDbHelper.AddParam("@ContentCN", model.ContentCN, OleDbType.LongVarChar, 0));
                }
                if (!string.IsNullOrEmpty(model.ContentUS))
                {
                    paras.Add(OleDbHelper.AddParam("@ContentUS", model.ContentUS, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.GroupID))
                {
                    paras.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.Id))
                {
                    paras.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                }
                // The IDPre and IDNext strings themselves become @Id parameters, at the same
                // positions as their conditions in GetFilter.
                if (!string.IsNullOrEmpty(IDPre))
                {
                    paras.Add(OleDbHelper.AddParam("@Id", IDPre, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(IDNext))
                {
                    paras.Add(OleDbHelper.AddParam("@Id", IDNext, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.IntroductionCN))
                {
                    paras.Add(OleDbHelper.AddParam("@IntroductionCN", model.IntroductionCN, OleDbType.VarChar, 250));
                }
                if (!string.IsNullOrEmpty(model.IntroductionUS))
                {
                    paras.Add(OleDbHelper.AddParam("@IntroductionUS", model.IntroductionUS, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.MaxPic))
                {
                    paras.Add(OleDbHelper.AddParam("@MaxPic", model.MaxPic, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.MinPic))
                {
                    paras.Add(OleDbHelper.AddParam("@MinPic", model.MinPic, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.NewsNameCN))
                {
                    paras.Add(OleDbHelper.AddParam("@NewsNameCN", model.NewsNameCN, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.NewsNameUS))
                {
                    paras.Add(OleDbHelper.AddParam("@NewsNameUS", model.NewsNameUS, OleDbType.VarChar, 50));
                }
                if (!string.IsNullOrEmpty(model.NewsType))
                {
                    paras.Add(OleDbHelper.AddParam("@NewsType", model.NewsType, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.OrderSort))
                {
                    paras.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
                }
                if (!string.IsNullOrEmpty(model.Source))
                {
                    paras.Add(OleDbHelper.AddParam("@Source", model.Source, OleDbType.Integer, 0));
                }
                // Gated by IsViewFlag, not by a string test, so the value bound is model.ViewFlag
                // as set on the model.
                if (IsViewFlag)
                {
                    paras.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean, 2));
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
