<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Types.aspx.cs" Inherits="Admins_Types" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新闻类型与来源</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>新闻类型/来源：添加/修改</h3>
    <table>
        <tr><td>名称（中文）：</td><td><asp:TextBox ID="txtTypeNameCN" runat="server" MaxLength="50" /></td></tr>
        <tr><td>名称（英文）：</td><td><asp:TextBox ID="txtTypeNameUS" runat="server" MaxLength="50" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btn_Save_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
