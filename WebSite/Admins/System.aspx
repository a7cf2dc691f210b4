<%@ Page Language="C#" AutoEventWireup="true" CodeFile="System.aspx.cs" Inherits="Admins_System" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>系统说明</title>
</head>
<body style="font-size:12px;">
    <h3>系统说明</h3>
    <p>请从左侧菜单选择要管理的内容；顶部菜单切换菜单组。</p>
    <% if (PowerClass.AModel != null) { %>
    <p><a href="Admins.aspx?act=editpwd&amp;id=<%= PowerClass.AModel.Id %>">修改我的密码</a></p>
    <% } %>
</body>
</html>
