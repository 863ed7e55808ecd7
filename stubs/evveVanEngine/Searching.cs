// Stand-in for the native evveVan engine: searching Lucene indexes, the report of hits in context,
// listing an index and building word lists.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using evveVan.Engine;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Util;

internal static unsafe partial class Engine
{
	/// <summary>The request as a query: all words (the default) or any words, and/or/not, * and ? wildcards, fuzzy words.</summary>
	internal static Query Parse(string request, SearchFlags flags)
	{
		var parser = new QueryParser(LuceneVersion.LUCENE_48, "_text", Analyzer)
		{
			DefaultOperator = (flags & SearchFlags.dtsSearchTypeAnyWords) != 0 ? Operator.OR : Operator.AND,
			AllowLeadingWildcard = true,
			MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE
		};
		Query query = parser.Parse(Regex.Replace(request ?? "", @"\b(and|or|not)\b", m => m.Value.ToUpperInvariant(), RegexOptions.IgnoreCase));
		return (flags & SearchFlags.dtsSearchFuzzy) != 0 ? Fuzz(query) : query;
	}

	private static Query Fuzz(Query query)
	{
		var term = query as TermQuery;
		var boolean = query as BooleanQuery;
		if (term != null)
			return new FuzzyQuery(term.Term);
		if (boolean == null)
			return query;
		var fuzzy = new BooleanQuery();
		foreach (BooleanClause clause in boolean.Clauses)
			fuzzy.Add(Fuzz(clause.Query), clause.Occur);
		return fuzzy;
	}

	internal static int Search(SearchJob job, EngineControl control, dtsErrorInfo* errorInfo, EngineResults results, EngineFilter asFilter, EngineCache cache)
	{
		Query query;
		try
		{
			query = Parse(job.Request, job.SearchFlags);
		}
		catch (ParseException e)
		{
			Module1.HandleError(errorInfo, 3, "The search request is not valid: " + e.Message, job.Request);
			return 0;
		}
		var found = new List<EngineDoc>();
		var info = new SearchProgressInfo { FilesToSearch = (uint)job.IndexesToSearch.Count };
		Func<AbortValue> check = job.StatusHandler == null ? null : (Func<AbortValue>)job.StatusHandler.CheckForAbort;
		bool stop = false;
		for (int which = 0; which < job.IndexesToSearch.Count && !stop && !Aborted(control, check); which++)
		{
			string indexPath = job.IndexesToSearch[which];
			DirectoryReader reader = cache != null ? Cached(cache, indexPath) : OpenReader(indexPath);
			if (reader == null)
			{
				Module1.HandleError(errorInfo, 4, "Unable to open the index " + indexPath, indexPath);
				continue;
			}
			try
			{
				var searcher = new IndexSearcher(reader);
				var terms = new HashSet<Term>();
				searcher.Rewrite(query).ExtractTerms(terms);
				var words = new HashSet<string>(terms.Select(t => t.Text()));
				results.Terms.UnionWith(words);
				HashSet<int> selection = asFilter == null ? null : asFilter.Add(indexPath);
				foreach (ScoreDoc hit in searcher.Search(query, Math.Max(1, reader.MaxDoc)).ScoreDocs)
				{
					var doc = new EngineDoc { WhichIndex = which, IndexPath = indexPath, DocId = hit.Doc, Score = (int)Math.Round(hit.Score * 100), Fields = searcher.Doc(hit.Doc) };
					doc.Text = doc["_text"];
					var tokens = Tokens(doc.Text);
					doc.Hits = Enumerable.Range(0, tokens.Count).Where(t => words.Contains(tokens[t].Item1)).ToArray();
					doc.HitCount = doc.Hits.Length;
					found.Add(doc);
					if (selection != null)
						selection.Add(hit.Doc);
					if (stop = job.AutoStopLimit > 0 && found.Count >= job.AutoStopLimit)
						break;
				}
			}
			finally
			{
				if (cache == null)
					reader.Dispose();
				else
					lock (cache)
					{
						reader.DecRef();
						cache.InUse--;
					}
			}
			info.UpdateType = MessageCode.dtsnSearchFileDone;
			info.IndexPath = indexPath;
			info.FilesSearched++;
			info.TotalFileCount = (uint)found.Count;
			info.TotalHitCount = (uint)found.Sum(d => d.HitCount);
			if (job.StatusHandler != null)
				job.StatusHandler.OnProgressUpdate(info);
		}
		int maxScore = found.Count == 0 ? 1 : Math.Max(1, found.Max(d => d.Score));
		foreach (EngineDoc doc in found)
			doc.ScorePercent = doc.Score * 100 / maxScore;
		var retrieved = found.OrderByDescending(d => d.Score);
		results.Docs.AddRange(job.MaxFilesToRetrieve > 0 ? retrieved.Take(job.MaxFilesToRetrieve) : retrieved);
		return found.Count;
	}

