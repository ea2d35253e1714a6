<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Left.ascx.cs" Inherits="WebApp.searchportal.Left" %>
<ul>
    <li><a href="/searchportal/Members.aspx">会员管理</a></li>
    <li><a href="/searchportal/appConfig.aspx">站点设置</a></li>
    <li><a href="/searchportal/Tables.aspx">索引配置</a></li>
    <li><a href="/searchportal/Logout.aspx">退出</a></li>
</ul>
