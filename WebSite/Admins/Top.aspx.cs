/*
 * Builds the top menu HTML in Page_Load and stores it in the public menu field. When
 * PowerClass.AModel is set, it adds two items whose clicks call parent.leftframe.disleft with 0 or
 * 1. Otherwise a red failure message is returned, and an exception is logged and yields a red
 * error text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using OBNERIO.Common;

using OBNERIO.Model;
using OBNERIO.Bll;
using OBNERIO.DALOleDbServer;
using static OBNERIO.DALOleDbServer.AdminsObj;

public partial class Admins_Top : System.Web.UI.Page
{
    public string menu = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        menu = GetMenu();
    }

    private String GetMenu()
    {
        StringBuilder sb = new StringBuilder();

        try
        {
            if (PowerClass.AModel != null)
            {
                sb.Append("<li><a href=\"#\" onclick=\"parent.leftframe.disleft(0);\"><span>系统说明</span></a></li>");
                sb.Append("<li><a href=\"#\" onclick=\"parent.leftframe.disleft(1);\"><span>货物管理</span></a></li>");
            } else {
                sb.Append("<font color=red>权限验证失败！</font>");
            }

        }
        catch (Exception ex)
        {
            sb.Append("<font color=red>发生异常，操作失败！</font>");
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), "Admins_Top=>GetMenu");
        }
        return sb.ToString();
    }
}
