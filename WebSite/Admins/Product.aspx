<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Product.aspx.cs" Inherits="Admins_Product" %>
<%@ Register Src="~/Controls/UCClassify.ascx" TagName="UCClassify" TagPrefix="uc1" %>
<%@ Register Src="~/Controls/UCFileUpload.ascx" TagName="UCFileUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>产品</title>
</head>
<body style="font-size:12px;">
    <h3>产品 <a href="ProductList.aspx">返回列表</a></h3>
    <form id="form1" runat="server" enctype="multipart/form-data">
    编号：<asp:TextBox ID="txtProductNo" runat="server" MaxLength="100" /><br />
    分类：<uc1:UCClassify ID="UCClassify1" runat="server" /><br />
    名称（中文）：<asp:TextBox ID="txtProductNameCN" runat="server" MaxLength="100" Width="400" /><br />
    名称（英文）：<asp:TextBox ID="txtProductNameUS" runat="server" MaxLength="100" Width="400" /><br />
    型号（中文）：<asp:TextBox ID="txtProductModelCN" runat="server" MaxLength="100" /><br />
    型号（英文）：<asp:TextBox ID="txtProductModelUS" runat="server" MaxLength="100" /><br />
    厂家（中文）：<asp:TextBox ID="txtMakerCN" runat="server" MaxLength="200" Width="400" /><br />
    厂家（英文）：<asp:TextBox ID="txtMakerUS" runat="server" MaxLength="200" Width="400" /><br />
    价格（中文）：<asp:TextBox ID="txtPriceCN" runat="server" MaxLength="50" /><br />
    价格（英文）：<asp:TextBox ID="txtPriceUS" runat="server" MaxLength="50" /><br />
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
