using System;

namespace OBNERIO.Model

{
	/// <summary>
	/// 留言数据实体类
	/// </summary>
	[Serializable]
	public class OrdersModel
	{
		/// <summary>
		/// 数据字段定义
		/// </summary>
		public const string fAddress = "Address"; //地址
		/// <summary>
		/// Each constant holds the column name exactly as the table spells it. The string value,
		/// not the constant's name, must match a column, so keep it in step with the property of
		/// the same name.
		/// </summary>
		public const string fAddTime = "AddTime"; //AddTime
		public const string fCompany = "Company"; //单位
		public const string fContent = "Content"; //内容
		public const string fEmail = "Email"; //电邮
		public const string fFax = "Fax"; //传真
		public const string fId = "Id"; //Id
		public const string fLinkman = "Linkman"; //Linkman
		public const string fMemID = "MemID"; //MemID
		public const string fMobile = "Mobile"; //手机
		public const string fNumber = "Number"; //数量
		public const string fProductNo = "ProductNo"; //产品编号
		public const string fRemark = "Remark"; //Remark
		public const string fReplyContent = "ReplyContent"; //管理员回复内容
		public const string fReplyTime = "ReplyTime"; //管理员回复时间
		public const string fSex = "Sex"; //称谓
		public const string fTelephone = "Telephone"; //电话
		public const string fZipCode = "ZipCode"; //邮编
		
		/// <summary>
		/// 私有变量定义
		/// </summary>
		private string _Address; //地址
		/// <summary>
		/// The class is marked Serializable, so formatters that write fields by name record these
		/// private names. Renaming one stops data saved earlier from loading.
		/// </summary>
		private string _AddTime; //AddTime
		private string _Company; //单位
		private string _Content; //内容
		private string _Email; //电邮
		private string _Fax; //传真
		private string _Id; //Id
		private string _Linkman; //Linkman
		private string _MemID; //MemID
		private string _Mobile; //手机
		/// <summary>
		/// Number is a string like every other field, so a quantity such as "3" must be parsed by
		/// the caller. Null or non-numeric text passes through here unchecked.
		/// </summary>
		private string _Number; //数量
		private string _ProductNo; //产品编号
		private string _Remark; //Remark
		private string _ReplyContent; //管理员回复内容
		/// <summary>
		/// ReplyContent and ReplyTime stay null until set, and nothing here ties one to the other.
		/// A reply text can exist without a time, and the reverse.
		/// </summary>
		private string _ReplyTime; //管理员回复时间
		private string _Sex; //称谓
		private string _Telephone; //电话
		private string _ZipCode; //邮编
		
		/// <summary>
		/// 公共属性定义
		/// </summary>
		///<summary>
		///地址
		///</summary>
		public string Address
		{
			get { return this._Address; }
			set { this._Address = value; }
		}
			
		///<summary>
		///AddTime
		///</summary>
		public string AddTime
		{
			// AddTime is kept as text. Its format is whatever the caller writes, so comparing two
			// values as strings need not order them by time.
			get { return this._AddTime; }
			set { this._AddTime = value; }
		}
			
		///<summary>
		///单位
		///</summary>
		public string Company
		{
			get { return this._Company; }
			set { this._Company = value; }
		}
			
		///<summary>
		///内容
		///</summary>
		public string Content
		{
			get { return this._Content; }
			set { this._Content = value; }
		}
			
		///<summary>
		///电邮
		///</summary>
		public string Email
		{
			get { return this._Email; }
			set { this._Email = value; }
		}
			
		///<summary>
		///传真
		///</summary>
		public string Fax
		{
			get { return this._Fax; }
			set { this._Fax = value; }
		}
			
		///<summary>
		///Id
		///</summary>
		public string Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
			
		///<summary>
		///Linkman
		///</summary>
		public string Linkman
		{
			get { return this._Linkman; }
			set { this._Linkman = value; }
		}
			
		///<summary>
		///MemID
		///</summary>
		public string MemID
		{
			get { return this._MemID; }
			set { this._MemID = value; }
		}
			
		///<summary>
		///手机
		///</summary>
		public string Mobile
		{
			get { return this._Mobile; }
			set { this._Mobile = value; }
		}
			
		///<summary>
		///数量
		///</summary>
		public string Number
		{
			get { return this._Number; }
			set { this._Number = value; }
		}
			
		///<summary>
		///产品编号
		///</summary>
		public string ProductNo
		{
			get { return this._ProductNo; }
			set { this._ProductNo = value; }
		}
			
		///<summary>
		///Remark
		///</summary>
		public string Remark
		{
			get { return this._Remark; }
			set { this._Remark = value; }
		}
			
		///<summary>
		///管理员回复内容
		///</summary>
		public string ReplyContent
		{
			get { return this._ReplyContent; }
			set { this._ReplyContent = value; }
		}
			
		///<summary>
		///管理员回复时间
		///</summary>
		public string ReplyTime
		{
			get { return this._ReplyTime; }
			set { this._ReplyTime = value; }
		}
			
		///<summary>
		///称谓
		///</summary>
		public string Sex
		{
			get { return this._Sex; }
			set { this._Sex = value; }
		}
			
		///<summary>
		///电话
		///</summary>
		public string Telephone
		{
			get { return this._Telephone; }
			set { this._Telephone = value; }
		}
			
		///<summary>
		///邮编
		///</summary>
		public string ZipCode
		{
			get { return this._ZipCode; }
			set { this._ZipCode = value; }
		}
			
	}
}
