<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AboutAEdit.aspx.cs" Inherits="Admins_About" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>关于我们</title>
</head>
<body style="font-size:12px;">
    <form id="myform" runat="server">
    <h3>关于我们：添加/修改</h3>
    <table>
        <tr><td>名称（中文）：</td><td><asp:TextBox ID="txtAboutNameCN" runat="server" MaxLength="50" /></td></tr>
        <tr><td>名称（英文）：</td><td><asp:TextBox ID="txtAboutNameUS" runat="server" MaxLength="50" /></td></tr>
        <tr><td>标识：</td><td><asp:TextBox ID="txtAboutIndex" runat="server" MaxLength="50" /></td></tr>
        <tr><td>内容（中文）：</td><td><textarea id="txtAboutContentCN" runat="server" rows="10" cols="80"></textarea></td></tr>
        <tr><td>内容（英文）：</td><td><textarea id="txtAboutContentUS" runat="server" rows="10" cols="80"></textarea></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btn_Save_Click" />
            <a href="AboutList.aspx">返回列表</a></td></tr>
    </table>
    </form>
</body>
</html>
