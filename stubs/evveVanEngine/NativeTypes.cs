// Stand-in for the native evveVan engine: its structures. A native object holds a handle (a GCHandle)
// to the managed object that does the work; the others keep the layouts the wrapper's helpers read.
using System;
using System.Runtime.InteropServices;

public unsafe struct dtsSearchFilter { public void* apih; }
public unsafe struct dtsWordListBuilder { public void* apih; }
public unsafe struct dtsIndexCache { public void* apih; }
public unsafe struct DSearchResults { public void* apih; }
public unsafe struct DSearchReportJob { public void* apih; }
public struct CApiIndexJobForNet { }
public struct DFileConvertJob { }
internal unsafe struct dtsSearchResults { public void* apih; }
public unsafe struct dtsErrorInfo { public void* apih; }
internal unsafe struct dtsJobOptions { public void* apih; }
public unsafe struct DJobBase { public void* apih; }
internal unsafe struct DOptions { public void* apih; }
internal unsafe struct _RTL_CRITICAL_SECTION { public void* apih; }
internal unsafe struct DCriticalSection { public void* apih; internal struct Lock { public DCriticalSection* section; } }
internal unsafe struct SearchJobStatus { public void* apih; }

// a pointer to a native object
internal unsafe struct MemoryInputStreamPtr { public void* p; }
internal unsafe struct FileInputStreamPtr { public void* p; }
internal unsafe struct InputStreamBasePtr { public void* p; }
internal unsafe struct SearchResultsPtr { public void* p; }
internal unsafe struct SearchFilterPtr { public void* p; }
internal unsafe struct DataSourceBasePtr { public void* p; }
internal unsafe struct JobStatusPtr { public void* p; }
internal unsafe struct OptionsPtr { public void* p; }

// a GC handle to a managed object
internal struct GcHandleBoxA { private IntPtr handle; }
internal struct GcHandleBoxB { private IntPtr handle; }
internal struct GcHandleBoxC { private IntPtr handle; }
internal struct MarkerHandle { private IntPtr handle; }
internal struct TokenHandle { private IntPtr handle; }
internal struct CookieHandle { private IntPtr handle; }
internal struct ReferenceHandle { private IntPtr handle; }

// strings: a buffer of characters, and string sets: their count first, then a handle to the items
internal unsafe struct DString { public sbyte* text; }
internal unsafe struct DStringProperty { public DString value; }
internal unsafe struct DWString { public char* text; }
internal unsafe struct DWStringFromUiString { public DWString value; }
internal unsafe struct TCFilenameBuf { public sbyte* text; }
internal unsafe struct DStringSet { public int count; public void* apih; }
internal unsafe struct DStringSetProperty { public DStringSet value; }
internal unsafe struct DFieldSet { public DStringSet value; }
internal unsafe struct TokenizedFilename { public DStringSet value; }
internal unsafe struct DWStringSet { public int count; public void* apih; }
internal unsafe struct DataBuffer { public long size; public void* data; }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct HexNum { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct NumImage { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct PadHexNum { }
internal struct DAllocHandler { public byte isSet; }
internal struct DJobThread { public int signature; }
internal struct dtsFileDate { public int year, month, day, hour, minute, second; }
internal struct tm { public int tm_sec, tm_min, tm_hour, tm_mday, tm_mon, tm_year, tm_wday, tm_yday, tm_isdst; }

// structures the wrapper copies by size
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct dtsFileMapEntry { }
[StructLayout(LayoutKind.Sequential, Size = 264)] internal struct dtsSearchResultsItem { }
[StructLayout(LayoutKind.Sequential, Size = 3384)] internal struct dtsSearchJob { }
[StructLayout(LayoutKind.Sequential, Size = 2832)] internal struct dtsIndexJob { }
[StructLayout(LayoutKind.Sequential, Size = 7000)] internal struct dtsOptions { }
[StructLayout(LayoutKind.Sequential, Size = 88)] internal struct dtsSearchProgressInfo { }
[StructLayout(LayoutKind.Sequential, Size = 392)] internal struct dtsCrashHandlerInfo { }
[StructLayout(LayoutKind.Sequential, Size = 224)] internal struct dtsSearchReportJob { }
[StructLayout(LayoutKind.Sequential, Size = 200)] internal struct dtsOutputInfo { }
[StructLayout(LayoutKind.Sequential, Size = 464)] internal struct dtsIndexInfo { }
[StructLayout(LayoutKind.Sequential, Size = 96)] internal struct dtsExtractionOptions { }
[StructLayout(LayoutKind.Sequential, Size = 96)] internal struct dtsDataSource { }
[StructLayout(LayoutKind.Sequential, Size = 96)] internal struct dtsDataSourceFileInfo { }
[StructLayout(LayoutKind.Sequential, Size = 352)] internal struct dtsViewerInfo { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct dtsRecognitionSignature { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct dtsBookMark { }
[StructLayout(LayoutKind.Sequential, Size = 1584)] internal struct dtsFileSpec { }
[StructLayout(LayoutKind.Sequential, Size = 952)] internal struct dtsEngineFunctions { }

// native objects the wrapper only hands on
internal struct DOutputBase { }
internal struct DIndexVerifyJob { }
internal struct DIndexMergeJob { }
internal struct DIndexJob { }
internal struct DSearchJob { }
internal struct NetSearchJob { }
internal struct dtsVerifyStatusInfo { }
internal struct dtsMergeStatusInfo { }
internal struct dtsIndexProgressInfo { }
internal struct dtsMessage { }
internal struct DMemoryInputStream { }
internal struct DFileInputStream { }
internal struct DInputStreamBase { }
internal struct DDataSourceBase { }
internal struct DCrashHandlerInfo { }
internal struct CUnicodeWinApi { }
internal struct dtsInputStream { }
internal struct DFilename { }
internal struct DFile { }
internal struct CInternalApiConvertJob { }
internal static class InternalApiIndexJob
{
	internal struct CApiIndexJob { }
	internal struct CJobStatus { }
}
