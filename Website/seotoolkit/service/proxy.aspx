<%@ Page Language="C#" %><%
  var proxy = new Sitecore.SeoToolkit.Service.PageProxyService(this, Request.QueryString["url"]);
  proxy.CopyHeaders(Response);
  Response.Write(proxy.Respond());
%>
