namespace Sitecore.Modules.evveVan.Core
{
  using HtmlAgilityPack;

  using Sitecore.Configuration;
  using Sitecore.Data.Items;
  using Sitecore.Diagnostics;
  using Sitecore.Globalization;
  using Sitecore.Sites;
  using Sitecore.Text;
  using Sitecore.Web;
  using System.IO;
  using System.Xml;
  using System.Xml.Xsl;
  using Sitecore.Xml;
  using System.Xml.XPath;
  using System;
  using System.Text;
  using System.Collections;
  using System.Text.RegularExpressions;
  using System.Net;

  /// <summary>
  /// Represents the search engine
  /// </summary>
  public abstract class evveVanBase : ISearch
  {
        /// <summary>
        /// A hashtable of all the pages we have tried to search
        /// </summary>
        protected Hashtable searchPages = new Hashtable();

    /// <summary>
    /// Performs a search on the Sitecore item tree and the Web site
    /// </summary>
    /// <param name="searchText">Search words.</param>
    /// <returns>The search result.</returns>
    public abstract XPathNavigator Search(string searchText);

    /// <summary>
    /// Performs a search on the Sitecore item tree and the Web site
    /// </summary>
    /// <param name="searchText">Search words.</param>
    /// <param name="Options">Options for the search.</param>
    /// <returns>The search result.</returns>
    public abstract XPathNavigator Search(string searchText, Constants.Options Options);

    /// <summary>
    /// Performs a search on the Sitecore item tree and the Web site
    /// </summary>
    /// <param name="searchText">Search words.</param>
    /// <param name="SortOrder">The sorting order of the results.</param>
    /// <param name="SortFieldName">Name of the sort field.</param>
    /// <returns>The search result.</returns>
    public abstract XPathNavigator Search(string searchText, Constants.Sort SortOrder, string SortFieldName);

    /// <summary>
    /// Performs a search on the Sitecore item tree and the Web site
    /// </summary>
    /// <param name="SearchText">Search words.</param>
    /// <param name="Options">Options for the search.</param>
    /// <param name="SortOrder">The sorting order of the results.</param>
    /// <param name="SortFieldName">Name of the sort field.</param>
    /// <returns>The search result.</returns>
    public abstract XPathNavigator Search(string SearchText, Constants.Options Options, Constants.Sort SortOrder, string SortFieldName);

    /// <summary>
    /// Performs a search on the Sitecore item tree and the Web site
    /// </summary>
    /// <param name="SearchText">Search words.</param>
    /// <param name="Options">Options for the search.</param>
    /// <param name="Offset">Results offset.</param>
    /// <param name="Count">The number of results to return; if Count is -1, all results are returned.</param>
    /// <param name="SortOrder">The sorting order of the results.</param>
    /// <param name="SortFieldName">Name of the sort field.</param>
    /// <returns>The search result.</returns>
    public abstract XPathNavigator Search(string SearchText, Constants.Options Options, int Offset, int Count, Constants.Sort SortOrder, string SortFieldName);

    /// <summary>
    /// Returns the search engine implementation
    /// </summary>
    /// <returns>Search engine implementation</returns>
    public abstract object Implementation();

    /// <summary>
    /// Gets the search engine.
    /// </summary>
    /// <value>The search engine.</value>
    public abstract string SearchEngine
    {
      get;
    }

    /// <summary>
    /// Gets the search results.
    /// </summary>
    /// <value>The search results.</value>
    public abstract XmlDocument SearchResults
    {
      get;
    }

