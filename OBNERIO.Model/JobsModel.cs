/*
 * Holds one job posting as a serializable set of string properties, most of them in CN and US
 * pairs so that each text has two language versions. Every property is a plain get/set over its
 * private field, with no checks, so an unset value reads as null. The f-prefixed constants give
 * field names as strings for lookup by name.
 */
using System;

namespace OBNERIO.Model
{
    [Serializable]
    public class JobsModel
    {
        /// <summary>
        /// These six give a base name without the CN or US suffix, and no property in this class
        /// has that exact name.
        /// </summary>
        public const string fDescription = "Description";
        public const string fEducation = "Education";
        public const string fJobName = "JobName";
        public const string fRequire = "Require";
        public const string fType = "Type";
        public const string fWorkExperience = "WorkExperience";
        /// <summary>
        /// From here on, each constant equals the name of one property below, one for each of the
        /// sixteen fields.
        /// </summary>
        public const string fAddTime = "AddTime";
        public const string fDescriptionCN = "DescriptionCN";
        public const string fDescriptionUS = "DescriptionUS";
        public const string fEducationCN = "EducationCN";
        public const string fEducationUS = "EducationUS";
        public const string fId = "Id";
        public const string fJobNameCN = "JobNameCN";
        public const string fJobNameUS = "JobNameUS";
        public const string fNumbers = "Numbers";
        public const string fOrderSort = "OrderSort";
        public const string fRequireCN = "RequireCN";
        public const string fRequireUS = "RequireUS";
        public const string fTypeCN = "TypeCN";
        public const string fTypeUS = "TypeUS";
        public const string fWorkExperienceCN = "WorkExperienceCN";
        public const string fWorkExperienceUS = "WorkExperienceUS";
        /// <summary>
        /// The CN and US fields of a pair are independent: setting one leaves the other unchanged,
        /// so a posting can hold text in only one language.
        /// </summary>
        private string _AddTime;
        private string _DescriptionCN;
        private string _DescriptionUS;
        private string _EducationCN;
        private string _EducationUS;
        /// <summary>
        /// Id is also text, so an empty or non-numeric id is accepted without error.
        /// </summary>
        private string _Id;
        private string _JobNameCN;
        private string _JobNameUS;
        /// <summary>
        /// Numbers and OrderSort are text, not integers. Nothing here checks that they are numeric,
        /// and when compared as strings "10" orders before "9".
        /// </summary>
        private string _Numbers;
        private string _OrderSort;
        private string _RequireCN;
        private string _RequireUS;
        private string _TypeCN;
        private string _TypeUS;
        private string _WorkExperienceCN;
        private string _WorkExperienceUS;
        /// <summary>
        /// Leaves every field null, so properties are filled one by one after construction.
        /// </summary>
        public JobsModel() { }
        public string AddTime
        {
            get { return _AddTime; }
            set { _AddTime = value; }
        }
        public string DescriptionCN
        {
            get { return _DescriptionCN; }
            set { _DescriptionCN = value; }
        }
        public string DescriptionUS
        {
            get { return _DescriptionUS; }
            set { _DescriptionUS = value; }
        }
        public string EducationCN
        {
            get { return _EducationCN; }
            set { _EducationCN = value; }
        }
        public string EducationUS
        {
            get { return _EducationUS; }
            set { _EducationUS = value; }
        }
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public string JobNameCN
        {
            get { return _JobNameCN; }
            set { _JobNameCN = value; }
        }
        public string JobNameUS
        {
            get { return _JobNameUS; }
            set { _JobNameUS = value; }
        }
        public string Numbers
        {
            get { return _Numbers; }
            set { _Numbers = value; }
        }
        public string OrderSort
        {
            get { return _OrderSort; }
            set { _OrderSort = value; }
        }
        public string RequireCN
        {
            get { return _RequireCN; }
            set { _RequireCN = value; }
        }
        public string RequireUS
        {
            get { return _RequireUS; }
            set { _RequireUS = value; }
        }
        public string TypeCN
        {
            get { return _TypeCN; }
            set { _TypeCN = value; }
        }
        public string TypeUS
        {
            get { return _TypeUS; }
            set { _TypeUS = value; }
        }
        public string WorkExperienceCN
        {
            get { return _WorkExperienceCN; }
            set { _WorkExperienceCN = value; }
        }
        public string WorkExperienceUS
        {
            get { return _WorkExperienceUS; }
            set { _WorkExperienceUS = value; }
        }
    }
}
