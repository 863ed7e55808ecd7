/*
 * Exposes each entry of the resource set named Sitecore.SeoToolkit.Resources, held in this
 * assembly and its satellite assemblies, as a static string property. The resource manager is
 * built lazily on the first read of ResourceManager and kept in a static field, so all properties
 * share one instance for the app domain. Each property getter passes its own key and the static
 * Culture to GetString. Setting Culture therefore changes every later lookup, and leaving it null
 * makes the manager use the current thread's UI culture. No string is cached in this class; each
 * property read performs a fresh lookup.
 */
namespace Sitecore.SeoToolkit
{
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Globalization;
  using System.Resources;

  /// <summary>
  /// DebuggerNonUserCode makes the debugger step over these members by default, and GeneratedCode
  /// marks the class as tool-produced for code analysis tools.
  /// </summary>
  [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  internal class Resources
  {

    /// <summary>
    /// Null until the first read of ResourceManager, then holds the one manager every lookup uses;
    /// nothing here resets it.
    /// </summary>
    static ResourceManager resourceMan;
    /// <summary>
    /// Culture passed to every GetString call below. It stays null unless Culture is set, and with
    /// null the manager resolves against the current thread's UI culture, falling back through
    /// parent cultures to the neutral resources.
    /// </summary>
    static CultureInfo resourceCulture;

    /// <summary>
    /// Empty and internal: every member is static, so an instance carries no state and code outside
    /// this assembly cannot create one.
    /// </summary>
    internal Resources()
    {
    }

    /// <summary>
    /// Advanced browsable state hides the member from default IntelliSense listings without
    /// restricting calls to it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        // ReferenceEquals compares with null directly, so no overloaded equality operator is
        // involved.
        if (ReferenceEquals(resourceMan, null))
        {
          // The constructor only records the base name and assembly. The neutral .resources file
          // and culture-specific satellites are searched at the first GetString, and if no usable
          // neutral resources exist, that call throws MissingManifestResourceException rather than
          // this line.
          ResourceManager temp = new ResourceManager("Sitecore.SeoToolkit.Resources", typeof(Resources).Assembly);
          // Stored so later reads skip construction and reuse this manager along with the resource
          // sets it has already loaded.
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    /// <summary>
    /// Because the backing field is static, a value set here applies to every property below for
    /// all callers in the app domain; setting null restores UI-culture lookup.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        // No validation: any CultureInfo, null included, is accepted and takes effect on the next
        // property read.
        resourceCulture = value;
      }
    }

    /// <summary>
    /// Each property from here on passes a literal key identical to its own name. Renaming a
    /// property alone leaves its lookup unchanged, while changing a literal needs a matching entry
    /// in the resource set.
    /// </summary>
    internal static string ALTERNATE_TEXT
    {
      get
      {
        // GetString returns null, not an exception, when this key is absent from the chosen
        // culture and all of its fallbacks.
        return ResourceManager.GetString("ALTERNATE_TEXT", resourceCulture);
      }
    }
    
    /// <summary>
    /// ALTERNATE_TEXT_EMPTY and ALTERNATE_TEXT_NOT_SET are separate keys from ALTERNATE_TEXT, and
    /// each needs its own entry in the resource set.
    /// </summary>
    internal static string ALTERNATE_TEXT_EMPTY
    {
      get
      {
        return ResourceManager.GetString("ALTERNATE_TEXT_EMPTY", resourceCulture);
      }
    }
    
    internal static string ALTERNATE_TEXT_NOT_SET
    {
      get
      {
        return ResourceManager.GetString("ALTERNATE_TEXT_NOT_SET", resourceCulture);
      }
    }
    
    internal static string ANALYZING_PAGE
    {
      get
      {
        return ResourceManager.GetString("ANALYZING_PAGE", resourceCulture);
      }
    }
    
    internal static string ANALYZING_PAGE_STRUCTURE
    {
      get
      {
        return ResourceManager.GetString("ANALYZING_PAGE_STRUCTURE", resourceCulture);
      }
    }
    
    internal static string BROKEN_LINK
    {
      get
      {
        return ResourceManager.GetString("BROKEN_LINK", resourceCulture);
      }
    }
    
    /// <summary>
    /// Resolved anew on each access, so a Culture change between two reads can give two different
    /// strings.
    /// </summary>
    internal static string CHARACTER_SET
    {
      get
      {
        return ResourceManager.GetString("CHARACTER_SET", resourceCulture);
      }
    }
    
    internal static string CHARACTER_SET_NOT_DEFINED
    {
      get
      {
        return ResourceManager.GetString("CHARACTER_SET_NOT_DEFINED", resourceCulture);
      }
    }

    internal static string DESCRIPTION
    {
      get
      {
        return ResourceManager.GetString("DESCRIPTION", resourceCulture);
      }
    }
    
    internal static string DESCRIPTION_NOT_DEFINED
    {
      get
      {
        return ResourceManager.GetString("DESCRIPTION_NOT_DEFINED", resourceCulture);
      }
    }
    
    internal static string DIMENSIONS
    {
      get
      {
        return ResourceManager.GetString("DIMENSIONS", resourceCulture);
      }
    }
    
    internal static string END_SEARCH_ENGINE_OPTIMIZATION
    {
      get
      {
        return ResourceManager.GetString("END_SEARCH_ENGINE_OPTIMIZATION", resourceCulture);
      }
    }

    /// <summary>
    /// ERROR and ERRORS are distinct keys; the plural text is never derived from the singular one.
    /// </summary>
    internal static string ERROR
    {
      get
      {
        return ResourceManager.GetString("ERROR", resourceCulture);
      }
    }
    
    /// <summary>
    /// The ERROR_ANALYZING_* keys are independent entries, and the string comes back as stored,
    /// with no formatting applied.
    /// </summary>
    internal static string ERROR_ANALYZING_LINKS_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("ERROR_ANALYZING_LINKS_ON_PAGE", resourceCulture);
      }
    }
    
    internal static string ERROR_ANALYZING_PAGE_KEYPHRASES
    {
      get
      {
        return ResourceManager.GetString("ERROR_ANALYZING_PAGE_KEYPHRASES", resourceCulture);
      }
    }
    
    internal static string ERROR_ANALYZING_PAGE_TEXT
    {
      get
      {
        return ResourceManager.GetString("ERROR_ANALYZING_PAGE_TEXT", resourceCulture);
      }
    }
    
    internal static string ERRORS
    {
      get
      {
        return ResourceManager.GetString("ERRORS", resourceCulture);
      }
    }
    
    /// <summary>
    /// HEADING, HEADINGS, HEADINGS_TAB_NAME and HEADINGS_TOTAL form four separate lookups; a
    /// missing one yields null only for that property.
    /// </summary>
    internal static string HEADING
    {
      get
      {
        return ResourceManager.GetString("HEADING", resourceCulture);
      }
    }
    
    internal static string HEADINGS
    {
      get
      {
        return ResourceManager.GetString("HEADINGS", resourceCulture);
      }
    }
    
    internal static string HEADINGS_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("HEADINGS_TAB_NAME", resourceCulture);
      }
    }
    
    internal static string HEADINGS_TOTAL
    {
      get
      {
        return ResourceManager.GetString("HEADINGS_TOTAL", resourceCulture);
      }
    }

    /// <summary>
    /// The IMAGE group works like the HEADING group: singular, plural, tab name and total each have
    /// their own key.
    /// </summary>
    internal static string IMAGE
    {
      get
      {
        return ResourceManager.GetString("IMAGE", resourceCulture);
      }
    }
    
    internal static string IMAGES
    {
      get
      {
        return ResourceManager.GetString("IMAGES", resourceCulture);
      }
    }
    
    internal static string IMAGES_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("IMAGES_TAB_NAME", resourceCulture);
      }
    }
    
    internal static string IMAGES_TOTAL
    {
      get
      {
        return ResourceManager.GetString("IMAGES_TOTAL", resourceCulture);
      }
    }
    
    /// <summary>
    /// Each search engine has its own key here, so adding an engine means adding both a resource
    /// entry and a matching property.
    /// </summary>
    internal static string IN_GOOGLE
    {
      get
      {
        return ResourceManager.GetString("IN_GOOGLE", resourceCulture);
      }
    }
    
    internal static string IN_MSN
    {
      get
      {
        return ResourceManager.GetString("IN_MSN", resourceCulture);
      }
    }
    
    internal static string IN_YAHOO
    {
      get
      {
        return ResourceManager.GetString("IN_YAHOO", resourceCulture);
      }
    }

    internal static string INCOMING_LINKS
    {
      get
      {
        return ResourceManager.GetString("INCOMING_LINKS", resourceCulture);
      }
    }
    
    /// <summary>
    /// The INCOMING_LINKS_IN_* keys are looked up whole; no part of the key is built from the
    /// engine name at run time.
    /// </summary>
    internal static string INCOMING_LINKS_IN_GOOGLE
    {
      get
      {
        return ResourceManager.GetString("INCOMING_LINKS_IN_GOOGLE", resourceCulture);
      }
    }
    
    internal static string INCOMING_LINKS_IN_WINDOWS_LIVE_SEARCH
    {
      get
      {
        return ResourceManager.GetString("INCOMING_LINKS_IN_WINDOWS_LIVE_SEARCH", resourceCulture);
      }
    }
    
    internal static string INCOMING_LINKS_IN_YAHOO
    {
      get
      {
        return ResourceManager.GetString("INCOMING_LINKS_IN_YAHOO", resourceCulture);
      }
    }

    internal static string KEYWORDS
    {
      get
      {
        return ResourceManager.GetString("KEYWORDS", resourceCulture);
      }
    }
    
    internal static string KEYWORDS_NOT_DEFINED
    {
      get
      {
        return ResourceManager.GetString("KEYWORDS_NOT_DEFINED", resourceCulture);
      }
    }


    /// <summary>
    /// The *_TAB_NAME keys (headings, images, keywords, links, meta tags, page information, search
    /// engines, text-only view) are each read on their own; none is built from another.
    /// </summary>
    internal static string KEYWORDS_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("KEYWORDS_TAB_NAME", resourceCulture);
      }
    }

    internal static string LANGUAGE
    {
      get
      {
        return ResourceManager.GetString("LANGUAGE", resourceCulture);
      }
    }
    
    internal static string LANGUAGE_NOT_SET
    {
      get
      {
        return ResourceManager.GetString("LANGUAGE_NOT_SET", resourceCulture);
      }
    }
    
    internal static string LINK
    {
      get
      {
        return ResourceManager.GetString("LINK", resourceCulture);
      }
    }
    
    internal static string LINK_LEADING_TO_CURRENT_PAGE
    {
      get
      {
        return ResourceManager.GetString("LINK_LEADING_TO_CURRENT_PAGE", resourceCulture);
      }
    }
    
    /// <summary>
    /// LINK and LINKS are separate entries, so a translation must supply both.
    /// </summary>
    internal static string LINKS
    {
      get
      {
        return ResourceManager.GetString("LINKS", resourceCulture);
      }
    }
    
    internal static string LINKS_BEING_CHECKED
    {
      get
      {
        return ResourceManager.GetString("LINKS_BEING_CHECKED", resourceCulture);
      }
    }
    
    internal static string LINKS_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("LINKS_TAB_NAME", resourceCulture);
      }
    }
    
    /// <summary>
    /// The *_TOTAL strings are returned without any count inserted; if an entry holds placeholders,
    /// they stay unfilled here.
    /// </summary>
    internal static string LINKS_TOTAL
    {
      get
      {
        return ResourceManager.GetString("LINKS_TOTAL", resourceCulture);
      }
    }
    
    internal static string LOADING_LINKS
    {
      get
      {
        return ResourceManager.GetString("LOADING_LINKS", resourceCulture);
      }
    }
    
    internal static string LOCATION
    {
      get
      {
        return ResourceManager.GetString("LOCATION", resourceCulture);
      }
    }
    
    internal static string LOG_OUT
    {
      get
      {
        return ResourceManager.GetString("LOG_OUT", resourceCulture);
      }
    }
    
    internal static string META_TAGS
    {
      get
      {
        return ResourceManager.GetString("META_TAGS", resourceCulture);
      }
    }
    
    internal static string META_TAGS_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("META_TAGS_TAB_NAME", resourceCulture);
      }
    }
    
    internal static string META_TAGS_TOTAL
    {
      get
      {
        return ResourceManager.GetString("META_TAGS_TOTAL", resourceCulture);
      }
    }
    
    /// <summary>
    /// The 3 is part of the literal key only; this lookup takes no count and checks none.
    /// </summary>
    internal static string NO_DATA_KEYWORDS_LONGER_THAN_3_WORDS
    {
      get
      {
        return ResourceManager.GetString("NO_DATA_KEYWORDS_LONGER_THAN_3_WORDS", resourceCulture);
      }
    }
    
    internal static string NO_ERRORS
    {
      get
      {
        return ResourceManager.GetString("NO_ERRORS", resourceCulture);
      }
    }
    
    internal static string NO_HEADINGS_FOUND_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("NO_HEADINGS_FOUND_ON_PAGE", resourceCulture);
      }
    }
    
    internal static string NO_HEADINGS_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("NO_HEADINGS_ON_PAGE", resourceCulture);
      }
    }
    
    /// <summary>
    /// The NO_*_ON_PAGE keys are independent of their positive counterparts; for example,
    /// NO_IMAGES_ON_PAGE resolves even if IMAGES is missing.
    /// </summary>
    internal static string NO_IMAGES_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("NO_IMAGES_ON_PAGE", resourceCulture);
      }
    }

    internal static string NO_KEYWORD
    {
      get
      {
        return ResourceManager.GetString("NO_KEYWORD", resourceCulture);
      }
    }

    internal static string NO_LINKS_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("NO_LINKS_ON_PAGE", resourceCulture);
      }
    }

    internal static string NO_META_TAGS_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("NO_META_TAGS_ON_PAGE", resourceCulture);
      }
    }

    internal static string NO_STATISTICALLY_SIGNIFICANT_WORDS_ON_PAGE
    {
      get
      {
        return ResourceManager.GetString("NO_STATISTICALLY_SIGNIFICANT_WORDS_ON_PAGE", resourceCulture);
      }
    }
    
    internal static string NO_TEXT_DEFINED
    {
      get
      {
        return ResourceManager.GetString("NO_TEXT_DEFINED", resourceCulture);
      }
    }
    
    internal static string NONE_AT_FRONTPAGE
    {
      get
      {
        return ResourceManager.GetString("NONE_AT_FRONTPAGE", resourceCulture);
      }
    }

    internal static string OCCURRENCES
    {
      get
      {
        return ResourceManager.GetString("OCCURRENCES", resourceCulture);
      }
    }
    
    internal static string ONE_WORD_KEYPHRASES
    {
      get
      {
        return ResourceManager.GetString("ONE_WORD_KEYPHRASES", resourceCulture);
      }
    }
    
    /// <summary>
    /// A long key is matched exactly like a short one; a single mistyped character in the literal
    /// silently yields null instead of a compile error.
    /// </summary>
    internal static string ONLY_COUNT_KEYWORDS_CANNOT_RETURN_TOP_KEYWORD
    {
      get
      {
        return ResourceManager.GetString("ONLY_COUNT_KEYWORDS_CANNOT_RETURN_TOP_KEYWORD", resourceCulture);
      }
    }
    
    internal static string OPEN_HELP_FOR_ERROR_IN_NEW_WINDOW
    {
      get
      {
        return ResourceManager.GetString("OPEN_HELP_FOR_ERROR_IN_NEW_WINDOW", resourceCulture);
      }
    }
    
    internal static string OPEN_IN_WINDOW
    {
      get
      {
        return ResourceManager.GetString("OPEN_IN_WINDOW", resourceCulture);
      }
    }
    
    internal static string PAGE_EDITOR
    {
      get
      {
        return ResourceManager.GetString("PAGE_EDITOR", resourceCulture);
      }
    }
    
    internal static string PAGE_INFORMATION_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("PAGE_INFORMATION_TAB_NAME", resourceCulture);
      }
    }
    
    internal static string PAGE_LINKING_TO
    {
      get
      {
        return ResourceManager.GetString("PAGE_LINKING_TO", resourceCulture);
      }
    }
    
    internal static string PAGE_TITLE_NOT_SET
    {
      get
      {
        return ResourceManager.GetString("PAGE_TITLE_NOT_SET", resourceCulture);
      }
    }
    
    /// <summary>
    /// Only the unit text comes from resources; this property supplies no numeric value.
    /// </summary>
    internal static string PIXELS
    {
      get
      {
        return ResourceManager.GetString("PIXELS", resourceCulture);
      }
    }
    
    internal static string PLEASE_WAIT_WHILE_REPORT_GENERATED
    {
      get
      {
        return ResourceManager.GetString("PLEASE_WAIT_WHILE_REPORT_GENERATED", resourceCulture);
      }
    }
    
    internal static string POSSIBLE_USE_NAVIGATION_IDS
    {
      get
      {
        return ResourceManager.GetString("POSSIBLE_USE_NAVIGATION_IDS", resourceCulture);
      }
    }
    
    internal static string QUERYSTRING
    {
      get
      {
        return ResourceManager.GetString("QUERYSTRING", resourceCulture);
      }
    }
    
    internal static string SEARCH_ENGINES_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("SEARCH_ENGINES_TAB_NAME", resourceCulture);
      }
    }
    
    internal static string SEARCH_FOR
    {
      get
      {
        return ResourceManager.GetString("SEARCH_FOR", resourceCulture);
      }
    }
    
    internal static string SHOW_HELP
    {
      get
      {
        return ResourceManager.GetString("SHOW_HELP", resourceCulture);
      }
    }
    
    internal static string SWITCH_TO_PAGE_EDITOR
    {
      get
      {
        return ResourceManager.GetString("SWITCH_TO_PAGE_EDITOR", resourceCulture);
      }
    }
    
    internal static string TEXT
    {
      get
      {
        return ResourceManager.GetString("TEXT", resourceCulture);
      }
    }
    
    internal static string TEXT_ONLY_VIEW_TAB_NAME
    {
      get
      {
        return ResourceManager.GetString("TEXT_ONLY_VIEW_TAB_NAME", resourceCulture);
      }
    }
    
    /// <summary>
    /// ONE_, TWO_ and THREE_WORD_KEYPHRASES are three fixed keys; no key exists here for longer
    /// phrases.
    /// </summary>
    internal static string THREE_WORD_KEYPHRASES
    {
      get
      {
        return ResourceManager.GetString("THREE_WORD_KEYPHRASES", resourceCulture);
      }
    }
    
    internal static string TITLE
    {
      get
      {
        return ResourceManager.GetString("TITLE", resourceCulture);
      }
    }
    
    internal static string TWO_WORD_KEYPHRASES
    {
      get
      {
        return ResourceManager.GetString("TWO_WORD_KEYPHRASES", resourceCulture);
      }
    }
    
    /// <summary>
    /// Differs from UNEXPECTED_SERVICE_RESPONSE by a single word in its key, so the two entries are
    /// easy to swap by mistake in the resource set.
    /// </summary>
    internal static string UNEXPECTED_SERVER_RESPONSE
    {
      get
      {
        return ResourceManager.GetString("UNEXPECTED_SERVER_RESPONSE", resourceCulture);
      }
    }
    
    internal static string UNEXPECTED_SERVICE_RESPONSE
    {
      get
      {
        return ResourceManager.GetString("UNEXPECTED_SERVICE_RESPONSE", resourceCulture);
      }
    }
    
    internal static string URL
    {
      get
      {
        return ResourceManager.GetString("URL", resourceCulture);
      }
    }
    
    /// <summary>
    /// Like every property above, this reads the entry for resourceCulture on each call and returns
    /// null if the key is absent everywhere in the fallback chain.
    /// </summary>
    internal static string URL_KEYWORDS
    {
      get
      {
        return ResourceManager.GetString("URL_KEYWORDS", resourceCulture);
      }
    }
  }
}
