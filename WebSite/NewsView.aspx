<%@ Page Language="C#" MasterPageFile="~/MyMasterPage.master" AutoEventWireup="true" CodeFile="NewsView.aspx.cs" Inherits="NewsView" %>
<%@ MasterType VirtualPath="~/MyMasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><%= VSHtInfo["NewsName"] %></h3>
    <p>来源：<%= VSHtInfo["Source"] %>　时间：<%= VSHtInfo["AddTime"] %>　点击：<%= VSHtInfo["ClickNumber"] %></p>
    <div><%= VSHtInfo["Content"] %></div>
</asp:Content>
