<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Dzp_Ok.aspx.cs" Inherits="WebApp.Apps.DaZhuanPan.Dzp_Ok" %>
