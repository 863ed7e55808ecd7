/*
 * Runs a Sheer UI search form that sends the query text to a search engine from evveVanFactory,
 * then shows one page of the XML hits in a grid with page links above and below it. OnLoad
 * restores a search from the query string, which is how the page links work: each link reloads the
 * page with searchText, wholeWord, offset and startPageNumber. The DoSearch overload then moves
 * the ten-page link window, fills ResultsBox through CreateSearchResult and builds the links with
 * GetNavigator. Content-path links send item:edit commands, which HandleMessage passes on for the
 * matching content item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;

namespace Sitecore.Modules.evveVan.UI
{
	using Sitecore.Data.Items;
	using Sitecore.Text;
	using Sitecore.Web;
	using Sitecore.Web.UI.HtmlControls;
	using Sitecore.Web.UI.Sheer;
	using Sitecore.Web.UI.WebControls;
	using Sitecore.Modules.evveVan.Core;

	/// <summary>
	/// Code-behind form whose protected fields are bound by name to the controls of the page
	/// markup.
	/// </summary>
	public class evveVanResults : BaseForm
	{
		protected Edit SearchBox;
		protected GridPanel TextPanel;
		protected GridPanel SearchInputBoxPanel;
		protected Border SearchResultPanel;
		protected GridPanel ResultsBox;
		protected Checkbox checkBoxMatchWord;
		protected Literal ResultCount;
		protected Literal TopPaging;
		protected Literal BottomPaging;

		/// <summary>
		/// Hits per page, and the number of page links in one navigator window.
		/// </summary>
		public static readonly int RecordsPerPage = 10;
		public static readonly int MaxPageCount = 10;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Only the first request of the page does this setup; Sheer postback events skip it,
			// so a button click does not rerun the query-string search.
			if (Context.ClientPage.IsEvent) return;

			string contextApp = WebUtil.GetQueryString("state");
			// With state=active the input and result panels are shown in place of the text panel,
			// and the focus script is registered once.
			if (contextApp == "active")
			{
				TextPanel.Visible = false;
				SearchInputBoxPanel.Visible = true;
				SearchResultPanel.Visible = true;

				// set focus
				if (!Context.ClientPage.IsStartupScriptRegistered("evveVan_setFocusResBox"))
				{
					Context.ClientPage.RegisterStartupScript("evveVan_setFocusResBox", "<script type='text/javascript'> window.document.getElementById('SearchBox').focus()</script>");
				}
			}

			checkBoxMatchWord.Header = ResourceManager.Localize("SEARCH_MATCH_WORD");
			
			// Each navigator link reaches this point. The search box and checkbox are restored
			// first, because DoSearch reads the whole-word flag from the checkbox.
			if (!string.IsNullOrEmpty(WebUtil.GetQueryString("searchText")))
			{
				string searchText = HttpContext.Current.Server.UrlDecode(WebUtil.GetQueryString("searchText"));
				this.BindSearchData(searchText, MainUtil.GetInt(WebUtil.GetQueryString("wholeWord", "0"), 0) == 1);
				int startRecordNumber = MainUtil.GetInt(WebUtil.GetQueryString("offset", "0"), 0);
				int startPageNumber = MainUtil.GetInt(WebUtil.GetQueryString("startPageNumber", "0"), 0);
      			DoSearch(searchText, startRecordNumber, startPageNumber);
			}
		}

		private void BindSearchData(string searchText, bool wholeWord)
		{
			SearchBox.Value = searchText;
			checkBoxMatchWord.Checked = wholeWord;
		}

		public override void HandleMessage(Message message)
		{
			base.HandleMessage(message);

			// Messages that carry an id parameter, such as the item:edit(id=...) command on the
			// content-path links, are passed to the dispatcher with the item from the content
			// database. Ids that match no item are ignored.
			string itemID = message["id"];
			if (itemID != null)
			{
				Sitecore.Data.Items.Item item = Context.ContentDatabase.Items[message["id"]];
				if (item != null)
				{
					Sitecore.Shell.Framework.Dispatcher.Dispatch(message, item);
				}
			}
		}

		protected virtual void DoSearch(string searchStr, int curRecordNumber, int startPageNumber)
		{
			// Earlier results and counts are cleared first, so an empty query or a missing engine
			// leaves an empty panel and not stale rows.
			this.ResultsBox.Controls.Clear();			
			this.ResultCount.Text = string.Empty;
			this.TopPaging.Value = string.Empty;

			if (searchStr == string.Empty) 
			{
				Context.ClientPage.ClientResponse.Alert(ResourceManager.Localize("SEARCH_STRING_IS_EMPTY"));
				return;
			}
      
			ISearch searchEngine = evveVanFactory.CreateSearchEngine();
			if (searchEngine == null)
			{
				string message = ResourceManager.GetFormattedError("SEARCH_INVALID_ENGINE");
				Context.ClientPage.ClientResponse.Insert("ResultsBox", "", new LiteralControl(message));
				return;
			}
      
			// AllWords is always set. WildCards is added only when "match word" is unchecked.
			var options = Constants.Options.AllWords;
			if (!this.checkBoxMatchWord.Checked)
			{
				options |= Constants.Options.WildCards;
			}

			searchEngine.Search(searchStr, options);
			var root = searchEngine.SearchResults; 
			var list = root.SelectNodes("/sitecore/result/item");

			// Starts from the current URL and removes the paging parameters, so that GetNavigator
			// can append fresh offset, startPageNumber and nv values to each link.
			UrlString query = new UrlString(HttpContext.Current.Request.RawUrl);
			query["qs"] = searchStr;
			query.Remove("offset");
			query.Remove("startPageNumber");
			query.Remove("nv");
			query.Remove("searchText");
			query.Add("searchText", HttpContext.Current.Server.UrlEncode(searchStr));
			query.Add("wholeWord", this.checkBoxMatchWord.Checked ? "1" : "0");

			// nv=1 marks a "More" link: the view jumps to the first page of the new window, e.g.
			// startPageNumber 10 gives record 100. Otherwise the window follows the offset. Offset
			// 90 with startPageNumber 10 moves the window back to 0 (never below 0), and offset
			// 100 with startPageNumber 0 moves it forward to 10.
			if (WebUtil.GetQueryString("nv") == "1")
			{									
				curRecordNumber = startPageNumber * RecordsPerPage;
			}
			else
			{
				if (curRecordNumber < startPageNumber * RecordsPerPage)
				{
					startPageNumber -= MaxPageCount;
					if (startPageNumber < 0)
					{
						startPageNumber = 0;
					}
				}
				else
				{
				  if (curRecordNumber >= (startPageNumber + MaxPageCount) * RecordsPerPage)
				  {
					startPageNumber += MaxPageCount;
				  }
				}
			}

			// The query text is HTML-encoded here because this literal is rendered as markup.
			this.ResultCount.Text = string.Format("{0} {1} {2} {3} '{4}'", 
        ResourceManager.Localize("SEARCH_RESULT_FOUND"), 
        list.Count.ToString(), 
        list.Count == 1 ? ResourceManager.Localize("SEARCH_RESULT_DOCUMENT") : ResourceManager.Localize("SEARCH_RESULT_DOCUMENTS"),
        ResourceManager.Localize("SEARCH_RESULT_QUERY"),
        HttpUtility.HtmlEncode(searchStr));

			string navigator = this.GetNavigator(list.Count, startPageNumber, curRecordNumber, query.ToString());
			this.TopPaging.Text = navigator;
			this.BottomPaging.Text = navigator;

			// Both branches refresh SearchResultPanel, so the cleared or new grid and the paging
			// reach the client in a Sheer event.
			if (list.Count == 0)
			{										
				Context.ClientPage.ClientResponse.Alert(ResourceManager.Localize("SEARCH_NOTHING_WAS_FOUND"));
				Context.ClientPage.ClientResponse.Refresh(this.SearchResultPanel);
			}
			else
			{

				this.CreateSearchResult(this.ResultsBox, curRecordNumber, RecordsPerPage, list);
				Context.ClientPage.ClientResponse.Refresh(this.SearchResultPanel);
			}
		}

		/// <summary>
		/// Entry point with no arguments that starts a new search from the box's text at the first
		/// record and the first page window.
		/// </summary>
		public void DoSearch()
		{
      string searchText = this.SearchBox.Value;

			UrlString urlString = new UrlString(HttpContext.Current.Request.RawUrl);
			urlString.Remove("searchText");
			urlString.Remove("wholeWord");
			urlString.Remove("offset");
			urlString.Remove("startPageNumber");
			urlString.Remove("nv");

			this.DoSearch(searchText, 0, 0);
		}

		/// <summary>
		/// Adds four header cells and then cells for each hit from startIndex. The row number shown
		/// is absolute, so offset 20 starts at "21.".
		/// </summary>
		protected void CreateSearchResult(GridPanel ResultsBox, int startIndex, int count, XmlNodeList list)
		{
      ResultsBox.Style.Add("FONT-SIZE", "11px");
      ResultsBox.Style.Add("COLOR", "#003399");
      ResultsBox.Style.Add("FONT-FAMILY", "Tahoma");
      ResultsBox.Style.Add("BORDER", "#336633 1px solid");

      Literal l = new Literal();
      l.Text = ResourceManager.Localize("SEARCH_HEADER_NUMBER");
      Context.ClientPage.AddControl(ResultsBox, l);
      ResultsBox.SetExtensibleProperty(l, "Row.Style", "TEXT-DECORATION: underline; FONT-WEIGHT: bold; FONT-SIZE: 12px; COLOR: #336633; FONT-FAMILY: Tahoma;");

			l = new Literal();
			l.Text = ResourceManager.Localize("SEARCH_HEADER_TITLE");
			Context.ClientPage.AddControl(ResultsBox, l);

      l = new Literal();
      l.Text = ResourceManager.Localize("SEARCH_HEADER_URL");
      Context.ClientPage.AddControl(ResultsBox, l);

      l = new Literal();
      l.Text = ResourceManager.Localize("SEARCH_HEADER_CONTENT_PATH");
      Context.ClientPage.AddControl(ResultsBox, l);

			// Clamps the end to the list length: startIndex 20, count 10 and 25 hits show items 20
			// to 24.
			int endIndex = (startIndex + count) > list.Count ? list.Count : startIndex + count;
			for(int i = startIndex; i < endIndex; i++)
			{
				XmlNode node = list.Item(i);
				l = new Literal();
				l.Text = string.Format("{0}.", i + 1);
				Context.ClientPage.AddControl(ResultsBox, l);
				// Even indexes get a grey row background, which stripes alternate rows.
				if(i % 2 == 0) ResultsBox.SetExtensibleProperty(l, "Row.Style", "BACKGROUND-COLOR:#e8e8e8");
        
        string contentUrl = node.SelectSingleNode("url").InnerText;
				l = new Literal();
        l.Text = string.Format("<a href='{0}' target='_blank'>{1}</a>", contentUrl, node.SelectSingleNode("title").InnerText);
				Context.ClientPage.AddControl(ResultsBox, l);
                Context.ClientPage.AddControl(ResultsBox, new Literal(string.Format("<a href='{0}' target='_blank'>{0}</a>", contentUrl)));

        var contentPath = node.SelectSingleNode("scPath");
        // A hit with no scPath gets an empty literal for its fourth cell. A hit with an empty
        // scPath adds no fourth cell.
        if (contentPath != null)
        {
          string cp = contentPath.InnerText;
          if (cp != string.Empty)
          {
            XmlNode nodeItemID = node.SelectSingleNode("scID");
            
            System.Web.UI.Control itemLink = Resources.Resource.GetWebControl("PortletItemLink");
            Sitecore.Reflection.ReflectionUtil.SetProperty(itemLink, "Header", cp);
            // The click command carries the hit's scID, which HandleMessage later resolves to the
            // item to edit.
            Sitecore.Reflection.ReflectionUtil.SetProperty(itemLink, "Click", "item:edit(id=" + nodeItemID.InnerText + ")");
            Context.ClientPage.AddControl(ResultsBox, itemLink);
          }
        }
        else
        {
          Context.ClientPage.AddControl(ResultsBox, new Literal(""));
        }

			}
		}

		protected virtual string GetNavigator(int resultLength, int startPageNumber, int curRecordNumber, string query)
		{
			StringBuilder retStr = new StringBuilder();
			// A single page gets no navigator. Otherwise the page count is rounded up: 235 hits
			// give 24 pages.
			if (resultLength <= RecordsPerPage) return retStr.ToString();
			bool isElementExist = false;

			retStr.Append("<div class=\"scNavigator\" style=\"text-align:center\">");
			int pageNumber = resultLength / RecordsPerPage;
			if (resultLength % RecordsPerPage != 0)
				pageNumber++;
			int maxPageCount = pageNumber;

			int i = 0;
			// With more pages than fit in one window, ten links are shown from startPageNumber,
			// pulled back so the window ends at the last page. For example, start 20 of 24 pages
			// shows pages 15 to 24.
			if (pageNumber > MaxPageCount)
			{
				i = startPageNumber;
				if (i + MaxPageCount > pageNumber)
					i = pageNumber - MaxPageCount;
				if (i < 0)
					i = 0;
				pageNumber = i + MaxPageCount;
			}

			// The left "More" link moves the window back ten pages (not below 0) and keeps the
			// current offset. It sets nv=1, so OnLoad and DoSearch go to the first record of that
			// window.
			if (startPageNumber > 0)
				retStr.Append("<a href=\"" + query + "&nv=1&startPageNumber=" + (startPageNumber - MaxPageCount < 0 ? 0 : startPageNumber - MaxPageCount) + "&offset=" + curRecordNumber + "\" class=\"scNavigatorItem\">&laquo; " + Sitecore.Globalization.Translate.Text("More") + "</a> ... ");

			if (curRecordNumber > 0)
			{
				retStr.Append("<a href=\"" + query + "&startPagenumber=" + startPageNumber + "&offset=" + (curRecordNumber - RecordsPerPage).ToString() + "\" class=\"scNavigatorPrevious\"> &laquo; </a>");
				isElementExist = true;
			}

			for (; i < pageNumber; i++)
			{
				// The page that holds curRecordNumber gets the active style.
				string cssClass = i == (curRecordNumber / RecordsPerPage) ? "scNavigatorActiveItem\" style=\"color:activecaption" : "scNavigatorItem";
				retStr.Append(isElementExist ? "|" : string.Empty);
				retStr.Append("<a href=\"" + query + "&startPageNumber=" + startPageNumber + "&offset=" + (i * RecordsPerPage).ToString() + "\" class=\"" + cssClass + "\"> " + (i + 1) + " </a>");
				isElementExist = true;
			}

			if ((curRecordNumber + RecordsPerPage) < resultLength)
			{
				retStr.Append((isElementExist) ? "|" : "");
				retStr.Append("<a href=\"" + query + "&startPageNumber=" + startPageNumber + "&offset=" + (curRecordNumber + RecordsPerPage) + "\" class=\"scNavigatorPrevious\"> &raquo; </a>");
			}

			// When pages lie past the window, the right "More" link moves the start forward ten
			// pages. The start is capped at the page count minus ten: with 24 pages, start 10
			// becomes 14, not 20.
			if (pageNumber < maxPageCount)
				retStr.Append(" ... <a href=\"" + query + "&nv=1&&startPageNumber=" + (startPageNumber + MaxPageCount > maxPageCount ? maxPageCount - MaxPageCount : startPageNumber + MaxPageCount) + "&offset=" + curRecordNumber + "\" class=\"scNavigatorItem\">" + Sitecore.Globalization.Translate.Text("More") + " &raquo;</a>");

			retStr.Append("</div>");

			return retStr.ToString();
		}			
	}
}
