// Stand-in for the Jet OLE DB provider: the parameter the DAL builds, typed by Mono's OleDbType.
// OleDbCommand converts its value to what SQLite stores for that Jet type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter : DbParameter
    {
        private object value;

        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
            // Infers just four types, so long, double, decimal and others become VarWChar; the
            // real class infers a matching type for each, with DateTime as DBTimeStamp.
            OleDbType = value is bool ? OleDbType.Boolean : value is int ? OleDbType.Integer : value is DateTime ? OleDbType.Date : OleDbType.VarWChar;
            TypeFromValue = true;
        }

        /// <summary>
        /// No type was given: like Jet, OleDbCommand converts the value to its column's type.
        /// </summary>
        internal bool TypeFromValue { get; private set; }

        public OleDbParameter(string name, OleDbType dbType)
        {
            ParameterName = name;
            OleDbType = dbType;
        }

        public OleDbParameter(string name, OleDbType dbType, int size) : this(name, dbType)
        {
            Size = size;
        }

        public OleDbType OleDbType { get; set; }
        /// <summary>
        /// Independent of OleDbType here; in the real class, setting one sets the other.
        /// </summary>
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get { return value; } set { this.value = value; } }
        /// <summary>
        /// Empty here; the real class returns to inferring the type from Value.
        /// </summary>
        public override void ResetDbType() { }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) != -1; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = value; }
    }
}
