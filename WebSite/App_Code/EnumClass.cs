/*
 * Holds the sort-direction enum: ascending 0, descending 1.
 */
using System.Web;

public class EnumClass
{

	#region 排序枚举
	// 排序枚举
    public enum OrderByEnum
    {
        ASC = 0,
        DESC = 1
    }
	#endregion

}
