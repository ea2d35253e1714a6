<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Member_MenuGen.aspx.cs" Inherits="WebApp.searchportal.Member_MenuGen" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>生成微信菜单</title>
</head>
<body>
    <form id="form1" runat="server">
    <a href="Members.aspx">返回会员列表</a>
    </form>
</body>
</html>
