using System.Xml;
using System.Xml.XPath;

namespace Sitecore.Modules.evveVan.Core
{
	public interface ISearch
	{
		/// <summary>
		/// Every overload returns an XPathNavigator, so callers read hits with XPath rather than
		/// typed objects.
		/// </summary>
		XPathNavigator Search();
		XPathNavigator Search(string SearchText);
		XPathNavigator Search(string SearchText, Constants.Options Options);
        
		XPathNavigator Search(string SearchText, Constants.Sort SortOrder, string SortFieldName);
		XPathNavigator Search(string SearchText, Constants.Options Options, Constants.Sort SortOrder, string SortFieldName);
		/// <summary>
		/// Only this overload takes Offset and Count; the others have no paging arguments.
		/// </summary>
		XPathNavigator Search(string SearchText, Constants.Options Options, int Offset, int Count, Constants.Sort SortOrder, string SortFieldName);
		XmlDocument SearchResults { get; }

		string[] GetSynopses(string pageUrl, string searchString, string highlightCssClassName, int synopsisLength);

		/// <summary>
		/// All classes that implement this return there underline own implementation.
		/// </summary>
		object Implementation();

		string SearchEngine { get; }
        /// <summary>
        /// Feature names are free strings, so the compiler cannot catch a misspelled one.
        /// </summary>
        bool Supports(string feature);

        /// <summary>
        /// Checks whether the search engine can run a search for the given text.
        /// </summary>
        /// <param name="text">Search text</param>
        /// <returns>True if text search would be successful, otherwise False</returns>
        bool IsSearchTextValid(string text);
	}
}
