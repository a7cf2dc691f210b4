/*
 * Page whose empty Page_Load adds no rights check or data binding, so requests only render its
 * markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admins_Left : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
