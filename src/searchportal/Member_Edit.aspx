<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="member_edit.aspx.cs" Inherits="WebApp.searchportal.Member_Edit" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>编辑会员</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>帐号</td><td><asp:TextBox ID="tbUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbUserName" ErrorMessage="*" /></td></tr>
        <tr><td>微信号</td><td><asp:TextBox ID="tbWxid" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="tbWxid" ErrorMessage="*" /></td></tr>
        <tr><td>网站名称</td><td><asp:TextBox ID="tbSiteName" runat="server" /></td></tr>
        <tr><td>联系人</td><td><asp:TextBox ID="tbContact" runat="server" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="tbEmail" runat="server" /></td></tr>
        <tr><td>手机</td><td><asp:TextBox ID="tbMobile" runat="server" /></td></tr>
        <tr><td>Token</td><td><asp:TextBox ID="tbToken" runat="server" /></td></tr>
        <tr><td>AppId</td><td><asp:TextBox ID="tbAppId" runat="server" /></td></tr>
        <tr><td>AppSecret</td><td><asp:TextBox ID="tbAppSecret" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    </form>
</body>
</html>
