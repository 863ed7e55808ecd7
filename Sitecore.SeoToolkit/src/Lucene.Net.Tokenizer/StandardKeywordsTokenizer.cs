/*
 * Splits text into a list of lowercased terms with Lucene's StandardAnalyzer, which drops stop
 * words: the built-in English set, or a caller-supplied set.
 */
using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Util;

namespace Sitecore.SeoToolkit.Extensions
{
  public class StandardKeywordsTokenizer : IKeywordsTokenizer
  {
    private readonly Analyzer analyzer;

    public StandardKeywordsTokenizer()
    {
      analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
    }

    public StandardKeywordsTokenizer(string[] stopWords)
    {
      // The stop-word set ignores case and collapses duplicates; a null array throws.
      analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48, new CharArraySet(LuceneVersion.LUCENE_48, new HashSet<string>(stopWords), true));
    }

    public List<string> Tokenize(string text)
    {
      var result = new List<string>();

      using var stream = analyzer.GetTokenStream(string.Empty, new StringReader(text));
      var termAttribute = stream.AddAttribute<ICharTermAttribute>();
      // Lucene requires Reset before the first IncrementToken call.
      stream.Reset();
      while (stream.IncrementToken())
      {
        // The attribute is refilled for each token, so ToString copies the current term.
        result.Add(termAttribute.ToString());
      }

      return result;
    }
  }
}
