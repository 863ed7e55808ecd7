// Stand-in for the Sitecore host's API (Sitecore.Kernel): Sheer UI client page, responses and pipelines.
namespace Sitecore.Web.UI.Sheer
{
  using System.Collections.Generic;
  using System.Reflection;
  using System.Web;

  public class ClientPage
  {
    public ClientPage()
    {
      this.ClientResponse = new ClientResponse();
    }

    public ClientResponse ClientResponse { get; private set; }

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

  public static class SheerResponse
  {
    public static void Input(string text, string defaultValue)
    {
      Context.ClientPage.ClientResponse.Eval("prompt(" + ClientResponse.Quote(text) + ", " + ClientResponse.Quote(defaultValue) + ")");
    }
  }
}
