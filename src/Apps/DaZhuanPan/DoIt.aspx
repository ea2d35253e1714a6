<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DoIt.aspx.cs" Inherits="WebApp.Apps.DaZhuanPan.DoIt" %>
