// Stand-in for the Sitecore host's API (Sitecore.Kernel): the request context the modules read.
namespace Sitecore
{
  using System.Collections;
  using System.Web;
  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Web;
  using Sitecore.Web.UI.Sheer;

  public static class Context
  {
    [System.ThreadStatic] private static Hashtable threadItems;

    private static Database database;

    public static IDictionary Items
    {
      get { return HttpContext.Current != null ? HttpContext.Current.Items : (threadItems ?? (threadItems = new Hashtable())); }
    }

    public static bool IsLoggedIn
    {
      get
      {
        HttpContext current = HttpContext.Current;
        return current != null && current.User != null && current.User.Identity.IsAuthenticated;
      }
    }

    public static PageMode PageMode
    {
      get { return new PageMode(WebUtil.GetQueryString("sc_mode")); }
    }

    public static ContextRequest Request
    {
      get { return new ContextRequest(); }
    }

    public static Database Database
    {
      get { return database ?? Factory.GetDatabase(Configuration.Settings.GetSetting("ContextDatabase", "master")); }
      set { database = value; }
    }

    public static Database ContentDatabase
    {
      get { return Factory.GetDatabase("master"); }
    }

    /// <summary>The shell site for pages under /sitecore/shell, else the website.</summary>
    public static Sites.SiteContext Site
    {
      get
      {
        HttpContext current = HttpContext.Current;
        return current != null && current.Request.Path.StartsWith("/sitecore/shell", System.StringComparison.OrdinalIgnoreCase)
          ? new Sites.SiteContext { Name = "shell", VirtualFolder = "/sitecore/shell", Database = Factory.GetDatabase("core") }
          : new Sites.SiteContext { Name = "website", VirtualFolder = "/", Database = Factory.GetDatabase("web") };
      }
    }

    public static ClientPage ClientPage
    {
      get
      {
        var page = (HttpContext.Current != null ? HttpContext.Current.Handler as ClientPage : null) ?? Items["sc_clientpage"] as ClientPage;
        if (page == null)
        {
          Items["sc_clientpage"] = page = new ClientPage();
        }

        return page;
      }
    }
  }

  public class ContextRequest
  {
    public string GetQueryString(string key)
    {
      return WebUtil.GetQueryString(key, null);
    }
  }

  public class PageMode
  {
    private readonly string mode;

    public PageMode(string mode)
    {
      this.mode = mode ?? string.Empty;
    }

    public bool IsPageEditor { get { return this.mode == "edit"; } }

    public bool IsPreview { get { return this.mode == "preview"; } }

    public bool IsDebugging { get { return this.mode == "debug"; } }

    public bool IsNormal { get { return !this.IsPageEditor && !this.IsPreview && !this.IsDebugging; } }
  }
}
