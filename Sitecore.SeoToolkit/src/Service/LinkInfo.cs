using System;
using System.Globalization;

namespace Sitecore.SeoToolkit.Service
{
    public class LinkInfo
    {
        /// <summary>
        /// Indicates whether this link is broken.
        /// </summary>
        public bool Broken { get; private set; }

        /// <summary>
        /// Gets the control ID.
        /// Control ID is the key from links dictionary
        /// </summary>
        /// <value>The control ID.</value>
        public string ControlID { get; private set; }

        /// <summary>
        /// If link is broken Contains the reason why the link is broken.
        /// </summary>
        /// <value>The reason.</value>
        public string Reason { get; private set; }

        /// <summary>
        /// initializes new object with parameters
        /// </summary>
        /// <param name="controlID"></param>
        /// <param name="broken"></param>
        /// <param name="reason"></param>
        public LinkInfo(string controlID, bool broken, string reason)
        {
            ControlID = controlID;
            Broken = broken;
            Reason = reason;
        }

        /// <summary>
        /// Writes a JavaScript object literal with unquoted keys and single-quoted strings.
        /// </summary>
        public string ToJson()
        {
            return "{controlID: \'" + ControlID + "\'" +
                   ", broken:" + Bool(Broken) +
                   ", reason:\'" + Escape(Reason) + "\'}";
        }

        private string Bool(IConvertible value)
        {
            // Invariant culture plus lowercase gives "true" or "false" for the literal.
            return value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
        }

        /// <summary>
        /// Replaces each single quote so it cannot end the quoted string, e.g. "it's" becomes
        /// "it-quot-s". Reason must not be null.
        /// </summary>
        private string Escape(string value)
        {
            // avoid false recognition of JSON starting/ending marks, escape single quote character.
            return value.Replace("\'", "-quot-");
        }
    }
}
