<%@ Page Language="C#" AutoEventWireup="true" CodeFile="NewList.aspx.cs" Inherits="Admins_NewList" %>
<%@ Register Src="~/Controls/UCType.ascx" TagName="UCType" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新闻管理</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>新闻管理 <a href="New.aspx?act=add">添加新闻</a></h3>
    <p>类型：<uc1:UCType ID="ddlNewsType" runat="server" Type="New" />
        来源：<uc1:UCType ID="ddlSource" runat="server" Type="Source" />
        标题：<asp:TextBox ID="txtfTitle" runat="server" MaxLength="100" />
        <asp:Button ID="btn_Search" runat="server" Text="搜索" OnClick="btn_Search_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th>选择</th><th>标题</th><th>来源</th><th>添加时间</th><th>排序</th><th>点击量</th><th>操作</th></tr>
        <asp:Repeater ID="RepList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" id="fId" runat="server" value='<%# Eval("Id") %>' /></td>
                    <td><a href='New.aspx?act=edit&amp;id=<%# Eval("Id") %>'><%# Eval("NewsNameCN") %></a></td>
                    <td><%# Eval("TypeNameCN") %></td>
                    <td><%# Eval("AddTime") %></td>
                    <td><input type="text" id="txtOrderSort" runat="server" value='<%# Eval("OrderSort") %>' size="5" /></td>
                    <td><input type="text" id="txtClickNumber" runat="server" value='<%# Eval("ClickNumber") %>' size="5" /></td>
                    <td><asp:LinkButton ID="lbtDel" runat="server" CommandArgument='<%# Eval("Id") %>' OnCommand="lbtDel_Command" OnClientClick="return confirm('确定删除？');">删除</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Literal ID="MyPage" runat="server" /></p>
    <asp:Button ID="btn_Del" runat="server" Text="删除选中" OnClick="btn_Del_Click" OnClientClick="return confirm('确定删除选中的新闻？');" />
    <asp:Button ID="btn_Sort" runat="server" Text="更新排序" OnClick="btn_Sort_Click" />
    <asp:Button ID="btn_ClickNumber" runat="server" Text="更新点击量" OnClick="btn_ClickNumber_Click" />
    </form>
</body>
</html>
