// The example that does the Sitecore host's part: it hosts ASP.NET over the site (Website/) in-process,
// processes requests and prints the responses, or runs the search module's indexer as Sitecore's scheduled task would.
// Usage: mono Website/bin/Host.exe PATH [QUERY] [BODY-FILE]   (with a body file the request is a POST; where standard
//        input is redirected, further requests follow from it, one a line: PATH, QUERY and BODY-FILE separated by tabs)
//        mono Website/bin/Host.exe --index
namespace Host
{
  using System;
  using System.IO;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Web.Hosting;
  using evveVan.Engine;
  using Sitecore.Modules.evveVan.Core;

  public static class Program
  {
    public static int Main(string[] args)
    {
      if (args.Length == 0)
      {
        Console.Error.WriteLine("usage: mono Website/bin/Host.exe PATH [QUERY] [BODY-FILE] | --index");
        return 2;
      }

      string site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
      var runner = (RequestRunner)ApplicationHost.CreateApplicationHost(typeof(RequestRunner), "/", site);
      if (args[0] == "--index")
      {
        Console.Write(runner.Index());
        return 0;
      }

      Console.WriteLine(Process(runner, args));
      string line;
      while (Console.IsInputRedirected && (line = Console.ReadLine()) != null)
      {
        Console.WriteLine(Process(runner, line.Split('\t')));
      }

      return 0;
    }

    private static string Process(RequestRunner runner, string[] request)
    {
      return runner.Process(request[0], request.Length > 1 ? request[1] : string.Empty, request.Length > 2 && request[2].Length > 0 ? File.ReadAllBytes(request[2]) : null);
    }
  }

  /// <summary>Runs requests in the site's application domain.</summary>
  public class RequestRunner : MarshalByRefObject
  {
    public string Process(string path, string query, byte[] body)
    {
      var output = new StringWriter();
      var request = new Request(path.TrimStart('/'), query, body, output);
      HttpRuntime.ProcessRequest(request);
      request.Done.WaitOne();
      return output.ToString();
    }

    /// <summary>Creates the module's indexer and runs it, as a scheduled task does in Sitecore.</summary>
    public string Index()
    {
      try
      {
        IIndexer indexer = evveVanFactory.CreateIndexer();
        indexer.Execute();
        var job = (IndexJob)indexer.Implementation();
        var done = new StringBuilder(string.Format("Indexed {0}: {1} error(s)\n", job.IndexPath, job.Errors.Count));
        for (int i = 0; i < job.Errors.Count; i++)
        {
          done.AppendLine(job.Errors.Message(i));
        }

        return done.ToString();
      }
      catch (Exception e)
      {
        return e.GetBaseException().GetType() + ": " + e.GetBaseException().Message + "\n";
      }
    }
  }

  /// <summary>A request that keeps the page's folders, passes what follows a page as path info, and carries a POST body.</summary>
  public class Request : SimpleWorkerRequest
  {
    private readonly string page, pathInfo, query;
    private readonly byte[] body;
    private readonly TextWriter output;
    private readonly StringBuilder headers = new StringBuilder();

    public Request(string path, string query, byte[] body, TextWriter output) : base(path, query, output)
    {
      Match page = Regex.Match(path, @"^.*?\.as[mp]x", RegexOptions.IgnoreCase);
      this.page = "/" + (page.Success ? page.Value : path);
      this.pathInfo = path.Substring(this.page.Length - 1);
      this.query = query;
      this.body = body;
      this.output = output;
    }

    public System.Threading.ManualResetEvent Done { get; } = new System.Threading.ManualResetEvent(false);

    public override string GetHttpVerbName() => this.body == null ? "GET" : "POST";

    public override string GetUriPath() => this.page + this.pathInfo;

    public override string GetFilePath() => this.page;

    public override string GetPathInfo() => this.pathInfo;

    public override string GetRawUrl() => this.GetUriPath() + (this.query.Length > 0 ? "?" + this.query : string.Empty);

    public override string GetFilePathTranslated() => Path.Combine(HttpRuntime.AppDomainAppPath, this.page.TrimStart('/'));

    public override string GetKnownRequestHeader(int index)
    {
      if (this.body != null && index == HeaderContentLength)
      {
        return this.body.Length.ToString();
      }

      return this.body != null && index == HeaderContentType ? "application/x-www-form-urlencoded" : base.GetKnownRequestHeader(index);
    }

    public override byte[] GetPreloadedEntityBody() => this.body;

    public override bool IsEntireEntityBodyIsPreloaded() => true;

    public override void SendStatus(int statusCode, string statusDescription) => this.output.WriteLine("HTTP/1.1 {0} {1}", statusCode, statusDescription);

    public override void SendKnownResponseHeader(int index, string value) => this.headers.AppendFormat("{0}: {1}\n", GetKnownResponseHeaderName(index), value);

    public override void SendUnknownResponseHeader(string name, string value) => this.headers.AppendFormat("{0}: {1}\n", name, value);

    public override void SendResponseFromMemory(byte[] data, int length)
    {
      this.FlushHeaders();
      this.output.Write(Encoding.UTF8.GetString(data, 0, length));
    }

    public override void FlushResponse(bool finalFlush) => this.FlushHeaders();

    public override void EndOfRequest() => this.Done.Set();

    private void FlushHeaders()
    {
      if (this.headers.Length > 0)
      {
        this.output.WriteLine(this.headers.ToString());
        this.headers.Clear();
      }
    }
  }
}
