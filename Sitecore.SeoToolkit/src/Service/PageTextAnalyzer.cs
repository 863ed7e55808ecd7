namespace Sitecore.SeoToolkit.Service
{
  using System.Collections.Generic;
  using System.Text.RegularExpressions;
  using HtmlAgilityPack;

  /// <summary>
  /// The text-only view of a page: its visible text, without scripts and styles
  /// </summary>
  public class PageTextAnalyzer
  {
    private readonly List<string> lines = new List<string>();

    public PageTextAnalyzer(HtmlDocument document)
    {
      this.Collect(document.DocumentNode);
    }

    public override string ToString()
    {
      return string.Join("\n", this.lines);
    }

    private void Collect(HtmlNode node)
    {
      if (node.Name == "script" || node.Name == "style" || node.NodeType == HtmlNodeType.Comment)
      {
        return;
      }

      if (node.NodeType == HtmlNodeType.Text)
      {
        string text = Regex.Replace(HtmlEntity.DeEntitize(node.InnerText), @"\s+", " ").Trim();
        if (text.Length > 0)
        {
          this.lines.Add(text);
        }
      }

      foreach (HtmlNode child in node.ChildNodes)
      {
        this.Collect(child);
      }
    }
  }
}
