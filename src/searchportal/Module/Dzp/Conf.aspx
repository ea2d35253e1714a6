<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Conf.aspx.cs" Inherits="WebApp.searchportal.Module.Dzp.Conf" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>大转盘设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>每人抽奖次数</td><td><asp:TextBox ID="tbNum" runat="server" /></td></tr>
        <tr><td>中奖率（%）</td><td><asp:TextBox ID="tbPer" runat="server" /></td></tr>
        <tr><td>一等奖</td><td><asp:TextBox ID="tbP1" runat="server" /> 数量 <asp:TextBox ID="tbPn1" runat="server" Width="50" /></td></tr>
        <tr><td>二等奖</td><td><asp:TextBox ID="tbP2" runat="server" /> 数量 <asp:TextBox ID="tbPn2" runat="server" Width="50" /></td></tr>
        <tr><td>三等奖</td><td><asp:TextBox ID="tbP3" runat="server" /> 数量 <asp:TextBox ID="tbPn3" runat="server" Width="50" /></td></tr>
        <tr><td>游戏链接</td><td><asp:Literal ID="liUrls" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    </form>
</body>
</html>
