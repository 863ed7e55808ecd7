/*
 * Downloads a page for a logged-in user and inserts a base tag so relative links resolve against
 * the fetched URL. It then appends the rendered Extender control. All of this happens in the
 * constructor. Respond returns the combined HTML, and CopyHeaders passes on the downloaded content
 * type.
 */
namespace Sitecore.SeoToolkit.Service
{
  using System;
  using System.IO;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Web.UI;
  using Sitecore.Diagnostics;

  public class PageProxyService
  {
    private readonly PageDownloader client;

    private readonly string html;

    public PageProxyService(TemplateControl page, string url)
    {
      Error.AssertObject(page, "page");
      Error.AssertString(url, "url", false);
      Error.Assert(Context.IsLoggedIn, "Must be logged in to use this feature");

      this.client = new PageDownloader();

      this.html = this.client.DownloadString(url);

      if (!string.IsNullOrEmpty(this.html))
      {
        // The "$" is doubled because Regex.Replace reads "$" as a substitution marker, so "page$1"
        // stays literal. Each case-insensitive "<head>" gets the tag; "<head lang=...>" does not
        // match.
        this.html = Regex.Replace(
          this.html, "<head>", string.Format("<head><base href='{0}' />", url.Replace("$", "$$")), RegexOptions.IgnoreCase);
      }

      Control extender = page.LoadControl("/SeoToolkit/UI/Extender.ascx");

      // The extender markup is appended even when the download returned nothing.
      this.html += RenderControl(extender);
    }

    public string Respond()
    {
      return this.html;
    }

    public void CopyHeaders(HttpResponse response)
    {
      // The response's content type is left unchanged when the downloaded page sent none.
      if (this.client.ContentType.Length > 0)
      {
        response.ContentType = this.client.ContentType;
      }
    }

    /// <summary>
    /// Renders into a string instead of the live response.
    /// </summary>
    private static string RenderControl(Control control)
    {
      StringWriter stringWriter = new StringWriter();
      HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

      control.RenderControl(writer);
      return stringWriter.ToString();
    }
  }
}
