// Stand-in for the Sitecore host's API (Sitecore.Kernel): assertions, the licence check, languages, links.
namespace Sitecore.Diagnostics
{
  using System;

  public static class Error
  {
    public static void AssertObject(object argument, string name)
    {
      if (argument == null)
      {
        throw new ArgumentNullException(name);
      }
    }

    public static void AssertString(string argument, string name, bool allowEmpty)
    {
      AssertObject(argument, name);
      if (!allowEmpty && argument.Length == 0)
      {
        throw new ArgumentException("Empty strings are not allowed.", name);
      }
    }

    public static void Assert(bool condition, string message)
    {
      if (!condition)
      {
        throw new InvalidOperationException(message);
      }
    }
  }
}

namespace Sitecore.SecurityModel.License
{
  using System.Security;

  public static class License
  {
    /// <summary>The licence check: no licence is installed here, so it always refuses.</summary>
    public static void DemandModule(string moduleName)
    {
      throw new SecurityException("No licence for the module " + moduleName + " is installed.");
    }
  }
}

namespace Sitecore.Globalization
{
  public class Language
  {
    public Language(string name)
    {
      this.Name = name;
    }

    public string Name { get; private set; }
  }

  /// <summary>No dictionary is installed: texts come back as given.</summary>
  public static class Translate
  {
    public static string Text(string text)
    {
      return text;
    }

    public static string TextByLanguage(string text, Language language)
    {
      return text;
    }
  }
}

namespace Sitecore.Links
{
  using Sitecore.Globalization;
  using Sitecore.Web;

  public class UrlOptions
  {
    public UrlOptions()
    {
      this.Language = new Language(WebUtil.GetQueryString("sc_lang", "en"));
    }

    public Language Language { get; set; }
  }
}
