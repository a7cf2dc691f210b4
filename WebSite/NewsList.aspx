<%@ Page Language="C#" MasterPageFile="~/MyMasterPage.master" AutoEventWireup="true" CodeFile="NewsList.aspx.cs" Inherits="NewsList" %>
<%@ MasterType VirtualPath="~/MyMasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <ul class="list">
    <asp:Repeater ID="RepList" runat="server">
        <ItemTemplate>
        <li><a href="NewsView.aspx?id=<%# Eval("Id") %>"><%# OBNERIO.Common.PublicClass.cutTitle(Eval(UserLanguage.GetIntField("NewsName")).ToString(), 40) %></a><span><%# OBNERIO.Common.PublicClass.GetTimeFormat(Eval("AddTime").ToString(), 0) %></span></li>
        </ItemTemplate>
    </asp:Repeater>
    </ul>
    <div><asp:Literal ID="MyPage" runat="server" /></div>
</asp:Content>
