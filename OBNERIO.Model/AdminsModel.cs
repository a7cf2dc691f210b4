/*
 * Holds one administrator record as a serializable set of properties. Each property is a plain
 * get/set over a private field, with no checks or conversion. The f-prefixed constants give each
 * property's name as a string, so code that looks fields up by name can use them instead of
 * literals. Each constant's value equals the name of its property.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// Serialization of this kind works on the private fields, so renaming a field changes the
    /// serialized form even if the property keeps its name.
    /// </summary>
    [Serializable]
    public class AdminsModel
    {
        public const string fAddTime = "AddTime";
        public const string fAdminName = "AdminName";
        public const string fAdminPurview = "AdminPurview";
        public const string fAdminPwd = "AdminPwd";
        public const string fExplain = "Explain";
        public const string fId = "Id";
        public const string fLastLoginIP = "LastLoginIP";
        public const string fLastLoginTime = "LastLoginTime";
        public const string fUserName = "UserName";
        public const string fWorking = "Working";
        /// <summary>
        /// Times are kept as text and nothing here parses them, so any string, null included, is
        /// accepted.
        /// </summary>
        private string _AddTime;
        private string _AdminName;
        private string _AdminPurview;
        private string _AdminPwd;
        private string _Explain;
        private string _Id;
        private string _LastLoginIP;
        private string _LastLoginTime;
        private string _UserName;
        /// <summary>
        /// This is the only field that is not a string, and it starts false until set; every string
        /// field starts null.
        /// </summary>
        private bool _Working;
        public AdminsModel() { }
        public string AddTime
        {
            get { return _AddTime; }
            set { _AddTime = value; }
        }
        public string AdminName
        {
            get { return _AdminName; }
            set { _AdminName = value; }
        }
        public string AdminPurview
        {
            get { return _AdminPurview; }
            set { _AdminPurview = value; }
        }
        public string AdminPwd
        {
            get { return _AdminPwd; }
            set { _AdminPwd = value; }
        }
        public string Explain
        {
            get { return _Explain; }
            set { _Explain = value; }
        }
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public string LastLoginIP
        {
            get { return _LastLoginIP; }
            set { _LastLoginIP = value; }
        }
        public string LastLoginTime
        {
            get { return _LastLoginTime; }
            set { _LastLoginTime = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        public bool Working
        {
            get { return _Working; }
            set { _Working = value; }
        }
    }
}
