/*
 * Admin page whose Page_Load does nothing, so the page shows only what its markup contains.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using OBNERIO.Bll;
using OBNERIO.Common;
using OBNERIO.DALOleDbServer;
using OBNERIO.Model;
/// <summary>
///System 的摘要说明
/// </summary>
public partial class Admins_System : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
