/*
 * Data access for the products table over OLE DB. Each operation takes caller-written SQL, may
 * extend it with the criteria in the shared DBFilters.IFilter slot, binds parameters and runs it
 * through DbHelper. The nested FileterSql filter turns the non-empty fields of a ProductsModel,
 * plus a few flags, into AND conditions and an optional ORDER BY, and builds a matching parameter
 * array. Every operation that reads the slot calls GetFilter before GetParamenters and then clears
 * the slot, so one filter applies to one call. Insert and update values come from
 * GetModelParameters, which binds only the columns whose placeholders occur in the SQL.
 */
namespace OBNERIO.DALOleDbServer
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Collections;
	using System.Text.RegularExpressions;
	using OBNERIO.Common;
	using OBNERIO.DALHelper;
	using OBNERIO.DALFactory;
	using OBNERIO.Model;

	/// <summary>
	/// 数据层
	/// 表:ProductsModel - 产品管理表
	/// </summary>
	public class ProductsObj : DbBase,IProducts
	{
		/// <summary>
		/// 产生增加的SQL语句
		/// </summary>
		/// <param name="model">值</param>
		/// <param name="sql">包含的字段</param>
		/// <returns></returns>
		public int Add(ProductsModel model,string sql)
		{
			// Parameters are chosen by scanning the same SQL text for placeholders. No filter is
			// applied here and the shared filter slot is left untouched.
			return DbHelper.ExecuteNonQuery(CommandType.Text, sql, GetModelParameters(model,sql));
		}  

		/// <summary>
		/// 产生删除的SQL语句
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public int Del(string sql)
		{
			// With a filter set, its WHERE conditions are appended to the statement. With none,
			// the statement runs as given with no parameters.
			sql = DBFilters.IFilter==null?sql:DBFilters.IFilter.GetFilter(sql);
			OleDbParameter[] paramenters = DBFilters.IFilter==null?null:DBFilters.IFilter.GetParamenters();
			// Clearing the slot after reading it keeps this filter from carrying over into the
			// next data call.
			DBFilters.IFilter = null;
			return DbHelper.ExecuteNonQuery(CommandType.Text, sql,paramenters);
		}

		/// <summary>
		/// 产生更新的SQL语句
		/// </summary>
		/// <param name="model">值</param>
		/// <param name="sql">包含的字段</param>
		/// <returns></returns>
		public int Update(ProductsModel model,string sql)
		{
			string mysql = String.Empty;
			//增加查找条件语句部分！
			mysql = DBFilters.IFilter==null?sql:DBFilters.IFilter.GetFilter(sql);
			// The column values found in the unfiltered sql come first and the filter's WHERE
			// values follow, which matches GetFilter appending its conditions after the original
			// text. With no filter, an empty array is appended.
			OleDbParameter[] param = OleDbHelper.AppendParam(GetModelParameters(model,sql),DBFilters.IFilter==null?new OleDbParameter[0]:DBFilters.IFilter.GetParamenters());
			DBFilters.IFilter = null;
			return DbHelper.ExecuteNonQuery(CommandType.Text, mysql,param);
		}

		/// <summary>
		/// 根据指定的条件语句获取一个实体对象
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public ProductsModel GetInfo(string sql)
		{
			//增加查找条件语句部分！
			sql = DBFilters.IFilter==null?sql:DBFilters.IFilter.GetFilter(sql);
			OleDbParameter[] paramenters = DBFilters.IFilter==null?null:DBFilters.IFilter.GetParamenters();
			IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text ,sql,paramenters);
			ProductsModel model= null;
			// Each row overwrites model, so with several matching rows the last one read is
			// returned. With no rows the result stays null.
			while(rdr.Read())
			{
				model= new ProductsModel();
				FillModel.FillModels(model,rdr);
			}
			rdr.Close(); 
            // The slot is cleared only after the reader is closed; the filter itself was already
            // consumed before the query ran.
            DBFilters.IFilter = null;
			return model;
		}

		/// <summary>
		/// 产生获取的SQL语句,返回DataTable类型数据集
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public DataTable GetList(string sql)
		{
			//增加查找条件语句部分！
			sql = DBFilters.IFilter==null?sql:DBFilters.IFilter.GetFilter(sql);
			// GetParamenters must come after GetFilter, because it also nulls the filter's model.
			OleDbParameter[] paramenters = DBFilters.IFilter==null?null:DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
			return DbHelper.ExecuteTable(CommandType.Text ,sql,paramenters);
		}

		/// <summary>
		/// 获取列表
		/// </summary>
		/// <param name="sql">sql语句格式:[0]PageSize [1]PageStartIndex [2]与前面SQL连接的查询条件 [3] 与Count统计连接的查询条件</param>
		/// <param name="sqlcount">统计数量的SQL语句</param>
		/// <param name="PageIndex"></param>
		/// <param name="PageSize"></param>
		/// <param name="RecordCount"></param>
		/// <param name="PageCount"></param>
		/// <returns></returns>
		public DataTable GetList(string sql,string sqlcount,int PageIndex, int PageSize,out int RecordCount,out int PageCount)
		{
			// These defaults are set before any query runs. PageCount is later passed by ref to
			// ExecutePage to be set there.
			PageCount = 1;
			RecordCount = 0;

			// Filtering an empty string adds no WHERE 1=1. So filtersql is just the " AND ..."
			// conditions and any ORDER BY, ready to be spliced into the caller's own WHERE
			// clauses.
			string filtersql = DBFilters.IFilter == null ? String.Empty : DBFilters.IFilter.GetFilter(String.Empty);
			// Example: PageIndex 3 and PageSize 10 give {0}=10 and {1}=20, the number of rows
			// before the page. Both {2} and {3} receive the same filter text.
			sql = string.Format(sql,PageSize,PageSize*(PageIndex-1),filtersql,filtersql);

			// 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
			sqlcount = DBFilters.IFilter == null ? sqlcount : Regex.Replace(DBFilters.IFilter.GetFilter(sqlcount), " ORDER BY [^()]*$", string.Empty);
			// The single parameter array is built after both GetFilter calls and is reused for the
			// count query and the page query.
			OleDbParameter[] paramenters = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
			// The count runs first so that its result can be handed to ExecutePage along with the
			// page size.
			RecordCount = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcount,paramenters);

			// The same parameters are bound to the page query, whose filter text was formatted in
			// at positions {2} and {3}.
			return DbHelper.ExecutePage(sql, PageIndex, PageSize,RecordCount, ref PageCount,paramenters);
		}

		/// <summary>
		/// 得到统计数量
		/// </summary>
		/// <param name="sql">需要统计数量的SQL语句</param>
		/// <returns>数量</returns>
		public int GetCount(string sql)
		{
			//增加查找条件语句部分！
            // 统计语句不带过滤器的 ORDER BY：Jet 不接受聚合查询中的排序
            sql = DBFilters.IFilter == null ? sql : Regex.Replace(DBFilters.IFilter.GetFilter(sql), " ORDER BY [^()]*$", string.Empty);
            // The regex is case-sensitive and needs the clause to run to the end of the string
            // with no parentheses. This fits the upper-case ORDER BY that GetFilter always writes
            // last.
            OleDbParameter[] paramenters = DBFilters.IFilter == null ? null : DBFilters.IFilter.GetParamenters();
            DBFilters.IFilter = null;
			return (int)DbHelper.ExecuteScalar(CommandType.Text ,sql,paramenters);
		}

		/// <summary>
		/// 实体转换为参数集合
		/// </summary>
		/// <param name="model">值</param>
		/// <param name="sql">包含的字段</param>
		/// <returns></returns>
		public OleDbParameter[] GetModelParameters(ProductsModel model,string sql)
		{
			// A parameter is added for each column whose placeholder text occurs anywhere in sql,
			// in the fixed order below. If no placeholder matches, the result is an empty array,
			// not null.
			ArrayList paramList = new ArrayList();
if(sql.IndexOf("@AddTime")!=-1) paramList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date,0));
if(sql.IndexOf("@ClassId")!=-1) paramList.Add(OleDbHelper.AddParam("@ClassId", model.ClassId, OleDbType.VarChar,50));
if(sql.IndexOf("@ClickNumber")!=-1) paramList.Add(OleDbHelper.AddParam("@ClickNumber", model.ClickNumber, OleDbType.Integer,0));
if(sql.IndexOf("@ContentCN")!=-1) paramList.Add(OleDbHelper.AddParam("@ContentCN", model.ContentCN, OleDbType.LongVarChar,0));
if(sql.IndexOf("@ContentUS")!=-1) paramList.Add(OleDbHelper.AddParam("@ContentUS", model.ContentUS, OleDbType.LongVarChar,0));
if(sql.IndexOf("@GroupID")!=-1) paramList.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar,18));
if(sql.IndexOf("@Id")!=-1) paramList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer,0));
if(sql.IndexOf("@IsHot")!=-1) paramList.Add(OleDbHelper.AddParam("@IsHot", model.IsHot, OleDbType.Boolean,2));
if(sql.IndexOf("@IsNew")!=-1) paramList.Add(OleDbHelper.AddParam("@IsNew", model.IsNew, OleDbType.Boolean,2));
if(sql.IndexOf("@MakerCN")!=-1) paramList.Add(OleDbHelper.AddParam("@MakerCN", model.MakerCN, OleDbType.VarChar,200));
if(sql.IndexOf("@MakerUS")!=-1) paramList.Add(OleDbHelper.AddParam("@MakerUS", model.MakerUS, OleDbType.VarChar,200));
if(sql.IndexOf("@MaxPic")!=-1) paramList.Add(OleDbHelper.AddParam("@MaxPic", model.MaxPic, OleDbType.VarChar,120));
if(sql.IndexOf("@MinPic")!=-1) paramList.Add(OleDbHelper.AddParam("@MinPic", model.MinPic, OleDbType.VarChar,120));
if(sql.IndexOf("@OrderSort")!=-1) paramList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer,0));
if(sql.IndexOf("@PriceCN")!=-1) paramList.Add(OleDbHelper.AddParam("@PriceCN", model.PriceCN, OleDbType.VarChar,50));
if(sql.IndexOf("@PriceUS")!=-1) paramList.Add(OleDbHelper.AddParam("@PriceUS", model.PriceUS, OleDbType.VarChar,50));
if(sql.IndexOf("@ProductModelCN")!=-1) paramList.Add(OleDbHelper.AddParam("@ProductModelCN", model.ProductModelCN, OleDbType.VarChar,100));
if(sql.IndexOf("@ProductModelUS")!=-1) paramList.Add(OleDbHelper.AddParam("@ProductModelUS", model.ProductModelUS, OleDbType.VarChar,100));
if(sql.IndexOf("@ProductNameCN")!=-1) paramList.Add(OleDbHelper.AddParam("@ProductNameCN", model.ProductNameCN, OleDbType.VarChar,100));
if(sql.IndexOf("@ProductNameUS")!=-1) paramList.Add(OleDbHelper.AddParam("@ProductNameUS", model.ProductNameUS, OleDbType.VarChar,100));
if(sql.IndexOf("@ProductNo")!=-1) paramList.Add(OleDbHelper.AddParam("@ProductNo", model.ProductNo, OleDbType.VarChar,100));
if(sql.IndexOf("@ViewFlag")!=-1) paramList.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean,2));

			// The ArrayList is copied into an array created with element type OleDbParameter, so
			// the "as" cast yields that array rather than null.
			Array paramArray = Array.CreateInstance(typeof(OleDbParameter),paramList.Count);
			paramList.CopyTo(paramArray,0);
			return paramArray as OleDbParameter[];
		}

		#region 过滤SQL语句的对象

		/// <summary>
		/// 过滤SQL语句的对象
		/// </summary>
		[Serializable]
		public class FileterSql:FilterAdapter
		{
			/// <summary>
			/// This model is the criteria source. Its fields are tested with string.IsNullOrEmpty,
			/// so a field left null or empty adds no condition.
			/// </summary>
			private ProductsModel _model = new ProductsModel();
			public ProductsModel model
			{
				  get { return _model; }
				  set {  _model = value; }
			}
			/// <summary>
			/// IDPre and IDNext hold an Id bound. When set, they add Id &lt; value or Id &gt;
			/// value, selecting rows before or after a given product.
			/// </summary>
			private string mIDPre;
			public string IDPre
			{	
				get{return mIDPre;}
				set{mIDPre = value;}
			}
			private string mIDNext;
			public string IDNext
			{	
				get{return mIDNext;}
				set{mIDNext = value;}
			}

			/// <summary>
			/// The boolean criteria are off by default. A flag only switches its condition on; the
			/// value compared is then taken from the model's IsHot, IsNew or ViewFlag.
			/// </summary>
			private bool fIsHotFlag = false;
			public bool IsHotFlag
			{	
				get{return fIsHotFlag;}
				set{fIsHotFlag = value;}
			}
			private bool fIsNewFlag = false;
			public bool IsNewFlag
			{	
				get{return fIsNewFlag;}
				set{fIsNewFlag = value;}
			}

			private bool fViewFlag = false;
			public bool ViewFlag
			{	
				get{return fViewFlag;}
				set{fViewFlag = value;}
			}
			/// <summary>
			/// This value is matched as a substring of the ClassList column with LIKE, not by
			/// equality.
			/// </summary>
			private string _ClassList;
			public string ClassList
			{
				  get { return _ClassList; }
				  set {  _ClassList = value; }
			}
			/// <summary>
			/// These columns are joined with commas for ORDER BY. OrderBySort, if it is asc or
			/// desc, is appended once after the whole list.
			/// </summary>
			private string[] mOrderByField = null;
			public string[] OrderByField
			{
				get{return mOrderByField;}
				set{mOrderByField = value;}
			}

			private string mOrderBySort;
			public string OrderBySort
			{
				get{return mOrderBySort;}
				set{mOrderBySort = value;}
			}

			private static bool IsSafeOrderField(string field)
			{
				// Null or empty passes. Otherwise the trimmed text must be letters, digits,
				// underscores, dots or brackets, optionally followed by asc or desc. So "[AddTime]
				// desc" passes, while "Id, Name" or a parenthesised expression fails.
				return string.IsNullOrEmpty(field) || Regex.IsMatch(field.Trim(), @"^[\w\.\[\]]+(\s+(asc|desc))?$", RegexOptions.IgnoreCase);
			}

			public override string GetFilter(string sql)
			{
				System.Text.StringBuilder filtersql=new System.Text.StringBuilder();
				filtersql.Append(sql);
				// An IndexOf result below 1 means " where " was not found, so " WHERE 1=1 " is
				// added and every condition can start with AND. An empty sql gets no WHERE at all,
				// leaving only the AND conditions.
				if(!string.IsNullOrEmpty(sql)&&sql.ToLower().IndexOf(" where ")<1)
					filtersql.Append(" WHERE 1=1 ");
	        
				// Conditions here and parameters in GetParamenters are checked in the same order,
				// so the nth placeholder written here is matched by the nth parameter built there.
				if(!string.IsNullOrEmpty(model.AddTime))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "AddTime"));
				}
				if(!string.IsNullOrEmpty(model.ClassId))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ClassId"));
				}
				if(!string.IsNullOrEmpty(model.ClickNumber))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ClickNumber"));
				}
				if(!string.IsNullOrEmpty(model.ContentCN))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ContentCN"));
				}
				if(!string.IsNullOrEmpty(model.ContentUS))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ContentUS"));
				}
				if(!string.IsNullOrEmpty(model.GroupID))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "GroupID"));
				}
				if(!string.IsNullOrEmpty(model.Id))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "Id"));
				}
				if(!string.IsNullOrEmpty(IDPre))
				{
					filtersql.Append(string.Format(" AND {0} < @{0}", "Id"));
				}
				if(!string.IsNullOrEmpty(IDNext))
				{
					filtersql.Append(string.Format(" AND {0} > @{0}", "Id"));
				}
				if(IsHotFlag)
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "IsHot"));
				}
				if(IsNewFlag)
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "IsNew"));
				}
				if(!string.IsNullOrEmpty(model.MakerCN))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "MakerCN"));
				}
				if(!string.IsNullOrEmpty(model.MakerUS))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "MakerUS"));
				}
				if(!string.IsNullOrEmpty(model.MaxPic))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "MaxPic"));
				}
				if(!string.IsNullOrEmpty(model.MinPic))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "MinPic"));
				}
				if(!string.IsNullOrEmpty(model.OrderSort))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "OrderSort"));
				}
				if(!string.IsNullOrEmpty(model.PriceCN))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "PriceCN"));
				}
				if(!string.IsNullOrEmpty(model.PriceUS))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "PriceUS"));
				}
				if(!string.IsNullOrEmpty(model.ProductModelCN))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ProductModelCN"));
				}
				if(!string.IsNullOrEmpty(model.ProductModelUS))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ProductModelUS"));
				}
				if(!string.IsNullOrEmpty(ClassList))
				{
					// The placeholder is concatenated between wildcards inside the SQL, so the
					// value stays a bound parameter and can match anywhere in the column.
					filtersql.Append(string.Format(" AND {0} like '%'+@{0}+'%'", "ClassList"));
				}
				if(!string.IsNullOrEmpty(model.ProductNameCN))
				{
					filtersql.Append(string.Format(" AND {0} like '%'+@{0}+'%'", "ProductNameCN"));
				}
				if(!string.IsNullOrEmpty(model.ProductNameUS))
				{
					filtersql.Append(string.Format(" AND {0} like '%'+@{0}+'%'", "ProductNameUS"));
				}
				if(!string.IsNullOrEmpty(model.ProductNo))
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ProductNo"));
				}
				if(ViewFlag)
				{
					filtersql.Append(string.Format(" AND {0} = @{0}", "ViewFlag"));
				}
            
				// ORDER BY is written after all conditions. The count queries rely on this when
				// they strip it from the end.
				if(OrderByField != null && OrderByField.Length > 0)
				{
					string orderbyfield = String.Empty;
					for(int i = 0;i < OrderByField.Length; i++)
					{
						// If one field fails the check, the whole ORDER BY is dropped, not just
						// that field.
						if(!IsSafeOrderField(OrderByField[i])) { orderbyfield = null; break; }
						orderbyfield += OrderByField[i];
						if(i < OrderByField.Length - 1)orderbyfield += ",";
					}
					// Anything other than asc, desc or blank, including null, becomes an empty
					// sort word. Example: fields {"OrderSort","Id"} with "desc" produce " ORDER BY
					// OrderSort,Id desc".
					string orderbysort = OrderBySort != null && Regex.IsMatch(OrderBySort.Trim(), "^(asc|desc)?$", RegexOptions.IgnoreCase) ? OrderBySort : String.Empty;
					if(orderbyfield != null)
						filtersql.Append(" ORDER BY " + orderbyfield + " " + orderbysort);
				}

				return filtersql.ToString();
			}

			/// <summary>
			/// Call this after GetFilter, since it ends by setting model to null. The returned
			/// array follows GetFilter's condition order.
			/// </summary>
			public override OleDbParameter[] GetParamenters()
			{
				ArrayList paramList = new ArrayList();
				if(!string.IsNullOrEmpty(model.AddTime))
				{
					paramList.Add(OleDbHelper.AddParam("@AddTime", model.AddTime, OleDbType.Date,0));
				}
				if(!string.IsNullOrEmpty(model.ClassId))
				{
					paramList.Add(OleDbHelper.AddParam("@ClassId", model.ClassId, OleDbType.VarChar,50));
				}
				if(!string.IsNullOrEmpty(model.ClickNumber))
				{
					paramList.Add(OleDbHelper.AddParam("@ClickNumber", model.ClickNumber, OleDbType.Integer,0));
				}
				if(!string.IsNullOrEmpty(model.ContentCN))
				{
					paramList.Add(OleDbHelper.AddParam("@ContentCN", model.ContentCN, OleDbType.LongVarChar,0));
				}
				if(!string.IsNullOrEmpty(model.ContentUS))
				{
					paramList.Add(OleDbHelper.AddParam("@ContentUS", model.ContentUS, OleDbType.LongVarChar,0));
				}
				if(!string.IsNullOrEmpty(model.GroupID))
				{
					paramList.Add(OleDbHelper.AddParam("@GroupID", model.GroupID, OleDbType.VarChar,18));
				}
				if(!string.IsNullOrEmpty(model.Id))
				{
					paramList.Add(OleDbHelper.AddParam("@Id", model.Id, OleDbType.Integer,0));
				}
				if(!string.IsNullOrEmpty(IDPre))
				{
					paramList.Add(OleDbHelper.AddParam("@Id", IDPre, OleDbType.Integer,0));
				}
				if(!string.IsNullOrEmpty(IDNext))
				{
					paramList.Add(OleDbHelper.AddParam("@Id", IDNext, OleDbType.Integer,0));
				}
				if(IsHotFlag)
				{
					paramList.Add(OleDbHelper.AddParam("@IsHot", model.IsHot, OleDbType.Boolean,2));
				}
				if(IsNewFlag)
				{
					paramList.Add(OleDbHelper.AddParam("@IsNew", model.IsNew, OleDbType.Boolean,2));
				}
				if(!string.IsNullOrEmpty(model.MakerCN))
				{
					paramList.Add(OleDbHelper.AddParam("@MakerCN", model.MakerCN, OleDbType.VarChar,200));
				}
				if(!string.IsNullOrEmpty(model.MakerUS))
				{
					paramList.Add(OleDbHelper.AddParam("@MakerUS", model.MakerUS, OleDbType.VarChar,200));
				}
				if(!string.IsNullOrEmpty(model.MaxPic))
				{
					paramList.Add(OleDbHelper.AddParam("@MaxPic", model.MaxPic, OleDbType.VarChar,120));
				}
				if(!string.IsNullOrEmpty(model.MinPic))
				{
					paramList.Add(OleDbHelper.AddParam("@MinPic", model.MinPic, OleDbType.VarChar,120));
				}
				if(!string.IsNullOrEmpty(model.OrderSort))
				{
					paramList.Add(OleDbHelper.AddParam("@OrderSort", model.OrderSort, OleDbType.Integer,0));
				}
				if(!string.IsNullOrEmpty(model.PriceCN))
				{
					paramList.Add(OleDbHelper.AddParam("@PriceCN", model.PriceCN, OleDbType.VarChar,50));
				}
				if(!string.IsNullOrEmpty(model.PriceUS))
				{
					paramList.Add(OleDbHelper.AddParam("@PriceUS", model.PriceUS, OleDbType.VarChar,50));
				}
				if(!string.IsNullOrEmpty(model.ProductModelCN))
				{
					paramList.Add(OleDbHelper.AddParam("@ProductModelCN", model.ProductModelCN, OleDbType.VarChar,80));
				}
				if(!string.IsNullOrEmpty(model.ProductModelUS))
				{
					paramList.Add(OleDbHelper.AddParam("@ProductModelUS", model.ProductModelUS, OleDbType.VarChar,80));
				}
				if(!string.IsNullOrEmpty(ClassList))
				{
					paramList.Add(OleDbHelper.AddParam("@ClassList", ClassList, OleDbType.VarChar,50));
				}
				if(!string.IsNullOrEmpty(model.ProductNameCN))
				{
					paramList.Add(OleDbHelper.AddParam("@ProductNameCN", model.ProductNameCN, OleDbType.VarChar,50));
				}
				if(!string.IsNullOrEmpty(model.ProductNameUS))
				{
					paramList.Add(OleDbHelper.AddParam("@ProductNameUS", model.ProductNameUS, OleDbType.VarChar,50));
				}
				if(!string.IsNullOrEmpty(model.ProductNo))
				{
					paramList.Add(OleDbHelper.AddParam("@ProductNo", model.ProductNo, OleDbType.VarChar,80));
				}
				if(ViewFlag)
				{
					paramList.Add(OleDbHelper.AddParam("@ViewFlag", model.ViewFlag, OleDbType.Boolean,2));
				}
				// Clearing the model leaves this filter object good for one query only. A later
				// GetFilter or GetParamenters would read a null model unless a new one is assigned
				// first.
				model = null;
				Array paramArray = Array.CreateInstance(typeof(OleDbParameter),paramList.Count);
				paramList.CopyTo(paramArray,0);
				return paramArray as OleDbParameter[];
			}
		}
		#endregion
	}
}
