using System;

namespace OBNERIO.Model

{
	/// <summary>
	/// 系统参数数据实体类
	/// </summary>
	[Serializable]
	public class SiteInfosModel
	{
		/// <summary>
		/// 数据字段定义
		/// </summary>
		public const string fAddress = "Address"; //地址
		public const string fCompanyName = "CompanyName"; //单位名称
		public const string fSiteDescription = "SiteDescription"; //站点描述
		public const string fSiteKey = "SiteKey"; //站点关键字
		public const string fSiteTitle = "SiteTitle"; //站点标题
		public const string fViewFlag = "ViewFlag"; //域名标记
		/// <summary>
		/// From here each constant has a property of the same name. The six above have none: adding
		/// "CN" or "US" to one gives a paired name, e.g. fSiteTitle + "US" equals "SiteTitleUS".
		/// </summary>
		public const string fAddressCN = "AddressCN"; //地址中文
		public const string fAddressUS = "AddressUS"; //地址英文
		public const string fCheckMessages = "CheckMessages"; //审核留言
		public const string fCompanyNameCN = "CompanyNameCN"; //单位名称中文
		public const string fCompanyNameUS = "CompanyNameUS"; //单位名称英文
		public const string fEmail = "Email"; //Email
		public const string fFax = "Fax"; //传真
		public const string fIcpNumber = "IcpNumber"; //ICP备案号
		public const string fId = "Id"; //Id
		public const string fSiteDescriptionCN = "SiteDescriptionCN"; //站点描述中文
		public const string fSiteDescriptionUS = "SiteDescriptionUS"; //站点描述英文
		public const string fSiteKeyCN = "SiteKeyCN"; //站点关键字中文
		public const string fSiteKeyUS = "SiteKeyUS"; //站点关键字英文
		public const string fSiteTitleCN = "SiteTitleCN"; //站点标题中文
		public const string fSiteTitleUS = "SiteTitleUS"; //站点标题英文
		public const string fSiteUrl = "SiteUrl"; //站点地址
		public const string fSystemSN = "SystemSN"; //系统序列号
		public const string fTelephone = "Telephone"; //电话
		public const string fViewFlagCN = "ViewFlagCN"; //域名标记中
		public const string fViewFlagUS = "ViewFlagUS"; //域名标记英
		public const string fZipCode = "ZipCode"; //邮编
		
		/// <summary>
		/// 私有变量定义
		/// </summary>
		private string _AddressCN; //地址中文
		/// <summary>
		/// Fields exist only for the suffixed names. There is none for Address, CompanyName,
		/// SiteDescription, SiteKey, SiteTitle or ViewFlag, so those columns cannot be held on this
		/// object.
		/// </summary>
		private string _AddressUS; //地址英文
		/// <summary>
		/// CheckMessages is a string like the rest, so no flag value is enforced here. Its meaning
		/// lies with the code that reads it.
		/// </summary>
		private string _CheckMessages; //审核留言
		private string _CompanyNameCN; //单位名称中文
		private string _CompanyNameUS; //单位名称英文
		private string _Email; //Email
		private string _Fax; //传真
		private string _IcpNumber; //ICP备案号
		/// <summary>
		/// The class is Serializable, so formatters that write fields by name store these private
		/// names. Renaming one stops earlier saved data from loading.
		/// </summary>
		private string _Id; //Id
		private string _SiteDescriptionCN; //站点描述中文
		private string _SiteDescriptionUS; //站点描述英文
		private string _SiteKeyCN; //站点关键字中文
		private string _SiteKeyUS; //站点关键字英文
		private string _SiteTitleCN; //站点标题中文
		private string _SiteTitleUS; //站点标题英文
		/// <summary>
		/// This property holds a plain string, not a SiteUrl object, even though it shares its name
		/// with that class in the same namespace.
		/// </summary>
		private string _SiteUrl; //站点地址
		private string _SystemSN; //系统序列号
		private string _Telephone; //电话
		/// <summary>
		/// Each CN/US pair is stored separately. Setting one language never fills the other, so a
		/// missing translation reads as null.
		/// </summary>
		private string _ViewFlagCN; //域名标记中
		private string _ViewFlagUS; //域名标记英
		private string _ZipCode; //邮编
		
		/// <summary>
		/// 公共属性定义
		/// </summary>
		///<summary>
		///地址中文
		///</summary>
		public string AddressCN
		{
			get { return this._AddressCN; }
			set { this._AddressCN = value; }
		}
			
		///<summary>
		///地址英文
		///</summary>
		public string AddressUS
		{
			get { return this._AddressUS; }
			set { this._AddressUS = value; }
		}
			
		///<summary>
		///审核留言
		///</summary>
		public string CheckMessages
		{
			get { return this._CheckMessages; }
			set { this._CheckMessages = value; }
		}
			
		///<summary>
		///单位名称中文
		///</summary>
		public string CompanyNameCN
		{
			get { return this._CompanyNameCN; }
			set { this._CompanyNameCN = value; }
		}
			
		///<summary>
		///单位名称英文
		///</summary>
		public string CompanyNameUS
		{
			get { return this._CompanyNameUS; }
			set { this._CompanyNameUS = value; }
		}
			
		///<summary>
		///Email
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
		///ICP备案号
		///</summary>
		public string IcpNumber
		{
			get { return this._IcpNumber; }
			set { this._IcpNumber = value; }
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
		///站点描述中文
		///</summary>
		public string SiteDescriptionCN
		{
			get { return this._SiteDescriptionCN; }
			set { this._SiteDescriptionCN = value; }
		}
			
		///<summary>
		///站点描述英文
		///</summary>
		public string SiteDescriptionUS
		{
			get { return this._SiteDescriptionUS; }
			set { this._SiteDescriptionUS = value; }
		}
			
		///<summary>
		///站点关键字中文
		///</summary>
		public string SiteKeyCN
		{
			get { return this._SiteKeyCN; }
			set { this._SiteKeyCN = value; }
		}
			
		///<summary>
		///站点关键字英文
		///</summary>
		public string SiteKeyUS
		{
			get { return this._SiteKeyUS; }
			set { this._SiteKeyUS = value; }
		}
			
		///<summary>
		///站点标题中文
		///</summary>
		public string SiteTitleCN
		{
			get { return this._SiteTitleCN; }
			set { this._SiteTitleCN = value; }
		}
			
		///<summary>
		///站点标题英文
		///</summary>
		public string SiteTitleUS
		{
			get { return this._SiteTitleUS; }
			set { this._SiteTitleUS = value; }
		}
			
		///<summary>
		///站点地址
		///</summary>
		public string SiteUrl
		{
			get { return this._SiteUrl; }
			set { this._SiteUrl = value; }
		}
			
		///<summary>
		///系统序列号
		///</summary>
		public string SystemSN
		{
			get { return this._SystemSN; }
			set { this._SystemSN = value; }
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
		///域名标记中
		///</summary>
		public string ViewFlagCN
		{
			get { return this._ViewFlagCN; }
			set { this._ViewFlagCN = value; }
		}
			
		///<summary>
		///域名标记英
		///</summary>
		public string ViewFlagUS
		{
			get { return this._ViewFlagUS; }
			set { this._ViewFlagUS = value; }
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
