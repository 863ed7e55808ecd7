using System.Globalization;
using System.Web;

namespace Sitecore.SeoToolkit.Service
{
    /// <summary>
    /// A keyphrase, how often it occurs and its density (in percent) among the keyphrases of its length
    /// </summary>
    public class Keyword
    {
        private readonly int total;

        public Keyword(string term, int total)
        {
            Term = term;
            this.total = total;
        }

        public string Term { get; private set; }

        public int Count { get; internal set; }

        public double Density
        {
            get { return Count * 100.0 / total; }
        }

        public string ToJson()
        {
            return "{\"term\": " + HttpUtility.JavaScriptStringEncode(Term, true) +
                   ", \"count\": " + Count.ToString(CultureInfo.InvariantCulture) +
                   ", \"density\": " + Density.ToString("0.##", CultureInfo.InvariantCulture) + "}";
        }
    }
}
