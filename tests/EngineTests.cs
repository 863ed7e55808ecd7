namespace Tests
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using evveVan.Engine;
  using NUnit.Framework;

  [TestFixture]
  public class EngineTests
  {
    private string site, index;

    public static string TempFolder()
    {
      string folder = Path.Combine(Path.GetTempPath(), "evveVanTests", Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    /// <summary>Writes the pages of a small site: two HTML pages, a text file and a binary file.</summary>
    public static void WriteSite(string folder)
    {
      File.WriteAllText(Path.Combine(folder, "tea.html"), "<html><head><title>Green Tea</title><meta name=\"scID\" content=\"{11111111-2222-3333-4444-555555555555}x\">"
        + "<meta name=\"scPath\" content=\"/sitecore/content/Home/Tea /en\" data-name=\"path\"></head><body><p>Green tea is a tea made from leaves of the tea plant.</p>"
        + "<script>var hidden = 'banana';</script></body></html>");
      File.WriteAllText(Path.Combine(folder, "coffee.htm"), "<html><head><title>Black Coffee</title></head><body>Coffee beans are roasted. Coffee is not tea.</body></html>");
      File.WriteAllText(Path.Combine(folder, "notes.txt"), "Notes about teapots and kettles.");
      File.WriteAllBytes(Path.Combine(folder, "image.bin"), new byte[] { 1, 0, 2, 0 });
    }

    public static bool Index(string indexPath, string folder, Action<IndexJob> setup = null)
    {
      using (var job = new IndexJob { IndexPath = indexPath, ActionCreate = !Directory.Exists(Path.Combine(indexPath, "evveVan.lucene")), ActionAdd = true, ActionRemoveDeleted = true })
      {
        job.FoldersToIndex.Add(folder);
        setup?.Invoke(job);
        bool done = job.Execute();
        Assert.AreEqual(done, job.Errors.Count == 0);
        return done;
      }
    }

    private SearchJob Search(string request, SearchFlags flags = 0, Action<SearchJob> setup = null, string indexPath = null)
    {
      var job = new SearchJob { Request = request, SearchFlags = flags };
      job.IndexesToSearch.Add(indexPath ?? this.index);
      setup?.Invoke(job);
      job.Execute();
      return job;
    }

    private List<string> Found(SearchJob job)
    {
      var names = new List<string>();
      for (int i = 0; i < job.Results.Count; i++)
      {
        job.Results.GetNthDoc(i);
        names.Add(Path.GetFileName(job.Results.CurrentItem.Filename));
      }

      return names;
    }

    private string List(ListIndexFlags flags, string toMatch = null, int max = 0, string indexPath = null)
    {
      using (var job = new ListIndexJob { IndexPath = indexPath ?? this.index, ListIndexFlags = flags, ToMatch = toMatch, OutputToString = true, OutputStringMaxSize = max })
      {
        Assert.IsTrue(job.Execute());
        return job.OutputString;
      }
    }

    [OneTimeSetUp]
    public void IndexTheSite()
    {
      this.site = TempFolder();
      this.index = Path.Combine(TempFolder(), "index");
      WriteSite(this.site);
      Assert.IsTrue(Index(this.index, this.site));
    }

    [Test]
    public void IndexJobUpdatesChangedAndDeletedFilesAndWritesTheSummary()
    {
      string folder = TempFolder();
      WriteSite(folder);
      Assert.IsTrue(Index(folder, folder, job => job.CreateRelativePaths = true));
      CollectionAssert.AreEquivalent(new[] { "coffee.htm", "notes.txt", "tea.html" }, this.List(ListIndexFlags.dtsListIndexFiles, indexPath: folder).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));

      File.WriteAllText(Path.Combine(folder, "tea.html"), "<html><head><title>Green Tea</title></head><body>Jasmine</body></html>");
      File.SetLastWriteTimeUtc(Path.Combine(folder, "tea.html"), DateTime.UtcNow.AddMinutes(1));
      File.Delete(Path.Combine(folder, "coffee.htm"));
      Assert.IsTrue(Index(folder, folder, job => job.CreateRelativePaths = true));
      CollectionAssert.AreEqual(new[] { "tea.html" }, this.Found(this.Search("jasmine", indexPath: folder)));
      CollectionAssert.IsEmpty(this.Found(this.Search("coffee", indexPath: folder)));

      string summary = File.ReadAllText(Path.Combine(folder, "Index_LastUpdateSummary.htm"));
      StringAssert.Contains("<tr><td>Documents removed</td><td>1</td></tr>", summary);
      StringAssert.Contains("<a href=\"Index_LastUpdateErrors.htm\">0</a>", summary);
      StringAssert.StartsWith("<html><head><title>Index update errors</title></head><body>\n<a href=\"Index_LastUpdateSummary.htm\">", File.ReadAllText(Path.Combine(folder, "Index_LastUpdateErrors.htm")));
    }

    [Test]
    public void IndexJobReportsAMissingFolderAndFollowsTheFilters()
    {
      string indexPath = Path.Combine(TempFolder(), "index");
      using (var job = new IndexJob { IndexPath = indexPath, ActionCreate = true, ActionAdd = true })
      {
        string folder = TempFolder();
        File.WriteAllText(Path.Combine(folder, "a.txt"), "oolong");
        System.Diagnostics.Process.Start("ln", "-s missing.txt " + Path.Combine(folder, "broken.txt")).WaitForExit();
        job.FoldersToIndex.Add(Path.Combine(indexPath, "missing"));
        job.FoldersToIndex.Add(folder);
        Assert.IsFalse(job.Execute());
        Assert.AreEqual(2, job.Errors.Count);
        StringAssert.StartsWith("Folder not found: ", job.Errors.Message(0));
        StringAssert.StartsWith("Unable to read " + Path.Combine(folder, "broken.txt"), job.Errors.Message(1));
        StringAssert.Contains("Unable to read ", File.ReadAllText(Path.Combine(indexPath, "Index_LastUpdateErrors.htm")));
        Assert.AreEqual(Path.Combine(folder, "a.txt") + "\n", this.List(ListIndexFlags.dtsListIndexFiles, indexPath: indexPath));
      }

      string filtered = Path.Combine(TempFolder(), "index");
      Assert.IsTrue(Index(filtered, this.site, job => { job.IncludeFilters.Add("*.htm*"); job.ExcludeFilters.Add("coffee*"); }));
      Assert.AreEqual(Path.Combine(this.site, "tea.html") + "\n", this.List(ListIndexFlags.dtsListIndexFiles, indexPath: filtered));
    }

    private class Pages : DataSource
    {
      private int next;

      public override bool Rewind()
      {
        this.next = 0;
        return true;
      }

      public override bool GetNextDoc()
      {
        if (this.next == 2)
        {
          return false;
        }

        this.DocName = "page" + this.next;
        this.DocDisplayName = "Page " + this.next;
        this.DocText = this.next == 0 ? "first rooibos page" : "second page";
        this.DocFields = "scID\t{" + this.next + "}";
        this.DocModifiedDate = new DateTime(2020, 1, 1 + this.next, 0, 0, 0, DateTimeKind.Utc);
        this.next++;
        return true;
      }
    }

    [Test]
    public void IndexJobIndexesADataSource()
    {
      string indexPath = Path.Combine(TempFolder(), "index");
      Assert.IsTrue(Index(indexPath, TempFolder(), job => job.DataSourceToIndex = new Pages()));
      SearchJob search = this.Search("rooibos", indexPath: indexPath);
      CollectionAssert.AreEqual(new[] { "page0" }, this.Found(search));
      Assert.AreEqual("Page 0", search.Results.CurrentItem.DisplayName);
      Assert.AreEqual("{0}", search.Results.get_DocDetailItem("scID"));
      Assert.AreEqual(new DateTime(2020, 1, 1), search.Results.CurrentItem.ModifiedDate);

      SearchJob pages = this.Search("page", indexPath: indexPath);
      pages.Results.Sort(SortFlags.dtsSortByField | SortFlags.dtsSortAscending, "scID");
      CollectionAssert.AreEqual(new[] { "page0", "page1" }, this.Found(pages));
      pages.Results.Sort(SortFlags.dtsSortByField, "scID");
      CollectionAssert.AreEqual(new[] { "page1", "page0" }, this.Found(pages));
    }

    [Test]
    public void SearchJobFindsDocumentsWithTheirDetails()
    {
      SearchJob job = this.Search("green tea");
      Assert.AreEqual(0, job.Errors.Count);
      Assert.AreEqual(1, job.Results.Count);
      Assert.AreEqual("green tea", job.Results.Request);
      job.Results.GetNthDoc(0);
      SearchResultsItem item = job.Results.CurrentItem;
      Assert.AreEqual(Path.Combine(this.site, "tea.html"), item.Filename);
      Assert.AreEqual("Green Tea", item.Title);
      Assert.AreEqual(6, item.HitCount, "green twice, tea four times, with the title");
      Assert.AreEqual(6, job.HitCount);
      Assert.AreEqual(1, job.FileCount);
      Assert.AreEqual(new FileInfo(Path.Combine(this.site, "tea.html")).Length, item.Size);
      Assert.AreEqual("/sitecore/content/Home/Tea /en", item.UserFields["scPath"]);
      StringAssert.StartsWith("_filename = " + item.Filename + "\n_shortName = Green Tea\n_displayname = Green Tea\n_title = Green Tea\n_size = " + item.Size + "\n_hitcount = 6\n_score = " + item.Score + "\n_synopsis = ", job.Results.DocDetails);
      StringAssert.EndsWith("\nscID = {11111111-2222-3333-4444-555555555555}x\nscPath = /sitecore/content/Home/Tea /en\n", job.Results.DocDetails);
      Assert.AreEqual("Green Tea", job.Results.get_DocDetailItem("_shortName"));
      Assert.AreEqual(string.Empty, job.Results.get_DocDetailItem("missing"));
      job.Results.Dispose();
      Assert.AreEqual(0, job.Results.Count, "the disposed results let their documents go");
    }

    [TestCase("tea coffee", 0, new[] { "coffee.htm" })]
    [TestCase("tea coffee", SearchFlags.dtsSearchTypeAnyWords, new[] { "coffee.htm", "tea.html" })]
    [TestCase("tea and not coffee", 0, new[] { "tea.html" })]
    [TestCase("tea*", 0, new[] { "coffee.htm", "notes.txt", "tea.html" })]
    [TestCase("*ffee", 0, new[] { "coffee.htm" })]
    [TestCase("c?ffee", 0, new[] { "coffee.htm" })]
    [TestCase("cofee", 0, new string[0])]
    [TestCase("cofee", SearchFlags.dtsSearchFuzzy, new[] { "coffee.htm" })]
    [TestCase("banana", 0, new string[0])]
    public void SearchJobMatchesWordsAsTheFlagsSay(string request, SearchFlags flags, string[] expected)
    {
      CollectionAssert.AreEquivalent(expected, this.Found(this.Search(request, flags)));
    }

    [Test]
    public void SearchJobReportsAMissingIndexAndABadRequest()
    {
      var job = new SearchJob { Request = "tea" };
      job.IndexesToSearch.Add(Path.Combine(this.site, "missing"));
      Assert.IsFalse(job.Execute());
      Assert.AreEqual(0, job.Results.Count);
      StringAssert.StartsWith("Unable to open the index ", job.Errors.Message(0));

      SearchJob bad = this.Search("tea AND");
      Assert.AreEqual(0, bad.Results.Count);
      StringAssert.StartsWith("The search request is not valid", bad.Errors.Message(0));
    }

    [Test]
    public void SearchJobStopsAtTheLimits()
    {
      SearchJob stopped = this.Search("tea*", 0, job => job.AutoStopLimit = 2);
      Assert.AreEqual(2, stopped.Results.Count);
      Assert.AreEqual(2, stopped.FileCount);

      SearchJob retrieved = this.Search("tea*", 0, job => job.MaxFilesToRetrieve = 1);
      Assert.AreEqual(1, retrieved.Results.Count);
      Assert.AreEqual(3, retrieved.FileCount);
    }

    [TestCase(SortFlags.dtsSortByName | SortFlags.dtsSortAscending, new[] { "coffee.htm", "notes.txt", "tea.html" })]
    [TestCase(SortFlags.dtsSortByName, new[] { "tea.html", "notes.txt", "coffee.htm" })]
    [TestCase(SortFlags.dtsSortBySize | SortFlags.dtsSortAscending, new[] { "notes.txt", "coffee.htm", "tea.html" })]
    [TestCase(SortFlags.dtsSortByTitle | SortFlags.dtsSortAscending, new[] { "coffee.htm", "tea.html", "notes.txt" })]
    [TestCase(SortFlags.dtsSortByHits, new[] { "tea.html", "notes.txt", "coffee.htm" })]
    public void SearchResultsSort(SortFlags flags, string[] expected)
    {
      SearchJob job = this.Search("tea or teapots or kettles");
      job.Results.Sort(flags, string.Empty);
      CollectionAssert.AreEqual(expected, this.Found(job));
    }

    [Test]
    public void SearchResultsSortByDate()
    {
      File.SetLastWriteTimeUtc(Path.Combine(this.site, "notes.txt"), new DateTime(2001, 1, 1));
      string indexPath = Path.Combine(TempFolder(), "index");
      Index(indexPath, this.site);
      SearchJob job = this.Search("tea*", indexPath: indexPath);
      job.Results.Sort(SortFlags.dtsSortByDate | SortFlags.dtsSortAscending, string.Empty);
      Assert.AreEqual("notes.txt", this.Found(job)[0]);
    }

    private class Handler : IIndexStatusHandler, ISearchStatusHandler
    {
      public readonly List<string> Updates = new List<string>();
      public AbortValue Answer = AbortValue.Continue;
      public Action OnUpdate = () => { };

      public void OnProgressUpdate(IndexProgressInfo info)
      {
        this.Updates.Add(info.UpdateType + " " + info.File.Name);
        this.OnUpdate();
      }

      public void OnProgressUpdate(SearchProgressInfo info)
      {
        this.Updates.Add(info.UpdateType + " " + info.TotalFileCount);
      }

      public AbortValue CheckForAbort()
      {
        return this.Answer;
      }
    }

    [Test]
    public void JobsRunInAThreadAndReportTheirProgress()
    {
      var handler = new Handler();
      var index = new IndexJob { IndexPath = Path.Combine(TempFolder(), "index"), ActionCreate = true, ActionAdd = true, StatusHandler = handler, IncludeFilters = { "*.txt" } };
      index.FoldersToIndex.Add(this.site);
      index.ExecuteInThread();
      Assert.IsTrue(index.IsThreadDoneWait(30000));
      CollectionAssert.AreEqual(new[] { "dtsnIndexFileDone notes.txt".Replace("notes.txt", Path.Combine(this.site, "notes.txt")), "dtsnIndexDone " + Path.Combine(this.site, "notes.txt") }, handler.Updates);

      var search = new SearchJob { Request = "tea*", StatusHandler = handler };
      search.IndexesToSearch.Add(this.index);
      search.ExecuteInThread();
      Assert.IsTrue(search.IsThreadDoneWait(30000));
      Assert.IsTrue(search.IsThreadDone());
      Assert.AreEqual("dtsnSearchFileDone 3", handler.Updates.Last());

      handler.Answer = AbortValue.Cancel;
      Assert.IsTrue(search.Execute());
      Assert.AreEqual(0, search.Results.Count, "the handler stopped the search");

      var list = new ListIndexJob { IndexPath = this.index, ListIndexFlags = ListIndexFlags.dtsListIndexFiles, OutputToString = true };
      list.ExecuteInThread();
      Assert.IsTrue(list.IsThreadDoneWait(30000));
      Assert.AreEqual(3, list.OutputString.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Test]
    public void AbortThreadStopsTheNextFiles()
    {
      var handler = new Handler();
      var job = new IndexJob { IndexPath = Path.Combine(TempFolder(), "index"), ActionCreate = true, ActionAdd = true, StatusHandler = handler };
      job.FoldersToIndex.Add(this.site);
      job.AbortThread();
      handler.OnUpdate = job.AbortThread;
      Assert.IsTrue(job.Execute(), "an abort while no job runs is ignored");
      Assert.AreEqual(1, this.List(ListIndexFlags.dtsListIndexFiles, indexPath: job.IndexPath).Split('\n').Length - 1, "the running job stopped after its first file");
      Assert.IsTrue(Index(job.IndexPath, this.site), "the next run is not stopped");
      Assert.AreEqual(3, this.List(ListIndexFlags.dtsListIndexFiles, indexPath: job.IndexPath).Split('\n').Length - 1);
    }

    [Test]
    public void SearchReportJobGivesTheSelectedItemsTheirHitsInContext()
    {
      SearchJob job = this.Search("tea", SearchFlags.dtsSearchTypeAnyWords);
      job.Results.Sort(SortFlags.dtsSortByName | SortFlags.dtsSortAscending, string.Empty);
      using (SearchReportJob report = job.Results.NewSearchReportJob())
      {
        report.SelectItems(1, 1);
        report.OutputFormat = OutputFormats.dtsoutHTMLWithParas;
        report.BeforeHit = "<b>";
        report.AfterHit = "</b>";
        report.WordsOfContextExact = 1;
        report.MaxContextBlocks = 2;
        report.ContextHeader = "...";
        report.ContextFooter = "...<br>";
        Assert.IsTrue(report.Execute());
      }

      job.Results.GetNthDoc(1);
      Assert.AreEqual("...Green <b>Tea</b> Green <b>tea</b> is a <b>tea</b> made...<br>...leaves of the <b>tea</b> plant...<br>", job.Results.CurrentItem.Synopsis);
      job.Results.GetNthDoc(0);
      Assert.IsNull(job.Results.CurrentItem.Synopsis);
    }

    [Test]
    public void ListIndexJobListsWordsWithCounts()
    {
      Assert.AreEqual("tea 5\nteapots 1\n", this.List(ListIndexFlags.dtsListIndexWords | ListIndexFlags.dtsListIndexIncludeCount, "tea*"));
      Assert.AreEqual("tea\ntea", this.List(ListIndexFlags.dtsListIndexWords, "tea*", 7));
      string file = Path.Combine(TempFolder(), "words.txt");
      using (var job = new ListIndexJob { IndexPath = this.index, ListIndexFlags = ListIndexFlags.dtsListIndexWords, ToMatch = "k*", OutputFile = file })
      {
        Assert.IsTrue(job.Execute());
      }

      Assert.AreEqual("kettles\n", File.ReadAllText(file));
    }

    [Test]
    public void WordListBuilderListsTheFields()
    {
      using (var builder = new WordListBuilder())
      {
        Assert.Throws<NullReferenceException>(() => builder.ListFields());
        Assert.IsFalse(builder.OpenIndex(Path.Combine(this.site, "missing")));
        Assert.IsTrue(builder.OpenIndex(this.index));
        Assert.AreEqual(2, builder.ListFields());
        Assert.IsTrue(builder.Sort(SortFlags.dtsSortByName | SortFlags.dtsSortAscending));
        Assert.AreEqual("scID", builder.GetNthWord(1));
        Assert.AreEqual(1, builder.GetNthWordCount(1));
        Assert.AreEqual(1, builder.GetNthWordDocCount(1));
        Assert.AreEqual("scID", builder.GetNthWordField(1));
        builder.Sort(SortFlags.dtsSortByName);
        Assert.AreEqual("scPath", builder.GetNthWord(1));

        SearchJob coffee = this.Search("coffee", 0, job => job.WantResultsAsFilter = true);
        builder.SetFilter(coffee.ResultsAsFilter);
        Assert.AreEqual(0, builder.ListFields(), "the coffee page has no fields");
      }
    }

    [Test]
    public void SearchFiltersCombine()
    {
      SearchFilter tea = this.Search("tea", 0, job => job.WantResultsAsFilter = true).ResultsAsFilter;
      SearchFilter coffee = this.Search("coffee", 0, job => job.WantResultsAsFilter = true).ResultsAsFilter;
      SearchFilter green = this.Search("green", 0, job => job.WantResultsAsFilter = true).ResultsAsFilter;
      Assert.AreEqual(1, tea.IndexCount);
      Assert.AreEqual(2, tea.GetItems(0).Length);
      Assert.IsFalse(tea.Equals(coffee));

      tea.AndNot(coffee);
      Assert.IsTrue(tea.Equals(green), "tea and not coffee is the green tea page");
      tea.Or(coffee);
      Assert.AreEqual(2, tea.GetItems(0).Length);
      tea.And(green);
      Assert.IsTrue(tea.Equals(green));

      tea.SelectNone(0);
      Assert.AreEqual(0, tea.GetItems(0).Length);
      tea.SelectAll(0);
      Assert.AreEqual(3, tea.GetItems(0).Length);
      tea.SelectItems(0, 0, 1, false);
      CollectionAssert.AreEqual(new[] { 2 }, tea.GetItems(0));
    }

    [Test]
    public void IndexCacheKeepsTheSearchedIndexesOpen()
    {
      string other = Path.Combine(TempFolder(), "index");
      Index(other, this.site);
      using (var cache = new IndexCache(1))
      {
        foreach (string indexPath in new[] { this.index, other, other })
        {
          Assert.AreEqual(2, SearchCached(cache, indexPath, "tea"));
        }

        Assert.AreEqual(1, cache.OpenIndexCount);
        Assert.AreEqual(0, cache.InUseCount);
        Assert.AreEqual(1, cache.MaxCount);
        System.Threading.Tasks.Parallel.For(0, 400, i => Assert.AreEqual(2, SearchCached(cache, i % 2 == 0 ? this.index : other, "tea"), "an evicted index stays open for its searches"));
      }
    }

    private static int SearchCached(IndexCache cache, string indexPath, string request)
    {
      var job = new SearchJob { Request = request };
      job.IndexesToSearch.Add(indexPath);
      job.SetIndexCache(cache);
      Assert.IsTrue(job.Execute());
      return job.Results.Count;
    }

    [Test]
    public void IndexCacheReopensChangedIndexesAndClosesUnusedOnes()
    {
      string folder = TempFolder(), indexPath = Path.Combine(TempFolder(), "index");
      File.WriteAllText(Path.Combine(folder, "a.txt"), "oolong");
      Index(indexPath, folder);
      using (var cache = new IndexCache(2) { AutoReopenTime = 1 })
      {
        Assert.AreEqual(1, SearchCached(cache, indexPath, "oolong"));
        File.WriteAllText(Path.Combine(folder, "b.txt"), "sencha");
        Index(indexPath, folder);
        System.Threading.Thread.Sleep(1100);
        Assert.AreEqual(1, SearchCached(cache, indexPath, "sencha"));
        cache.AutoCloseTime = 1;
        System.Threading.Thread.Sleep(1100);
        Assert.AreEqual(0, cache.OpenIndexCount);
      }
    }

    [Test]
    public void ServerGivesTheEngineVersion()
    {
      var server = new Server();
      Assert.AreEqual("2.0.4800", server.MajorVersion + "." + server.MinorVersion + "." + server.Build);
    }
  }
}
