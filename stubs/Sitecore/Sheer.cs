// Stand-in for the Sitecore host's API (Sitecore.Kernel): Sheer UI client page, responses and pipelines.
namespace Sitecore.Web.UI.Sheer
{
  using System.Collections.Generic;
  using System.Reflection;
  using System.Web;

  public class ClientPage : System.Web.UI.Page
  {
    private readonly Dictionary<string, string> startupScripts = new Dictionary<string, string>();

    public ClientPage()
    {
      this.ClientResponse = new ClientResponse();
    }

    public ClientResponse ClientResponse { get; private set; }

    /// <summary>Whether the request runs an event of the form (a method or a message) rather than showing it.</summary>
    public bool IsEvent { get; set; }

    public void AddControl(System.Web.UI.Control parent, System.Web.UI.Control control)
    {
      parent.Controls.Add(control);
    }

    public new bool IsStartupScriptRegistered(string key)
    {
      return this.startupScripts.ContainsKey(key);
    }

    public new void RegisterStartupScript(string key, string script)
    {
      this.startupScripts[key] = script;
    }

    /// <summary>Runs the named method of the object as a client pipeline.</summary>
    public void Start(object obj, string methodName)
    {
      MethodInfo method = obj.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      method.Invoke(obj, new object[] { new ClientPipelineArgs() });
    }
  }

  /// <summary>Collects the client commands; the page writes them out as script.</summary>
  public class ClientResponse
  {
    public ClientResponse()
    {
      this.Commands = new List<string>();
    }

    public List<string> Commands { get; private set; }

    public void Eval(string script)
    {
      this.Commands.Add(script);
    }

    public void Alert(string text)
    {
      this.Eval("alert(" + Quote(text) + ")");
    }

    public void SetInnerHtml(string id, string html)
    {
      this.Eval(Element(id) + ".innerHTML = " + Quote(html));
    }

    public void Refresh(System.Web.UI.Control control)
    {
      this.Eval(Element(control.ID) + ".outerHTML = " + Quote(Render(control)));
    }

    public void Insert(string id, string position, System.Web.UI.Control control)
    {
      this.Eval(Element(id) + ".insertAdjacentHTML(" + Quote(string.IsNullOrEmpty(position) ? "beforeEnd" : position) + ", " + Quote(Render(control)) + ")");
    }

    internal static string Render(System.Web.UI.Control control)
    {
      var writer = new System.IO.StringWriter();
      control.RenderControl(new System.Web.UI.HtmlTextWriter(writer));
      return writer.ToString();
    }

    private static string Element(string id)
    {
      return "document.getElementById(" + Quote(id) + ")";
    }

    public override string ToString()
    {
      return string.Join(";\n", this.Commands);
    }

    internal static string Quote(string text)
    {
      return HttpUtility.JavaScriptStringEncode(text, true);
    }
  }

  public class ClientPipelineArgs
  {
    public bool IsPostBack { get; set; }

    public string Result { get; set; }

    public bool HasResult
    {
      get { return !string.IsNullOrEmpty(this.Result); }
    }

    public void WaitForPostBack()
    {
      this.IsPostBack = true;
    }
  }

  /// <summary>The code beside of an XML control; the loader binds its controls and runs it.</summary>
  public class BaseForm
  {
    public virtual void HandleMessage(Message message)
    {
    }

    protected virtual void OnLoad(System.EventArgs e)
    {
    }

    internal void Load()
    {
      this.OnLoad(System.EventArgs.Empty);
    }
  }

  /// <summary>A message such as item:edit(id=...): its name and arguments.</summary>
  public class Message
  {
    private readonly System.Collections.Specialized.NameValueCollection arguments = new System.Collections.Specialized.NameValueCollection();

    public Message(string text)
    {
      int open = text.IndexOf('(');
      this.Name = open < 0 ? text : text.Substring(0, open);
      if (open >= 0)
      {
        foreach (string argument in text.Substring(open + 1).TrimEnd(')').Split(','))
        {
          int equals = argument.IndexOf('=');
          if (equals > 0)
          {
            this.arguments[argument.Substring(0, equals).Trim()] = argument.Substring(equals + 1).Trim();
          }
        }
      }
    }

    public string Name { get; private set; }

    public string this[string key]
    {
      get { return this.arguments[key]; }
    }
  }

  public static class SheerResponse
  {
    public static void Input(string text, string defaultValue)
    {
      Context.ClientPage.ClientResponse.Eval("prompt(" + ClientResponse.Quote(text) + ", " + ClientResponse.Quote(defaultValue) + ")");
    }
  }
}