    /// <summary>
    /// Returns a value indicating if the evveVan indexer supports the indentifier <c>feature</c>. This enables the user 
    /// to avoid calling methods not supported by the search engine.
    /// </summary>
    /// <param name="feature">An identifier of the feature.</param>
    /// <remarks>Use the following values to check weethehr the search engine supports the given feature:
    /// <list type="">
    /// <item>
    /// <term>and</term>
    /// <description>Boolean operator</description>
    /// </item>
    /// <item>
    /// <term>or</term>
    /// <description>Boolean operator</description>
    /// </item>
    /// <item>
    /// <term>not</term>
    /// <description>Boolean operator</description>
    /// </item>
    /// <item>
    /// <term>Wildcards</term>
    /// <description>Represents the * and ? symbols</description>
    /// </item>
    /// <item>
    /// <term>AllWords</term>
    /// <description>Indicates if the search engine searches documents that contain all words.
    /// The words might not be adjacent, e.g. hello good morning searches hello world and world that greets everyone</description>
    /// </item>
    /// <item>
    /// <term>AnyWords</term>
    /// <description>Indicates if the search engine searches for documents that contain any of the words.</description>
    /// </item>
    /// <item>
    /// <term>fuzzy</term>
    /// <description>Indicates if the search engine can use a tolerance level when searching in fields.
    /// For example, if you search for documents that contain homechanger and the tolerance value is 60%, 
    /// the returned results will contain home-changer, etc.</description>
    /// </item>
    /// <item>
    /// <term>ranked</term>
    /// <description>Indicates if the search engine can rank results by how well they match the query.</description>
    /// </item>
    /// </list>
    /// </remarks>
    /// <returns>True if the search engine supports the given feature.</returns>
    public abstract bool Supports(string feature);

    /// <summary>
    /// Returns an XPath navigator of the item with the given identifier
    /// </summary>
    /// <param name="path">Path of the item to obtain</param>
    /// <returns>XPath navigator at the root of the item</returns>
    public XPathNodeIterator GetItem(string path)
    {
      if (path == null || path == string.Empty)
      {
        EventDispatcher.DispatchError("evveVan module: evveVan.GetItem()-item path is empty or null", new object[0]);
        return new XmlDocument().CreateNavigator().Select("*");
      }

      SiteContext site = Context.Site;
      Item item = site.Database.Items[path];
      if (item != null)
      {
        string xml = item.GetOuterXml(false);
        System.IO.StringReader stream = new System.IO.StringReader(xml);
        XPathDocument doc = new XPathDocument(stream);
        return doc.CreateNavigator().Select(".");
      }

      return new XmlDocument().CreateNavigator().Select("*");
    }

    /// <summary>
    /// Performs a search on the Sitecore item tree and the Web site.
    /// </summary>
    /// <returns>An XPath navigator positioned on the <c>result</c> element of the search result.</returns>
    public XPathNavigator Search()
    {
      System.Web.HttpContext ctx = System.Web.HttpContext.Current;
      string searchText = ((ctx.Request.Form["search"] != "") && (ctx.Request.Form["search"] != null))
                            ? ctx.Request.Form["search"]
                            : ctx.Request.QueryString["search"];
      object matchWholeWord = ((ctx.Request.Form["matchWholeWord"] != "") && (ctx.Request.Form["matchWholeWord"] != null))
                                ? ctx.Request.Form["matchWholeWord"]
                                : ctx.Request.QueryString["matchWholeWord"];
      if (matchWholeWord != null)
      {
        return Search(searchText, Constants.Options.AllWords);
      }
      else
      {
        return Search(searchText, Constants.Options.AllWords | Constants.Options.WildCards);
      }
    }

        /// <summary>
        /// Gets the synopses.
        /// </summary>
        /// <param name="pageUrl">The page URL.</param>
        /// <param name="searchString">The search value string.</param>
        /// <param name="highlightCssClassName">Name of the highlight CSS class.</param>
        /// <param name="synopsisLength">Length of the synopsis.</param>
        public XPathNodeIterator GetSynopsesNavigator(string pageUrl, string searchString, string highlightCssClassName, int synopsisLength)
        {
            if (searchString == "")
            {
                return new XmlDocument().CreateNavigator().Select("*");
            }
            string[] synopsis = GetSynopses(WebUtil.GetFullUrl(pageUrl), searchString, highlightCssClassName, synopsisLength);

            Packet packet = new Packet(true);

            foreach (string syn in synopsis)
            {
                packet.StartElement("Synopsis");
                packet.SetValue(syn);
                packet.EndElement();
            }

            return packet.XmlDocument.CreateNavigator().Select("/sitecore/Synopsis");
        }

        /// <summary>
        /// Gets the synopses.
        /// </summary>
        /// <param name="pageUrl">The page URL.</param>
        /// <param name="searchString">The search string.</param>
        /// <param name="highlightCssClassName">Name of the highlight CSS class.</param>
        /// <param name="synopsisLength">Length of the synopsis.</param>
        public string[] GetSynopses(string pageUrl, string searchString, string highlightCssClassName, int synopsisLength)
        {
            StringBuilder pageContent = GetPageContent(pageUrl);

            MatchCollection searchWords = Regex.Matches(searchString, @"\w+");

            Match[] foundMatches = GetFoundMatches(pageContent, searchWords);

            return CreateSynopsises(pageContent, foundMatches, searchWords, highlightCssClassName, synopsisLength);
        }

