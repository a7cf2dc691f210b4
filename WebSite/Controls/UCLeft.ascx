<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCLeft" %>
<asp:Panel ID="panClassify" runat="server" Visible="false">
    <h3><%= OBNERIO.International.ResourceManager.GetString("Common_Menu_Products") %></h3>
    <ul><%= ClassListStr %></ul>
</asp:Panel>
<asp:Panel ID="panNews" runat="server" Visible="false">
    <h3><%= OBNERIO.International.ResourceManager.GetString("Common_Menu_News") %></h3>
    <ul><%= NewsTypeListStr %></ul>
</asp:Panel>
<asp:Panel ID="panAbout" runat="server" Visible="false">
    <h3>关于我们</h3>
    <ul><li><a href="About.aspx">关于我们</a></li></ul>
</asp:Panel>
