<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FlashList.aspx.cs" Inherits="Admins_FlashList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>首页图片</title>
</head>
<body style="font-size:12px;">
    <form id="form1" runat="server">
    <h3>首页图片 <a href="FlashAEdit.aspx?act=add">添加图片</a></h3>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th>选择</th><th>图片</th><th>说明</th><th>链接</th><th>操作</th></tr>
        <asp:Repeater ID="RepList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" id="fId" runat="server" value='<%# Eval("Id") %>' /></td>
                    <td><img src='../<%# Eval("MaxPic") %>' alt="" height="40" /></td>
                    <td><a href='FlashAEdit.aspx?act=edit&amp;id=<%# Eval("Id") %>'><%# Eval("DescriptionCN") %></a></td>
                    <td><%# Eval("LinkUrl") %></td>
                    <td><asp:LinkButton ID="lbtDel" runat="server" CommandArgument='<%# Eval("Id") %>' OnCommand="lbtDel_Command" OnClientClick="return confirm('确定删除？');">删除</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Literal ID="MyPage" runat="server" /></p>
    <asp:Button ID="btn_Del" runat="server" Text="删除选中" OnClick="btn_Del_Click" OnClientClick="return confirm('确定删除选中的图片？');" />
    </form>
</body>
</html>
