<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TypesList.aspx.cs" Inherits="Admins_TypesList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新闻类型与来源</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3><%= VSBelong == "2" ? "新闻来源" : "新闻类型" %></h3>
    <p><a href="Types.aspx?act=add&amp;belong=<%= HttpUtility.UrlEncode(VSBelong) %>">添加</a></p>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th>选择</th><th>编号</th><th>名称（中文）</th><th>名称（英文）</th><th>排序</th><th>操作</th></tr>
        <asp:Repeater ID="RepList" runat="server">
            <ItemTemplate>
        <tr>
            <td><input type="checkbox" id="fId" runat="server" value='<%# Eval("Id") %>' /></td>
            <td><%# Eval("Id") %></td>
            <td><%# Eval("TypeNameCN") %></td>
            <td><%# Eval("TypeNameUS") %></td>
            <td><input type="text" id="txtOrderSort" runat="server" size="5" value='<%# Eval("OrderSort") %>' /></td>
            <td><a href='Types.aspx?act=edit&amp;id=<%# Eval("Id") %>&amp;belong=<%# Eval("Belong") %>'>修改</a> |
                <asp:LinkButton ID="lbtDel" runat="server" CommandArgument='<%# Eval("Id") %>' OnCommand="lbtDel_Command" OnClientClick="return confirm('确定要执行该删除操作吗？删除后将不可以恢复！');">删除</asp:LinkButton></td>
        </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Literal ID="MyPage" runat="server" /></p>
    <p>
        <asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btn_Del_Click" OnClientClick="return confirm('确定要删除选中的信息吗？');" />
        <asp:Button ID="btnSort" runat="server" Text="更新排序" OnClick="btn_Sort_Click" />
    </p>
    </form>
</body>
</html>
