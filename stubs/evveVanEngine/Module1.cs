// Stand-in for the native evveVan engine: the native functions the wrapper calls (C runtime and Win32
// helpers, strings, string sets, error info, results, filters, word lists, reports), in managed code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal unsafe partial class Module1
{
	internal static int CounterValue;
	internal static int CounterBase;
	internal static int gfLoggingEnabled;
	private static readonly Dictionary<string, IntPtr> pool = new Dictionary<string, IntPtr>();

	// memory and handles
	internal static void* @new(ulong size)
	{
		byte* p = (byte*)Marshal.AllocHGlobal((IntPtr)(long)size);
		for (ulong i = 0; i < size; i++) p[i] = 0;
		return p;
	}
	internal static void delete(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }
	internal static void FreeMemory(void* p) { delete(p); }
	internal static void memmove(void* dest, void* source, ulong count) { Buffer.MemoryCopy(source, dest, count, count); }
	internal static void* Handle(object target) { return (void*)GCHandle.ToIntPtr(GCHandle.Alloc(target)); }
	internal static T Target<T>(void* handle) where T : class { return handle == null ? null : (T)GCHandle.FromIntPtr((IntPtr)handle).Target; }
	internal static T Target<T>(long handle) where T : class { return Target<T>((void*)handle); }
	internal static void Release(void* handle) { if (handle != null) GCHandle.FromIntPtr((IntPtr)handle).Free(); }
	internal static void CopyBuffer(std.NativeRecordA* a, std.NativeRecordA* b) { *a = *b; }
	internal static void CopyLocale(std.NativeRecordB* a, std.NativeRecordB* b) { *a = *b; }
	internal static bool LoadEngine() { return true; }
	internal static void dtssAddToLog(sbyte* s) { Console.Error.WriteLine(ToManagedString(s)); }
	internal static void GetEngineVersion(int* major, int* minor, int* build) { *major = 2; *minor = 0; *build = 4800; }

	// strings: UTF-8, a string handed out stays valid (one copy of each text)
	internal static sbyte* Native(string s)
	{
		if (s == null) return null;
		lock (pool)
		{
			IntPtr p;
			if (!pool.TryGetValue(s, out p))
			{
				byte[] bytes = Encoding.UTF8.GetBytes(s + "\0");
				p = Marshal.AllocHGlobal(bytes.Length);
				Marshal.Copy(bytes, 0, p, bytes.Length);
				pool[s] = p;
			}
			return (sbyte*)p;
		}
	}
	internal static string ToManagedString(sbyte* s)
	{
		if (s == null) return null;
		int n = 0;
		while (s[n] != 0) n++;
		return Encoding.UTF8.GetString((byte*)s, n);
	}
	internal static string ToManagedString(DString* a) { return ToManagedString(a->text); }
	private static string Text(char* s) { return s == null ? null : new string(s); }
	private static void CopyOut(string s, sbyte* buf, long bufSize)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
		long n = Math.Min(bytes.Length, bufSize - 1);
		for (int i = 0; i < n; i++) buf[i] = (sbyte)bytes[i];
		buf[n] = 0;
	}
	internal static void InitStringBuffer(DString* a) { a->text = Native(""); }
	internal static void FreeStringBuffer(DString* a) { a->text = null; }
	internal static void ClearString(DString* a, bool freeBuffer) { a->text = Native(""); }
	internal static void AssignString(DString* a, sbyte* s) { a->text = Native(ToManagedString(s) ?? ""); }
	internal static void AssignString(DString* a, DString* other) { a->text = other->text; }
	internal static void AssignBytes(DString* a, sbyte* source, long bytes) { a->text = Native(Encoding.UTF8.GetString((byte*)source, (int)bytes)); }
	internal static void AppendCharacter(DString* a, sbyte c) { a->text = Native(ToManagedString(a->text) + (char)(byte)c); }
	internal static int CompareString(DString* a, sbyte* other) { return string.CompareOrdinal(ToManagedString(a->text), ToManagedString(other)); }
	internal static long FindSubstring(DString* a, sbyte* substr, long start) { return (ToManagedString(a->text) ?? "").IndexOf(ToManagedString(substr), (int)start, StringComparison.Ordinal); }
	internal static void MarkPropertyChanged(DStringProperty* a) { }
	internal static void InitWideStringBuffer(DWString* a) { a->text = (char*)@new(2); }
	internal static void FreeWideStringBuffer(DWString* a) { delete(a->text); a->text = null; }
	internal static void DestroyWideString(DWString* a) { FreeWideStringBuffer(a); }
	internal static void AppendWideChar(DWString* a, int c) { AppendWideCharCore(a, (char)c); }
	internal static void AppendWideCharCore(DWString* a, char c)
	{
		string s = Text(a->text) + c;
		char* p = (char*)@new((ulong)(s.Length + 1) * 2);
		for (int i = 0; i < s.Length; i++) p[i] = s[i];
		delete(a->text);
		a->text = p;
	}
	internal static bool strIsBlank(sbyte* s) { return string.IsNullOrWhiteSpace(ToManagedString(s)); }
	internal static bool strIsBlank(char* s) { return string.IsNullOrWhiteSpace(Text(s)); }
	internal static bool strIsLowChars(byte* s, long len)
	{
		for (long i = 0; i < len; i++) if (s[i] >= 128) return false;
		return true;
	}
	internal static void Ascii_strupr(sbyte* s) { for (; *s != 0; s++) *s = AsciiToUpper(*s); }
	internal static int _stricmp(sbyte* a, sbyte* b) { return string.Compare(ToManagedString(a), ToManagedString(b), StringComparison.OrdinalIgnoreCase); }
	internal static int HasDrivePrefix(sbyte* s) { return HasDrivePrefix(ToManagedString(s)); }
	internal static int HasDrivePrefix(char* s) { return HasDrivePrefix(Text(s)); }
	private static int HasDrivePrefix(string s) { return s.Length > 1 && s[1] == ':' && char.IsLetter(s[0]) ? 1 : 0; }
	internal static int HasPathSeparator(sbyte* s) { return ToManagedString(s).IndexOfAny(new[] { '/', '\\' }) >= 0 ? 1 : 0; }
	internal static int HasPathSeparator(char* s) { return Text(s).IndexOfAny(new[] { '/', '\\' }) >= 0 ? 1 : 0; }
	internal static int HasRelativePrefix(sbyte* s) { return ToManagedString(s).StartsWith(".") ? 1 : 0; }
	internal static int HasRelativePrefix(char* s) { return Text(s).StartsWith(".") ? 1 : 0; }

	// numbers
	private static int ToAscii(ulong v, bool negative, sbyte* buf, ulong size, int radix)
	{
		string digits = "";
		do { digits = "0123456789abcdefghijklmnopqrstuvwxyz"[(int)(v % (ulong)radix)] + digits; v /= (ulong)radix; } while (v != 0);
		if (negative) digits = "-" + digits;
		if ((ulong)digits.Length >= size) return 34;
		CopyOut(digits, buf, (long)size);
		return 0;
	}
	internal static int _itoa_s(int v, sbyte* buf, ulong size, int radix) { return radix == 10 ? _i64toa_s(v, buf, size, radix) : ToAscii((uint)v, false, buf, size, radix); }
	internal static int _ultoa_s(uint v, sbyte* buf, ulong size, int radix) { return ToAscii(v, false, buf, size, radix); }
	internal static int _ui64toa_s(ulong v, sbyte* buf, ulong size, int radix) { return ToAscii(v, false, buf, size, radix); }
	internal static int _i64toa_s(long v, sbyte* buf, ulong size, int radix) { return radix == 10 && v < 0 ? ToAscii((ulong)-v, true, buf, size, radix) : ToAscii((ulong)v, false, buf, size, radix); }
	internal static void strFormatNumI32(int v, sbyte* buf, ulong nChars, int padChar, int radix)
	{
		_itoa_s(v, buf, 64, radix);
		CopyOut(ToManagedString(buf).PadLeft((int)nChars, (char)padChar), buf, 64);
	}

	// files and dates
	internal static uint GetFileAttributesOf(sbyte* fn)
	{
		string path = ToManagedString(fn);
		return Directory.Exists(path) ? 16u : File.Exists(path) ? 128u : uint.MaxValue;
	}
	internal static void CloseFileHandle(DFile* a) { }
	internal static void SetFilenamePath(DFilename* a, DString* path) { }
	internal static void SetFilenameTail(DFilename* a, DString* tail) { }
	internal static bool HasValidDate(dtsFileDate* d) { return d->year > 0 && d->month >= 1 && d->month <= 12 && d->day >= 1 && d->day <= 31; }
	internal static bool HasValidTime(dtsFileDate* d) { return d->hour < 24 && d->minute < 60 && d->second < 60; }
	internal static bool AreFileDatesEqual(dtsFileDate* a, dtsFileDate* b) { return a->year == b->year && a->month == b->month && a->day == b->day && a->hour == b->hour && a->minute == b->minute && a->second == b->second; }
	internal static long _time64(long* t)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (t != null) *t = now;
		return now;
	}
	internal static int _gmtime64_s(tm* t, long* time)
	{
		DateTime d = DateTimeOffset.FromUnixTimeSeconds(*time).UtcDateTime;
		*t = new tm { tm_sec = d.Second, tm_min = d.Minute, tm_hour = d.Hour, tm_mday = d.Day, tm_mon = d.Month - 1, tm_year = d.Year - 1900, tm_wday = (int)d.DayOfWeek, tm_yday = d.DayOfYear - 1 };
		return 0;
	}
	internal static int ResizeBuffer(DataBuffer* a, long newSize)
	{
		void* data = @new((ulong)newSize);
		memmove(data, a->data, (ulong)Math.Min(a->size, newSize));
		delete(a->data);
		a->data = data;
		a->size = newSize;
		return 0;
	}

	// critical sections
	internal static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* a) { AllocHandle(a, new object()); }
	internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* a) { FreeHandle(a); }
	internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* a) { Monitor.Enter(GetHandleTarget(a)); }
	internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* a) { Monitor.Exit(GetHandleTarget(a)); }
	internal static void InitUnicodeWinApi(CUnicodeWinApi* a) { }

	// string sets: the count, and a handle to the items
	private static List<string> Items(DStringSet* a)
	{
		if (a->apih == null) AllocHandle(&a->apih, new List<string>());
		return (List<string>)GetHandleTarget(&a->apih);
	}
	internal static void InitStringSet(DStringSet* a) { a->count = 0; AllocHandle(&a->apih, new List<string>()); }
	internal static void ClearStringSet(DStringSet* a) { Items(a).Clear(); a->count = 0; }
	internal static void AppendToStringSet(DStringSet* a, sbyte* s, int len)
	{
		string text = ToManagedString(s);
		Items(a).Add(len < 0 ? text : text.Substring(0, len));
		a->count++;
	}
	internal static void AppendToStringSet(DStringSet* a, int value) { Items(a).Add(value.ToString(CultureInfo.InvariantCulture)); a->count++; }
	internal static void CopyStringSetItems(DStringSet* a, DStringSet* other)
	{
		Items(a).Clear();
		Items(a).AddRange(Items(other));
		a->count = other->count;
	}
	internal static int FindStringSetItem(DStringSet* a, sbyte* s) { return Items(a).FindIndex(x => string.Equals(x, ToManagedString(s), StringComparison.OrdinalIgnoreCase)); }
	internal static sbyte* GetStringSetItemAt(DStringSet* a, int i) { return Native(Items(a)[i]); }
	internal static sbyte* GetStringSetBuffer(DStringSet* a) { return Native(string.Join("\0", Items(a))); }
	private static List<string> Items(DWStringSet* a) { return Items((DStringSet*)a); }
	internal static void AppendToWideStringSet(DWStringSet* a, sbyte* s) { Items(a).Add(ToManagedString(s)); a->count++; }
	internal static void AppendWideCharsToStringSet(DWStringSet* a, char* s, int len) { Items(a).Add(len < 0 ? Text(s) : new string(s, 0, len)); a->count++; }

	// error info: a handle to the list of errors
	internal static dtsErrorInfo* ConstructErrorInfo(dtsErrorInfo* a, int maxErrors, int maxMessage)
	{
		AllocHandle(a, new List<string[]>());
		return a;
	}
	internal static void DestroyErrorInfo(dtsErrorInfo* a) { FreeHandle(a); }
	private static List<string[]> Errors(dtsErrorInfo* a) { return (List<string[]>)GetHandleTarget(a); }
	internal static void HandleError(dtsErrorInfo* a, int code, sbyte* message, sbyte* arg1, sbyte* arg2)
	{
		HandleError(a, code, ToManagedString(message), ToManagedString(arg1), ToManagedString(arg2));
	}
	internal static void HandleError(dtsErrorInfo* a, int code, string message, string arg1 = null, string arg2 = null)
	{
		Errors(a).Add(new[] { code.ToString(CultureInfo.InvariantCulture), message, arg1, arg2 });
	}
	internal static void ClearErrors(dtsErrorInfo* a) { Errors(a).Clear(); }
	internal static int GetErrorCount(dtsErrorInfo* a) { return Errors(a).Count; }
	internal static int GetErrorCode(dtsErrorInfo* a, int i) { return int.Parse(Errors(a)[i][0], CultureInfo.InvariantCulture); }
	internal static sbyte* GetErrorMessage(dtsErrorInfo* a, int i) { return Native(Errors(a)[i][1]); }
	internal static sbyte* GetErrorArg1(dtsErrorInfo* a, int i) { return Native(Errors(a)[i][2]); }
	internal static sbyte* GetErrorArg2(dtsErrorInfo* a, int i) { return Native(Errors(a)[i][3]); }

	// search results: a handle to the found documents
	internal static DSearchResults* ConstructSearchResults(DSearchResults* a, int maxCount, int flags)
	{
		AllocHandle(a, new EngineResults());
		return a;
	}
	internal static void DestroySearchResults(DSearchResults* a) { FreeHandle(a); }
	internal static EngineResults Results(DSearchResults* a) { return (EngineResults)GetHandleTarget(a); }
	internal static void ResetSearchResults(DSearchResults* a) { Results(a).Docs.Clear(); }
	internal static int GetResultCount(dtsSearchResults* a) { return a == null ? 0 : Results((DSearchResults*)a).Docs.Count; }
	internal static int GetTotalHitCount(dtsSearchResults* a) { return a == null ? 0 : Results((DSearchResults*)a).Docs.Sum(d => d.HitCount); }
	internal static int GetSearchResultDocId(DSearchResults* a, int i) { return Results(a).Docs[i].DocId; }

	// other native objects the wrapper hands on
	internal static void* ConstructConvertJob(CInternalApiConvertJob* a) { return a; }
	internal static void DestroyJobStatus(InternalApiIndexJob.CJobStatus* a) { }
	internal static void DestroyOptions(DOptions* a) { if (a->apih != null) FreeHandle(a); }
	internal static void CopyCrashHandlerInfoFrom(DCrashHandlerInfo* a, dtsCrashHandlerInfo* b) { }
	internal static void HandleSearchMessage(DSearchJob* a, dtsMessage* msg) { }
	internal static sbyte* ComputeItemTitle(dtsSearchResultsItem* item, int fPdfTitleAsName, int fHtmlTitleAsName) { return Native(""); }
	internal static void* dtsJO_Create(dtsOptions* options)
	{
		var copy = new byte[sizeof(dtsOptions)];
		Marshal.Copy((IntPtr)options, copy, 0, copy.Length);
		return Handle(copy);
	}
	internal static void dtsJO_Free(void* h) { Release(h); }
	internal static void dtsJO_GetOptions(void* h, dtsOptions* options) { Marshal.Copy(Target<byte[]>(h), 0, (IntPtr)options, sizeof(dtsOptions)); }
}
