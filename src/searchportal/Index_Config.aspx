<%@ Page Title="索引配置" Language="C#" MasterPageFile="Member.Master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Index_Config.aspx.cs" Inherits="WebApp.searchportal.Index_Config" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>表 <asp:Label ID="lbTableName" runat="server" /></h3>
    <table>
        <tr><td>连接字符串</td><td><asp:TextBox ID="tbDbConnStr" runat="server" Columns="60" /></td></tr>
        <tr><td>主键</td><td><asp:TextBox ID="tbKeyName" runat="server" Columns="60" /></td></tr>
        <tr><td>SQL</td><td><asp:TextBox ID="tbSqlStr" runat="server" Columns="60" /></td></tr>
        <tr><td>表名</td><td><asp:TextBox ID="tbTable" runat="server" Columns="60" /></td></tr>
        <tr><td>字段</td><td><asp:TextBox ID="tbFields" runat="server" Columns="60" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <a href="Tables.aspx">返回</a>
</asp:Content>
