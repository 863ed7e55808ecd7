/*
 * Disables the SEO controller before handing control to the inherited web-edit behavior, both when
 * the command executes and when its client pipeline runs.
 */
namespace Sitecore.SeoToolkit.Commands
{
  using Sitecore.Shell.Framework.Commands;
  using Sitecore.Shell.Framework.Commands.System;
  using Sitecore.Web.UI.Sheer;

  public class SeoSysWebEdit : WebEdit
  {
    public override void Execute(CommandContext context)
    {
      SeoController.Disable();
      base.Execute(context);
    }

    protected void Run(ClientPipelineArgs args)
    {
      SeoController.Disable();
      base.Run(args);
    }
  }
}
