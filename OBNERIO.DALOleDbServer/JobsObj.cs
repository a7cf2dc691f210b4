/*
 * Runs caller-supplied SQL for JobsModel records against an OLE DB source and returns affected-row
 * counts, a model, DataTables or a count. Add and Update take values from a JobsModel for each
 * known placeholder found in the text. Every other operation, and the WHERE part of Update, comes
 * from the filter held in DBFilters.IFilter, which each of these methods reads once and then
 * clears. The nested FileterSql turns each non-empty field of its JobsModel into an equality
 * condition (a LIKE match for JobNameCN) and appends an optional checked ORDER BY. It yields the
 * matching parameters and then releases its model.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Collections;
using System.Reflection;
using OBNERIO.Model;
namespace OBNERIO.DALOleDbServer
{

	/// <summary>
	/// Declares no fields; the state shared between calls is the DBFilters.IFilter slot, which
	/// every method except Add sets back to null.
	/// </summary>
	public class JobsObj : DbBase, OBNERIO.DALFactory.IJobs
	{
	        
        /// <summary>
        /// 增加一条记录
        /// </summary>
        public int Add(JobsModel model, string sql)
        {
            // Values come only from the model, so any filter left in DBFilters.IFilter is neither
            // applied nor cleared by this call.
            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public int Del(string sql)
        {
            // The filter's conditions are appended to the DELETE text; without a filter, sql is
            // executed unchanged and with no parameters.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // The slot is cleared before executing, so even if the statement fails, the next call
            // does not pick up this filter.
            DBFilters.IFilter = null;
	        return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);  
        }
        
        /// <summary>
        /// 更改
        /// </summary>
        public int Update(JobsModel model, string sql)
        {
            string reSql = string.Empty;
            // GetModelParameters gets the original sql, so the model binds only placeholders the
            // caller typed; those written by GetFilter are bound by the filter's own parameters.
            reSql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // The model parameters come first and the filter parameters follow, matching the SET
            // part and then the WHERE conditions.
            OleDbParameter[] parameters =OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, reSql, parameters);
        }

        /// <summary>
        /// Get
        /// </summary>
        public JobsModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader dr = OBNERIO.DALHelper.DbHelper.ExecuteReader(CommandType.Text, sql, parameters);
            JobsModel model = null;
            // A later row overwrites the earlier model, so the last matching row is returned, and
            // null when nothing matches.
            while (dr.Read())
            {
                model = new JobsModel();
                Common.FillModel.FillModels(model, dr);
            }
            dr.Close();
            DBFilters.IFilter = null;
            return model;
        }

        /// <summary>
        /// GetList
        /// </summary>
        public DataTable GetList(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return  OBNERIO.DALHelper.DbHelper.ExecuteTable(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// GetList
        /// </summary>
        public DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            PageCount = 1;
            RecordCount = 0;
            // An empty argument makes GetFilter start with ' WHERE 1=1 ', so strWhere is a
            // complete WHERE clause followed by any ORDER BY.
            string strWhere = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // {0} gets PageSize, {1} the offset PageSize*(PageIndex-1), and {2} and {3} the same
            // strWhere. PageIndex 2 with PageSize 15 gives an offset of 15.
            sql = string.Format(sql, PageSize, PageSize * (PageIndex - 1), strWhere, strWhere);
            // This must run before GetParamenters, because GetParamenters sets the filter's model
            // to null and a later GetFilter would have no conditions to read.
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // The regex above cut ' ORDER BY ' and everything after it unless that tail holds a
            // parenthesis, so '... WHERE 1=1  ORDER BY AddTime DESC' ends at '... WHERE 1=1 '.
            // These same parameters are used for both the count and the page query.
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // ToString followed by int.Parse accepts whatever numeric type the count scalar comes
            // back as.
            RecordCount = int.Parse(OBNERIO.DALHelper.DbHelper.ExecuteScalar(CommandType.Text, sqlcount, parameters).ToString());
            // PageCount starts at 1 and goes in by ref, so its final value is whatever ExecutePage
            // leaves.
            return OBNERIO.DALHelper.DbHelper.ExecutePage(sql, PageIndex, PageSize, RecordCount, ref PageCount, parameters);
        }
        /// <summary>
        /// GetCount
        /// </summary>
        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // The direct cast needs the scalar to be a boxed Int32; the paged overload parses it
            // instead.
            return (int)OBNERIO.DALHelper.DbHelper.ExecuteScalar(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// GetParameters
        /// </summary>
        public OleDbParameter[] GetModelParameters(JobsModel model, string sql)
        {
            ArrayList paramList = new ArrayList();
			// Order here is fixed and alphabetical and does not follow the SQL text, while OLE DB
			// binds by position. An INSERT whose VALUES list '@JobNameCN, @AddTime' still gets
			// AddTime first and JobNameCN second, so placeholders in sql must follow this
			// sequence.
			if(sql.IndexOf("@AddTime") !=-1)  paramList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0));
			if(sql.IndexOf("@DescriptionCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@DescriptionCN", model.DescriptionCN, OleDbType.VarChar, 255));
			if(sql.IndexOf("@DescriptionUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@DescriptionUS", model.DescriptionUS, OleDbType.VarChar, 255));
			if(sql.IndexOf("@EducationCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@EducationCN", model.EducationCN, OleDbType.VarChar, 255));
			if(sql.IndexOf("@EducationUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@EducationUS", model.EducationUS, OleDbType.VarChar, 255));
			if(sql.IndexOf("@Id") !=-1)  paramList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
			if(sql.IndexOf("@JobNameCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@JobNameCN", model.JobNameCN, OleDbType.VarChar, 50));
			if(sql.IndexOf("@JobNameUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@JobNameUS", model.JobNameUS, OleDbType.VarChar, 50));
			if(sql.IndexOf("@Numbers") !=-1)  paramList.Add(OleDbHelper.AddParam("@Numbers", model.Numbers, OleDbType.VarChar, 50));
			if(sql.IndexOf("@OrderSort") !=-1)  paramList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
			// RequireCN and RequireUS are bound as LongVarChar with size 0, while the other text
			// fields are VarChar with a length.
			if(sql.IndexOf("@RequireCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@RequireCN", model.RequireCN, OleDbType.LongVarChar, 0));
			if(sql.IndexOf("@RequireUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@RequireUS", model.RequireUS, OleDbType.LongVarChar, 0));
			if(sql.IndexOf("@TypeCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@TypeCN", model.TypeCN, OleDbType.VarChar, 255));
			if(sql.IndexOf("@TypeUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@TypeUS", model.TypeUS, OleDbType.VarChar, 255));
			if(sql.IndexOf("@WorkExperienceCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@WorkExperienceCN", model.WorkExperienceCN, OleDbType.VarChar, 255));
			if(sql.IndexOf("@WorkExperienceUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@WorkExperienceUS", model.WorkExperienceUS, OleDbType.VarChar, 255));

            // The copy yields a typed array that is empty, not null, when sql names none of these
            // placeholders.
            Array paramArray = Array.CreateInstance(typeof(OleDbParameter), paramList.Count);
            paramList.CopyTo(paramArray, 0);
            return paramArray as OleDbParameter[];
        }
        


        #region 实现SQL接口定义
        /// <summary>
        /// 过滤条件 com.OBNERIO.Interface.IFilter接口的实现
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
             /// <summary>
            /// Model属性，此属性保存查询的条件值
            /// </summary>
            public JobsModel model
            {
                get { return _model; }
                set { _model = value; }
            }

			
            /// <summary>
            /// Starts empty, so a new filter adds no conditions or parameters until fields are set;
            /// GetParamenters later sets it to null.
            /// </summary>
            private JobsModel _model = new JobsModel();
            
            private string mOrderByField;
            private string mOrderBySort;


            /// <summary>
            /// 根据指定字段排序
            /// </summary>
            public string OrderByField {
                 get { return mOrderByField; }
                set { mOrderByField = value; }
            }

            /// <summary>
            /// 指定字段排序的方式
            /// </summary>
            public string OrderBySort {
                 get { return mOrderBySort; }
                set { mOrderBySort = value; }
            }

            /// <summary>
            /// Field must name, after trimming, a public instance property of JobsModel (ignoring
            /// case), and sort must be blank, ASC or DESC in any case. 'addtime' with 'Desc'
            /// passes; any other sort word skips the ordering entirely.
            /// </summary>
            private static bool IsOrderByValid(string field, string sort)
            {
                if (typeof(JobsModel).GetProperty(field.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) == null) return false;
                if (string.IsNullOrEmpty(sort) || sort.Trim().Length == 0) return true;
                return string.Equals(sort.Trim(), "ASC", StringComparison.OrdinalIgnoreCase) || string.Equals(sort.Trim(), "DESC", StringComparison.OrdinalIgnoreCase);
            }

             /// <summary>
             /// 重写动态获取WHERE条件的类，如果传入为空，则以该类型中条件字段的全匹配为查询
             /// </summary>
             /// <param name="sql">SQL查询语句前部分</param>
             public override string GetFilter(string sql) 
             {
                 StringBuilder sWhere = new StringBuilder();
                 sWhere.Append(sql);
                 // The test runs on a lower-cased copy and needs ' where ' with spaces at index 1
                 // or later; otherwise ' WHERE 1=1 ' is added so that every condition below can
                 // begin with AND.
                 if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1) sWhere.Append(" WHERE 1=1 ");
                 // Each non-empty field adds one condition, in this order; a null or empty field
                 // is not filtered at all.
                 if (!string.IsNullOrEmpty(model.AddTime)) { sWhere.Append(string.Format(" AND {0} = @{0}", "AddTime")); }
				 if (!string.IsNullOrEmpty(model.DescriptionCN)) { sWhere.Append(string.Format(" AND {0} = @{0}", "DescriptionCN")); }
				 if (!string.IsNullOrEmpty(model.DescriptionUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "DescriptionUS")); }
				 if (!string.IsNullOrEmpty(model.EducationCN)) { sWhere.Append(string.Format(" AND {0} = @{0}", "EducationCN")); }
				 if (!string.IsNullOrEmpty(model.EducationUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "EducationUS")); }
				 if (!string.IsNullOrEmpty(model.Id)) { sWhere.Append(string.Format(" AND {0} = @{0}", "Id")); }
				 // Only JobNameCN matches as a substring, with % wrapped around the value in the
				 // SQL itself, while JobNameUS stays an exact match.
				 if (!string.IsNullOrEmpty(model.JobNameCN)) { sWhere.Append(string.Format(" AND {0} like '%'+@{0}+'%'", "JobNameCN")); }
				 if (!string.IsNullOrEmpty(model.JobNameUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "JobNameUS")); }
				 if (!string.IsNullOrEmpty(model.Numbers)) { sWhere.Append(string.Format(" AND {0} = @{0}", "Numbers")); }
				 if (!string.IsNullOrEmpty(model.OrderSort)) { sWhere.Append(string.Format(" AND {0} = @{0}", "OrderSort")); }
				 if (!string.IsNullOrEmpty(model.RequireCN)) { sWhere.Append(string.Format(" AND {0} = @{0}", "RequireCN")); }
				 if (!string.IsNullOrEmpty(model.RequireUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "RequireUS")); }
				 if (!string.IsNullOrEmpty(model.TypeCN)) { sWhere.Append(string.Format(" AND {0} = @{0}", "TypeCN")); }
				 if (!string.IsNullOrEmpty(model.TypeUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "TypeUS")); }
				 if (!string.IsNullOrEmpty(model.WorkExperienceCN)) { sWhere.Append(string.Format(" AND {0} = @{0}", "WorkExperienceCN")); }
				 if (!string.IsNullOrEmpty(model.WorkExperienceUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "WorkExperienceUS")); }
                
				// There is a single ordering option here. OrderByField 'OrderSort' with
				// OrderBySort 'ASC' ends the text with ' ORDER BY OrderSort ASC', and a pair that
				// fails the check adds nothing.
				if(!string.IsNullOrEmpty(OrderByField) && IsOrderByValid(OrderByField, OrderBySort)){sWhere.Append(" ORDER BY " + OrderByField +" "+OrderBySort);}
				
                return sWhere.ToString();
             }

             /// <summary>
             /// 为GetFilter()生成的WHERE条件进行赋值及类型声明（如果传入的WHERE条件有变量赋值，则匹配赋值。GetFilter()和GetParameters()实现不对应则引发错误）
             /// </summary>
             /// <returns>DbType对象</returns>
             public override OleDbParameter[] GetParamenters()
             {
                 ArrayList paramList = new ArrayList();

				 // Each test mirrors one in GetFilter, in the same sequence, so the parameters
				 // match the written placeholders in both count and position.
				 if(!string.IsNullOrEmpty(model.AddTime)) { paramList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date, 0)); }
				 if(!string.IsNullOrEmpty(model.DescriptionCN)) { paramList.Add(OleDbHelper.AddParam("@DescriptionCN", model.DescriptionCN, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.DescriptionUS)) { paramList.Add(OleDbHelper.AddParam("@DescriptionUS", model.DescriptionUS, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.EducationCN)) { paramList.Add(OleDbHelper.AddParam("@EducationCN", model.EducationCN, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.EducationUS)) { paramList.Add(OleDbHelper.AddParam("@EducationUS", model.EducationUS, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.Id)) { paramList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0)); }
				 if(!string.IsNullOrEmpty(model.JobNameCN)) { paramList.Add(OleDbHelper.AddParam("@JobNameCN", model.JobNameCN, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.JobNameUS)) { paramList.Add(OleDbHelper.AddParam("@JobNameUS", model.JobNameUS, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.Numbers)) { paramList.Add(OleDbHelper.AddParam("@Numbers", model.Numbers, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.OrderSort)) { paramList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0)); }
				 if(!string.IsNullOrEmpty(model.RequireCN)) { paramList.Add(OleDbHelper.AddParam("@RequireCN", model.RequireCN, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.RequireUS)) { paramList.Add(OleDbHelper.AddParam("@RequireUS", model.RequireUS, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.TypeCN)) { paramList.Add(OleDbHelper.AddParam("@TypeCN", model.TypeCN, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.TypeUS)) { paramList.Add(OleDbHelper.AddParam("@TypeUS", model.TypeUS, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.WorkExperienceCN)) { paramList.Add(OleDbHelper.AddParam("@WorkExperienceCN", model.WorkExperienceCN, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.WorkExperienceUS)) { paramList.Add(OleDbHelper.AddParam("@WorkExperienceUS", model.WorkExperienceUS, OleDbType.VarChar, 50)); }
				// After this the filter cannot be reused: its model is null, so calling GetFilter
				// or GetParamenters again throws as soon as a property is read.
				model = null;
                Array paramArray = Array.CreateInstance(typeof(OleDbParameter), paramList.Count);
                paramList.CopyTo(paramArray, 0);
                return paramArray as OleDbParameter[];
             }
        }
        #endregion
	}
}
