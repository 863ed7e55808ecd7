namespace Sitecore.SeoToolkit.Localization
{
  using Sitecore.Globalization;

  public class ResourcesManager
  {
    /// <summary>
    /// Translates a resource text into the SEO Toolkit's translation language
    /// </summary>
    public static string Localize(string text)
    {
      return Translate.TextByLanguage(text, SeoController.SEOTranslationLanguage);
    }
  }
}
