<%@ Page Language="C#" Inherits="Sitecore.Web.UI.Sheer.ClientPage" %>
