/*
 * Client script folder paths, built once from SeoController.BaseUrl when the class is first used.
 */
namespace Sitecore.SeoToolkit
{
    /// <summary>
    /// Holds paths to seotoolkit client scripts
    /// </summary>
    public class SeoPath
    {
        public static readonly string Lib = SeoController.BaseUrl + "/sitecore/shell/Controls/Lib/";
        /// <summary>
        /// Static initializers run in textual order, so Lib must stay above the fields built on it.
        /// </summary>
        public static readonly string Prototype = Lib + "prototype/";
        public static readonly string Scriptaculous = Lib + "scriptaculous/";
        public static readonly string FireBugLite = Lib + "FirebugLite/";
        public static readonly string SeoToolKit = SeoController.BaseUrl + "/SeoToolkit/client/";
    }
}
