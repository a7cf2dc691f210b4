/*
 * Holds one news record as mutable state. String constants give the names, private fields hold the
 * values, and get/set properties pass them through unchanged. Of the seventeen properties, IsHot
 * and ViewFlag are bools and the rest are strings. There are twenty constants for those seventeen
 * properties, so three constants name no property. Nothing ties the CN and US values together, so
 * either may be set alone.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// NewsModel:实体类
    /// </summary>
    [Serializable]
    public class NewsModel
    {
        /// <summary>
        /// fContent, fIntroduction and fNewsName have no property of those exact names; the class
        /// holds only the CN and US forms.
        /// </summary>
        public const string fContent = "Content";
        public const string fIntroduction = "Introduction";
        public const string fNewsName = "NewsName";
        /// <summary>
        /// The remaining constants each equal a property name without the f. As const values, they
        /// are compiled into any caller.
        /// </summary>
        public const string fAddTime = "AddTime";
        public const string fClickNumber = "ClickNumber";
        public const string fContentCN = "ContentCN";
        public const string fContentUS = "ContentUS";
        public const string fGroupID = "GroupID";
        public const string fId = "Id";
        public const string fIntroductionCN = "IntroductionCN";
        public const string fIntroductionUS = "IntroductionUS";
        public const string fIsHot = "IsHot";
        public const string fMaxPic = "MaxPic";
        public const string fMinPic = "MinPic";
        public const string fNewsNameCN = "NewsNameCN";
        public const string fNewsNameUS = "NewsNameUS";
        public const string fNewsType = "NewsType";
        public const string fOrderSort = "OrderSort";
        public const string fSource = "Source";
        public const string fViewFlag = "ViewFlag";

        /// <summary>
        /// No field is assigned here, so strings start null and IsHot and ViewFlag start false.
        /// </summary>
        public NewsModel()
        { }
        #region Model
        /// <summary>
        /// For this Serializable type, the runtime writes these private fields under their names,
        /// so renaming any field changes the serialized form.
        /// </summary>
        private string _AddTime;
        /// <summary>
        /// ClickNumber is text, so adding to it means parsing first, as "41" to 41 to "42".
        /// int.Parse throws on a null or empty value, which is what a fresh instance holds.
        /// </summary>
        private string _ClickNumber;
        private string _ContentCN;
        private string _ContentUS;
        /// <summary>
        /// GroupID is a free string and is not checked against any other record.
        /// </summary>
        private string _GroupID;
        private string _Id;
        private string _IntroductionCN;
        private string _IntroductionUS;
        private bool _IsHot;
        private string _MaxPic;
        private string _MinPic;
        private string _NewsNameCN;
        private string _NewsNameUS;
        private string _NewsType;
        private string _OrderSort;
        private string _Source;
        private bool _ViewFlag;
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
        /// <summary>
        /// ContentCN and ContentUS are separate fields, so setting one leaves the other null until
        /// it too is assigned.
        /// </summary>
        public string ContentCN
        {
            set { _ContentCN = value; }
            get { return _ContentCN; }
        }
        public string ContentUS
        {
            set { _ContentUS = value; }
            get { return _ContentUS; }
        }
        public string GroupID
        {
            set { _GroupID = value; }
            get { return _GroupID; }
        }
        public string Id
        {
            set { _Id = value; }
            get { return _Id; }
        }
        public string IntroductionCN
        {
            set { _IntroductionCN = value; }
            get { return _IntroductionCN; }
        }
        public string IntroductionUS
        {
            set { _IntroductionUS = value; }
            get { return _IntroductionUS; }
        }
        /// <summary>
        /// IsHot is a bool, so it reads false until set and cannot be null.
        /// </summary>
        public bool IsHot
        {
            set { _IsHot = value; }
            get { return _IsHot; }
        }
        /// <summary>
        /// MaxPic and MinPic are independent strings, and neither is derived from the other.
        /// </summary>
        public string MaxPic
        {
            set { _MaxPic = value; }
            get { return _MaxPic; }
        }
        public string MinPic
        {
            set { _MinPic = value; }
            get { return _MinPic; }
        }
        public string NewsNameCN
        {
            set { _NewsNameCN = value; }
            get { return _NewsNameCN; }
        }
        public string NewsNameUS
        {
            set { _NewsNameUS = value; }
            get { return _NewsNameUS; }
        }
        public string NewsType
        {
            set { _NewsType = value; }
            get { return _NewsType; }
        }
        /// <summary>
        /// OrderSort is text, so a string comparison ranks "10" before "9" unless the values are
        /// parsed.
        /// </summary>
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
        /// <summary>
        /// ViewFlag is a bool here, unlike the string ViewFlag in AboutsModel.
        /// </summary>
        public bool ViewFlag
        {
            set { _ViewFlag = value; }
            get { return _ViewFlag; }
        }
        #endregion Model

    }
}
