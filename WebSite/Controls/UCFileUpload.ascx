<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCFileUpload" %>
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="btn_Upload" runat="server" Text="上传" OnClick="btn_Upload_Click" />
<asp:Label ID="lbl_Result" runat="server" />
