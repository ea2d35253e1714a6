<%@ Page Title="索引配置" Language="C#" MasterPageFile="Member.Master" AutoEventWireup="true" Inherits="WebApp.searchportal.MemberPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3>索引配置</h3>
    <ul>
    <% foreach (string file in System.IO.Directory.GetFiles(Server.MapPath("Config"), "*.xml")) {
           string name = System.IO.Path.GetFileNameWithoutExtension(file); %>
        <li><a href="Index_Config.aspx?tbname=<%= Server.UrlEncode(name) %>"><%= Server.HtmlEncode(name) %></a></li>
    <% } %>
    </ul>
</asp:Content>
