/*
 * Wraps a native search filter reached through m_searchFilter, whose first 64-bit value holds a
 * native handle. The Select methods read that handle and call the native function only when it is
 * nonzero. And, AndNot, Or and Equals pass both objects' handles straight to the native calls.
 * freeFilter and DisposeUnmanagedItems zero the handle, free it, delete the wrapper and leave
 * m_searchFilter null, so later IndexCount calls return 0.
 */
using System.Runtime.InteropServices;
namespace evveVan.Engine
{
	public partial class SearchFilter : DisposableObject
	{
		protected unsafe dtsSearchFilter* m_searchFilter;
		private void ReleaseFilter()
		{
			ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchFilter);
			this.DisposeUnmanagedItems();
		}
		public unsafe void SelectAll(int whichIndex)
		{
			// The handle is the first 64-bit value stored at the filter pointer; a zero handle
			// means there is no native filter, so the call is skipped.
			ulong handle = (ulong)(*(long*)this.m_searchFilter);
			if (handle != 0)
			{
				NativeMethods.dtsSF_SelectAll(handle, whichIndex);
			}
		}
		public unsafe void SelectNone(int whichIndex)
		{
			ulong handle = (ulong)(*(long*)this.m_searchFilter);
			if (handle != 0)
			{
				NativeMethods.dtsSF_SelectNone(handle, whichIndex);
			}
		}
		public unsafe void SelectItems(int whichIndex, int firstItem, int lastItem, [MarshalAs(UnmanagedType.U1)] bool isSelected)
		{
			ulong handle = (ulong)(*(long*)this.m_searchFilter);
			if (handle != 0)
			{
				// isSelected is passed to the native call as 1 or 0, and the item bounds are
				// passed as uint.
				NativeMethods.dtsSF_SelectItems(handle, whichIndex, (uint)firstItem, (uint)lastItem, isSelected ? 1 : 0);
			}
		}
		public unsafe void And(SearchFilter other)
		{
			// The other filter's handle is read the same way as this one's.
			NativeMethods.dtsSF_And(*(long*)this.m_searchFilter, *(long*)other.m_searchFilter);
		}
		public unsafe void AndNot(SearchFilter other)
		{
			NativeMethods.dtsSF_AndNot(*(long*)this.m_searchFilter, *(long*)other.m_searchFilter);
		}
		public unsafe void Or(SearchFilter other)
		{
			NativeMethods.dtsSF_Or(*(long*)this.m_searchFilter, *(long*)other.m_searchFilter);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Equals(SearchFilter other)
		{
			// A nonzero native result maps to true.
			return NativeMethods.dtsSF_Equals(*(long*)this.m_searchFilter, *(long*)other.m_searchFilter) != 0;
		}
		/// <summary>
		/// Returns 0 when the wrapper pointer is null, for example after freeFilter or dispose.
		/// </summary>
		public unsafe int IndexCount
		{
			get
			{
				dtsSearchFilter* filter = this.m_searchFilter;
				if (filter != null)
				{
					return NativeMethods.dtsSF_GetIndexCount(*(long*)filter);
				}
				return 0;
			}
		}
		public int[] GetItems(int whichIndex)
		{
			return this.getIndexSelections(whichIndex);
		}
		/// <summary>
		/// Returns the raw pointer. It becomes invalid once freeFilter or dispose deletes it, so
		/// callers must not keep it past either.
		/// </summary>
		public unsafe dtsSearchFilter* getImplementation()
		{
			return this.m_searchFilter;
		}
		public unsafe void freeFilter()
		{
			dtsSearchFilter* filter = this.m_searchFilter;
			if (filter != null)
			{
				// The stored handle is zeroed before dtsSF_Free, and the wrapper is deleted
				// whether or not a handle was present.
				ulong handle = (ulong)(*(long*)filter);
				if (handle != 0)
				{
					*(long*)filter = 0;
					NativeMethods.dtsSF_Free(handle);
				}
				NativeMethods.delete(filter);
				this.m_searchFilter = null;
			}
		}
		protected unsafe override void DisposeUnmanagedItems()
		{
			dtsSearchFilter* filter = this.m_searchFilter;
			if (filter != null)
			{
				// The field is cleared first, so a second call finds null and does nothing.
				this.m_searchFilter = null;
				ulong handle = (ulong)(*(long*)filter);
				if (handle != 0)
				{
					*(long*)filter = 0;
					NativeMethods.dtsSF_Free(handle);
				}
				NativeMethods.delete(filter);
			}
		}
		/// <summary>
		/// With disposing true, ReleaseFilter decrements the counter and frees the native filter,
		/// and the finally still runs base.Dispose(true) if that throws; disposing false goes
		/// straight to base.Dispose(false).
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseFilter();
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
