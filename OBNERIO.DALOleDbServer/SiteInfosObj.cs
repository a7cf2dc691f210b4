/*
 * Reads and writes site-information records held in SiteInfosModel through OLE DB, running
 * caller-written SQL with parameters taken from the model or from a FileterSql placed in
 * DBFilters.IFilter. Filtered methods append the filter's conditions with GetFilter, take the
 * matching parameters with GetParamenters, then set DBFilters.IFilter to null. The filter's clause
 * list and its parameter list are built by parallel field-by-field tests in one fixed order.
 * Because OLE DB binds by position, those two lists must stay in step whenever a field is added or
 * removed. Here the ORDER BY columns arrive as one comma-separated string.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using OBNERIO.Common;
using OBNERIO.DALFactory;
using OBNERIO.DALHelper;
using OBNERIO.Model;

namespace OBNERIO.DALOleDbServer
{
    public class SiteInfosObj : DbBase, ISiteInfos
    {
        #region 常用方法

        /// <summary>
        /// Parameters come only from the model; no filter is applied or cleared.
        /// </summary>
        public int Add(SiteInfosModel model, string sql)
        {
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        /// <summary>
        /// With no filter, sql runs as given with null parameters. With a filter, its conditions
        /// are appended after the end of sql.
        /// </summary>
        public int Del(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paramenters);
        }

        public int Update(SiteInfosModel model, string sql)
        {
            string strSql = string.Empty;
            strSql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // The unfiltered sql is scanned for model placeholders, so filter clauses such as '
            // AND Id = @Id' add no model parameter. Model parameters are placed ahead of filter
            // parameters, matching the order in which their placeholders appear in strSql.
            OleDbParameter[] paramenters = OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, paramenters);
        }

        public SiteInfosModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // GetParamenters has already nulled the filter's model when the reader opens.
            // DBFilters.IFilter itself is cleared only after reading.
            IDataReader rs = DbHelper.ExecuteReader(CommandType.Text, sql, paramenters);
            SiteInfosModel model = null;
            // A new model is filled for each row, so with several matches the last row is
            // returned. With no match, null is returned.
            while (rs.Read())
            {
                model = new SiteInfosModel();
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
        /// sql must be a format string taking PageSize at {0}, the skip count
        /// PageSize*(PageIndex-1) at {1}, and the filter text at both {2} and {3}; PageIndex 1
        /// skips 0 rows. Any other braces in sql are read by string.Format as well.
        /// </summary>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            PageCount = 1;
            RecordCount = 0;
            // The filter is built against an empty string, so only ' WHERE 1=1 ', its AND clauses
            // and any ORDER BY are spliced into the page query.
            string strFilter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            sql = string.Format(sql, PageSize, PageSize * (PageIndex - 1), strFilter, strFilter);
            // GetFilter is called a second time, on the count query. Both calls must happen before
            // GetParamenters clears the model.
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // RecordCount comes from running sqlcount with the filter's parameters, and the same
            // array is then reused for the page query. The cast throws unless the scalar is a
            // boxed int.
            RecordCount = (int) DbHelper.ExecuteScalar(CommandType.Text, sqlcount, paramenters);
            return DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, paramenters);
        }

        /// <summary>
        /// Counts using the caller's sql with the filter text appended at its end. A trailing '
        /// ORDER BY ' with no parentheses after it is cut, so '... WHERE 1=1  ORDER BY SortId ASC'
        /// becomes '... WHERE 1=1 '.
        /// </summary>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            OleDbParameter[] paramenters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return (int) DbHelper.ExecuteScalar(CommandType.Text, sql, paramenters);
        }

        /// <summary>
        /// Each placeholder found in sql by substring search yields one parameter, in the fixed
        /// order below. The placeholder order in sql must match that order for positional binding.
        /// </summary>
        public OleDbParameter[] GetModelParameters(SiteInfosModel model, string sql)
        {
            System.Collections.ArrayList parmArray = new System.Collections.ArrayList();

		#region 添加参数

        // Names are checked against the raw sql text, so a placeholder inside a string literal
        // still adds a parameter.
        if (sql.IndexOf("@AddressCN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@AddressCN", model.AddressCN, OleDbType.VarChar, 50));
        if (sql.IndexOf("@AddressUS") != -1)
		parmArray.Add(OleDbHelper.AddParam("@AddressUS", model.AddressUS, OleDbType.VarChar, 50));
        // The flags pass their model value with type Boolean and size 2.
        if (sql.IndexOf("@CheckMessages") != -1)
		parmArray.Add(OleDbHelper.AddParam("@CheckMessages", model.CheckMessages, OleDbType.Boolean, 2));
        if (sql.IndexOf("@CompanyNameCN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@CompanyNameCN", model.CompanyNameCN, OleDbType.VarChar, 50));
        if (sql.IndexOf("@CompanyNameUS") != -1)
		parmArray.Add(OleDbHelper.AddParam("@CompanyNameUS", model.CompanyNameUS, OleDbType.VarChar, 50));
        if (sql.IndexOf("@Email") != -1)
		parmArray.Add(OleDbHelper.AddParam("@Email", model.Email, OleDbType.VarChar, 50));
        if (sql.IndexOf("@Fax") != -1)
		parmArray.Add(OleDbHelper.AddParam("@Fax", model.Fax, OleDbType.VarChar, 50));
        if (sql.IndexOf("@IcpNumber") != -1)
		parmArray.Add(OleDbHelper.AddParam("@IcpNumber", model.IcpNumber, OleDbType.VarChar, 50));
        if (sql.IndexOf("@Id") != -1)
		parmArray.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
        // The long descriptions are sent as LongVarChar with size 0, while most text fields here
        // are VarChar with size 50.
        if (sql.IndexOf("@SiteDescriptionCN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteDescriptionCN", model.SiteDescriptionCN, OleDbType.LongVarChar, 0));
        if (sql.IndexOf("@SiteDescriptionUS") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteDescriptionUS", model.SiteDescriptionUS, OleDbType.LongVarChar, 0));
        if (sql.IndexOf("@SiteKeyCN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteKeyCN", model.SiteKeyCN, OleDbType.VarChar, 50));
        if (sql.IndexOf("@SiteKeyUS") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteKeyUS", model.SiteKeyUS, OleDbType.VarChar, 50));
        if (sql.IndexOf("@SiteTitleCN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteTitleCN", model.SiteTitleCN, OleDbType.VarChar, 50));
        if (sql.IndexOf("@SiteTitleUS") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteTitleUS", model.SiteTitleUS, OleDbType.VarChar, 50));
        if (sql.IndexOf("@SiteUrl") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SiteUrl", model.SiteUrl, OleDbType.VarChar, 50));
        if (sql.IndexOf("@SystemSN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@SystemSN", model.SystemSN, OleDbType.VarChar, 50));
        if (sql.IndexOf("@Telephone") != -1)
		parmArray.Add(OleDbHelper.AddParam("@Telephone", model.Telephone, OleDbType.VarChar, 50));
        if (sql.IndexOf("@ViewFlagCN") != -1)
		parmArray.Add(OleDbHelper.AddParam("@ViewFlagCN", model.ViewFlagCN, OleDbType.Boolean, 2));
        if (sql.IndexOf("@ViewFlagUS") != -1)
		parmArray.Add(OleDbHelper.AddParam("@ViewFlagUS", model.ViewFlagUS, OleDbType.Boolean, 2));
        if (sql.IndexOf("@ZipCode") != -1)
		parmArray.Add(OleDbHelper.AddParam("@ZipCode", model.ZipCode, OleDbType.VarChar, 50));

        #endregion

            // The typed array lets the 'as' cast succeed. An empty ArrayList yields a zero-length
            // array.
            Array paramArray = System.Array.CreateInstance(typeof(OleDbParameter), parmArray.Count);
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
            /// A new filter holds an empty SiteInfosModel and so adds no conditions. GetParamenters
            /// replaces it with null, so reusing the filter needs a fresh model.
            /// </summary>
            private SiteInfosModel _model = new SiteInfosModel();
            public SiteInfosModel model { get { return _model; } set { _model = value; } }

            /// <summary>
            /// One comma-separated string, for example 'SortId, Id'. GetFilter splits, trims and
            /// checks each part before writing ORDER BY.
            /// </summary>
            private string mOrderByField;
            public string OrderByField { get { return mOrderByField; } set { mOrderByField = value; } }

            private string mOrderBySort;
            public string OrderBySort { get { return mOrderBySort; } set { mOrderBySort = value; } }

            /// <summary>
            /// Rejects spaces, quotes, parentheses and other punctuation, so a part such as 'Id
            /// desc' or 'LEN(Id)' cancels the ORDER BY.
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
            /// Only ASC or DESC survive, in any case and with surrounding spaces; any other value
            /// writes no direction.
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

                // Looks for ' where ' with spaces on both sides anywhere after index 0 of the
                // lower-cased text. 'SELECT * FROM T WHERE Id>0' already qualifies, so no second
                // WHERE is added and the AND clauses extend the existing condition.
                if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1)
                    strSql.Append(" WHERE 1=1 ");

                       // Each test here must match a test in GetParamenters, field for field and
                       // in the same order, or placeholders and parameters shift out of position.
                       if (!string.IsNullOrEmpty(model.AddressCN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "AddressCN"));
                       }

                       if (!string.IsNullOrEmpty(model.AddressUS))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "AddressUS"));
                       }

                       // CheckMessages and the view flags are tested as text: any non-empty
                       // string, 'False' included, adds a condition.
                       if (!string.IsNullOrEmpty(model.CheckMessages))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "CheckMessages"));
                       }

                       if (!string.IsNullOrEmpty(model.CompanyNameCN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "CompanyNameCN"));
                       }

                       if (!string.IsNullOrEmpty(model.CompanyNameUS))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "CompanyNameUS"));
                       }

                       if (!string.IsNullOrEmpty(model.Email))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "Email"));
                       }

                       if (!string.IsNullOrEmpty(model.Fax))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "Fax"));
                       }

                       if (!string.IsNullOrEmpty(model.IcpNumber))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "IcpNumber"));
                       }

                       if (!string.IsNullOrEmpty(model.Id))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "Id"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteDescriptionCN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteDescriptionCN"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteDescriptionUS))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteDescriptionUS"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteKeyCN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteKeyCN"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteKeyUS))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteKeyUS"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteTitleCN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteTitleCN"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteTitleUS))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteTitleUS"));
                       }

                       if (!string.IsNullOrEmpty(model.SiteUrl))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SiteUrl"));
                       }

                       if (!string.IsNullOrEmpty(model.SystemSN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "SystemSN"));
                       }

                       if (!string.IsNullOrEmpty(model.Telephone))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "Telephone"));
                       }

                       if (!string.IsNullOrEmpty(model.ViewFlagCN))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "ViewFlagCN"));
                       }

                       if (!string.IsNullOrEmpty(model.ViewFlagUS))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "ViewFlagUS"));
                       }

                       if (!string.IsNullOrEmpty(model.ZipCode))
                       {
                           strSql.Append(string.Format(" AND {0} = @{0}", "ZipCode"));
                       }

                

                if (!string.IsNullOrEmpty(OrderByField))
                {
                    // Splitting 'SortId,,Id' yields an empty middle part, which IsColumnName
                    // rejects.
                    string[] fields = OrderByField.Split(',');
                    bool validFields = true;
                    for (int i = 0; i < fields.Length; i++)
                    {
                        // Parts are trimmed in place, so 'SortId, Id' is joined back as
                        // 'SortId,Id'.
                        fields[i] = fields[i].Trim();
                        if (!IsColumnName(fields[i])) validFields = false;
                    }
                    // Any rejected part drops the ORDER BY entirely. Otherwise the direction is
                    // written once after the last column and, under SQL rules, applies only to
                    // that column. With no valid direction, the text ends in a trailing space.
                    if (validFields)
                        strSql.Append(" ORDER BY " + string.Join(",", fields) + " " + GetSortDirection(OrderBySort));
                }
                return strSql.ToString();
            }

            /// <summary>
            /// Creates parameters under the same non-empty tests and in the same order as
            /// GetFilter, so each placeholder GetFilter produced receives its value by position.
            /// </summary>
            public override OleDbParameter[] GetParamenters()
            {
                System.Collections.ArrayList aryParam = new System.Collections.ArrayList();

                       if (!string.IsNullOrEmpty(model.AddressCN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@AddressCN", model.AddressCN, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.AddressUS))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@AddressUS", model.AddressUS, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.CheckMessages))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@CheckMessages", model.CheckMessages, OleDbType.Boolean, 2));
                       }

                       if (!string.IsNullOrEmpty(model.CompanyNameCN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@CompanyNameCN", model.CompanyNameCN, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.CompanyNameUS))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@CompanyNameUS", model.CompanyNameUS, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.Email))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@Email", model.Email, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.Fax))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@Fax", model.Fax, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.IcpNumber))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@IcpNumber", model.IcpNumber, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.Id))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
                       }

                       if (!string.IsNullOrEmpty(model.SiteDescriptionCN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteDescriptionCN", model.SiteDescriptionCN, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SiteDescriptionUS))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteDescriptionUS", model.SiteDescriptionUS, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SiteKeyCN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteKeyCN", model.SiteKeyCN, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SiteKeyUS))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteKeyUS", model.SiteKeyUS, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SiteTitleCN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteTitleCN", model.SiteTitleCN, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SiteTitleUS))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteTitleUS", model.SiteTitleUS, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SiteUrl))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SiteUrl", model.SiteUrl, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.SystemSN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@SystemSN", model.SystemSN, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.Telephone))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@Telephone", model.Telephone, OleDbType.VarChar, 50));
                       }

                       if (!string.IsNullOrEmpty(model.ViewFlagCN))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@ViewFlagCN", model.ViewFlagCN, OleDbType.Boolean, 2));
                       }

                       if (!string.IsNullOrEmpty(model.ViewFlagUS))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@ViewFlagUS", model.ViewFlagUS, OleDbType.Boolean, 2));
                       }

                       if (!string.IsNullOrEmpty(model.ZipCode))
                       {
                           aryParam.Add(OleDbHelper.AddParam("@ZipCode", model.ZipCode, OleDbType.VarChar, 50));
                       }

                
                    // Converted to a typed OleDbParameter array, which is empty when no field is
                    // set.
                    Array paramArray = System.Array.CreateInstance(typeof(OleDbParameter), aryParam.Count);
                    aryParam.CopyTo(paramArray, 0);
                    // After this call the filter needs a new model before it can be reused. Every
                    // method that reads DBFilters.IFilter also sets it to null.
                    this.model = null;
                    return paramArray as OleDbParameter[];
            }

          
        }
        #endregion


    }

}
