/*
 * Adds, edits and deletes one class record, with the mode picked on first load from the act query
 * value. For edit and delete, BindOne loads the record and stores its ClassId in hdClassId and its
 * row Id in hdfId; for a new record hdfId is "0". On save, btnSave_Click reads hdfId to choose
 * between Update and Add, while btnDel_Click deletes by hdClassId. Every database call is preceded
 * by assigning a filter object to the static DBFilters.IFilter, which GetSql shows turning a base
 * SQL string into a filtered one.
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
using DALOleDbServer = OBNERIO.DALOleDbServer;
/// <summary>
///Classify 的摘要说明
/// </summary>
public partial class Admins_Classify : System.Web.UI.Page
{
    private string act = string.Empty;
    private string belong = string.Empty;
    private string type = string.Empty;
    private string classid = string.Empty;
    private ClassifyBll bll = new ClassifyBll();
    /// <summary>
    /// Stored in ViewState so it survives postbacks. The getter casts without a null check, so the
    /// value must be set on the first load before any read.
    /// </summary>
    protected int ClassKind
    {
        get
        {
            return (int)ViewState["ClassKind"];
        }
        set
        {
            ViewState["ClassKind"] = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerClass.CheckAdmin("4");
        if (!Page.IsPostBack)
        {
            // The query id is only a starting value: in edit and delete mode BindOne replaces
            // hdfId with the loaded record's Id, and in add mode it is reset to "0".
            hdfId.Value = PublicClass.GetQueryString("id");
            act = PublicClass.GetQueryString("act");
            belong = PublicClass.GetQueryString("belong");
            type = PublicClass.GetQueryString("type");
            classid = PublicClass.GetQueryString("classid");
            // Convert.ToInt32 turns a missing ClassKind parameter into 0.
            ClassKind = Convert.ToInt32( Request.QueryString["ClassKind"]);
            if (act.Equals("edit"))
            {
                if (!string.IsNullOrEmpty(classid))
                {
                    UCClassify1.Bind(classid);
                    this.BindOne(classid);
                }
            }
            else if (act.Equals("del"))
            {
                //显示该分类，按删除按钮回发后才删除
                UCClassify1.Bind(classid);
                this.BindOne(classid);
                // Delete mode swaps the buttons so that the only postback action is btnDel, which
                // removes the class by the ClassId that BindOne put in hdClassId.
                btnSave.Visible = false;
                btnDel.Visible = true;
            }
            else
            {
                hdfId.Value = "0";
                UCClassify1.Bind(null);
            }
        }
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        Del(hdClassId.Value);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Only a numeric, non-zero hdfId counts as an existing row; "0", an empty value or text
        // falls through to Add.
        if (PublicClass.IsNumber(hdfId.Value) && hdfId.Value.Trim() != "0")
        {
            Update();
        }
        else
        {
            Add();
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    private void BindOne(string classid)
    {
        try
        {
            ClassifyObj.FileterSql fs = new ClassifyObj.FileterSql();
            fs.model.ClassId = classid;
            DALOleDbServer.DBFilters.IFilter = fs;
            ClassifyModel model = bll.GetInfo(ClassifyBll.SQL_QUERY);
            // A null result means no row matched the ClassId; the alert then sends the user back
            // to ClassifyList.
            if (model != null)
            {
                this.txtClassNameCN.Text = model.ClassNameCN;
                this.txtClassNameUS.Text = model.ClassNameUS;
                // hdClassId keeps the ClassId for Update and Del, and hdfId keeps the row Id that
                // Update filters on.
                this.hdClassId.Value = model.ClassId;
                hdfId.Value = model.Id;
                chkWorking.Checked = model.Working;
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "不存在或已删除！", DialogClass.AlartState.成功, "ClassifyList.aspx");
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        try
        {
            ClassifyModel model = new ClassifyModel();
           
            string classid =  hdClassId.Value;
            string classlist = string.Empty;
            string classpre = "0";
            int tj = 1;
            // classpre is fixed at "0", so this branch runs: ClassList becomes the ClassId plus a
            // comma (ClassId "k7x2" gives "k7x2,"), and tj is 1, which passes the tj < 2 check
            // below.
            if (classpre == "0")
            {
                classlist = classid + ",";
                tj = 1;
            }
            else
            {
                ClassifyObj.FileterSql fss = new ClassifyObj.FileterSql();
                fss.model.ClassId = classpre;
                DALOleDbServer.DBFilters.IFilter = fss;
                ClassifyModel models = bll.GetInfo(ClassifyBll.SQL_QUERY);

                if (models != null)
                {
                    if (!classid.Equals(models.ClassPre))
                    {
                        classlist = models.ClassList + classid + ",";
                        tj = Convert.ToInt32(models.ClassTj) + 1;
                    }
                }
            }

            if (tj < 2)
            {
                // The row to change is picked by the Id in hdfId; the model then supplies the
                // names, ClassList, ClassPre, ClassTj and Working.
                ClassifyObj.FileterSql fs = new ClassifyObj.FileterSql();
                fs.model.Id = hdfId.Value;
                DALOleDbServer.DBFilters.IFilter = fs;
                model.ClassNameCN = this.txtClassNameCN.Text.Trim();
                model.ClassNameUS = this.txtClassNameUS.Text.Trim();
                model.ClassList = classlist;
                model.ClassPre = classpre;
                model.ClassTj = tj.ToString();
                model.Working = chkWorking.Checked;
                if (bll.Update(model, ClassifyBll.SQL_UPDATE) > 0)
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "修改成功！", DialogClass.AlartState.成功, "ClassifyList.aspx");
                }
                else
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "修改失败！", DialogClass.AlartState.失败, null);
                }
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "只支持二级分类！", DialogClass.AlartState.失败, null);
            }
           
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    /// <summary>
    /// 添加
    /// </summary>
    private void Add()
    {
        try
        {
            ClassifyModel model = new ClassifyModel();
            // GetRamCode supplies the new ClassId, which also seeds ClassList; a code "q9" gives
            // ClassList "q9,".
            string classid = PublicClass.GetRamCode();
            string classlist = string.Empty;
            string classpre = "0";
            int tj = 1;
            // With classpre fixed at "0", every added class gets ClassPre "0" and ClassTj "1", so
            // the tj < 2 check passes.
            if (classpre == "0")
            {
                classlist = classid + ",";
                tj = 1;
            }
            else
            {
                ClassifyObj.FileterSql fs = new ClassifyObj.FileterSql();
                fs.model.ClassId = classpre;
                DALOleDbServer.DBFilters.IFilter = fs;
                ClassifyModel models = bll.GetInfo(ClassifyBll.SQL_QUERY);

                if (models != null)
                {
                    classlist = models.ClassList + classid + ",";
                    tj = Convert.ToInt32(models.ClassTj) + 1;
                }
            }


            if (tj < 2)
            {
                model.ClassId = classid;
                model.ClassNameCN = this.txtClassNameCN.Text.Trim();
                model.ClassNameUS = this.txtClassNameUS.Text.Trim();
                model.ClassList = classlist;
                model.ClassPre = classpre;
                model.ClassTj = tj.ToString();
                model.Working = chkWorking.Checked;
                // A positive count from Add shows success and redirects to ClassifyList; zero
                // shows the failure alert and stays on the form.
                if (bll.Add(model, ClassifyBll.SQL_ADD) > 0)
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "添加成功！", DialogClass.AlartState.成功, "ClassifyList.aspx");

                }
                else
                {
                    DialogClass.Alart.ShowAlart(HttpContext.Current, "添加失败！", DialogClass.AlartState.失败, null);
                }
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "只支持一级分类！", DialogClass.AlartState.失败, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }


    /// <summary>
    /// 删除
    /// </summary>
    private void Del(string classid)
    {
        try
        {
            ClassifyBll bll = new ClassifyBll();
            ClassifyObj.FileterSql fs = new ClassifyObj.FileterSql();
            // The filter is set through ClassListLike rather than Id, so the delete matches on the
            // ClassList string, which Add and Update build as the ClassId plus a comma. The delete
            // link in ClassifyList warns that related products are removed as well.
            fs.ClassListLike = classid;
            DALOleDbServer.DBFilters.IFilter = fs;
            if (bll.Del(ClassifyBll.SQL_DEL) > 0)
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除成功！", DialogClass.AlartState.成功, "ClassifyList.aspx");
            }
            else
            {
                DialogClass.Alart.ShowAlart(HttpContext.Current, "删除失败！", DialogClass.AlartState.失败, null);
            }
        }
        catch (Exception ex)
        {
            LogClass.Add(LogClass.LogType.异常, ex.ToString(), AboutsBll.SQL_ADD);
            DialogClass.Alart.ShowAlart(HttpContext.Current, "发生异常，操作失败！", DialogClass.AlartState.失败, null);
        }
    }
    private string GetSql(string sql)
    {
        sql = DALOleDbServer.DBFilters.IFilter != null ? DALOleDbServer.DBFilters.IFilter.GetFilter(sql) : sql;
        return sql;
    }
}
