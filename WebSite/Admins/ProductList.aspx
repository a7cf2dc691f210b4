<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ProductList.aspx.cs" Inherits="Admins_ProductList" %>
<%@ Register Src="~/Controls/UCClassify.ascx" TagName="UCClassify" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>产品管理</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>产品管理 <a href="Product.aspx?act=add">添加产品</a></h3>
    <p>分类：<uc1:UCClassify ID="UCClassify1" runat="server" />
        编号：<asp:TextBox ID="txtProductNo" runat="server" MaxLength="100" />
        名称：<asp:TextBox ID="txtProductNameCN" runat="server" MaxLength="100" />
        <asp:Button ID="btn_Search" runat="server" Text="搜索" OnClick="btn_Search_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th>选择</th><th>图片</th><th>编号</th><th>名称</th><th>分类</th><th>排序</th><th>点击量</th><th>操作</th></tr>
        <asp:Repeater ID="RepList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" id="fId" runat="server" value='<%# Eval("Id") %>' /></td>
                    <td><img src='../<%# Eval("MinPic") %>' alt="" height="40" /></td>
                    <td><%# Eval("ProductNo") %></td>
                    <td><a href='Product.aspx?act=edit&amp;id=<%# Eval("Id") %>'><%# Eval("ProductNameCN") %></a></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("ClassNameCN")) %></td>
                    <td><input type="text" id="txtOrderSort" runat="server" value='<%# Eval("OrderSort") %>' size="5" /></td>
                    <td><input type="text" id="txtClickNumber" runat="server" value='<%# Eval("ClickNumber") %>' size="5" /></td>
                    <td><asp:LinkButton ID="lbtDel" runat="server" CommandArgument='<%# Eval("Id") %>' OnCommand="lbtDel_Command" OnClientClick="return confirm('确定删除？');">删除</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Literal ID="MyPage" runat="server" /></p>
    <asp:Button ID="btn_Del" runat="server" Text="删除选中" OnClick="btn_Del_Click" OnClientClick="return confirm('确定删除选中的产品？');" />
    <asp:Button ID="btn_Sort" runat="server" Text="更新排序" OnClick="btn_Sort_Click" />
    <asp:Button ID="btn_ClickNumber" runat="server" Text="更新点击量" OnClick="btn_ClickNumber_Click" />
    </form>
</body>
</html>
