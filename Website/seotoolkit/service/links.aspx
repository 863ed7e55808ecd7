<%@ Page Language="C#" ValidateRequest="false" %><%= new Sitecore.SeoToolkit.Service.LinksService(Sitecore.SeoToolkit.Service.FormHelper.GetFormData()).Respond() %>
