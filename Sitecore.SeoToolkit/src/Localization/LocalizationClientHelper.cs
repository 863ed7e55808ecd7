/*
 * Fills a client dictionary with localized interface strings for the script side of the toolkit.
 * Construction creates the dictionary and immediately adds every entry. Each key has the same name
 * as its Resources member, and its value is whatever ResourcesManager.Localize returns. A helper
 * is therefore complete as soon as it exists, and callers only read the dictionary through the
 * property.
 */
namespace Sitecore.SeoToolkit.Localization
{
  public class LocalizationClientHelper
  {
    /// <summary>
    /// Owned by this instance and filled once in the constructor; the property hands out this same
    /// object, so entries added through it stay in it.
    /// </summary>
    private readonly ClientDictionary translationDict;

    /// <summary>
    /// The dictionary must exist before InitializeTranslationDict runs, since that method adds to
    /// it; any exception thrown while adding, such as a duplicate key, escapes the constructor and
    /// no helper is created.
    /// </summary>
    public LocalizationClientHelper()
    {
      this.translationDict = new ClientDictionary();

      this.InitializeTranslationDict();
    }

    /// <summary>
    /// Callers can still Add to the returned dictionary, but a key already added here throws, while
    /// a null or empty key or value is ignored.
    /// </summary>
    public ClientDictionary TranslationDictionary
    {
      get { return this.translationDict; }
    }

