<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Member_KeysEdit.aspx.cs" Inherits="WebApp.searchportal.Member_KeysEdit" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>关键字编辑</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <p>关键字 <asp:TextBox ID="tbKey" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbKey" ErrorMessage="*" /></p>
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