        /// <summary>
        /// Gets the page content.
        /// </summary>
        /// <param name="pageUrl">The page URL.</param>
        private StringBuilder GetPageContent(string pageUrl)
        {
			string html = (string)searchPages[pageUrl];

			if (html == null)
			{
				try
				{
					html = WebUtil.ExecuteWebPage(pageUrl);
					searchPages[pageUrl] = html;
				}
				catch (WebException)
				{
					html = string.Empty;
				}
			}
			
			HtmlDocument document = new HtmlDocument();
			document.LoadHtml(html);

			RemoveScipts(document.DocumentNode);

			html = document.DocumentNode.InnerText;

			html = Regex.Replace(html, "[<].*?[>]", " ");
			html = html.Replace("\r\n", " ");
			html = Regex.Replace(html, " [ ]* ", " ");
			html = Regex.Replace(html, "<!--.*-->", string.Empty);

			return new StringBuilder(html);
        }

		private void RemoveScipts(HtmlNode node)
		{
			for (int i = 0; i < node.ChildNodes.Count; i++)
			{
				HtmlNode childNode = node.ChildNodes[i];

				RemoveScipts(childNode);

				if (childNode.Name.ToLower() == "script")
				{
					childNode.InnerHtml = " ";
				}
			}
		}

        /// <summary>
        /// Gets the found matches.
        /// </summary>
        /// <param name="pageContent">Content of the page.</param>
        /// <param name="searchWords">The search words.</param>
        private Match[] GetFoundMatches(StringBuilder pageContent, MatchCollection searchWords)
        {
            ArrayList list = new ArrayList();

			HtmlDocument document = new HtmlDocument();
			document.LoadHtml(pageContent.ToString());

            foreach (Match sw in searchWords)
            {
                string srchWord = sw.Value.ToUpper();

                if (srchWord == "A" || srchWord == "AN" || srchWord == "THE")
                {
                    continue;
                }

                MatchCollection found = Regex.Matches(document.DocumentNode.InnerText, @"\w*" + sw.Value + @"\w*", RegexOptions.IgnoreCase);

                list.AddRange(found);
            }

            return (Match[])list.ToArray(typeof(Match));
        }

        /// <summary>
        /// Creates the synopsises.
        /// </summary>
        /// <param name="pageContent">Content of the page.</param>
        /// <param name="matches">The matches.</param>
        /// <param name="searchWords">The search words.</param>
        /// <param name="highlightCssClassName">Name of the highlight CSS class.</param>
        /// <param name="synopsisLength">Length of the synopsis.</param>
        private string[] CreateSynopsises(StringBuilder pageContent, Match[] matches, MatchCollection searchWords, string highlightCssClassName, int synopsisLength)
        {
            if (matches.Length == 0)
                return new string[0];

            string plainSynopsis = GetPlainSynopsis(matches[0], pageContent, synopsisLength);

            ArrayList foundWords = new ArrayList();
            foreach (Match match in matches)
            {
                if (foundWords.Contains(match.Value.ToLower()))
                    continue;

                foundWords.Add(match.Value.ToLower());
                string regex = @"(?<![<][^>]*)" + match.Value;

                plainSynopsis = Regex.Replace(plainSynopsis, regex, "<span class='" + highlightCssClassName + "'>" + match.Value + "</span>", RegexOptions.IgnoreCase);
            }

            return new string[] { plainSynopsis };
        }

        /// <summary>
        /// Gets the plain synopsis.
        /// </summary>
        /// <param name="match">The match.</param>
        /// <param name="pageContent">Content of the page.</param>
        /// <param name="synopsisLength">Length of the synopsis.</param>
        private string GetPlainSynopsis(Match match, StringBuilder pageContent, int synopsisLength)
        {
            int indent = synopsisLength / 2;
            int index = match.Index - indent;

            index = index < 0 ? 0 : index;
            synopsisLength = (index + synopsisLength) < pageContent.Length ? synopsisLength : pageContent.Length - index;

            return pageContent.ToString().Substring(index, synopsisLength);
        }

        public bool IsSearchTextValid(string text)
        {
            return text.IndexOf("*") == -1;
        }
  }
}
