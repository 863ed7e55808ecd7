/*
 * Holds engine text-processing and indexing options as private fields, each behind a plain get/set
 * property that does no validation. The class declares no constructor, so every int starts at 0,
 * every bool at false and every string or reference at null until it is set. Disposing with
 * disposing true decrements the options object counter, and the public Dispose also suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;
namespace evveVan.Engine
{
	public class Options : IDisposable
	{
		/// <summary>
		/// Bit flags stored as a whole; the setter replaces every bit at once, so to change one
		/// flag read, modify and write back the whole value.
		/// </summary>
		private TextFlags textFlags;
		/// <summary>
		/// Unicode filter settings: minimum text size, word overlap, flags, block size and ranges;
		/// the ranges are kept as one unparsed string.
		/// </summary>
		private int unicodeFilterMinTextSize;
		private int unicodeFilterWordOverlapAmount;
		private UnicodeFilterFlags unicodeFilterFlags;
		private int unicodeFilterBlockSize;
		private string unicodeFilterRanges;
		/// <summary>
		/// Path-valued settings are plain strings; nothing here checks that the file exists.
		/// </summary>
		private string alphabetFile;
		/// <summary>
		/// The special-character settings are strings rather than char, so this class does not
		/// limit them to one character; a null value stays null.
		/// </summary>
		private string matchDigitChar;
		private string weightChar;
		private string synonymChar;
		private string stemmingChar;
		private string phonicChar;
		private string fuzzyChar;
		private string macroChar;
		private string storedFieldDelimiterChar;
		/// <summary>
		/// Field-handling bit flags, replaced as a whole by the setter just like textFlags.
		/// </summary>
		private FieldFlags fieldFlags;
		/// <summary>
		/// Bool options start false.
		/// </summary>
		private bool updateFiles;
		private string textFieldsFile;
		private string fileTypeTableFile;
		private string booleanConnectors;
		/// <summary>
		/// Directory settings, stored without normalizing or checking the path.
		/// </summary>
		private string privateDir;
		private string homeDir;
		private string userThesaurusFile;
		private string segmentationRulesFile;
		/// <summary>
		/// Numeric limits; no range checks, and an unset limit reads as 0.
		/// </summary>
		private int maxWordLength;
		/// <summary>
		/// Tag list kept as one unparsed string.
		/// </summary>
		private string xmlIgnoreTags;
		private int titleSize;
		private int maxStoredFieldSize;
		private int maxFieldNesting;
		private int maxWordsToRetrieve;
		private string noiseWordFile;
		private string stemmingRulesFile;
		/// <summary>
		/// Kept as one unparsed string.
		/// </summary>
		private string binaryFilterTextChars;
		private bool indexNumbers;
		/// <summary>
		/// Hyphen and binary-file settings are stored as given and replaced as a whole by their
		/// setters.
		/// </summary>
		private HyphenSettings hyphens;
		private BinaryFilesSettings binaryFiles;
		public TextFlags TextFlags
		{
			get
			{
				return this.textFlags;
			}
			set
			{
				this.textFlags = value;
			}
		}
		public int UnicodeFilterMinTextSize
		{
			get
			{
				return this.unicodeFilterMinTextSize;
			}
			set
			{
				this.unicodeFilterMinTextSize = value;
			}
		}
		public int UnicodeFilterWordOverlapAmount
		{
			get
			{
				return this.unicodeFilterWordOverlapAmount;
			}
			set
			{
				this.unicodeFilterWordOverlapAmount = value;
			}
		}
		public UnicodeFilterFlags UnicodeFilterFlags
		{
			get
			{
				return this.unicodeFilterFlags;
			}
			set
			{
				this.unicodeFilterFlags = value;
			}
		}
		public int UnicodeFilterBlockSize
		{
			get
			{
				return this.unicodeFilterBlockSize;
			}
			set
			{
				this.unicodeFilterBlockSize = value;
			}
		}
		public string UnicodeFilterRanges
		{
			get
			{
				return this.unicodeFilterRanges;
			}
			set
			{
				this.unicodeFilterRanges = value;
			}
		}
		public string AlphabetFile
		{
			get
			{
				return this.alphabetFile;
			}
			set
			{
				this.alphabetFile = value;
			}
		}
		public string MatchDigitChar
		{
			get
			{
				return this.matchDigitChar;
			}
			set
			{
				this.matchDigitChar = value;
			}
		}
		public string WeightChar
		{
			get
			{
				return this.weightChar;
			}
			set
			{
				this.weightChar = value;
			}
		}
		public string SynonymChar
		{
			get
			{
				return this.synonymChar;
			}
			set
			{
				this.synonymChar = value;
			}
		}
		public string StemmingChar
		{
			get
			{
				return this.stemmingChar;
			}
			set
			{
				this.stemmingChar = value;
			}
		}
		public string PhonicChar
		{
			get
			{
				return this.phonicChar;
			}
			set
			{
				this.phonicChar = value;
			}
		}
		public string FuzzyChar
		{
			get
			{
				return this.fuzzyChar;
			}
			set
			{
				this.fuzzyChar = value;
			}
		}
		public string MacroChar
		{
			get
			{
				return this.macroChar;
			}
			set
			{
				this.macroChar = value;
			}
		}
		public string StoredFieldDelimiterChar
		{
			get
			{
				return this.storedFieldDelimiterChar;
			}
			set
			{
				this.storedFieldDelimiterChar = value;
			}
		}
		public FieldFlags FieldFlags
		{
			get
			{
				return this.fieldFlags;
			}
			set
			{
				this.fieldFlags = value;
			}
		}
		/// <summary>
		/// Marshaled as a one-byte bool, as is IndexNumbers.
		/// </summary>
		public bool UpdateFiles
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.updateFiles;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.updateFiles = value;
			}
		}
		public string TextFieldsFile
		{
			get
			{
				return this.textFieldsFile;
			}
			set
			{
				this.textFieldsFile = value;
			}
		}
		public string FileTypeTableFile
		{
			get
			{
				return this.fileTypeTableFile;
			}
			set
			{
				this.fileTypeTableFile = value;
			}
		}
		public string BooleanConnectors
		{
			get
			{
				return this.booleanConnectors;
			}
			set
			{
				this.booleanConnectors = value;
			}
		}
		public string PrivateDir
		{
			get
			{
				return this.privateDir;
			}
			set
			{
				this.privateDir = value;
			}
		}
		public string HomeDir
		{
			get
			{
				return this.homeDir;
			}
			set
			{
				this.homeDir = value;
			}
		}
		public string UserThesaurusFile
		{
			get
			{
				return this.userThesaurusFile;
			}
			set
			{
				this.userThesaurusFile = value;
			}
		}
		public string SegmentationRulesFile
		{
			get
			{
				return this.segmentationRulesFile;
			}
			set
			{
				this.segmentationRulesFile = value;
			}
		}
		public int MaxWordLength
		{
			get
			{
				return this.maxWordLength;
			}
			set
			{
				this.maxWordLength = value;
			}
		}
		public string XmlIgnoreTags
		{
			get
			{
				return this.xmlIgnoreTags;
			}
			set
			{
				this.xmlIgnoreTags = value;
			}
		}
		public int TitleSize
		{
			get
			{
				return this.titleSize;
			}
			set
			{
				this.titleSize = value;
			}
		}
		public int MaxStoredFieldSize
		{
			get
			{
				return this.maxStoredFieldSize;
			}
			set
			{
				this.maxStoredFieldSize = value;
			}
		}
		public int MaxFieldNesting
		{
			get
			{
				return this.maxFieldNesting;
			}
			set
			{
				this.maxFieldNesting = value;
			}
		}
		public int MaxWordsToRetrieve
		{
			get
			{
				return this.maxWordsToRetrieve;
			}
			set
			{
				this.maxWordsToRetrieve = value;
			}
		}
		public string NoiseWordFile
		{
			get
			{
				return this.noiseWordFile;
			}
			set
			{
				this.noiseWordFile = value;
			}
		}
		public string StemmingRulesFile
		{
			get
			{
				return this.stemmingRulesFile;
			}
			set
			{
				this.stemmingRulesFile = value;
			}
		}
		public string BinaryFilterTextChars
		{
			get
			{
				return this.binaryFilterTextChars;
			}
			set
			{
				this.binaryFilterTextChars = value;
			}
		}
		public bool IndexNumbers
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.indexNumbers;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.indexNumbers = value;
			}
		}
		public HyphenSettings Hyphens
		{
			get
			{
				return this.hyphens;
			}
			set
			{
				this.hyphens = value;
			}
		}
		public BinaryFilesSettings BinaryFiles
		{
			get
			{
				return this.binaryFiles;
			}
			set
			{
				this.binaryFiles = value;
			}
		}
		/// <summary>
		/// Only disposing true updates the object counter; disposing false does nothing here.
		/// Subclasses override this and should call it.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otOptions);
			}
		}
		/// <summary>
		/// Runs the disposing path and then tells the GC not to finalize this instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
