<%@ Page Language="C#" AutoEventWireup="true" CodeFile="New.aspx.cs" Inherits="Admins_New" %>
<%@ Register Src="~/Controls/UCType.ascx" TagName="UCType" TagPrefix="uc1" %>
<%@ Register Src="~/Controls/UCFileUpload.ascx" TagName="UCFileUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新闻</title>
</head>
<body style="font-size:12px;">
    <h3>新闻 <a href="NewList.aspx">返回列表</a></h3>
    <form id="form1" runat="server" enctype="multipart/form-data">
    标题（中文）：<asp:TextBox ID="txtNewsNameCN" runat="server" MaxLength="100" Width="400" /><br />
    标题（英文）：<asp:TextBox ID="txtNewsNameUS" runat="server" MaxLength="100" Width="400" /><br />
    类型：<uc1:UCType ID="ddlNewsType" runat="server" Type="New" />
    来源：<uc1:UCType ID="ddlSource" runat="server" Type="Source" /><br />
    点击量：<asp:TextBox ID="txtClickNumber" runat="server" MaxLength="9" Width="60" /><br />
    图片：<uc1:UCFileUpload ID="UCFileUpload1" runat="server" Type="UploadMaxAndMinPic" /><br />
    <% if (UCFileUpload1.MaxPicUrl != "") { %><img src="../<%= UCFileUpload1.MaxPicUrl %>" alt="" height="60" /><% } %>
    <% if (UCFileUpload1.MinPicUrl != "") { %><img src="../<%= UCFileUpload1.MinPicUrl %>" alt="" /><% } %><br />
    内容（中文）：<br /><textarea id="txtContentCN" runat="server" cols="80" rows="10"></textarea><br />
    内容（英文）：<br /><textarea id="txtContentUS" runat="server" cols="80" rows="10"></textarea><br />
    <asp:Button ID="btn_Save" runat="server" Text="保存" OnClick="btn_Save_Click" />
    </form>
</body>
</html>
