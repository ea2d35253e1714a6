<%@ Page Title="会员管理" Language="C#" MasterPageFile="Member.Master" AutoEventWireup="true" CodeBehind="Members.aspx.cs" Inherits="WebApp.searchportal.Members" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p>
        <a href="javascript:OpenFrame('Member_Add.aspx')">添加会员</a> |
        <a href="Members.aspx">全部</a> | <a href="Members.aspx?islock=0">正常</a> | <a href="Members.aspx?islock=1">已锁定</a>
        关键字 <asp:TextBox ID="tbKey" runat="server" /> <asp:Button ID="Button2" runat="server" Text="查询" OnClick="Button2_Click" />
    </p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>选择</th><th>帐号</th><th>网站名称</th><th>微信号</th><th>联系人</th><th>锁定</th><th>创建时间</th><th>操作</th></tr>
        <asp:Repeater ID="RepeatList" runat="server" OnItemCommand="RepeatList_ItemCommand">
            <ItemTemplate>
                <tr>
                    <td><asp:CheckBox ID="ChkId" runat="server" /><asp:TextBox ID="ChkTxt" runat="server" Text='<%# Eval("id") %>' style="display:none" /></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("UserName")) %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("SiteName")) %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("Wxid")) %></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("Contact")) %></td>
                    <td><%# Eval("IsLock").ToString() == "1" ? "是" : "否" %></td>
                    <td><%# Eval("CreateTime") %></td>
                    <td>
                        <a href="Member_Keys.aspx?uid=<%# Eval("id") %>">关键字</a> |
                        <a href="Member_Menu.aspx?uid=<%# Eval("id") %>">菜单</a> |
                        <a href="Member_MenuGen.aspx?uid=<%# Eval("id") %>">生成菜单</a> |
                        <a href="javascript:OpenFrame('member_conf.aspx?uid=<%# Eval("id") %>')">关注回复</a> |
                        <a href="apps.aspx?uid=<%# Eval("Wxid") %>">应用</a> |
                        <a href="javascript:OpenFrame('Member_Edit.aspx?id=<%# Eval("id") %>')">编辑</a> |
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
            <asp:ListItem Value="lock">锁定</asp:ListItem>
            <asp:ListItem Value="unlock">解锁</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="BtnRun" runat="server" Text="执行" OnClick="BtnRun_Click" />
    </p>
    <wx:Pager ID="Pager1" runat="server" PageSize="10" OnCommand="pager_Command" />
    <p>用时 <asp:Label ID="LbUserTime" runat="server" /></p>
</asp:Content>
