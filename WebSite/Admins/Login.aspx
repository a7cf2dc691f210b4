<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="Admins_Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>管理员登录</h3>
    <table>
        <tr><td>账号：</td><td><asp:TextBox ID="txtfAccount" runat="server" MaxLength="50" /></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="txtfPwd" runat="server" TextMode="Password" MaxLength="50" /></td></tr>
        <tr><td>验证码：</td><td><asp:TextBox ID="verycode" runat="server" MaxLength="4" Width="60" />
            <img src="CheckCode.aspx" alt="验证码" onclick="this.src='CheckCode.aspx?'+Math.random();" style="cursor:pointer;vertical-align:middle;" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btn_Login_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
