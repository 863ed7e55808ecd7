/*
 * Downloads pages as UTF-8 text, gives each request a 10-second timeout, and exposes the
 * response's Content-Type.
 */
namespace Sitecore.SeoToolkit.Service
{
  using System;
  using System.Net;
  using System.Text;

  public class PageDownloader : WebClient
  {
    private WebRequest request;

    public PageDownloader()
    {
      this.Encoding = Encoding.UTF8;
    }

    protected override WebRequest GetWebRequest(Uri address)
    {
      this.request = base.GetWebRequest(address);
      if (this.request != null)
      {
        // Timeout is in milliseconds, so 10000 is 10 seconds.
        this.request.Timeout = 10000;
      }

      return this.request;
    }

    public string ContentType
    {
      get
      {
        // Gives an empty string instead of null when the header is absent, so callers can test
        // Length.
        if (string.IsNullOrEmpty(this.ResponseHeaders[HttpResponseHeader.ContentType]))
        {
          return string.Empty;
        }

        return this.ResponseHeaders[HttpResponseHeader.ContentType];
      }
    }
  }
}
