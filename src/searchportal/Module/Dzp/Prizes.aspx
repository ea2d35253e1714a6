<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Prizes.aspx.cs" Inherits="WebApp.searchportal.Module.Dzp.Prizes" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>中奖列表</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>
        <a href="/searchportal/Members.aspx">返回会员列表</a>
        SN <asp:TextBox ID="tbSn" runat="server" /> 电话 <asp:TextBox ID="tbPhone" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="查询" OnClick="Button2_Click" />
    </p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>SN</th><th>奖项</th><th>姓名</th><th>电话</th><th>OpenId</th><th>时间</th></tr>
        <asp:Repeater ID="RepeatList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("Sn") %></td>
                    <td><%# Eval("PrizeType") %></td>
                    <td><%# Eval("RealName") %></td>
                    <td><%# Eval("Tel") %></td>
                    <td><%# Eval("OpenId") %></td>
                    <td><%# Eval("CreateTime") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <wx:Pager ID="Pager1" runat="server" PageSize="10" OnCommand="pager_Command" />
    </form>
</body>
</html>
