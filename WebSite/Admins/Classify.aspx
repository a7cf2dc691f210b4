<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Classify.aspx.cs" Inherits="Admins_Classify" %>
<%@ Register Src="~/Controls/UCClassify.ascx" TagName="UCClassify" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>产品分类</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>产品分类：添加/修改</h3>
    <asp:HiddenField ID="hdfId" runat="server" />
    <asp:HiddenField ID="hdClassId" runat="server" />
    <table>
        <tr><td>上级分类：</td><td><uc1:UCClassify ID="UCClassify1" runat="server" />（只支持一级分类）</td></tr>
        <tr><td>名称（中文）：</td><td><asp:TextBox ID="txtClassNameCN" runat="server" MaxLength="50" /></td></tr>
        <tr><td>名称（英文）：</td><td><asp:TextBox ID="txtClassNameUS" runat="server" MaxLength="50" /></td></tr>
        <tr><td>启用：</td><td><asp:CheckBox ID="chkWorking" runat="server" Checked="true" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
            <asp:Button ID="btnDel" runat="server" Text="删除" Visible="false" OnClick="btnDel_Click" />
            <a href="ClassifyList.aspx">返回列表</a></td></tr>
    </table>
    </form>
</body>
</html>
