/*
 * Runs per HTTP request, switching the SEO controller on or off based on the page mode, the
 * context database, and an sc_analyze flag from the query string or a cookie.
 */
namespace Sitecore.SeoToolkit.Pipelines
{
  using Sitecore.Pipelines.HttpRequest;
  using Sitecore.Web;

  public class SetPageMode
  {
    public void Process(HttpRequestArgs args)
    {
      // Preview disables the controller even for anonymous visitors, because this check comes
      // before the login test.
      if (Context.PageMode.IsPreview)
      {
        SeoController.Disable();
      }

      if (!Context.IsLoggedIn)
      {
        return;
      }

      // On master, debugging, preview and normal modes disable it, as does the page editor unless
      // the query string or cookie sets sc_analyze to "1"; other databases leave it unchanged.
      if ((Context.Database != null && Context.Database.Name == "master") &&
          (Context.PageMode.IsDebugging || Context.PageMode.IsPreview || Context.PageMode.IsNormal ||
            ((Context.PageMode.IsPageEditor && ((Context.Request.GetQueryString("sc_analyze") == null) || (Context.Request.GetQueryString("sc_analyze") != "1"))) &&
             (WebUtil.GetCookieValue("sc_analyze") != "1"))))
      {
        SeoController.Disable();
      }
      else if (Context.PageMode.IsPageEditor && Context.Database.Name == "master")
      {
        if ((Context.Request.GetQueryString("sc_analyze") == "1") ||
            (WebUtil.GetCookieValue("sc_analyze") == "1"))
        {
          SeoController.DemandLicense();
          SeoController.Enable();
        }
      }
    }
  }
}
