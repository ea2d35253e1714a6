<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Member_Menu.aspx.cs" Inherits="WebApp.searchportal.Member_Menu" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>自定义菜单</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <p>
        <a href="Members.aspx">返回会员列表</a> |
        <a href="javascript:Menu_Edit(<%= _id %>, 0)">添加菜单</a> |
        <a href="Member_MenuGen.aspx?uid=<%= _id %>">生成微信菜单</a>
    </p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>菜单名称</th><th>类型</th><th>KEY</th><th>操作</th></tr>
        <asp:Literal ID="liLists" runat="server" />
    </table>
    </form>
</body>
</html>
