using Sitecore.Pipelines.GetQueryState;
using Sitecore.Shell.Framework.Commands;

namespace Sitecore.SeoToolkit.Pipelines
{
  /// <summary>
  /// Query-state processor that trims the Page Editor ribbon down to the SEO commands and a few
  /// listed buttons while SEO mode is on.
  /// </summary>
  public class HideRibbonButtons
  {
    public void Process(GetQueryStateArgs args)
    {
      // Other ribbons, and the Page Editor outside SEO mode, keep the state earlier processors
      // gave them.
      if (IsPageEditorRibbon(args) && SeoController.IsSeoModeActive)
      {
        if (args.CommandName == "seo:webedit")
        {
          args.CommandState = CommandState.Enabled;
        }
        else if (args.CommandName == "seo:otherviews")
        {
          args.CommandState = CommandState.Disabled;
        }
        else if (args.CommandName == "webedit:preview")
        {
          // visible - clicking on preview should be recognized by SEO Toolkit
        }
        else if (args.CommandName == "webedit:debug")
        {
          // visible - debug can be used whenever
        }
        else if (args.CommandName == "webedit:close")
        {
          // visible - user should be able to close page editor
        }
        else if (args.CommandName == "webedit:logout")
        {
          // visible - user should be able to log out
        }
        else if (args.CommandName == "item:analyze")
        {
          // visible - analyze should be recognized and possibly overridden by SEO Toolkit
        }
        else
        {
          // Any command not listed above is hidden, so a new ribbon button stays invisible in SEO
          // mode until it gets its own branch.
          args.CommandState = CommandState.Hidden;  
        }
      }
    }

    private bool IsPageEditorRibbon(GetQueryStateArgs args)
    {
      if (args.CommandContext == null)
        return false;

      if (args.CommandContext.RibbonSourceUri == null)
        return false;

      // Exact, case-sensitive path match, so moving or renaming that ribbon item turns this
      // processor off.
      return args.CommandContext.RibbonSourceUri.Path == "/sitecore/content/Applications/WebEdit/Ribbons/WebEdit";
    }
  }
}
