/*
 * Holds one type record as mutable state: string constants give names, private fields hold values,
 * and get/set properties pass them through unchanged. There are twelve constants for ten
 * properties. ViewFlag is the only bool; the others are strings. A new instance has null strings
 * and a false ViewFlag, and values may be set in any order.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// TypesModel:实体类
    /// </summary>
    [Serializable]
    public class TypesModel
    {
        /// <summary>
        /// fTypeDescription and fTypeName have no property of these exact names; the class keeps
        /// only the CN and US forms.
        /// </summary>
        public const string fTypeDescription = "TypeDescription";
        public const string fTypeName = "TypeName";
        /// <summary>
        /// The other constants equal a property name minus the f, and are compiled into callers as
        /// const values.
        /// </summary>
        public const string fAddTime = "AddTime";
        public const string fBelong = "Belong";
        public const string fId = "Id";
        public const string fOrderSort = "OrderSort";
        public const string fTypeDescriptionCN = "TypeDescriptionCN";
        public const string fTypeDescriptionUS = "TypeDescriptionUS";
        public const string fTypeNameCN = "TypeNameCN";
        public const string fTypeNameUS = "TypeNameUS";
        public const string fUpdateTime = "UpdateTime";
        public const string fViewFlag = "ViewFlag";

        /// <summary>
        /// Nothing is assigned here, so every string starts null and ViewFlag starts false.
        /// </summary>
        public TypesModel()
        { }
        #region Model
        /// <summary>
        /// Serializable means the runtime serializer stores these private fields by name, so
        /// renaming one alters the serialized form.
        /// </summary>
        private string _AddTime;
        /// <summary>
        /// Belong is a free string and is not checked against any other record.
        /// </summary>
        private string _Belong;
        private string _Id;
        private string _OrderSort;
        private string _TypeDescriptionCN;
        private string _TypeDescriptionUS;
        private string _TypeNameCN;
        private string _TypeNameUS;
        private string _UpdateTime;
        private bool _ViewFlag;
        /// <summary>
        /// AddTime and UpdateTime are separate strings. Setting one does not touch the other, and
        /// nothing keeps UpdateTime later than AddTime.
        /// </summary>
        public string AddTime
        {
            set { _AddTime = value; }
            get { return _AddTime; }
        }
        public string Belong
        {
            set { _Belong = value; }
            get { return _Belong; }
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
        public string TypeDescriptionCN
        {
            set { _TypeDescriptionCN = value; }
            get { return _TypeDescriptionCN; }
        }
        public string TypeDescriptionUS
        {
            set { _TypeDescriptionUS = value; }
            get { return _TypeDescriptionUS; }
        }
        public string TypeNameCN
        {
            set { _TypeNameCN = value; }
            get { return _TypeNameCN; }
        }
        public string TypeNameUS
        {
            set { _TypeNameUS = value; }
            get { return _TypeNameUS; }
        }
        public string UpdateTime
        {
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
        /// <summary>
        /// ViewFlag is a bool here, while AboutsModel keeps a string under the same name.
        /// </summary>
        public bool ViewFlag
        {
            set { _ViewFlag = value; }
            get { return _ViewFlag; }
        }
        #endregion Model

    }
}
