<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FlashAEdit.aspx.cs" Inherits="Admins_Flash" %>
<%@ Register Src="~/Controls/UCFileUpload.ascx" TagName="UCFileUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>首页图片</title>
</head>
<body style="font-size:12px;">
    <h3>首页图片 <a href="FlashList.aspx">返回列表</a></h3>
    <form id="form1" runat="server" enctype="multipart/form-data">
    说明（中文）：<asp:TextBox ID="txtDescriptionCN" runat="server" MaxLength="250" Width="400" /><br />
    说明（英文）：<asp:TextBox ID="txtDescriptionUS" runat="server" MaxLength="250" Width="400" /><br />
    链接地址：<asp:TextBox ID="txtLinkUrl" runat="server" MaxLength="100" Width="400" /><br />
    图片：<uc1:UCFileUpload ID="UCFileUpload1" runat="server" Type="UploadMax" /><br />
    <% if (UCFileUpload1.MaxPicUrl != "") { %><img src="../<%= UCFileUpload1.MaxPicUrl %>" alt="" height="60" /><% } %><br />
    <asp:Button ID="btn_Save" runat="server" Text="保存" OnClick="btn_Save_Click" />
    </form>
</body>
</html>
