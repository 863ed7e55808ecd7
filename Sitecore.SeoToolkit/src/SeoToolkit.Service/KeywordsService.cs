/*
 * Parses the stored HTML, tokenizes the page, builds keyword statistics for phrases of one to
 * three words, and joins each length's JSON into one JSON array string.
 */
using System.Text;
using HtmlAgilityPack;

namespace Sitecore.SeoToolkit.Service
{
    public class KeywordsService
    {
        private readonly string html;
        public KeywordsService(string html)
        {
            this.html = html;
        }

        public string Respond()
        {
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html);
            // The limit of 3 means the array holds exactly three elements, ordered one-word,
            // two-word, three-word.
            KeywordStatistics statistics = new KeywordStatistics(new PageTokenizer(htmlDocument).Tokens, 3);
            StringBuilder builder = new StringBuilder();
            bool first = true;
            builder.Append("[");
            foreach (KeywordCollection collection in statistics)
            {
                // The separator goes before every element except the first, giving "[a, b, c]".
                if (first)
                    first = false;
                else
                    builder.Append(", ");
                builder.Append(collection.ToJson(KeywordOccurrence.MoreThanOnce, 50));
            }
            builder.Append("]");
            return builder.ToString();
        }

    }
}
