using System.Runtime.InteropServices;
namespace evveVan.Engine
{
	public partial class Server
	{
		public unsafe Server()
		{
			fixed (int* major = &this.m_majorVersion, minor = &this.m_minorVersion, build = &this.m_build)
			{
				Module1.GetEngineVersion(major, minor, build);
			}
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otServer);
		}
	}
	public partial class SearchResults
	{
		private string request;
		private string docDetails;
		public SearchResults()
		{
			this.Empty();
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchResults);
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
		public SearchResultsItem CurrentItem
		{
			get
			{
				return this.m_currentItem;
			}
		}
		/// <summary>The current document's details, one a line as "name = value".</summary>
		public string DocDetails
		{
			get
			{
				return this.docDetails;
			}
		}
		public unsafe void GetNthDoc(int iItem)
		{
			this.m_currentItem = Module1.dtsSR_GetItem(this.m_results, iItem);
			this.docDetails = Module1.dtsSR_GetDetails(this.m_results, iItem);
		}
		/// <summary>The value of the current document's detail, or an empty string.</summary>
		public string get_DocDetailItem(string name)
		{
			foreach (string line in (this.docDetails ?? string.Empty).Split('\n'))
			{
				if (line.StartsWith(name + " = "))
				{
					return line.Substring(name.Length + 3);
				}
			}
			return string.Empty;
		}
		public unsafe void Sort(SortFlags flags, string fieldName)
		{
			Module1.dtsSR_Sort(this.m_results, (int)flags, fieldName);
		}
		protected override void DisposeUnmanagedItems()
		{
			this.deleteResults();
		}
	}
	public partial class SearchReportJob
	{
		public SearchReportJob()
		{
			this.m_errors = new JobErrorInfo();
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchReportJob);
		}
		public unsafe void SetResults(SearchResults results)
		{
			this.DisposeUnmanagedItems();
			this.m_pObjParentResults = results;
			this.m_pResults = results.getImplementation();
			this.m_job = (DSearchReportJob*)Module1.@new(8ul);
			Module1.dtsReport_Alloc(this.m_job, this.m_pResults);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Execute()
		{
			dtsErrorInfo* errors = Module1.ConstructErrorInfo((dtsErrorInfo*)Module1.@new(0x78ul), 0x64, 0x2000);
			if (this.m_job == null)
			{
				Module1.HandleError(errors, -1, "No search results to report");
			}
			else
			{
				Module1.dtsReport_Execute(this.m_job, this);
			}
			this.m_errors.Copy(errors);
			Module1.DeleteErrorInfo(errors, 1u);
			return this.m_errors.Count == 0;
		}
		protected unsafe override void DisposeUnmanagedItems()
		{
			if (this.m_job != null)
			{
				Module1.dtsReport_Free(this.m_job);
				Module1.delete(this.m_job);
				this.m_job = null;
			}
		}
	}
	public partial class SearchFilter
	{
		public unsafe SearchFilter()
		{
			this.m_searchFilter = Module1.CreateSearchFilter((dtsSearchFilter*)Module1.@new(8ul));
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchFilter);
		}
		protected unsafe int[] getIndexSelections(int whichIndex)
		{
			int* items = (int*)Module1.GetSearchItems(this.m_searchFilter, whichIndex);
			int[] result = new int[*items];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = items[i + 1];
			}
			Module1.delete(items);
			return result;
		}
	}
	public partial class IndexCache
	{
		public unsafe IndexCache(int maxCount)
		{
			this.m_maxCount = maxCount;
			this.pCache = (dtsIndexCache*)Module1.@new(8ul);
			this.pCache->apih = Module1.dtsIC_Alloc(maxCount);
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otIndexCache);
		}
		protected unsafe void updateOptions()
		{
			Module1.dtsIC_SetOptions(this.pCache->apih, this.m_autoReopenTime, this.m_autoCloseTime);
		}
		protected unsafe void updateStatus()
		{
			fixed (int* open = &this.m_openIndexCount, inUse = &this.m_inUseCount)
			{
				Module1.dtsIC_GetStatus(this.pCache->apih, open, inUse);
			}
		}
		protected unsafe override void DisposeUnmanagedItems()
		{
			if (this.pCache != null)
			{
				Module1.dtsIC_Free(this.pCache->apih);
				Module1.delete(this.pCache);
				this.pCache = null;
			}
		}
	}
	public partial class WordListBuilder
	{
		public WordListBuilder()
		{
			ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otWordListBuilder);
		}
		/// <summary>Opens the index whose words are listed.</summary>
		/// <returns>True when the index could be opened</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool OpenIndex(string indexPath)
		{
			this.DisposeUnmanagedItems();
			void* handle = Module1.dtsWLB_Open(indexPath);
			this.m_fOpen = handle != null;
			if (this.m_fOpen)
			{
				this.m_builder = (dtsWordListBuilder*)Module1.@new(8ul);
				this.m_builder->apih = handle;
				this.m_lastFlags = 0;
				this.applySearchFilter();
			}
			return this.m_fOpen;
		}
		protected unsafe void afterList()
		{
			this.m_count = Module1.GetWordListCount(this.m_builder);
			this.m_nthWordNum = 0;
		}
		protected unsafe void gotoWord(int whichWord)
		{
			sbyte* buffer = stackalloc sbyte[512];
			int count, docCount;
			Module1.GetWordListWord(this.m_builder, whichWord - 1, buffer, 512, &count, &docCount);
			this.m_nthWord = Module1.ToManagedString(buffer);
			this.m_nthWordCount = count;
			this.m_nthWordDocCount = docCount;
			Module1.GetWordListField(this.m_builder, whichWord - 1, buffer, 512);
			this.m_nthWordField = Module1.ToManagedString(buffer);
			this.m_nthWordNum = whichWord;
		}
	}
}
