/*
 * Holds one link record as mutable state: string constants name the values, private fields store
 * them, and get/set properties pass them through unchanged. Eight values are strings and ViewFlag
 * is a bool. There are ten constants for nine properties, so one constant has no property of its
 * name.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// LinksModel:实体类
    /// </summary>
    [Serializable]
    public class LinksModel
    {
        /// <summary>
        /// fSiteName has no property of that exact name; only SiteNameCN and SiteNameUS exist. The
        /// other constants match their properties once the f is dropped.
        /// </summary>
        public const string fSiteName = "SiteName";
        public const string fAddTime = "AddTime";
        public const string fId = "Id";
        public const string fLinkType = "LinkType";
        public const string fOrderSort = "OrderSort";
        public const string fRemark = "Remark";
        public const string fSiteNameCN = "SiteNameCN";
        public const string fSiteNameUS = "SiteNameUS";
        public const string fSiteUrl = "SiteUrl";
        public const string fViewFlag = "ViewFlag";

        /// <summary>
        /// Nothing is assigned here, so strings start null and ViewFlag starts false.
        /// </summary>
        public LinksModel()
        { }
        #region Model
        /// <summary>
        /// Runtime serialization of this Serializable type uses these private field names, so
        /// renaming a field alters the serialized form.
        /// </summary>
        private string _AddTime;
        private string _Id;
        private string _LinkType;
        /// <summary>
        /// OrderSort is text, so a string sort places "10" ahead of "9" unless the values are
        /// parsed first.
        /// </summary>
        private string _OrderSort;
        private string _Remark;
        private string _SiteNameCN;
        private string _SiteNameUS;
        private string _SiteUrl;
        private bool _ViewFlag;
        public string AddTime
        {
            set { _AddTime = value; }
            get { return _AddTime; }
        }
        public string Id
        {
            set { _Id = value; }
            get { return _Id; }
        }
        public string LinkType
        {
            set { _LinkType = value; }
            get { return _LinkType; }
        }
        public string OrderSort
        {
            set { _OrderSort = value; }
            get { return _OrderSort; }
        }
        public string Remark
        {
            set { _Remark = value; }
            get { return _Remark; }
        }
        public string SiteNameCN
        {
            set { _SiteNameCN = value; }
            get { return _SiteNameCN; }
        }
        public string SiteNameUS
        {
            set { _SiteNameUS = value; }
            get { return _SiteNameUS; }
        }
        /// <summary>
        /// SiteUrl is accepted as any string, including null or empty, and is not checked as a URL.
        /// </summary>
        public string SiteUrl
        {
            set { _SiteUrl = value; }
            get { return _SiteUrl; }
        }
        /// <summary>
        /// ViewFlag is a bool here but a string in AboutsModel, so the same constant name
        /// "ViewFlag" maps to different types across these models.
        /// </summary>
        public bool ViewFlag
        {
            set { _ViewFlag = value; }
            get { return _ViewFlag; }
        }
        #endregion Model

    }
}
