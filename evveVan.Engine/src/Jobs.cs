using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Threading;
namespace evveVan.Engine
{
	public abstract partial class NetJobBase
	{
		protected unsafe delegate bool EngineCall(DJobBase* job, dtsErrorInfo* errors);
		protected void ExecuteInThreadImp()
		{
			if (!this.SetExecuting(true))
			{
				return;
			}
			this.bDone = false;
			this.executingDelegate = new ExecuteDelegate(this.Execute);
			this.asrExecutingResult = this.executingDelegate.BeginInvoke(null, null);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsThreadDoneWaitImp(int millisecondsToWait)
		{
			IAsyncResult result = this.asrExecutingResult;
			if (result == null)
			{
				return true;
			}
			if (!result.AsyncWaitHandle.WaitOne(millisecondsToWait))
			{
				return false;
			}
			Monitor.Enter(this);
			try
			{
				if (!this.bDone)
				{
					this.bDone = true;
					this.SetExecuting(false);
					this.executingDelegate.EndInvoke(result);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
			return true;
		}
		protected unsafe void AbortThread(AbortValue value)
		{
			Monitor.Enter(this);
			if (this.bExecuting)
			{
				Module1.dtssAbortJob(this.GetJob(), (int)value);
			}
			Monitor.Exit(this);
		}
		private unsafe DJobBase* GetJob()
		{
			Monitor.Enter(this);
			if (this.pJob == null)
			{
				this.pJob = (DJobBase*)Module1.@new(8ul);
			}
			Monitor.Exit(this);
			return this.pJob;
		}
		/// <summary>Runs the engine's part of the job, leaving the engine's errors in Errors.</summary>
		protected unsafe bool Run(EngineCall call)
		{
			this.SetExecuting(true);
			Module1.ClearErrors(this.pErrorInfo);
			bool result = call(this.GetJob(), this.pErrorInfo);
			this.Errors.Copy(this.pErrorInfo);
			Monitor.Enter(this);
			Module1.dtssAbortJob(this.GetJob(), (int)AbortValue.Continue);
			this.bExecuting = false;
			Monitor.Exit(this);
			return result && this.Errors.Count == 0;
		}
	}
	public partial class SearchJob
	{
		public unsafe SearchJob() : base(null)
		{
			this.IndexesToSearch = new StringCollection();
			this.IncludeFilters = new StringCollection();
			this.ExcludeFilters = new StringCollection();
			this.FoldersToSearch = new StringCollection();
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchJob);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe override bool Execute()
		{
			this.m_resultsReady = false;
			SearchResults found = new SearchResults();
			found.Request = this.request;
			this.resultsAsFilter = this.wantResultsAsFilter ? new SearchFilter() : null;
			bool result = this.Run((job, errors) =>
			{
				this.fileCount = Module1.dtssDoSearchJob(this, job, errors, found.getImplementation(), this.resultsAsFilter == null ? null : this.resultsAsFilter.getImplementation(), this.m_pIndexCache);
				return true;
			});
			this.results = found;
			this.hitCount = found.TotalHitCount;
			this.m_resultsReady = true;
			return result;
		}
	}
	public partial class IndexJob
	{
		public unsafe IndexJob() : base(null)
		{
			this.storedFields = new StringCollection();
			this.enumerableFields = new StringCollection();
			this.foldersToIndex = new StringCollection();
			this.excludeFilters = new StringCollection();
			this.includeFilters = new StringCollection();
			this.indexesToMerge = new StringCollection();
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otIndexJob);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsThreadDone()
		{
			return this.IsThreadDoneImp();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsThreadDoneWait(int millisecondsToWait)
		{
			return this.IsThreadDoneWaitImp(millisecondsToWait);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe override bool Execute()
		{
			return this.Run((job, errors) => Module1.dtssDoIndexJob(this, job, errors));
		}
	}
	public partial class ListIndexJob
	{
		public unsafe ListIndexJob() : base(null)
		{
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otListIndexJob);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsThreadDone()
		{
			return this.IsThreadDoneImp();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe override bool Execute()
		{
			return this.Run((job, errors) =>
			{
				Module1.dtssDoListIndexJob(this, job, errors);
				return true;
			});
		}
	}
}
