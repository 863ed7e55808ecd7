/*
 * Sheer form that switches its Main frame between the search results control and the summary
 * control. Each switch also rewrites the command bar title and description with localized text.
 */
namespace Sitecore.Modules.evveVan.UI
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using Sitecore;
    using Sitecore.Data.Items;
    using Sitecore.Diagnostics;
    using Sitecore.Globalization;
    using Sitecore.Xml;
    using Sitecore.Modules.evveVan.Core;
    using Sitecore.Web;
    using Sitecore.Web.UI.HtmlControls;
    using Sitecore.Web.UI.Sheer;

    public class evveVanForm : BaseForm
    {
        protected Frame Main;

        public void Search()
        {
            // Loads the results control with state=active and shows the search title and
            // description.
            Main.SetSource("control:evveVanResults", "state=active");
            Context.ClientPage.ClientResponse.SetInnerHtml("Commandbar_CommandbarTitle", ResourceManager.Localize("SEARCH_TITLE"));
            Context.ClientPage.ClientResponse.SetInnerHtml("Commandbar_CommandbarDescription", ResourceManager.Localize("SEARCH_DESCRIPTION"));
        }

        public void ShowSummary()
        {
            // The summary control gets no parameters, and the command bar switches to the summary
            // texts.
            Main.SetSource("control:evveVanSummary", String.Empty);
            Context.ClientPage.ClientResponse.SetInnerHtml("Commandbar_CommandbarTitle", ResourceManager.Localize("SEARCH_SUMMARY_TITLE"));
            Context.ClientPage.ClientResponse.SetInnerHtml("Commandbar_CommandbarDescription", ResourceManager.Localize("SEARCH_SUMMARY_DESCRIPTION"));
        }
    }
}
