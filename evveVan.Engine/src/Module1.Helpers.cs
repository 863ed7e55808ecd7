using System;
using System.IO;
using System.Runtime.InteropServices;
using evveVan.Engine;

/// <summary>
/// Global helper functions shared by the managed wrapper and the native engine layer.
/// </summary>
internal unsafe partial class Module1
{
	/// <summary>
	/// Signature stored at the start of a native job thread object.
	/// </summary>
	private const int JobThreadSignature = 1986483269;

	internal static DMemoryInputStream* GetMemoryInputStream(MemoryInputStreamPtr* a)
	{
		return *(DMemoryInputStream**)a;
	}

	internal static bool IsMemoryInputStreamNull(MemoryInputStreamPtr* a)
	{
		return *(void**)a == null;
	}

	internal static DMemoryInputStream* GetMemoryInputStreamHandle(MemoryInputStreamPtr* a)
	{
		return *(DMemoryInputStream**)a;
	}

	internal static DFileInputStream* GetFileInputStream(FileInputStreamPtr* a)
	{
		return *(DFileInputStream**)a;
	}

	internal static bool IsFileInputStreamNull(FileInputStreamPtr* a)
	{
		return *(void**)a == null;
	}

	internal static DFileInputStream* GetFileInputStreamHandle(FileInputStreamPtr* a)
	{
		return *(DFileInputStream**)a;
	}

	internal static int GetStringSetCount(DStringSetProperty* a)
	{
		return GetStringSetLength((DStringSet*)a);
	}

	internal static bool _IsSpace(sbyte c)
	{
		if (c > 32)
			return false;
		return c == 32 || (c >= 9 && c <= 13);
	}

	internal static DInputStreamBase* GetInputStreamBase(InputStreamBasePtr* a)
	{
		return *(DInputStreamBase**)a;
	}

	internal static bool IsInputStreamNull(InputStreamBasePtr* a)
	{
		return *(void**)a == null;
	}

	internal static bool IsAllocHandlerSet(DAllocHandler* a)
	{
		return *(byte*)a != 0;
	}

	internal static DString* AppendChar(DString* a, sbyte c)
	{
		AppendCharacter(a, c);
		return a;
	}

	internal static void CopyStringSet(DStringSet* a, DStringSet* other)
	{
		CopyStringSetItems(a, other);
	}

