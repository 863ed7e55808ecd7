/*
 * Enters web edit by getting the edit URL and activating web edit with it, resetting an existing
 * sc_analyze value to "0", disabling the SEO controller, then reloading that URL.
 */
namespace Sitecore.SeoToolkit.Commands
{
  using Sitecore.Shell.Applications.WebEdit.Commands;
  using Sitecore.Shell.Framework.Commands;
  using Sitecore.Text;

  public class SeoWebEdit : WebEdit
  {
    public override void Execute(CommandContext context)
    {
      var url = WebEditCommand.GetUrl();
      WebEditCommand.ActivateWebEdit(url);

      if (url["sc_analyze"] != null)
      {
        url["sc_analyze"] = "0";
      }

      SeoController.Disable();

      WebEditCommand.Reload(url);
    }
  }
}
