<%@ Page Language="C#" MasterPageFile="~/MyMasterPage.master" AutoEventWireup="true" CodeFile="Default.aspx.cs" Inherits="_Default" %>
<%@ MasterType VirtualPath="~/MyMasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>关于我们</h3>
    <p><%= BindOne(1, 200) %> <a href="About.aspx">更多</a></p>
    <h3><a href="NewsList.aspx"><%= OBNERIO.International.ResourceManager.GetString("Common_Menu_News") %></a></h3>
    <ul class="list"><%= NewsListStr %></ul>
</asp:Content>
