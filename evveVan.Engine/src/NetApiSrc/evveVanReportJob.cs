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
        private string m_outputFile;
        private string m_beforeHit;
        private string m_afterHit;
        private string m_header;
        private string m_footer;
        private string m_fileHeader;
        private string m_fileFooter;
        private string m_contextHeader;
        private string m_contextFooter;
        private string m_contextSeparator;
        private int m_maxWordsToRead;
        private int m_maxContextBlocks;
        private int m_wordsOfContext;
        private int m_wordsOfContextExact;
        private int m_paragraphsOfContext;
        private OutputFormats m_outputFormat;
        private int m_outputStringMaxSize;
        private int m_timeoutSeconds;
        public ReportFlags Flags;
        private bool m_outputToString;
        private string m_outputString;
        private JobErrorInfo m_errors;
        /// <summary>
        /// Path for writing the report file.
        /// </summary>
        public string OutputFile { get => m_outputFile; set => m_outputFile = value; }

        /// <summary>
        /// Text inserted before each hit to highlight the hit. If empty, the insertion is based on the hit flag. 
        /// It can also contain tokens ($WORD, $DATE, $EXPR) which are replaced by the word, matched date or regular 
        /// expression pattern. For example, a simple HTML highlight looks like this: `&lt;H&gt;$WORD&lt;/H&gt;`
        /// </summary>
        public string BeforeHit  { get => m_beforeHit; set => m_beforeHit = value; }

        /// <summary>
        /// Text inserted after each hit to highlight the hit.
        /// </summary>
        public string AfterHit { get => m_afterHit; set => m_afterHit = value; }

        /// <summary>
        /// Beginning text for any report.
        /// </summary>
        public string Header { get => m_header; set => m_header = value; }

        /// <summary>
        /// Ending text for any report.
        /// </summary>
        public string Footer { get => m_footer; set => m_footer = value; }

        /// <summary>
        /// Text added at the beginning of each search hit file. Tokens ($HITS, $FILE, $OVERVIEW) can be used to
        /// provide the number of matched documents, document path, search report overview hyperlink.
        /// See "Managing the Search Report" to configure the page and overview links.
        /// </summary>
        public string FileHeader { get => m_fileHeader; set => m_fileHeader = value; }

        /// <summary>
        /// Text added at the end of each search hit file. Tokens ($HITS, $FILE, $OVERVIEW) can be used to
        /// provide the number of matched documents, document path, search report overview hyperlink.
        /// See "Managing the Search Report" to configure the page and overview links.
        /// </summary>
        public string FileFooter { get => m_fileFooter; set => m_fileFooter = value; }

        /// <summary>
        /// Added at the beginning of each context block when <see cref="ReportFlags.Context"/> is used.
        /// The default depends on OutputFormat.
        /// </summary>
        public string ContextHeader { get => m_contextHeader; set => m_contextHeader = value; }

        /// <summary>
        /// Added at the end of each context block when <see cref="ReportFlags.Context"/> is used. The default
        /// depends on OutputFormat.
        /// </summary>
        public string ContextFooter { get => m_contextFooter; set => m_contextFooter = value; }

        /// <summary> When <see cref="ReportFlags.Context"/> is used, this string is inserted between context 
        /// blocks. For example, the HTML default value is a paragraph (&lt;P&gt;) tag.
        /// </summary>
        public string ContextSeparator { get => m_contextSeparator; set => m_contextSeparator = value; }

        /// <summary>
        /// Maximum number of word positions to write into the results file. After this threshold is reached, 
        /// no more word positions are written and the report file is finished.
        /// </summary>
        public int MaxWordsToRead { get => m_maxWordsToRead; set => m_maxWordsToRead = value; }

        /// <summary>
        /// Maximum number of search context blocks to allow per document. This parameter has no effect unless
        /// <see cref="ReportFlags.Context"/> is used.
        /// </summary>
        public int MaxContextBlocks { get => m_maxContextBlocks; set => m_maxContextBlocks = value; }

        /// <summary>
        /// Number of words (and/or number and regular expression patterns) on either side of a hit to determine
        /// the size of each search context block. Used with <see cref="ReportFlags.Context"/>.
        /// </summary>
        public int WordsOfContext { get => m_wordsOfContext; set => m_wordsOfContext = value; }
        public int WordsOfContextExact { get => m_wordsOfContextExact; set => m_wordsOfContextExact = value; }
        public int ParagraphsOfContext { get => m_paragraphsOfContext; set => m_paragraphsOfContext = value; }

        /// <summary>
        /// How to format output (text, HTML, XML)
        /// </summary>
        public OutputFormats OutputFormat { get => m_outputFormat; set => m_outputFormat = value; }
        public int OutputStringMaxSize { get => m_outputStringMaxSize; set => m_outputStringMaxSize = value; }
        public int TimeoutSeconds { get => m_timeoutSeconds; set => m_timeoutSeconds = value; }
        public bool OutputToString { get => m_outputToString; set => m_outputToString = value; }
        public string OutputString { get => m_outputString; set => m_outputString = value; }
        public JobErrorInfo Errors { get => m_errors; set => m_errors = value; }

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

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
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
