<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Index.aspx.cs" Inherits="Admins_Index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>网站管理后台</title>
    <style type="text/css">
        body { margin: 0; font-size: 12px; }
        #bar { height: 24px; line-height: 24px; padding: 0 10px; background: #e8eef7; }
        iframe { border: 0; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
    <div id="bar">欢迎您，<%= AModel.UserName %>（<%= AModel.AdminName %>）&nbsp;
        <asp:LinkButton ID="lbtOut" runat="server" OnClick="lbtOut_Click">退出</asp:LinkButton></div>
    </form>
    <iframe name="topframe" src="Top.aspx" style="width:100%;height:40px;" scrolling="no"></iframe>
    <div style="display:flex;">
        <iframe name="leftframe" src="Left.aspx" style="width:180px;height:600px;"></iframe>
        <iframe name="mainframe" src="System.aspx" style="flex:1;height:600px;"></iframe>
    </div>
</body>
</html>
