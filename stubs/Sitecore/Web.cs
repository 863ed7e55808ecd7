// Stand-in for the Sitecore host's API (Sitecore.Kernel): request helpers, query strings, images.
namespace Sitecore.Web
{
  using System.Web;

  public static class WebUtil
  {
    public static string GetQueryString(string key)
    {
      return GetQueryString(key, string.Empty);
    }

    public static string GetQueryString(string key, string defaultValue)
    {
      HttpContext current = HttpContext.Current;
      return (current != null ? current.Request.QueryString[key] : null) ?? defaultValue;
    }

    /// <summary>The URL with the current request's scheme and host where it has none.</summary>
    public static string GetFullUrl(string url)
    {
      HttpContext current = HttpContext.Current;
      string host = current != null ? current.Request.Url.GetLeftPart(System.UriPartial.Authority) : "http://localhost";
      return url.Contains("://") ? url : host + "/" + url.TrimStart('/');
    }

    /// <summary>Downloads the page.</summary>
    public static string ExecuteWebPage(string url)
    {
      using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
      {
        return client.DownloadString(url);
      }
    }

    public static string GetCookieValue(string key)
    {
      HttpContext current = HttpContext.Current;
      HttpCookie cookie = current != null ? current.Request.Cookies[key] : null;
      return cookie != null ? cookie.Value : null;
    }
  }
}

namespace Sitecore.Text
{
  using System.Collections.Specialized;
  using System.Web;

  public class UrlString
  {
    private readonly string path;

    private readonly NameValueCollection parameters;

    public UrlString(string url)
    {
      int question = url.IndexOf('?');
      this.path = question < 0 ? url : url.Substring(0, question);
      this.parameters = HttpUtility.ParseQueryString(question < 0 ? string.Empty : url.Substring(question + 1));
    }

    public string this[string key]
    {
      get { return this.parameters[key]; }
      set { this.parameters[key] = value; }
    }

    public void Add(string key, string value)
    {
      this.parameters[key] = value;
    }

    public void Remove(string key)
    {
      this.parameters.Remove(key);
    }

    public override string ToString()
    {
      string query = this.parameters.ToString();
      return query.Length == 0 ? this.path : this.path + "?" + query;
    }
  }
}

namespace Sitecore.Web.UI
{
  public enum ImageDimension
  {
    id16x16,
    id24x24,
    id32x32,
    id48x48
  }
}

namespace Sitecore.Resources
{
  using System.Text.RegularExpressions;
  using Sitecore.Web.UI;

  public static class Resource
  {
    /// <summary>A new web control of the named type of Sitecore.Web.UI.WebControls.</summary>
    public static System.Web.UI.Control GetWebControl(string name)
    {
      return (System.Web.UI.Control)System.Activator.CreateInstance(typeof(Resource).Assembly.GetType("Sitecore.Web.UI.WebControls." + name, true));
    }
  }

  public static class Images
  {
    /// <summary>The themed icon URL of an icon path, at the given size.</summary>
    public static string GetThemedImageSource(string path, ImageDimension dimension)
    {
      string size = dimension.ToString().Substring(2);
      return "/~/icon/" + Regex.Replace(path ?? string.Empty, @"\d+x\d+", size);
    }
  }
}
