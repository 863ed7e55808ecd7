<%@ Page Language="C#" ValidateRequest="false" %><%= new Sitecore.SeoToolkit.Service.KeywordsService(Sitecore.SeoToolkit.Service.FormHelper.GetFormData()).Respond() %>
