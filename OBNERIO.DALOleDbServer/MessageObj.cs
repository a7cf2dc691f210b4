/*
 * Reads and writes message records through OleDb SQL supplied by the caller, binding MessageModel
 * fields as parameters. Del, Update, GetInfo, both GetList overloads and GetCount take an optional
 * filter from the shared DBFilters.IFilter slot. They call its GetFilter to extend the SQL, then
 * its GetParamenters for the matching values, then set the slot back to null so the filter serves
 * a single call. Add ignores the slot and binds only the placeholders found in its SQL through
 * GetModelParameters, while Update combines both sources. The nested FileterSql builds those
 * filter fragments from the non-empty fields of an example MessageModel, plus an optional checked
 * ORDER BY.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using OBNERIO.DALHelper;
using OBNERIO.Common;
using OBNERIO.Model;


namespace OBNERIO.DALOleDbServer
{
	/// <summary>
	/// 数据访问类:MessageObj
	/// </summary>
	public class MessageObj:DbBase,OBNERIO.DALFactory.IMessage
	{    
        #region IMessage 成员

        /// <summary>
        /// Binds only the model fields whose placeholders appear in sql and returns
        /// ExecuteNonQuery's result; a filter left in DBFilters.IFilter is neither applied nor
        /// cleared here.
        /// </summary>
        public int Add(MessageModel model, string sql)
        {
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model, sql));
            
        }

        public int Del(string sql)
        {
             //过滤条件
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            // paras stays null when no filter is set; otherwise it holds one value per non-empty
            // example field, in the order GetFilter wrote the placeholders.
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, paras);
        }

        public int Update(MessageModel model, string sql)
        {
            string strSql = String.Empty;
    		
    		
			//过滤条件
			strSql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
			// Model parameters are picked from the unfiltered sql, so a filter placeholder such as
			// @Id in the appended WHERE part adds no second model value. The filter's values go
			// after the model's because GetFilter writes its placeholders at the end of the
			// statement, and an empty array stands in when no filter is set.
			OleDbParameter[] parameters = OleDbHelper.AppendParam(GetModelParameters(model, sql), DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : new OleDbParameter[0]);
			DBFilters.IFilter = null;
			
			return DbHelper.ExecuteNonQuery(CommandType.Text,strSql,parameters);
        }

        public MessageModel GetInfo(string sql)
        {
            //过滤条件
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            IDataReader dr= DbHelper.ExecuteReader(CommandType.Text, sql,paras);
            MessageModel model = null;
           
            // Each row read replaces model, so several matching rows return the last one and no
            // rows return null.
            while (dr.Read())
            {
                model = new MessageModel();
                FillModel.FillModels(model, dr);
            }
            dr.Close();

            // Unlike Del and GetList, the slot is cleared after the query has run rather than
            // before it.
            DBFilters.IFilter = null;
            return model;
            
        }

        public System.Data.DataTable GetList(string sql)
        {
            //过滤条件
            sql = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(sql) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return DbHelper.ExecuteTable(CommandType.Text, sql, paras);
        }

        /// <summary>
        /// 分页获取列表
        /// </summary>
        /// <param name="sql">分页sql模板</param>
        /// <param name="sqlcount">统计记录数的sql语句</param>
        /// <param name="PageIndex">当前索引页数</param>
        /// <param name="PageSize">每页记录数</param>
        /// <param name="RecordCount">记录条数：返回</param>
        /// <param name="PageCount">页数：返回</param>
        public System.Data.DataTable GetList(string sql, string sqlcount, int PageIndex, int PageSize, out int RecordCount,out int PageCount)
        {
            // PageCount starts at 1 and is handed by ref to ExecutePage, which may change it;
            // RecordCount is replaced by the count query.
            PageCount = 1;
            RecordCount = 0;
            // With empty input GetFilter adds no WHERE 1=1, so filter holds only the AND
            // conditions and any ORDER BY, meant to follow the template's own WHERE.
            string filter = DBFilters.IFilter != null ? DBFilters.IFilter.GetFilter(string.Empty) : string.Empty;
            string sqlTemp = sql;

            // Template slots are {0} page size, {1} rows to skip, and {2} and {3} the filter text;
            // PageIndex 3 with PageSize 20 gives {1} = 40, and PageIndex 1 gives 0.
            sql = string.Format(sqlTemp, PageSize, PageSize * (PageIndex-1), filter, filter);

            // GetFilter must run before GetParamenters, because GetParamenters clears the example
            // record and the filter cannot be rebuilt afterwards.
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sqlcount = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty) : sqlcount;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            // The unboxing cast requires the count query's scalar to be an Int32; that count and
            // the same filter values then go to ExecutePage.
            RecordCount = (Int32)DbHelper.ExecuteScalar(CommandType.Text, sqlcount, paras);
            return DbHelper.ExecutePage(sql, PageIndex, PageSize,RecordCount,ref PageCount, paras);
        }

        public int GetCount(string sql)
        {
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter != null ? System.Text.RegularExpressions.Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty) : sql;
            OleDbParameter[] paras = DBFilters.IFilter != null ? DBFilters.IFilter.GetParamenters() : null;
            DBFilters.IFilter = null;
            return (Int32)DbHelper.ExecuteScalar(CommandType.Text, sql, paras);
            
        }

        /// <summary>
        /// Tests each known placeholder name against sql and adds the model's value with its OleDb
        /// type and size. The list follows this fixed field order, not the order the placeholders
        /// take in sql, and it is empty when none match.
        /// </summary>
        public OleDbParameter[] GetModelParameters(MessageModel model, string sql)
        {
            ArrayList parasList = new ArrayList();
            
    		if(sql.IndexOf("@Address") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Address",model.Address,OleDbType.VarChar,255));}
    		if(sql.IndexOf("@AddTime") != -1)
			{parasList.Add(OleDbHelper.AddParam("@AddTime",model.AddTime,OleDbType.Date,0));}
    		if(sql.IndexOf("@Company") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Company",model.Company,OleDbType.VarChar,200));}
    		if(sql.IndexOf("@Content") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Content",model.Content,OleDbType.LongVarChar,0));}
    		if(sql.IndexOf("@Email") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Email",model.Email,OleDbType.VarChar,50));}
    		if(sql.IndexOf("@Id") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Id",model.Id,OleDbType.Integer,0));}
    		if(sql.IndexOf("@Mobile") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Mobile",model.Mobile,OleDbType.VarChar,50));}
    		// 整词匹配：@Reply 不应匹配 @ReplyTime
    		if(System.Text.RegularExpressions.Regex.IsMatch(sql, @"@Reply\b"))
			{parasList.Add(OleDbHelper.AddParam("@Reply",model.Reply,OleDbType.LongVarChar,0));}
    		if(sql.IndexOf("@ReplyTime") != -1)
			{parasList.Add(OleDbHelper.AddParam("@ReplyTime",model.ReplyTime,OleDbType.Date,0));}
    		if(sql.IndexOf("@Types") != -1)
			{parasList.Add(OleDbHelper.AddParam("@Types",model.Types,OleDbType.VarChar,50));}
    		if(sql.IndexOf("@UserName") != -1)
			{parasList.Add(OleDbHelper.AddParam("@UserName",model.UserName,OleDbType.VarChar,50));}

            // Creating the array with OleDbParameter as its element type makes the as-cast below
            // return the array rather than null.
            System.Array paras = Array.CreateInstance(typeof(OleDbParameter), parasList.Count);
            parasList.CopyTo(paras, 0);

            return paras as OleDbParameter[];
        }

        /// <summary>
        /// Holds an example MessageModel and an ordering choice for one query. Each non-empty model
        /// field becomes both an AND condition in GetFilter and a parameter in GetParamenters, and
        /// both walk the fields in the same order so values line up with placeholders.
        /// </summary>
        [Serializable]
        public class FileterSql : FilterAdapter
        {
            // 赋默认值
            private MessageModel _model = new MessageModel();

            /// <summary>
            /// 当前条件要使用的实体
            /// </summary>
            public MessageModel model
            {
                // A null model makes the next GetFilter or GetParamenters fail on its first field
                // read, and GetParamenters leaves model null itself, so one instance serves one
                // query.
                set { _model = value; }
                get { return _model; }
            }

            /// <summary>
            /// 排序对象索引
            /// </summary>
            public string OrderByField { get; set; }
            
            /// <summary>
            /// 排序方式
            /// </summary>
            public string OrderBySort { get; set; }
            
            /// <summary>
            /// 获条件sql
            /// </summary>
            public override string GetFilter(string sql)
            {
                StringBuilder strFilter = new StringBuilder(); //条件sql
                strFilter.Append(sql);
                
                // WHERE 1=1 is added only to non-empty sql that has no " where " after its first
                // character, so every AND below follows a WHERE. For example, "SELECT * FROM
                // Message" with Email set becomes "SELECT * FROM Message WHERE 1=1  AND Email =
                // @Email".
                if(!string.IsNullOrEmpty(sql) && sql.ToLower().IndexOf(" where ") < 1)
			    {
				    strFilter.Append(" WHERE 1=1 ");
			    }
                if(!string.IsNullOrEmpty(model.Address))
			    {
				    // Address is a substring match because the SQL wraps the bound value in % on
				    // both sides, so "Road" matches any address containing it; every other field
				    // below is an exact comparison.
				    strFilter.Append(string.Format(" AND {0} like '%'+@{0}+'%'","Address")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.AddTime))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","AddTime")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Company))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Company")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Content))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Content")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Email))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Email")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Id))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Id")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Mobile))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Mobile")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Reply))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Reply")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.ReplyTime))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","ReplyTime")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.Types))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","Types")); 
			    }
			    

                if (!string.IsNullOrEmpty(model.UserName))
			    {
				    strFilter.Append(string.Format(" AND {0} = @{0}","UserName")); 
			    }
			    
                
                // Ordering goes last, which is what lets the count queries' trailing ORDER BY
                // pattern cut it off; a field or sort that fails IsSafeOrderBy drops the ORDER BY
                // without any error.
                if (!string.IsNullOrEmpty(OrderByField) && IsSafeOrderBy(OrderByField, OrderBySort))
                {
                    strFilter.Append(" ORDER BY " + OrderByField + " " + OrderBySort);
                }
                

                return strFilter.ToString();
            }       

            /// <summary>
            /// 校验排序字段与排序方式
            /// </summary>
            private static bool IsSafeOrderBy(string field, string sort)
            {
                // The field text is concatenated into the SQL, so it may hold only letters,
                // digits, underscore, dot, comma, brackets and spaces, which allows lists like
                // "Types, [AddTime]". The sort, trimmed and lower-cased, must be empty, asc or
                // desc, so " DESC " passes and "desc;" fails.
                foreach (char ch in field)
                {
                    if (!char.IsLetterOrDigit(ch) && "_.,[] ".IndexOf(ch) < 0) return false;
                }
                string s = (sort ?? string.Empty).Trim().ToLower();
                return s == string.Empty || s == "asc" || s == "desc";
            }
            
            /// <summary>
            /// 获参数
            /// </summary>
            public override OleDbParameter[] GetParamenters()
            {
                // Uses the same checks and order as GetFilter, so each value sits at the position
                // of its placeholder in the filter text; types and sizes match GetModelParameters.
                ArrayList parasList = new ArrayList();
                
                if(!string.IsNullOrEmpty(model.Address))
    			{parasList.Add(OleDbHelper.AddParam("@Address",model.Address,OleDbType.VarChar,255));}    			
    			if(!string.IsNullOrEmpty(model.AddTime))
    			{parasList.Add(OleDbHelper.AddParam("@AddTime",model.AddTime,OleDbType.Date,0));}    			
    			if(!string.IsNullOrEmpty(model.Company))
    			{parasList.Add(OleDbHelper.AddParam("@Company",model.Company,OleDbType.VarChar,200));}    			
    			if(!string.IsNullOrEmpty(model.Content))
    			{parasList.Add(OleDbHelper.AddParam("@Content",model.Content,OleDbType.LongVarChar,0));}    			
    			if(!string.IsNullOrEmpty(model.Email))
    			{parasList.Add(OleDbHelper.AddParam("@Email",model.Email,OleDbType.VarChar,50));}    			
    			if(!string.IsNullOrEmpty(model.Id))
    			{parasList.Add(OleDbHelper.AddParam("@Id",model.Id,OleDbType.Integer,0));}    			
    			if(!string.IsNullOrEmpty(model.Mobile))
    			{parasList.Add(OleDbHelper.AddParam("@Mobile",model.Mobile,OleDbType.VarChar,50));}    			
    			if(!string.IsNullOrEmpty(model.Reply))
    			{parasList.Add(OleDbHelper.AddParam("@Reply",model.Reply,OleDbType.LongVarChar,0));}    			
    			if(!string.IsNullOrEmpty(model.ReplyTime))
    			{parasList.Add(OleDbHelper.AddParam("@ReplyTime",model.ReplyTime,OleDbType.Date,0));}    			
    			if(!string.IsNullOrEmpty(model.Types))
    			{parasList.Add(OleDbHelper.AddParam("@Types",model.Types,OleDbType.VarChar,50));}    			
    			if(!string.IsNullOrEmpty(model.UserName))
    			{parasList.Add(OleDbHelper.AddParam("@UserName",model.UserName,OleDbType.VarChar,50));}    			
                
                //清楚当前引用
                model = null;

                System.Array paras = Array.CreateInstance(typeof(OleDbParameter), parasList.Count);
                parasList.CopyTo(paras, 0);

                return paras as OleDbParameter[];
            }
        }

        #endregion

		
	}
}
