namespace Sitecore.Modules.evveVan.Core
{
  using global::evveVan.Engine;
  using HtmlAgilityPack;

  using Sitecore.Configuration;
  using Sitecore.Data.Items;
  using Sitecore.Diagnostics;
  using Sitecore.Globalization;
  using Sitecore.Sites;
  using Sitecore.Text;
  using Sitecore.Web;
  using System.Xml;
  using System.Xml.Xsl;
  using Sitecore.Xml;
  using System.Xml.XPath;
  using System;
  using System.Collections;
  using System.Text.RegularExpressions;
  using Sitecore.SecurityModel;

  /// <summary>
  /// Represents the evveVan engine
  /// </summary>
  public class evveVanEngine : evveVanBase
  {
    // Native evveVan engine

    /// <summary>
    /// Server object used in the evveVan API
    /// </summary>
    protected global::evveVan.Engine.Server m_server = null;

    /// <summary>
    /// SearchJob object used in the evveVan API
    /// </summary>
    protected SearchJob m_job = null;

    /// <summary>
    /// XML document containing search results.
    /// </summary>
    protected XmlDocument m_searchResults = null;
      
      /// <summary>
      /// Initializes a new instance of the <see cref="evveVanEngine"/> class.
      /// </summary>
      public evveVanEngine()
      {
        string moduleName = "SiteCore.evveVan";
        //Verify that this module is installed and license is valid
        Sitecore.SecurityModel.License.License.DemandModule(moduleName);

        m_job = new SearchJob();
        m_server = new global::evveVan.Engine.Server();
        m_job.SearchFlags = SearchFlags.dtsSearchReturnScores;
        this.Index = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder);
        this.MaxHits = 1000;
      }
      /// <summary>
      /// Gets or sets the fuzzy.
      /// </summary>
      /// <value>The fuzzy.</value>
      public int Fuzzy
      {
        get
        {
          return m_job.Fuzziness;
        }

        set
        {
          m_job.Fuzziness = value;
        }
      }

      /// <summary>
      /// Gets or sets the index.
      /// </summary>
      /// <value>The index.</value>
      public string Index
      {
        get
        {
          if (m_job.IndexesToSearch != null && m_job.IndexesToSearch.Count > 0)
            return m_job.IndexesToSearch[0];
          return string.Empty;
        }

        set
        {
          string indexes = value;

          if (indexes == null || indexes == string.Empty)
          {
          }
          else
          {
            string[] list = indexes.Split(new char[] { '|' });

            m_job.IndexesToSearch.Clear();
            foreach(string item in list)
            {
              if (item.Trim() != string.Empty)
                m_job.IndexesToSearch.Add(item);
            }
          }
        }
      }