	/// <summary>An index of the cache, reopened where it changed since it was checked longer ago than the reopen time; the caller's
	/// reference to it is released after the search, and an index that the full cache evicts closes when its last search ends.</summary>
	private static DirectoryReader Cached(EngineCache cache, string indexPath)
	{
		lock (cache)
		{
			CloseUnused(cache);
			DateTime now = DateTime.UtcNow;
			CachedIndex entry = cache.Open.Find(e => e.IndexPath == indexPath);
			if (entry == null)
			{
				DirectoryReader reader = OpenReader(indexPath);
				if (reader == null)
					return null;
				if (cache.MaxCount > 0 && cache.Open.Count >= cache.MaxCount)
				{
					cache.Open[0].Reader.DecRef();
					cache.Open.RemoveAt(0);
				}
				cache.Open.Add(entry = new CachedIndex { IndexPath = indexPath, Reader = reader, Checked = now });
			}
			else if (cache.ReopenTime > TimeSpan.Zero && now - entry.Checked >= cache.ReopenTime)
			{
				DirectoryReader changed = DirectoryReader.OpenIfChanged(entry.Reader);
				if (changed != null)
				{
					entry.Reader.DecRef();
					entry.Reader = changed;
				}
				entry.Checked = now;
			}
			entry.Used = now;
			entry.Reader.IncRef();
			cache.InUse++;
			return entry.Reader;
		}
	}

	/// <summary>Closes the indexes that no search has used for longer than the close time.</summary>
	internal static void CloseUnused(EngineCache cache)
	{
		DateTime now = DateTime.UtcNow;
		foreach (CachedIndex entry in cache.Open.Where(e => cache.CloseTime > TimeSpan.Zero && e.Reader.RefCount == 1 && now - e.Used >= cache.CloseTime).ToList())
		{
			entry.Reader.DecRef();
			cache.Open.Remove(entry);
		}
	}

	/// <summary>Orders the documents by name, date, hits, size, title or a field's value (hits where no key is given), descending unless ascending is asked.</summary>
	internal static void Sort(EngineResults results, SortFlags flags, string fieldName)
	{
		Func<EngineDoc, IComparable> key;
		if ((flags & SortFlags.dtsSortByName) != 0) key = d => d["_filename"];
		else if ((flags & SortFlags.dtsSortByDate) != 0) key = d => long.Parse(d["_modified"], CultureInfo.InvariantCulture);
		else if ((flags & SortFlags.dtsSortBySize) != 0) key = d => long.Parse(d["_size"], CultureInfo.InvariantCulture);
		else if ((flags & SortFlags.dtsSortByTitle) != 0) key = d => d["_title"];
		else if ((flags & SortFlags.dtsSortByField) != 0) key = d => d[fieldName];
		else key = d => d.HitCount;
		List<EngineDoc> sorted = ((flags & SortFlags.dtsSortAscending) != 0 ? results.Docs.OrderBy(key, Order) : results.Docs.OrderByDescending(key, Order)).ToList();
		results.Docs.Clear();
		results.Docs.AddRange(sorted);
	}

	/// <summary>A document's details, one a line as "name = value": the built-in ones first, then its fields.</summary>
	internal static string Details(EngineDoc doc)
	{
		var details = new StringBuilder();
		foreach (string[] detail in new[] {
			new[] { "_filename", doc["_filename"] }, new[] { "_shortName", doc["_title"] }, new[] { "_displayname", doc["_displayname"] },
			new[] { "_title", doc["_title"] }, new[] { "_size", doc["_size"] }, new[] { "_hitcount", doc.HitCount.ToString(CultureInfo.InvariantCulture) },
			new[] { "_score", doc.Score.ToString(CultureInfo.InvariantCulture) }, new[] { "_synopsis", doc["_filename"] } })
			details.Append(detail[0]).Append(" = ").Append(detail[1]).Append('\n');
		foreach (IIndexableField field in doc.Fields.Fields.Where(f => !f.Name.StartsWith("_")))
			details.Append(field.Name).Append(" = ").Append(field.GetStringValue()).Append('\n');
		return details.ToString();
	}

	internal static SearchResultsItem Item(EngineDoc doc)
	{
		var fields = new System.Collections.Specialized.StringDictionary();
		foreach (IIndexableField field in doc.Fields.Fields.Where(f => !f.Name.StartsWith("_")))
			fields[field.Name] = field.GetStringValue();
		return new SearchResultsItem
		{
			Filename = doc["_filename"], Title = doc["_title"], ShortName = doc["_title"], DisplayName = doc["_displayname"],
			Location = doc["_path"].Length > 0 ? Path.GetDirectoryName(doc["_path"]) : "", Size = int.Parse(doc["_size"], CultureInfo.InvariantCulture),
			HitCount = doc.HitCount, Hits = doc.Hits, Score = doc.Score, ScorePercent = doc.ScorePercent, DocId = doc.DocId,
			WhichIndex = doc.WhichIndex, IndexRetrievedFrom = doc.IndexPath, Synopsis = doc.Synopsis, UserFields = fields,
			ModifiedDate = new DateTime(long.Parse(doc["_modified"], CultureInfo.InvariantCulture), DateTimeKind.Utc),
			CreatedDate = new DateTime(long.Parse(doc["_created"], CultureInfo.InvariantCulture), DateTimeKind.Utc)
		};
	}

