/*
 * Wraps a native engine reached through Module1 in managed classes. ApiInitializer runs
 * Module1.LoadEngine during static setup, and ApiObjectCounter keeps one counter per wrapper kind,
 * which Server, SearchResults and FileConverter decrement when explicitly disposed.
 * DisposableObject gives its subclasses a two-phase teardown in which each phase runs at most
 * once. SearchResults, FileConverter and NetJobBase own native objects through raw pointers. Each
 * allocates a raw block, constructs into it, frees the block if construction throws, and destroys
 * and deletes the old object when replacing it. JobErrorInfo copies a native error list into
 * managed tables, and the remaining types are plain data holders and GCHandle slot helpers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using evveVan.Engine;
using System.Collections.Specialized;

/// <summary>
/// Static setup runs in text order. The instance initializer's constructor calls LoadEngine and
/// sets bOK, then bOK = false resets it, then the static constructor body calls LoadEngine again.
/// After setup, bOK therefore holds the static constructor's result, and any later new
/// ApiInitializer() calls LoadEngine once more and overwrites it.
/// </summary>
class ApiInitializer{
 public static ApiInitializer instance = new ApiInitializer();
 public static bool bOK = false;
 static ApiInitializer()
  { bOK = Module1.LoadEngine(); }
 public ApiInitializer() 
  { bOK = Module1.LoadEngine(); }
 /// <summary>
 /// Returns bOK as a one-byte bool; calling it triggers the static setup above if that has not run
 /// yet.
 /// </summary>
 [return: MarshalAs(UnmanagedType.U1)]
 public static bool Loaded() { return bOK; }
}

/// <summary>
/// Process-wide tallies, one int slot per ApiObjectType value below otTypeCount.
/// </summary>
class ApiObjectCounter
{
 public enum ApiObjectType
  {
   otWordListBuilder,	// order matters
   otFileConverter,
   otIndexJob,
   otJobErrorInfo,
   otSearchFilter,
   otSearchJob,
   otSearchReportJob,
   otSearchResults,
   otOptions,
   otServer,
   otIndexCache,
   otListIndexJob,
   /// <summary>
   /// otTypeCount equals the number of real kinds (12) and sizes the count array, so a new kind
   /// must be added above it.
   /// </summary>
   otTypeCount,
   /// <summary>
   /// otTypeFirst aliases the first kind (value 0) and takes no slot of its own.
   /// </summary>
   otTypeFirst = otWordListBuilder
  }
 
 protected static int [] count = new int[(int)ApiObjectType.otTypeCount];

 public static void OnCreate(ApiObjectType type)
  {
   // The unsigned cast rejects negatives as well as too-large values: (uint)-1 is 4294967295,
   // which fails the test, so out-of-range kinds are ignored instead of throwing.
   if ((uint)type < (uint)ApiObjectType.otTypeCount)
	count[(int)type]++;
  }

 public static void OnDelete(ApiObjectType type)
  {
   // Same unsigned bounds check as OnCreate.
   if ((uint)type < (uint)ApiObjectType.otTypeCount)
	 count[(int)type]--;
  }
}

namespace  evveVan.Engine {
 class Converters {
  /// <summary>
  /// A null pointer yields a null string instead of being passed to ToManagedString.
  /// </summary>
  public static unsafe string MakeNetString( SByte *s ) {
   if ( null == s ) {
	return null;
   }
   return Module1.ToManagedString( s );
  }
 }

 /// <summary>
 /// Subclasses override DisposeManagedItems and DisposeUnmanagedItems. The two flags make each
 /// phase run at most once, whichever path reaches it first.
 /// </summary>
 public class DisposableObject : System.IDisposable
 { 
  private bool m_bDisposedManaged;
  private bool m_bDisposedUnmanaged;
  public DisposableObject(){
   m_bDisposedManaged = false;
   m_bDisposedUnmanaged = false;
  }

  /// <summary>
  /// The finalizer passes false, so only the unmanaged phase runs; managed members may already be
  /// finalized at that point.
  /// </summary>
  ~DisposableObject(){
   Dispose(false);
  }

  /// <summary>
  /// Explicit-dispose path: managed items first, then unmanaged. Each flag is set before its
  /// virtual call, so a re-entrant Dispose or an override that throws does not make that phase run
  /// again.
  /// </summary>
  private void DisposeAllItems() {
   if(!m_bDisposedManaged) {
    m_bDisposedManaged = true;
    DisposeManagedItems();
   }
   if(!m_bDisposedUnmanaged) {
    m_bDisposedUnmanaged = true;
    DisposeUnmanagedItems();
   }
  }

  /// <summary>
  /// Finalizer path: unmanaged items only. If explicit disposal already ran this phase, the flag
  /// turns this into a no-op.
  /// </summary>
  private void DisposeFinalItems() {
   if(!m_bDisposedUnmanaged) {
    m_bDisposedUnmanaged = true;
    DisposeUnmanagedItems();
   }
  }

  private void CallDisposeManagedItems() { 
   if(!m_bDisposedManaged) {
    m_bDisposedManaged = true;
    DisposeManagedItems();
   }
  }

  private void CallDisposeUnmanagedItems() { 
   if(!m_bDisposedUnmanaged) {
    m_bDisposedUnmanaged = true;
    DisposeUnmanagedItems();
   }
  }

  /// <summary>
  /// Overrides do their own teardown when disposing is true and must still call this base method so
  /// the guarded phases run.
  /// </summary>
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
   if (disposing) {
    DisposeAllItems();
   } else {
    DisposeFinalItems();
   }
  }

  protected virtual void DisposeManagedItems()
   {
   }

  protected virtual void DisposeUnmanagedItems()
   {
   }

  /// <summary>
  /// After explicit disposal both phases are done, so finalization is suppressed.
  /// </summary>
  public void Dispose() {
   Dispose(true);
   GC.SuppressFinalize(this);
  }
 }
}

namespace std {
 [Microsoft.VisualC.MiscellaneousBits(64)]
 [Microsoft.VisualC.DebugInfoInPDB]
 [System.Runtime.CompilerServices.NativeCppClass]
 internal struct NativeRecordA
 {
  /// <summary>
  /// Assignment for this record goes through Module1.CopyBuffer, target first and source second.
  /// </summary>
  [SpecialName]
  public unsafe static void AssignValue(NativeRecordA* target, NativeRecordA* source) { Module1.CopyBuffer(target, source); }
 }

 [System.Runtime.CompilerServices.NativeCppClass]
 [Microsoft.VisualC.MiscellaneousBits(64)]
 [Microsoft.VisualC.DebugInfoInPDB]
 internal struct NativeRecordB {
  /// <summary>
  /// Same shape as NativeRecordA, but copies through Module1.CopyLocale.
  /// </summary>
  [SpecialName]
  public unsafe static void AssignValue(NativeRecordB* target, NativeRecordB* source) { Module1.CopyLocale(target, source); }
 }
}

namespace evveVan.Engine {
 public partial class Server : IDisposable
 {
  /// <summary>
  /// Decrements the otServer tally in ApiObjectCounter.
  /// </summary>
  private void OnDestroy()
   {
    ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otServer);
   }

  /// <summary>
  /// These fields are read only through the properties below and default to 0 until assigned.
  /// </summary>
  private int m_majorVersion;
  private int m_minorVersion;
  private int m_build;

  public int MajorVersion { get { return m_majorVersion; } }
  public int MinorVersion { get { return m_minorVersion; } }
  public int Build { get { return m_build; } }

 /// <summary>
 /// Only explicit disposal (disposing true) decrements the counter.
 /// </summary>
 protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
  if (disposing) {
   OnDestroy();
  }
 }

public void Dispose() {
 Dispose(true);
 GC.SuppressFinalize(this);
}
 }

 /// <summary>
 /// Copy fills four parallel tables with one entry per error, so index i in each table describes
 /// the same error.
 /// </summary>
 public class JobErrorInfo : DisposableObject
 {
  private int m_count;
  protected StringCollection MessageTable;
  protected StringCollection Arg1Table;
  protected StringCollection Arg2Table;
  protected int [] MessageCodeTable;

  public JobErrorInfo() { }

  public int Count { get {return m_count; } set { m_count = value; } }

  /// <summary>
  /// Indexes at or past Count return null instead of reaching the table; Code returns 0 in the same
  /// case.
  /// </summary>
  public string Message( int iWhichError )
   {
    if (iWhichError < m_count) return MessageTable[iWhichError];
    return null;
   }

  public int Code( int iWhichError )
   {
    if (iWhichError < m_count) return MessageCodeTable[iWhichError];
    return 0;
   }

  public string Arg1( int iWhichError )
   {
    if (iWhichError < m_count) return Arg1Table[iWhichError];
    return null;
   }

  public string Arg2( int iWhichError )
   {
    if (iWhichError < m_count) return Arg2Table[iWhichError];
    return null;
   }

  /// <summary>
  /// A null pointer sets Count to 0 and leaves the old tables in place, hidden by the accessors'
  /// Count check. Otherwise all four tables are rebuilt: with 2 errors, MessageCodeTable gets
  /// length 2 and each StringCollection gets entries 0 and 1.
  /// </summary>
  public unsafe void Copy( dtsErrorInfo *pInfo )
  {
   if (null == pInfo) {
    m_count = 0;
    return;
   }
   m_count = Module1.GetErrorCount( pInfo );
   MessageCodeTable = new int[m_count];

   MessageTable = new StringCollection();
   Arg1Table = new StringCollection();
   Arg2Table = new StringCollection();

   // Each native string goes through ToManagedString before it is added, so the tables hold
   // managed strings, not pointers into pInfo.
   for ( int i = 0; i < m_count; i++ ) {
    MessageTable.Add( Module1.ToManagedString( Module1.GetErrorMessage( pInfo, i ) ) );
    Arg1Table.Add( Module1.ToManagedString( Module1.GetErrorArg1( pInfo, i ) ) );
    Arg2Table.Add( Module1.ToManagedString( Module1.GetErrorArg2( pInfo, i ) ) );
    MessageCodeTable[i] = Module1.GetErrorCode( pInfo, i );
   }
  }
 }

 public partial class SearchResults : DisposableObject
 {
  private void OnDestroy()
   { ApiObjectCounter.OnDelete( ApiObjectCounter.ApiObjectType.otSearchResults ); }

  /// <summary>
  /// The returned job is already bound to these results through SetResults.
  /// </summary>
  public SearchReportJob NewSearchReportJob()
   {
	SearchReportJob job = new SearchReportJob();
	job.SetResults( this );
	return job;
   }

  /// <summary>
  /// Both counts are read from the native object on every access and are never cached.
  /// </summary>
  public unsafe int TotalHitCount { get { return Module1.GetTotalHitCount( (dtsSearchResults*)m_results ); } }
  public unsafe int Count { get { return Module1.GetResultCount( (dtsSearchResults*)m_results ); } }
  public unsafe DSearchResults* getImplementation() { return m_results; }
  /// <summary>
  /// Takes ownership of res, destroying and freeing any current native results first. m_results is
  /// cleared before teardown, so the field never points at an object being destroyed.
  /// </summary>
  public unsafe void setImplementation( DSearchResults *res ) {
   DSearchResults *ptr = m_results;
   if ( null != ptr ) {
	m_results = null;
	Module1.DestroySearchResults( ptr );
	Module1.delete( ptr );
   }
   m_results = res;
  }

  public unsafe void Empty()
  {
   {
	DSearchResults *results;
	DSearchResults *ptr = (DSearchResults*)Module1.@new( 944ul );
	// constructed stays false only if ConstructSearchResults throws. The finally then frees the
	// raw block, the exception propagates, and m_results is left unchanged.
	bool constructed = false; 
	try {
	 if ( null != ptr ) {
	  results = Module1.ConstructSearchResults( ptr, 0x100, 0 );
	  constructed = true;
	 }
	 else {
	  // If the allocation returned null, results is null; the old results are still released
	  // below, leaving m_results null.
	  results = null;
	  constructed = true;
	 }
	} finally {
	 if ( !constructed ) {
	  Module1.delete( (void*)ptr );
	 }
	}
	// The old results are torn down only after the replacement is ready, in the same order as
	// setImplementation.
	DSearchResults *old = m_results;
	if ( null != old ) {
	 m_results = null;
	 Module1.DestroySearchResults( old );
	 Module1.delete( old );
	}
	m_results = results;
   }
  }

  /// <summary>
  /// Same teardown as setImplementation without installing a replacement, leaving m_results null.
  /// </summary>
  private unsafe void deleteResults()
  {
   DSearchResults *ptr = m_results;
   if ( null != ptr ) {
	m_results = null;
	Module1.DestroySearchResults( ptr );
	Module1.delete( ptr );
   }
  }

  /// <summary>
  /// The try/finally makes base.Dispose(true) run even if OnDestroy throws; the return inside try
  /// still runs the finally.
  /// </summary>
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
  if (disposing) {
   try {
    OnDestroy();
    return;
   } finally {
    base.Dispose(true);
   }
  } else {
   base.Dispose(false);
  }
 }

 /// <summary>
 /// setImplementation, Empty and deleteResults each destroy the object this points to before
 /// changing the pointer.
 /// </summary>
 protected unsafe DSearchResults *m_results;
 protected SearchResultsItem m_currentItem;
}

/// <summary>
/// Plain settings holder: Flags starts at 0 and every string starts null.
/// </summary>
public class ExtractionOptions
 {
  private ExtractionOptionsFlags m_flags;
  private string m_outputLocation;
  private string m_outputReference;
  private string m_outputFileListName;
  private string m_filenamePrefix;
  private string m_unnamedAttachmentLinkText;
  private string m_allowedExtensions;
  private string m_defaultExtension;

  public ExtractionOptions() { m_flags = 0; }
  public ExtractionOptionsFlags Flags { get { return m_flags; } set { m_flags = value; }}
  public string OutputLocation { get { return m_outputLocation; } set { m_outputLocation = value; }}
  public string OutputReference { get { return m_outputReference; } set { m_outputReference = value; }}
  public string OutputFileListName { get { return m_outputFileListName; } set { m_outputFileListName = value; } }
  public string FilenamePrefix { get { return m_filenamePrefix; } set { m_filenamePrefix = value; } }
  public string UnnamedAttachmentLinkText { get { return m_unnamedAttachmentLinkText; } set { m_unnamedAttachmentLinkText = value; } }
  public string AllowedExtensions { get { return m_allowedExtensions; } set { m_allowedExtensions = value; } }
  public string DefaultExtension { get { return m_defaultExtension; } set { m_defaultExtension = value; } }
 }

 /// <summary>
 /// Conversion inputs, outputs and formatting settings are plain properties; the native job in
 /// m_convertJob is created lazily by makeJob.
 /// </summary>
 public class FileConverter : DisposableObject
 {
  private bool m_outputToString;
  private ConvertFlags m_flags;
  private int m_inputDocId;
  private int m_inputTypeId;
  private OutputFormats m_outputFormat;
  private int m_outputStringMaxSize;
  private int m_timeoutSeconds;
  private string m_alphabetLocation;
  private string m_afterHit;
  private string m_baseHRef;
  private string m_beforeHit;
  private string m_docTypeTag;
  private string m_footer;
  private string m_header;
  private string m_htmlHead;
  private string m_indexRetrievedFrom;
  private string m_inputFields;
  private string m_inputFile;
  private string m_inputText;
  private byte[] m_inputBytes;
  private System.IO.Stream m_inputStream;
  private int[] m_hits;
  private string[] m_hitsByWord;
  private string m_outputFile;
  private string m_outputString;
  private JobErrorInfo m_errors;
  private TypeId m_detectedTypeId;
  private ExtractionOptions m_extractionOptions;
  private unsafe DFileConvertJob *m_convertJob;

  /// <summary>
  /// Drops the error info and hit array references and decrements the otFileConverter tally.
  /// </summary>
  private void OnDestroy() {
   m_errors = null;
   m_hits = null;
   ApiObjectCounter.OnDelete( ApiObjectCounter.ApiObjectType.otFileConverter );
  }

  public bool OutputToString { [return: MarshalAs(UnmanagedType.U1)] get {return m_outputToString;} [param: MarshalAs(UnmanagedType.U1)]set {m_outputToString = value;} }
  public ConvertFlags Flags { get {return m_flags;} set {m_flags = value;} }
  public int InputDocId { get { return m_inputDocId; } set { m_inputDocId = value; } }
  public int InputTypeId { get { return m_inputTypeId; } set { m_inputTypeId = value; } }
  public OutputFormats OutputFormat { get { return m_outputFormat; } set { m_outputFormat = value; } }
  public int OutputStringMaxSize {get { return m_outputStringMaxSize; } set { m_outputStringMaxSize = value; }}
  public int TimeoutSeconds { get { return m_timeoutSeconds; } set { m_timeoutSeconds = value; } }
  public string AlphabetLocation {get { return m_alphabetLocation; } set { m_alphabetLocation = value; } }
  public string AfterHit { get { return m_afterHit; } set { m_afterHit = value; } }
  public string BaseHRef { get { return m_baseHRef; } set { m_baseHRef = value; } }
  public string BeforeHit { get { return m_beforeHit; } set { m_beforeHit = value; } }
  public string DocTypeTag { get { return m_docTypeTag; } set { m_docTypeTag = value; } }
  public string Footer { get { return m_footer; } set { m_footer = value; } }
  public string Header { get { return m_header; } set { m_header = value; } }
  public string HtmlHead { get { return m_htmlHead; } set { m_htmlHead = value; } }
  public string IndexRetrievedFrom { get { return m_indexRetrievedFrom; } set { m_indexRetrievedFrom = value; } }
  public string InputFields { get { return m_inputFields; } set { m_inputFields = value; } }
  public string InputFile { get { return m_inputFile; } set { m_inputFile = value; } }
  public string InputText { get { return m_inputText; } set { m_inputText = value; } }
  public byte[] InputBytes { get { return m_inputBytes; } set { m_inputBytes = value; } }
  public System.IO.Stream InputStream { get { return m_inputStream; } set { m_inputStream = value; } }
  public int[]Hits { get { return m_hits; } set { m_hits = value; } }
  public string[] HitsByWord { get { return m_hitsByWord; } set { m_hitsByWord = value; } }
  public string OutputFile { get { return m_outputFile; } set { m_outputFile = value; } }
  public string OutputString { get { return m_outputString; } set { m_outputString = value; } }
  public JobErrorInfo Errors { get { return m_errors; } set { m_errors = value; } }
  public TypeId DetectedTypeId { get { return m_detectedTypeId; } set { m_detectedTypeId = value; } }
  public ExtractionOptions ExtractionOptions { get { return m_extractionOptions; } set { m_extractionOptions = value; } }

  /// <summary>
  /// Creates the native job at most once, doing nothing if m_convertJob is already set. A null
  /// allocation leaves m_convertJob null, so a later call tries again; if construction throws, the
  /// raw block is freed and the exception propagates.
  /// </summary>
  private unsafe void makeJob() {
   if ( m_convertJob == null ) {
    {
	 CInternalApiConvertJob *ptr = (CInternalApiConvertJob*)Module1.@new( 0x1180ul );
	 bool constructed = false;
	 try {
	  if ( null != ptr ) {
	   m_convertJob = (DFileConvertJob*)Module1.ConstructConvertJob( ptr );
	   constructed = true;
	  }
	  else {
	   m_convertJob = null;
	   constructed = true;
	  }
	 } finally {
	  if ( !constructed ) {
	   Module1.delete( (void*)ptr );
	  }
	 }
    }
   }
  }

  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
   if (disposing) {
    try {
     OnDestroy();
     return;
    } finally {
     base.Dispose(true);
    }
   } else {
    base.Dispose(false);
   }
  }
 }

/// <summary>
/// Subclasses implement Rewind and GetNextDoc and set the Doc properties for the current document;
/// the base class stores values without checks.
/// </summary>
public abstract class DataSource
 {
  private string m_docName;
  private bool m_docIsFile;
  private string m_docDisplayName;
  /// <summary>
  /// The dates are typed as ValueType, so any boxed struct can be stored; each getter returns what
  /// was set, or null by default.
  /// </summary>
  private ValueType m_docModifiedDate;
  private ValueType m_docCreatedDate;
  private string m_docText;
  private string m_docFields;
  private int m_docId;
  private int m_docWordCount;
  private int m_docTypeId;
  private bool m_wasDocError;
  private string m_docError;
  private System.IO.Stream m_docStream;
  private bool m_haveDocBytes;
  private byte[] m_docBytes;

  [return: MarshalAs(UnmanagedType.U1)]
  abstract public bool Rewind();
  [return: MarshalAs(UnmanagedType.U1)]
  abstract public bool GetNextDoc();

  public string DocName { get { return m_docName; } set { m_docName = value; } }
  public bool DocIsFile { [return: MarshalAs(UnmanagedType.U1)] get { return m_docIsFile; } [param: MarshalAs(UnmanagedType.U1)] set { m_docIsFile = value; } }
  public string DocDisplayName { get { return m_docDisplayName; } set { m_docDisplayName = value; } }
  public ValueType DocModifiedDate { get { return m_docModifiedDate; } set { m_docModifiedDate = value; } }
  public ValueType DocCreatedDate { get { return m_docCreatedDate; } set { m_docCreatedDate = value; } }
  public string DocText { get { return m_docText; } set { m_docText = value; } }
  public string DocFields { get { return m_docFields; } set { m_docFields = value; } }
  public int DocId { get { return m_docId; } set { m_docId = value; } }
  public int DocWordCount { get { return m_docWordCount; } set { m_docWordCount = value; } }
  public int DocTypeId { get { return m_docTypeId; } set { m_docTypeId = value; } }
  public bool WasDocError { [return: MarshalAs(UnmanagedType.U1)] get { return m_wasDocError; } [param: MarshalAs(UnmanagedType.U1)] set { m_wasDocError = value; } }
  public string DocError { get { return m_docError; } set { m_docError = value; } }
  public System.IO.Stream DocStream { get { return m_docStream; } set { m_docStream = value; } }
  public bool HaveDocBytes { [return: MarshalAs(UnmanagedType.U1)] get { return m_haveDocBytes; } [param: MarshalAs(UnmanagedType.U1)] set { m_haveDocBytes = value; } }
  public byte[] DocBytes { get { return m_docBytes; } set { m_docBytes = value; } }
 }
}

/// <summary>
/// An 8-byte slot that keeps a GCHandle as a long, letting a native struct hold a managed object.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(65)]
struct GcHandleHolder
{
 private long m_handle;

 /// <summary>
 /// Copying allocates a second handle to the same object rather than sharing the source's handle,
 /// so source and target must each be released on their own.
 /// </summary>
 [SpecialName]
 public static unsafe void CopyHandle(GcHandleHolder* target, GcHandleHolder* source){
  IntPtr ftarget;
  IntPtr fsrc;
  ftarget = new IntPtr(*(long*)source);
  GCHandle fworking_target = (GCHandle) ftarget;
 
  fsrc = (IntPtr)GCHandle.Alloc(fworking_target.Target);
  *(long*)target = (long)fsrc;  
}

 /// <summary>
 /// Frees the handle and zeroes the slot, so the stored value reads 0 afterwards.
 /// </summary>
 [SpecialName]
 public static unsafe void ReleaseHandle( GcHandleHolder* target ){
  IntPtr ftarget = new IntPtr(*(long*)target);
  GCHandle fworking_target = (GCHandle)ftarget;
  fworking_target.Free();
  *(long*)target = 0L;
 }
}

/// <summary>
/// Same layout and copy/release behavior as GcHandleHolder.
/// </summary>
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(65)]
[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, Size = 8)]
struct GcHandleGuard
{
 private long m_handle;

 [SpecialName]
 public static unsafe void CopyHandle(GcHandleGuard*target, GcHandleGuard*source) {
  IntPtr ftarget;
  IntPtr fsrc;
  ftarget = new IntPtr(*(long*)source);
  GCHandle fworking_target = (GCHandle)ftarget;
  fsrc = (IntPtr)GCHandle.Alloc(fworking_target.Target);
  *(long*)target = (long)fsrc;  
}

 [SpecialName]
 public static unsafe void ReleaseHandle(GcHandleGuard*target) {
  IntPtr ftarget = new IntPtr( *(long*)target);
  GCHandle fworking_target = (GCHandle)ftarget;
  fworking_target.Free();
  *(long*)target = 0L;
 }
}

namespace evveVan.Engine
{ 
 public abstract partial class NetJobBase : DisposableObject
 {
  /// <summary>
  /// name keeps the raw pointer passed to the constructor. pJob and pOptions start null, and
  /// pErrorInfo points at the native error list built in the constructor.
  /// </summary>
  private JobErrorInfo m_errors;
  private unsafe SByte *name;
  private unsafe DJobBase *pJob;
  private unsafe DOptions *pOptions;
  private bool bExecuting;
  private bool bDone;
  private unsafe dtsErrorInfo *pErrorInfo;
  private IAsyncResult asrExecutingResult;
  [return: MarshalAs(UnmanagedType.U1)]
  public delegate bool ExecuteDelegate();
  private ExecuteDelegate executingDelegate;

  public JobErrorInfo Errors { get { return m_errors; } set { m_errors = value; } }

  [return: MarshalAs(UnmanagedType.U1)]
  abstract public bool Execute();

  /// <summary>
  /// Lock-protected guard against overlapping runs. Asking for true while already executing returns
  /// false and changes nothing, while false always succeeds and clears the flag. If two threads
  /// call SetExecuting(true), one gets true and the other false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  private bool SetExecuting( [MarshalAs(UnmanagedType.U1)] bool v )
   {
	bool res = true;
	Monitor.Enter(this);
	if ( v && bExecuting ) res = false;
	else
	 bExecuting = v;
	Monitor.Exit(this);
	return res;
   }

  /// <summary>
  /// If anything throws before initialized is set, the finally disposes the partly built object.
  /// The error-info block follows the allocate-construct-free-on-throw pattern, and a null
  /// allocation leaves pErrorInfo null.
  /// </summary>
  public unsafe NetJobBase( SByte *aName)
  {
   bool initialized = false;
   try {
    bExecuting = false;
    this.name = aName;
	dtsErrorInfo *errinfo;
	m_errors = new JobErrorInfo();
    pJob = null;
    pOptions = null;
    {
	 errinfo = (dtsErrorInfo*)Module1.@new( 0x78ul );
	 bool constructed = false;
	 try {
	  if ( null != errinfo ) {
	   pErrorInfo = Module1.ConstructErrorInfo( errinfo, 0x64, 0x2000 );
	   constructed = true;
	  }
	  else {
	   pErrorInfo = null;
	   constructed = true;
	  }
	 } finally {
	  if ( !constructed ) {
	   Module1.delete( (void*)errinfo );
	  }
	 }
    }
	initialized = true;
   } finally {
	if ( !initialized ) {
	 base.Dispose( true );
	}
   }
  }

  /// <summary>
  /// Records s with code -1 in the native error list; when pErrorInfo is null the message is
  /// dropped.
  /// </summary>
  protected unsafe void reportError( SByte *s ) {
   dtsErrorInfo *ptr = pErrorInfo;
   if ( null != ptr ) {
    Module1.HandleError( ptr, -1, s, null, null );
   }
  }

  /// <summary>
  /// Passes a wait value of 0 to IsThreadDoneWaitImp.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  protected bool IsThreadDoneImp()
   { return IsThreadDoneWaitImp( 0 ); }

  /// <summary>
  /// Adds no teardown of its own and only forwards to DisposableObject, whose guarded phases then
  /// run.
  /// </summary>
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
   if (disposing) {
    try {
     return;
    } finally {
     base.Dispose(true);
    }
   } else {
    base.Dispose(false);
   }
  }
 }

public partial class IndexCache : DisposableObject
 {
  /// <summary>
  /// MaxCount has no setter in this class. The two time setters store the value and then call
  /// updateOptions, and the two count getters call updateStatus before returning.
  /// </summary>
  protected int m_maxCount;
  protected int m_autoReopenTime;
  protected int m_autoCloseTime;
  protected int m_inUseCount;
  protected int m_openIndexCount;
  protected unsafe dtsIndexCache *pCache;

  public int MaxCount { get { return m_maxCount; } }
  public int AutoReopenTime { get { return m_autoReopenTime; } set { m_autoReopenTime = value; updateOptions(); } }
  public int AutoCloseTime { get { return m_autoCloseTime; } set { m_autoCloseTime = value; updateOptions(); } }
  public int OpenIndexCount { get { updateStatus(); return m_openIndexCount; } }
  public int InUseCount { get { updateStatus(); return m_inUseCount; } }
  public unsafe dtsIndexCache * getImplementation() { return pCache; }

  private void OnDestroy(){
   DisposeUnmanagedItems();
  }

protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
  if (disposing) {
   try {
    OnDestroy();
    return;
   } finally {
    base.Dispose(true);
   }
  } else {
   base.Dispose(false);
  }
 }

 }

 /// <summary>
 /// Plain public fields describing one file, with no validation.
 /// </summary>
 public class IndexFileInfo
 {
  public string Name;
  public string Location;
  public string Type;
  public string OpenFailMessage;
  public int Size;
  public int BytesRead;
  public int WordCount;
  public int PercentDone;
  public TypeId TypeId;
  public int DocId;
  public string DisplayName;
  public string Fullname;
  public FileInfoFlags Flags;
  public string UserFields;
 }

 /// <summary>
 /// Sizes appear twice, as 32-bit KB counters and as 64-bit byte counters.
 /// </summary>
 public class IndexProgressInfo
 {
  public MessageCode UpdateType;
  public IndexingStep Step;
  public string IndexPath;
  public int PercentDone;
  public UInt32 DocBytesReadKB;
  public UInt32 BytesToIndexKB;
  public UInt32 BytesReadKB;
  public UInt64 DocBytesRead64;
  public UInt64 BytesToIndex64;
  public UInt64 BytesRead64;
  public int IndexPercentFull;
  public UInt32 BinaryCount;
  public UInt32 OpenFailures;
  public UInt32 EncryptedCount;
  public UInt32 WordsInIndex;
  public UInt32 DocsInIndex;
  public UInt32 FilesToIndex;
  public UInt32 FilesRead;
  public UInt32 DocsRead;
  public UInt32 FilesToCheck;
  public UInt32 FilesChecked;
  public UInt32 ElapsedSeconds;
  public UInt32 EstRemainingSeconds;
  public UInt32 CurrMergePercent;
  public UInt32 PartiallyEncryptedCount;
  public UInt32 PartiallyCorruptCount;
  public IndexFileInfo File;

  /// <summary>
  /// File is created up front, so a new instance never starts with a null File.
  /// </summary>
  public IndexProgressInfo() { File = new IndexFileInfo(); }
 }

/// <summary>
/// Plain public fields summarizing an index, with no validation.
/// </summary>
public class IndexInfo
 {
  public UInt32 DocCount;
  public UInt64 WordCount;
  public UInt32 Fragmentation;
  public UInt32 ObsoleteCount;
  public System.DateTime CreatedDate;
  public System.DateTime UpdatedDate;
  public System.DateTime CompressedDate;
  public UInt64 IndexSize;
  public UInt32 PercentFull;
  public IndexingFlags Flags;
  public UInt32 StructureVersion;
  public UInt32 LastDocId;
  public UInt32 StartingDocId;
 }
}
