namespace Tests
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Xml;
  using evveVan.Engine;
  using NUnit.Framework;
  using Sitecore.Configuration;
  using Sitecore.Modules.evveVan.Core;
  using Sitecore.Modules.evveVan.UI;
  using Sitecore.Web.UI.HtmlControls;
  using Sitecore.Web.UI.Sheer;

  [TestFixture]
  public class HostTests
  {
    private static readonly string Site = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "Website"));

    /// <summary>Runs one request through the host, as its README says, and gives what it prints.</summary>
    public static string Host(string path, string query = "", string body = null)
    {
      string bodyFile = body == null ? null : Path.Combine(EngineTests.TempFolder(), "body");
      if (body != null)
      {
        File.WriteAllText(bodyFile, body);
      }

      var start = new ProcessStartInfo("mono", string.Format("bin/Host.exe \"{0}\" \"{1}\" {2}", path, query, bodyFile)) { WorkingDirectory = Site, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
      using (Process host = Process.Start(start))
      {
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
      }
    }

    [Test]
    public void ApiSearchAnswersWithTheLicenceRefusal()
    {
      string output = Host("sitecore modules/evveVan/Api.asmx/Search", "SearchText=tea&Offset=0&Count=10");
      StringAssert.StartsWith("HTTP/1.1 500", output);
      StringAssert.Contains("System.Security.SecurityException: No licence for the module SiteCore.evveVan is installed.", output);
    }

    [Test]
    public void EvveVanFormSwitchesItsFrame()
    {
      StringAssert.Contains("document.getElementById(\"Main\").src = \"/sitecore/shell/default.aspx?xmlcontrol=evveVanResults&state=active\";\n"
        + "document.getElementById(\"Commandbar_CommandbarTitle\").innerHTML = \"evveVan Search\";\n"
        + "document.getElementById(\"Commandbar_CommandbarDescription\").innerHTML = \"Search the Web site\\u0027s pages.\"",
        Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanForm&event=Search"));
      StringAssert.Contains("document.getElementById(\"Main\").src = \"/sitecore/shell/default.aspx?xmlcontrol=evveVanSummary\";\n"
        + "document.getElementById(\"Commandbar_CommandbarTitle\").innerHTML = \"Index Summary\";",
        Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanForm&event=ShowSummary"));
    }

    [Test]
    public void EvveVanResultsShowsTheSearchBoxAndSearches()
    {
      string page = Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanResults&state=active");
      StringAssert.Contains("<input id=\"SearchBox\" name=\"SearchBox\" value=\"\" />", page);
      StringAssert.Contains("<label>Match whole word</label>", page);
      StringAssert.Contains("<table id=\"ResultsBox\">", page);
      StringAssert.DoesNotContain("TextPanel", page);
      StringAssert.Contains("No licence for the module SiteCore.evveVan", Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanResults&state=active&searchText=tea"));
      StringAssert.Contains("alert(\"The search string is empty.\")", Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanResults&state=active", "event=DoSearch&SearchBox="));
    }

    [Test]
    public void IndexCommandRunsTheIndexerUpToTheLicenceCheck()
    {
      Assert.AreEqual("System.Security.SecurityException: No licence for the module SiteCore.evveVan is installed.\n", Host("--index"));
    }

    [Test]
    public void EvveVanSummaryShowsTheLastUpdate()
    {
      string index = Path.Combine(Site, "index");
      if (Directory.Exists(index))
      {
        Directory.Delete(index, true);
      }

      StringAssert.Contains("The path of the index summary file is not valid: </span> " + Path.Combine(index, "Index_LastUpdateSummary.htm"), Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanSummary"));
      Directory.CreateDirectory(index);
      StringAssert.Contains("The index summary file was not found", Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanSummary"));

      EngineTests.WriteSite(index);
      Assert.IsTrue(EngineTests.Index(index, index, job => job.CreateRelativePaths = true));
      string page = Host("sitecore/shell/default.aspx", "xmlcontrol=evveVanSummary");
      StringAssert.Contains("<table>\n<tr><td>Index</td><td>" + index + "</td></tr>", page);
      StringAssert.Contains("<tr><td>Errors</td><td><a href=\"Index_LastUpdateErrors.htm\" target='blank'>0</a></td></tr>\n</table>", page);
      string errors = File.ReadAllText(Path.Combine(Site, "temp", "Index_LastUpdateErrors.htm"));
      StringAssert.StartsWith("<html><head><title>Index update errors</title></head><body>\n\n</body></html>", errors, "the back link is removed");
    }

    [Test]
    public void SeoPagesAnswer()
    {
      using (var server = new PageServer("<html><head><title>Tea</title></head><body><p>Green tea and green tea.</p></body></html>"))
      {
        string proxy = Host("seotoolkit/service/proxy.aspx", "url=" + HttpUtility.UrlEncode(server.Url + "page.html"));
        StringAssert.Contains("Content-Type: text/html; charset=utf-8", proxy);
        StringAssert.Contains("<html><head><base href='" + server.Url + "page.html' /><title>Tea</title>", proxy);
        StringAssert.EndsWith("localizationDictionary[\"URL_KEYWORDS\"] = \"URL keywords\";\n}</script>", proxy.TrimEnd());
        StringAssert.Contains("<base href='" + server.Url + "page.html?p=$0' />", Host("seotoolkit/service/proxy.aspx", "url=" + HttpUtility.UrlEncode(server.Url + "page.html?p=$0")));

        StringAssert.EndsWith("[{\"term\": \"green tea\", \"count\": 2, \"density\": 66.67}], []]", Host("seotoolkit/service/keywords.aspx", string.Empty, "<html><body><p>Green tea and green tea.</p></body></html>").TrimEnd());
        StringAssert.EndsWith("\nGreen tea and green tea.", Host("seotoolkit/service/page.aspx", string.Empty, "<html><body><p>Green tea and green tea.</p></body></html>").TrimEnd());
        StringAssert.Contains("{controlID: 'c1', broken:false, reason:'", Host("seotoolkit/service/links.aspx", string.Empty, "<request><links><link controlID=\"c1\">" + server.Url + "</link></links></request>"));
      }
    }

    [Test]
    public void LinkCheckIsFollowedUpToItsEnd()
    {
      using (var slow = new PageServer("<html></html>", 3000))
      {
        string links = Path.Combine(EngineTests.TempFolder(), "links.xml"), follow = Path.Combine(EngineTests.TempFolder(), "follow.xml");
        File.WriteAllText(links, "<request><links><link controlID=\"slow\">" + slow.Url + "</link></links></request>");
        var start = new ProcessStartInfo("mono", "bin/Host.exe seotoolkit/service/links.aspx \"\" " + links) { WorkingDirectory = Site, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
        using (Process host = Process.Start(start))
        {
          string line = Response(host);
          StringAssert.StartsWith("{\"links\": [], ", line, "the slow link is not checked yet");
          File.WriteAllText(follow, "<request><jobID>" + Regex.Match(line, "\"jobID\": \"(\\d+)\"").Groups[1].Value + "</jobID></request>");
          while (line.EndsWith("\"isFinishedCurrentJob\": \"false\"}"))
          {
            host.StandardInput.WriteLine("seotoolkit/service/links.aspx\t\t" + follow);
            line = Response(host);
          }

          StringAssert.StartsWith("{\"links\": [{controlID: 'slow', broken:false, reason:'13 bytes'}]", line);
          host.StandardInput.Close();
          host.WaitForExit();
        }
      }
    }

    private static string Response(Process host)
    {
      string line;
      while (!(line = host.StandardOutput.ReadLine()).Contains("jobID"))
      {
      }

      return line;
    }

    [Test]
    public void RibbonMessagesRunTheirCommandsAndRequestsRunTheSeoPipeline()
    {
      string form = "xmlcontrol=evveVanForm&ribbon=/sitecore/content/Applications/WebEdit/Ribbons/WebEdit&event=";
      StringAssert.Contains("window.location.href = \"/sitecore/shell/default.aspx?xmlcontrol=evveVanForm&ribbon=%2fsitecore%2fcontent%2fApplications%2fWebEdit%2fRibbons%2fWebEdit&event=seo%3awebedit&sc_mode=edit\"", Host("sitecore/shell/default.aspx", form + "seo:webedit"));
      StringAssert.Contains("window.open(\"/?sc_mode=edit\", '_blank')", Host("sitecore/shell/default.aspx", form + "system:webedit"));
      StringAssert.Contains("scShowViews([])", Host("sitecore/shell/default.aspx", form + "seo:otherviews"));
      StringAssert.Contains("No licence for the module Sitecore.SeoToolkit is installed.", Host("sitecore/shell/default.aspx", form + "item:analyze"));

      StringAssert.Contains("Set-Cookie: sc_analyze=0; path=/", Host("seotoolkit/service/page.aspx", "sc_mode=preview", "<p>Tea</p>"));
      StringAssert.Contains("No licence for the module Sitecore.SeoToolkit is installed.", Host("seotoolkit/service/page.aspx", "sc_mode=edit&sc_analyze=1", "<p>Tea</p>"));
    }

    /// <summary>A results form loaded from its layout, as the Sheer page loads it.</summary>
    private static evveVanResults ResultsForm(string query = "")
    {
      SeoToolkitTests.Request("/sitecore/shell/default.aspx?xmlcontrol=evveVanResults&state=active" + query);
      var page = new ClientPage();
      HttpContext.Current.Handler = page;
      return (evveVanResults)page.LoadXmlControl("evveVanResults");
    }

    [Test]
    public void LayoutBindsTheControlsOfTheCodeBeside()
    {
      evveVanResults form = ResultsForm();
      foreach (string name in new[] { "SearchBox", "TextPanel", "SearchInputBoxPanel", "SearchResultPanel", "ResultsBox", "checkBoxMatchWord", "ResultCount", "TopPaging", "BottomPaging" })
      {
        Assert.IsNotNull(typeof(evveVanResults).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form), name);
      }

      Assert.AreEqual(4, ((GridPanel)typeof(evveVanResults).GetField("ResultsBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Columns);
    }

    [Test]
    public void SearchButtonShowsTheResults()
    {
      SearchModuleTests.LicensedEngine.IndexFolder = SearchModuleTests.IndexPages();
      SearchModuleTests.WithSetting("evveVanEngine", typeof(SearchModuleTests.LicensedEngine).AssemblyQualifiedName, () =>
      {
        evveVanResults form = ResultsForm("&SearchBox=green");
        Sitecore.Context.ClientPage.IsEvent = true;
        form.DoSearch();
        string response = Sitecore.Context.ClientPage.ClientResponse.ToString();
        StringAssert.Contains("Found 1 document for the query \\u0027green\\u0027", response);
        StringAssert.Contains("\\u003ctd\\u003e1.\\u003c/td\\u003e", response);

        typeof(evveVanResults).GetMethod("DoSearch", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "green <i>tea</i>", 0, 0 });
        StringAssert.Contains("for the query \\u0027green &lt;i&gt;tea&lt;/i&gt;\\u0027", Sitecore.Context.ClientPage.ClientResponse.ToString());
      });
    }

    [Test]
    public void ResultsAreListedTenAPageWithItemLinks()
    {
      string index = Path.Combine(EngineTests.TempFolder(), "index");
      Directory.CreateDirectory(index);
      for (int i = 0; i < 12; i++)
      {
        File.WriteAllText(Path.Combine(index, "page" + i + ".html"), "<html><head><title>Page " + i + "</title><meta name=\"scID\" content=\"{" + i + "}\"><meta name=\"scPath\" content=\"/sitecore/content/Page" + i + "\"></head><body>oolong</body></html>");
      }

      EngineTests.Index(index, index, job => job.CreateRelativePaths = true);
      evveVanEngine engine = SearchModuleTests.Engine();
      engine.Index = index;
      engine.Search("oolong", Constants.Sort.ByName | Constants.Sort.Ascending, string.Empty);

      evveVanResults form = ResultsForm();
      var box = (GridPanel)typeof(evveVanResults).GetField("ResultsBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
      typeof(evveVanResults).GetMethod("CreateSearchResult", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { box, 10, 10, engine.SearchResults.SelectNodes("/sitecore/result/item") });
      var html = new StringWriter();
      box.RenderControl(new System.Web.UI.HtmlTextWriter(html));
      Assert.AreEqual(3, html.ToString().Split(new[] { "<tr" }, StringSplitOptions.None).Length - 1, "the header and the last two of twelve");
      StringAssert.Contains("<td>11.</td><td><a href='page8.html' target='_blank'>Page 8</a></td><td><a href='page8.html' target='_blank'>page8.html</a></td>"
        + "<td><a href=\"/sitecore/shell/default.aspx?xmlcontrol=evveVanResults&amp;state=active&amp;event=item%3aedit(id%3d%7b8%7d)\">/sitecore/content/Page8</a></td>", html.ToString());
    }

    private static string Navigator(int resultLength, int startPageNumber, int curRecordNumber)
    {
      return (string)typeof(evveVanResults).GetMethod("GetNavigator", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ResultsForm(), new object[] { resultLength, startPageNumber, curRecordNumber, "q" });
    }

    [Test]
    public void NavigatorPagesTheResults()
    {
      Assert.AreEqual(string.Empty, Navigator(10, 0, 0), "one page needs no navigator");
      string first = Navigator(25, 0, 0);
      StringAssert.Contains("class=\"scNavigatorActiveItem\" style=\"color:activecaption\"> 1 </a>|<a href=\"q&startPageNumber=0&offset=10\" class=\"scNavigatorItem\"> 2 </a>|<a href=\"q&startPageNumber=0&offset=20\" class=\"scNavigatorItem\"> 3 </a>|<a href=\"q&startPageNumber=0&offset=10\" class=\"scNavigatorPrevious\"> &raquo; </a>", first);
      StringAssert.DoesNotContain("&laquo;", first);
      StringAssert.DoesNotContain("More", first);

      string middle = Navigator(250, 10, 120);
      StringAssert.Contains("<a href=\"q&nv=1&startPageNumber=0&offset=120\" class=\"scNavigatorItem\">&laquo; More</a> ... ", middle);
      StringAssert.Contains("<a href=\"q&startPagenumber=10&offset=110\" class=\"scNavigatorPrevious\"> &laquo; </a>|<a href=\"q&startPageNumber=10&offset=100\" class=\"scNavigatorItem\"> 11 </a>", middle);
      StringAssert.Contains("class=\"scNavigatorActiveItem\" style=\"color:activecaption\"> 13 </a>", middle);
      StringAssert.Contains(" 20 </a>|<a href=\"q&startPageNumber=10&offset=130\" class=\"scNavigatorPrevious\"> &raquo; </a> ... <a href=\"q&nv=1&&startPageNumber=20&offset=120\" class=\"scNavigatorItem\">More &raquo;</a>", middle);
    }

    [Test]
    public void HandleMessageDispatchesTheItem()
    {
      evveVanResults form = ResultsForm();
      var item = Factory.GetDatabase("master").CreateItem("/sitecore/content/Home/Tea");
      SearchModuleTests.EditCommand.Edited = null;
      form.HandleMessage(new Message("item:edit(id={00000000-0000-0000-0000-000000000000})"));
      Assert.IsNull(SearchModuleTests.EditCommand.Edited);
      form.HandleMessage(new Message("item:edit(id=" + item.ID + ")"));
      Assert.AreEqual("Tea", SearchModuleTests.EditCommand.Edited);
    }
  }
}
