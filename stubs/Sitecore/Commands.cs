// Stand-in for the Sitecore host's API (Sitecore.Kernel): commands, the page-editor commands and their pipelines.
namespace Sitecore.Shell.Framework.Commands
{
  using Sitecore.Data;
  using Type = global::System.Type;
  using Activator = global::System.Activator;

  public abstract class Command
  {
    public string Name { get; set; }

    public abstract void Execute(CommandContext context);

    public virtual string GetHeader(CommandContext context, string header)
    {
      return header;
    }

    public virtual string GetIcon(CommandContext context, string icon)
    {
      return icon;
    }
  }

  public class CommandContext
  {
    public ItemUri RibbonSourceUri { get; set; }

    public Sitecore.Data.Items.Item[] Items { get; set; }
  }

  public enum CommandState
  {
    Enabled,
    Disabled,
    Hidden
  }

  public static class CommandManager
  {
    /// <summary>The command registered in the settings as "command:NAME" (its type name), or null.</summary>
    public static Command GetCommand(string name)
    {
      string typeName = Configuration.Settings.GetSetting("command:" + name);
      Type type = typeName.Length > 0 ? Type.GetType(typeName) : null;
      if (type == null)
      {
        return null;
      }

      var command = (Command)Activator.CreateInstance(type);
      command.Name = name;
      return command;
    }
  }
}

namespace Sitecore.Shell.Framework
{
  using Sitecore.Data.Items;
  using Sitecore.Shell.Framework.Commands;
  using Sitecore.Web.UI.Sheer;

  public static class Dispatcher
  {
    /// <summary>Runs the command registered under the message's name on the item.</summary>
    public static void Dispatch(Message message, Item item)
    {
      Dispatch(message, new CommandContext { Items = new[] { item } });
    }

    /// <summary>Runs the command registered under the message's name, unless the getQueryState pipeline hides or disables it.</summary>
    public static void Dispatch(Message message, CommandContext context)
    {
      Command command = CommandManager.GetCommand(message.Name);
      var state = new Sitecore.Pipelines.GetQueryState.GetQueryStateArgs { CommandName = message.Name, CommandContext = context, CommandState = CommandState.Enabled };
      Sitecore.Pipelines.CorePipeline.Run("getQueryState", state);
      if (command != null && state.CommandState == CommandState.Enabled)
      {
        command.Execute(context);
      }
    }
  }
}

namespace Sitecore.Shell.Framework.Commands.System
{
  using Sitecore.Text;
  using Sitecore.Web.UI.Sheer;

  /// <summary>Opens the page editor on the site.</summary>
  public class WebEdit : Command
  {
    public override void Execute(CommandContext context)
    {
      Context.ClientPage.Start(this, "Run");
    }

    protected void Run(ClientPipelineArgs args)
    {
      var url = new UrlString("/");
      url["sc_mode"] = "edit";
      Context.ClientPage.ClientResponse.Eval("window.open(" + ClientResponse.Quote(url.ToString()) + ", '_blank')");
    }
  }
}

namespace Sitecore.Shell.Applications.WebEdit.Commands
{
  using System.Linq;
  using System.Web;
  using Sitecore.Data.Items;
  using Sitecore.Shell.Framework.Commands;
  using Sitecore.Text;
  using Sitecore.Web.UI.Sheer;

  public abstract class WebEditCommand : Command
  {
    public static UrlString GetUrl()
    {
      return new UrlString(HttpContext.Current.Request.RawUrl);
    }

    public static void ActivateWebEdit(UrlString url)
    {
      url["sc_mode"] = "edit";
    }

    public static void Reload(UrlString url)
    {
      Context.ClientPage.ClientResponse.Eval("window.location.href = " + ClientResponse.Quote(url.ToString()));
    }
  }

  /// <summary>Opens the current page in the page editor.</summary>
  public class WebEdit : WebEditCommand
  {
    public override void Execute(CommandContext context)
    {
      UrlString url = GetUrl();
      ActivateWebEdit(url);
      Reload(url);
    }
  }

  /// <summary>Shows the page editor's other views: the children of the views root item.</summary>
  public class OtherViews : Command
  {
    protected static Item OtherViewsRootItem
    {
      get { return Configuration.Factory.GetDatabase("core").CreateItem("/sitecore/content/Applications/WebEdit/Other views"); }
    }

    public override void Execute(CommandContext context)
    {
      string views = string.Join(", ", OtherViewsRootItem.Children.Select(child => ClientResponse.Quote(child["Message"])));
      Context.ClientPage.ClientResponse.Eval("scShowViews([" + views + "])");
    }
  }
}

namespace Sitecore.Pipelines
{
  using System.Web;

  /// <summary>Runs a pipeline: the processors registered in the settings as "pipeline:NAME" (type names separated by ';').</summary>
  public static class CorePipeline
  {
    public static void Run(string name, object args)
    {
      foreach (string typeName in Configuration.Settings.GetSetting("pipeline:" + name).Split(new[] { ';' }, global::System.StringSplitOptions.RemoveEmptyEntries))
      {
        object processor = global::System.Activator.CreateInstance(global::System.Type.GetType(typeName.Trim(), true));
        processor.GetType().GetMethod("Process").Invoke(processor, new[] { args });
      }
    }
  }

  /// <summary>Runs the httpRequestBegin pipeline at the start of each request, once its user is signed in.</summary>
  public class HttpRequestBeginModule : IHttpModule
  {
    public void Init(HttpApplication application)
    {
      application.PostAuthenticateRequest += (sender, e) => CorePipeline.Run("httpRequestBegin", new HttpRequest.HttpRequestArgs());
    }

    public void Dispose()
    {
    }
  }
}

namespace Sitecore.Pipelines.GetQueryState
{
  using Sitecore.Shell.Framework.Commands;

  public class GetQueryStateArgs
  {
    public string CommandName { get; set; }

    public CommandState CommandState { get; set; }

    public CommandContext CommandContext { get; set; }
  }
}

namespace Sitecore.Pipelines.HttpRequest
{
  public class HttpRequestArgs
  {
  }
}
