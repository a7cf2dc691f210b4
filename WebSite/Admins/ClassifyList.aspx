<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ClassifyList.aspx.cs" Inherits="Admins_ClassifyList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>产品分类</title>
    <style type="text/css">
        .tr1 { background: #fff; }
        .tr2 { background: #eef; }
    </style>
</head>
<body style="font-size:12px;">
    <h3>产品分类</h3>
    <p><a href="Classify.aspx?act=add">添加分类</a></p>
    <table border="1" cellspacing="0" cellpadding="3" width="600">
        <tr><th>分类名称</th><th>操作</th></tr>
        <%= classstring %>
    </table>
</body>
</html>
