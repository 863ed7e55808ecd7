// Stand-in for the native evveVan engine: its C API (search filters dtsSF_*, word lists dtsWLB_*,
// reports dtsReport_*, the index cache dtsIC_*, the jobs dtss*), each on a handle to a managed object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using evveVan.Engine;
using Lucene.Net.Index;

internal unsafe partial class Module1
{
	// jobs
	internal static EngineControl Control(DJobBase* job)
	{
		if (job->apih == null) AllocHandle(job, new EngineControl());
		return (EngineControl)GetHandleTarget(job);
	}
	internal static void dtssAbortJob(DJobBase* job, int value) { Control(job).Abort = value; }
	internal static bool dtssDoIndexJob(IndexJob job, DJobBase* control, dtsErrorInfo* errors) { return Engine.Index(job, Control(control), errors); }
	internal static int dtssDoSearchJob(SearchJob job, DJobBase* control, dtsErrorInfo* errors, DSearchResults* results, dtsSearchFilter* asFilter, dtsIndexCache* cache)
	{
		return Engine.Search(job, Control(control), errors, Results(results), asFilter == null ? null : Target<EngineFilter>(asFilter->apih), cache == null ? null : Target<EngineCache>(cache->apih));
	}
	internal static void dtssDoListIndexJob(ListIndexJob job, DJobBase* control, dtsErrorInfo* errors) { Engine.ListIndex(job, Control(control), errors); }

	// search results
	internal static void dtsSR_Sort(DSearchResults* a, int flags, string fieldName) { Engine.Sort(Results(a), (SortFlags)flags, fieldName); }
	internal static SearchResultsItem dtsSR_GetItem(DSearchResults* a, int i) { return Engine.Item(Results(a).Docs[i]); }
	internal static string dtsSR_GetDetails(DSearchResults* a, int i) { return Engine.Details(Results(a).Docs[i]); }

	// reports
	internal static void dtsReport_Alloc(DSearchReportJob* a, DSearchResults* results) { AllocHandle(a, new EngineReport { Results = Results(results) }); }
	private static EngineReport Report(DSearchReportJob* a) { return (EngineReport)GetHandleTarget(a); }
	internal static void dtsReport_SelectAll(DSearchReportJob* a) { Report(a).Selected.UnionWith(Enumerable.Range(0, Report(a).Results.Docs.Count)); }
	internal static void dtsReport_ClearSelections(DSearchReportJob* a) { Report(a).Selected.Clear(); }
	internal static void dtsReport_SelectItems(DSearchReportJob* a, int first, int last) { Report(a).Selected.UnionWith(Enumerable.Range(first, Math.Max(0, last - first + 1))); }
	internal static void dtsReport_Execute(DSearchReportJob* a, SearchReportJob job) { Engine.Report(Report(a), job); }
	internal static void dtsReport_Free(DSearchReportJob* a) { FreeHandle(a); }

