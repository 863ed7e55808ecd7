using System.IO;
using System.Web;

namespace Sitecore.SeoToolkit.Service
{
    public class FormHelper
    {
        /// <summary>
        /// Reads the posted form data from the request body.
        /// </summary>
        public static string GetFormData()
        {
            var httpRequest = HttpContext.Current.Request;
            // Reads the rest of the body as text. This needs a current HTTP request.
            return new StreamReader(httpRequest.InputStream).ReadToEnd();
        }
    }
}
