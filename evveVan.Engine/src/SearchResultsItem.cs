/*
 * Public-field record for one search result document: naming, hit positions and counts, score,
 * index identity, synopsis, user fields and dates. With no constructor, its strings, arrays and
 * UserFields start null and its numbers start at zero.
 */
using System;
using System.Collections.Specialized;
namespace evveVan.Engine
{
	public class SearchResultsItem
	{
		public string Filename;
		public string DisplayName;
		public string Title;
		public string Location;
		public string ShortName;
		public int HitCount;
		public int[] Hits;
		public int WordCount;
		public int Size;
		public int Score;
		public int DocId;
		public int WhichIndex;
		public TypeId TypeId;
		public int IndexedBy;
		public string IndexRetrievedFrom;
		public string Synopsis;
		public string[] HitDetails;
		public string[] HitsByWord;
		public StringDictionary UserFields;
		public int ScorePercent;
		public int PhraseCount;
		public DateTime ModifiedDate;
		public DateTime CreatedDate;
		public bool VetoThisItem;
	}
}
