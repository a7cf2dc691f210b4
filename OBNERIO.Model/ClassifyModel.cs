/*
 * Carries one classification record as mutable state. String constants give the names, private
 * fields hold the values, and get/set properties pass those values through unchanged. Because the
 * constructor assigns nothing, the strings start null and Working starts false.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// ClassifyModel:实体类
    /// </summary>
    [Serializable]
    public class ClassifyModel
    {
        /// <summary>
        /// Each value is a property name without the f prefix, except fClassName, which no property
        /// here carries. As const strings, these are built into callers at compile time.
        /// </summary>
        public const string fClassId = "ClassId";
        public const string fClassList = "ClassList";
        public const string fClassName = "ClassName";
        public const string fClassNameCN = "ClassNameCN";
        public const string fClassNameUS = "ClassNameUS";
        public const string fClassPre = "ClassPre";
        public const string fClassTj = "ClassTj";
        public const string fId = "Id";
        public const string fOrderSort = "OrderSort";
        public const string fWorking = "Working";

        public ClassifyModel()
        { }
        #region Model
        /// <summary>
        /// Serializable types are written field by field under these private names, so renaming a
        /// field changes the serialized form.
        /// </summary>
        private string _ClassId;
        private string _ClassList;
        private string _ClassNameCN;
        private string _ClassNameUS;
        private string _ClassPre;
        private string _ClassTj;
        private string _Id;
        /// <summary>
        /// OrderSort is text, so ordering it as a string puts "10" before "2" unless it is parsed
        /// to a number first.
        /// </summary>
        private string _OrderSort;
        private bool _Working;
        /// <summary>
        /// No property checks its input, so null, empty or duplicate values are stored exactly as
        /// set.
        /// </summary>
        public string ClassId
        {
            set { _ClassId = value; }
            get { return _ClassId; }
        }
        public string ClassList
        {
            set { _ClassList = value; }
            get { return _ClassList; }
        }
        public string ClassNameCN
        {
            set { _ClassNameCN = value; }
            get { return _ClassNameCN; }
        }
        public string ClassNameUS
        {
            set { _ClassNameUS = value; }
            get { return _ClassNameUS; }
        }
        public string ClassPre
        {
            set { _ClassPre = value; }
            get { return _ClassPre; }
        }
        public string ClassTj
        {
            set { _ClassTj = value; }
            get { return _ClassTj; }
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
        /// <summary>
        /// Working is the only bool in this class, so it can never be null and reads false until it
        /// is set.
        /// </summary>
        public bool Working
        {
            set { _Working = value; }
            get { return _Working; }
        }
        #endregion Model

    }
}
