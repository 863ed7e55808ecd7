/*
 * Holds the settings for one indexing job and the native job pointer it wraps. The properties
 * store and return values without checking them. ExecuteInThread and both abort methods pass
 * straight through to the base job's thread methods. Disposal runs in two stages: Dispose(true)
 * drops managed references and updates the object counter, then the base dispose runs;
 * DisposeUnmanagedItems nulls the native pointer under the instance's monitor before the base
 * cleanup runs.
 */
using evveVan.Engine;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Threading;
namespace evveVan.Engine
{
	public partial class IndexJob : NetJobBase
	{
		/// <summary>
		/// Native job pointer; DisposeUnmanagedItems only sets it to null, under the monitor of
		/// this instance, and leaves the freeing to the base cleanup that follows.
		/// </summary>
		protected unsafe CApiIndexJobForNet* indexJob;
		/// <summary>
		/// Action flags choose the operations the job is to perform; each is stored on its own, and
		/// nothing here stops several being set at once.
		/// </summary>
		private bool actionAdd;
		private bool actionCompress;
		private bool actionCreate;
		private bool actionRemoveDeleted;
		private bool actionRemoveListed;
		private bool actionVerify;
		private bool actionMerge;
		/// <summary>
		/// Creation options that are only stored here.
		/// </summary>
		private bool createAccentSensitive;
		private bool createCaseSensitive;
		private bool createRelativePaths;
		/// <summary>
		/// Held by reference; Dispose(true) sets it to null but does not dispose it, so the caller
		/// still owns the data source.
		/// </summary>
		private DataSource dataSourceToIndex;
		private string indexPath;
		private IIndexStatusHandler statusHandler;
		private StringCollection storedFields;
		private StringCollection enumerableFields;
		private StringCollection foldersToIndex;
		private StringCollection excludeFilters;
		private StringCollection includeFilters;
		private string toRemoveListName;
		private string toAddFileListName;
		/// <summary>
		/// Size and id settings; no range checks, and each starts at 0 because no initializer or
		/// constructor sets it.
		/// </summary>
		private int maxMemToUseMB;
		private IndexingFlags indexingFlags;
		private int autoCommitIntervalMB;
		private string tempFileDir;
		private int startingDocId;
		private StringCollection indexesToMerge;
		/// <summary>
		/// Called only from Dispose(true), so the index-job object counter is decremented once for
		/// each explicit dispose of the job.
		/// </summary>
		private void ReleaseManagedItems()
		{
			this.dataSourceToIndex = null;
			ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otIndexJob);
		}
		public bool ActionAdd
		{
			// U1 marshaling makes the bool travel across interop as a single byte; every bool
			// property in this class uses the same pair of attributes.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionAdd;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionAdd = value;
			}
		}
		public bool ActionCompress
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionCompress;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionCompress = value;
			}
		}
		public bool ActionCreate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionCreate;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionCreate = value;
			}
		}
		public bool ActionRemoveDeleted
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionRemoveDeleted;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionRemoveDeleted = value;
			}
		}
		public bool ActionRemoveListed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionRemoveListed;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionRemoveListed = value;
			}
		}
		public bool ActionVerify
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionVerify;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionVerify = value;
			}
		}
		public bool ActionMerge
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.actionMerge;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.actionMerge = value;
			}
		}
		public bool CreateAccentSensitive
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.createAccentSensitive;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.createAccentSensitive = value;
			}
		}
		public bool CreateCaseSensitive
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.createCaseSensitive;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.createCaseSensitive = value;
			}
		}
		public bool CreateRelativePaths
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.createRelativePaths;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.createRelativePaths = value;
			}
		}
		/// <summary>
		/// Setting this replaces the reference without disposing the previous data source.
		/// </summary>
		public DataSource DataSourceToIndex
		{
			get
			{
				return this.dataSourceToIndex;
			}
			set
			{
				this.dataSourceToIndex = value;
			}
		}
		public string IndexPath
		{
			get
			{
				return this.indexPath;
			}
			set
			{
				this.indexPath = value;
			}
		}
		/// <summary>
		/// Stored as is; null is accepted.
		/// </summary>
		public IIndexStatusHandler StatusHandler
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
		/// <summary>
		/// The collection properties keep the caller's own StringCollection instance, so later
		/// changes the caller makes to it are seen through this job.
		/// </summary>
		public StringCollection StoredFields
		{
			get
			{
				return this.storedFields;
			}
			set
			{
				this.storedFields = value;
			}
		}
		public StringCollection EnumerableFields
		{
			get
			{
				return this.enumerableFields;
			}
			set
			{
				this.enumerableFields = value;
			}
		}
		public StringCollection FoldersToIndex
		{
			get
			{
				return this.foldersToIndex;
			}
			set
			{
				this.foldersToIndex = value;
			}
		}
		public StringCollection ExcludeFilters
		{
			get
			{
				return this.excludeFilters;
			}
			set
			{
				this.excludeFilters = value;
			}
		}
		public StringCollection IncludeFilters
		{
			get
			{
				return this.includeFilters;
			}
			set
			{
				this.includeFilters = value;
			}
		}
		public string ToRemoveListName
		{
			get
			{
				return this.toRemoveListName;
			}
			set
			{
				this.toRemoveListName = value;
			}
		}
		public string ToAddFileListName
		{
			get
			{
				return this.toAddFileListName;
			}
			set
			{
				this.toAddFileListName = value;
			}
		}
		public int MaxMemToUseMB
		{
			get
			{
				return this.maxMemToUseMB;
			}
			set
			{
				this.maxMemToUseMB = value;
			}
		}
		public IndexingFlags IndexingFlags
		{
			get
			{
				return this.indexingFlags;
			}
			set
			{
				this.indexingFlags = value;
			}
		}
		public int AutoCommitIntervalMB
		{
			get
			{
				return this.autoCommitIntervalMB;
			}
			set
			{
				this.autoCommitIntervalMB = value;
			}
		}
		public string TempFileDir
		{
			get
			{
				return this.tempFileDir;
			}
			set
			{
				this.tempFileDir = value;
			}
		}
		public int StartingDocId
		{
			get
			{
				return this.startingDocId;
			}
			set
			{
				this.startingDocId = value;
			}
		}
		public StringCollection IndexesToMerge
		{
			get
			{
				return this.indexesToMerge;
			}
			set
			{
				this.indexesToMerge = value;
			}
		}
		/// <summary>
		/// Delegates to ExecuteInThreadImp.
		/// </summary>
		public void ExecuteInThread()
		{
			this.ExecuteInThreadImp();
		}
		/// <summary>
		/// Requests a normal cancel by passing AbortValue.Cancel; AbortThreadImmediate passes
		/// CancelImmediately instead.
		/// </summary>
		public void AbortThread()
		{
			this.AbortThread(AbortValue.Cancel);
		}
		public void AbortThreadImmediate()
		{
			this.AbortThread(AbortValue.CancelImmediately);
		}
		/// <summary>
		/// The pointer is cleared while the monitor is held, and base.DisposeUnmanagedItems runs
		/// only after the monitor is released.
		/// </summary>
		protected unsafe override void DisposeUnmanagedItems()
		{
			Monitor.Enter(this);
			this.indexJob = null;
			Monitor.Exit(this);
			base.DisposeUnmanagedItems();
		}
		/// <summary>
		/// When disposing is true, the return inside try still runs the finally, so
		/// base.Dispose(true) runs even if ReleaseManagedItems throws; base.Dispose(false) is
		/// reached only when disposing is false.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseManagedItems();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
