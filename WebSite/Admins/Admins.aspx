<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admins.aspx.cs" Inherits="Admins_Admins" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>管理员：添加/修改</h3>
    <asp:Panel ID="MyPanel" runat="server">
    <table>
        <tr><td>姓名：</td><td><asp:TextBox ID="txtUserName" runat="server" MaxLength="50" /></td></tr>
        <tr><td>账号：</td><td><asp:TextBox ID="txtAdminName" runat="server" MaxLength="50" /></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="txtAdminPwd" runat="server" TextMode="Password" MaxLength="50" />
            <asp:HiddenField ID="hffPwd" runat="server" />（修改时留空则不改密码，至少6位）</td></tr>
        <tr><td>确认密码：</td><td><asp:TextBox ID="txtfPwd2" runat="server" TextMode="Password" MaxLength="50" /></td></tr>
        <tr><td>启用：</td><td><asp:CheckBox ID="chkWorking" runat="server" Checked="true" /></td></tr>
    </table>
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server">
    <table>
        <tr><td>权限：</td><td>
            <asp:CheckBoxList ID="chkAdminPurview" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="0" Text="网站设置" />
                <asp:ListItem Value="1" Text="管理员管理" />
                <asp:ListItem Value="2" Text="关于我们" />
                <asp:ListItem Value="3" Text="新闻管理" />
                <asp:ListItem Value="4" Text="产品管理" />
            </asp:CheckBoxList></td></tr>
    </table>
    </asp:Panel>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btn_Save_Click" /></p>
    </form>
</body>
</html>
