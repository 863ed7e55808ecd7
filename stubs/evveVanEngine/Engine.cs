// Stand-in for the native evveVan engine: the engine's work (indexing, searching, reporting, listing,
// word lists, filters and the index cache), handed on to Lucene.Net. An index is a Lucene index kept
// in a folder under the job's IndexPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using evveVan.Engine;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;
using LuceneDirectory = Lucene.Net.Store.Directory;

/// <summary>A found document.</summary>
internal class EngineDoc
{
	internal int WhichIndex, DocId, Score, ScorePercent, HitCount;
	internal int[] Hits;
	internal string IndexPath, Text, Synopsis;
	internal Document Fields;
	internal string this[string name] { get { return Fields.Get(name) ?? ""; } }
}

internal class EngineResults
{
	internal readonly List<EngineDoc> Docs = new List<EngineDoc>();
	internal ISet<string> Terms = new HashSet<string>();
}

internal class EngineFilter
{
	internal readonly List<string> Indexes = new List<string>();
	internal readonly List<HashSet<int>> Selections = new List<HashSet<int>>();
	internal HashSet<int> Add(string indexPath)
	{
		Indexes.Add(indexPath);
		Selections.Add(new HashSet<int>());
		return Selections[Selections.Count - 1];
	}
	internal HashSet<int> For(string indexPath)
	{
		int i = Indexes.IndexOf(indexPath);
		return i < 0 ? new HashSet<int>() : Selections[i];
	}
}

internal class EngineReport
{
	internal EngineResults Results;
	internal readonly HashSet<int> Selected = new HashSet<int>();
}

internal class EngineWordList
{
	internal string IndexPath;
	internal int Flags, LastError;
	internal EngineFilter Filter;
	internal List<string[]> Words = new List<string[]>(); // word, count, doc count, field
}

/// <summary>The open indexes, each with when it was last checked for changes and last used.</summary>
internal class EngineCache
{
	internal int MaxCount, InUse;
	internal TimeSpan ReopenTime, CloseTime;
	internal readonly List<CachedIndex> Open = new List<CachedIndex>();
}

internal class CachedIndex
{
	internal string IndexPath;
	internal DirectoryReader Reader;
	internal DateTime Checked, Used;
}

/// <summary>A running job: what its caller asked of it while it runs.</summary>
internal class EngineControl
{
	internal volatile int Abort;
}

internal static unsafe partial class Engine
{
	internal const string SummaryFile = "Index_LastUpdateSummary.htm", ErrorsFile = "Index_LastUpdateErrors.htm";
	internal static readonly Analyzer Analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
	/// <summary>The order of sort keys: texts by their characters' codes, numbers by value.</summary>
	internal static readonly IComparer<IComparable> Order = Comparer<IComparable>.Create((x, y) => x is string ? string.CompareOrdinal((string)x, (string)y) : x.CompareTo(y));

	internal static string LuceneFolder(string indexPath) { return Path.Combine(indexPath, "evveVan.lucene"); }

	internal static DirectoryReader OpenReader(string indexPath)
	{
		LuceneDirectory dir = FSDirectory.Open(LuceneFolder(indexPath));
		return DirectoryReader.IndexExists(dir) ? DirectoryReader.Open(dir) : null;
	}

	/// <summary>The live documents of an index, those of the filter only where one is given.</summary>
	internal static IEnumerable<KeyValuePair<int, Document>> LiveDocs(IndexReader reader, HashSet<int> filter)
	{
		IBits live = MultiFields.GetLiveDocs(reader);
		for (int i = 0; i < reader.MaxDoc; i++)
			if ((live == null || live.Get(i)) && (filter == null || filter.Contains(i)))
				yield return new KeyValuePair<int, Document>(i, reader.Document(i));
	}

	/// <summary>The words of a text: the term, where it starts and where it ends.</summary>
	internal static List<Tuple<string, int, int>> Tokens(string text)
	{
		var tokens = new List<Tuple<string, int, int>>();
		using (TokenStream stream = Analyzer.GetTokenStream("_text", new StringReader(text ?? "")))
		{
			var term = stream.AddAttribute<ICharTermAttribute>();
			var offset = stream.AddAttribute<IOffsetAttribute>();
			stream.Reset();
			while (stream.IncrementToken())
				tokens.Add(Tuple.Create(term.ToString(), offset.StartOffset, offset.EndOffset));
			stream.End();
		}
		return tokens;
	}

	internal static Regex Wildcard(string pattern)
	{
		return new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
	}

	internal static bool Aborted(EngineControl control, Func<AbortValue> handler)
	{
		return control.Abort != 0 || (handler != null && handler() != AbortValue.Continue);
	}
}
