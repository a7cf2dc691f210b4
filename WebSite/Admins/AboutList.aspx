<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AboutList.aspx.cs" Inherits="Admins_AboutList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>关于我们</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>关于我们</h3>
    <p>
        名称：<asp:TextBox ID="txtAboutNameCH" runat="server" MaxLength="50" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btn_Search_Click" />
        <a href="AboutAEdit.aspx?act=add">添加信息</a>
    </p>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th>选择</th><th>编号</th><th>名称（中文）</th><th>名称（英文）</th><th>排序</th><th>点击量</th><th>更新时间</th><th>操作</th></tr>
        <asp:Repeater ID="RepList" runat="server">
            <ItemTemplate>
        <tr>
            <td><input type="checkbox" id="fId" runat="server" value='<%# Eval("Id") %>' /></td>
            <td><%# Eval("Id") %></td>
            <td><%# Eval("AboutNameCN") %></td>
            <td><%# Eval("AboutNameUS") %></td>
            <td><input type="text" id="txtOrderSort" runat="server" size="5" value='<%# Eval("OrderSort") %>' /></td>
            <td><input type="text" id="txtClickNumber" runat="server" size="5" value='<%# Eval("ClickNumber") %>' /></td>
            <td><%# Eval("UpdateTime") %></td>
            <td><a href='AboutAEdit.aspx?act=edit&amp;id=<%# Eval("Id") %>'>修改</a> |
                <asp:LinkButton ID="lbtDel" runat="server" CommandArgument='<%# Eval("Id") %>' OnCommand="lbtDel_Command" OnClientClick="return confirm('确定要执行该删除操作吗？删除后将不可以恢复！');">删除</asp:LinkButton></td>
        </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Literal ID="MyPage" runat="server" /></p>
    <p>
        <asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btn_Del_Click" OnClientClick="return confirm('确定要删除选中的信息吗？');" />
        <asp:Button ID="btnSort" runat="server" Text="更新排序" OnClick="btn_Sort_Click" />
        <asp:Button ID="btnClickNumber" runat="server" Text="更新点击量" OnClick="btn_ClickNumber_Click" />
    </p>
    </form>
</body>
</html>
