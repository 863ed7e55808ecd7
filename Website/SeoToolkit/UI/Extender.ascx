<%@ Control Language="C#" %><script type="text/javascript"><%= new Sitecore.SeoToolkit.Localization.LocalizationClientHelper().TranslationDictionary %></script>
