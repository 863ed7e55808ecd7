// Stand-in for the Sitecore host's API (Sitecore.Kernel): Sheer UI client page, responses and pipelines.
namespace Sitecore.Web.UI.Sheer
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Xml.Linq;
  using Sitecore.Web;

  /// <summary>
  /// The Sheer page: it loads the XML control named by the xmlcontrol query value (Name.xml under the site, Sitecore's
  /// format), binds its controls to the code beside, runs it, and runs the method or message named by the event query value.
  /// A message that the form does not handle runs the command registered under its name, sent from the ribbon named by the
  /// ribbon query value (an item path).
  /// </summary>
  public class ClientPage : System.Web.UI.Page
  {
    private readonly Dictionary<string, string> startupScripts = new Dictionary<string, string>();

    public BaseForm Form { get; private set; }

    public BaseForm LoadXmlControl(string name)
    {
      string file = Directory.GetFiles(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, name + ".xml", SearchOption.AllDirectories).FirstOrDefault();
      if (file == null)
      {
        throw new HttpException(404, "The XML control " + name + " was not found.");
      }

      XElement formPage = XDocument.Load(file).Root.Element(name).Element("FormPage");
      this.Form = (BaseForm)Activator.CreateInstance(Type.GetType(formPage.Element("CodeBeside").Attribute("Type").Value, true));
      foreach (XElement element in formPage.Elements().Where(e => e.Name != "CodeBeside"))
      {
        this.Controls.Add(this.Build(element));
      }

      return this.Form;
    }

    private Control Build(XElement element)
    {
      Type type = typeof(ClientPage).Assembly.GetType("Sitecore.Web.UI.HtmlControls." + element.Name.LocalName);
      Control control = type != null ? (Control)Activator.CreateInstance(type) : new HtmlGenericControl(element.Name.LocalName);
      foreach (XAttribute attribute in element.Attributes())
      {
        PropertyInfo property = type != null ? type.GetProperty(attribute.Name.LocalName) : null;
        if (property != null && property.CanWrite)
        {
          property.SetValue(control, Convert.ChangeType(attribute.Value, property.PropertyType), null);
        }
        else
        {
          ((IAttributeAccessor)control).SetAttribute(attribute.Name.LocalName, attribute.Value);
        }
      }

      FieldInfo field = control.ID == null ? null : this.Form.GetType().GetField(control.ID, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (field != null && field.FieldType.IsInstanceOfType(control))
      {
        field.SetValue(this.Form, control);
      }

      foreach (XNode node in element.Nodes())
      {
        control.Controls.Add(node is XElement ? this.Build((XElement)node) : new LiteralControl(node.ToString()));
      }

      return control;
    }

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
      this.IsEvent = EventName.Length > 0;
      this.LoadXmlControl(WebUtil.GetQueryString("xmlcontrol"));
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      this.Form.Load();
      string name = EventName;
      if (name.IndexOfAny(new[] { ':', '(' }) >= 0)
      {
        if (this.Form.GetType().GetMethod("HandleMessage").DeclaringType != typeof(BaseForm))
        {
          this.Form.HandleMessage(new Message(name));
        }
        else
        {
          Sitecore.Shell.Framework.Dispatcher.Dispatch(new Message(name), new Sitecore.Shell.Framework.Commands.CommandContext { RibbonSourceUri = new Sitecore.Data.ItemUri { Path = WebUtil.GetQueryString("ribbon") } });
        }
      }
      else if (name.Length > 0)
      {
        this.Form.GetType().GetMethod(name, Type.EmptyTypes).Invoke(this.Form, null);
      }
    }

    /// <summary>The event that the request runs: posted, as Sitecore posts its events, or in the query.</summary>
    private static string EventName
    {
      get { return HttpContext.Current.Request.Form["event"] ?? WebUtil.GetQueryString("event"); }
    }

    protected override void Render(HtmlTextWriter writer)
    {
      if (!this.IsEvent)
      {
        writer.Write("<html><head><title>{0}</title></head><body>\n", HttpUtility.HtmlEncode(WebUtil.GetQueryString("xmlcontrol")));
        base.Render(writer);
        writer.Write(string.Concat(this.startupScripts.Values));
      }

      writer.Write("\n<script type=\"text/javascript\">\n{0}\n</script>\n", this.ClientResponse);
      writer.Write(this.IsEvent ? string.Empty : "</body></html>\n");
    }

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
