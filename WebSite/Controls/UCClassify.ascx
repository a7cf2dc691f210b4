<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCClassify" %>
<asp:DropDownList ID="DropDownList1" runat="server" />
