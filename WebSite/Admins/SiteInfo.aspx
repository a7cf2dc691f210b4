<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SiteInfo.aspx.cs" Inherits="Admins_SiteInfo" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>网站设置</title>
</head>
<body style="font-size:12px;">
    <form id="myform" runat="server">
    <h3>网站设置</h3>
    <table>
        <tr><td>网站标题（中文）：</td><td><asp:TextBox ID="txtSiteTitleCN" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>网站标题（英文）：</td><td><asp:TextBox ID="txtSiteTitleUS" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>网站地址：</td><td><asp:TextBox ID="txtSiteUrl" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>关键字（中文）：</td><td><asp:TextBox ID="txtSiteKeyCN" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>关键字（英文）：</td><td><asp:TextBox ID="txtSiteKeyUS" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>网站描述（中文）：</td><td><asp:TextBox ID="txtSiteDescriptionCN" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
        <tr><td>网站描述（英文）：</td><td><asp:TextBox ID="txtSiteDescriptionUS" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
        <tr><td>公司名称（中文）：</td><td><asp:TextBox ID="txtCompanyNameCN" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>公司名称（英文）：</td><td><asp:TextBox ID="txtCompanyNameUS" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>地址（中文）：</td><td><asp:TextBox ID="txtAddressCN" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>地址（英文）：</td><td><asp:TextBox ID="txtAddressUS" runat="server" MaxLength="50" Width="300" /></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="txtTelephone" runat="server" MaxLength="50" /></td></tr>
        <tr><td>传真：</td><td><asp:TextBox ID="txtFax" runat="server" MaxLength="50" /></td></tr>
        <tr><td>邮箱：</td><td><asp:TextBox ID="txtEmail" runat="server" MaxLength="50" /></td></tr>
        <tr><td>邮编：</td><td><asp:TextBox ID="txtZipCode" runat="server" MaxLength="50" /></td></tr>
        <tr><td>备案号：</td><td><asp:TextBox ID="txtIcpNumber" runat="server" MaxLength="50" /></td></tr>
        <tr><td>开放中文版：</td><td><asp:CheckBox ID="chkViewFlagCN" runat="server" /></td></tr>
        <tr><td>开放英文版：</td><td><asp:CheckBox ID="chkViewFlagUS" runat="server" /></td></tr>
        <tr><td>审核留言：</td><td><asp:CheckBox ID="chkCheckMessages" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btn_Save_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
