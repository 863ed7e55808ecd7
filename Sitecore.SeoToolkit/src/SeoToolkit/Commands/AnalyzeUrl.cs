/*
 * Shell command that prompts for a page URL and opens it through the toolkit proxy page in a new
 * browser window. Execute checks the license, records the language, then starts ShowDialog as a
 * client pipeline, which runs once to show the prompt and again on postback.
 */
using Sitecore.Shell.Framework.Commands;
using Sitecore.Web.UI.Sheer;
using Sitecore.Text;

namespace Sitecore.SeoToolkit.Commands
{
    public class AnalyzeUrl : Command
    {
        public override void Execute(CommandContext context)
        {
            SeoController.DemandLicense();
            SeoController.SEOTranslationLanguage = new Links.UrlOptions().Language;

            Context.ClientPage.Start(this, "ShowDialog");
        }

        public void ShowDialog(ClientPipelineArgs args)
        {
            if (!args.IsPostBack)
            {
                SheerResponse.Input("Input URL of the page to analyze", "http://localhost");
                args.WaitForPostBack();
            }
            else
            {
                // If no result came back, nothing is opened.
                if (args.HasResult)
                {
                    string result = args.Result;
                    if (!result.Contains("://"))
                    {
                        result = "http://" + result;
                    }
                    UrlString url = new UrlString("/seotoolkit/service/proxy.aspx");
                    url["url"] = result;

                    Context.ClientPage.ClientResponse.Eval("window.open('" + url + "', '_blank')");
                }
            }
        }
    }
}
