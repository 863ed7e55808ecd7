// Stand-in for the Sitecore host's API (Sitecore.Kernel): assertions, the licence check, languages, links.
namespace Sitecore.Diagnostics
{
  using System;

  public static class Error
  {
    public static void AssertObject(object argument, string name)
    {
      if (argument == null)
      {
        throw new ArgumentNullException(name);
      }
    }

    public static void AssertString(string argument, string name, bool allowEmpty)
    {
      AssertObject(argument, name);
      if (!allowEmpty && argument.Length == 0)
      {
        throw new ArgumentException("Empty strings are not allowed.", name);
      }
    }

    public static void Assert(bool condition, string message)
    {
      if (!condition)
      {
        throw new InvalidOperationException(message);
      }
    }
  }
}

namespace Sitecore.SecurityModel.License
{
  using System.Security;

  public static class License
  {
    /// <summary>The licence check: no licence is installed here, so it always refuses.</summary>
    public static void DemandModule(string moduleName)
    {
      throw new SecurityException("No licence for the module " + moduleName + " is installed.");
    }
  }
}

namespace Sitecore.Globalization
{
  public class Language
  {
    public Language(string name)
    {
      this.Name = name;
    }

    public string Name { get; private set; }
  }

  /// <summary>No dictionary is installed: texts come back as given.</summary>
  public static class Translate
  {
    public static string Text(string text)
    {
      return text;
    }

    public static string TextByLanguage(string text, Language language)
    {
      return text;
    }
  }
}

namespace Sitecore.Links
{
  using Sitecore.Globalization;
  using Sitecore.Web;

  public class UrlOptions
  {
    public UrlOptions()
    {
      this.Language = new Language(WebUtil.GetQueryString("sc_lang", "en"));
    }

    public Language Language { get; set; }
  }
}

namespace Sitecore
{
  using System;
  using System.IO;
  using System.Web;

  public static class MainUtil
  {
    /// <summary>The file path of a site path (a relative one from the current page's folder), or under the base directory outside a request.</summary>
    public static string MapPath(string path)
    {
      HttpContext current = HttpContext.Current;
      return current != null ? current.Request.MapPath(path) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('/'));
    }

    public static int GetInt(string value, int defaultValue)
    {
      int result;
      return int.TryParse(value, out result) ? result : defaultValue;
    }
  }
}

namespace Sitecore.Diagnostics
{
  using System;

  public static class Log
  {
    public static void Error(string message, object owner)
    {
      Console.Error.WriteLine("ERROR " + message);
    }
  }

  public static class EventDispatcher
  {
    public static void DispatchError(string message, object[] parameters)
    {
      Log.Error(string.Format(message, parameters), null);
    }
  }
}

namespace Sitecore.SecurityModel
{
  /// <summary>Switches off the security checks while it lives; the in-memory databases have none.</summary>
  public class SecurityDisabler : System.IDisposable
  {
    public void Dispose()
    {
    }
  }
}

namespace Sitecore.Reflection
{
  public static class ReflectionUtil
  {
    public static void SetProperty(object obj, string name, object value)
    {
      obj.GetType().GetProperty(name).SetValue(obj, value, null);
    }
  }
}

namespace Sitecore.Sites
{
  using Sitecore.Data;

  public class SiteContext
  {
    public string Name { get; set; }

    public string VirtualFolder { get; set; }

    public Database Database { get; set; }
  }
}

namespace Sitecore.Xml
{
  using System.Xml;

  /// <summary>Builds an XML document under a sitecore root element.</summary>
  public class Packet
  {
    private XmlNode current;

    public Packet() : this(true)
    {
    }

    public Packet(bool createRoot)
    {
      this.XmlDocument = new XmlDocument();
      this.current = this.XmlDocument.AppendChild(this.XmlDocument.CreateElement("sitecore"));
    }

    public XmlDocument XmlDocument { get; private set; }

    public void StartElement(string name)
    {
      this.current = this.current.AppendChild(this.XmlDocument.CreateElement(name));
    }

    public void EndElement()
    {
      this.current = this.current.ParentNode;
    }

    public void SetAttribute(string name, string value)
    {
      ((XmlElement)this.current).SetAttribute(name, value);
    }

    public void SetValue(string value)
    {
      this.SetValue(value, true);
    }

    public void SetValue(string value, bool encode)
    {
      this.current.AppendChild(this.XmlDocument.CreateTextNode(value));
    }
  }
}

namespace Sitecore.Security
{
  using System.Security.Principal;
  using System.Web;

  /// <summary>Signs in the user named by the SignInUser setting for each request (no setting: nobody).</summary>
  public class SignInModule : IHttpModule
  {
    public void Init(HttpApplication application)
    {
      application.AuthenticateRequest += (sender, e) =>
      {
        string user = Configuration.Settings.GetSetting("SignInUser");
        if (user.Length > 0)
        {
          application.Context.User = new GenericPrincipal(new GenericIdentity(user), new string[0]);
        }
      };
    }

    public void Dispose()
    {
    }
  }
}
