// Stand-in for the native evveVan engine: indexing files and data sources into a Lucene index, and the
// update summary written after each update.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using evveVan.Engine;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;

internal static unsafe partial class Engine
{
	internal static bool Index(IndexJob job, EngineControl control, dtsErrorInfo* errorInfo)
	{
		if (string.IsNullOrEmpty(job.IndexPath))
		{
			Module1.HandleError(errorInfo, 1, "No index path was given");
			return false;
		}
		string indexPath = Path.GetFullPath(job.IndexPath);
		var errors = new List<string>();
		var info = new IndexProgressInfo { IndexPath = indexPath };
		Func<AbortValue> check = job.StatusHandler == null ? null : (Func<AbortValue>)job.StatusHandler.CheckForAbort;
		int removed = 0;
		System.IO.Directory.CreateDirectory(indexPath);
		var config = new IndexWriterConfig(LuceneVersion.LUCENE_48, Analyzer) { OpenMode = job.ActionCreate ? OpenMode.CREATE : OpenMode.CREATE_OR_APPEND };
		using (var writer = new IndexWriter(FSDirectory.Open(LuceneFolder(indexPath)), config))
		{
			var known = new Dictionary<string, Document>();
			using (DirectoryReader reader = DirectoryReader.Open(writer, false))
				foreach (var doc in LiveDocs(reader, null))
					known[doc.Value.Get("_filename")] = doc.Value;
			if (job.ActionAdd || job.ActionCreate)
			{
				foreach (string folder in job.FoldersToIndex)
				{
					if (!System.IO.Directory.Exists(folder))
					{
						errors.Add("Folder not found: " + folder);
						continue;
					}
					foreach (string file in System.IO.Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
					{
						var fi = new FileInfo(file);
						if (Aborted(control, check) || IsEngineFile(indexPath, fi.FullName) || !Included(job, fi.Name))
							continue;
						string name = job.CreateRelativePaths ? Uri.UnescapeDataString(new Uri(indexPath + Path.DirectorySeparatorChar).MakeRelativeUri(new Uri(fi.FullName)).ToString()) : fi.FullName;
						try
						{
							Document old;
							if (known.TryGetValue(name, out old) && old.Get("_size") == fi.Length.ToString(CultureInfo.InvariantCulture) && old.Get("_modified") == Ticks(fi.LastWriteTimeUtc))
								continue;
							string text = File.ReadAllText(fi.FullName);
							if (text.IndexOf('\0') >= 0)
							{
								info.BinaryCount++;
								continue;
							}
							AddDoc(writer, name, fi.FullName, null, text, null, fi.Length, fi.LastWriteTimeUtc, fi.CreationTimeUtc);
							Progress(job, info, name, fi.FullName, fi.Length);
						}
						catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
						{
							errors.Add("Unable to read " + fi.FullName + ": " + e.Message);
						}
					}
				}
				DataSource source = job.DataSourceToIndex;
				if (source != null && source.Rewind())
				{
					while (!Aborted(control, check) && source.GetNextDoc())
					{
						string text = source.DocText ?? "";
						DateTime modified = source.DocModifiedDate as DateTime? ?? DateTime.UtcNow;
						AddDoc(writer, source.DocName, null, source.DocDisplayName, text, source.DocFields, Encoding.UTF8.GetByteCount(text), modified, source.DocCreatedDate as DateTime? ?? modified);
						Progress(job, info, source.DocName, null, text.Length);
					}
				}
			}
			if (job.ActionRemoveDeleted)
			{
				foreach (var doc in known)
				{
					string path = doc.Value.Get("_path");
					if (path != null && !File.Exists(path))
					{
						writer.DeleteDocuments(new Term("_filename", doc.Key));
						removed++;
					}
				}
			}
			if (job.ActionCompress)
				writer.ForceMerge(1);
			writer.Commit();
			info.DocsInIndex = (uint)writer.NumDocs;
		}
		info.UpdateType = MessageCode.dtsnIndexDone;
		if (job.StatusHandler != null)
			job.StatusHandler.OnProgressUpdate(info);
		WriteSummary(indexPath, info, removed, errors);
		foreach (string error in errors)
			Module1.HandleError(errorInfo, 2, error);
		return errors.Count == 0;
	}

	private static string Ticks(DateTime date) { return date.ToUniversalTime().Ticks.ToString(CultureInfo.InvariantCulture); }

	private static bool IsEngineFile(string indexPath, string file)
	{
		return file.StartsWith(LuceneFolder(indexPath) + Path.DirectorySeparatorChar) || file == Path.Combine(indexPath, SummaryFile) || file == Path.Combine(indexPath, ErrorsFile);
	}

	private static bool Included(IndexJob job, string name)
	{
		Func<StringCollection, bool> matches = filters => filters.Cast<string>().Any(filter => Wildcard(filter).IsMatch(name));
		return (job.IncludeFilters.Count == 0 || matches(job.IncludeFilters)) && !matches(job.ExcludeFilters);
	}

	private static void Progress(IndexJob job, IndexProgressInfo info, string name, string path, long size)
	{
		info.UpdateType = MessageCode.dtsnIndexFileDone;
		info.File = new IndexFileInfo { Name = name, Fullname = path, Size = (int)size };
		info.FilesRead++;
		info.DocsRead++;
		if (job.StatusHandler != null)
			job.StatusHandler.OnProgressUpdate(info);
	}

	/// <summary>Adds or replaces a document: its text, an HTML page's title and meta fields, and the given fields (name, tab, value, tab...).</summary>
	private static void AddDoc(IndexWriter writer, string name, string path, string displayName, string text, string fields, long size, DateTime modified, DateTime created)
	{
		var doc = new Document();
		string title = "";
		if (Regex.IsMatch(text, @"<(html|head|body|title)[\s>]", RegexOptions.IgnoreCase))
		{
			title = WebUtility.HtmlDecode(Regex.Match(text, @"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value).Trim();
			foreach (Match meta in Regex.Matches(text, @"<meta\s[^>]*>", RegexOptions.IgnoreCase))
			{
				var attributes = Regex.Matches(meta.Value, @"\s(name|content)\s*=\s*(?:""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase).Cast<Match>()
					.ToDictionary(a => a.Groups[1].Value.ToLowerInvariant(), a => WebUtility.HtmlDecode(a.Groups[2].Value + a.Groups[3].Value));
				if (attributes.ContainsKey("name") && attributes.ContainsKey("content") && !attributes["name"].StartsWith("_"))
					doc.Add(new StoredField(attributes["name"], attributes["content"]));
			}
			text = Regex.Replace(text, @"<(script|style)[^>]*>.*?</\1>|<!--.*?-->", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, "<[^>]*>", " "), @"\s+", " ")).Trim();
		}
		string[] pairs = (fields ?? "").Split('\t');
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			doc.Add(new StoredField(pairs[i], pairs[i + 1]));
		if (title.Length == 0)
			title = Path.GetFileName(name);
		doc.Add(new StringField("_filename", name, Field.Store.YES));
		if (path != null)
			doc.Add(new StoredField("_path", path));
		doc.Add(new StoredField("_title", title));
		doc.Add(new StoredField("_displayname", displayName ?? title));
		doc.Add(new StoredField("_size", size.ToString(CultureInfo.InvariantCulture)));
		doc.Add(new StoredField("_modified", Ticks(modified)));
		doc.Add(new StoredField("_created", Ticks(created)));
		doc.Add(new TextField("_text", text, Field.Store.YES));
		writer.UpdateDocument(new Term("_filename", name), doc);
	}

	private static void WriteSummary(string indexPath, IndexProgressInfo info, int removed, List<string> errors)
	{
		File.WriteAllText(Path.Combine(indexPath, SummaryFile), string.Format(CultureInfo.InvariantCulture,
			"<html><head><title>Index update summary</title></head><body>\n<table>\n<tr><td>Index</td><td>{0}</td></tr>\n<tr><td>Updated</td><td>{1:u}</td></tr>\n" +
			"<tr><td>Documents indexed</td><td>{2}</td></tr>\n<tr><td>Documents removed</td><td>{3}</td></tr>\n<tr><td>Binary files skipped</td><td>{4}</td></tr>\n" +
			"<tr><td>Documents in index</td><td>{5}</td></tr>\n<tr><td>Errors</td><td><a href=\"{6}\">{7}</a></td></tr>\n</table>\n</body></html>\n",
			WebUtility.HtmlEncode(indexPath), DateTime.UtcNow, info.DocsRead, removed, info.BinaryCount, info.DocsInIndex, ErrorsFile, errors.Count));
		File.WriteAllText(Path.Combine(indexPath, ErrorsFile), "<html><head><title>Index update errors</title></head><body>\n<a href=\"" + SummaryFile + "\">Back to the summary</a>\n" +
			string.Concat(errors.Select(error => "<p>" + WebUtility.HtmlEncode(error) + "</p>\n")) + "</body></html>\n");
	}
}
