<%@ WebService Language="C#" Class="Sitecore.Modules.evveVan.Api.Api" %>
