<%@ Page Language="C#" ValidateRequest="false" %><%= new Sitecore.SeoToolkit.Service.PageService(Sitecore.SeoToolkit.Service.FormHelper.GetFormData()).Respond() %>
