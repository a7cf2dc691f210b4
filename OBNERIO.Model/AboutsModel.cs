/*
 * Holds one record as plain mutable state. The string constants give the text of each name, the
 * private fields keep the values, and get/set properties pass the values through with no checks or
 * conversion. A new instance has every field null. Callers fill it by setting properties in any
 * order, and no property reads or changes another. There are fourteen constants but only twelve
 * properties, so not every constant names a property.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// AboutsModel:实体类
    /// </summary>
    [Serializable]
    public class AboutsModel
    {
        /// <summary>
        /// Each const value is copied into any calling assembly when that assembly compiles, so
        /// editing one of these strings reaches other code only after that code is rebuilt.
        /// </summary>
        public const string fAboutContent = "AboutContent";
        public const string fAboutIndex = "AboutIndex";
        /// <summary>
        /// Most values equal a property name without the leading f, as fAboutContentCN matches
        /// AboutContentCN. fAboutContent and fAboutName have no property of that exact name in this
        /// class, so looking them up by name on this type finds nothing.
        /// </summary>
        public const string fAboutContentCN = "AboutContentCN";
        public const string fAboutContentUS = "AboutContentUS";
        public const string fAboutName = "AboutName";
        public const string fAboutNameCN = "AboutNameCN";
        public const string fAboutNameUS = "AboutNameUS";
        public const string fAddTime = "AddTime";
        public const string fClickNumber = "ClickNumber";
        public const string fId = "Id";
        public const string fOrderSort = "OrderSort";
        public const string fSource = "Source";
        public const string fUpdateTime = "UpdateTime";
        public const string fViewFlag = "ViewFlag";

        /// <summary>
        /// The constructor assigns nothing, so each string field starts as null rather than empty,
        /// and code reading a fresh instance must allow for null.
        /// </summary>
        public AboutsModel()
        { }
        #region Model
        /// <summary>
        /// Because the type is marked Serializable, runtime serializers write these private fields
        /// under their own names. Renaming a field therefore changes the stored form even when the
        /// public property keeps its name.
        /// </summary>
        private string _AboutIndex;
        private string _AboutContentCN;
        private string _AboutContentUS;
        private string _AboutNameCN;
        private string _AboutNameUS;
        /// <summary>
        /// AddTime, UpdateTime, ClickNumber and OrderSort are kept as text with no parsing.
        /// Ordering them as strings ranks "10" before "9", so parse them first wherever numeric or
        /// date order matters.
        /// </summary>
        private string _AddTime;
        private string _ClickNumber;
        private string _Id;
        private string _OrderSort;
        private string _Source;
        private string _UpdateTime;
        private string _ViewFlag;
        /// <summary>
        /// Each property stores and returns its value unchanged, with no trimming, validation or
        /// null check, so empty and null strings round-trip exactly as given.
        /// </summary>
        public string AboutIndex
        {
            set { _AboutIndex = value; }
            get { return _AboutIndex; }
        }
        public string AboutContentCN
        {
            set { _AboutContentCN = value; }
            get { return _AboutContentCN; }
        }
        public string AboutContentUS
        {
            set { _AboutContentUS = value; }
            get { return _AboutContentUS; }
        }
        public string AboutNameCN
        {
            set { _AboutNameCN = value; }
            get { return _AboutNameCN; }
        }
        public string AboutNameUS
        {
            set { _AboutNameUS = value; }
            get { return _AboutNameUS; }
        }
        public string AddTime
        {
            set { _AddTime = value; }
            get { return _AddTime; }
        }
        public string ClickNumber
        {
            set { _ClickNumber = value; }
            get { return _ClickNumber; }
        }
        public string Id
        {
            set { _Id = value; }
            get { return _Id; }
        }
        public string OrderSort
        {
            set { _OrderSort = value; }
            get { return _OrderSort; }
        }
        public string Source
        {
            set { _Source = value; }
            get { return _Source; }
        }
        public string UpdateTime
        {
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
        /// <summary>
        /// ViewFlag is a string here, while the same name is a bool in LinksModel, NewsModel,
        /// ProductsModel and TypesModel, so a value moved between them needs an explicit
        /// conversion.
        /// </summary>
        public string ViewFlag
        {
            set { _ViewFlag = value; }
            get { return _ViewFlag; }
        }
        #endregion Model

    }
}
