<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Member_Keys.aspx.cs" Inherits="WebApp.searchportal.Member_Keys" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>关键字回复</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p>
        <a href="Members.aspx">返回会员列表</a> |
        <a href="javascript:OpenFrame('Member_KeysEdit.aspx?uid=<%= _id %>')">添加关键字</a>
        关键字 <asp:TextBox ID="tbKey" runat="server" /> <asp:Button ID="Button2" runat="server" Text="查询" OnClick="Button2_Click" />
    </p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>选择</th><th>关键字</th><th>回复类型</th><th>操作</th></tr>
        <asp:Repeater ID="RepeatList" runat="server" OnItemCommand="RepeatList_ItemCommand">
            <ItemTemplate>
                <tr>
                    <td><asp:CheckBox ID="ChkId" runat="server" /><asp:TextBox ID="ChkTxt" runat="server" Text='<%# Eval("id") %>' style="display:none" /></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("KeyText")) %></td>
                    <td><%# Eval("SendMsgType") %></td>
                    <td>
                        <a href="javascript:OpenFrame('Member_KeysEdit.aspx?uid=<%# _id %>&kid=<%# Eval("id") %>')">编辑</a> |
                        <asp:LinkButton ID="Delete" runat="server" CommandName="delete" CommandArgument='<%# Eval("id") %>' OnLoad="Delete_Load">删除</asp:LinkButton>
                    </td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>
        <asp:Button ID="BtnSelect" runat="server" Text="全选/反选" OnClick="BtnSelect_Click" />
        <asp:DropDownList ID="BatRunType" runat="server">
            <asp:ListItem Value="">批量操作</asp:ListItem>
            <asp:ListItem Value="delete">删除</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="BtnRun" runat="server" Text="执行" OnClick="BtnRun_Click" />
    </p>
    <wx:Pager ID="Pager1" runat="server" PageSize="10" OnCommand="pager_Command" />
    </form>
</body>
</html>
