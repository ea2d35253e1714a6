<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="WebApp.searchportal.Login" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>管理登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>用户名 <asp:TextBox ID="tbUser" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbUser" ErrorMessage="*" /></p>
    <p>密　码 <asp:TextBox ID="tbPass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tbPass" ErrorMessage="*" /></p>
    <p>验证码 <asp:TextBox ID="CheckCode" runat="server" Width="60" />
        <img src="Captcha.aspx" alt="验证码" onclick="this.src='Captcha.aspx?'+Math.random()" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="CheckCode" ErrorMessage="*" /></p>
    <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
    </form>
</body>
</html>
