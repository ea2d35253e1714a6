<%@ Page Title="站点设置" Language="C#" MasterPageFile="Member.Master" AutoEventWireup="true" CodeBehind="appConfig.aspx.cs" Inherits="WebApp.searchportal.AppConfig" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Literal ID="liHtm" runat="server" />
    <table>
        <tr><td>Token</td><td><asp:TextBox ID="tbikey" runat="server" Columns="60" /></td></tr>
        <tr><td>AppId</td><td><asp:TextBox ID="tbAppId" runat="server" Columns="60" /></td></tr>
        <tr><td>AppSecret</td><td><asp:TextBox ID="tbAppSecret" runat="server" Columns="60" /></td></tr>
        <tr><td>网站名称</td><td><asp:TextBox ID="tbSiteName" runat="server" Columns="60" /></td></tr>
        <tr><td>数据库类型</td><td><asp:DropDownList ID="ddtype" runat="server"><asp:ListItem Value="mysql">MySQL / MariaDB</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>数据库地址</td><td><asp:TextBox ID="tbip" runat="server" Columns="60" /></td></tr>
        <tr><td>数据库名</td><td><asp:TextBox ID="tbname" runat="server" Columns="60" /></td></tr>
        <tr><td>数据库用户</td><td><asp:TextBox ID="tbusername" runat="server" Columns="60" /></td></tr>
        <tr><td>数据库密码</td><td><asp:TextBox ID="tbpassword" runat="server" Columns="60" /></td></tr>
        <tr><td>管理员帐号</td><td><asp:TextBox ID="tbmanageuserid" runat="server" Columns="60" /></td></tr>
        <tr><td>管理员密码</td><td><asp:TextBox ID="tbmanagepassword" runat="server" Columns="60" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</asp:Content>
