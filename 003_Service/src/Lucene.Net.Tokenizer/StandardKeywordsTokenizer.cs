using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.Tokenattributes;
using Lucene.Net.Util;

namespace Sitecore.SeoToolkit.Extensions
{
  public class StandardKeywordsTokenizer : IKeywordsTokenizer
  {
    private readonly Analyzer analyzer;

    public StandardKeywordsTokenizer()
    {
      analyzer = new StandardAnalyzer(Version.LUCENE_30);
    }

    public StandardKeywordsTokenizer(string[] stopWords)
    {
      analyzer = new StandardAnalyzer(Version.LUCENE_30, new HashSet<string>(stopWords));
    }

    public List<string> Tokenize(string text)
    {
      var result = new List<string>();

      var stream = analyzer.TokenStream(string.Empty, new StringReader(text));
      var termAttribute = stream.AddAttribute<ITermAttribute>();
      while (stream.IncrementToken())
      {
        result.Add(termAttribute.Term);
      }

      return result;
    }
  }
}
