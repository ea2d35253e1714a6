<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeiXin.cs" Inherits="WebApp.WeiXin" %>
