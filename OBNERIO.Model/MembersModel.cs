using System;

namespace OBNERIO.Model

{
	/// <summary>
	/// 会员数据实体类
	/// </summary>
	[Serializable]
	public class MembersModel
	{
		/// <summary>
		/// 数据字段定义
		/// </summary>
		public const string fAddress = "Address"; //地址
		public const string fAddTime = "AddTime"; //AddTime
		public const string fAnswer = "Answer"; //Answer
		public const string fCompany = "Company"; //单位
		public const string fEmail = "Email"; //电邮
		public const string fFax = "Fax"; //传真
		public const string fGroupID = "GroupID"; //GroupID
		public const string fHomePage = "HomePage"; //主页
		public const string fId = "Id"; //Id
		public const string fLastLoginIP = "LastLoginIP"; //最后登录IP
		public const string fLastLoginTime = "LastLoginTime"; //最后登录时间
		public const string fLoginTimes = "LoginTimes"; //LoginTimes
		public const string fMemName = "MemName"; //用户名
		public const string fMobile = "Mobile"; //移动电话
		/// <summary>
		/// The constant is named fPassword but holds the column name "Pwd". Use the constant, not
		/// the property name, when building column lookups.
		/// </summary>
		public const string fPassword = "Pwd"; //密码
		public const string fQuestion = "Question"; //Question
		public const string fRealName = "RealName"; //真实姓名
		public const string fSex = "Sex"; //称谓
		public const string fTelephone = "Telephone"; //电话
		/// <summary>
		/// Working is the only member that is not a string. As a bool it defaults to false rather
		/// than null, and it cannot record an unknown state.
		/// </summary>
		public const string fWorking = "Working"; //WORKING
		public const string fZipCode = "ZipCode"; //邮编
		
		/// <summary>
		/// 私有变量定义
		/// </summary>
		private string _Address; //地址
		/// <summary>
		/// The class is Serializable, so field-name based formatters record these private names,
		/// including the bool _Working. Renaming or retyping one breaks reading earlier data.
		/// </summary>
		private string _AddTime; //AddTime
		/// <summary>
		/// Question and Answer are set independently. Nothing here requires both or neither.
		/// </summary>
		private string _Answer; //Answer
		private string _Company; //单位
		private string _Email; //电邮
		private string _Fax; //传真
		private string _GroupID; //GroupID
		private string _HomePage; //主页
		private string _Id; //Id
		private string _LastLoginIP; //最后登录IP
		private string _LastLoginTime; //最后登录时间
		/// <summary>
		/// LoginTimes and LastLoginTime are strings. Counting or time arithmetic, such as adding
		/// one login to "5", needs the caller to parse first and to handle null.
		/// </summary>
		private string _LoginTimes; //LoginTimes
		private string _MemName; //用户名
		private string _Mobile; //移动电话
		/// <summary>
		/// The password is held as whatever string is assigned. Nothing here transforms or checks
		/// it.
		/// </summary>
		private string _Password; //密码
		private string _Question; //Question
		private string _RealName; //真实姓名
		private string _Sex; //称谓
		private string _Telephone; //电话
		private bool _Working; //WORKING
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
			get { return this._AddTime; }
			set { this._AddTime = value; }
		}
			
		///<summary>
		///Answer
		///</summary>
		public string Answer
		{
			get { return this._Answer; }
			set { this._Answer = value; }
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
		///GroupID
		///</summary>
		public string GroupID
		{
			get { return this._GroupID; }
			set { this._GroupID = value; }
		}
			
		///<summary>
		///主页
		///</summary>
		public string HomePage
		{
			get { return this._HomePage; }
			set { this._HomePage = value; }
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
		///最后登录IP
		///</summary>
		public string LastLoginIP
		{
			get { return this._LastLoginIP; }
			set { this._LastLoginIP = value; }
		}
			
		///<summary>
		///最后登录时间
		///</summary>
		public string LastLoginTime
		{
			get { return this._LastLoginTime; }
			set { this._LastLoginTime = value; }
		}
			
		///<summary>
		///LoginTimes
		///</summary>
		public string LoginTimes
		{
			get { return this._LoginTimes; }
			set { this._LoginTimes = value; }
		}
			
		///<summary>
		///用户名
		///</summary>
		public string MemName
		{
			get { return this._MemName; }
			set { this._MemName = value; }
		}
			
		///<summary>
		///移动电话
		///</summary>
		public string Mobile
		{
			get { return this._Mobile; }
			set { this._Mobile = value; }
		}
			
		///<summary>
		///密码
		///</summary>
		public string Password
		{
			get { return this._Password; }
			set { this._Password = value; }
		}
			
		///<summary>
		///Question
		///</summary>
		public string Question
		{
			get { return this._Question; }
			set { this._Question = value; }
		}
			
		///<summary>
		///真实姓名
		///</summary>
		public string RealName
		{
			get { return this._RealName; }
			set { this._RealName = value; }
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
		///WORKING
		///</summary>
		public bool Working
		{
			get { return this._Working; }
			set { this._Working = value; }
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
