using System;
namespace evveVan.Engine
{
	[Flags]
	public enum SearchFlags
	{
		dtsSearchFuzzy = 1,
		dtsSearchPhonic = 2,
		dtsSearchStemming = 4,
		dtsSearchNaturalLanguage = 8,
		dtsSearchTypeAllWords = 0x20000,
		dtsSearchTypeAnyWords = 0x40000,
		dtsSearchPositionalScoring = 0x100000,
		dtsSearchDelayFilePosting = 0x200000,
		dtsSearchReturnScores = 0x400000
	}
	[Flags]
	public enum SortFlags
	{
		dtsSortDescending = 0,
		dtsSortAscending = 2,
		dtsSortByName = 4,
		dtsSortByDate = 8,
		dtsSortByHits = 16,
		dtsSortBySize = 32,
		dtsSortByField = 64,
		dtsSortByTitle = 512
	}
	[Flags]
	public enum ReportFlags
	{
		dtsAddFilesWithNoHits = 1,
		dtsAddHTMLOutputHeaders = 2,
		dtsAddHTMLHitNavigationImages = 4,
		dtsHighlightHitsInHitList = 8,
		dtsSearchResultSelectedItemsOnly = 16
	}
	public enum OutputFormats
	{
		dtsoutHTMLWithParas = 2
	}
	[Flags]
	public enum ListIndexFlags
	{
		dtsListIndexWords = 1,
		dtsListIndexFiles = 2,
		dtsListIndexIncludeCount = 4
	}
	public enum AbortValue
	{
		Continue,
		Cancel,
		CancelImmediately
	}
	public enum MessageCode
	{
		dtsnIndexFileDone = 1,
		dtsnIndexDone,
		dtsnSearchFileDone,
		dtsnSearchDone
	}
	public enum TypeId { }
	public enum FileInfoFlags { }
	public enum IndexingStep { }
	public enum IndexingFlags { }
	public enum UnindexedSearchFlags { }
	public enum TextFlags { }
	public enum UnicodeFilterFlags { }
	public enum FieldFlags { }
	public enum HyphenSettings { }
	public enum BinaryFilesSettings { }
	public enum ExtractionOptionsFlags { }
	public enum ConvertFlags { }
	public enum WordListBuilderFlags { }
	public enum StringListType { }
	public enum ErrorCodes { }
	public interface IIndexStatusHandler
	{
		void OnProgressUpdate(IndexProgressInfo info);
		AbortValue CheckForAbort();
	}
	public interface ISearchStatusHandler
	{
		void OnProgressUpdate(SearchProgressInfo info);
		AbortValue CheckForAbort();
	}
	public interface ISearchStatusHandler2 : ISearchStatusHandler
	{
	}
}
