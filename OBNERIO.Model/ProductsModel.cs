/*
 * Holds one product record as mutable state. String constants give the names, private fields keep
 * the values, and get/set properties return them unchanged. There are twenty-seven constants
 * against twenty-two properties, so five constants name no property. IsHot, IsNew and ViewFlag are
 * bools, and the rest are strings. The CN and US values for each item are kept independently, so
 * either may be set without the other.
 */
using System;

namespace OBNERIO.Model
{
	/// <summary>
	/// ProductsModel:实体类
	/// </summary>
	[Serializable]
	public class ProductsModel
	{
		/// <summary>
		/// fContent, fMaker, fPrice, fProductModel and fProductName have no property of those exact
		/// names; only their CN and US variants exist as properties.
		/// </summary>
		public const string fContent = "Content";
		public const string fMaker = "Maker";
		public const string fPrice = "Price";
		public const string fProductModel = "ProductModel";
		public const string fProductName = "ProductName";
		/// <summary>
		/// These constants match property names without the f prefix. Being const, they are copied
		/// into callers at compile time.
		/// </summary>
		public const string fAddTime = "AddTime";
		public const string fClassId = "ClassId";
		public const string fClickNumber = "ClickNumber";
		public const string fContentCN = "ContentCN";
		public const string fContentUS = "ContentUS";
		public const string fGroupID = "GroupID";
		public const string fId = "Id";
		public const string fIsHot = "IsHot";
		public const string fIsNew = "IsNew";
		public const string fMakerCN = "MakerCN";
		public const string fMakerUS = "MakerUS";
		public const string fMaxPic = "MaxPic";
		public const string fMinPic = "MinPic";
		public const string fOrderSort = "OrderSort";
		public const string fPriceCN = "PriceCN";
		public const string fPriceUS = "PriceUS";
		public const string fProductModelCN = "ProductModelCN";
		public const string fProductModelUS = "ProductModelUS";
		public const string fProductNameCN = "ProductNameCN";
		public const string fProductNameUS = "ProductNameUS";
		public const string fProductNo = "ProductNo";
		public const string fViewFlag = "ViewFlag";

        /// <summary>
        /// The constructor sets nothing, so strings are null and the three bools are false on a new
        /// instance.
        /// </summary>
        public ProductsModel()
		{}
		#region Model
		/// <summary>
		/// Serializable causes these private fields to be written by name, so renaming one changes
		/// what the runtime serializer stores.
		/// </summary>
		private string _AddTime;
		/// <summary>
		/// ClassId is a plain string and is not checked against any classification record.
		/// </summary>
		private string _ClassId;
		private string _ClickNumber;
		private string _ContentCN;
		private string _ContentUS;
		private string _GroupID;
		private string _Id;
		/// <summary>
		/// IsHot and IsNew are independent bools, and either may be true while the other is false.
		/// </summary>
		private bool _IsHot;
		private bool _IsNew;
		private string _MakerCN;
		private string _MakerUS;
		private string _MaxPic;
		private string _MinPic;
		private string _OrderSort;
		/// <summary>
		/// PriceCN and PriceUS are text with no number or currency parsing, so "12.50" and "12.5"
		/// are different values when compared as strings.
		/// </summary>
		private string _PriceCN;
		private string _PriceUS;
		private string _ProductModelCN;
		private string _ProductModelUS;
		private string _ProductNameCN;
		private string _ProductNameUS;
		private string _ProductNo;
		private bool _ViewFlag;
		public string AddTime
		{
			set{ _AddTime=value;}
			get{return _AddTime;}
		}
		public string ClassId
		{
			set{ _ClassId=value;}
			get{return _ClassId;}
		}
		public string ClickNumber
		{
			set{ _ClickNumber=value;}
			get{return _ClickNumber;}
		}
		public string ContentCN
		{
			set{ _ContentCN=value;}
			get{return _ContentCN;}
		}
		public string ContentUS
		{
			set{ _ContentUS=value;}
			get{return _ContentUS;}
		}
		public string GroupID
		{
			set{ _GroupID=value;}
			get{return _GroupID;}
		}
		/// <summary>
		/// Id is a string whose setter accepts duplicates, nulls and empty values.
		/// </summary>
		public string Id
		{
			set{ _Id=value;}
			get{return _Id;}
		}
		public bool IsHot
		{
			set{ _IsHot=value;}
			get{return _IsHot;}
		}
		public bool IsNew
		{
			set{ _IsNew=value;}
			get{return _IsNew;}
		}
		public string MakerCN
		{
			set{ _MakerCN=value;}
			get{return _MakerCN;}
		}
		public string MakerUS
		{
			set{ _MakerUS=value;}
			get{return _MakerUS;}
		}
		public string MaxPic
		{
			set{ _MaxPic=value;}
			get{return _MaxPic;}
		}
		public string MinPic
		{
			set{ _MinPic=value;}
			get{return _MinPic;}
		}
		/// <summary>
		/// OrderSort is text, so string ordering puts "10" ahead of "9" unless parsed.
		/// </summary>
		public string OrderSort
		{
			set{ _OrderSort=value;}
			get{return _OrderSort;}
		}
		public string PriceCN
		{
			set{ _PriceCN=value;}
			get{return _PriceCN;}
		}
		public string PriceUS
		{
			set{ _PriceUS=value;}
			get{return _PriceUS;}
		}
		public string ProductModelCN
		{
			set{ _ProductModelCN=value;}
			get{return _ProductModelCN;}
		}
		public string ProductModelUS
		{
			set{ _ProductModelUS=value;}
			get{return _ProductModelUS;}
		}
		public string ProductNameCN
		{
			set{ _ProductNameCN=value;}
			get{return _ProductNameCN;}
		}
		public string ProductNameUS
		{
			set{ _ProductNameUS=value;}
			get{return _ProductNameUS;}
		}
		/// <summary>
		/// ProductNo is stored separately from Id, and neither is derived from the other.
		/// </summary>
		public string ProductNo
		{
			set{ _ProductNo=value;}
			get{return _ProductNo;}
		}
		/// <summary>
		/// ViewFlag is a bool here but a string in AboutsModel.
		/// </summary>
		public bool ViewFlag
		{
			set{ _ViewFlag=value;}
			get{return _ViewFlag;}
		}
		#endregion Model

	}
}
