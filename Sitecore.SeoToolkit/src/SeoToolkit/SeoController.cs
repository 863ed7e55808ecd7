namespace Sitecore.SeoToolkit
{
    using System.Web;
    using Sitecore.Configuration;
    using Sitecore.Globalization;
    using Sitecore.SecurityModel.License;
    using Sitecore.Web;

    /// <summary>
    /// Holds the SEO mode (the sc_analyze cookie), the licence check and the toolkit's settings
    /// </summary>
    public class SeoController
    {
        private const string ModeCookie = "sc_analyze";

        public static bool IsSeoModeActive
        {
            get { return WebUtil.GetCookieValue(ModeCookie) == "1"; }
        }

        public static int LinkCheckerThreads
        {
            get { return int.Parse(Settings.GetSetting("SeoToolkit.LinkCheckerThreads", "5")); }
        }

        public static string BaseUrl
        {
            get { return Settings.GetSetting("SeoToolkit.BaseUrl"); }
        }

        public static Language SEOTranslationLanguage { get; set; }

        public static void Enable()
        {
            SetMode("1");
        }

        public static void Disable()
        {
            SetMode("0");
        }

        public static void DemandLicense()
        {
            License.DemandModule("Sitecore.SeoToolkit");
        }

        private static void SetMode(string value)
        {
            var cookie = new HttpCookie(ModeCookie, value);
            HttpContext.Current.Response.Cookies.Set(cookie);
            HttpContext.Current.Request.Cookies.Set(cookie);
        }
    }
}