    /// <summary>
    /// Each call fetches a localized value and adds it under a literal key. The keys are listed
    /// alphabetically, which makes a repeated key easy to spot before it reaches Add and throws. A
    /// translation that comes back null or empty is skipped by ClientDictionary.Add, so that key is
    /// simply absent from the emitted script.
    /// </summary>
    private void InitializeTranslationDict()
    {
      // ALTERNATE_TEXT, ALTERNATE_TEXT_EMPTY and ALTERNATE_TEXT_NOT_SET are distinct keys with
      // distinct resources; a shared prefix does not let one fall back to another.
      this.translationDict.Add("ALTERNATE_TEXT", ResourcesManager.Localize(Resources.ALTERNATE_TEXT));
      this.translationDict.Add("ALTERNATE_TEXT_EMPTY", ResourcesManager.Localize(Resources.ALTERNATE_TEXT_EMPTY));
      this.translationDict.Add("ALTERNATE_TEXT_NOT_SET", ResourcesManager.Localize(Resources.ALTERNATE_TEXT_NOT_SET));
      this.translationDict.Add("ANALYZING_PAGE", ResourcesManager.Localize(Resources.ANALYZING_PAGE));
      this.translationDict.Add("ANALYZING_PAGE_STRUCTURE", ResourcesManager.Localize(Resources.ANALYZING_PAGE_STRUCTURE));
      this.translationDict.Add("BROKEN_LINK", ResourcesManager.Localize(Resources.BROKEN_LINK));
      this.translationDict.Add("CHARACTER_SET", ResourcesManager.Localize(Resources.CHARACTER_SET));
      this.translationDict.Add("CHARACTER_SET_NOT_DEFINED", ResourcesManager.Localize(Resources.CHARACTER_SET_NOT_DEFINED));
      this.translationDict.Add("DESCRIPTION", ResourcesManager.Localize(Resources.DESCRIPTION));
      this.translationDict.Add("DESCRIPTION_NOT_DEFINED", ResourcesManager.Localize(Resources.DESCRIPTION_NOT_DEFINED));
      this.translationDict.Add("DIMENSIONS", ResourcesManager.Localize(Resources.DIMENSIONS));
      this.translationDict.Add("ERROR", ResourcesManager.Localize(Resources.ERROR));
      this.translationDict.Add("ERROR_ANALYZING_LINKS_ON_PAGE", ResourcesManager.Localize(Resources.ERROR_ANALYZING_LINKS_ON_PAGE));
      this.translationDict.Add("ERROR_ANALYZING_PAGE_KEYPHRASES", ResourcesManager.Localize(Resources.ERROR_ANALYZING_PAGE_KEYPHRASES));
      this.translationDict.Add("ERROR_ANALYZING_PAGE_TEXT", ResourcesManager.Localize(Resources.ERROR_ANALYZING_PAGE_TEXT));
      // Singular and plural forms such as ERROR and ERRORS, HEADING and HEADINGS, IMAGE and
      // IMAGES, or LINK and LINKS are independent keys, each localized separately.
      this.translationDict.Add("ERRORS", ResourcesManager.Localize(Resources.ERRORS));
      this.translationDict.Add("HEADING", ResourcesManager.Localize(Resources.HEADING));
      this.translationDict.Add("HEADINGS", ResourcesManager.Localize(Resources.HEADINGS));
      this.translationDict.Add("HEADINGS_TOTAL", ResourcesManager.Localize(Resources.HEADINGS_TOTAL));
      this.translationDict.Add("IMAGE", ResourcesManager.Localize(Resources.IMAGE));
      this.translationDict.Add("IMAGES", ResourcesManager.Localize(Resources.IMAGES));
      this.translationDict.Add("IMAGES_TOTAL", ResourcesManager.Localize(Resources.IMAGES_TOTAL));
      // IN_GOOGLE, IN_MSN and IN_YAHOO are three separate keys, each with its own resource.
      this.translationDict.Add("IN_GOOGLE", ResourcesManager.Localize(Resources.IN_GOOGLE));
      this.translationDict.Add("IN_MSN", ResourcesManager.Localize(Resources.IN_MSN));
      this.translationDict.Add("IN_YAHOO", ResourcesManager.Localize(Resources.IN_YAHOO));
      this.translationDict.Add("KEYWORDS", ResourcesManager.Localize(Resources.KEYWORDS));
      this.translationDict.Add("KEYWORDS_NOT_DEFINED", ResourcesManager.Localize(Resources.KEYWORDS_NOT_DEFINED));
      this.translationDict.Add("LANGUAGE", ResourcesManager.Localize(Resources.LANGUAGE));
      this.translationDict.Add("LANGUAGE_NOT_SET", ResourcesManager.Localize(Resources.LANGUAGE_NOT_SET));
      this.translationDict.Add("LINK", ResourcesManager.Localize(Resources.LINK));
      this.translationDict.Add("LINK_LEADING_TO_CURRENT_PAGE", ResourcesManager.Localize(Resources.LINK_LEADING_TO_CURRENT_PAGE));
      this.translationDict.Add("LINKS", ResourcesManager.Localize(Resources.LINKS));
      this.translationDict.Add("LINKS_BEING_CHECKED", ResourcesManager.Localize(Resources.LINKS_BEING_CHECKED));
      this.translationDict.Add("LINKS_TOTAL", ResourcesManager.Localize(Resources.LINKS_TOTAL));
      this.translationDict.Add("LOADING_LINKS", ResourcesManager.Localize(Resources.LOADING_LINKS));
      this.translationDict.Add("LOCATION", ResourcesManager.Localize(Resources.LOCATION));
      this.translationDict.Add("META_TAGS", ResourcesManager.Localize(Resources.META_TAGS));
      this.translationDict.Add("META_TAGS_TOTAL", ResourcesManager.Localize(Resources.META_TAGS_TOTAL));
      this.translationDict.Add("NO_ERRORS", ResourcesManager.Localize(Resources.NO_ERRORS));
      // NO_HEADINGS_FOUND_ON_PAGE and NO_HEADINGS_ON_PAGE differ in name and resource, so both
      // pass the duplicate-key check; renaming one to match the other would make construction
      // throw.
      this.translationDict.Add("NO_HEADINGS_FOUND_ON_PAGE", ResourcesManager.Localize(Resources.NO_HEADINGS_FOUND_ON_PAGE));
      this.translationDict.Add("NO_HEADINGS_ON_PAGE", ResourcesManager.Localize(Resources.NO_HEADINGS_ON_PAGE));
      this.translationDict.Add("NO_IMAGES_ON_PAGE", ResourcesManager.Localize(Resources.NO_IMAGES_ON_PAGE));
      this.translationDict.Add("NO_LINKS_ON_PAGE", ResourcesManager.Localize(Resources.NO_LINKS_ON_PAGE));
      this.translationDict.Add("NO_META_TAGS_ON_PAGE", ResourcesManager.Localize(Resources.NO_META_TAGS_ON_PAGE));
      this.translationDict.Add("NO_STATISTICALLY_SIGNIFICANT_WORDS_ON_PAGE", ResourcesManager.Localize(Resources.NO_STATISTICALLY_SIGNIFICANT_WORDS_ON_PAGE));
      this.translationDict.Add("NO_TEXT_DEFINED", ResourcesManager.Localize(Resources.NO_TEXT_DEFINED));
      this.translationDict.Add("NONE_AT_FRONTPAGE", ResourcesManager.Localize(Resources.NONE_AT_FRONTPAGE));
      this.translationDict.Add("OCCURRENCES", ResourcesManager.Localize(Resources.OCCURRENCES));
      this.translationDict.Add("OPEN_HELP_FOR_ERROR_IN_NEW_WINDOW", ResourcesManager.Localize(Resources.OPEN_HELP_FOR_ERROR_IN_NEW_WINDOW));
      this.translationDict.Add("PAGE_TITLE_NOT_SET", ResourcesManager.Localize(Resources.PAGE_TITLE_NOT_SET));
      this.translationDict.Add("PIXELS", ResourcesManager.Localize(Resources.PIXELS));
      this.translationDict.Add("PLEASE_WAIT_WHILE_REPORT_GENERATED", ResourcesManager.Localize(Resources.PLEASE_WAIT_WHILE_REPORT_GENERATED));
      this.translationDict.Add("POSSIBLE_USE_NAVIGATION_IDS", ResourcesManager.Localize(Resources.POSSIBLE_USE_NAVIGATION_IDS));
      this.translationDict.Add("QUERYSTRING", ResourcesManager.Localize(Resources.QUERYSTRING));
      this.translationDict.Add("SEARCH_FOR", ResourcesManager.Localize(Resources.SEARCH_FOR));
      this.translationDict.Add("SHOW_HELP", ResourcesManager.Localize(Resources.SHOW_HELP));
      this.translationDict.Add("TEXT", ResourcesManager.Localize(Resources.TEXT));
      this.translationDict.Add("TITLE", ResourcesManager.Localize(Resources.TITLE));
      // Likewise UNEXPECTED_SERVER_RESPONSE and UNEXPECTED_SERVICE_RESPONSE are two distinct keys,
      // so script code must use the exact one it expects.
      this.translationDict.Add("UNEXPECTED_SERVER_RESPONSE", ResourcesManager.Localize(Resources.UNEXPECTED_SERVER_RESPONSE));
      this.translationDict.Add("UNEXPECTED_SERVICE_RESPONSE", ResourcesManager.Localize(Resources.UNEXPECTED_SERVICE_RESPONSE));
      this.translationDict.Add("URL", ResourcesManager.Localize(Resources.URL));
      this.translationDict.Add("URL_KEYWORDS", ResourcesManager.Localize(Resources.URL_KEYWORDS));
    }
  }
}
