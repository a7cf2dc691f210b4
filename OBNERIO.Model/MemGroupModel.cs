/*
 * Holds one member group record as a serializable set of string properties, each a plain get/set
 * over its private field with no checks. String constants name each property for lookup by name.
 */
using System;

namespace OBNERIO.Model
{
    [Serializable]
    public class MemGroupModel
    {
        public const string fAddTime = "AddTime";
        public const string fExplain = "Explain";
        public const string fGroupID = "GroupID";
        public const string fGroupName = "GroupName";
        /// <summary>
        /// This is spelled "ID" here, not "Id" as in the other models, so any case-sensitive lookup
        /// by name must use this spelling.
        /// </summary>
        public const string fID = "ID";
        private string _AddTime;
        private string _Explain;
        private string _GroupID;
        private string _GroupName;
        private string _ID;
        public MemGroupModel() { }
        public string AddTime
        {
            get { return _AddTime; }
            set { _AddTime = value; }
        }
        public string Explain
        {
            get { return _Explain; }
            set { _Explain = value; }
        }
        public string GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
    }
}
