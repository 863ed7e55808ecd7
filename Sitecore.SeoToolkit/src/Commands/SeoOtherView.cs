/*
 * Swaps the "other views" command for the "item:analyze" command while SEO mode is active, and
 * otherwise turns SEO mode off and uses the base behaviour. Execute, GetHeader and GetIcon each
 * check SeoController.IsSeoModeActive on every call. The header text and icon come from the child
 * of OtherViewsRootItem whose Message field equals the analyze command's name.
 */
namespace Sitecore.SeoToolkit.Commands
{
  using Sitecore.Data.Items;
  using Sitecore.Resources;
  using Sitecore.Shell;
  using Sitecore.Shell.Applications.WebEdit.Commands;
  using Sitecore.Shell.Framework.Commands;
  using Sitecore.Web.UI;

  public class SeoOtherView : OtherViews
  {
    public override void Execute(CommandContext context)
    {
      if (SeoController.IsSeoModeActive)
      {
        // If no command is registered under this name, executing does nothing at all.
        Command command = CommandManager.GetCommand("item:analyze");
        if (command != null)
        {
          command.Execute(context);
        }
      }
      else
      {
        SeoController.Disable();
        // SeoController.Disable runs before the base command executes.
        base.Execute(context);
      }
    }

    public override string GetHeader(CommandContext context, string header)
    {
      if (SeoController.IsSeoModeActive)
      {
        Command command = CommandManager.GetCommand("item:analyze");
        if (command != null)
        {
          // Supplies the Display name the analyze command uses as its header.
          Item item = this.GetItemByCommandName(command.Name);
          if (item != null)
          {
            return command.GetHeader(context, item["Display name"]);
          }
        }
      }

      // Reached when SEO mode is off, the command is missing, or no child item matches.
      return base.GetHeader(context, header);
    }

    public override string GetIcon(CommandContext context, string icon)
    {
      if (SeoController.IsSeoModeActive)
      {
        Command command = CommandManager.GetCommand("item:analyze");
        if (command != null)
        {
          Item item = this.GetItemByCommandName(command.Name);
          if (item != null)
          {
            return command.GetIcon(context, Images.GetThemedImageSource(item["Icon"], ImageDimension.id16x16));
          }
        }
      }

      return base.GetIcon(context, icon);
    }

    private Item GetItemByCommandName(string commandName)
    {
      // The first child whose Message equals the name exactly (ordinal, case-sensitive) wins; null
      // if none match.
      foreach (Item child in OtherViewsRootItem.Children)
      {
        if (child["Message"] == commandName)
        {
          return child;
        }
      }

      return null;
    }
  }
}
