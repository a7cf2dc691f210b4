<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCType" %>
<asp:DropDownList ID="ddlType" runat="server" />
