<%@ Page Language="C#" MasterPageFile="~/MyMasterPage.master" AutoEventWireup="true" CodeFile="ProductList.aspx.cs" Inherits="ProductList" %>
<%@ MasterType VirtualPath="~/MyMasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <ul class="list">
    <asp:Repeater ID="RepList" runat="server">
        <ItemTemplate>
        <li><a href="ProductView.aspx?id=<%# Eval("Id") %>"><img src="<%# Eval("MinPic") %>" alt="" width="120" /><br /><%# Eval(UserLanguage.GetIntField("ProductName")) %></a></li>
        </ItemTemplate>
    </asp:Repeater>
    </ul>
    <div><asp:Literal ID="MyPage" runat="server" /></div>
</asp:Content>
