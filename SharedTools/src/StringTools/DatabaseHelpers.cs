using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SharedTools.StringTools {
    /// <summary>
    /// This class helps manipulate strings with Database like components for Xml manipulation
    /// </summary>
    public static class DatabaseHelpers {
        /// <summary>
        /// Escapes the basic characters in a text string for XML files
        /// </summary>
        /// <param name="text"> The text to escape </param>
        /// <returns>The text with certain Characters escaped out</returns>
        public static string escapeCharacters(string text) {
            //&
            text = Regex.Replace(text, "&", "&amp;");

            //"
            text = Regex.Replace(text, "\"", "&quot;");
            
            //<
            text = Regex.Replace(text, "<", "&lt;");
            
            //>
            text = Regex.Replace(text, ">", "&gt;");

            //'
            text = Regex.Replace(text, "'", "&apos;");
            text = Regex.Replace(text, "'", "&apos;");
            text = Regex.Replace(text, "''", "&apos;");
            return text;
        }

        /// <summary>
        /// Reinstantiates a valid text string from an Escaped text string
        /// </summary>
        /// <param name="text"> The text to unescape</param>
        /// <returns>The text without any escape characters</returns>
        public static string reinstateResrved(string text) {
            //"
            text = Regex.Replace(text, "&quot;", "\"");
            
            //<
            text = Regex.Replace(text, "&lt;", "<");

            //>
            text = Regex.Replace(text, "&gt;", ">");

            //'
            text = Regex.Replace(text, "&apos;", "'");
            text = Regex.Replace(text, "&apos;", "''");
            //& last, so an escaped entity such as "&amp;apos;" comes back as "&apos;"
            text = Regex.Replace(text, "&amp;", "&");
            return text;
        }




    }
}
