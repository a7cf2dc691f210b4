/*
 * Reads and writes category rows over OLE DB, running SQL text that callers pass in. Add and
 * Update bind model values by finding known placeholder names in that text. Del, Update, GetInfo,
 * both GetList overloads and GetCount also take whatever filter sits in DBFilters.IFilter: they
 * append its WHERE conditions and ORDER BY, take its parameters, then set the slot back to null.
 * The nested FileterSql is that filter for categories. Its model, ClassListLike and ordering
 * options decide which conditions and parameters appear, and it empties its own model once its
 * parameters are taken.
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
	/// Data access for categories. It uses the same shared-filter rules as the jobs class,
	/// including the order in which GetFilter and GetParamenters are called.
	/// </summary>
	public class ClassifyObj : DbBase, OBNERIO.DALFactory.IClassify
	{
	        
        /// <summary>
        /// 增加一条记录
        /// </summary>
        public int Add(ClassifyModel model, string sql)
        {
            // No filter is read here, so DBFilters.IFilter is neither applied nor cleared; every
            // value comes from GetModelParameters, which binds only placeholders written in sql.
            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public int Del(string sql)
        {
            // A filter appends its conditions to the DELETE text; with none, sql runs exactly as
            // given with null parameters.
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            // Resetting the shared slot makes the filter apply to this one call, so a later call
            // that sets no new filter runs its SQL unchanged.
            DBFilters.IFilter = null;
	        return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);  
        }
        
        /// <summary>
        /// 更改
        /// </summary>
        public int Update(ClassifyModel model, string sql)
        {
            string reSql = string.Empty;
            // GetModelParameters below scans the caller's sql, not reSql, so the model supplies
            // values only for placeholders the caller wrote; those GetFilter adds are bound by the
            // filter's own parameters.
            reSql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // The SET parameters come first and the WHERE parameters follow, in the same order as
            // the placeholders.
            OleDbParameter[] parameters =OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
            DBFilters.IFilter = null;
            return OBNERIO.DALHelper.DbHelper.ExecuteNonQuery(CommandType.Text, reSql, parameters);
        }

        /// <summary>
        /// Get
        /// </summary>
        public ClassifyModel GetInfo(string sql)
        {
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader dr = OBNERIO.DALHelper.DbHelper.ExecuteReader(CommandType.Text, sql, parameters);
            ClassifyModel model = null;
            // Each row read replaces model, so with several matches the last one is returned, and
            // with no rows the result stays null.
            while (dr.Read())
            {
                model = new ClassifyModel();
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
            // Given an empty string, GetFilter starts with ' WHERE 1=1 ', so strWhere is a whole
            // WHERE clause plus any ORDER BY, ready to drop into the page query.
            string strWhere = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            // In sql, {0} is PageSize, {1} the rows to skip, and {2} and {3} both strWhere. For
            // PageIndex 3 and PageSize 10, {1} becomes 20; PageIndex 1 gives 0.
            sql = string.Format(sql, PageSize, PageSize * (PageIndex - 1), strWhere, strWhere);
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            // The count text has already lost a trailing ORDER BY, so '... AND ClassId = @ClassId
            // ORDER BY ClassList Asc,OrderSort Asc' ends after @ClassId. A tail holding a
            // parenthesis is left in place. This one parameter array serves both the count and the
            // page query.
            OleDbParameter[] parameters = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            RecordCount = int.Parse(OBNERIO.DALHelper.DbHelper.ExecuteScalar(CommandType.Text, sqlcount, parameters).ToString());
            // PageCount, preset to 1, goes in by ref, so the caller gets whatever value
            // ExecutePage leaves in it.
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
            // Here the scalar is unboxed straight to int, unlike the paged overload, so the count
            // must come back as an Int32.
            return (int)OBNERIO.DALHelper.DbHelper.ExecuteScalar(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// GetParameters
        /// </summary>
        public OleDbParameter[] GetModelParameters(ClassifyModel model, string sql)
        {
            ArrayList paramList = new ArrayList();
			// Parameters are added in this fixed alphabetical order, not in the order the
			// placeholders appear in sql, and OLE DB fills placeholders by position. For 'SET
			// ClassNameCN=@ClassNameCN, ClassId=@ClassId', the array holds ClassId first and then
			// ClassNameCN, so the values would land in each other's columns. SQL text should list
			// its placeholders in this sequence.
			if(sql.IndexOf("@ClassId") !=-1)  paramList.Add(OleDbHelper.AddParam("@ClassId", model.ClassId, OleDbType.VarChar, 50));
			if(sql.IndexOf("@ClassList") !=-1)  paramList.Add(OleDbHelper.AddParam("@ClassList", model.ClassList, OleDbType.VarChar, 50));
			if(sql.IndexOf("@ClassNameCN") !=-1)  paramList.Add(OleDbHelper.AddParam("@ClassNameCN", model.ClassNameCN, OleDbType.VarChar, 50));
			if(sql.IndexOf("@ClassNameUS") !=-1)  paramList.Add(OleDbHelper.AddParam("@ClassNameUS", model.ClassNameUS, OleDbType.VarChar, 50));
			if(sql.IndexOf("@ClassPre") !=-1)  paramList.Add(OleDbHelper.AddParam("@ClassPre", model.ClassPre, OleDbType.VarChar, 50));
			if(sql.IndexOf("@ClassTj") !=-1)  paramList.Add(OleDbHelper.AddParam("@ClassTj", model.ClassTj, OleDbType.Integer, 0));
			if(sql.IndexOf("@Id") !=-1)  paramList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0));
			if(sql.IndexOf("@OrderSort") !=-1)  paramList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0));
			if(sql.IndexOf("@Working") !=-1)  paramList.Add(OleDbHelper.AddParam("@Working", model.Working, OleDbType.Boolean, 2));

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
            public ClassifyModel model
            {
                get { return _model; }
                set { _model = value; }
            }

			
            /// <summary>
            /// A new filter starts with an empty model, so it adds no conditions until properties
            /// are set. After GetParamenters nulls the model, GetFilter or GetParamenters throws on
            /// the first property read.
            /// </summary>
            private ClassifyModel _model = new ClassifyModel();
            private string _WorkingFlag;
			private string mOrderByClassListAndClassOrder;
            private string _ClassListLike;
            private string mOrderByField;
            private string mOrderBySort;

            /// <summary>
            /// working值
            /// </summary>
            public string WorkingFlag
            {
                 get { return _WorkingFlag; }
                set { _WorkingFlag = value; }
            }

			public string OrderByClassListAndClassOrder {
                   get { return mOrderByClassListAndClassOrder; }
                    set { mOrderByClassListAndClassOrder = value; }
            }

             /// <summary>
             /// 模糊查询
             /// </summary>
             public string ClassListLike
             {
                 get { return _ClassListLike; }
                set { _ClassListLike = value; }
             }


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
            /// An ordering is accepted only when field, trimmed, names a public instance property
            /// of ClassifyModel (ignoring case) and sort is blank, ASC or DESC in any case.
            /// 'ordersort' with 'desc' passes; a sort of 'DOWN' fails, and then no ORDER BY is
            /// written.
            /// </summary>
            private static bool IsOrderByValid(string field, string sort)
            {
                if (typeof(ClassifyModel).GetProperty(field.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) == null) return false;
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
                 // WHERE 1=1 is added when sql is empty or has no ' where ' after its first
                 // character, so each condition below can begin with AND. The test runs on a
                 // lower-cased copy and needs spaces around the keyword.
                 if (string.IsNullOrEmpty(sql) || sql.ToLower().IndexOf(" where ") < 1) sWhere.Append(" WHERE 1=1 ");
                 if (!string.IsNullOrEmpty(model.ClassId)) { sWhere.Append(string.Format(" AND {0} = @{0}", "ClassId")); }
				 if (!string.IsNullOrEmpty(model.ClassNameCN)) { sWhere.Append(string.Format(" AND {0} = @{0}", "ClassNameCN")); }
                 // This gives a substring match on ClassList; the placeholder is named @ClassList
                 // but its value is ClassListLike, not model.ClassList.
                 if (!string.IsNullOrEmpty(ClassListLike)) { sWhere.Append(string.Format(" AND {0} like '%'+@{0}+'%'", "ClassList")); }
				 if (!string.IsNullOrEmpty(model.ClassNameUS)) { sWhere.Append(string.Format(" AND {0} = @{0}", "ClassNameUS")); }
				 if (!string.IsNullOrEmpty(model.Id)) { sWhere.Append(string.Format(" AND {0} = @{0}", "Id")); }
				 if (!string.IsNullOrEmpty(model.OrderSort)) { sWhere.Append(string.Format(" AND {0} = @{0}", "OrderSort")); }
				 // Only true adds a condition; false leaves Working unfiltered.
				 if (model.Working) { sWhere.Append(string.Format(" AND {0} = @{0}", "Working")); }
                
				// Any non-empty value turns on this fixed order. If OrderByField is also set, it
				// follows in the same ORDER BY clause.
				if(!string.IsNullOrEmpty(OrderByClassListAndClassOrder)){sWhere.Append(" ORDER BY ClassList Asc,OrderSort Asc");}
				// With both options set, for example OrderByField 'Id' and OrderBySort 'DESC', the
				// text ends ' ORDER BY ClassList Asc,OrderSort Asc,Id DESC'. A null OrderBySort
				// concatenates as empty.
				if(!string.IsNullOrEmpty(OrderByField) && IsOrderByValid(OrderByField, OrderBySort)){sWhere.Append((string.IsNullOrEmpty(OrderByClassListAndClassOrder) ? " ORDER BY " : ",") + OrderByField +" "+OrderBySort);}
				
                return sWhere.ToString();
             }

             /// <summary>
             /// 为GetFilter()生成的WHERE条件进行赋值及类型声明（如果传入的WHERE条件有变量赋值，则匹配赋值。GetFilter()和GetParameters()实现不对应则引发错误）
             /// </summary>
             /// <returns>DbType对象</returns>
             public override OleDbParameter[] GetParamenters()
             {
                 ArrayList paramList = new ArrayList();

				 if(!string.IsNullOrEmpty(model.ClassId)) { paramList.Add(OleDbHelper.AddParam("@ClassId", model.ClassId, OleDbType.VarChar, 50)); }
				 // The same order as GetFilter, because OLE DB binds by position.
				 if(!string.IsNullOrEmpty(model.ClassNameCN)) { paramList.Add(OleDbHelper.AddParam("@ClassNameCN", model.ClassNameCN, OleDbType.VarChar, 50)); }
                 if (!string.IsNullOrEmpty(ClassListLike)) { paramList.Add(OleDbHelper.AddParam("@ClassList", ClassListLike, OleDbType.VarChar, 300)); }
				 if(!string.IsNullOrEmpty(model.ClassNameUS)) { paramList.Add(OleDbHelper.AddParam("@ClassNameUS", model.ClassNameUS, OleDbType.VarChar, 50)); }
				 if(!string.IsNullOrEmpty(model.Id)) { paramList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer, 0)); }
				 if(!string.IsNullOrEmpty(model.OrderSort)) { paramList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer, 0)); }
				 if(model.Working) { paramList.Add(OleDbHelper.AddParam("@Working", model.Working, OleDbType.Boolean, 2)); }
				// Nulling the model makes the filter single-use: every GetFilter call must come
				// before this one, and a second call here would dereference null.
				model = null;
                Array paramArray = Array.CreateInstance(typeof(OleDbParameter), paramList.Count);
                paramList.CopyTo(paramArray, 0);
                return paramArray as OleDbParameter[];
             }
        }
        #endregion
	}

}
