using System.Collections.Generic;
using System.Linq;

namespace Sitecore.SeoToolkit.Service
{
    /// <summary>
    /// Statistics of the keyphrases of one length (in words), most frequent first
    /// </summary>
    public class KeywordCollection
    {
        private readonly List<Keyword> keywords;
        private readonly Dictionary<string, Keyword> keywordsByTerm = new Dictionary<string, Keyword>();

        public KeywordCollection(IList<string> tokens, int wordCount)
        {
            int total = tokens.Count - wordCount + 1;
            var terms = new List<string>();
            for (int i = 0; i < total; i++)
            {
                string term = string.Join(" ", tokens.Skip(i).Take(wordCount));
                if (!keywordsByTerm.ContainsKey(term))
                {
                    terms.Add(term);
                    keywordsByTerm.Add(term, new Keyword(term, total));
                }
                keywordsByTerm[term].Count++;
            }
            keywords = terms.Select(term => keywordsByTerm[term]).OrderByDescending(keyword => keyword.Count).ToList();
        }

        public int Count
        {
            get { return keywords.Count; }
        }

        /// <summary>
        /// Returns the keyword of the given rank (1 is the most frequent), or null
        /// </summary>
        public Keyword Top(int rank)
        {
            return rank >= 1 && rank <= keywords.Count ? keywords[rank - 1] : null;
        }

        public Keyword Term(string term)
        {
            Keyword keyword;
            return keywordsByTerm.TryGetValue(term, out keyword) ? keyword : null;
        }

        /// <summary>
        /// Returns at most max keywords of the given occurrence in json format
        /// </summary>
        public string ToJson(KeywordOccurrence occurrence, int max)
        {
            var selected = keywords.Where(keyword => occurrence == KeywordOccurrence.All || keyword.Count > 1).Take(max);
            return "[" + string.Join(", ", selected.Select(keyword => keyword.ToJson())) + "]";
        }
    }
}
