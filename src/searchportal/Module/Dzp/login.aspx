<%@ Page Language="C#" %>
<% Response.Redirect("~/searchportal/Login.aspx"); %>
