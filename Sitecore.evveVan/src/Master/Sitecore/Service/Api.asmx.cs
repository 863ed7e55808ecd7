/*
 * Exposes a SOAP web method that runs a search through the engine the factory creates and returns
 * that engine's result document, or null when no engine exists or the text is null or empty.
 */
using System;
using System.Xml;
using Sitecore.Diagnostics;
using Sitecore.Globalization;
using Sitecore.Modules.evveVan.Core;
using Sitecore.Web;
using Sitecore.Web.UI.Sheer;
using System.Web.Services;

namespace Sitecore.Modules.evveVan.Api
{
  /// <summary>
  /// Web service that exposes the search engine
  /// </summary>
  [WebService(Namespace = "http://www.sitecore.net/sitecore modules/evvevan/api/", Name = "Sitecore evveVan API")]
  [System.ComponentModel.ToolboxItem(false)]
  public class Api : System.Web.Services.WebService
  {
    [WebMethod(EnableSession = false, Description = "Executes a search operation")]
    public XmlDocument Search(string SearchText, int Offset, int Count)
    {
      ISearch se = evveVanFactory.CreateSearchEngine();
      if (se != null && SearchText != null && SearchText != String.Empty)
      {
        // Options value 0 requests none of the option flags; Offset and Count pass through
        // unchanged to page the results.
        se.Search(SearchText, 0, Offset, Count, Constants.Sort.Descending, String.Empty);
        // The document is read only after Search has run, since that call fills it.
        return se.SearchResults;
      }
      return null;
    }
  }
}
