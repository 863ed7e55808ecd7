using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;

namespace evveVan.Engine
{
    /// <summary>Provides control over reporting of search results.</summary>
    public partial class SearchReportJob : DisposableObject
    {
#pragma warning disable 169  // unused private
        protected unsafe DSearchReportJob* m_job;
        protected unsafe DSearchResults* m_pResults;
        protected SearchResults m_pObjParentResults;

        // properties
        private string fpa; //OutputFile
        private string fpb; //BeforeHit
        private string fpc; //AfterHit
        private string fpd; //Header
        private string fpe; //Footer
        private string fpf; //FileHeader
        private string fpg; //FileFooter
        private string fph; //ContextHeader
        private string fpi; //ContextFooter
        private string fpj; //ContextSeparator
        private int fpk;   //MaxWordsToRead
        private int fpl;   //MaxContextBlocks
        private int fpm;    //WordsOfContext
        private int fpn;       //WordsOfContextExact
        private int fpo;    //ParagraphsOfContext
        private OutputFormats fpp;       //OutputFormat
        private int fpq;      //OutputStringMaxSize
        private int fpr; //TimeoutSeconds
        public ReportFlags Flags;
        private bool fps;   //OutputToString
        private string fpt; //OutputString
        private JobErrorInfo fpu; //Errors
        /// <summary>
        /// Path for writing the report file.
        /// </summary>
        public string OutputFile { get => fpa; set => fpa = value; }

        /// <summary>
        /// Text inserted before each hit to highlight the hit. If empty, the insertion is based on the hit flag. 
        /// It can also contain tokens ($WORD, $DATE, $EXPR) which are replaced by the word, matched date or regular 
        /// expression pattern. For example, a simple HTML highlight looks like this: `&lt;H&gt;$WORD&lt;/H&gt;`
        /// </summary>
        public string BeforeHit  { get => fpb; set => fpb = value; }

        /// <summary>
        /// Text inserted after each hit to highlight the hit.
        /// </summary>
        public string AfterHit { get => fpc; set => fpc = value; }

        /// <summary>
        /// Beginning text for any report.
        /// </summary>
        public string Header { get => fpd; set => fpd = value; }

        /// <summary>
        /// Ending text for any report.
        /// </summary>
        public string Footer { get => fpe; set => fpe = value; }

        /// <summary>
        /// Text added at the beginning of each search hit file. Tokens ($HITS, $FILE, $OVERVIEW) can be used to
        /// provide the number of matched documents, document path, search report overview hyperlink.
        /// See "Managing the Search Report" to configure the page and overview links.
        /// </summary>
        public string FileHeader { get => fpf; set => fpf = value; }

        /// <summary>
        /// Text added at the end of each search hit file. Tokens ($HITS, $FILE, $OVERVIEW) can be used to
        /// provide the number of matched documents, document path, search report overview hyperlink.
        /// See "Managing the Search Report" to configure the page and overview links.
        /// </summary>
        public string FileFooter { get => fpg; set => fpg = value; }

        /// <summary>
        /// Added at the beginning of each context block when <see cref="ReportFlags.Context"/> is used.
        /// The default depends on OutputFormat.
        /// </summary>
        public string ContextHeader { get => fph; set => fph = value; }

        /// <summary>
        /// Added at the end of each context block when <see cref="ReportFlags.Context"/> is used. The default
        /// depends on OutputFormat.
        /// </summary>
        public string ContextFooter { get => fpi; set => fpi = value; }

        /// <summary> When <see cref="ReportFlags.Context"/> is used, this string is inserted between context 
        /// blocks. For example, the HTML default value is a paragraph (&lt;P&gt;) tag.
        /// </summary>
        public string ContextSeparator { get => fpj; set => fpj = value; }

        /// <summary>
        /// Maximum number of word positions to write into the results file. After this threshold is reached, 
        /// no more word positions are written and the report file is finished.
        /// </summary>
        public int MaxWordsToRead { get => fpk; set => fpk = value; }

        /// <summary>
        /// Maximum number of search context blocks to allow per document. This parameter has no effect unless
        /// <see cref="ReportFlags.Context"/> is used.
        /// </summary>
        public int MaxContextBlocks { get => fpl; set => fpl = value; }

        /// <summary>
        /// Number of words (and/or number and regular expression patterns) on either side of a hit to determine
        /// the size of each search context block. Used with <see cref="ReportFlags.Context"/>.
        /// </summary>
        public int WordsOfContext { get => fpm; set => fpm = value; }
        public int WordsOfContextExact { get => fpn; set => fpn = value; }
        public int ParagraphsOfContext { get => fpo; set => fpo = value; }

        /// <summary>
        /// How to format output (text, HTML, XML)
        /// </summary>
        public OutputFormats OutputFormat { get => fpp; set => fpp = value; }
        public int OutputStringMaxSize { get => fpq; set => fpq = value; }
        public int TimeoutSeconds { get => fpr; set => fpr = value; }
        public bool OutputToString { get => fps; set => fps = value; }
        public string OutputString { get => fpt; set => fpt = value; }
        public JobErrorInfo Errors { get => fpu; set => fpu = value; }

#pragma warning restore 169

        /// <summary>
        /// Select all hits in all results files
        /// </summary>
        public unsafe void SelectAll()
        {
            DSearchReportJob* job = m_job;
            if (job != null)
                Module1.dtsReport_SelectAll(job);
        }

        /// <summary>
        /// Remove all selections from the report
        /// </summary>
        public unsafe void ClearSelections()
        {
            DSearchReportJob* job = m_job;
            if (job != null)
                Module1.dtsReport_ClearSelections(job);
        }

        /// <summary>
        /// Selects a range of documents in the report file
        /// </summary>
        public unsafe void SelectItems(int iFirstItem, int iLastItem)
        {
            DSearchReportJob* job = m_job;
            if (job != null)
                Module1.dtsReport_SelectItems(job, iFirstItem, iLastItem);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool App_0)
        {
            if (App_0)
            { 
                try
                {
                    DisposeManagedItems();
                } 
                finally 
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
