/*
 * Escapes the five XML special characters in a string as entity references and unescapes them
 * again; each method undoes the other.
 */
using System;

namespace ValroTro.Aom.Xml
{
    class Helpers
    {
        /// <summary>
        /// Converts a string to one in which non-valid XML characters are escaped e.g. &lt; and &amp;.
        /// </summary>
        /// <param name="source">The string to be converted.</param>
        /// <returns></returns>
        public static string EncodeXMLCompatibleString(string source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            string result = source;
            // The ampersand is replaced first so that the ampersands inside the entities added
            // afterwards are not escaped a second time.
            result = result.Replace("&", "&amp;");
            result = result.Replace("\"", "&quot;");
            result = result.Replace("<", "&lt;");
            result = result.Replace(">", "&gt;");
            result = result.Replace("'", "&apos;");
            return result;
        }

        /// <summary>
        /// Converts a previously encoded string (using EncodeXMLCompatibleString) back to it's original form.
        /// </summary>
        /// <param name="source">The string to be converted.</param>
        /// <returns></returns>
        public static string UnencodeXMLCompatibleString(string source)
        {
            // Both methods reject null with ArgumentNullException; an empty string comes back
            // empty.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            string result = source;
            result = result.Replace("&quot;", "\"");
            result = result.Replace("&lt;", "<");
            result = result.Replace("&gt;", ">");
            result = result.Replace("&apos;", "'");
            // The ampersand is restored last, so text that was originally "&lt;" (encoded as
            // "&amp;lt;") decodes to "&lt;" rather than to "<".
            result = result.Replace("&amp;", "&");

            return result;
        }
    }
}
