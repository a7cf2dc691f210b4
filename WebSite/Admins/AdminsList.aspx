<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AdminsList.aspx.cs" Inherits="Admins_AdminsList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员管理</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>管理员管理</h3>
    <p><a href="Admins.aspx?act=add">添加管理员</a></p>
    <asp:CheckBoxList ID="chbGroups" runat="server" Visible="false">
        <asp:ListItem Value="0" Text="网站设置" />
        <asp:ListItem Value="1" Text="管理员管理" />
        <asp:ListItem Value="2" Text="关于我们" />
        <asp:ListItem Value="3" Text="新闻管理" />
        <asp:ListItem Value="4" Text="产品管理" />
    </asp:CheckBoxList>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th>选择</th><th>姓名</th><th>账号</th><th>权限</th><th>启用</th><th>添加时间</th><th>操作</th></tr>
        <asp:Repeater ID="RepList" runat="server">
            <ItemTemplate>
        <tr>
            <td><input type="checkbox" id="fId" runat="server" value='<%# Eval("Id") %>' /></td>
            <td><%# Eval("UserName") %></td>
            <td><%# Eval("AdminName") %></td>
            <td><%# Eval("fPower") %></td>
            <td><%# Convert.ToBoolean(Eval("Working")) ? "是" : "否" %></td>
            <td><%# Eval("AddTime") %></td>
            <td><%# Eval("MyOperation") %><asp:LinkButton ID="lbtDel" runat="server" CommandArgument='<%# Eval("Id") %>' OnCommand="lbtDel_Command"
                Visible='<%# !PowerClass.AModel.Id.Equals(Eval("Id").ToString()) %>' OnClientClick="return confirm('确定要执行该删除操作吗？删除后将不可以恢复！');">删除</asp:LinkButton></td>
        </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Literal ID="MyPage" runat="server" /></p>
    <p><asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btn_Del_Click" OnClientClick="return confirm('确定要删除选中的管理员吗？');" /></p>
    </form>
</body>
</html>
