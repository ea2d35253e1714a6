<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="member_conf.aspx.cs" Inherits="WebApp.searchportal.Member_Conf" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>关注回复</title>
    <script type="text/javascript" src="/searchportal/portal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <p>回复类型
        <asp:DropDownList ID="ddMsgType" runat="server" OnPreRender="ddMsgType_PreRender">
            <asp:ListItem Value="text">文本</asp:ListItem>
            <asp:ListItem Value="news">图文</asp:ListItem>
        </asp:DropDownList></p>
    <div id="textFields">
        <p>内容<br /><asp:TextBox ID="textContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p>
    </div>
    <div id="newsFields" style="display:none">
        <p>标题 <asp:TextBox ID="newsTitle1" runat="server" Columns="50" /></p>
        <p>描述 <asp:TextBox ID="newsDesc1" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></p>
        <p>图片 <asp:TextBox ID="newsImg1" runat="server" Columns="50" /> <a href="javascript:OpenFrame('Upload.aspx?rid=newsImg1')">上传</a></p>
        <p>链接 <asp:TextBox ID="newsLink1" runat="server" Columns="50" /></p>
    </div>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    </form>
</body>
</html>
