namespace Sitecore.SeoToolkit.Service
{
  using System.Collections.Generic;
  using HtmlAgilityPack;
  using Sitecore.SeoToolkit.Extensions;

  /// <summary>
  /// The keywords of a page's visible text
  /// </summary>
  public class PageTokenizer
  {
    public PageTokenizer(HtmlDocument document)
    {
      this.Tokens = new StandardKeywordsTokenizer().Tokenize(new PageTextAnalyzer(document).ToString());
    }

    public List<string> Tokens { get; private set; }
  }
}
