<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Left.aspx.cs" Inherits="Admins_Left" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导航</title>
    <style type="text/css">
        body { margin: 0; font-size: 12px; }
        ul { list-style: none; margin: 0; padding: 6px 12px; }
        li { line-height: 22px; }
    </style>
    <script type="text/javascript">
        // 切换左侧菜单组：0 系统说明，1 货物管理
        function disleft(n) {
            for (var i = 0; i < 2; i++) {
                document.getElementById('menu' + i).style.display = (i == n) ? 'block' : 'none';
            }
        }
    </script>
</head>
<body>
    <ul id="menu0">
        <li><a href="System.aspx" target="mainframe">系统说明</a></li>
        <li><a href="SiteInfo.aspx" target="mainframe">网站设置</a></li>
        <li><a href="AdminsList.aspx" target="mainframe">管理员管理</a></li>
        <li><a href="FlashList.aspx" target="mainframe">首页图片</a></li>
    </ul>
    <ul id="menu1" style="display:none;">
        <li><a href="AboutList.aspx" target="mainframe">关于我们</a></li>
        <li><a href="NewList.aspx" target="mainframe">新闻管理</a></li>
        <li><a href="TypesList.aspx?belong=1" target="mainframe">新闻类型</a></li>
        <li><a href="TypesList.aspx?belong=2" target="mainframe">新闻来源</a></li>
        <li><a href="ProductList.aspx" target="mainframe">产品管理</a></li>
        <li><a href="ClassifyList.aspx" target="mainframe">产品分类</a></li>
    </ul>
</body>
</html>
