/*
 * Parses the stored HTML with HtmlAgilityPack on each Respond call and returns the page text
 * analyzer's string form.
 */
namespace Sitecore.SeoToolkit.Service
{
  using HtmlAgilityPack;

  public class PageService
  {
    private readonly string html;

    public PageService(string html)
    {
      this.html = html;
    }
    public string Respond()
    {
      var doc = new HtmlDocument();
      doc.LoadHtml(this.html);
      return new PageTextAnalyzer(doc).ToString();
    }
  }
}
