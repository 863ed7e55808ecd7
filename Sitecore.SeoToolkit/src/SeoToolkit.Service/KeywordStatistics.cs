/*
 * Builds one KeywordCollection per phrase length, from 1 word up to the given limit, all from the
 * same token list. The collections are kept in ascending length order, so they can be fetched by
 * length or enumerated shortest first.
 */
using System;
using System.Collections.Generic;

namespace Sitecore.SeoToolkit.Service
{
    public class KeywordStatistics : System.Collections.Generic.IEnumerable<KeywordCollection>
    {
        private readonly int wordLengthLimit;
        private readonly List<KeywordCollection> keywordCollections = new List<KeywordCollection>();

        public KeywordStatistics(IList<string> tokens, int wordLengthLimit)
        {
            this.wordLengthLimit = wordLengthLimit;
            // The list index is always length minus one; a limit of zero or less adds nothing and
            // leaves enumeration empty.
            for (int length = 1; length <= wordLengthLimit; length++)
            {
                keywordCollections.Add(new KeywordCollection(tokens, length));
            }
        }

        public int WordLengthLimit
        {
            get { return wordLengthLimit; }
        }

        public KeywordCollection ByLength(int wordCount)
        {
            if(wordCount > wordLengthLimit)
            {
                throw new Exception(Resources.NO_DATA_KEYWORDS_LONGER_THAN_3_WORDS);
            }
            // ByLength(2) returns index 1, the two-word collection; a count below 1 falls outside
            // the list and the indexer throws ArgumentOutOfRangeException.
            return keywordCollections[wordCount - 1];
        }

        public IEnumerator<KeywordCollection> GetEnumerator()
        {
            return keywordCollections.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return keywordCollections.GetEnumerator();
        }
    }
}
