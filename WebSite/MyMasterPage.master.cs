/*
 * On each load, calls the site-setting, authorization and language helpers in that order, and
 * passes the left menu type chosen by a content page on to the UCLeft1 control.
 */
using System;
using System.Web;
using System.Web.UI;

/// <summary>
/// 前台母版页：网站前台的入口，每次请求先读取网站设置、检查授权，再取当前语言
/// </summary>
public partial class MyMasterPage : System.Web.UI.MasterPage
{
    #region ==枚举==

    /// <summary>
    /// 左侧菜单显示类型
    /// </summary>
    public enum ShowType
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default,

        /// <summary>
        /// 新闻
        /// </summary>
        News,

        /// <summary>
        /// 产品
        /// </summary>
        Products
    }

    #endregion

    #region ==公共属性==

    /// <summary>
    /// 左侧菜单显示类型（按名称转交给左侧菜单控件）
    /// </summary>
    public ShowType Stype
    {
        get { return _Stype; }
        set
        {
            _Stype = value;
            // Converted by member name, so Controls_UCLeft.ShowType must have a member for each
            // name here, or Enum.Parse throws ArgumentException.
            UCLeft1.Stype = (Controls_UCLeft.ShowType)Enum.Parse(typeof(Controls_UCLeft.ShowType), value.ToString());
        }
    }
    /// <summary>
    /// Default until a content page assigns Stype; only the setter updates UCLeft1.
    /// </summary>
    private ShowType _Stype = ShowType.Default;

    #endregion

    #region ==生命周期==

    protected void Page_Load(object sender, EventArgs e)
    {
        MethodClass.GetSiteInfo();
        Authorized.CheckAuthorized();
        UserLanguage.GetInt();
    }

    #endregion

    #region ==方法==

    /// <summary>
    /// 设置页面标题
    /// </summary>
    /// <param name="title">标题</param>
    public void SetHead(string title)
    {
        Page.Title = title;
    }

    #endregion
}
