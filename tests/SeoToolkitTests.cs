namespace Tests
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Net.Sockets;
  using System.Security;
  using System.Security.Principal;
  using System.Threading;
  using System.Web;
  using NUnit.Framework;
  using Sitecore;
  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Pipelines.GetQueryState;
  using Sitecore.Pipelines.HttpRequest;
  using Sitecore.SeoToolkit;
  using Sitecore.SeoToolkit.Commands;
  using Sitecore.SeoToolkit.Extensions;
  using Sitecore.SeoToolkit.Localization;
  using Sitecore.SeoToolkit.Pipelines;
  using Sitecore.SeoToolkit.Service;
  using Sitecore.Shell.Framework.Commands;
  using Sitecore.Web.UI.Sheer;

  [TestFixture]
  public class SeoToolkitTests
  {
    private const string Page = "<html><head><title>Green tea</title><style>.tea { color: green }</style></head>"
      + "<body><h1>Green tea</h1><script>var tea = 'script';</script><p>The green tea and the green tea leaves.</p><!-- tea comment --></body></html>";

    /// <summary>Makes the current request, as ASP.NET would, with the user signed in or not.</summary>
    public static HttpContext Request(string url, bool loggedIn = true, string analyzeCookie = null)
    {
      var uri = new Uri("http://localhost" + url);
      var context = new HttpContext(new HttpRequest(string.Empty, uri.GetLeftPart(UriPartial.Path), uri.Query.TrimStart('?')), new HttpResponse(new StringWriter()));
      if (loggedIn)
      {
        context.User = new GenericPrincipal(new GenericIdentity("sitecore\\admin"), new string[0]);
      }

      if (analyzeCookie != null)
      {
        context.Request.Cookies.Add(new HttpCookie("sc_analyze", analyzeCookie));
      }

      return HttpContext.Current = context;
    }

    [TearDown]
    public void ResetContext()
    {
      HttpContext.Current = null;
      Context.Database = null;
    }

    [Test]
    public void KeywordsServiceListsRepeatedVisibleKeyphrasesByLength()
    {
      string json = new KeywordsService(Page).Respond();

      Assert.AreEqual("[[{\"term\": \"green\", \"count\": 4, \"density\": 44.44}, {\"term\": \"tea\", \"count\": 4, \"density\": 44.44}], "
        + "[{\"term\": \"green tea\", \"count\": 4, \"density\": 50}, {\"term\": \"tea green\", \"count\": 3, \"density\": 37.5}], "
        + "[{\"term\": \"green tea green\", \"count\": 3, \"density\": 42.86}, {\"term\": \"tea green tea\", \"count\": 3, \"density\": 42.86}]]", json);
    }

    [Test]
    public void KeywordCollectionEdges()
    {
      var stat = new KeywordStatistics(new[] { "a\"b", "c", "a\"b", "c", "d" }, 3);
      Assert.AreEqual(0, new KeywordCollection(new[] { "one", "two" }, 3).Count, "fewer words than the phrase length");
      Assert.IsNull(stat.ByLength(1).Top(4), "rank past the end");
      Assert.IsNull(stat.ByLength(1).Term("missing"));
      Assert.AreEqual("[{\"term\": \"a\\\"b\", \"count\": 2, \"density\": 40}]", stat.ByLength(1).ToJson(KeywordOccurrence.All, 1));
      Assert.AreEqual("[{\"term\": \"a\\\"b c\", \"count\": 2, \"density\": 50}]", stat.ByLength(2).ToJson(KeywordOccurrence.MoreThanOnce, 50));
      Assert.AreEqual(3, stat.ByLength(2).Count);
      var error = Assert.Throws<Exception>(() => stat.ByLength(4));
      Assert.AreEqual("There is no data for keywords longer than 3 words", error.Message);
    }

    [Test]
    public void PageServiceGivesTheVisibleText()
    {
      Assert.AreEqual("Green tea\nGreen tea\nThe green tea and the green tea leaves.", new PageService(Page).Respond());
    }

    [Test]
    public void StandardKeywordsTokenizerDropsStopWords()
    {
      CollectionAssert.AreEqual(new[] { "green", "tea", "leaves" }, new StandardKeywordsTokenizer().Tokenize("The Green tea, and the leaves"));
      CollectionAssert.AreEqual(new[] { "the", "tea", "and", "the" }, new StandardKeywordsTokenizer(new[] { "green", "Leaves" }).Tokenize("The Green tea, and the leaves"));
    }

    [Test]
    public void LocalizationScriptHoldsEachKeysEnglishText()
    {
      string script = new LocalizationClientHelper().TranslationDictionary.ToString();

      StringAssert.StartsWith("{var localizationDictionary = new Object;\n", script);
      StringAssert.Contains("localizationDictionary[\"BROKEN_LINK\"] = \"Broken link\";\n", script);
      StringAssert.Contains("localizationDictionary[\"URL_KEYWORDS\"] = \"URL keywords\";\n}", script);
    }

    [Test]
    public void ClientDictionaryRefusesARepeatedKeyAndSkipsAnEmptyOne()
    {
      var dictionary = new ClientDictionary();
      dictionary.Add("KEY", "value");
      dictionary.Add("EMPTY", string.Empty);
      Assert.Throws<Exception>(() => dictionary.Add("KEY", "other"));
      Assert.AreEqual("{var localizationDictionary = new Object;\nlocalizationDictionary[\"KEY\"] = \"value\";\n}", dictionary.ToString());
    }

    [Test]
    public void LinksServiceChecksLinksInABackgroundJob()
    {
      using (var server = new PageServer("<html>it's here</html>", 2000))
      {
        string request = "<request><links><link controlID=\"good\">" + server.Url + "page.html</link>"
          + "<link controlID=\"broken\">http://127.0.0.1:" + PageServer.FreePort() + "/</link></links></request>";

        string first = new LinksService(HttpUtility.UrlEncode(request)).Respond();
        StringAssert.DoesNotContain("good", first, "the good link answers after two seconds");
        StringAssert.EndsWith("\"isFinishedCurrentJob\": \"false\"}", first);

        string jobId = first.Split(new[] { "\"jobID\": \"" }, StringSplitOptions.None)[1].Split('"')[0];
        string rest = first;
        for (int poll = 0; poll < 20 && !rest.EndsWith("\"true\"}"); poll++)
        {
          rest = new LinksService("<request><jobID>" + jobId + "</jobID></request>").Respond();
        }

        StringAssert.Contains("{controlID: 'good', broken:false, reason:'22 bytes'}", rest);
        StringAssert.Contains("{controlID: 'broken', broken:true, reason:'", rest);
        StringAssert.EndsWith("\"jobID\": \"" + jobId + "\", \"isFinishedCurrentJob\": \"true\"}", rest);
      }
    }

    [Test]
    public void LinksServiceStartsANewJobForAnUnknownJobId()
    {
      string answer = new LinksService("<request><jobID>-5</jobID><links /></request>").Respond();
      StringAssert.StartsWith("{\"links\": [], \"jobID\": \"", answer);
      StringAssert.DoesNotContain("\"jobID\": \"-5\"", answer);
      StringAssert.EndsWith("\"isFinishedCurrentJob\": \"true\"}", answer);

      var answers = new string[10000];
      System.Threading.Tasks.Parallel.For(0, answers.Length, i => answers[i] = new LinksService("<request><links /></request>").Respond());
      Assert.AreEqual(answers.Length, answers.Distinct().Count(), "requests at the same time each get a job of their own");
    }

    [Test]
    public void PageProxyServiceRefusesAUserWhoIsNotSignedIn()
    {
      Request("/SeoToolkit/Service/proxy.aspx", loggedIn: false);
      var error = Assert.Throws<InvalidOperationException>(() => new PageProxyService(new System.Web.UI.Page(), "http://127.0.0.1:1/"));
      Assert.AreEqual("Must be logged in to use this feature", error.Message);
    }

    [Test]
    public void LinkInfoEscapesQuotesInTheReason()
    {
      Assert.AreEqual("{controlID: 'c1', broken:true, reason:'can-quot-t connect'}", new LinkInfo("c1", true, "can't connect").ToJson());
    }

    [Test]
    public void SetPageModeDemandsTheLicenceForAnalyzeInThePageEditor()
    {
      Request("/page?sc_mode=edit&sc_analyze=1");
      Assert.Throws<SecurityException>(() => new SetPageMode().Process(new HttpRequestArgs()));

      Request("/page?sc_mode=edit", analyzeCookie: "1");
      Assert.Throws<SecurityException>(() => new SetPageMode().Process(new HttpRequestArgs()));
    }

    [TestCase("/page?sc_mode=preview", true, "1")]
    [TestCase("/page?sc_mode=debug", true, "1")]
    [TestCase("/page", true, "1")]
    [TestCase("/page?sc_mode=edit&sc_analyze=0", true, null)]
    [TestCase("/page?sc_mode=preview", false, "1")]
    public void SetPageModeDisablesSeoModeOutsideAnalyze(string url, bool loggedIn, string cookie)
    {
      Request(url, loggedIn, cookie);
      new SetPageMode().Process(new HttpRequestArgs());
      Assert.IsFalse(SeoController.IsSeoModeActive);
      Assert.AreEqual("0", HttpContext.Current.Response.Cookies["sc_analyze"].Value);
    }

    [TestCase("/page", false, "master")]
    [TestCase("/page?sc_mode=edit&sc_analyze=1", true, "web")]
    public void SetPageModeLeavesSeoModeAlone(string url, bool loggedIn, string database)
    {
      Request(url, loggedIn, "1");
      Context.Database = Factory.GetDatabase(database);
      new SetPageMode().Process(new HttpRequestArgs());
      Assert.IsTrue(SeoController.IsSeoModeActive);
    }

    [Test]
    public void SeoModeFollowsTheAnalyzeCookie()
    {
      Request("/page?sc_mode=edit&sc_analyze=1");
      Assert.IsFalse(SeoController.IsSeoModeActive);
      SeoController.Enable();
      Assert.IsTrue(SeoController.IsSeoModeActive);
      Assert.AreEqual("1", HttpContext.Current.Response.Cookies["sc_analyze"].Value);
      SeoController.Disable();
      Assert.IsFalse(SeoController.IsSeoModeActive);
    }

    [Test]
    public void HideRibbonButtonsKeepsOnlyTheSeoCommandsOnThePageEditorRibbon()
    {
      Request("/page", analyzeCookie: "1");
      var editor = new CommandContext { RibbonSourceUri = new ItemUri { Path = "/sitecore/content/Applications/WebEdit/Ribbons/WebEdit" } };
      string[] names = { "seo:webedit", "seo:otherviews", "webedit:preview", "webedit:debug", "webedit:close", "webedit:logout", "item:analyze", "webedit:save" };
      CommandState[] expected = { CommandState.Enabled, CommandState.Disabled, CommandState.Enabled, CommandState.Enabled, CommandState.Enabled, CommandState.Enabled, CommandState.Enabled, CommandState.Hidden };
      CollectionAssert.AreEqual(expected, names.Select(name => QueryState(editor, name)).ToArray());

      Assert.AreEqual(CommandState.Enabled, QueryState(new CommandContext { RibbonSourceUri = new ItemUri { Path = "/sitecore/content/Applications/Content Editor/Ribbons/Default" } }, "webedit:save"));
      Assert.AreEqual(CommandState.Enabled, QueryState(new CommandContext(), "webedit:save"));
      SeoController.Disable();
      Assert.AreEqual(CommandState.Enabled, QueryState(editor, "webedit:save"));
    }

    [Test]
    public void SeoWebEditReloadsThePageEditorWithSeoModeOff()
    {
      Request("/page?sc_analyze=1", analyzeCookie: "1");
      new SeoWebEdit().Execute(new CommandContext());
      CollectionAssert.AreEqual(new[] { "window.location.href = \"/page?sc_analyze=0&sc_mode=edit\"" }, Context.ClientPage.ClientResponse.Commands);
      Assert.IsFalse(SeoController.IsSeoModeActive);

      Request("/page");
      new SeoWebEdit().Execute(new CommandContext());
      CollectionAssert.AreEqual(new[] { "window.location.href = \"/page?sc_mode=edit\"" }, Context.ClientPage.ClientResponse.Commands);
    }

    [Test]
    public void SeoSysWebEditOpensThePageEditorWithSeoModeOff()
    {
      Request("/sitecore/shell", analyzeCookie: "1");
      new SeoSysWebEdit().Execute(new CommandContext());
      CollectionAssert.AreEqual(new[] { "window.open(\"/?sc_mode=edit\", '_blank')" }, Context.ClientPage.ClientResponse.Commands);
      Assert.IsFalse(SeoController.IsSeoModeActive);
    }

    [Test]
    public void SeoOtherViewTurnsIntoAnalyzeInSeoMode()
    {
      var analyze = Factory.GetDatabase("core").CreateItem("/sitecore/content/Applications/WebEdit/Other views/Analyze");
      analyze.Fields["Message"].Value = "item:analyze";
      analyze.Fields["Display name"].Value = "Analyze";
      analyze.Fields["Icon"].Value = "Applications/32x32/find.png";
      var context = new CommandContext();

      Request("/page", analyzeCookie: "1");
      Assert.AreEqual("Analyze", new SeoOtherView().GetHeader(context, "Other views"));
      Assert.AreEqual("/~/icon/Applications/16x16/find.png", new SeoOtherView().GetIcon(context, "other.png"));
      Assert.Throws<SecurityException>(() => new SeoOtherView().Execute(context), "the registered item:analyze command runs, up to its licence check");

      Request("/page", analyzeCookie: "0");
      Assert.AreEqual("Other views", new SeoOtherView().GetHeader(context, "Other views"));
      Assert.AreEqual("other.png", new SeoOtherView().GetIcon(context, "other.png"));
      new SeoOtherView().Execute(context);
      CollectionAssert.AreEqual(new[] { "scShowViews([\"item:analyze\"])" }, Context.ClientPage.ClientResponse.Commands);
    }

    [Test]
    public void AnalyzeUrlAsksForAUrlAndOpensTheProxy()
    {
      Request("/sitecore/shell");
      Assert.Throws<SecurityException>(() => new AnalyzeUrl().Execute(new CommandContext()));

      var args = new ClientPipelineArgs();
      new AnalyzeUrl().ShowDialog(args);
      Assert.IsTrue(args.IsPostBack);
      args.Result = "localhost/page";
      new AnalyzeUrl().ShowDialog(args);
      CollectionAssert.AreEqual(
        new[] { "prompt(\"Input URL of the page to analyze\", \"http://localhost\")", "window.open('/seotoolkit/service/proxy.aspx?url=http%3a%2f%2flocalhost%2fpage', '_blank')" },
        Context.ClientPage.ClientResponse.Commands);
    }

    private static CommandState QueryState(CommandContext context, string name)
    {
      var args = new GetQueryStateArgs { CommandContext = context, CommandName = name, CommandState = CommandState.Enabled };
      new HideRibbonButtons().Process(args);
      return args.CommandState;
    }
  }
}