	/// <summary>Each selected document's hits in context, kept as its synopsis.</summary>
	internal static void Report(EngineReport report, SearchReportJob job)
	{
		int words = job.WordsOfContextExact > 0 ? job.WordsOfContextExact : job.WordsOfContext;
		Func<string, string> encode = text => job.OutputFormat == OutputFormats.dtsoutHTMLWithParas ? WebUtility.HtmlEncode(text) : text;
		foreach (int selected in report.Selected.Where(i => i < report.Results.Docs.Count))
		{
			EngineDoc doc = report.Results.Docs[selected];
			var tokens = Tokens(doc.Text);
			var blocks = new List<int[]>();
			foreach (int hit in Enumerable.Range(0, tokens.Count).Where(t => report.Results.Terms.Contains(tokens[t].Item1)))
			{
				int first = Math.Max(0, hit - words), last = Math.Min(tokens.Count - 1, hit + words);
				if (blocks.Count > 0 && first <= blocks[blocks.Count - 1][1] + 1)
					blocks[blocks.Count - 1][1] = last;
				else if (job.MaxContextBlocks > 0 && blocks.Count == job.MaxContextBlocks)
					break;
				else
					blocks.Add(new[] { first, last });
			}
			var synopsis = new StringBuilder();
			foreach (int[] block in blocks)
			{
				synopsis.Append(synopsis.Length > 0 ? job.ContextSeparator : "").Append(job.ContextHeader);
				int position = tokens[block[0]].Item2;
				for (int t = block[0]; t <= block[1]; t++)
				{
					if (!report.Results.Terms.Contains(tokens[t].Item1))
						continue;
					synopsis.Append(encode(doc.Text.Substring(position, tokens[t].Item2 - position))).Append(job.BeforeHit)
						.Append(encode(doc.Text.Substring(tokens[t].Item2, tokens[t].Item3 - tokens[t].Item2))).Append(job.AfterHit);
					position = tokens[t].Item3;
				}
				synopsis.Append(encode(doc.Text.Substring(position, tokens[block[1]].Item3 - position))).Append(job.ContextFooter);
			}
			doc.Synopsis = synopsis.ToString();
		}
	}

	/// <summary>The words of the live documents (of the filter only where one is given): word, count, document count.</summary>
	internal static List<string[]> Words(IndexReader reader, HashSet<int> filter)
	{
		var words = new SortedDictionary<string, int[]>(StringComparer.Ordinal);
		foreach (var doc in LiveDocs(reader, filter))
		{
			foreach (var word in Tokens(doc.Value.Get("_text")).GroupBy(t => t.Item1))
			{
				int[] counts;
				if (!words.TryGetValue(word.Key, out counts))
					words[word.Key] = counts = new int[2];
				counts[0] += word.Count();
				counts[1]++;
			}
		}
		return words.Select(w => new[] { w.Key, w.Value[0].ToString(CultureInfo.InvariantCulture), w.Value[1].ToString(CultureInfo.InvariantCulture), "" }).ToList();
	}

	/// <summary>The fields of the live documents: name, count of values, document count, name.</summary>
	internal static List<string[]> Fields(IndexReader reader, HashSet<int> filter)
	{
		return LiveDocs(reader, filter).SelectMany(doc => doc.Value.Fields.Where(f => !f.Name.StartsWith("_")).Select(f => Tuple.Create(doc.Key, f.Name)))
			.GroupBy(f => f.Item2).Select(g => new[] { g.Key, g.Count().ToString(CultureInfo.InvariantCulture), g.Select(f => f.Item1).Distinct().Count().ToString(CultureInfo.InvariantCulture), g.Key }).ToList();
	}

	internal static void ListIndex(ListIndexJob job, EngineControl control, dtsErrorInfo* errorInfo)
	{
		using (DirectoryReader reader = string.IsNullOrEmpty(job.IndexPath) ? null : OpenReader(job.IndexPath))
		{
			if (reader == null)
			{
				Module1.HandleError(errorInfo, 4, "Unable to open the index " + job.IndexPath, job.IndexPath);
				return;
			}
			Regex match = Wildcard(string.IsNullOrEmpty(job.ToMatch) ? "*" : job.ToMatch);
			bool counts = (job.ListIndexFlags & ListIndexFlags.dtsListIndexIncludeCount) != 0;
			IEnumerable<string> lines = (job.ListIndexFlags & ListIndexFlags.dtsListIndexFiles) != 0
				? LiveDocs(reader, null).Select(doc => doc.Value.Get("_filename")).Where(name => match.IsMatch(name))
				: Words(reader, null).Where(w => match.IsMatch(w[0])).Select(w => counts ? w[0] + " " + w[1] : w[0]);
			string output = string.Concat(lines.TakeWhile(line => !Aborted(control, null)).Select(line => line + "\n"));
			if (job.OutputToString)
				job.OutputString = job.OutputStringMaxSize > 0 && output.Length > job.OutputStringMaxSize ? output.Substring(0, job.OutputStringMaxSize) : output;
			if (!string.IsNullOrEmpty(job.OutputFile))
				File.WriteAllText(job.OutputFile, output);
		}
	}
}