	// search filters: the indexes, and the documents selected in each
	private static EngineFilter Filter(void* h) { return Target<EngineFilter>(h); }
	internal static void* dtsSF_Alloc() { return Handle(new EngineFilter()); }
	internal static void dtsSF_Free(void* h) { Release(h); }
	internal static int dtsSF_AddIndex(void* h, sbyte* indexPath)
	{
		Filter(h).Add(ToManagedString(indexPath));
		return Filter(h).Indexes.Count - 1;
	}
	internal static int dtsSF_GetIndexCount(void* h) { return h == null ? 0 : Filter(h).Indexes.Count; }
	internal static void* dtsSF_GetIndexPath(void* h, int i) { return Native(Filter(h).Indexes[i]); }
	/// <summary>The selected documents of an index: their count, then each id (free it with delete).</summary>
	internal static void* dtsSF_GetItems(void* h, int i)
	{
		int[] ids = Filter(h).Selections[i].OrderBy(id => id).ToArray();
		int* list = (int*)@new((ulong)(ids.Length + 1) * 4);
		list[0] = ids.Length;
		for (int n = 0; n < ids.Length; n++) list[n + 1] = ids[n];
		return list;
	}
	internal static void dtsSF_SelectAll(void* h, int i)
	{
		using (DirectoryReader reader = Engine.OpenReader(Filter(h).Indexes[i]))
			if (reader != null) Filter(h).Selections[i].UnionWith(Engine.LiveDocs(reader, null).Select(doc => doc.Key));
	}
	internal static void dtsSF_SelectNone(void* h, int i) { Filter(h).Selections[i].Clear(); }
	internal static void dtsSF_SelectItems(void* h, int i, uint first, uint last, int selected) { dtsSF_SetSelections(h, i, Enumerable.Range((int)first, (int)(last - first + 1)), selected); }
	internal static void dtsSF_SetSelections(void* h, int i, uint* ids, uint count, int selected)
	{
		var list = new int[count];
		for (int n = 0; n < count; n++) list[n] = (int)ids[n];
		dtsSF_SetSelections(h, i, list, selected);
	}
	private static void dtsSF_SetSelections(void* h, int i, IEnumerable<int> ids, int selected)
	{
		if (selected != 0) Filter(h).Selections[i].UnionWith(ids);
		else Filter(h).Selections[i].ExceptWith(ids);
	}
	/// <summary>Selects in an index the documents that a search job finds; the job is given by a handle to it.</summary>
	internal static void dtsSF_SelectItemsBySearch(void* h, int i, dtsSearchJob* searchJob, int selected)
	{
		var job = Target<SearchJob>(*(void**)searchJob);
		job.WantResultsAsFilter = true;
		job.Execute();
		dtsSF_SetSelections(h, i, job.ResultsAsFilter.GetItems(0), selected);
	}
	private static void Combine(void* a, void* b, Action<HashSet<int>, HashSet<int>> combine)
	{
		for (int i = 0; i < Filter(a).Indexes.Count; i++) combine(Filter(a).Selections[i], Filter(b).For(Filter(a).Indexes[i]));
	}
	internal static void dtsSF_And(void* a, void* b) { Combine(a, b, (x, y) => x.IntersectWith(y)); }
	internal static void dtsSF_Or(void* a, void* b) { Combine(a, b, (x, y) => x.UnionWith(y)); }
	internal static void dtsSF_AndNot(void* a, void* b) { Combine(a, b, (x, y) => x.ExceptWith(y)); }
	internal static int dtsSF_Equals(void* a, void* b)
	{
		EngineFilter x = Filter(a), y = Filter(b);
		return x.Indexes.SequenceEqual(y.Indexes) && x.Selections.Zip(y.Selections, (s, t) => s.SetEquals(t)).All(same => same) ? 1 : 0;
	}
	internal static void* dtsSF_Copy(void* h)
	{
		var copy = new EngineFilter();
		copy.Indexes.AddRange(Filter(h).Indexes);
		copy.Selections.AddRange(Filter(h).Selections.Select(s => new HashSet<int>(s)));
		return Handle(copy);
	}
	internal static int dtsSF_Write(void* h, sbyte* name)
	{
		File.WriteAllLines(ToManagedString(name), Filter(h).Indexes.Select((index, i) => index + "\t" + string.Join(" ", Filter(h).Selections[i].OrderBy(id => id))));
		return 0;
	}

