<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Top.aspx.cs" Inherits="Admins_Top" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>菜单</title>
    <style type="text/css">
        body { margin: 0; font-size: 12px; }
        ul { list-style: none; margin: 0; padding: 8px; }
        li { display: inline; margin-right: 16px; }
    </style>
</head>
<body>
    <ul><%= menu %></ul>
</body>
</html>