      /// <summary>
      /// Gets or sets the max hits.
      /// </summary>
      /// <value>The max hits.</value>
      public int MaxHits
      {
        get
        {
          return m_job.AutoStopLimit;
        }

        set
        {
          m_job.AutoStopLimit = value;
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [natural language].
      /// </summary>
      /// <value><c>true</c> if [natural language]; otherwise, <c>false</c>.</value>
      public bool NaturalLanguage
      {
        get
        {
          return ((m_job.SearchFlags & SearchFlags.dtsSearchNaturalLanguage) == SearchFlags.dtsSearchNaturalLanguage);
        }

        set
        {
          if (value)
          {
            m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchNaturalLanguage;
          }
          else
          {
            int oldFlags = (int)m_job.SearchFlags;
            int newFlags = (oldFlags | (int)SearchFlags.dtsSearchNaturalLanguage) ^ (int)SearchFlags.dtsSearchNaturalLanguage;
            m_job.SearchFlags = (SearchFlags)newFlags;
          }
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [phonic].
      /// </summary>
      /// <value><c>true</c> if [phonic]; otherwise, <c>false</c>.</value>
      public bool Phonic
      {
        get
        {
          return ((m_job.SearchFlags & SearchFlags.dtsSearchPhonic) == SearchFlags.dtsSearchPhonic);
        }

        set
        {
          if (value)
          {
            m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchPhonic;
          }
          else
          {
            int oldFlags = (int)m_job.SearchFlags;
            int newFlags = (oldFlags | (int)SearchFlags.dtsSearchPhonic) ^ (int)SearchFlags.dtsSearchPhonic;
            m_job.SearchFlags = (SearchFlags)newFlags;
          }
        }
      }
      /// <summary>
      /// Gets the search engine.
      /// </summary>
      /// <value>The search engine.</value>
      public override string SearchEngine
      {
        get
        {
          return "evveVan " + m_server.MajorVersion + "." + m_server.MinorVersion + "." + m_server.Build;
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="evveVanEngine"/> is stemming.
      /// </summary>
      /// <value><c>true</c> if stemming; otherwise, <c>false</c>.</value>
      public bool Stemming
      {
        get
        {
          return ((m_job.SearchFlags & SearchFlags.dtsSearchStemming) == SearchFlags.dtsSearchStemming);
        }

        set
        {
          if (value)
          {
            m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchStemming;
          }
          else
          {
            int oldFlags = (int)m_job.SearchFlags;
            int newFlags = (oldFlags | (int)SearchFlags.dtsSearchStemming) ^ (int)SearchFlags.dtsSearchStemming;
            m_job.SearchFlags = (SearchFlags)newFlags;
          }
        }
      }

      /// <summary>
      /// Gets the search results.
      /// </summary>
      /// <value>The search results.</value>
      public override XmlDocument SearchResults
      {
        get
        {
          return m_searchResults;
        }
      }

      /// <summary>
      /// Builds the search results.
      /// </summary>
      /// <param name="SearchResults">The search results.</param>
      /// <param name="Offset">The offset.</param>
      /// <param name="Count">The count.</param>
      /// <param name="SortOrder">The sort order.</param>
      /// <param name="SortFieldName">Name of the sort field.</param>
      public XmlDocument BuildSearchResults(SearchResults SearchResults, int Offset, int Count, Constants.Sort SortOrder, string SortFieldName)
      {
        if (SearchResults == null)
          return null;

        if (evveVanSettings.evveVanSynopsis)
        {
          GenerateSynopsis(SearchResults, 0, SearchResults.Count);
        }
        
        if (SortOrder != Constants.Sort.Descending)
        {
          SearchResults.Sort((SortFlags)SortOrder, SortFieldName);
        }
        else
        {
          SearchResults.Sort(SortFlags.dtsSortByHits, string.Empty);          
        }

        Hashtable hash = new Hashtable();
        Packet packet = new Packet();
        packet.StartElement("result");
        packet.SetAttribute("totalhits", string.Empty);
        packet.StartElement("criteria");
        packet.SetAttribute("offset", Offset.ToString());
        packet.SetAttribute("count", Count.ToString());
        packet.SetValue(SearchResults.Request);
        packet.EndElement();

        if (Count <= 0)
        {
          Count = int.MaxValue;
        }

        int totalHits = 0;
        bool allowDublicates = Settings.AllowDublicates;
        for (int i = Offset; ((i < SearchResults.Count) && (i - Offset < Count)); i++)
        {
          SearchResults.GetNthDoc(i);

                    SearchResultsItem item = SearchResults.CurrentItem;
          string scPath;

          if (allowDublicates == false)
          {
            scPath = SearchResults.get_DocDetailItem("scID");
            if (scPath.Length > 38)
            {
              scPath = scPath.Substring(0, 38);
            }
          }
          else
          {
            scPath = SearchResults.get_DocDetailItem("_filename");
          }

          if (scPath != string.Empty)
          {
            if (hash.ContainsKey(scPath))
            {
              continue;
            }

            hash.Add(scPath, null);
          }

          packet.StartElement("item");
          packet.SetAttribute("score", SearchResults.get_DocDetailItem("_score"));
          packet.SetAttribute("hitcount", SearchResults.get_DocDetailItem("_hitcount"));
          packet.SetAttribute("size", SearchResults.get_DocDetailItem("_size"));
          packet.StartElement("title");
          packet.SetValue(SearchResults.get_DocDetailItem("_shortName"), false);
          packet.EndElement();

          packet.StartElement("url");
          packet.SetValue(SearchResults.get_DocDetailItem("_filename"), false);
          packet.EndElement();

          if (evveVanSettings.evveVanSynopsis)
          {
            packet.StartElement("synopsis");
                        packet.SetValue(item.Synopsis ?? string.Empty, false);
            packet.EndElement();
            
            if (item.Synopsis != null && item.Synopsis != string.Empty)
            {
              searchPages[SearchResults.get_DocDetailItem("_synopsis")] = item.Synopsis;
            }
          }

          packet.StartElement("displayname");
          packet.SetValue(SearchResults.get_DocDetailItem("_displayname"), false);
          packet.EndElement();

          string details = SearchResults.DocDetails;

          details = details.Replace("\n\r", "\n");

          string[] details_splitted = details.Split(new char[] { '\n' });

          foreach (string detail in details_splitted)
          {
            if (detail.StartsWith("_"))
            {
              continue;
            }

            int separatorPos = detail.IndexOf("=");
            if (separatorPos >= 0)
            {
              string argName = detail.Substring(0, separatorPos - 1).Trim().Replace(" ", "_");
              string value = detail.Substring(separatorPos + 1).Trim();

              if (argName == "scID")
              {
                if (value.Length > 38)
                {
                  value = value.Substring(0, 38);
                }
              }
              else if (argName == "scPath")
              {
                int pos = value.IndexOf(" /");
                if (pos != -1)
                {
                  value = value.Substring(0, pos);
                }
              }

              packet.StartElement(argName);
              packet.SetValue(value, false);
              packet.EndElement();
            }
          }

          packet.EndElement();
          totalHits++;
        }

        XmlNode resultNode = packet.XmlDocument.SelectSingleNode("/sitecore/result");
        if (resultNode != null)
        {
          resultNode.Attributes["totalhits"].Value = totalHits.ToString();
        }

        return packet.XmlDocument;
      }

      /// <summary>
      /// Performs a search
      /// </summary>
      /// <param name="SearchText">The search text.</param>
      /// <param name="Options">The options.</param>
      /// <param name="Offset">The offset.</param>
      /// <param name="Count">The count.</param>
      /// <param name="SortOrder">The sort order.</param>
      /// <param name="SortFieldName">Name of the sort field.</param>
      protected XPathNavigator DoSearch(string SearchText, Constants.Options Options, int Offset, int Count, Constants.Sort SortOrder, string SortFieldName)
      {
        string searchRequest = SearchText;

        if ((Options & Constants.Options.WildCards) == Constants.Options.WildCards)
        {
          searchRequest = "*" + searchRequest + "*";
          searchRequest = new System.Text.RegularExpressions.Regex(@"\s+").Replace(searchRequest, "* *");
          searchRequest = searchRequest.Replace("**", "*");
        }

        m_job.SearchFlags = (m_job.SearchFlags & (SearchFlags.dtsSearchStemming | SearchFlags.dtsSearchPhonic | SearchFlags.dtsSearchNaturalLanguage)) | SearchFlags.dtsSearchReturnScores | SearchFlags.dtsSearchDelayFilePosting;

        if ((Options & Constants.Options.AllWords) == Constants.Options.AllWords)
        {
          m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchTypeAllWords;
        }

        if ((Options & Constants.Options.AnyWords) == Constants.Options.AnyWords)
        {
          m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchTypeAnyWords;
        }

        if ((Options & Constants.Options.Ranked) == Constants.Options.Ranked)
        {
                m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchPositionalScoring;
        }

        if ((Options & Constants.Options.Fuzzy) == Constants.Options.Fuzzy)
        {
          m_job.SearchFlags = m_job.SearchFlags | SearchFlags.dtsSearchFuzzy;
        }

        m_job.Request = searchRequest;
        m_job.Execute();
        SearchResults res = m_job.Results;
        m_searchResults = BuildSearchResults(res, Offset, Count, SortOrder, SortFieldName);
        m_searchResults.SelectSingleNode("/sitecore/result/criteria").InnerText = SearchText;

        return m_searchResults.CreateNavigator();
      }

      /// <summary>
      /// Returns the search engine implementation
      /// </summary>
      /// <returns>Search engine implementation</returns>
      public override object Implementation()
      {
        return m_job;
      }

      /// <summary>
      /// Performs a search on the Sitecore item tree and the Web site
      /// </summary>
      /// <param name="SearchText">Search words.</param>
      /// <returns>The search result.</returns>
      public override XPathNavigator Search(string SearchText)
      {
        return DoSearch(SearchText, 0, 0, 0, Constants.Sort.Descending, string.Empty);
      }

      /// <summary>
      /// Performs a search on the Sitecore item tree and the Web site
      /// </summary>
      /// <param name="SearchText">Search words.</param>
      /// <param name="Options">Options for the search.</param>
      /// <returns>The search result.</returns>
      public override XPathNavigator Search(string SearchText, Constants.Options Options)
      {
        return DoSearch(SearchText, Options, 0, 0, Constants.Sort.Descending, string.Empty);
      }

      /// <summary>
      /// Performs a search on the Sitecore item tree and the Web site
      /// </summary>
      /// <param name="SearchText">Search words.</param>
      /// <param name="Options">Options for the search.</param>
      /// <param name="SortOrder">The sorting order of the results.</param>
      /// <param name="SortFieldName">Name of the sort field.</param>
      /// <returns>The search result.</returns>
      public override XPathNavigator Search(string SearchText, Constants.Options Options, Constants.Sort SortOrder, string SortFieldName)
      {
        return DoSearch(SearchText, Options, 0, 0, SortOrder, SortFieldName);
      }

      /// <summary>
      /// Performs a search on the Sitecore item tree and the Web site
      /// </summary>
      /// <param name="searchText">Search words.</param>
      /// <param name="SortOrder">The sorting order of the results.</param>
      /// <param name="SortFieldName">Name of the sort field.</param>
      /// <returns>The search result.</returns>
      public override XPathNavigator Search(string SearchText, Constants.Sort SortOrder, string SortFieldName)
      {
        return DoSearch(SearchText, 0, 0, 0, SortOrder, SortFieldName);
      }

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
      public override XPathNavigator Search(string SearchText, Constants.Options Options, int Offset, int Count, Constants.Sort SortOrder, string SortFieldName)
      {
        return DoSearch(SearchText, Options, Offset, Count, SortOrder, SortFieldName);
      }

      /// <summary>
      /// Generates the synopsis.
      /// </summary>
      /// <param name="res">The res.</param>
      /// <param name="nStart">The start.</param>
      /// <param name="nEnd">The end.</param>
      public void GenerateSynopsis(global::evveVan.Engine.SearchResults res, int nStart, int nEnd)
      {
        using (global::evveVan.Engine.SearchReportJob job = res.NewSearchReportJob())
        {
          job.Flags = ReportFlags.dtsAddFilesWithNoHits | ReportFlags.dtsAddHTMLOutputHeaders | ReportFlags.dtsAddHTMLHitNavigationImages | ReportFlags.dtsHighlightHitsInHitList | ReportFlags.dtsSearchResultSelectedItemsOnly;

          if (nStart < 0)
            nStart = 0;

          if (nEnd < 0)
            nEnd = res.Count;

          job.SelectItems(nStart, nEnd);

          job.OutputFormat = OutputFormats.dtsoutHTMLWithParas;
          job.BeforeHit = "<b>";
          job.AfterHit = "</b>";
          job.WordsOfContextExact = 10;
          job.MaxContextBlocks = 2;
          job.ContextHeader = "...";
          job.ContextFooter = "...<br>";

          job.Execute();

          if (job.Errors.Count > 0)
          {
            string error = job.Errors.Message(0);
            error = error.Substring(error.IndexOf(" ") + 1);
            error = error.Substring(error.IndexOf(" ") + 1);
            Log.Error("The search returned an error: " + error, error);
          }
        }
      }

      /// <summary>
      /// Determines whether the search engine can perform searches for the specified feature.
      /// </summary>
      /// <param name="feature">The feature.</param>
      /// <returns>
      /// 	<c>true</c> if the seach engine supports the specified feature.
      /// </returns>
      public override bool Supports(string feature)
      {
        switch (feature.ToLower())
        {
          case "allwords":
            return true;
          case "anywords":
            return true;
          case "fuzzy":
            return true;
          case "ranked":
            return true;
          case "and":
            return true;
          case "or":
            return true;
          case "not":
            return true;
          case "wildcards":
            return true;
          default:
            return false;
        }
      }
  }
}