	internal static void ReleaseLock(DCriticalSection.Lock* a)
	{
		LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)a);
	}

	internal static DCriticalSection.Lock* AcquireLock(DCriticalSection.Lock* a, DCriticalSection* b)
	{
		*(DCriticalSection**)a = b;
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)b);
		return a;
	}

	internal static void HandleFileError(DFile* a, DString* dest, sbyte* cmt, long val, uint error)
	{
	}

	internal static void HandleFileResult(DFile* a, uint code, sbyte* cmt, long val, bool bOK)
	{
	}

	internal static int GetCounterDelta()
	{
		return CounterValue - CounterBase;
	}

	internal static CUnicodeWinApi* ResetUnicodeWinApi(CUnicodeWinApi* a)
	{
		InitUnicodeWinApi(a);
		return a;
	}

	internal static bool FileExists(sbyte* fn)
	{
		return GetFileAttributesOf(fn) != uint.MaxValue;
	}

	internal static bool IsPlainFile(sbyte* fn)
	{
		uint attributes = GetFileAttributesOf(fn);
		if (attributes == uint.MaxValue)
			return false;
		return (attributes & 16u) == 0;
	}

	internal static bool IsDirectory(sbyte* fn)
	{
		uint attributes = GetFileAttributesOf(fn);
		if (attributes == uint.MaxValue)
			return false;
		return (attributes & 16u) != 0;
	}

	internal static void CloseFile(DFile* a)
	{
		CloseFileHandle(a);
	}

	internal static bool IsFileValid(DFile* a)
	{
		return true;
	}

	internal static char* GetWideStringBuffer(DWString* a)
	{
		return *(char**)a;
	}

	internal static bool ContainsSubstring(DString* a, sbyte* substr)
	{
		return FindSubstring(a, substr, 0L) >= 0L;
	}

	internal static HexNum* FormatHexNumber(HexNum* a, long v)
	{
		Int64ToAscii(v, (sbyte*)a, 64, 16);
		return a;
	}

	internal static sbyte* GetHexNumText(HexNum* a)
	{
		return (sbyte*)a;
	}

	internal static long GetCurrentTime64(long* _Time)
	{
		return _time64(_Time);
	}

	internal static bool HasValidDateAndTime(dtsFileDate* a)
	{
		return HasValidDate(a) && HasValidTime(a);
	}

	internal static int ConvertToGmtTime(tm* _Tm, long* _Time)
	{
		return _gmtime64_s(_Tm, _Time);
	}

	internal static void ResetWideStringFromUi(DWStringFromUiString* a)
	{
		DestroyWideString((DWString*)a);
	}

	internal static void AssignBytesUnsigned(DString* a, sbyte* source, ulong bytes)
	{
		AssignBytes(a, source, (long)bytes);
	}

	internal static void ReleaseDataSourceBase(DDataSourceBase* a)
	{
	}

	internal static sbyte* GetStringSetValue(DStringSetProperty* a)
	{
		return GetStringSetBuffer((DStringSet*)a);
	}

	internal static bool Int32ToAscii(int v, sbyte* buf, int bufSize, int radix)
	{
		*buf = 0;
		return _itoa_s(v, buf, (ulong)bufSize, radix) == 0;
	}

	internal static bool UInt32ToAscii(uint v, sbyte* buf, int bufSize, int radix)
	{
		*buf = 0;
		return _ultoa_s(v, buf, (ulong)bufSize, radix) == 0;
	}

	internal static bool UInt64ToAscii(ulong v, sbyte* buf, int bufSize, int radix)
	{
		*buf = 0;
		return _ui64toa_s(v, buf, (ulong)bufSize, radix) == 0;
	}

	internal static bool Int64ToAscii(long v, sbyte* buf, int bufSize, int radix)
	{
		*buf = 0;
		return _i64toa_s(v, buf, (ulong)bufSize, radix) == 0;
	}

	internal static void wcsmove(char* dest, char* source, long cch)
	{
		memmove(dest, source, (ulong)(cch * 2L));
	}

	internal static int CalculateBufferSize(int wchars)
	{
		return wchars * 5 + 12;
	}

	internal static void ResetString(DString* a)
	{
		FreeStringBuffer(a);
		InitStringBuffer(a);
	}

	internal static void ResetWideString(DWString* a)
	{
		FreeWideStringBuffer(a);
		InitWideStringBuffer(a);
	}

	internal static DWString* AppendWideCharAt(DWString* a, int i)
	{
		AppendWideChar(a, i);
		return a;
	}

	internal static bool IsUnicodeSpace(char ch)
	{
		if (ch == '\u00A0')
			return true;
		if (ch >= '\u2000' && ch <= '\u200A')
			return true;
		if (ch == '\u205F')
			return true;
		return ch == '\u3000';
	}

	internal static void SetFilenameParts(DFilename* a, DString* path, DString* tail)
	{
		SetFilenameTail(a, tail);
		SetFilenamePath(a, path);
	}

	internal static int IsSimpleFilename(sbyte* s)
	{
		sbyte first = *s;
		if (first == '\\' || first == '/')
			return 0;
		return (HasDrivePrefix(s) == 0 && HasPathSeparator(s) == 0 && HasRelativePrefix(s) == 0) ? 1 : 0;
	}

	internal static int IsSimpleFilenameWide(char* s)
	{
		char first = *s;
		if (first == '\\' || first == '/')
			return 0;
		return (HasDrivePrefix(s) == 0 && HasPathSeparator(s) == 0 && HasRelativePrefix(s) == 0) ? 1 : 0;
	}

	internal static int GetTokenCount(TokenizedFilename* a)
	{
		return *(int*)a;
	}

	internal static sbyte* GetTokenAt(TokenizedFilename* a, int iPos)
	{
		if (iPos >= 0 && iPos < *(int*)a)
			return GetStringSetItemAt((DStringSet*)a, iPos);
		return null;
	}

	internal static void ClearTokens(TokenizedFilename* a)
	{
		ClearStringSet((DStringSet*)a);
	}

	internal static void AddFieldPair(DStringSet* a, sbyte* f, sbyte* v)
	{
		if (!strIsBlank(f) && !strIsBlank(v))
		{
			AppendToStringSet(a, f, -1);
			AppendToStringSet(a, v, -1);
		}
	}

	internal static void AddFieldPairWide(DWStringSet* a, sbyte* f, sbyte* v)
	{
		if (!strIsBlank(f) && !strIsBlank(v))
		{
			AppendToWideStringSet(a, f);
			AppendToWideStringSet(a, v);
		}
	}

	internal static bool TryGetFieldValue(DStringSet* a, sbyte* f, DString* v)
	{
		int fieldIndex = FindStringSetItem(a, f);
		if (fieldIndex < 0)
			return false;
		int valueIndex = fieldIndex + 1;
		if (valueIndex >= *(int*)a)
			return false;
		AssignString(v, GetStringSetItemAt(a, valueIndex));
		return true;
	}

	internal static int GetStringSetLength(DStringSet* a)
	{
		return *(int*)a;
	}

	internal static void AddFieldPairWideChars(DWStringSet* a, char* f, char* v)
	{
		if (!strIsBlank(f) && !strIsBlank(v))
		{
			AppendWideCharsToStringSet(a, f, -1);
			AppendWideCharsToStringSet(a, v, -1);
		}
	}

	internal static int GetWideStringSetLength(DWStringSet* a)
	{
		return *(int*)a;
	}

	internal static int ScaleValue(int num, int denom, int scale)
	{
		if (denom != 0 && scale != 0 && num != 0)
			return (int)((long)num * scale / denom);
		return 0;
	}

	internal static int ScaleValue64(long num, long denom, int scale)
	{
		if (denom != 0L && scale != 0 && num != 0L)
			return (int)(scale * num / denom);
		return 0;
	}

	internal static bool TryResizeBuffer(DataBuffer* a, long newSize)
	{
		return ResizeBuffer(a, newSize) == 0;
	}

	internal static DAllocHandler* ClearAllocHandler(DAllocHandler* a)
	{
		*(sbyte*)a = 0;
		return a;
	}

	internal static sbyte AsciiToUpper(sbyte ch)
	{
		if (ch >= 'a' && ch <= 'z')
			return (sbyte)(ch - 32);
		return ch;
	}

	internal static bool IsStringLessThan(DString* a, sbyte* other)
	{
		return CompareString(a, other) < 0;
	}

	internal static bool Ascii_IsDigit(char c)
	{
		return c >= '0' && c <= '9';
	}

	internal static int IsPathSeparatorWide(char c)
	{
		return (c == '\\' || c == '/') ? 1 : 0;
	}

	internal static bool Ascii_IsAlpha(char c)
	{
		return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
	}

	internal static int GetFilenameBufferCapacity(TCFilenameBuf* a)
	{
		return 4094;
	}

	internal static sbyte* GetFilenameBufferText(TCFilenameBuf* a)
	{
		return *(sbyte**)a;
	}

	internal static void ReleaseFilenameBuffer(TCFilenameBuf* a)
	{
		FreeMemory(*(void**)a);
		*(void**)a = null;
	}

	internal static int IsPathSeparatorByte(sbyte c)
	{
		return (c == '\\' || c == '/') ? 1 : 0;
	}

	internal static DWString* AppendWideChar(DWString* a, char wc)
	{
		AppendWideCharCore(a, wc);
		return a;
	}

	internal static long GetBufferSize(DataBuffer* a)
	{
		return *(long*)a;
	}

	internal static void ClearString(DString* a)
	{
		ClearString(a, true);
	}

	internal static sbyte* GetNumImageText(NumImage* a)
	{
		return (sbyte*)a;
	}

	internal static bool strIsLowChars(sbyte* s, long len)
	{
		return strIsLowChars((byte*)s, len);
	}

	internal static bool Ascii_IsXDigit(char c)
	{
		if (c >= '0' && c <= '9')
			return true;
		return (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
	}

	internal static PadHexNum* FormatPaddedHex(PadHexNum* a, int v, ulong nChars, bool bCaps)
	{
		nChars = nChars <= 63ul ? nChars : 63ul;
		strFormatNumI32(v, (sbyte*)a, nChars, 48, 16);
		if (bCaps)
			Ascii_strupr((sbyte*)a);
		return a;
	}

	internal static ulong _Min(ulong a, ulong b)
	{
		return a <= b ? a : b;
	}

	internal static sbyte* GetPaddedHexText(PadHexNum* a)
	{
		return (sbyte*)a;
	}

	internal static DString* AppendByte(DString* a, byte c)
	{
		AppendCharacter(a, (sbyte)c);
		return a;
	}

	internal static void AssignBytesCount(DString* a, sbyte* source, int bytes)
	{
		AssignBytes(a, source, (long)bytes);
	}

	internal static char* GetWideStringText(DWString* a)
	{
		return *(char**)a;
	}

	internal static bool _IsSpace(char c)
	{
		if (c > ' ')
			return false;
		return c == ' ' || (c >= '\t' && c <= '\r');
	}

	internal static dtsFileSpec* CopyFileSpec(dtsFileSpec* a, dtsFileSpec* other)
	{
		memmove(a, other, 1584ul);
		return a;
	}

	internal static bool AreFileDatesDifferent(dtsFileDate* a, dtsFileDate* other)
	{
		return !AreFileDatesEqual(a, other);
	}

	/// <summary>
	/// Copies a native structure whose first int holds its size, copying no more than
	/// the smaller of both sizes and keeping the destination's size field.
	/// </summary>
	private static void CopySizedStruct(void* dest, void* source, int defaultSize)
	{
		int destSize = *(int*)dest;
		int sourceSize = *(int*)source;
		int copySize = Math.Min(destSize == 0 ? defaultSize : destSize, sourceSize == 0 ? defaultSize : sourceSize);
		memmove(dest, source, (ulong)copySize);
		*(int*)dest = destSize;
	}

	internal static dtsIndexJob* CopyIndexJob(dtsIndexJob* a, dtsIndexJob* other)
	{
		CopySizedStruct(a, other, 2832);
		return a;
	}

	internal static dtsSearchJob* CopySearchJob(dtsSearchJob* a, dtsSearchJob* other)
	{
		CopySizedStruct(a, other, 3384);
		return a;
	}

	internal static void ClampValue(int* val, int lowBound, int highBound)
	{
		if (*val < lowBound)
			*val = lowBound;
		if (*val > highBound)
			*val = highBound;
	}

	internal static void CopyOptions(dtsOptions* a, dtsOptions* other)
	{
		CopySizedStruct(a, other, 7000);
	}

	internal static void CopySearchResultsItem(dtsSearchResultsItem* a, dtsSearchResultsItem* other)
	{
		CopySizedStruct(a, other, 264);
	}

	internal static int IsSameFileMapEntry(dtsFileMapEntry* a, dtsFileMapEntry* other)
	{
		return *(int*)a == *(int*)other ? 1 : 0;
	}

	internal static dtsFileMapEntry* AssignFileMapEntry(dtsFileMapEntry* a, dtsFileMapEntry* other)
	{
		memmove(a, other, 32ul);
		return a;
	}

	internal static dtsFileMapEntry* CopyFileMapEntry(dtsFileMapEntry* a, dtsFileMapEntry* other)
	{
		memmove(a, other, 32ul);
		return a;
	}

	internal static void CopyExtractionOptions(dtsExtractionOptions* a, dtsExtractionOptions* other)
	{
		CopySizedStruct(a, other, 96);
	}

	internal static void CopyOutputInfo(dtsOutputInfo* a, dtsOutputInfo* other)
	{
		CopySizedStruct(a, other, 200);
	}

	internal static void CopySearchReportJob(dtsSearchReportJob* a, dtsSearchReportJob* other)
	{
		CopySizedStruct(a, other, 224);
	}

	internal static void CopyCrashHandlerInfo(dtsCrashHandlerInfo* a, dtsCrashHandlerInfo* other)
	{
		CopySizedStruct(a, other, 392);
	}

	internal static void CopyIndexInfo(dtsIndexInfo* a, dtsIndexInfo* other)
	{
		CopySizedStruct(a, other, 464);
	}

	internal static void CopySearchProgressInfo(dtsSearchProgressInfo* a, dtsSearchProgressInfo* other)
	{
		CopySizedStruct(a, other, 88);
	}

	internal static void CopyIndexJobWithDefault(dtsIndexJob* dest, dtsIndexJob* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopySearchJobWithDefault(dtsSearchJob* dest, dtsSearchJob* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopyOptionsWithDefault(dtsOptions* dest, dtsOptions* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopySearchResultsItemWithDefault(dtsSearchResultsItem* dest, dtsSearchResultsItem* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopyExtractionOptionsWithDefault(dtsExtractionOptions* dest, dtsExtractionOptions* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopyOutputInfoWithDefault(dtsOutputInfo* dest, dtsOutputInfo* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopySearchReportJobWithDefault(dtsSearchReportJob* dest, dtsSearchReportJob* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopyCrashHandlerInfoWithDefault(dtsCrashHandlerInfo* dest, dtsCrashHandlerInfo* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopyIndexInfoWithDefault(dtsIndexInfo* dest, dtsIndexInfo* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopySearchProgressInfoWithDefault(dtsSearchProgressInfo* dest, dtsSearchProgressInfo* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static int GetSuccessCode()
	{
		return 1;
	}

	internal static sbyte* GetItemTitle(dtsSearchResultsItem* item, int fPdfTitleAsName, int fHtmlTitleAsName)
	{
		return ComputeItemTitle(item, fPdfTitleAsName, fHtmlTitleAsName);
	}

	internal static void ClearFieldSet(DFieldSet* a)
	{
		ClearStringSet((DStringSet*)a);
	}

	internal static DJobThread* AsJobThread(void* pData)
	{
		if (pData != null && *(int*)pData == JobThreadSignature)
			return (DJobThread*)pData;
		return null;
	}

	internal static DCrashHandlerInfo* AssignCrashHandlerInfo(DCrashHandlerInfo* a, dtsCrashHandlerInfo* other)
	{
		CopyCrashHandlerInfoFrom(a, other);
		return a;
	}

	internal static DSearchResults* GetSearchResults(SearchResultsPtr* a)
	{
		return *(DSearchResults**)a;
	}

	internal static DSearchResults* GetSearchResultsHandle(SearchResultsPtr* a)
	{
		return *(DSearchResults**)a;
	}

	internal static dtsSearchFilter* GetSearchFilter(SearchFilterPtr* a)
	{
		return *(dtsSearchFilter**)a;
	}

	internal static bool IsNullHandle(DataSourceBasePtr* a)
	{
		return *(void**)a == null;
	}

	internal static bool IsEmptyHandle(DataSourceBasePtr* a)
	{
		return *(void**)a == null;
	}

	internal static void* DeleteSearchResults(DSearchResults* a, uint flags)
	{
		DestroySearchResults(a);
		if ((flags & 1u) != 0u)
			delete(a);
		return a;
	}

	internal static void* DeleteSearchFilter(dtsSearchFilter* a, uint flags)
	{
		void* handle = *(void**)a;
		if (handle != null)
		{
			*(void**)a = null;
			dtsSF_Free(handle);
		}
		if ((flags & 1u) != 0u)
			delete(a);
		return a;
	}

	internal static void OnOutputStatus(DOutputBase* a, int b)
	{
	}

	internal static void OnOutputText(DOutputBase* a, sbyte* b, int c)
	{
	}

	internal static void OnOutputDetails(DOutputBase* a, int b, sbyte* c, sbyte* d, sbyte* f)
	{
	}

	internal static void OnOutputComplete(DOutputBase* a)
	{
	}

	internal static void OnVerifyStatus(DIndexVerifyJob* a, dtsVerifyStatusInfo* b)
	{
	}

	internal static void OnMergeStatus(DIndexMergeJob* a, dtsMergeStatusInfo* b)
	{
	}

	internal static void OnIndexProgress(DIndexJob* a, dtsIndexProgressInfo* b)
	{
	}

	internal static void OnSearchProgress(DSearchJob* a, dtsSearchProgressInfo* b)
	{
	}

	internal static void OnSearchHit(DSearchJob* a, sbyte* b, int c, int d)
	{
	}

	internal static void OnSearchMessage(DSearchJob* a, sbyte* b)
	{
	}

	internal static void OnSearchResultItem(DSearchJob* a, int b, int c, sbyte* d, int f, dtsSearchResultsItem* h)
	{
	}

	internal static int OnJobQuery(DJobBase* a, int b, sbyte* c, sbyte* d, sbyte* f)
	{
		return 0;
	}

	internal static void OnJobEvent(DJobBase* a, int b, sbyte* c, sbyte* d, sbyte* f)
	{
	}

	internal static void OnJobFinished(DJobBase* a)
	{
	}

	internal static void ReleaseSearchFilter(dtsSearchFilter* a)
	{
		void* handle = *(void**)a;
		if (handle != null)
		{
			*(void**)a = null;
			dtsSF_Free(handle);
		}
	}

	internal static void ReleaseSearchFilterHandle(dtsSearchFilter* a)
	{
		void* handle = *(void**)a;
		if (handle != null)
		{
			*(void**)a = null;
			dtsSF_Free(handle);
		}
	}

	internal static NumImage* FormatNumImage(NumImage* a, long v)
	{
		Int64ToAscii(v, (sbyte*)a, 64, 10);
		return a;
	}

	internal static void OnOutputClosed(DOutputBase* a)
	{
	}

	internal static DDataSourceBase* GetDataSourceBase(DataSourceBasePtr* a)
	{
		return *(DDataSourceBase**)a;
	}

	internal static void ClearSearchResults(DSearchResults* a)
	{
		ResetSearchResults(a);
	}

	internal static int AddSearchIndex(dtsSearchFilter* a, sbyte* indexPath)
	{
		if (*(void**)a == null)
			*(void**)a = dtsSF_Alloc();
		return dtsSF_AddIndex(*(void**)a, indexPath);
	}

	internal static void* GetSearchFilterHandle(dtsSearchFilter* a)
	{
		return *(void**)a;
	}

	internal static dtsSearchFilter* CreateSearchFilter(dtsSearchFilter* a)
	{
		*(void**)a = dtsSF_Alloc();
		return a;
	}

	internal static void OnJobMessage(DJobBase* a, dtsMessage* b)
	{
	}

	internal static int FindFieldIndex(DFieldSet* a, sbyte* fieldName)
	{
		for (int i = 0; i < GetStringSetLength((DStringSet*)a); i += 2)
		{
			if (_stricmp(fieldName, GetStringSetItemAt((DStringSet*)a, i)) == 0)
				return i;
		}
		return -1;
	}

	internal static void AddFieldValue(DFieldSet* a, sbyte* name, int value)
	{
		AppendToStringSet((DStringSet*)a, name, -1);
		AppendToStringSet((DStringSet*)a, value);
	}

	internal static DFieldSet* InitFieldSet(DFieldSet* a)
	{
		InitStringSet((DStringSet*)a);
		return a;
	}

	internal static void GetStringSetItem(DStringSetProperty* a, int i, DString* dest)
	{
		AssignString(dest, GetStringSetItemAt((DStringSet*)a, i));
	}

	internal static int FindStringSetIndex(DStringSetProperty* a, sbyte* fn)
	{
		for (int i = 0; i < GetStringSetLength((DStringSet*)a); i += 2)
		{
			if (_stricmp(fn, GetStringSetItemAt((DStringSet*)a, i)) == 0)
				return i;
		}
		return -1;
	}

	internal static sbyte* GetStringSetItemText(DStringSetProperty* a, int i)
	{
		return GetStringSetItemAt((DStringSet*)a, i);
	}

	internal static DStringProperty* AssignStringProperty(DStringProperty* a, DStringProperty* other)
	{
		AssignString((DString*)a, (DString*)other);
		MarkPropertyChanged(a);
		return a;
	}

	internal static dtsBookMark* CopyBookMark(dtsBookMark* a, dtsBookMark* other)
	{
		memmove(a, other, 24ul);
		return a;
	}

	internal static int GetInputStreamStatus(dtsInputStream* a)
	{
		return 1;
	}

	internal static dtsRecognitionSignature* CopyRecognitionSignature(dtsRecognitionSignature* a, dtsRecognitionSignature* other)
	{
		memmove(a, other, 24ul);
		return a;
	}

	internal static dtsViewerInfo* CopyViewerInfo(dtsViewerInfo* a, dtsViewerInfo* other)
	{
		memmove(a, other, 352ul);
		return a;
	}

	internal static void CopyDataSource(dtsDataSource* a, dtsDataSource* other)
	{
		CopySizedStruct(a, other, 96);
	}

	internal static void CopyEngineFunctions(dtsEngineFunctions* a, dtsEngineFunctions* other)
	{
		memmove(a, other, 952ul);
	}

	internal static void CopyDataSourceFileInfo(dtsDataSourceFileInfo* a, dtsDataSourceFileInfo* other)
	{
		CopySizedStruct(a, other, 96);
	}

	internal static void CopyDataSourceWithDefault(dtsDataSource* dest, dtsDataSource* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	internal static void CopyDataSourceFileInfoWithDefault(dtsDataSourceFileInfo* dest, dtsDataSourceFileInfo* source, int defaultSize)
	{
		CopySizedStruct(dest, source, defaultSize);
	}

	/// <summary>
	/// Stores a new GC handle for <paramref name="target"/> in the slot.
	/// </summary>
	private static void AllocHandle(void* slot, object target)
	{
		*(IntPtr*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(target));
	}

	/// <summary>
	/// Frees the GC handle held in the slot and clears the slot.
	/// </summary>
	private static void FreeHandle(void* slot)
	{
		GCHandle.FromIntPtr(*(IntPtr*)slot).Free();
		*(IntPtr*)slot = IntPtr.Zero;
	}

	private static object GetHandleTarget(void* slot)
	{
		return GCHandle.FromIntPtr(*(IntPtr*)slot).Target;
	}

	private static void SetHandleTarget(void* slot, object target)
	{
		GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)slot);
		handle.Target = target;
	}

	internal static GcHandleHolder* AllocateStreamHandle(GcHandleHolder* a, Stream t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static GcHandleHolder* CopyStreamHandle(GcHandleHolder* a, GcHandleHolder* r)
	{
		AllocHandle(a, GetHandleTarget(r));
		return a;
	}

	internal static void FreeStreamHandle(GcHandleHolder* a)
	{
		FreeHandle(a);
	}

	internal static GcHandleHolder* AssignStreamHandle(GcHandleHolder* a, GcHandleHolder* r)
	{
		SetHandleTarget(a, (Stream)GetHandleTarget(r));
		return a;
	}

	internal static TokenHandle* AllocateByteArrayHandle(TokenHandle* a, byte[] t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static void FreeByteArrayHandle(TokenHandle* a)
	{
		FreeHandle(a);
	}

	internal static TokenHandle* AssignByteArrayHandle(TokenHandle* a, TokenHandle* r)
	{
		SetHandleTarget(a, (byte[])GetHandleTarget(r));
		return a;
	}

	internal static Stream GetStreamFromHandle(GcHandleHolder* a)
	{
		return (Stream)GetHandleTarget(a);
	}

	internal static byte[] GetByteArrayFromHandle(TokenHandle* a)
	{
		return (byte[])GetHandleTarget(a);
	}

	internal static string GetStringPropertyValue(DStringProperty* a)
	{
		return ToManagedString((DString*)a);
	}

	internal static void* DeleteOptions(DOptions* a, uint flags)
	{
		DestroyOptions(a);
		if ((flags & 1u) != 0u)
			delete(a);
		return a;
	}

	internal static void* DeleteErrorInfo(dtsErrorInfo* a, uint flags)
	{
		DestroyErrorInfo(a);
		if ((flags & 1u) != 0u)
			delete(a);
		return a;
	}

	internal static void OnApiIndexProgress(InternalApiIndexJob.CApiIndexJob* a, dtsIndexProgressInfo* b)
	{
	}

	internal static void OnApiMergeStatus(InternalApiIndexJob.CApiIndexJob* a, dtsMergeStatusInfo* b)
	{
	}

	internal static void OnApiVerifyStatus(InternalApiIndexJob.CApiIndexJob* a, dtsVerifyStatusInfo* b)
	{
	}

	internal static void OnApiJobComplete(InternalApiIndexJob.CApiIndexJob* a)
	{
	}

	internal static GcHandleHolder* AllocateNullStreamHandle(GcHandleHolder* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static Stream ReadStreamHandle(GcHandleHolder* a)
	{
		return (Stream)GetHandleTarget(a);
	}

	internal static TokenHandle* AllocateNullByteArrayHandle(TokenHandle* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static TokenHandle* SetByteArrayHandle(TokenHandle* a, byte[] t)
	{
		SetHandleTarget(a, t);
		return a;
	}

	internal static GcHandleGuard* AllocateNullDataSourceHandle(GcHandleGuard* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static GcHandleGuard* AllocateDataSourceHandle(GcHandleGuard* a, DataSource t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static GcHandleGuard* CopyDataSourceHandle(GcHandleGuard* a, GcHandleGuard* r)
	{
		AllocHandle(a, GetHandleTarget(r));
		return a;
	}

	internal static void FreeDataSourceHandle(GcHandleGuard* a)
	{
		FreeHandle(a);
	}

	internal static GcHandleGuard* AssignDataSourceHandle(GcHandleGuard* a, GcHandleGuard* r)
	{
		SetHandleTarget(a, (DataSource)GetHandleTarget(r));
		return a;
	}

	internal static DataSource GetDataSource(GcHandleGuard* a)
	{
		return (DataSource)GetHandleTarget(a);
	}

	internal static GcHandleBoxA* AllocateNullIndexStatusHandle(GcHandleBoxA* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static GcHandleBoxA* AllocateIndexStatusHandler(GcHandleBoxA* a, IIndexStatusHandler t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static GcHandleBoxA* CopyIndexStatusHandler(GcHandleBoxA* a, GcHandleBoxA* r)
	{
		AllocHandle(a, GetHandleTarget(r));
		return a;
	}

	internal static void FreeIndexStatusHandler(GcHandleBoxA* a)
	{
		FreeHandle(a);
	}

	internal static GcHandleBoxA* AssignIndexStatusHandler(GcHandleBoxA* a, GcHandleBoxA* r)
	{
		SetHandleTarget(a, (IIndexStatusHandler)GetHandleTarget(r));
		return a;
	}

	internal static IIndexStatusHandler GetIndexStatusHandler(GcHandleBoxA* a)
	{
		return (IIndexStatusHandler)GetHandleTarget(a);
	}

	internal static IIndexStatusHandler ReadIndexStatusHandler(GcHandleBoxA* a)
	{
		return (IIndexStatusHandler)GetHandleTarget(a);
	}

	internal static MarkerHandle* AllocateNullProgressHandle(MarkerHandle* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static MarkerHandle* AllocateIndexProgressHandle(MarkerHandle* a, IndexProgressInfo t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static void FreeIndexProgressHandle(MarkerHandle* a)
	{
		FreeHandle(a);
	}

	internal static MarkerHandle* SetIndexProgressInfo(MarkerHandle* a, IndexProgressInfo t)
	{
		SetHandleTarget(a, t);
		return a;
	}

	internal static MarkerHandle* AssignIndexProgressHandle(MarkerHandle* a, MarkerHandle* r)
	{
		SetHandleTarget(a, (IndexProgressInfo)GetHandleTarget(r));
		return a;
	}

	internal static IndexProgressInfo GetIndexProgressInfo(MarkerHandle* a)
	{
		return (IndexProgressInfo)GetHandleTarget(a);
	}

	internal static IndexProgressInfo ReadIndexProgressInfo(MarkerHandle* a)
	{
		return (IndexProgressInfo)GetHandleTarget(a);
	}

	internal static CookieHandle* AllocateNullFileInfoHandle(CookieHandle* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static CookieHandle* AllocateIndexFileInfoHandle(CookieHandle* a, IndexFileInfo t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static void FreeIndexFileInfoHandle(CookieHandle* a)
	{
		FreeHandle(a);
	}

	internal static CookieHandle* SetIndexFileInfo(CookieHandle* a, IndexFileInfo t)
	{
		SetHandleTarget(a, t);
		return a;
	}

	internal static CookieHandle* AssignIndexFileInfoHandle(CookieHandle* a, CookieHandle* r)
	{
		SetHandleTarget(a, (IndexFileInfo)GetHandleTarget(r));
		return a;
	}

	internal static IndexFileInfo GetIndexFileInfo(CookieHandle* a)
	{
		return (IndexFileInfo)GetHandleTarget(a);
	}

	internal static InternalApiIndexJob.CJobStatus* GetJobStatusPointer(JobStatusPtr* a)
	{
		return *(InternalApiIndexJob.CJobStatus**)a;
	}

	internal static InternalApiIndexJob.CJobStatus* ReadJobStatusPointer(JobStatusPtr* a)
	{
		return *(InternalApiIndexJob.CJobStatus**)a;
	}

	internal static DataSource ReadDataSource(GcHandleGuard* a)
	{
		return (DataSource)GetHandleTarget(a);
	}

	internal static void* DeleteJobStatus(InternalApiIndexJob.CJobStatus* a, uint flags)
	{
		DestroyJobStatus(a);
		if ((flags & 1u) != 0u)
			delete(a);
		return a;
	}

	internal static void DestroyCriticalSection(DCriticalSection* a)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
	}

	internal static DCriticalSection* CreateCriticalSection(DCriticalSection* a)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)a);
		return a;
	}

	internal static DOptions* GetOptions(OptionsPtr* a)
	{
		return *(DOptions**)a;
	}

	internal static void* GetSearchIndexPath(dtsSearchFilter* a, int iIndex)
	{
		return dtsSF_GetIndexPath(*(void**)a, iIndex);
	}

	internal static void* GetSearchItems(dtsSearchFilter* a, int iIndex)
	{
		return dtsSF_GetItems(*(void**)a, iIndex);
	}

	internal static int WriteSearchFilter(dtsSearchFilter* a, sbyte* name)
	{
		void* handle = *(void**)a;
		if (handle != null)
			return dtsSF_Write(handle, name);
		return -1;
	}

	internal static int CompareSearchFilters(dtsSearchFilter* a, dtsSearchFilter* other)
	{
		return dtsSF_Equals(*(void**)a, *(void**)other);
	}

	internal static void OrSearchFilters(dtsSearchFilter* a, dtsSearchFilter* other)
	{
		dtsSF_Or(*(void**)a, *(void**)other);
	}

	internal static void AndNotSearchFilters(dtsSearchFilter* a, dtsSearchFilter* other)
	{
		dtsSF_AndNot(*(void**)a, *(void**)other);
	}

	internal static void AndSearchFilters(dtsSearchFilter* a, dtsSearchFilter* other)
	{
		dtsSF_And(*(void**)a, *(void**)other);
	}

	internal static void SelectItemsFromSearch(dtsSearchFilter* a, int iIndex, dtsSearchJob* searchJob, int fSelected)
	{
		void* handle = *(void**)a;
		if (handle != null)
			dtsSF_SelectItemsBySearch(handle, iIndex, searchJob, fSelected);
	}

	internal static void SetSearchSelections(dtsSearchFilter* a, int iIndex, uint* idList, uint idCount, int fSelected)
	{
		void* handle = *(void**)a;
		if (handle != null)
			dtsSF_SetSelections(handle, iIndex, idList, idCount, fSelected);
	}

	internal static void SelectItemRange(dtsSearchFilter* a, int iIndex, uint firstId, uint lastId, int fSelected)
	{
		void* handle = *(void**)a;
		if (handle != null)
			dtsSF_SelectItems(handle, iIndex, firstId, lastId, fSelected);
	}

	internal static void SelectNoItems(dtsSearchFilter* a, int iIndex)
	{
		void* handle = *(void**)a;
		if (handle != null)
			dtsSF_SelectNone(handle, iIndex);
	}

	internal static void SelectAllItems(dtsSearchFilter* a, int iIndex)
	{
		void* handle = *(void**)a;
		if (handle != null)
			dtsSF_SelectAll(handle, iIndex);
	}

	internal static dtsSearchFilter* AssignSearchFilter(dtsSearchFilter* a, dtsSearchFilter* other)
	{
		*(void**)a = dtsSF_Copy(*(void**)other);
		return a;
	}

	internal static void ReplaceSearchFilter(dtsSearchFilter* a, dtsSearchFilter* other)
	{
		void* handle = *(void**)a;
		if (handle != null)
		{
			*(void**)a = null;
			dtsSF_Free(handle);
		}
		*(void**)a = dtsSF_Copy(*(void**)other);
	}

	internal static int GetSearchIndexCount(dtsSearchFilter* a)
	{
		return dtsSF_GetIndexCount(*(void**)a);
	}

	internal static void DeleteSearchJobStatus(SearchJobStatus* a)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
	}

	internal static void OnNetSearchMessage(NetSearchJob* a, dtsMessage* msg)
	{
		HandleSearchMessage((DSearchJob*)a, msg);
	}

	internal static GcHandleBoxB* AllocateNullSearchHandler(GcHandleBoxB* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static GcHandleBoxB* AllocateSearchStatusHandler(GcHandleBoxB* a, ISearchStatusHandler t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static GcHandleBoxB* CopySearchStatusHandler(GcHandleBoxB* a, GcHandleBoxB* r)
	{
		AllocHandle(a, GetHandleTarget(r));
		return a;
	}

	internal static void FreeSearchStatusHandler(GcHandleBoxB* a)
	{
		FreeHandle(a);
	}

	internal static GcHandleBoxB* SetSearchStatusHandler(GcHandleBoxB* a, ISearchStatusHandler t)
	{
		SetHandleTarget(a, t);
		return a;
	}

	internal static GcHandleBoxB* AssignSearchStatusHandler(GcHandleBoxB* a, GcHandleBoxB* r)
	{
		SetHandleTarget(a, (ISearchStatusHandler)GetHandleTarget(r));
		return a;
	}

	internal static ISearchStatusHandler GetSearchStatusHandler(GcHandleBoxB* a)
	{
		return (ISearchStatusHandler)GetHandleTarget(a);
	}

	internal static ISearchStatusHandler ReadSearchStatusHandler(GcHandleBoxB* a)
	{
		return (ISearchStatusHandler)GetHandleTarget(a);
	}

	internal static ReferenceHandle* AllocateNullResultsItemHandle(ReferenceHandle* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static void FreeResultsItemHandle(ReferenceHandle* a)
	{
		FreeHandle(a);
	}

	internal static ReferenceHandle* SetResultsItem(ReferenceHandle* a, SearchResultsItem t)
	{
		SetHandleTarget(a, t);
		return a;
	}

	internal static SearchResultsItem GetResultsItem(ReferenceHandle* a)
	{
		return (SearchResultsItem)GetHandleTarget(a);
	}

	internal static SearchResultsItem ReadResultsItem(ReferenceHandle* a)
	{
		return (SearchResultsItem)GetHandleTarget(a);
	}

	internal static GcHandleBoxC* AllocateNullSearchHandler2(GcHandleBoxC* a)
	{
		AllocHandle(a, null);
		return a;
	}

	internal static GcHandleBoxC* AllocateSearchStatusHandler2(GcHandleBoxC* a, ISearchStatusHandler2 t)
	{
		AllocHandle(a, t);
		return a;
	}

	internal static GcHandleBoxC* CopySearchStatusHandler2(GcHandleBoxC* a, GcHandleBoxC* r)
	{
		AllocHandle(a, GetHandleTarget(r));
		return a;
	}

	internal static void FreeSearchStatusHandler2(GcHandleBoxC* a)
	{
		FreeHandle(a);
	}

	internal static GcHandleBoxC* SetSearchStatusHandler2(GcHandleBoxC* a, ISearchStatusHandler2 t)
	{
		SetHandleTarget(a, t);
		return a;
	}

	internal static GcHandleBoxC* AssignSearchStatusHandler2(GcHandleBoxC* a, GcHandleBoxC* r)
	{
		SetHandleTarget(a, (ISearchStatusHandler2)GetHandleTarget(r));
		return a;
	}

	internal static ISearchStatusHandler2 GetSearchStatusHandler2(GcHandleBoxC* a)
	{
		return (ISearchStatusHandler2)GetHandleTarget(a);
	}

	internal static ISearchStatusHandler2 ReadSearchStatusHandler2(GcHandleBoxC* a)
	{
		return (ISearchStatusHandler2)GetHandleTarget(a);
	}

	internal static bool HasSearchIndexes(dtsSearchFilter* a)
	{
		return dtsSF_GetIndexCount(*(void**)a) > 0;
	}

	internal static int IsSearchFilterSet(dtsSearchFilter* a)
	{
		return *(void**)a != null ? 1 : 0;
	}

	internal static DWString* AppendWideCharFromByte(DWString* a, sbyte c)
	{
		AppendWideCharCore(a, (char)(byte)c);
		return a;
	}

	internal static int GetSearchResultAt(DSearchResults* a, int i)
	{
		return GetSearchResultDocId(a, i);
	}

	internal static void debugLog(sbyte* s)
	{
		if (gfLoggingEnabled != 0 && !strIsBlank(s))
			dtssAddToLog(s);
	}

	internal static void ReleaseJobOptions(dtsJobOptions* a)
	{
		void* handle = *(void**)a;
		if (handle != null)
		{
			dtsJO_Free(handle);
			*(void**)a = null;
		}
	}

	internal static void SetJobOptions(dtsJobOptions* a, dtsOptions* options)
	{
		void* handle = *(void**)a;
		if (handle != null)
		{
			dtsJO_Free(handle);
			*(void**)a = null;
		}
		*(void**)a = dtsJO_Create(options);
	}

	internal static void GetJobOptions(dtsJobOptions* a, dtsOptions* options)
	{
		void* handle = *(void**)a;
		if (handle != null)
			dtsJO_GetOptions(handle, options);
	}

	internal static DAllocHandler* CopyAllocHandler(DAllocHandler* a, DAllocHandler* other)
	{
		*(byte*)a = *(byte*)other;
		return a;
	}

	internal static void AssignAllocHandler(DAllocHandler* a, DAllocHandler* other)
	{
		*(byte*)a = *(byte*)other;
	}

	internal static void* DeleteWordListBuilder(dtsWordListBuilder* a, uint flags)
	{
		dtsWLB_Free(*(void**)a);
		if ((flags & 1u) != 0u)
			delete(a);
		return a;
	}

	internal static void SetWordListFlags(dtsWordListBuilder* a, int wordListBuilderFlags)
	{
		dtsWLB_SetFlags(*(void**)a, wordListBuilderFlags);
	}

	internal static void GetWordListField(dtsWordListBuilder* a, int iWord, sbyte* buf, int bufSize)
	{
		dtsWLB_GetField(*(void**)a, iWord, buf, bufSize);
	}

	internal static void GetWordListWord(dtsWordListBuilder* a, int iWord, sbyte* buf, int bufSize, int* count, int* docCount)
	{
		dtsWLB_GetWord2(*(void**)a, iWord, buf, bufSize, count, docCount);
	}

	internal static void FreeWordList(dtsWordListBuilder* a)
	{
		dtsWLB_Free(*(void**)a);
	}

	internal static bool SortWordList(dtsWordListBuilder* a, int sortFlags)
	{
		return dtsWLB_Sort(*(void**)a, sortFlags);
	}

	internal static void ListWordListFields(dtsWordListBuilder* a, int maxCount)
	{
		dtsWLB_ListFields(*(void**)a, maxCount);
	}

	internal static void SetWordListFilter(dtsWordListBuilder* a, void* hFilter)
	{
		dtsWLB_SetSearchFilter(*(void**)a, hFilter);
	}

	internal static void ListWordListFieldValues(dtsWordListBuilder* a, sbyte* fieldName, sbyte* toMatch, int maxWords)
	{
		dtsWLB_ListFieldValues(*(void**)a, fieldName, toMatch, maxWords);
	}

	internal static void ListWordListMatches(dtsWordListBuilder* a, sbyte* toMatch, int maxWords, int searchFlags, int fuzziness)
	{
		dtsWLB_ListMatchingWords(*(void**)a, toMatch, maxWords, searchFlags, fuzziness);
	}

	internal static int GetWordListCount(dtsWordListBuilder* a)
	{
		return dtsWLB_GetCount(*(void**)a);
	}

	internal static void ListWordListWords(dtsWordListBuilder* a, sbyte* cursorWord, int aRange)
	{
		dtsWLB_ListWords(*(void**)a, cursorWord, aRange);
	}

	internal static int GetWordListLastError(dtsWordListBuilder* a)
	{
		return dtsWLB_GetLastError(*(void**)a);
	}
}
