/*
 * Serves the administrator add, edit and change-password form. Page_Load stores the id and act
 * query values in ViewState and checks permission, and on the first request fills the form through
 * Bind for edit or editpwd. btn_Save_Click then routes to Add or Update by the same act value. Add
 * and Update validate the text boxes, encrypt any new password with PublicClass.Encrypt16, store
 * the checked permission values as one comma-joined string and report through DialogClass alerts.
 * The bll calls take no condition argument, so every lookup or write is preceded by assigning a
 * FileterSql to DBFilters.IFilter, and that order must be kept.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using OBNERIO.Common;

using OBNERIO.Bll;
using OBNERIO.Model;
using OBNERIO.DALOleDbServer;
using static OBNERIO.DALOleDbServer.AdminsObj;

/// <summary>
/// 管理员管理
/// </summary>
public partial class Admins_Admins : System.Web.UI.Page
{
    AdminsBll bll = new AdminsBll();
    /// <summary>
    /// Requested action (add, edit or editpwd) kept in ViewState. The getter returns an empty
    /// string when nothing is stored, so the Equals and switch checks never see null.
    /// </summary>
    private string VSAct
    {
        get
        {
            object objRes = this.ViewState["VSAct"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSAct"] = value;
        }
    }
    /// <summary>
    /// Id of the administrator being edited, copied from the query string; empty when the parameter
    /// is absent.
    /// </summary>
    private string VSId
    {
        get
        {
            object objRes = this.ViewState["VSId"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSId"] = value;
        }
    }
    /// <summary>
    /// Page the success alert is given after an update, chosen in Page_Load by whether the
    /// signed-in user is changing their own password.
    /// </summary>
    private string VSURL
    {
        get
        {
            object objRes = this.ViewState["VSURL"];
            return (objRes == null) ? string.Empty : ((string)objRes);
        }
        set
        {
            this.ViewState["VSURL"] = value;
        }
    }
    /// <summary>
    /// 默认加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the permission check and the id and act
        // values are refreshed each time.
        PowerClass.CheckAdmin("2");//权限判断
        VSId = PublicClass.GetQueryString("id");
        VSAct = PublicClass.GetQueryString("act");

        // Changing one's own password needs only the check above and returns to System.aspx. Any
        // other request must also pass CheckAdmin("1") and returns to the list. Example: id equals
        // the signed-in Id but act is edit, so the else branch runs.
        if (VSId.Equals(PowerClass.AModel.Id) && VSAct.Equals("editpwd"))
        {
            VSURL = "System.aspx";
        }
        else
        {
            PowerClass.CheckAdmin("1");//权限判断
            VSURL = "AdminsList.aspx";
        }
        // The form is filled only on the first request, so a postback does not overwrite what the
        // user typed.
        if (!IsPostBack)
        {
            switch (VSAct)
            {
                case "add":

                    break;
                case "edit":
                    Bind();
                    break;
                case "editpwd":
                    // The password-only view hides Panel1; Update then takes the permissions from
                    // the stored record, not from the form.
                    Panel1.Visible = false;
                    Bind();
                    break;
            }
        }
    }

    /// <summary>
    /// 保存操作
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        switch (VSAct)
        {
            case "add":
                Add();
                break;
            case "edit":
            case "editpwd":
                Update();
                break;
            // Any other act value, including an empty one, is treated as an add.
            default:
                Add();
                break;
        }
    }
    /// <summary>
    /// 绑定实体
    /// </summary>
    protected void Bind()
    {
        // Loads the record by VSId and copies its fields into the controls inside MyPanel.
        FileterSql search = new FileterSql();
        search.model.Id = VSId;//指定条件
        DBFilters.IFilter = search;

        AdminsModel model = bll.GetInfo(AdminsBll.SQL_QUERY);
        if (model != null)
        {
            FillModel.FillModels(model, MyPanel, FillModel.FillType.DB);
            txtAdminName.Enabled = false;
            // Stored password value kept in a hidden field so Update can write it back unchanged
            // when the password box is left blank.
            hffPwd.Value = model.AdminPwd;
            chkWorking.Checked = model.Working;

            string _Powers = model.AdminPurview;
            string[] _p;
            // Permissions are stored as a comma list such as "1,3," as GetPower writes it. Split
            // gives "1", "3" and a trailing empty entry, and each checkbox whose trimmed value
            // equals an entry is ticked.
            _p = _Powers.Split(',');
            ListItemCollection items = chkAdminPurview.Items;
            for (int i = 0; i < _p.Length; i++)
			{
                foreach (ListItem item in items)
                {
                    if (_p[i].Trim().Equals(item.Value.Trim()))
                    {
                        item.Selected = true;
                    }
                }
			}
        }
        else
        {
            // Missing record: the alert is given AdminsList.aspx as its target.
            DialogClass.Alart.ShowAlart(HttpContext.Current, "不存在或已删除！", DialogClass.AlartState.OK, "AdminsList.aspx");
        }
    }
    /// <summary>
    /// 添加
    /// </summary>
    protected void Add()
    {
        try
        {
            // Validation stops at the first failing field, showing an alert and focusing that box;
            // nothing is saved until every check passes.
            if (string.IsNullOrEmpty(txtUserName.Text.Trim()))//判断姓名不能为空
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请输入姓名！", DialogClass.AlartState.Error, null);
                txtUserName.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtAdminName.Text.Trim()))//判断账号不能为空
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请输入账号！", DialogClass.AlartState.Error, null);
                txtAdminName.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtAdminPwd.Text.Trim()))//判断密码不能为空
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请输入密码！", DialogClass.AlartState.Error, null);
                txtAdminPwd.Focus();
                return;
            }
            // Length is counted after trimming, so "  abc  " counts as 3 characters and is
            // rejected.
            if (txtAdminPwd.Text.Trim().Length < 6)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "密码至少为6位！", DialogClass.AlartState.Error, null);
                txtAdminPwd.Focus();
                return;
            }
            if (txtAdminPwd.Text.Trim() != txtfPwd2.Text.Trim())
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "密码不一致！", DialogClass.AlartState.Error, null);
                return;
            }

            // Queries by AdminName before inserting and refuses an account name that already
            // exists.
            FileterSql search = new FileterSql();
            search.model.AdminName = txtAdminName.Text.Trim();
            DBFilters.IFilter = search;
            AdminsModel m1 = bll.GetInfo(AdminsBll.SQL_QUERY);
            if (m1 != null)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "账号已存在！", DialogClass.AlartState.Error, null);
                return;
            }

            AdminsModel model = new AdminsModel();
            // FillModels copies the MyPanel controls into the model, plain password included; the
            // next lines replace the permissions and the password with their stored forms.
            FillModel.FillModels(model, MyPanel, FillModel.FillType.Page);//填充实体
            model.AdminPurview = GetPower();
            model.AdminPwd = PublicClass.Encrypt16(model.AdminPwd);
            model.Working = chkWorking.Checked;
            // A positive count is taken as success; zero or less shows the failure alert.
            int iResult = bll.Add(model, AdminsBll.SQL_ADD);
            if (iResult > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "添加成功！", DialogClass.AlartState.OK, "AdminsList.aspx");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "添加失败！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged under the insert statement name and shown as a generic
            // alert.
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AdminsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }
    /// <summary>
    /// 修改
    /// </summary>
    protected void Update()
    {
        try
        {
            if (string.IsNullOrEmpty(txtUserName.Text.Trim()))//判断姓名不能为空
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请输入姓名！", DialogClass.AlartState.Error, null);
                txtUserName.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtAdminName.Text.Trim()))//判断账号不能为空
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "请输入账号！", DialogClass.AlartState.Error, null);
                txtAdminName.Focus();
                return;
            }

            // A blank password box means keep the current password; a non-blank one must meet the
            // same six-character and matching rules as Add.
            if (txtAdminPwd.Text.Trim() != "")
            {
                if (txtAdminPwd.Text.Trim().Length < 6)
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "密码至少为6位！", DialogClass.AlartState.Error, null);
                    txtAdminPwd.Focus();
                    return;
                }

                if (string.Compare(txtAdminPwd.Text.Trim(), txtfPwd2.Text.Trim(), false) != 0)
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "密码不一致！", DialogClass.AlartState.Error, null);
                    return;
                }
            }
            string _Purview;
            // For editpwd the record is read again so its saved permissions are written back
            // unchanged; for edit they come from the checked boxes.
            if (VSAct.Equals("editpwd"))
            {
                FileterSql current = new FileterSql();
                current.model.Id = VSId;
                DBFilters.IFilter = current;
                AdminsModel stored = bll.GetInfo(AdminsBll.SQL_QUERY);
                if (stored == null)
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "不存在或已删除！", DialogClass.AlartState.OK, "AdminsList.aspx");
                    return;
                }
                _Purview = stored.AdminPurview;
            }
            else
            {
                _Purview = GetPower();
            }

            AdminsModel model = new AdminsModel();
            // This Id filter replaces the one used by the lookup above and selects the row that
            // the update call changes.
            FileterSql search = new FileterSql();
            search.model.Id = VSId;
            DBFilters.IFilter = search;


            FillModel.FillModels(model, MyPanel, FillModel.FillType.Page);//填充实体

            if (txtAdminPwd.Text.Trim() == "")
            {
                // Reuses the value Bind put in hffPwd, so the stored password is written back
                // without being encrypted a second time.
                model.AdminPwd = hffPwd.Value.Trim();
            }
            else
            {
                model.AdminPwd = PublicClass.Encrypt16(txtAdminPwd.Text.Trim());
            }

            model.AdminPurview = _Purview;
            model.Working = chkWorking.Checked;
            int iResult = bll.Update(model, AdminsBll.SQL_UPDATE);
            if (iResult > 0)
            {
                // Success is sent to VSURL: System.aspx for one's own password change,
                // AdminsList.aspx otherwise.
                DialogClass.Alart.ShowAlart(HttpContext.Current, "修改成功！", DialogClass.AlartState.OK, VSURL);
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "修改失败！", DialogClass.AlartState.Error, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.Error, ex.ToString(), AdminsBll.SQL_UPDATE);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.Error, null);
        }
    }
    /// <summary>
    /// 取得权限
    /// </summary>
    /// <returns></returns>
    private string GetPower()
    {
        // Appends each selected checkbox value plus a comma, e.g. values 1 and 3 selected give
        // "1,3,"; with nothing selected the result is an empty string.
        string pString = string.Empty;
        ListItemCollection items = chkAdminPurview.Items;
        foreach (ListItem item in items)
        {
            if (item.Selected)
            {
                pString += item.Value + ",";
            }
        }

        return pString;
    }
}
