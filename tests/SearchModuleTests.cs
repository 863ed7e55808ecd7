namespace Tests
{
  using System;
  using System.Collections;
  using System.Configuration;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Reflection;
  using System.Runtime.Serialization;
  using System.Security;
  using System.Threading;
  using System.Xml;
  using System.Xml.XPath;
  using evveVan.Engine;
  using NUnit.Framework;
  using Sitecore;
  using Sitecore.Configuration;
  using Sitecore.Modules.evveVan.Api;
  using Sitecore.Modules.evveVan.Core;
  using Sitecore.Shell.Framework.Commands;

  [TestFixture]
  public class SearchModuleTests
  {
    private string folder;

    /// <summary>The search engine as its constructor would set it up, from behind the licence check.</summary>
    public static evveVanEngine Engine()
    {
      var engine = (evveVanEngine)FormatterServices.GetUninitializedObject(typeof(evveVanEngine));
      Set(engine, "searchPages", new Hashtable());
      Set(engine, "m_job", new SearchJob { SearchFlags = SearchFlags.dtsSearchReturnScores });
      Set(engine, "m_server", new Server());
      engine.Index = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder);
      engine.MaxHits = 1000;
      return engine;
    }

    /// <summary>The indexer as its constructor would set it up, from behind the licence check.</summary>
    public static evveVanIndexer Indexer()
    {
      var indexer = (evveVanIndexer)FormatterServices.GetUninitializedObject(typeof(evveVanIndexer));
      var job = new IndexJob { IndexPath = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder), ActionAdd = true, ActionCompress = true, ActionRemoveDeleted = true, CreateRelativePaths = true };
      job.FoldersToIndex.Add(job.IndexPath);
      Set(indexer, "m_indexer", job);
      return indexer;
    }

    private static void Set(object target, string field, object value)
    {
      for (Type type = target.GetType(); type != null; type = type.BaseType)
      {
        FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        if (info != null)
        {
          info.SetValue(target, value);
          return;
        }
      }
    }

    /// <summary>Places the site's pages in the index folder and indexes them.</summary>
    public static string IndexPages()
    {
      string folder = MainUtil.MapPath(evveVanSettings.evveVanIndexFolder);
      if (Directory.Exists(folder))
      {
        Directory.Delete(folder, true);
      }

      Directory.CreateDirectory(folder);
      EngineTests.WriteSite(folder);
      File.WriteAllText(Path.Combine(folder, "tea-copy.html"), File.ReadAllText(Path.Combine(folder, "tea.html")).Replace("plant", "bush"));
      Indexer().Execute();
      return folder;
    }

    public static void WithSetting(string name, string value, Action action)
    {
      var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
      System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
      string old = config.AppSettings.Settings[name].Value;
      config.AppSettings.Settings[name].Value = value;
      config.Save();
      try
      {
        action();
      }
      finally
      {
        config.AppSettings.Settings[name].Value = old;
        config.Save();
      }
    }

    [OneTimeSetUp]
    public void IndexTheSite()
    {
      this.folder = IndexPages();
    }

    [SetUp]
    public void AllowNoDuplicates()
    {
      Factory.GetDatabase("master").CreateItem("/sitecore/system/modules/evveVan").Fields["AllowDublicates"].Value = "0";
    }

    [Test]
    public void FactoryCreatesTheConfiguredClassesUpToTheLicenceCheck()
    {
      Assert.IsInstanceOf<SecurityException>(Assert.Throws<TargetInvocationException>(() => evveVanFactory.CreateSearchEngine()).InnerException);
      Assert.IsInstanceOf<SecurityException>(Assert.Throws<TargetInvocationException>(() => evveVanFactory.CreateIndexer()).InnerException);
      WithSetting("evveVanEngine", string.Empty, () => Assert.IsNull(evveVanFactory.CreateSearchEngine()));
    }

    [Test]
    public void ApiSearchReachesTheLicenceCheck()
    {
      Assert.IsInstanceOf<SecurityException>(Assert.Throws<TargetInvocationException>(() => new Api().Search("tea", 0, 10)).InnerException);
      WithSetting("evveVanEngine", string.Empty, () => Assert.IsNull(new Api().Search("tea", 0, 10)));
    }

    [Test]
    public void IndexerIndexesThePagesOfTheIndexFolder()
    {
      string page = Path.Combine(this.folder, "green.html");
      File.WriteAllText(page, "<html><head><title>Matcha</title></head><body>Matcha powder</body></html>");
      Indexer().Execute();
      StringAssert.Contains("<tr><td>Documents indexed</td><td>1</td></tr>", File.ReadAllText(Path.Combine(this.folder, "Index_LastUpdateSummary.htm")));
      Assert.AreEqual("1", Engine().Search("matcha").SelectSingleNode("/sitecore/result/@totalhits").Value);

      File.Delete(page);
      Indexer().Execute();
      StringAssert.Contains("<tr><td>Documents removed</td><td>1</td></tr>", File.ReadAllText(Path.Combine(this.folder, "Index_LastUpdateSummary.htm")));
      Assert.AreEqual("0", Engine().Search("matcha").SelectSingleNode("/sitecore/result/@totalhits").Value);
    }

    [Test]
    public void SearchGivesTheResultPacket()
    {
      evveVanEngine engine = Engine();
      engine.Search("roasted");
      XmlDocument results = engine.SearchResults;
      Assert.AreEqual("1", results.SelectSingleNode("/sitecore/result/@totalhits").Value);
      XmlNode criteria = results.SelectSingleNode("/sitecore/result/criteria");
      Assert.AreEqual("roasted", criteria.InnerText);
      Assert.AreEqual("0", criteria.Attributes["offset"].Value);
      Assert.AreEqual("0", criteria.Attributes["count"].Value);
      XmlNode item = results.SelectSingleNode("/sitecore/result/item");
      Assert.AreEqual("1", item.Attributes["hitcount"].Value);
      Assert.AreEqual(new FileInfo(Path.Combine(this.folder, "coffee.htm")).Length.ToString(), item.Attributes["size"].Value);
      Assert.IsNotEmpty(item.Attributes["score"].Value);
      Assert.AreEqual("Black Coffee", item.SelectSingleNode("title").InnerText);
      Assert.AreEqual("coffee.htm", item.SelectSingleNode("url").InnerText);
      Assert.AreEqual("Black Coffee", item.SelectSingleNode("displayname").InnerText);
      Assert.AreEqual("...Black Coffee Coffee beans are <b>roasted</b>. Coffee is not tea...<br>", item.SelectSingleNode("synopsis").InnerText);
      Assert.AreEqual("evveVan 2.0.4800", engine.SearchEngine);
    }

    [Test]
    public void SearchCutsTheSitecoreFieldsAndLeavesOutDuplicates()
    {
      evveVanEngine engine = Engine();
      engine.Search("leaves");
      XmlNodeList items = engine.SearchResults.SelectNodes("/sitecore/result/item");
      Assert.AreEqual(1, items.Count, "tea.html and tea-copy.html share their scID");
      Assert.AreEqual("{11111111-2222-3333-4444-555555555555}", items[0].SelectSingleNode("scID").InnerText);
      Assert.AreEqual("/sitecore/content/Home/Tea", items[0].SelectSingleNode("scPath").InnerText);

      Factory.GetDatabase("master").Items["/sitecore/system/modules/evveVan"].Fields["AllowDublicates"].Value = "1";
      engine.Search("leaves");
      Assert.AreEqual(2, engine.SearchResults.SelectNodes("/sitecore/result/item").Count);
    }

    [Test]
    public void SearchOverloadsPageSortAndWiden()
    {
      evveVanEngine engine = Engine();
      engine.Search("tea", Constants.Options.AnyWords, 1, 1, Constants.Sort.ByName | Constants.Sort.Ascending, string.Empty);
      CollectionAssert.AreEqual(new[] { "tea-copy.html" }, Urls(engine));

      engine.Search("tea", Constants.Sort.ByName | Constants.Sort.Ascending, string.Empty);
      CollectionAssert.AreEqual(new[] { "coffee.htm", "tea-copy.html" }, Urls(engine));
      engine.Search("tea", Constants.Options.AllWords, Constants.Sort.BySize | Constants.Sort.Ascending, string.Empty);
      CollectionAssert.AreEqual(new[] { "coffee.htm", "tea-copy.html" }, Urls(engine));
      engine.Search("tea", Constants.Options.WildCards);
      CollectionAssert.AreEquivalent(new[] { "coffee.htm", "tea.html", "notes.txt" }, Urls(engine), "*tea* also finds teapots");
      engine.Search("cofee", Constants.Options.Fuzzy);
      CollectionAssert.AreEqual(new[] { "coffee.htm" }, Urls(engine));
      engine.Search("tea", 0, 1, 5, Constants.Sort.Descending, string.Empty);
      Assert.AreEqual(2, engine.SearchResults.SelectNodes("/sitecore/result/item").Count, "offset 1 of three documents");
      engine.Search("tea", 0, 1, -1, Constants.Sort.Descending, string.Empty);
      Assert.AreEqual(2, engine.SearchResults.SelectNodes("/sitecore/result/item").Count, "a count of -1 gives all from the offset");
      Assert.AreEqual((SearchFlags)0, ((SearchJob)engine.Implementation()).SearchFlags & SearchFlags.dtsSearchPositionalScoring, "not ranked");
      engine.Search("tea", Constants.Options.Ranked);
      Assert.AreEqual(SearchFlags.dtsSearchPositionalScoring, ((SearchJob)engine.Implementation()).SearchFlags & SearchFlags.dtsSearchPositionalScoring);
      engine.Stemming = true;
      engine.Search("tea");
      Assert.IsTrue(engine.Stemming, "a search keeps the stemming that was set");
    }

    private static string[] Urls(evveVanEngine engine)
    {
      return engine.SearchResults.SelectNodes("/sitecore/result/item/url").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
    }

    [Test]
    public void EngineAnswersWhatItSupports()
    {
      evveVanEngine engine = Engine();
      Assert.IsTrue(engine.Supports("AllWords"));
      Assert.IsTrue(engine.Supports("wildcards"));
      Assert.IsFalse(engine.Supports("phonic"));
      Assert.IsTrue(engine.IsSearchTextValid("green tea"));
      Assert.IsFalse(engine.IsSearchTextValid("green*"));
    }

    /// <summary>The search engine from behind the licence check, as the factory creates a configured ISearch.</summary>
    public class LicensedEngine : ISearch
    {
      public static string IndexFolder;
      private readonly evveVanEngine engine = Engine();

      public LicensedEngine()
      {
        this.engine.Index = IndexFolder;
      }

      public XmlDocument SearchResults => this.engine.SearchResults;

      public string SearchEngine => this.engine.SearchEngine;

      public XPathNavigator Search() => this.engine.Search();

      public XPathNavigator Search(string text) => this.engine.Search(text);

      public XPathNavigator Search(string text, Constants.Options options) => this.engine.Search(text, options);

      public XPathNavigator Search(string text, Constants.Sort sort, string field) => this.engine.Search(text, sort, field);

      public XPathNavigator Search(string text, Constants.Options options, Constants.Sort sort, string field) => this.engine.Search(text, options, sort, field);

      public XPathNavigator Search(string text, Constants.Options options, int offset, int count, Constants.Sort sort, string field) => this.engine.Search(text, options, offset, count, sort, field);

      public string[] GetSynopses(string pageUrl, string text, string cssClass, int length) => this.engine.GetSynopses(pageUrl, text, cssClass, length);

      public object Implementation() => this.engine.Implementation();

      public bool Supports(string feature) => this.engine.Supports(feature);

      public bool IsSearchTextValid(string text) => this.engine.IsSearchTextValid(text);
    }

    public class EditCommand : Command
    {
      public static string Edited;

      public override void Execute(CommandContext context)
      {
        Edited = context.Items[0].Name;
      }
    }

    [Test]
    public void XsltHelpersSearchGetItemsAndSynopses()
    {
      evveVanEngine engine = Engine();
      SeoToolkitTests.Request("/search?search=tea&matchWholeWord=1");
      Assert.AreEqual(2, engine.Search().Select("/sitecore/result/item").Count);
      SeoToolkitTests.Request("/search?search=tea");
      Assert.AreEqual(3, engine.Search().Select("/sitecore/result/item").Count, "without matchWholeWord the words are widened");

      var home = Factory.GetDatabase("web").CreateItem("/sitecore/content/Home");
      home.Fields["Title"].Value = "Welcome";
      XPathNodeIterator item = engine.GetItem("/sitecore/content/Home");
      Assert.IsTrue(item.MoveNext());
      Assert.AreEqual("Welcome", item.Current.SelectSingleNode("item/field[@key='Title']/content").Value);
      Assert.AreEqual(0, engine.GetItem(string.Empty).Count);

      using (var server = new PageServer("<html><body><script>var tea;</script>Oolong is a traditional tea. It is partially oxidized.</body></html>"))
      {
        XPathNodeIterator synopses = engine.GetSynopsesNavigator(server.Url + "oolong.html", "tea", "hit", 30);
        Assert.IsTrue(synopses.MoveNext());
        Assert.AreEqual("a traditional <span class='hit'>tea</span>. It is part", synopses.Current.Value.Trim());
        Assert.AreEqual(0, engine.GetSynopsesNavigator(server.Url, string.Empty, "hit", 30).Count);
      }
    }
  }
}