	// word lists: the listed words of an index (word, count, document count, field)
	private static EngineWordList WordList(void* h) { return Target<EngineWordList>(h); }
	internal static void* dtsWLB_Open(string indexPath)
	{
		using (DirectoryReader reader = Engine.OpenReader(indexPath))
			return reader == null ? null : Handle(new EngineWordList { IndexPath = indexPath });
	}
	private static void List(void* h, Func<IndexReader, HashSet<int>, IEnumerable<string[]>> list)
	{
		EngineWordList words = WordList(h);
		using (DirectoryReader reader = Engine.OpenReader(words.IndexPath))
			words.Words = list(reader, words.Filter == null ? null : words.Filter.For(words.IndexPath)).ToList();
	}
	internal static void dtsWLB_ListFields(long h, StringListType maxCount) { dtsWLB_ListFields((void*)h, (int)maxCount); }
	internal static void dtsWLB_ListFields(void* h, int maxCount) { List(h, (reader, filter) => Engine.Fields(reader, filter).Take(maxCount < 0 ? int.MaxValue : maxCount)); }
	internal static void dtsWLB_ListWords(void* h, sbyte* cursorWord, int range)
	{
		string cursor = ToManagedString(cursorWord) ?? "";
		List(h, (reader, filter) => Engine.Words(reader, filter).Where(w => string.CompareOrdinal(w[0], cursor) >= 0).Take(range));
	}
	internal static void dtsWLB_ListMatchingWords(void* h, sbyte* toMatch, int maxWords, int searchFlags, int fuzziness)
	{
		var match = Engine.Wildcard(ToManagedString(toMatch));
		List(h, (reader, filter) => Engine.Words(reader, filter).Where(w => match.IsMatch(w[0])).Take(maxWords));
	}
	internal static void dtsWLB_ListFieldValues(void* h, sbyte* fieldName, sbyte* toMatch, int maxWords)
	{
		string field = ToManagedString(fieldName);
		var match = Engine.Wildcard(ToManagedString(toMatch) ?? "*");
		List(h, (reader, filter) => Engine.LiveDocs(reader, filter).SelectMany(doc => doc.Value.GetValues(field)).Where(v => match.IsMatch(v))
			.GroupBy(v => v).Select(g => new[] { g.Key, g.Count().ToString(CultureInfo.InvariantCulture), g.Count().ToString(CultureInfo.InvariantCulture), field }).Take(maxWords));
	}
	internal static int dtsWLB_GetCount(void* h) { return WordList(h).Words.Count; }
	internal static void dtsWLB_GetWord2(void* h, int i, sbyte* buf, int bufSize, int* count, int* docCount)
	{
		string[] word = WordList(h).Words[i];
		CopyOut(word[0], buf, bufSize);
		*count = int.Parse(word[1], CultureInfo.InvariantCulture);
		*docCount = int.Parse(word[2], CultureInfo.InvariantCulture);
	}
	internal static void dtsWLB_GetField(void* h, int i, sbyte* buf, int bufSize) { CopyOut(WordList(h).Words[i][3], buf, bufSize); }
	internal static bool dtsWLB_Sort(long h, int flags) { return dtsWLB_Sort((void*)h, flags); }
	/// <summary>Orders the list by count where asked, else alphabetically; descending unless ascending is asked.</summary>
	internal static bool dtsWLB_Sort(void* h, int flags)
	{
		EngineWordList words = WordList(h);
		Func<string[], IComparable> key = (flags & (int)SortFlags.dtsSortByHits) != 0 ? (Func<string[], IComparable>)(w => int.Parse(w[1], CultureInfo.InvariantCulture)) : w => w[0];
		words.Words = ((flags & (int)SortFlags.dtsSortAscending) != 0 ? words.Words.OrderBy(key, Engine.Order) : words.Words.OrderByDescending(key, Engine.Order)).ToList();
		return true;
	}
	internal static void dtsWLB_SetFlags(long h, int flags) { dtsWLB_SetFlags((void*)h, flags); }
	internal static void dtsWLB_SetFlags(void* h, int flags) { WordList(h).Flags = flags; }
	internal static void dtsWLB_SetSearchFilter(long h, void* filter) { dtsWLB_SetSearchFilter((void*)h, filter); }
	internal static void dtsWLB_SetSearchFilter(void* h, void* filter) { WordList(h).Filter = Filter(filter); }
	internal static int dtsWLB_GetLastError(void* h) { return WordList(h).LastError; }
	internal static void dtsWLB_Free(long h) { dtsWLB_Free((void*)h); }
	internal static void dtsWLB_Free(void* h) { Release(h); }

	// the index cache: the indexes kept open
	internal static void* dtsIC_Alloc(int maxCount) { return Handle(new EngineCache { MaxCount = maxCount }); }
	internal static void dtsIC_SetOptions(void* h, int autoReopenTime, int autoCloseTime)
	{
		var cache = Target<EngineCache>(h);
		lock (cache)
		{
			cache.ReopenTime = TimeSpan.FromSeconds(autoReopenTime);
			cache.CloseTime = TimeSpan.FromSeconds(autoCloseTime);
		}
	}
	internal static void dtsIC_GetStatus(void* h, int* openIndexCount, int* inUseCount)
	{
		var cache = Target<EngineCache>(h);
		lock (cache)
		{
			Engine.CloseUnused(cache);
			*openIndexCount = cache.Open.Count;
			*inUseCount = cache.InUse;
		}
	}
	internal static void dtsIC_Free(void* h)
	{
		Target<EngineCache>(h).Open.ForEach(entry => entry.Reader.DecRef());
		Release(h);
	}
}

/// <summary>The engine's functions as the wrapper declares them, on handles passed as integers.</summary>
internal static unsafe class NativeMethods
{
	internal static void dtsSF_SelectAll(ulong h, int i) { Module1.dtsSF_SelectAll((void*)h, i); }
	internal static void dtsSF_SelectNone(ulong h, int i) { Module1.dtsSF_SelectNone((void*)h, i); }
	internal static void dtsSF_SelectItems(ulong h, int i, uint first, uint last, int selected) { Module1.dtsSF_SelectItems((void*)h, i, first, last, selected); }
	internal static void dtsSF_And(long a, long b) { Module1.dtsSF_And((void*)a, (void*)b); }
	internal static void dtsSF_AndNot(long a, long b) { Module1.dtsSF_AndNot((void*)a, (void*)b); }
	internal static void dtsSF_Or(long a, long b) { Module1.dtsSF_Or((void*)a, (void*)b); }
	internal static int dtsSF_Equals(long a, long b) { return Module1.dtsSF_Equals((void*)a, (void*)b); }
	internal static int dtsSF_GetIndexCount(long h) { return Module1.dtsSF_GetIndexCount((void*)h); }
	internal static void dtsSF_Free(ulong h) { Module1.dtsSF_Free((void*)h); }
	internal static void delete(void* p) { Module1.delete(p); }
}
