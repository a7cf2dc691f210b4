/*
 * Keeps one record of five text values in private fields, exposed through pass-through properties,
 * with a constant naming each field. A new instance holds only nulls.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// FlashModel:实体类
    /// </summary>
    [Serializable]
    public class FlashModel
    {
        /// <summary>
        /// fDescription has no property of that exact name. The other constants each match a
        /// property once the f is dropped, and all of them are fixed into callers at compile time.
        /// </summary>
        public const string fDescription = "Description";
        public const string fDescriptionCN = "DescriptionCN";
        public const string fDescriptionUS = "DescriptionUS";
        public const string fId = "Id";
        public const string fLinkUrl = "LinkUrl";
        public const string fMaxPic = "MaxPic";

        public FlashModel()
        { }
        #region Model
        /// <summary>
        /// All five fields are strings, so each reads null until set, and nothing is checked or
        /// converted on the way in or out.
        /// </summary>
        private string _DescriptionCN;
        private string _DescriptionUS;
        private string _Id;
        private string _LinkUrl;
        private string _MaxPic;
        public string DescriptionCN
        {
            set { _DescriptionCN = value; }
            get { return _DescriptionCN; }
        }
        public string DescriptionUS
        {
            set { _DescriptionUS = value; }
            get { return _DescriptionUS; }
        }
        public string Id
        {
            set { _Id = value; }
            get { return _Id; }
        }
        /// <summary>
        /// LinkUrl is stored as plain text and is not parsed or checked as a URL here.
        /// </summary>
        public string LinkUrl
        {
            set { _LinkUrl = value; }
            get { return _LinkUrl; }
        }
        public string MaxPic
        {
            set { _MaxPic = value; }
            get { return _MaxPic; }
        }
        #endregion Model

    }
}
