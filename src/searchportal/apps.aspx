<%@ Page Title="应用" Language="C#" MasterPageFile="Member.Master" AutoEventWireup="true" CodeBehind="apps.aspx.cs" Inherits="WebApp.searchportal.Apps" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>微信号 <%= Server.HtmlEncode(_uid) %> 的应用</h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>应用</th><th>操作</th></tr>
        <asp:Repeater ID="RepeatList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("AppName") %></td>
                    <td>
                        <a href="javascript:OpenFrame('<%# Eval("ConfUrl") %>?uid=<%# Server.UrlEncode(_uid) %>&appid=<%# Eval("id") %>')">设置</a> |
                        <a href="<%# Eval("PrizeUrl") %>?uid=<%# Server.UrlEncode(_uid) %>&appid=<%# Eval("id") %>">中奖列表</a>
                    </td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
