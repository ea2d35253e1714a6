<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Member_MenuEdit.aspx.cs" Inherits="WebApp.searchportal.Member_MenuEdit" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>菜单编辑</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <p>上级菜单 <asp:DropDownList ID="ddPid" runat="server" /></p>
    <p>菜单名称 <asp:TextBox ID="tbName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ErrorMessage="*" /></p>
    <p>菜单类型
        <asp:DropDownList ID="ddType" runat="server" OnLoad="ddType_Load">
            <asp:ListItem Value="click">点击（click）</asp:ListItem>
            <asp:ListItem Value="view">链接（view）</asp:ListItem>
        </asp:DropDownList></p>
    <p id="keyFields">KEY <asp:TextBox ID="tbKey" runat="server" /></p>
    <p id="urlFields">URL <asp:TextBox ID="tbUrl" runat="server" Columns="60" /></p>
    <p>回复类型
        <asp:DropDownList ID="ddMsgType" runat="server" OnPreRender="ddMsgType_PreRender">
            <asp:ListItem Value="text">文本</asp:ListItem>
            <asp:ListItem Value="news">图文</asp:ListItem>
        </asp:DropDownList></p>
    <p>回复内容（XML）<a href="javascript:OpenFrame('MsgDesign.aspx')">设计消息</a><br />
        <asp:TextBox ID="textContent" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></p>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    </form>
</body>
</html>
