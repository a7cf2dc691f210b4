using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using OBNERIO.Model;

public partial class Admins_Index : System.Web.UI.Page
{
    /// <summary>
    /// The admin of this request, shown in the bar; set on the first load only.
    /// </summary>
    public AdminsModel AModel = new AdminsModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) {
            // "-1" is the level passed for the frame page, and the check runs only on the first
            // load.
            PowerClass.CheckAdmin("-1");
            if (PowerClass.AModel != null)
            {
                AModel = PowerClass.AModel;
            }
        }
    }  
    /// <summary>
    /// Ends the session and clears the cached admin. The script then loads the login page into the
    /// top frame, so the whole frameset is replaced.
    /// </summary>
    protected void lbtOut_Click(object sender, EventArgs e)
    {
        Session.Abandon();
        PowerClass.AModel = null;
        Response.Write("<script language=javascript>window.open('Login.aspx',target='_top');</script>");
    }
}
