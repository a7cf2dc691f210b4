/*
 * Copies values by reflection between an object's public properties and three sources: the direct
 * child controls of a web container, a DataRow, and the current record of an IDataReader.
 * Properties are matched by exact, case-sensitive name. For controls, the name is the control ID
 * with its first three characters removed. Each method walks every property and, for each one,
 * scans the candidate controls or columns, converting the source value with Convert.ChangeType to
 * the property type. For controls, FillType chooses the direction: read the controls into the
 * object, or write the object into the controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;



namespace OBNERIO.Common
{
    /// <summary>
    /// 实体与控件、数据行之间的填充
    /// </summary>
    public class FillModel
    {
        /// <summary>
        /// 填充模型（支持flush on Model and Control）
        /// </summary>
        /// <param name="obj">要填充的实体</param>
        /// <param name="parent">要填充的父控件</param>
        /// <param name="fType">填充类型（输出到控件,从控件获取)</param>
        public static void FillModels(object obj, Control parent, FillType fType)
        {
            // flush Field 
            string fieldName = "";
            // type starts as the object's type and is overwritten with each matched property's
            // type; after that it is only read as the conversion target.
            Type type = obj.GetType();
            PropertyInfo[] pInfos = type.GetProperties();

            foreach (PropertyInfo pInfo in pInfos)
            {
                // Only the direct children of parent are scanned, not nested controls, so fields
                // inside a panel are reached only when that panel is passed as parent.
                foreach (Control c in parent.Controls)
                {
                    // TextBox输入
                    if (c is TextBox)
                    {
                        TextBox t = (TextBox)c;
                        // IDs are expected to carry a three-character prefix, so txtName yields
                        // Name; an ID shorter than three characters makes Substring throw.
                        fieldName = t.ID.Substring(3, t.ID.Length - 3);

                        if (pInfo.Name == fieldName)
                        {
                            type = pInfo.PropertyType;
                            switch (fType)
                            {
                                case FillType.InputModel:
                                    // Text is trimmed and converted to the property type. An empty
                                    // or non-numeric text for a numeric property throws, and
                                    // nothing here catches it, so properties set earlier in the
                                    // loop stay set.
                                    pInfo.SetValue(obj, Convert.ChangeType(t.Text.Trim(), type), null);
                                    break;
                                case FillType.InputControl:
                                    // A null property value leaves the control's text as it was.
                                    if (pInfo.GetValue(obj, null) != null) t.Text = pInfo.GetValue(obj, null).ToString().Trim();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    else if (c is DropDownList)
                    {
                        DropDownList ddl = (DropDownList)c;
                        fieldName = ddl.ID.Substring(3, ddl.ID.Length - 3);

                        if (pInfo.Name == fieldName)
                        {
                            type = pInfo.PropertyType;
                            switch (fType)
                            {
                                case FillType.InputModel:
                                    // DropDownList.Text is the selected item's value, so the
                                    // value, not the display text, goes into the property.
                                    pInfo.SetValue(obj, Convert.ChangeType(ddl.Text.Trim(), type), null);
                                    break;
                                case FillType.InputControl:
                                    if (pInfo.GetValue(obj, null) != null)
                                    {
                                        // The item is looked up by value; when no item has that
                                        // value, IndexOf returns -1 and the selection is left
                                        // unchanged.
                                        int index = ddl.Items.IndexOf(ddl.Items.FindByValue(pInfo.GetValue(obj, null).ToString().Trim()));
                                        if (index != -1) ddl.Items[index].Selected = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    else if (c is Label)
                    {
                        Label l = (Label)c;
                        fieldName = l.ID.Substring(3, l.ID.Length - 3);

                        if (pInfo.Name == fieldName)
                        {
                            type = pInfo.PropertyType;
                            // Only for labels is a FormatException swallowed, which leaves the
                            // property or label unchanged; other conversion errors still
                            // propagate.
                            try
                            {
                                switch (fType)
                                {
                                    case FillType.InputModel:
                                        pInfo.SetValue(obj, Convert.ChangeType(l.Text.Trim(), type), null);
                                        break;
                                    case FillType.InputControl:
                                        if (pInfo.GetValue(obj, null) != null) l.Text = pInfo.GetValue(obj, null).ToString().Trim();
                                        break;
                                    default:
                                        break;
                                }
                            }
                            catch (FormatException) { }
                        }
                    }

                    else if (c is CheckBox)
                    {
                        CheckBox cb = (CheckBox)c;
                        fieldName = cb.ID.Substring(3, cb.ID.Length - 3);

                        if (pInfo.Name == fieldName)
                        {
                            type = pInfo.PropertyType;
                            switch (fType)
                            {
                                case FillType.InputModel:
                                    // Checked is a bool, so the property type must be convertible
                                    // from bool, such as bool or an integer type, where true
                                    // becomes 1.
                                    pInfo.SetValue(obj, Convert.ChangeType(cb.Checked, type), null);
                                    break;
                                case FillType.InputControl:
                                    // The value's string form must be True or False in any case; a
                                    // property holding 1 or 0 makes bool.Parse throw.
                                    if (pInfo.GetValue(obj, null) != null) cb.Checked = bool.Parse(pInfo.GetValue(obj, null).ToString().Trim());
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else if (c is HiddenField)
                    {
                        HiddenField hf = (HiddenField)c;
                        fieldName = hf.ID.Substring(3, hf.ID.Length - 3);

                        if (pInfo.Name == fieldName)
                        {
                            type = pInfo.PropertyType;
                            switch (fType)
                            {
                                case FillType.InputModel:
                                    // The hidden value is converted without trimming, unlike the
                                    // other controls' text.
                                    pInfo.SetValue(obj, Convert.ChangeType(hf.Value, type), null);
                                    break;
                                case FillType.InputControl:
                                    if (pInfo.GetValue(obj, null) != null) hf.Value = pInfo.GetValue(obj, null).ToString().Trim();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 动态给属性赋值（从datarow中获取）,大小写敏感
        /// </summary>
        /// <param name="obj">要赋值给它的实体</param>
        /// <param name="dr">datarow</param>
        public static void FillModels(object obj, DataRow dr)
        {
            // flush Field 
            Type type = obj.GetType();

            // The array length equals the column count, because ItemArray holds one value per
            // column.
            DataColumn[] columns = new DataColumn[dr.ItemArray.Length];
            dr.Table.Columns.CopyTo(columns, 0);

            PropertyInfo[] pInfos = type.GetProperties();
            foreach (PropertyInfo pInfo in pInfos)
            {
                type = pInfo.PropertyType;
                foreach (DataColumn column in columns)
                {
                    // Names are compared case-sensitively, so a column named id does not fill a
                    // property named Id.
                    if (column.ColumnName == pInfo.Name)
                    {
                        if (dr[pInfo.Name] != DBNull.Value)
                        {
                            // Every value is converted through its trimmed string form, so dates
                            // and decimals are parsed back under the current culture. A nullable
                            // property takes its underlying type.
                            pInfo.SetValue(obj, Convert.ChangeType(dr[pInfo.Name].ToString().Trim(), Nullable.GetUnderlyingType(type) ?? type), null);
                            // Leaving the column scan after a set is enough, since column names
                            // within a table are unique.
                            break;
                        }
                        else
                        {
                            // On DBNull only string properties are reset, to an empty string;
                            // properties of other types keep whatever value they had.
                            if (type == typeof(string))
                            {
                                pInfo.SetValue(obj, "", null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 动态给属性赋值（从Reader中获取）,大小写敏感
        /// </summary>
        /// <param name="obj">要赋值给它的实体</param>
        /// <param name="rd">datareader</param>
        public static void FillModels(object obj, IDataReader rd)
        {
            // flush Field 
            Type type = obj.GetType();

            PropertyInfo[] pInfos = type.GetProperties();
            foreach (PropertyInfo pInfo in pInfos)
            {
                type = pInfo.PropertyType;

                // Reads the record the reader is currently positioned on, so the caller must
                // already have advanced it with Read.
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    if (rd.GetName(i) == pInfo.Name)
                    {
                        // Unlike the DataRow overload, DBNull leaves string properties untouched
                        // as well.
                        if (rd.GetValue(i) != DBNull.Value)
                        {
                            pInfo.SetValue(obj, Convert.ChangeType(rd.GetValue(i).ToString().Trim(), Nullable.GetUnderlyingType(type) ?? type), null);
                            break;
                        }

                    }
                }

            }
        }


        /// <summary>
        /// Only two distinct values exist and the other names are aliases of them, so for example
        /// DB and Show behave exactly like InputControl in the switch.
        /// </summary>
        public enum FillType
        {
            InputModel,
            InputControl,
            ModelForm = InputModel,
            Page = InputModel,
            Get = InputModel,
            ToModel = InputModel,
            FillForm = InputControl,
            DB = InputControl,
            Show = InputControl,
            ToForm = InputControl
        }


    }
}
