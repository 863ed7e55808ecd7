/*
 * Shared constants for the search module: resource and file names, HTML fragments, query-string
 * values, command bar element IDs, and the flag enums that callers pass to the search engine.
 * ResourceManager builds its resource lookup from ResourceName and fills ErrorFormat with
 * localized text. evveVanEngine reads the Options and Sort enums when it runs a search.
 */
namespace Sitecore.Modules.evveVan.Core
{
  using System;
  using System.Collections;

  public class Constants
  {
    internal const string XslFilePath = "/sitecore modules/evveVan/XSLT/Summary.xsl";

    internal const string ResourceName = "Sitecore.evveVan.sitecore_modules.shell.evveVan.UI.evveVanResources";

    /// <summary>
    /// The {0} placeholder receives the localized message in ResourceManager.GetFormattedError, so
    /// the caller gets ready-to-insert HTML with an error icon.
    /// </summary>
    internal const string ErrorFormat = "<img align='absmiddle' src='/sitecore/shell/Themes/Standard/Applications/16x16/error.png'/> <span style='color:red'> {0} </span>";

    internal const string SummaryFileName = "\\Index_LastUpdateSummary.htm";

    internal const string ErrorFileName = "Index_LastUpdateErrors.htm";

    internal const string HtmlTableTagStart = "<table";

    internal const string HtmlTableTagEnd = "</table>";

    /// <summary>
    /// Together with QSStateValue this forms the "state=active" parameter that evveVanForm.Search
    /// passes when it loads the results control.
    /// </summary>
    internal const string QSStateName = "state";

    internal const string QSStateValue = "active";

    /// <summary>
    /// IDs of the command bar elements whose inner HTML evveVanForm replaces.
    /// </summary>
    internal const string CommandBarTitleElement = "Commandbar_CommandbarTitle";

    internal const string CommandBarDescriptionElement = "Commandbar_CommandbarDescription";

    internal const string ResultsElementURL = "url";

    internal const string ResultsElementTitle = "title";

      internal const string ResultsElementSCID = "scID";

      internal const string ResultsElementSCPATH = "scPath";

      internal const string StartupScriptName = "evveVan_setFocusResBox";

      internal const string FocusScript = "<script type='text/javascript'> window.document.getElementById('SearchBox').focus()</script>";

    private static ArrayList specialSimbols;

    static Constants()
    {
      specialSimbols = new ArrayList();
      specialSimbols.Add("and");
      specialSimbols.Add("or");
      specialSimbols.Add("not");
      specialSimbols.Add(@"w/\d+");
    }

    /// <summary>
    /// evveVanEngine.DoSearch tests each bit with (Options &amp; flag) == flag and maps it to an
    /// engine search flag, except WildCards, which wraps each word in asterisks instead. For
    /// example, AllWords | WildCards is 131104 and sets both.
    /// </summary>
    [Flags]
    public enum Options : int
    {
      ExactPhrase = 16,
      Fuzzy = 1,
      AllWords = 131072,
      AnyWords = 262144,
      WildCards = 32,
      Ranked = 1048576,
    }

    /// <summary>
    /// Descending is 0, so it cannot be tested as a bit. BuildSearchResults treats 0 as sort by
    /// hits and casts any other value straight to the engine's SortFlags, so these numbers must
    /// match that enum. For example, ByDate | Ascending is 10.
    /// </summary>
    [Flags]
    public enum Sort : int
    {
      Descending = 0,
      Ascending = 2,
      ByName = 4,
      ByDate = 8,
      ByHits = 16,
      BySize = 32,
      ByUserField = 64,
      ByIndex = 128,
      ByType = 256,
      ByTitle = 512,
      ByLocation = 1024,
      ByTime = 2048,
      CaseInsensitive = 65536,
      Numeric = 131072,
    }
  }
}
