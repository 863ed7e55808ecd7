/*
 * Holds the settings for a job, including index path, output file or string, match text, flags and
 * a maximum output size, and exposes them as plain get/set properties. Running, waiting on and
 * aborting the job's thread are all passed straight to the NetJobBase implementation methods.
 * Disposal likewise goes entirely to the base class.
 */
using System.Runtime.InteropServices;
namespace evveVan.Engine
{
	public partial class ListIndexJob : NetJobBase
	{
		private string indexPath;
		private string outputFile;
		private string outputString;
		private bool outputToString;
		private string toMatch;
		private ListIndexFlags listIndexFlags;
		private int outputStringMaxSize;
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
		public string OutputFile
		{
			get
			{
				return this.outputFile;
			}
			set
			{
				this.outputFile = value;
			}
		}
		public string OutputString
		{
			get
			{
				return this.outputString;
			}
			set
			{
				this.outputString = value;
			}
		}
		public bool OutputToString
		{
			// The U1 attribute marshals the bool as a single byte across the interop boundary, and
			// the setter uses the same attribute.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.outputToString;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.outputToString = value;
			}
		}
		public string ToMatch
		{
			get
			{
				return this.toMatch;
			}
			set
			{
				this.toMatch = value;
			}
		}
		public ListIndexFlags ListIndexFlags
		{
			get
			{
				return this.listIndexFlags;
			}
			set
			{
				this.listIndexFlags = value;
			}
		}
		public int OutputStringMaxSize
		{
			get
			{
				return this.outputStringMaxSize;
			}
			set
			{
				this.outputStringMaxSize = value;
			}
		}
		public void ExecuteInThread()
		{
			this.ExecuteInThreadImp();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsThreadDoneWait(int millisecondsToWait)
		{
			return this.IsThreadDoneWaitImp(millisecondsToWait);
		}
		/// <summary>
		/// Calls the base overload with AbortValue.Cancel, so callers of this parameterless version
		/// always request a cancel.
		/// </summary>
		public void AbortThread()
		{
			this.AbortThread(AbortValue.Cancel);
		}
		protected override void DisposeUnmanagedItems()
		{
			base.DisposeUnmanagedItems();
		}
		/// <summary>
		/// Both branches forward the same flag to the base class, because this type keeps no
		/// resources of its own.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				base.Dispose(true);
				return;
			}
			base.Dispose(false);
		}
	}
}
