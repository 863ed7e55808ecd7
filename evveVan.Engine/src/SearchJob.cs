/*
 * Stores the settings for a search job, such as the request text, index, filter and folder lists,
 * flags, limits and a status handler, along with result fields and counts. It also keeps raw
 * native pointers for a search filter and an index cache. The completion checks combine the base
 * thread state with m_resultsReady, so a finished thread alone does not count as done. Disposing
 * with true clears the managed references and records the deletion with ApiObjectCounter before
 * the base class disposes. freeFilter is the separate step that releases the native filter.
 */
using System.Collections.Specialized;
using System.Runtime.InteropServices;
namespace evveVan.Engine
{
	public partial class SearchJob : NetJobBase
	{
		private string request;
		public StringCollection IndexesToSearch;
		public StringCollection IncludeFilters;
		public StringCollection ExcludeFilters;
		private string booleanConditions;
		private string fileConditions;
		private string fieldWeights;
		public StringCollection FoldersToSearch;
		private int autoStopLimit;
		private int fuzziness;
		private int maxFilesToRetrieve;
		private SearchFlags searchFlags;
		private UnindexedSearchFlags unindexedSearchFlags;
		private int timeoutSeconds;
		private int hitCount;
		private int fileCount;
		private SearchResults results;
		private SearchFilter resultsAsFilter;
		private ISearchStatusHandler statusHandler;
		private bool wantResultsAsFilter;
		/// <summary>
		/// Keeping the managed IndexCache object here keeps it reachable for as long as
		/// m_pIndexCache points into its implementation.
		/// </summary>
		protected IndexCache m_pObjIndexCache;
		protected unsafe dtsSearchFilter* m_searchFilter;
		protected unsafe dtsIndexCache* m_pIndexCache;
		protected bool m_fNeedResults;
		protected bool m_resultsReady;
		/// <summary>
		/// Nulls the public collections and both index-cache fields, and reports the deletion to
		/// ApiObjectCounter. In this code it runs only from Dispose(true). It leaves m_searchFilter
		/// untouched.
		/// </summary>
		private unsafe void ReleaseReferences()
		{
			this.IndexesToSearch = null;
			this.IncludeFilters = null;
			this.ExcludeFilters = null;
			this.FoldersToSearch = null;
			ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchJob);
			this.m_pIndexCache = null;
			this.m_pObjIndexCache = null;
		}
		public string Request
		{
			get
			{
				return this.request;
			}
			set
			{
				this.request = value;
			}
		}
		public string BooleanConditions
		{
			get
			{
				return this.booleanConditions;
			}
			set
			{
				this.booleanConditions = value;
			}
		}
		public string FileConditions
		{
			get
			{
				return this.fileConditions;
			}
			set
			{
				this.fileConditions = value;
			}
		}
		public string FieldWeights
		{
			get
			{
				return this.fieldWeights;
			}
			set
			{
				this.fieldWeights = value;
			}
		}
		public int AutoStopLimit
		{
			get
			{
				return this.autoStopLimit;
			}
			set
			{
				this.autoStopLimit = value;
			}
		}
		public int Fuzziness
		{
			get
			{
				return this.fuzziness;
			}
			set
			{
				this.fuzziness = value;
			}
		}
		public int MaxFilesToRetrieve
		{
			get
			{
				return this.maxFilesToRetrieve;
			}
			set
			{
				this.maxFilesToRetrieve = value;
			}
		}
		public SearchFlags SearchFlags
		{
			get
			{
				return this.searchFlags;
			}
			set
			{
				this.searchFlags = value;
			}
		}
		public UnindexedSearchFlags UnindexedSearchFlags
		{
			get
			{
				return this.unindexedSearchFlags;
			}
			set
			{
				this.unindexedSearchFlags = value;
			}
		}
		public int TimeoutSeconds
		{
			get
			{
				return this.timeoutSeconds;
			}
			set
			{
				this.timeoutSeconds = value;
			}
		}
		public int HitCount
		{
			get
			{
				return this.hitCount;
			}
			set
			{
				this.hitCount = value;
			}
		}
		public int FileCount
		{
			get
			{
				return this.fileCount;
			}
			set
			{
				this.fileCount = value;
			}
		}
		public SearchResults Results
		{
			get
			{
				return this.results;
			}
			set
			{
				this.results = value;
			}
		}
		public SearchFilter ResultsAsFilter
		{
			get
			{
				return this.resultsAsFilter;
			}
			set
			{
				this.resultsAsFilter = value;
			}
		}
		public ISearchStatusHandler StatusHandler
		{
			get
			{
				return this.statusHandler;
			}
			set
			{
				this.statusHandler = value;
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsThreadDone()
		{
			// Returns false while m_resultsReady is unset, even if IsThreadDoneImp already reports
			// the thread finished.
			return this.IsThreadDoneImp() && this.m_resultsReady;
		}
		/// <summary>
		/// aCache must be non-null, because getImplementation is called on it after
		/// m_pObjIndexCache has already been assigned.
		/// </summary>
		public unsafe void SetIndexCache(IndexCache aCache)
		{
			this.m_pObjIndexCache = aCache;
			this.m_pIndexCache = aCache.getImplementation();
		}
		public void ExecuteInThread()
		{
			this.ExecuteInThreadImp();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsThreadDoneWait(int millisecondsToWait)
		{
			// If the wait times out, the result is false whatever m_resultsReady holds. If the
			// wait succeeds, the result still depends on m_resultsReady.
			return this.IsThreadDoneWaitImp(millisecondsToWait) && this.m_resultsReady;
		}
		public void AbortThread()
		{
			this.AbortThread(AbortValue.Cancel);
		}
		public bool WantResultsAsFilter
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.wantResultsAsFilter;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.wantResultsAsFilter = value;
			}
		}
		/// <summary>
		/// Nothing is released here, because the managed references are cleared in
		/// ReleaseReferences instead.
		/// </summary>
		protected override void DisposeManagedItems()
		{
		}
		protected unsafe void freeFilter()
		{
			dtsSearchFilter* filter = this.m_searchFilter;
			if (filter != null)
			{
				// The first eight bytes of the native filter struct are read as its handle. A zero
				// handle skips dtsSF_Free, but the struct itself is still deleted.
				ulong handle = (ulong)(*(long*)filter);
				if (handle != 0)
				{
					*(long*)filter = 0;
					NativeMethods.dtsSF_Free(handle);
				}
				NativeMethods.delete(filter);
				// With the pointer reset to null, a second call to freeFilter does nothing.
				this.m_searchFilter = null;
			}
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally block runs base.Dispose(true) even when ReleaseReferences throws,
				// and also after the return in the try block.
				try
				{
					this.ReleaseReferences();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			// The finalizer path skips ReleaseReferences, so in that case
			// ApiObjectCounter.OnDelete is never called for this job.
			base.Dispose(false);
		}
	}
}
