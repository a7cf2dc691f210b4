<%@ Page Language="C#" MasterPageFile="~/MyMasterPage.master" AutoEventWireup="true" CodeFile="ProductView.aspx.cs" Inherits="ProductView" %>
<%@ MasterType VirtualPath="~/MyMasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><%= VSHtInfo["ProductName"] %></h3>
    <p><img src="<%= VSHtInfo["MaxPic"] %>" alt="" width="300" /></p>
    <table>
        <tr><td>编号：</td><td><%= VSHtInfo["ProductNo"] %></td></tr>
        <tr><td>型号：</td><td><%= VSHtInfo["ProductModel"] %></td></tr>
        <tr><td>分类：</td><td><%= VSHtInfo["ClassId"] %></td></tr>
        <tr><td>厂商：</td><td><%= VSHtInfo["Maker"] %></td></tr>
        <tr><td>价格：</td><td><%= VSHtInfo["Price"] %></td></tr>
        <tr><td>时间：</td><td><%= VSHtInfo["AddTime"] %></td></tr>
    </table>
    <div><%= VSHtInfo["Content"] %></div>
</asp:Content>
