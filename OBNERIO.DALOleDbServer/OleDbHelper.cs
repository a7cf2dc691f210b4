/*
 * Builds OleDbParameter objects for the data classes and combines parameter arrays by name. The
 * four AddParam variants differ in whether type, size and direction are set and in how null values
 * are handled. TypesObj uses the sized variant to turn model properties into parameters, and uses
 * AppendParam to merge model and filter parameters before an update. ArrayRemoveNull is a
 * standalone helper that drops nulls from a list.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;

namespace OBNERIO.DALOleDbServer
{
    /// <summary>
    /// OleDB数据库SQL助手类
    /// </summary>
    public class OleDbHelper
    {

        /// <summary>
        /// 参数化参数构建[无类型检测]
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="Value">参数值</param>
        /// <returns>OleDbParameter参数对象</returns>
        public static OleDbParameter AddParam(string ParamName, object Value)
        {
            OleDbParameter mOleDbParameter = new OleDbParameter(ParamName, Value);
            // A null Value yields null rather than a parameter, so callers collecting results must
            // skip nulls; AppendParam does so.
            if (Value != null)
                return mOleDbParameter;
            return null;
        }

        /// <summary>
        /// 参数化参数构建[无类型检测]
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数类型</param>
        /// <param name="Direction">参数方向</param>
        /// <param name="Value">参数值</param>
        /// <returns>OleDbParameter参数对象</returns>
        public static OleDbParameter AddParam(string ParamName,  OleDbType DbType, ParameterDirection Direction, object Value)
        {
            OleDbParameter mOleDbParameter = new OleDbParameter(ParamName, DbType);
            mOleDbParameter.Direction = Direction;
            // An output parameter with no value is left unset; any other combination, including an
            // input with null, assigns Value as given.
            if (!(Direction == ParameterDirection.Output && Value == null))
                mOleDbParameter.Value = Value;
            return mOleDbParameter;
        }

        /// <summary>
        /// 参数化参数构建[快速高性能]
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="Value">参数值</param>
        /// <param name="DbType">参数类型</param>
        /// <param name="Size">参数长度</param>
        /// <returns>OleDbParameter参数对象</returns>
        public static OleDbParameter AddParam(string ParamName, object Value, OleDbType DbType, int Size)
        {
            OleDbParameter mOleDbParameter;
            // A Size of 0 or less means no length is declared on the parameter.
            if(Size > 0)
                mOleDbParameter = new OleDbParameter(ParamName, DbType, Size);
            else
                mOleDbParameter = new OleDbParameter(ParamName, DbType);

		   // The if governs the whole switch, so a null Value leaves the parameter's Value unset.
		   if (Value != null)
            switch (DbType)
            {
                // Numeric, date, boolean and long-text types pass the value through without any
                // length check.
                case OleDbType.Integer:
                case OleDbType.Date:
                case OleDbType.Boolean:
                case OleDbType.LongVarChar:
                    mOleDbParameter.Value = Value;
                    break;
                default://文本型数据检测
                    // Other types, such as VarChar, are measured by ToString length; for example
                    // Size 5 with "abcdefgh" stores "abcde".
                    if (Size > 0)
                    {
                        // The check and the cut measure the same text, so the value never exceeds Size.
                        if (Value.ToString().Length > Size)
                            mOleDbParameter.Value = Value.ToString().Substring(0, Size);
                        else
                            mOleDbParameter.Value = Value;
                    }
                    else//无长度定义直接赋值
                    {
                        mOleDbParameter.Value = Value;
                    }
                    break;
            }
            return mOleDbParameter;
        }

        /// <summary>
        /// 参数化参数构建[快速高性能]
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数类型</param>
        /// <param name="Size">参数长度</param>
        /// <param name="Direction">参数方向</param>
        /// <param name="Value">参数值</param>
        /// <returns>OleDbParameter参数对象</returns>
        public static OleDbParameter AddParam(string ParamName, OleDbType DbType, int Size, ParameterDirection Direction, object Value)
        {
            OleDbParameter mOleDbParameter;
            if (Size > 0)
                mOleDbParameter = new OleDbParameter(ParamName, DbType, Size);
            else
                mOleDbParameter = new OleDbParameter(ParamName, DbType);
            mOleDbParameter.Direction = Direction;
            // Same rule as the typed overload: only an output parameter without a value keeps
            // Value unset.
            if (!(Direction == ParameterDirection.Output && Value == null))
                mOleDbParameter.Value = Value;
            return mOleDbParameter;
        }

        /// <summary>
        /// 追加参数
        /// </summary>
        /// <param name="para1">参数1</param>
        /// <param name="para2">参数2</param>
        /// <returns>追加后参数</returns>
        public static OleDbParameter[] AppendParam(OleDbParameter[] para1, OleDbParameter[] para2)
        {
            // The list keeps first-seen order, while the hashtable only records names already
            // taken.
            ArrayList mParameterList = new ArrayList();
            Hashtable mNewParamContainer = new Hashtable();
            //增加参数1
            foreach (OleDbParameter mOleDbParameter in para1)
            {
                // Nulls are skipped and a name seen before is dropped, so para1 wins over para2;
                // both arrays must be non-null or foreach throws.
                if (mOleDbParameter == null || mNewParamContainer.Contains(mOleDbParameter.ParameterName))
                    continue;
                object[] mObj = new object[2];
                mNewParamContainer.Add(mOleDbParameter.ParameterName, mOleDbParameter.Value);
                mObj[0] = mOleDbParameter.ParameterName;
                mObj[1] = mOleDbParameter.Value;
                mParameterList.Add(mObj);
            }
            //增加参数2
            foreach (OleDbParameter mOleDbParameter in para2)
			{
                // Example: para1 @A=1, @B=2 and para2 @B=9, @C=3 give @A=1, @B=2, @C=3.
                if (mOleDbParameter == null || mNewParamContainer.Contains(mOleDbParameter.ParameterName))
                    continue;
                object[] mObj = new object[2];
                mNewParamContainer.Add(mOleDbParameter.ParameterName, mOleDbParameter.Value);
                mObj[0] = mOleDbParameter.ParameterName;
                mObj[1] = mOleDbParameter.Value;
                mParameterList.Add(mObj);
			}

            //创建新参数
            OleDbParameter[] mNewOleDbParameterArray = new OleDbParameter[mNewParamContainer.Count];
            // The array is sized from the hashtable count, which equals the list count because
            // both grow together.
            for (int mIntIndex = 0; mIntIndex < mParameterList.Count; mIntIndex++)
            {
                object[] mObj = (object[])mParameterList[mIntIndex];
                // Rebuilt parameters carry only name and value; the OleDbType, Size and Direction
                // of the inputs are not copied.
                mNewOleDbParameterArray[mIntIndex] = new OleDbParameter(mObj[0].ToString(), mObj[1]);
            }

            return mNewOleDbParameterArray;
        }

        /// <summary>
        /// 移除数组中包含空的元素
        /// </summary>
        /// <param name="alist">输入数组</param>
        /// <returns>没空元素的数组</returns>
        public static ArrayList ArrayRemoveNull(ArrayList alist)
        {
            // Returns a new list in the original order and leaves the input unchanged; a null
            // alist throws at alist.Count.
            ArrayList mArrayList = new ArrayList();
            for (int mIntIndex = 0; mIntIndex < alist.Count; mIntIndex++)
            {
                if (alist[mIntIndex] != null)
                    mArrayList.Add(alist[mIntIndex]);
            }
            return mArrayList;
        }
    }
}
